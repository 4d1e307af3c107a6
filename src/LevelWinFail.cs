/*
 * Runs the end-of-mission result screen. On enable it hides the gameplay objects, counts a hunt,
 * and calls SetValues. SetValues works out the time, accuracy and headshot figures, picks the win
 * or fail layout, advances progress, logs analytics, and starts two coroutines: AnimateStats
 * counts the figures up, and ServerCallMissionComplete reports the result and reveals the panels
 * once the server confirms. The Main Menu, Retry and Next buttons each show an ad, clear the
 * shared static state in Constants, and load LoadingScene with SwitchScreenScript.Target naming
 * the destination. The rewarded video pays goldReward, which SetValues fills in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelWinFail : MonoBehaviour
{
	private void Start()
	{
		// Restores normal game speed, so the scaled-time WaitForSeconds delays in AnimateStats and
		// ServerCallMissionComplete run at their stated lengths.
		Time.timeScale = 1f;
		// In endless play the rewarded-video button is not touched here and keeps whatever active
		// state it already had.
		if (!GameManager.Instance.isEndless && SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType != LevelInfoManager.LevelType.Endless)
		{
			// The video pays the mission's bonus again (goldReward), which a failed mission does not earn.
			this.rewardedADBtn.SetActive(!Constants.isGameOver);
		}
		GameManager.Instance.playTruckEngineSound();
		this._EpisodeInfo = FindObjectOfType<Sniper3dEpisodeInfo>();
		if (FindObjectOfType<Sniper3DGameplayTutorialManager>())
		{
			FindObjectOfType<Sniper3DGameplayTutorialManager>().gameObject.SetActive(false);
		}
		Constants.missionEnded = true;
		SingeltonBase<NORRELIATapdaqHandler>.Instance.ShowLevelEndAd();
		// The cross-promotion call gets the endless play count in endless mode and the mission
		// number otherwise.
		if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless)
		{
			SingeltonBase<NORRELIATapdaqHandler>.Instance.ShowCrossPromotionOnNoInventory(SingeltonBase<LevelInfoManager>.Instance.TimesPlayedEndlessLevel);
		}
		else
		{
			SingeltonBase<NORRELIATapdaqHandler>.Instance.ShowCrossPromotionOnNoInventory(Constants.Selected_Level);
		}
	}

	private void Update()
	{
	}

	/// <summary>
	/// SetValues divides by this handler's totalEnemies for accuracy, so the handler is looked up
	/// first.
	/// </summary>
	private void OnEnable()
	{
		this.enemyhandler = FindObjectOfType<Sniper3DEnemyHandler>();
		Constants.Current_Scene = Constants.Android_Scene.LEVELFAILCOMPLETE;
		if (Constants.shouldShowPromoWeapon && !Constants.hasPlayedWithPromo)
		{
			Constants.hasPlayedWithPromo = true;
		}
		Methods.resumeGame();
		// Adds one hunt each time this screen is enabled; SetValues later submits the updated
		// total to the HUNTS score.
		PreferenceManager.setHuntsNumber(PreferenceManager.getHuntsNumber() + 1);
		this.HudItems.SetActive(false);
		this.GameItems.SetActive(false);
		Constants.BeginPressed = false;
		// SetValues reads Constants.isGameOver to choose win or fail, so that flag must already
		// hold the mission's outcome when the screen is enabled.
		this.SetValues();
		if (Constants.isGameOver)
		{
			// Both branches set waitTime to 0, the value ServerCallMissionComplete later reads for
			// its second fail-path wait.
			if (Constants.isDeadByBite)
			{
				Constants.isDeadByBite = false;
				this.waitTime = 0f;
			}
			else
			{
				this.waitTime = 0f;
			}
			base.Invoke("ShowLevelWinFail", this.waitTime);
		}
	}

	private void ShowLevelWinFail()
	{
	}

	/// <summary>
	/// Each navigation button (OnMainMenu, OnRetry, OnNext) calls this before resetting Constants.
	/// </summary>
	private void ShowAdd()
	{
		Debug.Log("Mopub show request to admanager");
		SingeltonBase<NORRELIATapdaqHandler>.Instance.ShowAd();
	}

	/// <summary>
	/// The arrival flag tells the menu how the player got there: an unshown tutorial takes priority
	/// over the suggestion or promo case. If neither holds, only isComingFromLevels is raised.
	/// </summary>
	public void OnMainMenu()
	{
		if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless)
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("ENDLESS:Gameover:MainMenu");
		}
		Constants.isComingFromLevels = true;
		this.ShowAdd();
		Constants.reset();
		// The four kill and shot counters are zeroed here alongside Constants.reset, so the next
		// mission's result screen counts from zero.
		int resetValue = 0;
		Constants.Total_Dragons = resetValue;
		Constants.KIll_count_dragons = resetValue;
		Constants.WingShots = resetValue;
		Constants.HeadShots = resetValue;
		if (!PreferenceManager.getGameTutorialShowin())
		{
			Constants.isComingFromTutorial = true;
		}
		else if (Constants.shoulShowSuggestionScreen || Constants.hasPlayedWithPromo)
		{
			Constants.isComingFromGameplay = true;
		}
		Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Menu", ":Play");
		SwitchScreenScript.Target = "Menu";
		Application.LoadLevel("LoadingScene");
	}

	public void RestartMission()
	{
		this.OnRetry();
	}

	/// <summary>
	/// A retry costs one energy, or two on a Boss level. With enough energy it asks the server to
	/// start the mission, and the reply comes later through the callback. If energy is short,
	/// locally or per the server, it falls through to OnNext. Example: a Boss retry with 1 energy
	/// left fails HasEnoughEnergy(2) and calls OnNext, which sends the player to the Menu, since
	/// Boss levels never take its next-level branch.
	/// </summary>
	public void OnRetry()
	{
		int energyCost = 1;
		if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss)
		{
			energyCost = 2;
		}
		if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless)
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("ENDLESS:Gameover:Retry");
		}
		this.ShowAdd();
		Constants.reset();
		int resetValue = 0;
		Constants.Total_Dragons = resetValue;
		Constants.KIll_count_dragons = resetValue;
		Constants.WingShots = resetValue;
		Constants.HeadShots = resetValue;
		// The ":Retry" step is added to the event flow only while the string has no "Retry" yet,
		// however many times Retry is pressed.
		if (!Constants.EventFlowString.Contains("Retry"))
		{
			Constants.AppendIfContainsAndLog(ref Constants.EventFlowString, ":Retry", "FreeDialogue");
		}
		if (SingeltonBase<EnergyManagerNew>.Instance.HasEnoughEnergy(energyCost))
		{
			ServerCallHandler.SyncMissionStart(this, SingeltonBase<EnergyManagerNew>.Instance.CurrentEnergy, HealthManager.HealthValue, 3f, 1, Constants.Selected_Level, delegate(ServerConstants.ResponceStatusCodes code, string msg)
			{
				switch (code)
				{
				case ServerConstants.ResponceStatusCodes.NotEnoughEnergy:
					this.OnNext();
					break;
				// Energy is deducted only after a Success reply. Target is then set to the current
				// scene's name, so the same mission is named as the destination after
				// LoadingScene.
				case ServerConstants.ResponceStatusCodes.Success:
					SingeltonBase<EnergyManagerNew>.Instance.DeductEnergy(energyCost);
					Constants.Bullet_Fired = 0;
					SwitchScreenScript.Target = Application.loadedLevelName;
					Application.LoadLevel("LoadingScene");
					break;
				default:
					// Any other reply leaves the player on this screen, where Retry asks again.
					break;
				}
			});
		}
		else
		{
			this.OnNext();
		}
	}

	private void OnMoreGames()
	{
	}

	/// <summary>
	/// Both analytics events are logged as soon as the button is pressed. Cash is added only in the
	/// AddReward callback passed to LoadRewardedVideo.
	/// </summary>
	public void OnRewardedVideoButton()
	{
		SingeltonBase<TapdaqManager>.Instance.LoadRewardedVideo(this.AddReward);
		SingeltonBase<GAManager>.Instance.LogDesignEvent("RewardedAds:Count");
		SingeltonBase<GAManager>.Instance.LogDesignEvent("RewardedAds:2XGold");
	}

	/// <summary>
	/// The reward type is ignored; goldReward is added as cash, and after a failed mission that
	/// value is 0.
	/// </summary>
	private void AddReward(Tapdaq.TDVideoReward type)
	{
		Constants.incrementPlayerCash(this.goldReward);
	}

	/// <summary>
	/// For plain missions 1 and 2, the next mission is prepared here. Target is set to the finished
	/// level's scene name, Selected_Level is incremented, and mission text and level data are
	/// loaded at index Selected_Level - 1. Example: finishing mission 2 sets Target to "Level2",
	/// moves to 3, and reads _LevelData[2]. Any higher level, and every Boss or AssaultMission
	/// level, goes to the Menu.
	/// </summary>
	public void OnNext()
	{
		Constants.isComingFromLevels = true;
		SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" + Constants.Selected_Level.ToString() + ":Victory:Next");
		this.ShowAdd();
		Constants.reset();
		int resetValue = 0;
		Constants.Total_Dragons = resetValue;
		Constants.KIll_count_dragons = resetValue;
		Constants.WingShots = resetValue;
		Constants.HeadShots = resetValue;
		// Unlike OnMainMenu, isComingFromGameplay is raised whenever the tutorial has already been
		// shown.
		if (!PreferenceManager.getGameTutorialShowin())
		{
			Constants.isComingFromTutorial = true;
		}
		else
		{
			Constants.isComingFromGameplay = true;
		}
		Constants.AppendIfContainsAndLog(ref Constants.EventTutorialFinish, ":Next", "TutorialComplete");
		Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Next", ":Play");
		if (Constants.Selected_Level <= 2 && SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType != LevelInfoManager.LevelType.Boss && SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType != LevelInfoManager.LevelType.AssaultMission)
		{
			SwitchScreenScript.Target = "Level" + Constants.Selected_Level.ToString();
			Constants.Selected_Level++;
			setMissionDetails(Resources.Load<Sniper3DLevelInfo>("LevelInfo/Missions")._LevelData[Constants.Selected_Level - 1]);
			LMC.currentLevelData = LevelDataLoader.Instance.getLevelData(1, Constants.Selected_Level - 1);
		}
		else
		{
			SwitchScreenScript.Target = "Menu";
		}
		Application.LoadLevel("LoadingScene");
	}

	/// <summary>
	/// Copies a level's mission text, cash reward and minimum XP into static Constants fields,
	/// overwriting the previous mission's values, and always marks the level as needing the sniper.
	/// </summary>
	public static void setMissionDetails(Sniper3DLevelData data)
	{
		Constants.MissionTitle = data.Title;
		Constants.Objective = data.Objective;
		Constants.Target = data.Target;
		Constants.Intel = data.Intel;
		Constants.WinMessage = data.WinCaseMessage;
		Constants.FailMessage = data.FailCaseMessage;
		Constants.CashReward = data.CashCost;
		Constants.Level_Message = data.Message1;
		Constants.Level_XP = data.MinimumXP;
		Constants.CurrentLevelRequiresSniper = true;
	}

	/// <summary>
	/// The figures written to the text fields here are parsed back with Convert.ToInt32 by
	/// AnimateStats, so each must hold a whole number; the Round and Clamp calls keep them whole.
	/// </summary>
	private void SetValues()
	{
		int reward = Constants.getLevelCash();
		this.WaveNumText.text = Constants.globalWaveNum.ToString();
		int headShots = Constants.HeadShots;
		float missionCompleteTime = GameManager.Instance.getMissionCompleteTime();
		float bulletsFired = GameManager.Instance.getBulletsFired();
		// The time bonus is 1000 divided by the completion time, rounded and held between 10 and
		// 100. For example, 20 seconds gives 50, 5 seconds gives 200 clamped to 100, and 200
		// seconds gives 5, raised to 10.
		this.timeBonusValue = Mathf.Clamp(Mathf.Round(1000f / missionCompleteTime), 10f, 100f);
		// Accuracy is total enemies per bullet, times ten, rounded: 8 enemies over 10 bullets
		// gives 8.
		this.AccuracyValue = Mathf.Round(this.enemyhandler.totalEnemies / bulletsFired * 10f);
		int killPoints;
		// Kill points are 1 only in a scene whose name contains TrainingLevel and 0 otherwise; the
		// value goes to the server sync.
		if (Application.loadedLevelName.Contains(TrainingLevel))
		{
			killPoints = 1;
		}
		else
		{
			killPoints = 0;
		}
		// levelKP is sent to the server in the XP position. It is cleared below when the level was
		// already finished, and again on a failure.
		int levelKP = Constants.getLevelKP();
		if (levelKP == 0)
		{
			this.IsMissionAFailure = true;
		}
		bool hideMenuButton = false;
		// The Menu button is hidden on a win only for a gameplay tutorial level whose tutorial
		// flag is not yet set. The second and third flags are set just below, so winning those
		// levels again shows the button.
		if ((Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomShootTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial()) || (Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomInShootTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2()) || (Constants.Selected_Level == Sniper3DGameplayTutorialManager.SlowMoTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3()))
		{
			hideMenuButton = true;
		}
		else if (Constants.Selected_Level - 1 >= 3)
		{
			hideMenuButton = false;
		}
		if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomInShootTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2())
		{
			Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial2(true);
		}
		if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.SlowMoTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
		{
			Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial3(true);
		}
		if (Constants.Selected_Level == 1 && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial())
		{
			Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial(true);
		}
		// A level already marked finished earns no XP on replay; otherwise a win stores
		// SelectedSniperLevel as the latest level. The finished mark itself is set only after the
		// server confirms a win.
		if (PreferenceManager.GetHasFinishedLevel(Constants.Selected_Level))
		{
			levelKP = 0;
		}
		else if (!Constants.isGameOver)
		{
			PreferenceManager.setLatestLevel(SingeltonBase<LevelInfoManager>.Instance.SelectedSniperLevel);
		}
		Debug.Log("Cash : " + reward);
		Debug.Log("Gold : " + headShots);
		Debug.Log("KillPoints : " + killPoints);
		if (Constants.isGameOver)
		{
			// Failure layout: the fail components are shown and the win ones hidden. The failure
			// is logged for whichever of Selected_Level and Boss_Selected_Level is not negative,
			// and the suggestion screen is flagged for OnMainMenu.
			Transform[] winContextComponents = this.WinContextComponents;
			for (int i = 0; i < winContextComponents.Length; i++)
			{
				winContextComponents[i].gameObject.SetActive(false);
			}
			Transform[] failContextComponents = this.FailContextComponents;
			for (int j = 0; j < failContextComponents.Length; j++)
			{
				failContextComponents[j].gameObject.SetActive(true);
			}
			if (Constants.Selected_Level >= 0)
			{
				SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" + Constants.Selected_Level.ToString() + ":Failure");
				SingeltonBase<GAManager>.Instance.LogProgressionEvent(GAProgressionStatus.Fail, "CartoonEnv", "Fail", "Mission" + Constants.Selected_Level, 0);
			}
			if (Constants.Boss_Selected_Level >= 0)
			{
				SingeltonBase<GAManager>.Instance.LogDesignEvent("NewBosss:Mission" + Constants.Boss_Selected_Level.ToString() + ":Failure");
				SingeltonBase<GAManager>.Instance.LogProgressionEvent(GAProgressionStatus.Fail, "CartoonEnv", "Fail", "Boss" + Constants.Boss_Selected_Level, 0);
			}
			Constants.shoulShowSuggestionScreen = true;
			this.LoseTitle.SetActive(true);
			this.WinTitle.SetActive(false);
			this.reward = reward;
			// Level_XP is half a percent of the level cash, truncated: 3000 cash gives 15.
			Constants.Level_XP = (int)(this.reward * 0.005f);
			// In endless mode the selected level still advances after a game over, as it does
			// after a win.
			if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless)
			{
				SingeltonBase<GAManager>.Instance.LogDesignEvent("ENDLESS:Gameover:ScreenShown");
				SingeltonBase<GAManager>.Instance.LogDesignEvent("ENDLESS:Gameover:Wave" + Constants.globalWaveNum);
				SingeltonBase<LevelInfoManager>.Instance.IncrementSelectedLevel();
			}
		}
		else
		{
			// On a win the selected level advances for the Missions, Boss, Endless and
			// AssaultMission types. Boss and Endless also record a status of 1 for their mode.
			if (Constants.Boss_Selected_Level >= 0)
			{
				SingeltonBase<GAManager>.Instance.LogDesignEvent("NewBoss:Mission" + Constants.Boss_Selected_Level.ToString() + ":Success");
				SingeltonBase<GAManager>.Instance.LogProgressionEvent(GAProgressionStatus.Complete, "CartoonEnv", "Success", "Boss" + Constants.Boss_Selected_Level, 0);
			}
			if (Constants.Selected_Level >= 0)
			{
				SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" + Constants.Selected_Level.ToString() + ":Success");
				SingeltonBase<GAManager>.Instance.LogProgressionEvent(GAProgressionStatus.Complete, "CartoonEnv", "Success", "Mission" + Constants.Selected_Level, 0);
			}
			this.LoseTitle.SetActive(false);
			this.WinTitle.SetActive(true);
			this.MenuButton.SetActive(true);
			if (hideMenuButton)
			{
				this.MenuButton.SetActive(false);
			}
			else
			{
				this.MenuButton.SetActive(true);
			}
			Transform[] winContextComponents = this.WinContextComponents;
			for (int i = 0; i < winContextComponents.Length; i++)
			{
				winContextComponents[i].gameObject.SetActive(true);
			}
			Transform[] failContextComponents = this.FailContextComponents;
			for (int j = 0; j < failContextComponents.Length; j++)
			{
				failContextComponents[j].gameObject.SetActive(false);
			}
			Constants.shoulShowSuggestionScreen = false;
			if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions || SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss || SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless || SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.AssaultMission)
			{
				SingeltonBase<LevelInfoManager>.Instance.IncrementSelectedLevel();
			}
			if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss)
			{
				SingeltonBase<LevelInfoManager>.Instance.PrevBossMissionStatus = 1;
			}
			else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless)
			{
				SingeltonBase<LevelInfoManager>.Instance.PrevEndlessMissionStatus = 1;
				Sniper3DTutorialPreferenceManager.SetHasBeenThroughEndlessTutorial(true);
			}
		}
		int totalBonus = 0;
		if (Constants.isGameOver)
		{
			this.CashReward.text = "0";
			this.HeadShots.text = "0";
			if (GameManager.Instance.isEndless)
			{
				Constants.HeadShots /= 3;
				this.HeadShots.text = Constants.HeadShots.ToString();
			}
			this.TotalReward.text = "0";
			this.TotalRewardGems.text = "0";
			levelKP = 0;
			reward = 0;
			this.CashReward.text = reward.ToString();
			this.goldReward = 0;
		}
		else
		{
			this.CashReward.text = reward.ToString();
			this.TimeBonusText.text = this.timeBonusValue.ToString();
			// Accuracy above 1000 is shown as 0; a positive enemy count over zero bullets fired
			// gives infinity and lands here.
			if (this.AccuracyValue > 1000f)
			{
				this.AccuracyValue = 0f;
			}
			this.AccuracyText.text = this.AccuracyValue.ToString();
			this.HeadShots.text = Constants.HeadShots.ToString();
			reward += Constants.HeadShots * 10;
			// The total is the time bonus plus accuracy, rounded: 50 and 8 give 58. That value
			// becomes goldReward, the cash sent to the server, and the leaderboard increment.
			totalBonus = Convert.ToInt32(Mathf.Round(this.timeBonusValue + this.AccuracyValue));
			this.TotalReward.text = totalBonus.ToString();
			this.TotalRewardGems.text = headShots.ToString();
			this.goldReward = totalBonus;
		}
		if (GameManager.Instance.isEndless)
		{
			// In endless mode the time-bonus text holds the endless score, so AnimateStats counts
			// up to that score instead.
			this.TimeBonusText.text = Constants.EndlessScore.ToString();
		}
		base.StartCoroutine(this.AnimateStats());
		Constants.AppendIfContainsAndLog(ref Constants.EventTutorialFinish, ":LoadingStart", "TutorialComplete");
		Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Result", ":Play");
		// The leaderboard total grows by totalBonus each time, so a failure (bonus 0) resubmits
		// the stored score unchanged.
		int leaderBoardScore = PreferenceManager.getLeaderBoardScore() + totalBonus;
		SingeltonBase<LeaderBoardManager>.Instance.OnAddScoreToLeaderBorad(leaderBoardScore);
		base.StartCoroutine(this.ServerCallMissionComplete(totalBonus, headShots, killPoints, levelKP, !Constants.isGameOver));
		PreferenceManager.setLeaderBoardScore(leaderBoardScore);
		PlayServicesManager.SubmitScoreXP(PreferenceManager.getXP());
		PlayServicesManager.SubmitScoreKILLS(PreferenceManager.getKillShots());
		PlayServicesManager.SubmitScoreHUNTS(PreferenceManager.getHuntsNumber());
	}

	/// <summary>
	/// Hides all six figures and waits two seconds. It then counts each of the four stat texts up
	/// from zero, a quarter second apart, reading each target back from its text. Outside endless
	/// mode the cash icons then move in a chain: TotalReward counts to the time bonus, then on to
	/// time bonus plus accuracy. The gems count up to the headshot number only when headshots are
	/// not "0".
	/// </summary>
	private IEnumerator AnimateStats()
	{
		this.CashReward.gameObject.SetActive(false);
		this.TimeBonusText.gameObject.SetActive(false);
		this.AccuracyText.gameObject.SetActive(false);
		this.HeadShots.gameObject.SetActive(false);
		this.TotalReward.gameObject.SetActive(false);
		this.TotalRewardGems.gameObject.SetActive(false);
		yield return new WaitForSeconds(2f);
		this.CashReward.gameObject.SetActive(true);
		Constants.AnimateText(this, this.CashReward, 0f, Convert.ToInt32(this.CashReward.text), 0.2f);
		yield return new WaitForSeconds(0.25f);
		this.TimeBonusText.gameObject.SetActive(true);
		Constants.AnimateText(this, this.TimeBonusText, 0f, Convert.ToInt32(this.TimeBonusText.text), 0.2f);
		yield return new WaitForSeconds(0.25f);
		this.AccuracyText.gameObject.SetActive(true);
		Constants.AnimateText(this, this.AccuracyText, 0f, Convert.ToInt32(this.AccuracyText.text), 0.2f);
		yield return new WaitForSeconds(0.25f);
		this.HeadShots.gameObject.SetActive(true);
		Constants.AnimateText(this, this.HeadShots, 0f, Convert.ToInt32(this.HeadShots.text), 0.2f);
		yield return new WaitForSeconds(0.25f);
		yield return new WaitForSeconds(0.25f);
		// The totals are reset to "0" before they appear, because SetValues wrote final values
		// into them and the chained counts start from zero.
		this.TotalReward.text = "0";
		this.TotalRewardGems.text = "0";
		this.TotalReward.gameObject.SetActive(true);
		this.TotalRewardGems.gameObject.SetActive(true);
		if (!GameManager.Instance.isEndless)
		{
			this.TimeBonusCash.MoveToPostion(0, true, 1f, delegate()
			{
				Constants.AnimateText(this, this.TotalReward, 0f, Convert.ToInt32(this.TimeBonusText.text), 0.2f);
				this.AccuracyCash.MoveToPostion(0, true, 1f, delegate()
				{
					Constants.AnimateText(this, this.TotalReward, Convert.ToInt32(this.TimeBonusText.text), Convert.ToInt32(this.TimeBonusText.text) + Convert.ToInt32(this.AccuracyText.text), 0.2f);
					if (this.HeadShots.text != "0")
					{
						this.HeadShotCash.MoveToPostion(0, true, 0.3f, delegate()
						{
							Constants.AnimateText(this, this.TotalRewardGems, 0f, Convert.ToInt32(this.HeadShots.text), 0.2f);
						});
					}
				});
			});
		}
		yield break;
	}

	/// <summary>
	/// Reports the mission result to the server. After each non-Success reply it starts a fresh
	/// copy of this coroutine with the same values. On a failed mission each send waits one second
	/// and then waitTime minus one; a win sends on the next frame. Only a Success reply slides in
	/// the main and bottom panels and picks the background, so the result panels appear only after
	/// the server answers.
	/// </summary>
	private IEnumerator ServerCallMissionComplete(int cashToGive, int goldToGive, int killPointsToGive, int xpToGive, bool won)
	{
		if (Constants.isGameOver)
		{
			yield return new WaitForSeconds(1f);
			yield return new WaitForSeconds(this.waitTime - 1f);
		}
		else
		{
			yield return null;
		}
		Constants.AppendIfContainsAndLog(ref Constants.EventTutorialFinish, ":CallSent", "TutorialComplete");
		ServerCallHandler.SyncMissionComplete(this, SingeltonBase<EnergyManagerNew>.Instance.CurrentEnergy, HealthManager.HealthValue, 3f, killPointsToGive, xpToGive, goldToGive, cashToGive, 1, Constants.Selected_Level, delegate(ServerConstants.ResponceStatusCodes code, string msg)
		{
			if (code != ServerConstants.ResponceStatusCodes.Success)
			{
				Constants.AppendIfContainsAndLog(ref Constants.EventTutorialFinish, ":CallFail", "TutorialComplete");
				this.StartCoroutine(this.ServerCallMissionComplete(cashToGive, goldToGive, killPointsToGive, xpToGive, won));
			}
			else
			{
				Constants.AppendIfContainsAndLog(ref Constants.EventTutorialFinish, ":CallReceiveSuccess", "TutorialComplete");
				// On a confirmed win the level is marked finished, which gives later wins of it 0
				// XP in SetValues. On a confirmed loss the promo weapon is offered again only if a
				// discounted gun exists and is locked, server XP is at least 11, the first promo
				// was shown and the second was not; the preference flags are then updated.
				if (won)
				{
					PreferenceManager.SetHasFinishedLevel(Constants.Selected_Level, true);
				}
				else if (Constants.discountedWeaponInfo != null && !Constants.getIsGunUnLocked((int)Constants.discountedWeaponInfo.id) && Constants.CachedServerData_GangBO.experiencePoints >= 11 && PreferenceManager.getIsPromoShown() && !PreferenceManager.getIsPromoShownTwice())
				{
					Constants.shouldShowPromoWeapon = true;
					PreferenceManager.resetIsPromoShown();
					PreferenceManager.setIsPromoShownTwice();
					if (this.retryOnlyDialouge != null)
					{
						Constants.EventFlowString += ":FreeDialogue";
						Constants.ReportEventFlowString();
						this.retryOnlyDialouge.MoveToPostion(0);
					}
				}
				this.BottomArea.MoveToPostion(0, false, 0.2f);
				this.MainScreen.MoveToPostion(0, false, 0.6f);
				if (Constants.isGameOver)
				{
					this.bgscreenFail.SetActive(true);
					this.bgscreenWin.SetActive(false);
				}
				else
				{
					this.bgscreenWin.SetActive(true);
					this.bgscreenFail.SetActive(false);
				}
				Constants.AppendIfContainsAndLog(ref Constants.EventTutorialFinish, ":LoadingEnd", "TutorialComplete");
			}
		});
		yield break;
	}

	/// <summary>
	/// Panels slid in by ServerCallMissionComplete only after the server reports Success.
	/// </summary>
	public AnimateTweenUsingPositionArray MainScreen;

	public AnimateTweenUsingPositionArray BottomArea;

	public GameObject bgscreenWin;

	public GameObject bgscreenFail;

	public Text CashReward;

	public Text TimeBonusText;

	public Text AccuracyText;

	public Text HeadShots;

	public Text TotalReward;

	public Text TotalRewardGems;

	public Text Message;

	public Text totalKP;

	public GameObject WinTitle;

	public GameObject LoseTitle;

	public GameObject MenuButton;

	public GameObject HudItems;

	public GameObject GameItems;

	public GameObject rewardedADBtn;

	private int reward;

	private int xp;

	public Text connectingScreenTxt;

	/// <summary>
	/// Objects shown only on a win; FailContextComponents are shown only on a failure. SetValues
	/// always switches the two lists to opposite states.
	/// </summary>
	public Transform[] WinContextComponents;

	public Transform[] FailContextComponents;

	public AnimateTweenUsingPositionArray retryOnlyDialouge;

	public AnimateTweenUsingPositionArray MissionCash;

	/// <summary>
	/// Cash icons moved in a chain by AnimateStats, each triggering the next count-up when it
	/// finishes.
	/// </summary>
	public AnimateTweenUsingPositionArray TimeBonusCash;

	public AnimateTweenUsingPositionArray AccuracyCash;

	public AnimateTweenUsingPositionArray HeadShotCash;

	public Text WaveNumText;

	private Sniper3dEpisodeInfo _EpisodeInfo;

	private Sniper3DEnemyHandler enemyhandler;

	private const string TrainingLevel = "TrainingLevel";

	/// <summary>
	/// Starts at 4 and becomes 0 whenever a failed mission enables the screen;
	/// ServerCallMissionComplete reads it for its fail-path delay.
	/// </summary>
	private float waitTime = 4f;

	/// <summary>
	/// Stays 1000 until SetValues sets it to the win bonus or 0; AddReward pays exactly this
	/// amount.
	/// </summary>
	private int goldReward = 1000;

	private float timeBonusValue;

	private float AccuracyValue;

	private bool IsMissionAFailure;
}
