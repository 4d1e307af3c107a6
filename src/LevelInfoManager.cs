/*
 * Keeps the player's level progress and level choice in PlayerPrefs, and works out unlock checks
 * and endless-mode enemy health from it. Each stored property reads PlayerPrefs on every get. If
 * its key is missing, it first writes a default, and every set writes straight back, so the
 * backing fields only mirror the last value read or written. IsBossUnlocked and IsAssaultUnlocked
 * compare the unlocked mission level with fixed thresholds. IncrementSelectedLevel moves progress
 * forward for the selected LevelType, and the endless count it raises feeds GetBaseEnemyHealth.
 */
using UnityEngine;


public class LevelInfoManager : SingeltonBase<LevelInfoManager> {

	/// <summary>
	/// These thresholds have getters only, so they are fixed here and are compared with
	/// UnlockedSniperLevel.
	/// </summary>
	int unlockBossAt=6;
	int unlockAssaultMissionsAt=21;
	int unlockEndlessAt=7;
	public int UnlockBossAt
	{
		get
		{
			return  unlockBossAt;
		}
	}
	public int UnlockAssaultMissionsAt
	{
		get
		{
			return  unlockAssaultMissionsAt;
		}
	}

	public int UnlockEndlessAt
	{
		get
		{
			return  unlockEndlessAt;
		}
	}

	/// <summary>
	/// This field is overwritten on every get, so it is never a cache that can drift from
	/// PlayerPrefs.
	/// </summary>
	int numOfBossesUnlocked;
	public int NumOfBossesUnlocked
	{
		get
		{
			// Seeding writes the default, so the key exists from then on; every stored property
			// below follows this same pattern.
			if(!PlayerPrefs.HasKey("num_bosses_unlocked"))
			{
				PlayerPrefs.SetInt("num_bosses_unlocked",0);
			}
			numOfBossesUnlocked = PlayerPrefs.GetInt("num_bosses_unlocked");
			return numOfBossesUnlocked;
		}
		set
		{
			numOfBossesUnlocked =value;
			PlayerPrefs.SetInt("num_bosses_unlocked",numOfBossesUnlocked);
		}
	}

	int unlockBossFirstTime;
	public int UnlockBossFirstTime
	{
		get
		{
			if(!PlayerPrefs.HasKey("unlock_boss_first_time"))
			{
				PlayerPrefs.SetInt("unlock_boss_first_time",0);
			}
			unlockBossFirstTime = PlayerPrefs.GetInt("unlock_boss_first_time");
			return unlockBossFirstTime;
		}
		set
		{
			unlockBossFirstTime = value;
			PlayerPrefs.SetInt("unlock_boss_first_time",unlockBossFirstTime);
		}
	}

	int unlockEndlessFirstTime;
	public int UnlockEndlessFirstTime
	{
		get
		{
			if(!PlayerPrefs.HasKey("unlock_endless_first_time"))
			{
				PlayerPrefs.SetInt("unlock_endless_first_time",0);
			}
			unlockEndlessFirstTime = PlayerPrefs.GetInt("unlock_endless_first_time");
			return unlockEndlessFirstTime;
		}
		set
		{
			unlockEndlessFirstTime = value;
			PlayerPrefs.SetInt("unlock_endless_first_time",unlockEndlessFirstTime);
		}
	}

	/// <summary>
	/// Missions is 1, so Boss is 2, Endless 3, SpecialOffer 4 and AssaultMission 5. These ints are
	/// what gets saved under selected_level_type, so renumbering would change the meaning of
	/// existing saves.
	/// </summary>
	public enum LevelType{Missions =1,Boss,Endless, SpecialOffer, AssaultMission};

	LevelType selectedLevelType;
	public LevelType SelectedLevelType
	{
		get
		{
			if(!PlayerPrefs.HasKey("selected_level_type"))
			{
				PlayerPrefs.SetInt("selected_level_type",(int)LevelType.Missions);
			}

			// The cast does not check the value: a stored int outside 1 to 5 becomes an enum value
			// that matches no case in IncrementSelectedLevel.
			selectedLevelType = (LevelType)PlayerPrefs.GetInt("selected_level_type");
			return selectedLevelType;
		}
		set
		{
			selectedLevelType = value;
			PlayerPrefs.SetInt("selected_level_type",(int)selectedLevelType);
		}
	}

	int prefSetForOldPlayers;
	public int SetPreferenceForOldPlayers
	{
		get
		{
			if(!PlayerPrefs.HasKey("Preference_for_Old_Players"))
			{
				PlayerPrefs.SetInt("Preference_for_Old_Players",0);
			}
			prefSetForOldPlayers = PlayerPrefs.GetInt("Preference_for_Old_Players");
			return prefSetForOldPlayers ;
		}
		set{
			prefSetForOldPlayers = value;
			PlayerPrefs.SetInt("Preference_for_Old_Players",prefSetForOldPlayers);
		}
	}
	int selectedSniperLevel;
	public int SelectedSniperLevel
	{
		get
		{
			if(!PlayerPrefs.HasKey("selected_sniper_level"))
			{
				PlayerPrefs.SetInt("selected_sniper_level",1);
			}
			selectedSniperLevel = PlayerPrefs.GetInt("selected_sniper_level");

			// Only the getter clamps. A set above 20 is stored as given and cut back to 20 (and
			// rewritten) on the next read. There is no lower bound.
			if(selectedSniperLevel>20)
			{
				selectedSniperLevel =20;
				PlayerPrefs.SetInt("selected_sniper_level",selectedSniperLevel);
			}
			return selectedSniperLevel;
		}
		set
		{
			selectedSniperLevel=value;
			PlayerPrefs.SetInt("selected_sniper_level",selectedSniperLevel);
		}
	}

	int unlockedSniperLevel;
	public int UnlockedSniperLevel
	{
		get
		{
			if(!PlayerPrefs.HasKey("unlocked_sniper_level"))
			{
				// The unlocked levels start at 1, so the first level in each mode is open on a
				// fresh save.
				PlayerPrefs.SetInt("unlocked_sniper_level",1);
			}
			unlockedSniperLevel = PlayerPrefs.GetInt("unlocked_sniper_level");
			return unlockedSniperLevel ;
		}
		set{
			unlockedSniperLevel = value;
			PlayerPrefs.SetInt("unlocked_sniper_level",unlockedSniperLevel);
		}
	}

	int unlockedAssaultLevel;
	public int UnlockedAssaultLevel
	{
		get
		{
			if(!PlayerPrefs.HasKey("unlocked_assault_level"))
			{
				PlayerPrefs.SetInt("unlocked_assault_level",1);
			}
			unlockedAssaultLevel = PlayerPrefs.GetInt("unlocked_assault_level");
			return unlockedAssaultLevel ;
		}
		set{
			unlockedAssaultLevel = value;
			PlayerPrefs.SetInt("unlocked_assault_level",unlockedAssaultLevel);
		}
	}

	int unlockedBossLevel;
	public int UnlockedBossLevel
	{
		get
		{
			if(!PlayerPrefs.HasKey("unlocked_boss_level"))
			{
				PlayerPrefs.SetInt("unlocked_boss_level",1);
			}
			unlockedBossLevel = PlayerPrefs.GetInt("unlocked_boss_level");
			return unlockedBossLevel ;
		}
		set{
			unlockedBossLevel = value;
			PlayerPrefs.SetInt("unlocked_boss_level",unlockedBossLevel);
		}
	}

	int bossLevelsCompleted;
	public int BossLevelsCompleted
	{
		get
		{
			if(!PlayerPrefs.HasKey("boss_levels_completed"))
			{
				PlayerPrefs.SetInt("boss_levels_completed",0);
			}
			bossLevelsCompleted = PlayerPrefs.GetInt("boss_levels_completed");
			return bossLevelsCompleted ;
		}
		set{
			bossLevelsCompleted = value;
			PlayerPrefs.SetInt("boss_levels_completed",bossLevelsCompleted);
		}
	}

	int timesPlayedEndlessLevel;
	public int TimesPlayedEndlessLevel
	{
		get
		{
			if(!PlayerPrefs.HasKey("Times_Played_endless_level"))
			{
				// The count starts at 1, not 0, so the first base health is 28 + 1*3 = 31.
				PlayerPrefs.SetInt("Times_Played_endless_level",1);
			}
			timesPlayedEndlessLevel = PlayerPrefs.GetInt("Times_Played_endless_level");
			return timesPlayedEndlessLevel ;
		}
		set{
			timesPlayedEndlessLevel = value;
			PlayerPrefs.SetInt("Times_Played_endless_level",timesPlayedEndlessLevel);
		}
	}

	int selectedBossLevel;
	public int SelectedBossLevel
	{
		get
		{
			if(!PlayerPrefs.HasKey("selected_boss_level"))
			{
				PlayerPrefs.SetInt("selected_boss_level",1);
			}
			selectedBossLevel = PlayerPrefs.GetInt("selected_boss_level");
			return selectedBossLevel ;
		}
		set{
			selectedBossLevel = value;
			PlayerPrefs.SetInt("selected_boss_level",selectedBossLevel);
		}
	}

	int selectedAssaultLevel;
	public int SelectedAssaultLevel
	{
		get
		{
			if(!PlayerPrefs.HasKey("selected_assault_level"))
			{
				PlayerPrefs.SetInt("selected_assault_level",1);
			}
			selectedAssaultLevel = PlayerPrefs.GetInt("selected_assault_level");
			return selectedAssaultLevel ;
		}
		set{
			selectedAssaultLevel = value;
			PlayerPrefs.SetInt("selected_assault_level",selectedAssaultLevel);
		}
	}

	public bool IsBossUnlocked
	{
		get
		{
			// For example, UnlockedSniperLevel 6 gives true and 5 gives false.
			return (UnlockedSniperLevel >= UnlockBossAt);
		}
	}

	public bool IsAssaultUnlocked
	{
		get
		{
			// This needs 21, which IncrementSelectedLevel only reaches by winning mission level 20
			// while it is the highest unlocked level.
			return (UnlockedSniperLevel >= UnlockAssaultMissionsAt);
		}
	}

	int prevBossMissionStatus;
	public int PrevBossMissionStatus
	{
		get
		{
			if(!PlayerPrefs.HasKey("prev_boss_status"))
			{
				PlayerPrefs.SetInt("prev_boss_status",0);
			}
			prevBossMissionStatus = PlayerPrefs.GetInt("prev_boss_status");
			return prevBossMissionStatus ;
		}
		set
		{
			prevBossMissionStatus = value;
			PlayerPrefs.SetInt("prev_boss_status",prevBossMissionStatus);
		}
	}

	int prevEndlessMissionStatus;
	public int PrevEndlessMissionStatus
	{
		get
		{
			if(!PlayerPrefs.HasKey("prev_endless_status"))
			{
				PlayerPrefs.SetInt("prev_endless_status",0);
			}
			prevEndlessMissionStatus = PlayerPrefs.GetInt("prev_endless_status");
			return prevEndlessMissionStatus ;
		}
		set
		{
			prevEndlessMissionStatus = value;
			PlayerPrefs.SetInt("prev_endless_status",prevEndlessMissionStatus);
		}
	}

	const int baseEnemyHealth = 28;
	public int GetBaseEnemyHealth()
	{
		// The increase is linear: 28 plus 3 per endless count. A count of 1 gives 31 and a count
		// of 5 gives 43, with no upper cap.
		return baseEnemyHealth + ((TimesPlayedEndlessLevel)*3);
	}


	public void IncrementSelectedLevel()
	{
		// With SpecialOffer, or an undefined stored value, no case matches and nothing changes.
		switch(SelectedLevelType)
		{
		case LevelType.Missions:
			// A new level unlocks only when the player wins the highest unlocked level. Replaying
			// an earlier level leaves the unlock count alone. Winning the last, level 20, unlocks
			// 21: all missions done, which opens the assault missions.
			if(UnlockedSniperLevel == SelectedSniperLevel && UnlockedSniperLevel+1<=21)
			{
				// A += on a property does a get and then a set, which is one PlayerPrefs read and
				// one write.
				UnlockedSniperLevel+=1;
				// The XP level follows the unlocked level; LevelUpScript shows the rise on the menu.
				Constants.ShouldShowLevelUp = UnlockedSniperLevel > PreferenceManager.getXP_LEVEL();
			}
			// The selection moves forward even on a replay. For example, selected 3 with unlocked
			// 7 becomes selected 4 with unlocked still 7. At 20 it stays 20.
			if(SelectedSniperLevel+1<=20)
			{
				SelectedSniperLevel+=1;
			}
			break;
		// Boss progress is not moved forward here.
		case LevelType.Boss:
			break;
		case LevelType.AssaultMission:
			// Assault caps both the unlocked and the selected level at 10, whereas mission unlocks
			// may go one past the last selectable level. For example, unlocked 10 and selected 10
			// leave both unchanged.
			if(UnlockedAssaultLevel == SelectedAssaultLevel && UnlockedAssaultLevel+1<=10)
			{
				UnlockedAssaultLevel+=1;
			}
			if(SelectedAssaultLevel+1<=10)
			{
				SelectedAssaultLevel+=1;
			}
			break;

		case LevelType.Endless:
			// Each call adds 3 to the health returned by GetBaseEnemyHealth.
			TimesPlayedEndlessLevel+=1;
			break;
		}
	}


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
