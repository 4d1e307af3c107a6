/*
 * Drives the main menu through its buttons and checks what the screens, wallet, energy and saved
 * progress show afterwards. Each fact first sets saved state such as tutorial flags, the reached
 * mission, the XP level or energy. It then opens the Menu scene with the MenuTest helpers, taps
 * handlers by type and method name, and reads labels and object states by path. Several facts open
 * the menu twice, so the second open sees whatever the first play or win left in the singletons
 * and preferences.
 */
using UnityEngine;
using Xunit;

/// <summary>The main menu's jobs, each from the Menu scene as the host builds it.</summary>
public class MenuJobsTests : MenuTest
{
	/// <summary>
	/// Expression-bodied, so each read goes through Instance again and follows whichever singleton
	/// is current after a scene load.
	/// </summary>
	static LevelInfoManager Progress => SingeltonBase<LevelInfoManager>.Instance;
	static EnergyManagerNew Energy => SingeltonBase<EnergyManagerNew>.Instance;

	/// <summary>The missions a player has reached, as winning them leaves it.</summary>
	static void Reached(int level)
	{
		// Both the in-memory unlocked mission and the saved latest level are set, so code reading
		// either one sees the same progress.
		Progress.UnlockedSniperLevel = level;
		PreferenceManager.setLatestLevel(level);
	}

	[Fact]
	public void BackUndoesEachScreenInTurn()
	{
		// Back steps out one screen per tap: from the store to the mission window, then to the
		// bottom bar. A third tap at the root still leaves the bottom bar showing.
		Open();
		Tap("MainMenuManager", "OnPlayNew");
		Assert.True(In("Menu/LevelModes") && In("Menu/BackButton") && !In("Menu/BottomBar"));
		Tap("LevelScreenBottomBarScript", "OnStoreButton");
		Assert.True(In("Menu/Store/GunPage") && !In("Menu/LevelModes"));
		Tap("BackButtonScript", "OnBack");
		Assert.True(In("Menu/LevelModes") && !In("Menu/Store/GunPage"));
		Tap("BackButtonScript", "OnBack");
		Assert.True(In("Menu/BottomBar") && !In("Menu/LevelModes") && !In("Menu/BackButton"));
		Tap("BackButtonScript", "OnBack");
		Assert.True(In("Menu/BottomBar"));
		NoExceptions();
	}

	[Fact]
	public void TopBarShowsWalletXpLevelAndTimeToFullEnergy()
	{
		PreferenceManager.setXP_LEVEL(3);
		PlayerPrefs.SetFloat("current_energy", 8);
		Open();
		Assert.Equal("990", Text("Menu/TopBar/_PlayerCoins"));
		Assert.Equal("98550", Text("Menu/TopBar/_PlayerCash"));
		Assert.Equal("3", Text("Menu/TopBar/_LevelupValue"));
		Assert.True(In("Menu/TopBar/EnergyTimer"));
		// Only the prefix is compared, because the time left keeps counting down during the frames
		// Open runs.
		Assert.StartsWith("19m 5", Text("Menu/TopBar/EnergyTimer"));
		NoExceptions();
	}

	[Fact]
	public void PlayingSpendsEnergyAndWithTooLittleChargesNothingAndOpensTheEnergyScreen()
	{
		Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial(true);
		// With 1 energy, the first play spends it down to about 0, and the second play finds too
		// little and stays on Menu.
		PlayerPrefs.SetFloat("current_energy", 1);
		Open();
		Tap("BottomBarScript", "onPlay");
		Tap("LevelPlayScript", "OnLevelPlay");
		Assert.Equal("Level0", Application.loadedLevelName);
		Assert.InRange(Energy.CurrentEnergy, 0f, 0.01f);

		Open();
		Tap("BottomBarScript", "onPlay");
		Tap("LevelPlayScript", "OnLevelPlay");
		Assert.Equal("Menu", Application.loadedLevelName);
		// Nothing is charged: energy stays near 0, allowing for a little refill over the frames
		// run, and the energy screen shows 0/10.
		Assert.InRange(Energy.CurrentEnergy, 0f, 0.02f);
		Assert.True(In("Menu/Energy"));
		Assert.Equal("0/10", Text("Menu/Energy/EnergyText"));
		NoExceptions();
	}

	[Fact]
	public void WinningTheNewestMissionShowsTheLevelUpPopupWithItsCoin()
	{
		// Mission 1's tutorial played and mission 3 reached; mission 3 won, then Next back to the menu.
		Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial(true);
		Reached(3);
		// Coins are read on the win screen, before Next, so the check below isolates the single
		// coin the level-up grants on the return to Menu.
		LevelTest.Win(3);
		int coins = Constants.getPlayerCoins();
		Program.Press("Next");
		Engine.Run(3);
		Assert.True(In("Menu/LevelUp"));
		Assert.Equal("4", Text("Menu/LevelUp/_LevelNo"));
		Assert.Equal((coins + 1).ToString(), Text("Menu/TopBar/_PlayerCoins"));
		Assert.Equal("4", Text("Menu/TopBar/_LevelupValue"));
		Tap("LevelUpScript", "OnProceed");
		Assert.False(In("Menu/LevelUp"));
		Assert.True(In("Menu/LevelModes"));
		NoExceptions();
	}

	[Fact]
	public void RateUsAsksAfterMissionSevenAndYesPaysThirtyCoinsOnce()
	{
		PreferenceManager.setLatestLevel(7);
		Constants.isComingFromLevels = true;
		Open(4);
		Assert.True(In("Menu/RateUs") && !In("Menu/TopBar"));
		Tap("RateUsScript", "OnYes");
		Assert.True(!In("Menu/RateUs") && In("Menu/TopBar"));
		// 1020 is the 990 coins the top bar shows at the start in these facts, plus the 30 paid
		// for Yes.
		Assert.Equal(1020, Constants.getPlayerCoins());
		Assert.True(PreferenceManager.HasRatedUs);
		Assert.Contains(Engine.Logs, l => l.Contains("market://details"));
		NoExceptions();
	}

	[Fact]
	public void MissionWindowBrowsesMissionsAndBossesAndTellsWhatLockedModesNeed()
	{
		Reached(6);
		Open();
		Tap("MainMenuManager", "OnPlayNew");
		// The title reads as selected/total, so with mission 6 reached the window opens on 6 of
		// 20.
		Assert.Equal("6/20", Text("Menu/LevelModes/MissionsPanel/Title"));
		Tap("LevelWindowManager", "OnPreviousMission");
		Assert.Equal("5/20", Text("Menu/LevelModes/MissionsPanel/Title"));
		Assert.Equal("Armed jeep", Text("Menu/LevelModes/MissionsPanel/Target"));
		Tap("LevelWindowManager", "onBossMissionsClicked");
		Assert.Equal("1/4", Text("Menu/LevelModes/MissionsPanel/Title"));
		Assert.Equal("2", Text("Menu/LevelModes/MissionsPanel/Energy"));
		// The next boss is locked: its overlay shows and the tab's delayed start button stays away.
		Tap("LevelWindowManager", "OnNextMission");
		Assert.True(Find("Menu/LevelModes/BossOverlay").activeSelf && !Find("Menu/LevelModes/StartButton").activeSelf);
		Assert.True(Find("Menu/LevelModes/EndlessLockedButton").activeSelf);
		Tap("LevelWindowManager", "showEndlessUnlockRequirementMsg");
		Assert.Equal("Play 6 Missions to unlock", Text("Menu/LevelModes/EndlessOverlay/Text"));
		// This is pressed through the host's press rather than Tap, so the second of frames is run
		// by hand afterwards.
		Program.Press("Disabled4");
		Engine.Run(1);
		Assert.True(In("Menu/LevelModes/LockedAssaultPanel") && !In("Menu/LevelModes/MissionsPanel") && !Constants.IsAssaultSelected);
		NoExceptions();
	}

	[Fact]
	public void PlayLoadsTheChosenMissionAndTheFirstPlayTheTutorial()
	{
		Open();
		Tap("BottomBarScript", "onPlay");
		// With the gameplay tutorial not yet seen, Play skips the mission window and loads the
		// tutorial scene Level0.
		Assert.Equal(("Level0", "Level0"), (Application.loadedLevelName, SwitchScreenScript.Target));
		Assert.Equal(("First Shot", 100), (Text("Hud/BeginScreen/Title"), Constants.CashReward));
		// The tutorial run spends no energy, so it stays at the full 10.
		Assert.Equal(10f, Energy.CurrentEnergy);

		Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial(true);
		Reached(3);
		Open();
		Tap("BottomBarScript", "onPlay");
		Tap("LevelPlayScript", "OnLevelPlay");
		// Mission 3 loads Level2 because scene names count from 0, while Selected_Level counts
		// from 1.
		Assert.Equal(("Level2", "Level2"), (Application.loadedLevelName, SwitchScreenScript.Target));
		Assert.Equal(3, Constants.Selected_Level);
		Assert.NotNull(LMC.currentLevelData);
		NoExceptions();
	}

	[Fact]
	public void ReachingAModeShowsItsUnlockPromptOnce()
	{
		// A menu opened from the start at mission 6 records boss mode's first unlock and keeps
		// its prompt for the return from gameplay.
		Reached(6);
		Open();
		Assert.False(Find("BossPopup/PromptBG").activeSelf);
		foreach (var (level, popup) in new[] { (6, "BossPopup"), (7, "EndlessPopup"), (21, "AssaultPopup") })
		{
			Reached(level);
			Constants.isComingFromGameplay = true;
			// Each pass marks a return from gameplay and opens the menu for one second, by which
			// point the prompt must already show. Seven seconds later it must be gone.
			Open(1);
			Assert.True(Find(popup + "/PromptBG").activeSelf, popup);
			Engine.Run(7);
			Assert.False(Find(popup + "/PromptBG").activeSelf, popup);
		}
		Assert.True(Sniper3DTutorialPreferenceManager.GetHasBeenThroughBossTutorial());
		// Boss mode's first unlock was recorded at mission 6; boss level 2 (due at 11) came at 21.
		Assert.Equal((1, 2), (Progress.UnlockBossFirstTime, Progress.UnlockedBossLevel));
		NoExceptions();
	}

	[Fact]
	public void SecondEpisodeOpensAtXpLevelFive()
	{
		Open();
		// Below XP level 5 the episode's collider is off, so it cannot be tapped, and the lock and
		// its caption show.
		Assert.False(Find("Menu/LevelModes/Episode2").GetComponent<Collider>().enabled);
		Assert.True(Find("Menu/LevelModes/Episode2/Lock").activeSelf);
		Assert.Equal("UNLOCK AT LEVEL 5", Find("Menu/LevelModes/Episode2/text").GetComponent<TextMesh>().text);

		PreferenceManager.setXP_LEVEL(5);
		Open();
		Assert.True(Find("Menu/LevelModes/Episode2").GetComponent<Collider>().enabled);
		Assert.False(Find("Menu/LevelModes/Episode2/Lock").activeSelf);
		Tap("MainMenuManager", "OnEpisode", "2");
		Assert.Equal(2, Constants.CURRENT_EPISODE);
		Assert.True(In("Menu/LevelsEpisode"));
		NoExceptions();
	}
}
