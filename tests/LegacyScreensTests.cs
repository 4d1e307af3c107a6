/*
 * Exercises the legacy screens. The MainMenu scene is loaded by the host. The Level scene's result
 * screen, level map and tutorial are made by InLevel inside one Engine.Build, next to the HUD,
 * player and SpawnManager objects. Each test sets static Constants or preferences, presses
 * buttons, runs the engine, and checks texts, active flags, wallet values and analytics events.
 * The result screen is reused within a test by switching its GameObject off and on, so each
 * activation reads whatever Constants hold at that moment.
 */
using System;
using System.Linq;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

/// <summary>
/// The older screens: the legacy main menu scene ("MainMenu") as the host builds it,
/// and the Level scene's old result screen, level map and tutorial, built as that scene would hold them.
/// </summary>
public class LegacyScreensTests : MenuTest
{
	/// <summary>
	/// A part of the Level scene, with the scene's HUD and player that it calls (held inactive: their
	/// own start-up belongs to the Level scene) and the object tagged SpawnManager.
	/// </summary>
	static T InLevel<T>(Func<T> part)
	{
		// The build lambda captures made, so it holds part's result only after Engine.Build has
		// run the lambda.
		T made = default;
		Engine.Build(() =>
		{
			new GameObject("HUD", typeof(HudScript)).SetActive(false);
			new GameObject("Player", typeof(PlayerScript), typeof(MouseLook)).SetActive(false);
			// Only the tag is set; this object gets no components.
			new GameObject("SpawnManager").tag = "SpawnManager";
			made = part();
			// SceneFill.All runs after part inside the same build, so it sees every object made
			// above.
			SceneFill.All();
		});
		return made;
	}

	[Fact]
	public void OldMissionListLocksMissionsByXpAndTheChosenOneOpensThroughTheLoadingScene()
	{
		// The test stops at once if the weapon catalogue cannot be fetched, since the menu is
		// loaded only after it.
		Assert.True(Scenes.FetchWeapons());
		Load("MainMenu", 1);
		// With 11 XP, mission 11 must be the current one. Mission 12 must be locked and show its
		// unlock text.
		Assert.Equal(11, Constants.getPlayerXp());
		Assert.True(Find("MainMenu/Missions/11/Current").activeSelf && !Find("MainMenu/Missions/11/Locked").activeSelf);
		Assert.True(Find("MainMenu/Missions/12/Locked").activeSelf && !Find("MainMenu/Missions/12/Current").activeSelf);
		Assert.Equal(("Mission 12", "Master Mission 11\n     To Unlock"), (Text("MainMenu/Missions/12/MissionNo"), Text("MainMenu/Missions/12/Locked/UnlockConditionText")));
		// Pressing mission 3 sets the selected level to 3 and the cash reward to 200. It also
		// sends an analytics event ending in Mission3.
		Press("MainMenu/Missions/3/Current");
		Assert.Equal(("Stop the soldiers holding the checkpoint.", "200"), (Text("MainMenu/Message"), Text("MainMenu/Reward")));
		Assert.Equal((3, 200), (Constants.Selected_Level, Constants.CashReward));
		Assert.EndsWith(":Mission3", GameAnalytics.Events.Last());
		// After 0.1 s the loading scene is up with Level2 as its target, so mission 3 plays in the
		// Level2 scene. Two more seconds show the Checkpoint briefing with five enemies in the
		// first group.
		Engine.Run(0.1f);
		Assert.Equal(("LoadingScene", "Level2", "Level"), (Application.loadedLevelName, SwitchScreenScript.Target, Constants.LevelType));
		Engine.Run(2);
		Assert.Equal(("Checkpoint", 5), (Text("Hud/BeginScreen/Title"), LMC.currentLevelData.enemyCount[0]));
		NoExceptions();
	}

	[Fact]
	public void OldStoreShowsTheWalletOnTheChosenPanelAndGrantsNothingUnpaid()
	{
		// With CashSelected false, the store must open on the coins panel. The second half sets it
		// true and expects the cash panel.
		Constants.CashSelected = false;
		Assert.True(Scenes.FetchWeapons());
		Load("MainMenu", 1);
		Press("MainMenu/StoreButton");
		Engine.Run(1);
		Assert.True(Find("MainMenu/Store/CoinsPanel").activeSelf && !Find("MainMenu/Store/CashPanel").activeSelf);
		Assert.Equal(("990", "98550"), (Text("MainMenu/Store/coinCurrency"), Text("MainMenu/Store/cashCurrency")));
		// RemoveAds and Restore are both pressed. Billing must be asked for removeads and the
		// click logged, yet AdsRemoved must stay false: a request alone grants nothing.
		Press("MainMenu/Store/RemoveAds");
		Press("MainMenu/Store/Restore");
		Engine.Run(1);
		Assert.True(Billed("removeads"));
		Assert.Contains("design:RemoveAds:Clicked", GameAnalytics.Events);
		Assert.False(PreferenceManager.AdsRemoved);
		Press("MainMenu/Store/Close");
		Assert.False(Find("MainMenu/Store").activeSelf);

		// The store is reopened with no engine run in between, so the panel choice has to happen
		// within the button press.
		Constants.CashSelected = true;
		Press("MainMenu/StoreButton");
		Assert.True(Find("MainMenu/Store/CashPanel").activeSelf && !Find("MainMenu/Store/CoinsPanel").activeSelf);
		NoExceptions();
	}

	[Fact]
	public void OldResultScreenShowsWinOrFailWithKillCountsAndRetryReloadsTheMission()
	{
		Constants.RATEUS_COUNTER = 0;
		Constants.isGameOver = false;
		(Constants.kill_count_classic1, Constants.kill_count_copter) = (4, 1);
		LevelCompleteFailScript result = InLevel(LegacyScenes.ResultScreen);
		(int cash, int coins) = (Constants.getPlayerCash(), Constants.getPlayerCoins());
		result.gameObject.SetActive(true);
		Engine.Run(3);
		Assert.True(Find("LevelCompleteFail/WinText").activeSelf && !Find("LevelCompleteFail/FailText").activeSelf);
		// The win shows the bronze medal, here named BrawnsMedal, and not the gold one.
		Assert.True(Find("LevelCompleteFail/OtherRoot/Continue").activeSelf && !Find("LevelCompleteFail/OtherRoot/Retry").activeSelf);
		Assert.True(Find("LevelCompleteFail/BrawnsMedal").activeSelf && !Find("LevelCompleteFail/GoldMedal").activeSelf);
		Assert.Equal(("4", "1", "200", "3"), (Text("LevelCompleteFail/Plane1KillCount"), Text("LevelCompleteFail/Plane5KillCount"), Text("LevelCompleteFail/CashText"), Text("LevelCompleteFail/CoinsText")));
		Assert.Equal((cash + 200, coins + 3), (Constants.getPlayerCash(), Constants.getPlayerCoins()));
		Assert.All(result.DestroyText, t => Assert.True(t.activeSelf));
		Assert.Equal(Constants.Android_Scene.LEVELFAILCOMPLETE, Constants.Current_Scene);
		Press("LevelCompleteFail/OtherRoot/Continue");
		Assert.False(result.gameObject.activeSelf);

		// The second activation with isGameOver set must show the fail text and the Retry button
		// instead.
		Constants.isGameOver = true;
		result.gameObject.SetActive(true);
		Assert.True(Find("LevelCompleteFail/FailText").activeSelf && !Find("LevelCompleteFail/WinText").activeSelf);
		Assert.True(Find("LevelCompleteFail/OtherRoot/Retry").activeSelf && !Find("LevelCompleteFail/OtherRoot/Continue").activeSelf);
		// The target is preset to Level3 and the game is paused. Retry must reload that target
		// through the loading scene, restore time scale to 1 and clear isGameOver.
		SwitchScreenScript.Target = "Level3";
		Methods.pauseGame();
		Press("LevelCompleteFail/OtherRoot/Retry");
		Engine.Run(0.1f);
		Assert.Equal(("LoadingScene", "Level3", 1f, false), (Application.loadedLevelName, SwitchScreenScript.Target, Time.timeScale, Constants.isGameOver));
		NoExceptions();
	}

	[Fact]
	public void OldLevelMapLightsTheReachedMissionOnItsPageAndItsSlotContinuesTheMission()
	{
		PreferenceManager.setLevelNumber(14);
		LevelCompleteFailScript result = InLevel(LegacyScenes.ResultScreen);
		result.gameObject.SetActive(true);
		Press("LevelCompleteFail/OtherRoot/Levels");
		Assert.True(Find("LevelCompleteFail/LevelMap").activeSelf && !result.OtherRoot.activeSelf);
		// Level 14 is the second slot of the second page of twelve: the first is cleared, the rest locked.
		GameObject[] slots = Find("LevelCompleteFail/LevelMap").GetComponent<LevelSelection>().levels;
		// Sprite id 2 marks a cleared slot, 0 the reached one and 5 a locked one. Only the reached
		// slot has its collider on and shows its number.
		Assert.Equal(new[] { 2, 0, 5, 5 }, slots.Take(4).Select(s => s.GetComponent<tk2dSprite>().spriteId));
		Assert.Equal(new[] { false, true, false }, slots.Take(3).Select(s => s.GetComponent<Collider>().enabled));
		Assert.Equal(("", "14", ""), (Text("LevelCompleteFail/LevelMap/Level1/Number"), Text("LevelCompleteFail/LevelMap/Level2/Number"), Text("LevelCompleteFail/LevelMap/Level3/Number")));
		// A locked slot ignores the press: the map stays open.
		Press("LevelCompleteFail/LevelMap/Level3");
		Assert.True(Find("LevelCompleteFail/LevelMap").activeSelf);

		// The handler on the static OnContinuePressed event is removed right after the press, so
		// it cannot fire in a later test.
		bool continued = false;
		Action onContinue = () => continued = true;
		LevelCompleteFailScript.OnContinuePressed += onContinue;
		Press("LevelCompleteFail/LevelMap/Level2");
		LevelCompleteFailScript.OnContinuePressed -= onContinue;
		Assert.True(continued && !result.gameObject.activeSelf && result.OtherRoot.activeSelf && !Find("LevelCompleteFail/LevelMap").activeSelf);
		Assert.Equal(Constants.Android_Scene.GAMEPLAY, Constants.Current_Scene);

		// Level 12 is the last slot of the first page: the eleven before it are cleared.
		PreferenceManager.setLevelNumber(12);
		// The slots array read earlier is reused. For level 12, slots 0 and 10 must be cleared and
		// slot 11 reached.
		result.gameObject.SetActive(true);
		Press("LevelCompleteFail/OtherRoot/Levels");
		Assert.Equal(new[] { 2, 2, 0 }, new[] { 0, 10, 11 }.Select(i => slots[i].GetComponent<tk2dSprite>().spriteId));
		NoExceptions();
	}

	[Fact]
	public void OldTutorialStartsHiddenAndOnceShownStepsThroughMoveZoomAndFireAndSavesItsEnd()
	{
		// The tutorial must be inactive once built, and is switched on by hand.
		TutorialScript tutorial = InLevel(LegacyScenes.Tutorial);
		Assert.False(tutorial.gameObject.activeSelf);
		tutorial.gameObject.SetActive(true);
		Tap("TutorialScript", "OnWelcomeContinuePressed");
		Engine.Run(1);
		// One second after the welcome, the move dialog is up and the game is paused.
		Assert.True(Find("Tutorial/moveDialog").activeSelf && Methods.isPaused());
		// Movement is disabled first, so the next tap is shown to turn it back on, unpause and
		// close the dialog.
		tutorial.player.controlScript.isMovementDisabled = true;
		Tap("TutorialScript", "OnTouchContinuePressed");
		Assert.False(tutorial.player.controlScript.isMovementDisabled || Methods.isPaused() || Find("Tutorial/moveDialog").activeSelf);
		Engine.Run(1);
		Assert.True(Find("Tutorial/navigationDialogue").activeSelf);
		// A tap anywhere, then two seconds, must swap the navigation dialogue for the zoom one.
		Input.Tap(Vector2.zero);
		Engine.Run(2);
		Assert.True(Find("Tutorial/ZoomDialogue").activeSelf && !Find("Tutorial/navigationDialogue").activeSelf);
		// Setting ZoomPressed, then ZoomControllerPressed, moves the tutorial one dialogue on each
		// time within the run that follows.
		Constants.ZoomPressed = true;
		Engine.Run(1);
		Assert.True(Find("Tutorial/ZoomInOutDialogue").activeSelf && !Find("Tutorial/ZoomDialogue").activeSelf);
		Constants.ZoomControllerPressed = true;
		Engine.Run(1.5f);
		Assert.True(Find("Tutorial/FireDialogue").activeSelf && !Find("Tutorial/ZoomInOutDialogue").activeSelf);

		Tap("TutorialScript", "OnRojerThat");
		Engine.Run(2);
		// Completion pauses the game and saves the tutorial as shown. Continuing then hides it,
		// unpauses and turns the power-up button's collider back on.
		Assert.True(Find("Tutorial/tutorialCompleteDialog").activeSelf && Methods.isPaused() && PreferenceManager.getGameTutorialShowin());
		Tap("TutorialScript", "onTutorialContinuePressed");
		Assert.False(tutorial.gameObject.activeSelf || Methods.isPaused());
		Assert.True(tutorial.btnPowerUp.GetComponent<Collider>().enabled);
		NoExceptions();
	}
}
