/*
 * Drives an in-game tutorial as a chain of dialogs. Button handlers hide one dialog, pause or
 * resume the HUD, and use Invoke to show the next step after a delay. Steps that wait for player
 * input set a CanCheck flag, which Update polls against shared Constants flags such as ZoomPressed
 * or PlayerHasFired. The main chain runs welcome, movement, navigation, zoom, zoom control, fire
 * and fire-again. A separate chain runs airstrike, refill, instructions and completion, while the
 * level 3 and level 5 warnings watch for a dragon attack. The object deactivates itself in Awake
 * and again when the tutorial finishes.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour {

	public PlayerScript player;
	public HudScript hud;

	public TextMesh WelcomeText;
	public GameObject bg;
	public AnimateTweenUsingPositionArray welcomeDialog;
	public GameObject moveDialog;
	public GameObject airstrikeDialog;
	public GameObject refillDialog;
	public GameObject tutorialCompleteDialog;

	public GameObject navigationDialogue;

	public GameObject airstrikeArrow;
	public GameObject refillArrow;
	public GameObject instructionArrow;

	public GameObject AimTexture;

	/// <summary>
	/// Each flag arms one wait step in Update and is cleared the first time its condition is seen,
	/// so every step advances once.
	/// </summary>
	bool CanCHeckFingerUp;
	bool CanCheckZoom;
	bool CanCheckZoomController;
	bool CanCheckFire;
	bool CanCheckDive;

	public AnimateTweenUsingPositionArray FireButton;
	public AnimateTweenUsingPositionArray ZoomButton;
	public AnimateTweenUsingPositionArray Fire2;
	public AnimateTweenUsingPositionArray WarningDialogue;
	public AnimateTweenUsingPositionArray AttackDialogue;

	public AnimateTweenUsingPositionArray WarningFire;
	public AnimateTweenUsingPositionArray AttackFire;

	public GameObject Arrow1;
	public GameObject Arrow2;
	public GameObject ArrowZoom;
	public GameObject ArrowZoomOut;
	public GameObject ArrowFire;

	public GameObject btnAirstrike;
	public GameObject btnInVul;
	public GameObject btnMines;
	public GameObject btnHealthUp;
	public GameObject btnPowerUp;

	public GameObject ZoomDialogue;
	public GameObject ZoomInOutDialogue;
	public GameObject FireDialogue;

	public GameObject tutorial2Dialog;
	public GameObject ShootAgainDialogue;

	void Awake(){
		this.gameObject.SetActive (false);
	}

	// Update is called once per frame
	void Update () {

		if(CanCHeckFingerUp){
			if (Input.GetMouseButtonUp (0)) {
				// Releasing the mouse or finger after the navigation prompt ends that step and
				// shows the zoom prompt 1.5 s later.
				CanCHeckFingerUp = false;
				navigationDialogue.SetActive (false);
				Invoke ("showZoomDialogue", 1.5f);
			}
		}

		if(CanCheckZoom){
			if (Constants.ZoomPressed){
				CanCheckZoom = false;
				ZoomButton.MoveToPostion (1, false, 0.0f);

				// The shared flag is reset here so that an earlier press cannot satisfy a later
				// check.
				Constants.ZoomPressed = false;

				ZoomDialogue.SetActive (false);
				Invoke ("ShowZoomInOutDialogue", 0.5f);
			}
		}

		if(CanCheckZoomController){
			if (Constants.ZoomControllerPressed){
				CanCheckZoomController = false;
				Constants.ZoomControllerPressed = false;

				ZoomInOutDialogue.SetActive (false);
				Invoke ("ShowFireDialogue", 1.0f);
			}
		}

		if(CanCheckFire){
			if (Constants.PlayerHasFired){
				CanCheckFire = false;
				Constants.PlayerHasFired = false;

				FireDialogue.SetActive (false);
				Invoke ("ShowFireAgainDialogue", 0.5f);
			}
		}

		// Both attack checks share CanCheckDive: whichever attack flag is seen first clears it, so
		// in one frame the fire dragon block runs only if no flying dragon attack started.
		if (CanCheckDive) {
			if (Constants.FlyingDragonAttackStart) {
				CanCheckDive = false;
				Constants.FlyingDragonAttackStart = false;
				AttackDialogue.MoveToPostion (0, false, 0.0f, hud.OnPausePressed);
					}
		}
		if (CanCheckDive){
			if (Constants.FireDragonAttackStart) {
				CanCheckDive = false;
				Constants.FireDragonAttackStart = false;
				AttackFire.MoveToPostion (0, false, 0.0f, hud.OnPausePressed);
			}
		}
	}

	void OnEnable(){
	}

	void OnDisable(){
	}

	void showTutorialTwo(){
		tutorial2Dialog.SetActive (true);
	} 

	void onTutorial2DialogPressed(){
		enableAllBtns ();
		tutorial2Dialog.SetActive (false);
		hud.OnResumePressed ();
		bg.SetActive (false);
	}

	void ShowWelcome(){
		bg.SetActive (true);
		// PauseHud is passed to the tween call instead of pausing here.
		welcomeDialog.MoveToPostion (0, false, 0.0f, PauseHud);
	}

	void ShowWelcome1(){
		bg.SetActive (true);
		WarningDialogue.MoveToPostion (0, false, 0.0f, hud.OnPausePressed);
	}
	void ShowWelcome2(){
		bg.SetActive (true);
		WarningFire.MoveToPostion (0, false, 0.0f, hud.OnPausePressed);
	}
	void PauseHud(){
		hud.OnPausePressed ();
	}
	public void OnWelcomeContinuePressed(){
		hud.OnResumePressed ();
		welcomeDialog.MoveToPostion (1, false, 0.0f); 
		bg.SetActive (false);
		disableAllBtns ();
		// Invoke finds each step by its method name, so renaming a step method means updating its
		// string as well.
		Invoke ("showMovementDialog", 2.0f);
	}

	public void showMovementDialog(){
		bg.SetActive (true);
		moveDialog.SetActive (true);
		hud.OnPausePressed ();
	}

	public void OnTouchContinuePressed(){
		bg.SetActive (false);
		moveDialog.SetActive (false);
		// Movement is re-enabled here; the navigation prompt and the turn toward the enemy both
		// follow 2 s later.
		player.controlScript.isMovementDisabled = false;
		hud.OnResumePressed ();
		Invoke ("showNavigationDialogue", 2.0f);
		Invoke ("seeAtEnemy", 2.0f);
	}

	public void showNavigationDialogue(){
		navigationDialogue.SetActive (true);
		CanCHeckFingerUp = true;
		// play navigation animation
		LeanTween.moveX (Arrow1, Arrow1.transform.position.x - 50, 0.2f).setLoopPingPong();
		LeanTween.moveX (Arrow2, Arrow2.transform.position.x - 50, 0.2f).setLoopPingPong();
	}

	public void showZoomDialogue(){
		CanCheckZoom = true;
		ZoomDialogue.SetActive (true);
		ZoomButton.MoveToPostion (0, false, 0.0f);
		LeanTween.moveX (ArrowZoom, ArrowZoom.transform.position.x - 30, 0.5f).setLoopPingPong();
	}

	public void ShowZoomInOutDialogue(){
		CanCheckZoomController = true;
		ZoomInOutDialogue.SetActive (true);
		LeanTween.moveY (ArrowZoomOut, ArrowZoomOut.transform.position.y - 5, 0.5f).setLoopPingPong();
	}

	public void ShowFireDialogue(){
		CanCheckFire = true;
		FireDialogue.SetActive (true);
		Fire2.MoveToPostion (0,false,0.0f);
		LeanTween.moveX (ArrowFire, ArrowFire.transform.position.x - 30, 0.5f).setLoopPingPong();
	}

	public void ShowFireAgainDialogue(){
		ShootAgainDialogue.SetActive (true);
		hud.OnPausePressed ();
	}

	public void onShootAgainPressed(){
		// Clears the pause through the HUD's onPauseNo, the same call GameState uses for a paused
		// back key.
		hud.onPauseNo ();
		ShootAgainDialogue.SetActive (false);
	}

	public void OnLevel3WarningPressed(){
		bg.SetActive (false);
		// Arms the dive check for the attack dialog and records the level 3 tutorial as shown.
		CanCheckDive = true;
		Methods.resumeGame ();
		WarningDialogue.MoveToPostion (1, false, 0.0f);
		PreferenceManager.setLevel3TutorialShown ();
	}
	public void OnLevel3AttackPressed(){
		Methods.resumeGame ();
		AttackDialogue.MoveToPostion (1, false, 0.0f);
	}
	public void OnLevel5WarningPressed(){
		bg.SetActive (false);
		CanCheckDive = true;
		Methods.resumeGame ();
		WarningFire.MoveToPostion (1, false, 0.0f);
		PreferenceManager.setLevel5TutorialShown ();
	}
	public void OnLevel5AttackPressed(){
		Methods.resumeGame ();
		AttackFire.MoveToPostion (1, false, 0.0f);
	}

	void seeAtEnemy(){
		player.seeAtEnemy ();
	}

	public void spawnEnemiesForTutorial(){
		// The airstrike prompt appears 5 s after this call.
		Invoke("useAirStrike", 5);
	}

	public void useAirStrike(){
		bg.SetActive (true);
		hud.OnPausePressed ();
		airstrikeDialog.SetActive (true);
	}

	public void OnAirstrikeContinuePressed(){
		enableCollider (btnInVul, true);
		bg.SetActive (false);
		airstrikeDialog.SetActive (false);

		airstrikeArrow.SetActive (true);
		// setUseEstimatedTime makes these LeanTween loops run on real time rather than scaled
		// time, so they keep animating even at a time scale of zero.
		LeanTween.scale (btnInVul, new Vector3 (1.2f, 1.2f, 1.2f), 0.2f).setLoopPingPong().setUseEstimatedTime(true);
		LeanTween.moveX (airstrikeArrow, 145, 0.2f).setLoopPingPong().setUseEstimatedTime(true);
	}

	public void OnAirStrikePressed(){
		hud.OnResumePressed ();
		airstrikeArrow.SetActive (false);
		Invoke ("showRefillDialog", 8);

		enableCollider (btnInVul, false);
		// Cancelling stops the ping-pong wherever it happens to be, so the scale is reset to one
		// by hand.
		btnInVul.transform.localScale = Vector3.one;
		LeanTween.cancel (btnInVul);
	}

	public void showRefillDialog(){
		bg.SetActive (true);
		hud.OnPausePressed ();
		refillDialog.SetActive (true);
		// The refill button's collider is enabled both when this dialog opens and again on
		// continue.
		enableCollider (btnPowerUp, true);
	}

	public void OnRefillContinuePressed(){
		enableCollider (btnPowerUp, true);
		bg.SetActive (false);
		refillDialog.SetActive (false);

		refillArrow.SetActive (true);
		LeanTween.scale (btnPowerUp, new Vector3 (1.2f, 1.2f, 1.2f), 0.2f).setLoopPingPong().setUseEstimatedTime(true);
		LeanTween.moveX (refillArrow, 225, 0.2f).setLoopPingPong().setUseEstimatedTime(true);
	}
	public void OnRefillPressed(){
		LeanTween.cancel (btnPowerUp);
		btnPowerUp.transform.localScale = Vector3.one;
		enableCollider (btnPowerUp, false);
		hud.OnResumePressed ();
		refillArrow.SetActive (false);
		Invoke ("showInsctructionDialog", 10);
	}

	public void showInsctructionDialog(){
		EnemySpawnManager spawnManager = GameObject.FindGameObjectWithTag ("SpawnManager").GetComponent<EnemySpawnManager> ();
		instructionArrow.SetActive (true);
		LeanTween.moveX (instructionArrow, -100, 0.2f).setLoopPingPong().setUseEstimatedTime(true);
		hud.OnPausePressed ();
	}
	public void OnRojerThat(){
		hud.OnResumePressed ();
		instructionArrow.SetActive (false);
		Invoke ("showTutorialCompleteDialog", 3);
	}
		
	public void showTutorialCompleteDialog(){
		bg.SetActive (true);
		// The tutorial is recorded as shown when the completion dialog opens, before the player
		// confirms it.
		PreferenceManager.setGameTutorialShown();
		hud.OnPausePressed ();
		tutorialCompleteDialog.SetActive (true);
	}

	public void onTutorialContinuePressed(){
		bg.SetActive (false);
		hud.OnResumePressed ();
		tutorialCompleteDialog.SetActive (false);
		// Deactivating this object stops Update from polling the tutorial flags.
		this.gameObject.SetActive (false);
		enableAllBtns ();
	}

	#region utility
	void disableAllBtns(){
	}

	/// <summary>
	/// Only the invulnerability, health-up and power-up buttons are re-enabled; the airstrike and
	/// mines buttons are left as they are.
	/// </summary>
	public void enableAllBtns(){
		enableCollider (btnInVul, true);
		enableCollider (btnHealthUp, true);
		enableCollider (btnPowerUp, true);
	}

	void enableCollider(GameObject btn, bool enable){
		// Each button must carry a Collider; otherwise GetComponent returns null and this access
		// throws.
		btn.GetComponent<Collider> ().enabled = enable;
	}
	#endregion 
}
