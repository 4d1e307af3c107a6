/*
 * Shows the end-of-mission result screen: on enable it stops enemy audio, animates the stat
 * sections and buttons, fills in rewards, medals and kill counts, and may open the rate-us prompt.
 * The buttons retry, go home, open level selection, or continue through the static
 * OnContinuePressed event.
 */
using UnityEngine;

using System;

public class LevelCompleteFailScript : MonoBehaviour {

	public RateUsScript rateUs;
	public HudScript hud;
	public PlayerScript player;
	public AudioSource failSound;
	public AudioSource completeSound;
	
	private EnemySpawnManager spawnManager;

	public TextMesh CashText;
	public TextMesh CoinsText;

	public TextMesh PlayerHealthText;

	public TextMesh Plane1KillCount,Plane2KillCount,Plane3KillCount,Plane4KillCount,Plane5KillCount,Plane6KillCount;
	
	public GameObject WinText;
	public GameObject FailText;
	public GameObject btnRetry;
	public GameObject btnContinue;
	public GameObject MedalsRoot;
	public GameObject GoldMedal;
	public GameObject SilverMedal;
	public GameObject BrawnsMedal;

	private Constants.Medals MEDAL;

	public GameObject[] DestroySections;
	public GameObject[] DestroyText;

	int counter;
	public tk2dCamera CameraLevelWinFail;

	public GameObject medalParent;
	public GameObject LevelSelectionPanel;
	public GameObject OtherRoot;

	public GameObject Home_Btn;
	public GameObject Continue_Btn;
	public GameObject Retry_Button;

	private bool IslevelFail=true;

	/// <summary>
	/// Fixed rewards shown and credited on every result screen.
	/// </summary>
	private int Cash=200;
	private int Coins=3;
	private int PlayerHealth=100;

	private int EnemyScore=20;
	private int TankScore=3;
	private int HelicopterScore=2;
	
	public float tweenTime=0.5f;

	public static event System.Action OnContinuePressed;

	// Use this for initialization
	void Start () {
	}
	void OnEnable()
	{
		Constants.Current_Scene=Constants.Android_Scene.LEVELFAILCOMPLETE;
		stopAllEnemySounds();
		// counter must be zero before animateStats, since animDone uses it to index the section
		// whose tween just finished.
		counter=0;
		animateStats();
		// Enemy totals are cleared for the next run before the rewards are filled in.
		Constants.totalEnemies=0;
		Constants.totalSpawn=0;
		AdManager.ShowPHContent("level_complete");

		setValues();
		
		if(!PreferenceManager.HasRatedUs)
		{
			// The prompt opens each time the counter reaches a multiple of SHOW_RATEUS_VALUE; with
			// 3 it opens on the 3rd, 6th and later result screens.
			Constants.RATEUS_COUNTER++;
			if(Constants.RATEUS_COUNTER%Constants.SHOW_RATEUS_VALUE==0)
				rateUs.gameObject.SetActive(true);
		}
	}


	Constants.Medals calculateMedals(float levelTime)
	{
		// With a par time of 25, the gold cutoff is ceil(12.5) = 13 and the silver cutoff ceil(20)
		// = 20, so 13 gives gold, 20 silver and 21 bronze.
		float time=(Constants.totalEnemies*Constants.TIME_PER_KILL);
		float lowRange=Mathf.Ceil(time*0.50f);
		float medRange=Mathf.Ceil(time*0.80f);

		if(levelTime<=lowRange)
			return Constants.Medals.GOLD;
		else if(levelTime<=medRange)
			return Constants.Medals.SILVER;
		return Constants.Medals.BRONZE;


	}
	
	void animateStats()
	{
		for(int i=0;i<DestroySections.Length;i++){
			// Sections grow to 1.2 over 0.3 s, starting 0.5 s apart, so they finish in index order
			// and animDone's counter matches i; estimated time lets the tweens run on real time
			// rather than scaled game time.
			LeanTween.scale(DestroySections[i].gameObject, new Vector3(1.2f,1.2f,1), 0.3f).setUseEstimatedTime(true).setDelay(i*0.5f).setOnComplete(animDone);
		}LeanTween.moveLocalX(Continue_Btn, 109, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
		LeanTween.moveLocalX(Retry_Button, 109, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
		LeanTween.moveLocalX(Home_Btn, -222, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
	
	}

	void animDone()
	{
		// DestroyText must be at least as long as DestroySections, as both are read with the same
		// counter.
		DestroyText[counter].SetActive(true);
		LeanTween.scale(DestroySections[counter].gameObject, new Vector3(1,1,1), 0.1f).setUseEstimatedTime(true);
		counter++;
		
		
	}
	
	private void ShowMopub()
	{
		Debug.Log("****************Mopub");
	}
	
	private void setValues()
	{
		float health = player.getHealth();
		spawnManager = GameObject.FindGameObjectWithTag("SpawnManager").GetComponent<EnemySpawnManager>();
		// The screen's Cash and Coins rewards; a failed mission pays no coins.
		int cash=Cash;
		int coins=Coins;
		
		CashText.text=cash.ToString();
		CoinsText.text=coins.ToString();
		if(health < 0)
			health = 0;
		
		// A failed mission pays no coins, offers retry instead of continue and shows no medals.
		if(Constants.isGameOver)
		{
			coins=0;
			WinText.gameObject.SetActive(false);
			btnRetry.SetActive(true);
			btnContinue.SetActive(false);
			FailText.gameObject.SetActive(true);
			WinText.gameObject.SetActive(false);
			CoinsText.text=coins.ToString();
		}
		else
		{
			
			WinText.gameObject.SetActive(true);
			FailText.gameObject.SetActive(false);
			btnRetry.SetActive(false);
			btnContinue.SetActive(true);

			MedalsRoot.gameObject.SetActive(true);
			
			// NONE shows the bronze medal.
			if(MEDAL==Constants.Medals.NONE)
			{
				BrawnsMedal.gameObject.SetActive(true);
				GoldMedal.gameObject.SetActive(false);
				SilverMedal.gameObject.SetActive(false);
			}
			else if(MEDAL==Constants.Medals.GOLD)
			{
				GoldMedal.gameObject.SetActive(true);
				BrawnsMedal.gameObject.SetActive(false);
				SilverMedal.gameObject.SetActive(false);
			}
			else if(MEDAL==Constants.Medals.SILVER)
			{
				SilverMedal.gameObject.SetActive(true);
				GoldMedal.gameObject.SetActive(false);
				BrawnsMedal.gameObject.SetActive(false);
			}


			LeanTween.moveY(medalParent, -70, 1f).setEase(LeanTweenType.easeInBack).setDelay(1).setUseEstimatedTime(true);
		}

		// Cash is credited on both outcomes; coins are zero after a failure.
		Constants.incrementPlayerCoins(coins);
		Constants.incrementPlayerCash(cash);
		
		Plane1KillCount.text=Constants.kill_count_classic1.ToString();
		Plane2KillCount.text=Constants.kill_count_classic2.ToString();
		Plane3KillCount.text=Constants.kill_count_planeMg.ToString();
		Plane4KillCount.text=Constants.kill_count_planeRocket.ToString();
		Plane5KillCount.text=Constants.kill_count_copter.ToString();
		Plane6KillCount.text=Constants.kill_count_bomberMirage.ToString();
	}



	public void OnRetry()
	{
		LeanTween.moveLocalX(Continue_Btn, 525, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
		LeanTween.moveLocalX(Retry_Button, 525, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
		LeanTween.moveLocalX(Home_Btn, -570, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
		LeanTween.moveY(medalParent, 240, 0.1f).setEase(LeanTweenType.easeOutBack).setDelay(0.1f).setUseEstimatedTime(true);
		

		Constants.isGotHit=false;
		// Retry clears game state in Constants before loading LoadingScene; going home does not
		// call reset.
		Constants.reset();
		Methods.resumeGame();
		Constants.Current_Scene=Constants.Android_Scene.LOADING;
		Application.LoadLevel("LoadingScene");
	}

	public void OnHome()
	{
		LeanTween.moveY(medalParent, 240, 0.1f).setEase(LeanTweenType.easeOutBack).setDelay(0.1f).setUseEstimatedTime(true);

		Constants.isGotHit=false;

		Methods.resumeGame();
		Constants.Current_Scene=Constants.Android_Scene.MENU;
		Application.LoadLevel("Menu");
	}

	public void onLevelSelection()
	{
		LeanTween.moveLocalX(Continue_Btn, 525, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
		LeanTween.moveLocalX(Retry_Button, 525, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
		LeanTween.moveLocalX(Home_Btn, -570, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);

		// Clearing LevelSwitchFromMenu marks this level selection as opened from the result
		// screen.
		Constants.LevelSwitchFromMenu=false;	
		LevelSelectionPanel.SetActive(true);
		OtherRoot.SetActive(false);
	}
	
	public void OnNext()
	{
		LeanTween.moveY(medalParent, 240, 0.1f).setEase(LeanTweenType.easeOutBack).setDelay(0.1f).setUseEstimatedTime(true);

			Constants.isGotHit=false;
		
		// The scene is set to gameplay only when something listens for continue; the screen closes
		// either way.
		if(OnContinuePressed != null)
		{
					Constants.Current_Scene=Constants.Android_Scene.GAMEPLAY;
			OnContinuePressed();
		}

		Methods.stopSound(completeSound);
		gameObject.SetActive(false);
	}

	//Custom Animation
	void animateText(TextMesh txt ,float val)
	{
	}
	/// <summary>
	/// Tween update callback: obj must be a TextMesh, and the value is truncated to an integer for
	/// display.
	/// </summary>
	void valueChanged(float val, object obj)
	{
		TextMesh tx=(TextMesh)obj;
		tx.text=((int)val).ToString();
	}

	void stopAllEnemySounds()
	{
		// Stops every AudioSource on each object tagged enemy.
		GameObject[] objs=GameObject.FindGameObjectsWithTag("enemy");
		for(int i=0;i<objs.Length;i++)
		{
			AudioSource[] aud=objs[i].GetComponents<AudioSource>();
			for(int j=0;j<aud.Length;j++)
			{
				Methods.stopSound(aud[j]);
			}
		}
	}
}
