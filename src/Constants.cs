using System.Collections;
using System.Collections.Generic;
using Sniper3DConstants;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's shared state: what is selected in the menus, the flags of the running mission, its
/// counters and texts, and small helpers. The wallet is the local copy of the server's wallet kept
/// by ServerPreference, so the top bar, the store and in-app purchases all see one balance.
/// </summary>
public static class Constants
{
	public enum Android_Scene { LOADING, MENU, GAMEPLAY, LEVELFAILCOMPLETE }
	public enum Medals { NONE, GOLD, SILVER, BRONZE }

	public static Android_Scene Current_Scene = Android_Scene.LOADING;

	// Selection made in the menus.
	public static int Selected_Level = 1;
	public static int Boss_Selected_Level = -1; // -1: no boss selected
	public static int Assault_Selected_Level;
	public static int CURRENT_EPISODE = 1;
	public static bool IsLevelSelected, IsBossLevelSelected, IsEndlessSelected, IsAssaultSelected;
	public static string LevelType;

	// Mission details copied from the level data.
	public static string MissionTitle, Objective, Target, Intel, WinMessage, FailMessage, Level_Message;
	public static int CashReward, Level_XP, TargetImageType;
	public static bool CurrentLevelRequiresSniper;

	// Flags of the running mission.
	public static bool BeginPressed, isZoomed, KillShotActive, KillShotPlayed, missionEnded, isGameOver, LevelFail;
	public static bool MenuFromPause, IsFirstBulletFired, SlomoPressed, DontPause, isGotHit, isPlayerMoving, isDeadByBite;
	public static bool ZoomPressed, ZoomControllerPressed, IsKilledByPlayer, DoubleFoldBegin, SNIPER_3D_GAMEPLAY_TUTORIAL;
	public static bool PlayerHasFired, FlyingDragonAttackStart, FireDragonAttackStart;
	public static Transform TransForBlood;

	// Counters of the running mission.
	public static int Bullet_Fired, HeadShots, CurrentCombo, killBonus, totalEnemies, totalSpawn;
	public static int kill_count_soldier, kill_count_rocket, kill_count_copter, kill_count_copCar, kill_count_tank;
	public static int kill_count_classic1, kill_count_classic2, kill_count_planeMg, kill_count_planeRocket, kill_count_bomberMirage;
	public static int Total_Dragons, KIll_count_dragons, WingShots;
	public static float TIME_PER_KILL = 10f;

	// Endless mode.
	public static int waveNum, globalWaveNum, waveEnemiesRemaining, TotalEnemiesAlive, EndlessScore;

	// Screens and navigation.
	public static bool CanClickButton = true;
	public static bool isComingFromGameplay, isComingFromLevels, isComingFromTutorial, LevelSwitchFromMenu, PlayPressed;
	public static bool isSniperShopSelected = true, isGunShop, StoreFromMenu, CashSelected, GotGunFromRewardedVideo;
	public static bool shouldShowPromoWeapon, hasPlayedWithPromo, shoulShowSuggestionScreen, ShouldShowLevelUp;
	public static int RATEUS_COUNTER, ShouldRateUsShow;
	public const int SHOW_RATEUS_VALUE = 3;

	// Analytics flow strings, passed by ref to AppendIfContainsAndLog.
	public static string EventFlowString = "", EventFlowString2 = "", EventTutorialString = "", EventTutorialFinish = "";

	// Leaderboard countdowns, in seconds.
	public static float DailyTimer, WeeklyTimer, MonthlyTimer;

	// Store and server data.
	public static Dictionary<string, string> InApp_PriceList = new Dictionary<string, string>();
	public static WeaponBO discountedWeaponInfo;
	public static GangBO CachedServerData_GangBO = new GangBO();

	/// <summary>Clears the state of the mission just played, before the next one starts.</summary>
	public static void reset()
	{
		BeginPressed = isZoomed = KillShotActive = KillShotPlayed = missionEnded = isGameOver = LevelFail = false;
		MenuFromPause = IsFirstBulletFired = SlomoPressed = DontPause = isGotHit = isPlayerMoving = isDeadByBite = false;
		ZoomPressed = ZoomControllerPressed = IsKilledByPlayer = DoubleFoldBegin = PlayerHasFired = false;
		TransForBlood = null;
		Bullet_Fired = HeadShots = CurrentCombo = killBonus = totalSpawn = 0;
		kill_count_soldier = kill_count_rocket = kill_count_copter = kill_count_copCar = kill_count_tank = 0;
		kill_count_classic1 = kill_count_classic2 = kill_count_planeMg = kill_count_planeRocket = kill_count_bomberMirage = 0;
		Total_Dragons = KIll_count_dragons = WingShots = 0;
		waveNum = globalWaveNum = waveEnemiesRemaining = TotalEnemiesAlive = EndlessScore = 0;
	}

	// ---- wallet: gold ("coins", the premium currency) and cash --------------------------------

	public static int getPlayerCoins() { return ServerPreference.GetGold(); }
	public static int getPlayerCash() { return ServerPreference.GetCash(); }
	public static void setPlayerCoins(int coins) { ServerPreference.AddGold(coins - ServerPreference.GetGold()); }
	public static void setPlayerCash(int cash) { ServerPreference.AddCash(cash - ServerPreference.GetCash()); }
	public static void incrementPlayerCoins(int coins) { ServerPreference.AddGold(coins); }
	public static void incrementPlayerCash(int cash) { ServerPreference.AddCash(cash); }
	public static void decrementPlayerCoins(int coins) { ServerPreference.AddGold(-coins); }

	public static int getPlayerXp() { return PreferenceManager.getXP(); }

	/// <summary>Cash earned in this mission: the level's reward plus the kill bonuses.</summary>
	public static int getLevelCash() { return CashReward + killBonus; }

	/// <summary>Kill points of this mission: the enemies killed. Zero means the mission failed.</summary>
	public static int getLevelKP()
	{
		return kill_count_soldier + kill_count_rocket + kill_count_copter + kill_count_copCar + kill_count_tank;
	}

	// ---- owned guns (zero-based store index) ----------------------------------------------------

	public static bool getIsGunUnLocked(int gun) { return gun == 0 || PlayerPrefs.GetInt("GunUnlocked" + gun) == 1; }
	public static void setIsGunUnLocked(int gun, bool unlocked) { PlayerPrefs.SetInt("GunUnlocked" + gun, unlocked ? 1 : 0); }
	public static bool getIsRifleUnLocked(int rifle) { return rifle == 0 || PlayerPrefs.GetInt("RifleUnlocked" + rifle) == 1; }
	public static void setIsRifleUnLocked(int rifle, bool unlocked) { PlayerPrefs.SetInt("RifleUnlocked" + rifle, unlocked ? 1 : 0); }

	// ---- analytics --------------------------------------------------------------------------------

	public static void LogGAEvent(string eventName)
	{
		SingeltonBase<GAManager>.Instance.LogDesignEvent(eventName);
	}

	public static void ReportEventFlowString()
	{
		LogGAEvent(EventFlowString);
	}

	/// <summary>Appends add to the flow when it already holds marker, then logs the flow.</summary>
	public static void AppendIfContainsAndLog(ref string flow, string add, string marker)
	{
		if (flow == null || !flow.Contains(marker))
		{
			return;
		}
		flow += add;
		LogGAEvent(flow);
	}

	// ---- helpers ----------------------------------------------------------------------------------

	/// <summary>Wraps text at word boundaries so that no line is longer than lineLength characters.</summary>
	public static string ResolveTextSize(string text, int lineLength)
	{
		if (string.IsNullOrEmpty(text))
		{
			return text;
		}
		string result = "";
		string line = "";
		foreach (string word in text.Split(' '))
		{
			if (line.Length > 0 && line.Length + 1 + word.Length > lineLength)
			{
				result += line + "\n";
				line = word;
			}
			else
			{
				line = line.Length == 0 ? word : line + " " + word;
			}
		}
		return result + line;
	}

	/// <summary>Counts the label from one value to another over the given seconds.</summary>
	public static void AnimateText(MonoBehaviour host, Text label, float from, float to, float seconds)
	{
		host.StartCoroutine(CountText(label, from, to, seconds));
	}

	static IEnumerator CountText(Text label, float from, float to, float seconds)
	{
		for (float t = 0; t < seconds; t += Time.deltaTime)
		{
			label.text = ((int)Mathf.Lerp(from, to, t / seconds)).ToString();
			yield return null;
		}
		label.text = ((int)to).ToString();
	}

	/// <summary>The smallest difference between two angles in degrees, always positive.</summary>
	public static float AngleDiff(float a, float b)
	{
		return Mathf.Abs(Mathf.DeltaAngle(a, b));
	}

	/// <summary>The gameplay HUD of the loaded scene.</summary>
	public static HudScript getHud()
	{
		return Object.FindObjectOfType<HudScript>();
	}

	/// <summary>The sound named name under the scene's AudioContainer object.</summary>
	public static AudioSource getAudioFromContainer(string name)
	{
		GameObject container = GameObject.Find("AudioContainer");
		Transform sound = container != null ? container.transform.Find(name) : null;
		return sound != null ? sound.GetComponent<AudioSource>() : null;
	}
}
