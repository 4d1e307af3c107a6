/*
 * Drives the gameplay heads-up display for a Unity scene. Awake fills in mission text; Start sets
 * up lighting, music, ads, squad buttons and a tap gesture; the public handlers switch HUD panels
 * for begin, pause, zoom, level end and game over. Game state is shared through static Constants
 * fields and singleton managers, which these methods read and write instead of keeping their own
 * copies. In endless and assault modes, Shoot and stopShooting only set a flag, and Update turns
 * that flag into one GameManager.Shoot call per frame. Game over arrives through static OnGameOver
 * events subscribed in OnEnable, and the revive paths undo it through ContinueAfterRevive.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DigitalRubyShared;
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Tapdaq;
using System.Collections.Generic;

public class HudScript : MonoBehaviour
{
	private SquadSwitcher _squadSwitcher;
	public Text ScoreText;
	public GameObject SniperCrossHair;
	public GameObject SMGCrossHair;
	public PlayerScript player;
	public GameObject beginScreen;
	public Sniper3DGameplayTutorialManager TutorialManager;
	//Hover mode buttons
	public GameObject hoverModeItems;
	//Shoot Mode buttons
	public GameObject ShootModeItems;

    public GameObject headShot;

	public GameObject CivilianWarning;

	public Image hitSprite;

    public Text missionTitle;
    public Text Objective;
    public Text Target;
    public Text Intel;

    public Text WinMsg;
    public Text FailMsg;

    public Image TargetImage;
    public Sprite[] ZombieSprites;

    public Text txtCash;
    public Text txtCoin;
    public Text txtLvl;

    public Text txtEnemyCount;
	public Text txtEscapeCount;
    public Image HealthBar;
    public LevelWinFail levelFailComplete;

	public Text failReasonText;
	public Text successText;

    /// <summary>
    /// Starts with an empty delegate so PlayerFire() can be invoked from Update and Shoot even when
    /// nothing has subscribed.
    /// </summary>
    public static event Action PlayerFire = delegate {};

    public GameObject hudItems;

    public GameObject gameItems;

    public GameObject zoomButton;

    public GameObject RelaodButton;

    public GameObject ammoCountsParent;

    public GameObject aim;

    public GameObject TutorialPanel;

    public GameObject pausePanel;

    public GameObject zoomScope;

    public GameObject ZoomSlider;

    public Image enemiesKilledBar;

	public Transform MissionDetailsDialog;
	public TextMesh SoundText;

	public SlowMotionManager slowMotionManager;

	/// <summary>
	/// Scales the scope to 1.3 over 0.01 seconds and then back to 1. setUseEstimatedTime(true) runs
	/// the tween on real time, so the kick still plays at full speed while Time.timeScale is
	/// lowered for slow motion.
	/// </summary>
	public void RecoilScope()
	{
		LeanTween.scale(zoomScope,Vector3.one*1.3f,0.01f).setUseEstimatedTime(true).setOnComplete(() => {
			LeanTween.scale(zoomScope,Vector3.one,0.01f).setUseEstimatedTime(true);		
		});
	}

    public Text killsText;
	public Text WavesText;
	public Text EnemiesText;
    public Text WaveTextOnHeathDown;
    public Text ComboText;
	public Text RemainingAmmo;
	public Text TotalAmmo;

	private GameplaySpecialOfferUIHandler specialOfferHandler;

	/// <summary>
	/// Copies the endless counters into their labels; WavesText and WaveTextOnHeathDown both show
	/// globalWaveNum.
	/// </summary>
	public void updateEndlessTexts()
	{
		killsText.text = Constants.EndlessScore.ToString();
		WavesText.text = Constants.globalWaveNum.ToString();
        WaveTextOnHeathDown.text = Constants.globalWaveNum.ToString();
		EnemiesText.text = Constants.waveEnemiesRemaining.ToString();
	}

	/// <summary>
	/// Reuses the EnemiesText label that endless mode fills, here showing
	/// LMC.g_enemyUnitsRemaining.
	/// </summary>
	public void updateRemainingEnemeiesTextForAssaultMissions()
	{
		EnemiesText.text = LMC.g_enemyUnitsRemaining.ToString();
	}

    void OnEnable ()
	{
		// Both static game-over sources route into gameOver; OnDisable removes them so a static
		// event does not keep calling a disabled HUD.
		PlayerScript.OnGameOver += gameOver;
		ExitBehavior.OnGameOver += gameOver;
	}

	void OnDisable ()
	{
		PlayerScript.OnGameOver -= gameOver;
		ExitBehavior.OnGameOver -= gameOver;
		// Detaches the tap handler that CreateTapGesture attached in Start.
		tapGesture.StateUpdated -= TapGestureCallback;
		// The sound manager may not exist in the scene, so its instance is checked before all
		// sounds are stopped.
		if (SoundManager.GetInstance() != null)
		{
			SoundManager.GetInstance().StopAllSounds();
		}
	}

	/// <summary>
	/// The two sticky-button methods swap the button's tk2dSprite between its up frame and its
	/// pressed frame, chosen by sprite index.
	/// </summary>
	public void setStickyUpSprite()
	{
		stickyButton.GetComponent<tk2dSprite>().SetSprite(14);
	}

	public void setStickyPressedSprite()
	{
		stickyButton.GetComponent<tk2dSprite>().SetSprite(19);
	}

	/// <summary>
	/// Does nothing while SloMo is false. On the slow-motion tutorial level, if gameplay tutorial 3
	/// is not finished, it marks the tutorial step, puts the time scale back to 1, logs the event,
	/// prompts zoom and saves the slow-motion tutorial flag before slow motion starts. Any
	/// exception is logged so that a button press never throws.
	/// </summary>
	public void OnSloMoPressed()
	{

		try
		{
			if (SloMo)
			{
				Constants.SlomoPressed = true;
				Sniper3DGameplayTutorialManager tutorialManager = FindObjectOfType<Sniper3DGameplayTutorialManager>();
				if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.SlowMoTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
				{
					if (tutorialManager)
					{
						tutorialManager.TutorialIsSlowMoPressed = true;
					}
					// Runs before StartSloMo below, so slow motion always begins from normal speed
					// in this tutorial branch.
					Time.timeScale = 1f;
					GAManager.Instance.LogDesignEvent("Mission" + Constants.Selected_Level.ToString() + ":Tutorial" + ":SlowTime");

					//prompt tutorial for zoom
					if (tutorialManager)
					{
						tutorialManager.ReInforceZoom();
					}
					Sniper3DTutorialPreferenceManager.SetHasBeenThroughSlomoTutorial(true);
				}
                if (slowMotionManager)
                {
                    slowMotionManager.StartSloMo();
                }
				if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial() && tutorialManager)
				{
					tutorialManager.slowMo();
				}

			}
		}
		catch (Exception ex)
		{
			Debug.LogError("Error " + ex);
		}

	}

	/// <summary>
	/// BlockSloMo and AllowSloMo are the only writers of the SloMo gate that OnSloMoPressed checks.
	/// </summary>
	public void BlockSloMo()
	{
		SloMo = false;
	}

	public void AllowSloMo()
	{
		SloMo = true;
	}

	public void ShowMissionDetailDialog(bool show)
	{
		MissionDetailsDialog.gameObject.SetActive(show);
	}

	public int getCurrentLevel()
	{
		return Constants.Selected_Level;
	}

	void Awake()
	{
        // Mission text is only filled for mission levels above 3 and for boss levels. Lower
        // mission levels keep whatever text the scene already holds.
        if ((LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions && Constants.Selected_Level > 3) || LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss)
		{
			missionTitle.text = Constants.MissionTitle;
			Objective.text = Constants.Objective;
            // Objective is set straight away, and TextTyper then clears it and types it out again
            // character by character.
            StartCoroutine(TextTyper(Constants.Objective, Objective, 0.1f));
            if (Target)
			{
				Target.text = Constants.Target;
			}
			if (Intel)
			{
				Intel.text = Constants.Intel;
			}
			// Constants.TargetImageType is used directly as an index, so it must fall within the
			// ZombieSprites array.
			TargetImage.sprite = ZombieSprites[Constants.TargetImageType];
			WinMsg.text = Constants.WinMessage;
			FailMsg.text = Constants.FailMessage;
		}
	}

	void Update()
	{
		// Shooting and idling stay inactive until the begin screen has been dismissed.
		if (!Constants.BeginPressed)
		{
			return;
		}

        // isShooting is only set in endless and assault modes, so holding fire there shoots once
        // every frame.
        if(isShooting)
        {
            goneToIdle = false;
            // Fire current weapon
			GameManager.Instance.Shoot();
			PlayerFire();
        }
		else if(!goneToIdle) {
            // goneToIdle makes goToIdle run once when firing stops, rather than on every idle
            // frame.
            goneToIdle = true;
			GameManager.Instance.goToIdle();
		}
	}

	public void UpdateScore()
	{
		ScoreText.text = Constants.EndlessScore.ToString();
	}

    /// <summary>
    /// Waits 0.1 seconds, clears the label, waits another 1.3 seconds, then adds one character
    /// every timeOfTyping seconds. For "KILL" with 0.1, the letters appear at about 1.4, 1.5, 1.6
    /// and 1.7 seconds. It stops early with partial text if BeginPressed turns true.
    /// </summary>
    IEnumerator TextTyper(string _sourceText, Text destination, float timeOfTyping)
    {
        yield return new WaitForSeconds(0.1f);
        destination.text = string.Empty;
        yield return new WaitForSeconds(1.3f);
        int counter = 0;

        Vector3 position = Vector3.zero;

		while (!Constants.BeginPressed && counter < _sourceText.Length)
		{
			destination.text += _sourceText[counter];

			if (typeSound != null)
			{
				// The click is played at the world origin for each typed character, and only if a
				// clip is assigned.
				AudioSource.PlayClipAtPoint(typeSound, position);
			}

			counter++;

			yield return new WaitForSeconds(timeOfTyping);
		}
    }

	private void checkReloadStatus()
	{
		// Reload and ammo displays start hidden and appear only after gameplay tutorial 3 is
		// complete.
		RelaodButton.SetActive(false);
		ammoCountsParent.SetActive(false);

		if(Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
		{
			RelaodButton.SetActive(true);
			ammoCountsParent.SetActive(true);
		}
	}

	public AudioClip typeSound;

	public GameObject stickyButton;

	public AnimateTweenUsingPositionArray ResumePromptPanel;

	public GameObject AdUnavailableGameplay;
	IEnumerator Start()
	{
		// Stale tutorial sub-steps have to be reset before anything reads those flags.
		ResetLevelsTutorial();
		checkReloadStatus();
		CreateTapGesture();

		if (LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless || LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.AssaultMission)
		{
			FindObjectOfType<EnvironmentManager>().enableDefaultLight();
		}
		else
		{
			FindObjectOfType<EnvironmentManager>().enableDefaultLight();
		}
		// Invoke calls methods by name as a string, so renaming GetScoreFromLeaderBoard or
		// setCurrentSceneValue silently stops the call.
		Invoke("GetScoreFromLeaderBoard",1f);

		//sound stuff
		if (SoundManager.GetInstance())
		{
			SoundManager.GetInstance().StopSound(SoundManager.Sound.MENU_BG);
			if (GameManager.Instance.isEndless)
			{
				SoundManager.GetInstance().Play(SoundManager.Sound.ENDLESS_BG);
			}
			else
			{
				SoundManager.GetInstance().Play(SoundManager.Sound.BG_MUSIC2);
			}
		}

		// Levels 10 and 7 turn off the environment's hurdles.
		if(Constants.Selected_Level == 10 || Constants.Selected_Level == 7)
		{
			FindObjectOfType<EnvironmentManager>().disableHurdles();
		}

		Debug.Log("xxxxxxxxxxxxxxxx"+Constants.Selected_Level);

		// Static Constants fields survive scene loads, so the zoom, kill-shot, pause-menu, fail
		// and mission-end flags from a previous play are cleared here.
		Constants.isZoomed = false;
        Constants.KillShotActive = false;
		Constants.MenuFromPause = false;
		Constants.LevelFail = false;
		Constants.missionEnded = false;
		// Everything below runs one frame later, after the first frame has finished rendering.
		yield return new WaitForEndOfFrame();


		PreferenceManager.NumberOfTimesGameIsPlayed++;
        Debug.Log("Mopub load request to admanager");
		// Ads are keyed by how many times endless has been played in endless mode, and by the
		// selected level number otherwise.
		if(NORRELIATapdaqHandler.Instance)
		{
			if(LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless)
			{
				NORRELIATapdaqHandler.Instance.LoadAd(LevelInfoManager.Instance.TimesPlayedEndlessLevel);
				NORRELIATapdaqHandler.Instance.RequestLevelEndAd(LevelInfoManager.Instance.TimesPlayedEndlessLevel);
			}
			else
			{
				NORRELIATapdaqHandler.Instance.LoadAd(Constants.Selected_Level);
				NORRELIATapdaqHandler.Instance.RequestLevelEndAd(Constants.Selected_Level);
			}
		}

		Invoke("setCurrentSceneValue",4f);
        SetSoundText();
		Constants.IsFirstBulletFired = false;
        mouseLook = FindObjectOfType<MouseLook>();

		GAManager.Instance.LogDesignEvent("Mission" + Constants.Selected_Level.ToString() + ":Details");

		// Button i stands for squad i; buttons for squads that PreferenceManager.getSquad reports
		// as false are hidden.
		for(int i = 0; i < _squadButtons.Length; i++)
		{
			if(!PreferenceManager.getSquad(i))
			{
				_squadButtons[i].gameObject.SetActive(false);
			}
		}


		specialOfferHandler = FindObjectOfType<GameplaySpecialOfferUIHandler>();

		// The special offer UI is refreshed at start only for boss levels after the first.
		if(LevelInfoManager.Instance.SelectedLevelType==LevelInfoManager.LevelType.Boss && LevelInfoManager.Instance.SelectedBossLevel > 1)
		{
			specialOfferHandler.UpdateSpecialOfferUI();
		}

		if(FindObjectOfType<EnvironmentPropsHandler>())
		{
			FindObjectOfType<EnvironmentPropsHandler>().disableProps();
		}
	}

	private void GetScoreFromLeaderBoard()
	{
		LeaderBoardManager.Instance.GetPlayerScore();
	}

	private void enableStickyButton()
	{
		//enable sticky button
		if((Constants.Selected_Level - 1) == 3 && Sniper3DTutorialPreferenceManager.GetHasBeenThroughSquadChangeTutorial())
		{	
			var animationScript = stickyButton.GetComponent<AnimateTweenUsingPositionArray>();
			animationScript.MoveToPostion(0,false,0.1f);
		}
		if(Constants.Selected_Level == Sniper3DGameplayTutorialManager.SlowMoTutorialNum && Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
		{
			var animationScript = stickyButton.GetComponent<AnimateTweenUsingPositionArray>();
			animationScript.MoveToPostion(0,false,0.1f);
		}
	}

	private void setCurrentSceneValue()
	{
		Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
	}

	public void updateHUD() 
	{
		UpdateEnemyCountAndBar();
		updateHealthBar();
	}

	public void ShowCivilianWarning(bool show)
	{
		CivilianWarning.SetActive(show);
	}

	public void OnPausePressed()
	{
		Methods.pauseGame();
	}

	public void OnResumePressed()
	{
		Methods.resumeGame();
	}

	/// <summary>
	/// Leaves the scope right away without a sound and moves the gun back out of its zoom position.
	/// </summary>
	public void disableZoomScope()
	{
		Constants.isZoomed = false;
		aim.SetActive(true);
		zoomScope.SetActive(false);

		GameManager.Instance.fpsController.GetComponent<GunHanddle>().MoveGunOnZoom(false);
		GameManager.Instance.HideGun();
	}

	public void enableZoomScope()
	{
		GameManager.Instance.fpsController.GetComponent<GunHanddle>().MoveGunOnZoom(true);
		// Switching the scope view on goes through Invoke with zero delay rather than a direct
		// call.
		Invoke("OnScopeViewActive", 0);
	}

	public void OnScopeViewActive()
	{
		// Finishing the zoom-in sets zoomActionCompleted, which lets ActualZoom accept the next
		// toggle.
		Constants.isZoomed = true;
		aim.SetActive(false); 
		zoomScope.SetActive(true);

		GameManager.Instance.HideGun();

		zoomActionCompleted = true;
	}

	/// <summary>
	/// ActualZoom clears this flag, and the zoom-in or zoom-out path sets it again, so taps during
	/// the zoom-in delay are ignored.
	/// </summary>
	[HideInInspector]
	public bool zoomActionCompleted = true;

	public void ToggleZoom()
	{
		// Zooming out takes effect at once. Zooming in sets isZoomed at once, but the scope only
		// appears when OnScopeViewActive runs.
		if (Constants.isZoomed) //zooming out
		{
			TutorialActivator.Instance.ActivateTutorialOnZoom();
			if (SoundManager.GetInstance())
			{
				SoundManager.GetInstance().Play(SoundManager.Sound.ZOOMOFF);
			}
			aim.SetActive(true);
			zoomScope.SetActive(false);
			Constants.isZoomed = false;

			GameManager.Instance.HideGun ();
			zoomActionCompleted = true;
		} 
		else 
		{
			TutorialActivator.Instance.ActivateTutorialOnZoom();
			if (SoundManager.GetInstance())
			{
				SoundManager.GetInstance().Play(SoundManager.Sound.ZOOMON);
			}
			Constants.isZoomed = true;

			// Invoke waits in scaled time, so multiplying by timeScale keeps the delay at about
			// 0.21 real seconds. At timeScale 0.5 the scaled delay is 0.105, which takes 0.21 real
			// seconds.
			Invoke ("OnScopeViewActive", (0.21f*Time.timeScale));
		}
	}		

	private void ToggleZoom2()
	{
		isZoom = !isZoom;
	}

	/// <summary>
	/// Example: 3 kills of 10 enemies shows "3/10" and fills the bar to 0.3. A total over 1000 is
	/// treated as unbounded, so the bar is empty and the label shows "Infinity".
	/// </summary>
	private void UpdateEnemyCountAndBar()
	{
		if (enemiesKilledBar == null)
		{
			return;
		}
		float BarFillAmount = 0f;
		var totalEnemies = FindObjectOfType<Sniper3DEnemyHandler>().totalEnemies;

		int levelkp = Constants.getLevelKP();
		txtEnemyCount.text = levelkp + "/" + totalEnemies;
		BarFillAmount = (float)levelkp / totalEnemies;
		if (totalEnemies > 1000) {
			BarFillAmount = 0;
			txtEnemyCount.text = levelkp + "/" + "Infinity";
		}
		enemiesKilledBar.fillAmount = BarFillAmount;
	}

	public void updateHealthBar()
	{
		// Finds the player lazily the first time it is missing, then sets the fill to current
		// health divided by max health.
		if (!player) {
			player = FindObjectOfType<PlayerScript> ();
		}
		if (player) {
			HealthBar.fillAmount = player.playerCurrentHealth / player.MaxHealth;
		}
	}


	private void gameOver()
	{
		// Endless mode offers a rewarded-video revive first; other modes go straight to the fail
		// screen after 1 second.
		if(LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless)
		{
			ShowRewardedVideoPrompt();
		}
		else
		{
			Invoke("gameOverFunctionality", 1f);
		}
	}

	private void ShowRewardedVideoPrompt()
	{
		hudItems.SetActive(false);
		ResumePromptPanel.MoveToPostion(0);
	}

	/// <summary>
	/// Slides the resume prompt to position 1 and shows the fail screen 1 second later.
	/// </summary>
	public void OnResumeNo()
	{
		ResumePromptPanel.MoveToPostion(1);
		Invoke("gameOverFunctionality", 1f);
	}
	private void showGameoverAfterDelay2()
	{
		Invoke("gameOverFunctionality", 1f);
	}

	private void gameOverFunctionality()
	{
		Constants.isGameOver = true;
		Constants.LevelFail = true;
		hudItems.SetActive(false);
		aim.SetActive(false);
        levelFailComplete.gameObject.SetActive(true);
        // gameovercalled makes the failure counters advance once per failure; only
        // ContinueAfterRevive clears it.
        if (!gameovercalled)
        {
			if(LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss)
			{
				SmartDiscountManager.Instance.BossFailedTimes++;
			}
			else
			{
            	SmartDiscountManager.Instance.LevelFailedTimes++;
			}

			// LevelFailedTimes is checked first even after a boss failure. Once it reaches 2, it
			// shows the offer and resets to 0. Otherwise, any boss failure shows the try-gun offer
			// when ShouldShowTryGunScreen is 1, or else the special offer with the boss count
			// reset.
			if (SmartDiscountManager.Instance.LevelFailedTimes>=2)
			{
                specialOfferHandler.UpdateSpecialOfferUI();
                SmartDiscountManager.Instance.LevelFailedTimes = 0;
            }
			else if(SmartDiscountManager.Instance.BossFailedTimes>=1)
            {
                if (SmartDiscountManager.Instance.ShouldShowTryGunScreen == 1)
                {
					//show try offer gun
					specialOfferHandler.ShowTryGunOffer();
                }
                else
                {
                    specialOfferHandler.UpdateSpecialOfferUI();
                    SmartDiscountManager.Instance.BossFailedTimes = 0;
                }
            }

			gameovercalled = true;
        }

		SoundManager.INSTANCE.StopSound(SoundManager.Sound.PANIC);

	}

	bool gameovercalled = false;

    /// <summary>
    /// Reverses every flag and panel change that gameOverFunctionality made, and sets BeginPressed
    /// so that Update processes input again.
    /// </summary>
    public void ContinueAfterRevive()
	{
		Constants.isGameOver = false;
		Constants.LevelFail = false;
		hudItems.SetActive(true);
		aim.SetActive(true);
		levelFailComplete.gameObject.SetActive(false);
		gameovercalled = false;
		Constants.BeginPressed = true;
	}

	private void InvokePause()
	{
		Methods.pauseGame();
	}

	public void SetFailReasonText(string failReason)
	{
		if (failReasonText)
		{
			failReasonText.text = failReason;
		}
	}

	/// <summary>
	/// lvlComplete and ShowLevelCompleteFailScreen both run the same completion code after 2
	/// seconds.
	/// </summary>
	public void lvlComplete()
	{
		Invoke("lvlCompleteFunctionality", 2f);
	}

	public void ShowLevelCompleteFailScreen()
	{
		Invoke("lvlCompleteFunctionality", 2f);
	}

	private void lvlCompleteFunctionality()
	{
		Constants.isGameOver = false;
		hudItems.SetActive(false);
		aim.SetActive(false);
		levelFailComplete.gameObject.SetActive(true);

		if (SoundManager.INSTANCE)
		{
			SoundManager.INSTANCE.StopSound(SoundManager.Sound.PANIC);
		}

		// Mission completions count 1, 2, and on the third (count above 2) the counter resets to 0
		// and the offer is shown. The endless counter goes 1, then 2, which resets it to 0, and no
		// offer is shown.
		if(LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions)
		{
			SmartDiscountManager.Instance.NormalMissionCompleteTimes++;
			if (SmartDiscountManager.Instance.NormalMissionCompleteTimes > 2)
			{
				SmartDiscountManager.Instance.NormalMissionCompleteTimes = 0;
				specialOfferHandler.UpdateSpecialOfferUI();
			}
		}
		else if(LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss)
		{
			// This reads TryGunOfferActive while it is still 1, before the step below moves it to
			// 2.
			if(SmartDiscountManager.Instance.TryGunOfferActive==1)
			{
				specialOfferHandler.UpdateSpecialOfferUI();
			}
		}
		else if(LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless)
		{
			SmartDiscountManager.Instance.EndlessMissionCompleteTimes++;
			if (SmartDiscountManager.Instance.EndlessMissionCompleteTimes > 1)
			{
				SmartDiscountManager.Instance.EndlessMissionCompleteTimes = 0;
			}
		}

		if(SmartDiscountManager.Instance.ShouldShowTryGunScreen == 1)
		{
			SmartDiscountManager.Instance.ShouldShowTryGunScreen = 2;
		}

		// Moving the try-gun offer from 1 to 2 records the running offer's gun id and recalculates
		// that gun's discount.
		if(SmartDiscountManager.Instance.TryGunOfferActive==1)
		{
			SmartDiscountManager.Instance.TryGunOfferActive = 2;
			SmartDiscountManager.Instance.GunShownInTryOffer = SmartDiscountManager.Instance.RunningOfferObject.GunId;
			SmartDiscountManager.Instance.CalculateDiscountForCurrentGun();
		}
	}
	public void disableLvlComplete()
	{
		levelFailComplete.gameObject.SetActive(false);
		aim.SetActive(true);
	}
		
	//Do a quick vibration, useful for head shots
	public void DoVibration()
	{
		Vibration.Vibrate(50);
	}

    public void ShowHeadShot()
    {
        headShot.SetActive(true);

		// Animate the head shot
		if(Time.timeScale < 1)
		{
			LeanTween.scale(headShot,new Vector3(1.2f,1.2f,1.2f),4* Time.deltaTime / Time.timeScale).setOnComplete(onHeadTextShowComplete);
		}
		else
		{
			LeanTween.scale(headShot,new Vector3(1.2f,1.2f,1.2f),1f).setOnComplete(onHeadTextShowComplete);
		}

		// The vibration follows 0.3 seconds after the text appears.
		Invoke("DoVibration", 0.3f);
    }

    private void onHeadTextShowComplete()
    {
		// Hide the head shot
		LeanTween.scale(headShot,new Vector3(1f,1f,1f),0.4f);
        headShot.SetActive(false);
    }

    public void onPause()
    {
        aim.SetActive(false);
        Methods.pauseGame();
        hudItems.SetActive(false);

        Sniper3DGameplayTutorialManager tutorialManager = FindObjectOfType<Sniper3DGameplayTutorialManager>();

        if (tutorialManager)
        {
            tutorialManager.gameObject.SetActive(false);
        }


        pausePanel.SetActive(true);
        

        
        // Mutes every AudioSource that exists right now and keeps its volume at the same index in
        // ActualVolumes for onPauseYes and onPauseNo to restore. Sources created after this point
        // are not tracked.
        sounds = FindObjectsOfType<AudioSource>();
        ActualVolumes = new float[sounds.Length];
        for (int index = 0; index < sounds.Length; index++)
        {
            ActualVolumes[index] = sounds[index].volume;
            sounds[index].volume = 0;
        }

    }
	/// <summary>
	/// Flips the stored sound setting, then shows the new state on the label; SetSoundText writes
	/// the same labels without flipping anything.
	/// </summary>
	public void OnSound()
	{
		bool soundStatus = PreferenceManager.getSoundStatus();

		PreferenceManager.setSoundStatus(!soundStatus);
		soundStatus = !soundStatus;

		if (SoundText)
		{
			if (soundStatus)
			{
				SoundText.text = "Sound/On";
			}
			else
			{
				SoundText.text = "Sound/Off";
			}
		}
	}

	void SetSoundText()
	{
		bool soundStatus = PreferenceManager.getSoundStatus();

		if (SoundText)
		{
			if (soundStatus)
			{
				SoundText.text = "Sound/On";
			}
			else
			{
				SoundText.text = "Sound/Off";
			}
		}
	}

    void ShowAdd()
    {
        Debug.Log("Mopub show request to admanager");
		NORRELIATapdaqHandler.Instance.ShowAd();
    }

    AudioSource[] sounds;

    float[] ActualVolumes;

    public void onPauseYes()
    {
        if (sounds != null && sounds.Length > 0)
        {
            for (int index = 0; index < sounds.Length; index++)
            {
                // A source can be destroyed while paused, so missing entries are skipped while the
                // rest are restored by index.
                if (sounds[index] != null)
                {
                    sounds[index].volume = ActualVolumes[index];
                }

            }
        }
        Constants.MenuFromPause = true;

		ShowAdd();

        Constants.isComingFromGameplay = true;

        if (Constants.shouldShowPromoWeapon && !Constants.hasPlayedWithPromo)
        {
            Constants.hasPlayedWithPromo = true;
        }

        if (LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless)
        {
            GAManager.Instance.LogDesignEvent("ENDLESS:Left:HomeScreen:Count");
            GAManager.Instance.LogDesignEvent("ENDLESS:Left:HomeScreen:Wave" + Constants.waveNum);
        }

        // Time is resumed before LoadingScene is loaded with "Menu" as the target.
        Methods.resumeGame();

        SwitchScreenScript.Target = "Menu";
        Application.LoadLevel("LoadingScene");
    }

    public void onPauseNo()
    {
        // The aim is only shown again if the scope is not active, so a paused zoom view comes back
        // zoomed.
        if (!zoomScope.activeSelf)
        {
            aim.SetActive(true);
        }

        Methods.resumeGame();
        hudItems.SetActive(true);
        Sniper3DGameplayTutorialManager tutorialManager = FindObjectOfType<Sniper3DGameplayTutorialManager>();

        if (tutorialManager)
        {
            tutorialManager.gameObject.SetActive(true);
        }


        pausePanel.SetActive(false);
        for (int index = 0; index < sounds.Length; index++)
        {
            if(sounds[index] != null)
            {
                sounds[index].volume = ActualVolumes[index];
            }
        }
		// Leaving pause always ends slow motion, going through the GameManager's HUD reference.
		GameManager.Instance.hudScript.slowMotionManager.StopSloMo();
    }

	public AnimateTweenUsingPositionArray ContinuePromptPanel;

	public AnimateTweenUsingPositionArray ContinuePanelGameplay;

    MouseLook mouseLook;
    bool goneToIdle;

    /// <summary>
    /// Index i stands for squad i, matching the loop in Start.
    /// </summary>
    public RectTransform[] _squadButtons;
    public RectTransform[] _squadIcons;
    public GameObject _disabledButton;

    bool isShooting;


    public void Shoot()
    {
        // Endless and assault modes fire continuously through Update; other modes fire a single
        // shot per press.
        if (GameManager.Instance.isEndless || Constants.IsAssaultSelected)
        {
            isShooting = true;
        }
        else
        {
            GameManager.Instance.Shoot();
            PlayerFire();
			// On the slow-motion tutorial level, each shot fired before tutorial 3 is complete
			// prompts the player to zoom again.
			if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.SlowMoTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3() && FindObjectOfType<Sniper3DGameplayTutorialManager>())
			{
				FindObjectOfType<Sniper3DGameplayTutorialManager>().ReInforceZoom();
			}
        }
    }

    public void stopShooting()
    {
        // Only clears the continuous-fire flag in the modes that set it.
        if (GameManager.Instance.isEndless || Constants.IsAssaultSelected)
        {
            isShooting = false;
        }
    }

	public void ActualZoom()
	{
		// Zoom is blocked while a kill shot has played and while an earlier zoom action has not
		// finished.
		if (Constants.KillShotPlayed == false)
		{
			if (zoomActionCompleted) {
				zoomActionCompleted = false;
				ToggleZoom (); 
				GameManager.Instance.Zoom ();
			}
		}
	}

    public void Zoom()
    {
		// Nothing zooms until the drag tutorial is done. Mission levels 1 to 3 zoom once per
		// tutorial step and save that step's flag; level 3 has extra steps tied to the slow-motion
		// tutorial and to one enemy remaining. Other missions zoom only after all three gameplay
		// tutorials, boss levels always zoom, and endless and assault never zoom here.
		if (Sniper3DTutorialPreferenceManager.GetHasBeenThroughDragTutorial())
		{
			if(LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions && Constants.Selected_Level == 1 && !(Sniper3DTutorialPreferenceManager.GetHasBeenThroughZoomTutoriallevel1()))
			{
				ActualZoom();
				Sniper3DTutorialPreferenceManager.SetHasBeenThroughZoomTutoriallevel1(true);
			}
			else if(LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions && Constants.Selected_Level == 2 && !(Sniper3DTutorialPreferenceManager.GetHasBeenThroughZoomTutoriallevel2()))
			{
				ActualZoom();
				Sniper3DTutorialPreferenceManager.SetHasBeenThroughZoomTutoriallevel2(true);
			}
			else if(LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions && Constants.Selected_Level == 3 && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughZoomTutoriallevel3())
			{
				ActualZoom();
				Sniper3DTutorialPreferenceManager.SetHasBeenThroughZoomTutoriallevel3(true);
			}
			else if(LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions && Constants.Selected_Level == 3 && LMC.g_enemyUnitsRemaining == 1 && Sniper3DTutorialPreferenceManager.GetHasBeenThroughZoomTutoriallevel3() && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughSlomoTutorial() && !Sniper3DTutorialPreferenceManager.GetHasThroughZoomTutoriallevel32ndTime() && !Sniper3DTutorialPreferenceManager.GetHasThroughZoomTutoriallevel33rdTime())
			{
				ActualZoom();
				Sniper3DTutorialPreferenceManager.SetHasBeenThroughZoomTutoriallevel33rdTime(true);
			}
			else if(LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions && Constants.Selected_Level == 3 && Sniper3DTutorialPreferenceManager.GetHasBeenThroughZoomTutoriallevel3() && Sniper3DTutorialPreferenceManager.GetHasBeenThroughSlomoTutorial() && !Sniper3DTutorialPreferenceManager.GetHasThroughZoomTutoriallevel32ndTime())
			{
				ActualZoom();
				Sniper3DTutorialPreferenceManager.SetHasBeenThroughZoomTutoriallevel32ndTime(true);
			}	

			else if(LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions 
                    && Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial() 
                    && Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2() 
                    && Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3() )
			{
				ActualZoom();
			}
			else if (LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss)
			{
				ActualZoom();
			}
		}
    }


    public void OnZoomUp()
    {
        GameManager.Instance.OnZoomUp();
    }

    public void OnZoomDown()
    {
		if (SoundManager.GetInstance())
		{
			SoundManager.GetInstance().Play(SoundManager.Sound.ZOOMIN);
		}
        GameManager.Instance.OnZoomDown();
    }

    public void OnBeginPressed()
    {
        Constants.KillShotPlayed = false;
        beginScreen.SetActive(false);
        hudItems.SetActive(true);
        gameItems.SetActive(true);
        updateHUD();
        Constants.BeginPressed = true;
        GameManager.Instance.OnBeginPressed();


        // Endless and assault use the SMG crosshair and others the sniper crosshair; the zoom
        // button is hidden in both cases.
        if (LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.AssaultMission || LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless)
        {
            SniperCrossHair.SetActive(false);
            SMGCrossHair.SetActive(true);
            zoomButton.SetActive(false);
        }
        else
        {
            SniperCrossHair.SetActive(true);
            SMGCrossHair.SetActive(false);
            zoomButton.SetActive(false);
        }
    }

    /// <summary>
    /// For each gameplay tutorial not yet finished, clears its sub-step flags, so an interrupted
    /// tutorial starts again from its first step.
    /// </summary>
    public void ResetLevelsTutorial()
	{
		if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial())
		{
			Sniper3DTutorialPreferenceManager.SetHasBeenThroughZoomTutoriallevel1(false);
			Sniper3DTutorialPreferenceManager.SetHasBeenThroughDragTutorial(false);
		}
		if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2())
		{
			Sniper3DTutorialPreferenceManager.SetHasBeenThroughZoomTutoriallevel2(false);
		}
		if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
		{
			Sniper3DTutorialPreferenceManager.SetHasBeenThroughZoomTutoriallevel3(false);
			Sniper3DTutorialPreferenceManager.SetHasBeenThroughZoomTutoriallevel33rdTime(false);
			Sniper3DTutorialPreferenceManager.SetHasBeenThroughSlomoTutorial(false);
			Sniper3DTutorialPreferenceManager.SetHasBeenThroughZoomTutoriallevel32ndTime(false);
		}
	}
	public void SwitchGun()
	{
        GameManager.Instance.InputController.gameObject.GetComponent<GunHanddle>().SwitchGun();
    }

	public Text PromptWaveNumText;
	public AnimateTweenUsingPositionArray VideoPromptPanel;
	/// <summary>
	/// Shows the wave reached in the revive prompt and logs that continue was pressed, along with
	/// that wave.
	/// </summary>
	public void showVideoConfirmationPrompt()
	{
		PromptWaveNumText.text = Constants.globalWaveNum.ToString();
		VideoPromptPanel.InAnimation();
		GAManager.Instance.LogDesignEvent("ENDLESS:Gameover:Continue:Pressed");
		GAManager.Instance.LogDesignEvent("ENDLESS:Gameover:Continue:Wave" + Constants.globalWaveNum);
	}

	public void OnRewardedVideoButton()
	{
		GAManager.Instance.LogDesignEvent("ENDLESS:Gameover:Continue:Yes");
		VideoPromptPanel.OutAnimation();
		// ShowContinuePrompt is passed as the callback for the rewarded video; its reward
		// parameter defaults to null and is not read.
		SingeltonBase<TapdaqManager>.Instance.LoadRewardedVideo(ShowContinuePrompt);
		GAManager.Instance.LogDesignEvent("RewardedAds:Count");
		GAManager.Instance.LogDesignEvent("RewardedAds:ReviveGameOver");
	}

	/// <summary>
	/// The in-play revive path uses ResumePromptPanel and ContinuePanelGameplay in place of the
	/// game-over prompt panels.
	/// </summary>
	public void OnRewardedVideoDuringGameplay()
	{
		GAManager.Instance.LogDesignEvent("ENDLESS:Gameover:Continue:Yes");
		ResumePromptPanel.OutAnimation();
		SingeltonBase<TapdaqManager>.Instance.LoadRewardedVideo(ShowContinuePromptGameplay);
		GAManager.Instance.LogDesignEvent("RewardedAds:Count");
		GAManager.Instance.LogDesignEvent("RewardedAds:ReviveGameplay");
	}

	public void onAdCancel()
	{
		VideoPromptPanel.OutAnimation();
		GAManager.Instance.LogDesignEvent("ENDLESS:Gameover:Continue:No");
	}

	public GameObject AdNotAvailableText;

	void disableAdNotAvailableText()
	{
		AdNotAvailableText.SetActive(false);
	}

	void disableAdUnavailableGameplay()
	{
		AdUnavailableGameplay.SetActive(false);
	}

	public void ShowContinuePrompt(Tapdaq.TDVideoReward reward = null)
	{
        ContinuePromptPanel.InAnimation();
	}

	public void ShowContinuePromptGameplay(Tapdaq.TDVideoReward reward = null)
	{
		ContinuePanelGameplay.InAnimation();
	}

	public void testShowContinue()
	{
		ContinuePromptPanel.InAnimation();
	}

	public void Reload()
	{
		GameManager.Instance.ReloadGun();
		if (SoundManager.GetInstance())
		{
			SoundManager.GetInstance().Play(SoundManager.Sound.GUNRELOAD);
		}
	}

	public void ReviveReward()
	{
		ContinuePromptPanel.OutAnimation();
		// The coroutine is started by its string name, so renaming gameplayStartCountDown breaks
		// both revive paths without a compile error.
		StartCoroutine("gameplayStartCountDown");
	}

	public void ReviveRewardGameplay()
	{
		ContinuePanelGameplay.OutAnimation();
		StartCoroutine("gameplayStartCountDown");
	}

	IEnumerator gameplayStartCountDown()
	{
		// The revive comes 1 scaled second after the continue panel slides out.
		yield return new WaitForSeconds(1f);
		GameManager.Instance.revivePlayer();
	}

	public void testRevivePlayer()
	{
		GameManager.Instance.revivePlayer();
	}

	/// <summary>
	/// Example: 5 and 30 show "5" and "/30".
	/// </summary>
	public void UpdateAmmo(int remainingBullets,int TotalBullets)
	{
		RemainingAmmo.text = remainingBullets.ToString();
		TotalAmmo.text = "/"+TotalBullets.ToString();
	}

	public void AnimateComboText()
	{
        // Only combos above 1 are shown, for example "COMBO X 3". Any running tween is cancelled
        // and the scale starts again from 1, so each new combo restarts the 6-second grow before
        // disableComboText hides the text and resets the combo to 0.
        if(Constants.CurrentCombo>1)
        {
            ComboText.text = "COMBO X "+ Constants.CurrentCombo.ToString();
            ComboText.transform.localScale = Vector3.one;
            ComboText.gameObject.SetActive(true);
            LeanTween.cancel(ComboText.gameObject);
            LeanTween.scale(ComboText.gameObject,Vector3.one*1.5f,6).setOnComplete(disableComboText);
        }
	}

	private void disableComboText()
	{
		ComboText.gameObject.SetActive(false);
        Constants.CurrentCombo = 0;
	}

	TapGestureRecognizer tapGesture;
	bool isZoom = true;
	/// <summary>
	/// Gate for OnSloMoPressed; it starts true and is changed only by BlockSloMo and AllowSloMo.
	/// </summary>
	bool SloMo = true;
	int zoomTimes = 1;

	private void CreateTapGesture()
	{
		// Registers a tap recognizer with FingersScript; OnDisable removes the state callback.
		tapGesture = new TapGestureRecognizer();
		tapGesture.StateUpdated += TapGestureCallback;
        FingersScript.Instance.AddGesture(tapGesture);
    }

   
    private void TapGestureCallback(DigitalRubyShared.GestureRecognizer gesture)
    {
        // Reacts only when a tap has ended. While zoomed, only taps in the outer quarters of the
        // screen zoom out: on a 1080-pixel-wide screen, x = 200 gives 0.185 and zooms, while x =
        // 540 gives 0.5 and is ignored. While not zoomed, any tap tries to zoom in through the
        // checks in Zoom.
        if (gesture.State == GestureRecognizerState.Ended)
            {
                 //if not zoomed zoom

                if (Constants.isZoomed && ((gesture.FocusX / Screen.width) < 0.25f || (gesture.FocusX / Screen.width) > 0.75f))
                {
                    Zoom();
                }
                else if(Constants.isZoomed == false)
                {
                    Zoom();
                }		
            }
    }
}
