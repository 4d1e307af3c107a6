using System;
using UnityEngine;

/// <summary>
/// The player's saved choices and progress, each kept under its own PlayerPrefs key.
/// Gun ids are the store's zero-based indexes unless a caller says otherwise.
/// </summary>
public static class PreferenceManager
{
	static bool GetBool(string key, bool fallback = false) { return PlayerPrefs.GetInt(key, fallback ? 1 : 0) == 1; }
	static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
	static DateTime GetDate(string key)
	{
		string saved = PlayerPrefs.GetString(key);
		long binary;
		return long.TryParse(saved, out binary) ? DateTime.FromBinary(binary) : DateTime.MinValue;
	}

	// ---- selected guns ----------------------------------------------------------------------------

	public static int getSelectedGun() { return PlayerPrefs.GetInt("SelectedGun"); }
	public static void setSelectedGun(int gun) { PlayerPrefs.SetInt("SelectedGun", gun); }
	public static int getSelectedRifle() { return PlayerPrefs.GetInt("SelectedRifle"); }
	public static void setSelectedRifle(int rifle) { PlayerPrefs.SetInt("SelectedRifle", rifle); }
	public static int getSelectedSniperRewarded() { return PlayerPrefs.GetInt("SelectedSniperRewarded"); }
	public static void setSelectedSniperRewarded(int gun) { PlayerPrefs.SetInt("SelectedSniperRewarded", gun); }
	public static void setSelectedRifleRewarded(int rifle) { PlayerPrefs.SetInt("SelectedRifleRewarded", rifle); }

	/// <summary>The one-based gun of a squad member; 0 while none is set.</summary>
	public static int getGunForSquad(int member) { return PlayerPrefs.GetInt("SquadGun" + member); }
	public static void setGunForSquad(int member, int gun) { PlayerPrefs.SetInt("SquadGun" + member, gun); }
	/// <summary>Whether the squad member is in the player's squad; the game has no squad purchase, so all are.</summary>
	public static bool getSquad(int member) { return GetBool("Squad" + member, true); }

	// ---- gun stats and upgrades (the store's zero-based gun index) --------------------------------

	public static int getAirGunCapacity(int gun) { return PlayerPrefs.GetInt("AirGunCapacity" + gun, STATCONSTANTS.GunMinCapacity[Gun(gun)]); }
	public static int getAirGunDamage(int gun) { return PlayerPrefs.GetInt("AirGunDamage" + gun, STATCONSTANTS.GunMinDamage[Gun(gun)]); }
	public static float getAirGunStability(int gun) { return PlayerPrefs.GetFloat("AirGunStability" + gun, STATCONSTANTS.GunMinStability[Gun(gun)]); }
	public static float getAirGunZoom(int gun) { return PlayerPrefs.GetFloat("AirGunZoom" + gun, STATCONSTANTS.GunMinZoom[Gun(gun)]); }
	/// <summary>Seconds between two shots of the gun.</summary>
	public static float getAirGunRateOfFire(int gun) { return STATCONSTANTS.GunRateOfFire[Gun(gun)]; }
	static int Gun(int gun) { return Mathf.Clamp(gun, 0, STATCONSTANTS.GunMinDamage.Length - 1); }

	public static void upgradeAirGunDamage(int gun, int step) { PlayerPrefs.SetInt("AirGunDamage" + gun, getAirGunDamage(gun) + step); Upgraded("Damage", gun); }
	public static void upgradeAirGunStability(int gun, float step) { PlayerPrefs.SetFloat("AirGunStability" + gun, getAirGunStability(gun) + step); Upgraded("Stability", gun); }
	public static void upgradeAirGunZoom(int gun, float step) { PlayerPrefs.SetFloat("AirGunZoom" + gun, getAirGunZoom(gun) + step); Upgraded("Zoom", gun); }
	public static void upgradeAirGunCapacity(int gun, int step) { PlayerPrefs.SetInt("AirGunCapacity" + gun, getAirGunCapacity(gun) + step); Upgraded("Capacity", gun); }
	static void Upgraded(string stat, int gun) { PlayerPrefs.SetInt("AirGun" + stat + "Level" + gun, PlayerPrefs.GetInt("AirGun" + stat + "Level" + gun) + 1); }

	public static int getAirGunDamageLevel(int gun) { return PlayerPrefs.GetInt("AirGunDamageLevel" + gun); }
	public static int getAirGunStabilityLevel(int gun) { return PlayerPrefs.GetInt("AirGunStabilityLevel" + gun); }
	public static int getAirGunZoomLevel(int gun) { return PlayerPrefs.GetInt("AirGunZoomLevel" + gun); }
	public static int getAirGunCapacityLevel(int gun) { return PlayerPrefs.GetInt("AirGunCapacityLevel" + gun); }
	public static void setGunUpgrading(int gun, int upgrading) { PlayerPrefs.SetInt("GunUpgrading" + gun, upgrading); }

	/// <summary>The fire-rate upgrade of each of the four squad guns, in percent.</summary>
	public static int getAirGunRate1() { return PlayerPrefs.GetInt("AirGunRate1", 100); }
	public static int getAirGunRate2() { return PlayerPrefs.GetInt("AirGunRate2", 100); }
	public static int getAirGunRate3() { return PlayerPrefs.GetInt("AirGunRate3", 100); }
	public static int getAirGunRate4() { return PlayerPrefs.GetInt("AirGunRate4", 100); }

	// ---- progress -----------------------------------------------------------------------------------

	public static int getLevelNumber() { return PlayerPrefs.GetInt("LevelNumber", 1); }
	public static void setLevelNumber(int level) { PlayerPrefs.SetInt("LevelNumber", level); }
	public static int getLatestLevel() { return PlayerPrefs.GetInt("LatestLevel", 1); }
	public static void setLatestLevel(int level) { PlayerPrefs.SetInt("LatestLevel", level); }
	public static bool GetHasFinishedLevel(int level) { return GetBool("FinishedLevel" + level); }
	public static void SetHasFinishedLevel(int level, bool finished) { SetBool("FinishedLevel" + level, finished); }

	/// <summary>Experience points: those of the player's profile on the game server.</summary>
	public static int getXP() { return Constants.CachedServerData_GangBO.experiencePoints; }

	/// <summary>The XP level shown on the top bar and checked by the episode locks; it starts at 1.</summary>
	public static int getXP_LEVEL() { return Mathf.Max(1, PlayerPrefs.GetInt("XP_LEVEL", 1)); }
	public static void setXP_LEVEL(int level) { PlayerPrefs.SetInt("XP_LEVEL", level); }

	/// <summary>
	/// The XP level, with the progress toward the next one: the experience level reached so far
	/// and the experience level that fills the bar.
	/// </summary>
	public static int getXP_LEVEL(ref int currentXp, ref int requiredXp)
	{
		currentXp = getExperienceLevel();
		requiredXp = MaxExperienceLevel;
		return getXP_LEVEL();
	}
	const int MaxExperienceLevel = 20;
	public static int getExperienceLevel() { return Mathf.Min(PlayerPrefs.GetInt("ExperienceLevel", 1), MaxExperienceLevel); }
	public static void SetExperienceLevel(int level) { PlayerPrefs.SetInt("ExperienceLevel", level); }

	public static int getHuntsNumber() { return PlayerPrefs.GetInt("Hunts"); }
	public static void setHuntsNumber(int hunts) { PlayerPrefs.SetInt("Hunts", hunts); }
	public static int getLeaderBoardScore() { return PlayerPrefs.GetInt("LeaderBoardScore"); }
	public static void setLeaderBoardScore(int score) { PlayerPrefs.SetInt("LeaderBoardScore", score); }
	public static int getKillShots() { return PlayerPrefs.GetInt("KillShots"); }

	public static int NumberOfTimesGameIsPlayed
	{
		get { return PlayerPrefs.GetInt("NumberOfTimesGameIsPlayed"); }
		set { PlayerPrefs.SetInt("NumberOfTimesGameIsPlayed", value); }
	}

	// ---- settings and flags -------------------------------------------------------------------------

	public static bool getSoundStatus() { return GetBool("SoundStatus", true); }
	public static void setSoundStatus(bool on) { SetBool("SoundStatus", on); }

	public static bool HasRatedUs
	{
		get { return GetBool("HasRatedUs"); }
		set { SetBool("HasRatedUs", value); }
	}

	public static bool AdsRemoved
	{
		get { return GetBool("AdsRemoved"); }
		set { SetBool("AdsRemoved", value); }
	}

	public static bool getIsPromoShown() { return GetBool("IsPromoShown"); }
	public static void resetIsPromoShown() { SetBool("IsPromoShown", false); }
	public static bool getIsPromoShownTwice() { return GetBool("IsPromoShownTwice"); }
	public static void setIsPromoShownTwice() { SetBool("IsPromoShownTwice", true); }
	/// <summary>When the promotion offer ends; DateTime.MinValue when none runs.</summary>
	public static DateTime getPromoTimer() { return GetDate("PromoTimer"); }

	/// <summary>When the game was last closed, as EnergyManagerNew saves it; DateTime.MinValue if never.</summary>
	public static DateTime getGameCloseTime() { return GetDate("time_app_close"); }

	public static float getGenericTimerValue(string id) { return PlayerPrefs.GetFloat("GenericTimer" + id); }
	public static void setGenericTimerValue(string id, float value) { PlayerPrefs.SetFloat("GenericTimer" + id, value); }

	/// <summary>Whether the game's tutorial has been played: mission 1's gameplay tutorial, or the old tutorial's end.</summary>
	public static bool getGameTutorialShowin() { return Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial() || GetBool("GameTutorialShown"); }
	public static void setGameTutorialShown() { SetBool("GameTutorialShown", true); }
	public static void setLevel3TutorialShown() { SetBool("Level3TutorialShown", true); }
	public static void setLevel5TutorialShown() { SetBool("Level5TutorialShown", true); }
}
