/*
 * Plays each special mode end to end. A fact sets the reached mission, opens the menu, picks the
 * mode's tab and presses Play. It then presses HUD buttons, aims with simulated drags and runs
 * engine seconds, checking positions, health, HUD labels and saved progress. The squad, boss,
 * endless and assault facts enter through PlayMode; the wave-size and unlock facts build or drive
 * the managers directly. The constructor marks the tutorials as done first, so no run is steered
 * into one.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>
/// The squad, boss, endless and assault modes, each reached from the Menu scene as
/// the player does (mode tab, Play), and the rules they rest on.
/// </summary>
public class ModesJobsTests : LevelTest
{
	static LevelInfoManager Progress => SingeltonBase<LevelInfoManager>.Instance;

	public ModesJobsTests()
	{
		// Each tutorial key is set to 1 before any scene loads.
		foreach (string tutorial in new[] { "GamePlay", "GamePlay2", "GamePlay3", "Drag" }) PlayerPrefs.SetInt("Tutorial" + tutorial, 1);
	}

	/// <summary>From the menu: the mission window, the mode's tab, its Play.</summary>
	void PlayMode(int reached, string tab)
	{
		// Both records of progress are set together, so the menu sees one reached mission.
		Progress.UnlockedSniperLevel = reached;
		PreferenceManager.setLatestLevel(reached);
		Open();
		Tap("MainMenuManager", "OnPlayNew");
		Tap("LevelWindowManager", tab);
		Tap("LevelPlayScript", "OnLevelPlay");
		// These two seconds let the mode's scene load and come up before the caller's checks run.
		Engine.Run(2);
	}

	[Fact]
	public void SquadButtonsFlyThePlayerToEachPostWithThatMembersHealthAndGunAndKeepTheOneLeft()
	{
		// The squad's saved guns: member 1 carries the fifth gun.
		for (int i = 0; i < 4; i++) PreferenceManager.setGunForSquad(i, i == 1 ? 5 : i + 1);
		PlayMode(4, "onNormalMissionsClicked");
		Assert.Equal("Level3", Application.loadedLevelName);
		Program.Press("Begin");
		Engine.Run(15);
		PlayerScript player = Object.FindObjectOfType<PlayerScript>();
		MouseLook look = player.controlScript;
		// Fifteen seconds after Begin the player has taken some damage; the value is kept to check
		// that switching back restores it.
		float hurt = player.playerCurrentHealth;
		Assert.InRange(hurt, 1, 99);
		Program.Press("Fire");
		Assert.Equal("4", Text("Hud/HudItems/Ammo/RemainingAmmo"));

		Program.Press("Squad2");
		Camera eye = look.GetComponent<Camera>();
		Assert.True(Find("SquadSwitcher/SwitcherCamera").activeSelf);
		// While the switcher camera flies, the near clip is 0.001. Three seconds later it is back
		// to 0.01 and the switcher camera is off.
		Assert.Equal(0.001f, eye.nearClipPlane);
		Assert.Equal(new Vector3(15, 5, 5), player.transform.position);
		// Member 2 starts at its own full 150 health, whatever damage member 0 took.
		Assert.Equal((150f, 150f), (player.MaxHealth, player.playerCurrentHealth));
		Assert.True(look.GunsSection[2].activeSelf && !look.GunsSection[0].activeSelf);
		Engine.Run(3);
		Assert.False(Find("SquadSwitcher/SwitcherCamera").activeSelf);
		Assert.Equal(0.01f, eye.nearClipPlane);
		Assert.Equal(Find("SquadPosts/Post2/Camera").transform.position, Find("SquadSwitcher/SwitcherCamera").transform.position);
		Assert.Equal(LoadGunData.Instance.GunDataList[2].GunClipSize.ToString(), look.gunBullets.text);
		Assert.Equal(LoadGunData.Instance.GunDataList[2].GunClipSize.ToString(), Text("Hud/HudItems/Ammo/RemainingAmmo"));
		Assert.Equal(LoadGunData.Instance.GunDataList[2].GunDamage, Object.FindObjectOfType<GunHanddle>().CurrentGun.Damage);

		Program.Press("Squad0");
		Assert.Equal((Vector3.zero, 100f), (player.transform.position, player.MaxHealth));
		// Member 0 comes back at the health it left with, allowing at most 2 lost during the
		// switches.
		Assert.InRange(player.playerCurrentHealth, hurt - 2, hurt);
		Assert.True(look.GunsSection[0].activeSelf);
		Program.Press("Squad1");
		Assert.Equal(LoadGunData.Instance.GunDataList[4].GunDamage, Object.FindObjectOfType<GunHanddle>().CurrentGun.Damage);

		// With three posts, Keypad 4 switches to no one and the squad buttons still work.
		SquadSwitcher squad = Object.FindObjectOfType<SquadSwitcher>();
		// With only three posts, Keypad4 points past the end. The fact checks only that nothing
		// throws and that Squad2 still moves the player.
		squad._playerPositions = squad._playerPositions.Take(3).ToArray();
		Input.PressKey(KeyCode.Keypad4);
		Engine.Run(0.1f);
		Program.Press("Squad2");
		Assert.Equal(new Vector3(15, 5, 5), player.transform.position);
		NoExceptions();
	}

	[Fact]
	public void BossComesAfterBeginWalksItsRouteHidesWhenShotAtAndItsKillCompletesTheBossMission()
	{
		PlayMode(6, "onBossMissionsClicked");
		Assert.Equal(("Boss0", "Boss: The Warlord"), (Application.loadedLevelName, Text("Hud/BeginScreen/Title")));
		// Starting the boss from 10 energy leaves about 8, so a boss run costs 2. The Retry below
		// spends the same amount again.
		Assert.InRange(EnergyManagerNew.Instance.CurrentEnergy, 8f, 8.1f);
		Program.Press("Begin");
		Engine.Run(7.5f);
		GameObject boss = Find("Boss");
		Assert.False(boss.activeSelf);
		Engine.Run(4);
		Assert.True(boss.activeSelf);
		Assert.InRange(boss.transform.position.x, -9.5f, 9.5f);

		Assert.False(Find("Hud/HudItems/BossMarkers/Marker/Eliminated").activeSelf);
		// This shot is not aimed, and even a miss sends the boss to the Crates cover within three
		// seconds.
		Program.Press("Fire");
		Engine.Run(3);
		Assert.True(Vector3.Distance(Find("BossRoute/Crates").transform.position, boss.transform.position) < 0.1f);
		EnemyScript target = boss.GetComponent<EnemyScript>();
		AimAt(Head(target));
		Program.Press("Fire");
		Engine.Run(1.1f);
		Program.Press("Fire");
		Engine.Run(14);
		Assert.True(target.IsDead);
		Assert.Equal("MISSION COMPLETE", Text("Hud/LevelWinFail/MainScreen/WinTitle"));
		Assert.Equal(1, Progress.PrevBossMissionStatus);
		Assert.Contains(Engine.Logs, l => l.Contains("Complete:CartoonEnv:Success:Boss1"));

		float energy = EnergyManagerNew.Instance.CurrentEnergy;
		Program.Press("Retry");
		Engine.Run(3);
		Assert.Equal("Boss0", Application.loadedLevelName);
		Assert.InRange(energy - EnergyManagerNew.Instance.CurrentEnergy, 1.9f, 2f);
		NoExceptions();
	}

	[Fact]
	public void ABossShotAtWhileSeatedRunsForCoverStanding()
	{
		PlayMode(6, "onBossMissionsClicked");
		AnimationType seat = Find("BossRoute/Idle").GetComponent<AnimationType>();
		seat.animType = AnimationType.Type.SIT;
		seat.stayTime = 12;
		var offsets = new GameObject("NavmeshOffsets").AddComponent<AdjustNavmeshOffset>();
		Program.Press("Begin");
		Engine.Run(12);
		NavMeshAgent boss = Find("Boss").GetComponent<NavMeshAgent>();
		Assert.Equal(offsets.SittingOffset, boss.baseOffset);
		Program.Press("Fire");
		Engine.Run(4);
		Assert.True(Vector3.Distance(Find("BossRoute/Crates").transform.position, boss.transform.position) < 0.1f);
		Assert.Equal(offsets.StandingOffset, boss.baseOffset);
		NoExceptions();
	}

	[Fact]
	public void EndlessWavesCountOnTheHudAClearedSpotMovesThePlayerOnAndDeathShowsTheWaveReached()
	{
		PlayMode(7, "onEndlessMissionsClicked");
		Assert.Equal("Endless", Application.loadedLevelName);
		Program.Press("Begin");
		Engine.Run(7);
		Assert.Equal(("1", "4", "0/Infinity"), (Text("Hud/HudItems/Wave"), Text("Hud/HudItems/Enemies"), Text("Hud/HudItems/EnemyCount")));
		Gun gun = Object.FindObjectOfType<GunHanddle>().CurrentGun;
		int clip = gun.Bullets;
		foreach (EnemyScript gunman in Enemies())
		{
			AimAt(Head(gunman));
			// Each gunman gets a drag plus another half second, then one shot. That is one bullet
			// each, so the clip ends 4 lower.
			Engine.Run(0.5f);
			Program.Press("Fire");
		}
		Assert.Equal(("4", "0"), (Text("Hud/HudItems/Kills"), Text("Hud/HudItems/Enemies")));
		Engine.Run(1);
		Assert.Equal(clip - 4, gun.Bullets);
		// Clearing the spot moves the player on to z 30, and the next wave's enemies all stand at
		// z 70.
		Engine.Run(15);
		Assert.Equal(30, Object.FindObjectOfType<PlayerScript>().transform.position.z, 0.5f);
		Assert.True(Text("Hud/HudItems/Wave") == "2" && Enemies().All(e => e.transform.position.z == 70));

		// A minute with no shooting back lets wave 2 bring the player down, which opens the resume
		// prompt.
		Engine.Run(60);
		Assert.True(In("Hud/ResumePromptPanel"));
		string reached = Text("Hud/ResumePromptPanel/Wave");
		// Declining ends the run, and the fail screen repeats the wave that the prompt showed.
		Program.Press("Hud/ResumePromptPanel/No");
		Engine.Run(3);
		Assert.Equal(("MISSION FAILED", reached), (Text("Hud/LevelWinFail/MainScreen/LoseTitle"), Text("Hud/LevelWinFail/MainScreen/WaveReached")));
		Assert.Equal(2, Progress.TimesPlayedEndlessLevel);
		NoExceptions();
	}

	[Fact]
	public void AssaultMissionFromTheMenuWonUnlocksAndSelectsTheNextAssault()
	{
		PlayMode(21, "onAssaultMissionsClicked");
		Assert.Equal(("Assault0", "Assault 1"), (Application.loadedLevelName, Text("Hud/BeginScreen/Title")));
		Program.Press("Begin");
		for (int kill = 0; kill < 3; kill++)
		{
			AimAt(Head(Arrived()));
			Program.Press("Fire");
		}
		Engine.Run(14);
		Assert.Equal("MISSION COMPLETE", Text("Hud/LevelWinFail/MainScreen/WinTitle"));
		Assert.Equal((2, 2), (Progress.UnlockedAssaultLevel, Progress.SelectedAssaultLevel));
		Program.Press("Next");
		Engine.Run(3);
		Assert.Equal("Menu", Application.loadedLevelName);
		NoExceptions();
	}

	[Fact]
	public void WavesComeEveryTenToThirtySecondsSizedLnOfHundredTimesTheWaveNumberPlusHalfOfIt()
	{
		// The HUD, game manager, markers and wave banner on an object kept off; the waves come on their own.
		var off = new GameObject("Off");
		// The object is inactive, so the HUD, game manager and indicator parts on it serve only as
		// references for the wave code to write to.
		off.SetActive(false);
		var hud = off.AddComponent<HudScript>();
		hud.killsText = hud.WavesText = hud.EnemiesText = hud.WaveTextOnHeathDown = off.AddComponent<UnityEngine.UI.Text>();
		GameManager.Instance = off.AddComponent<GameManager>();
		GameManager.Instance.hudScript = hud;
		var waves = new GameObject("Endless").AddComponent<EndlessManager>();
		// Its own updates are off; instantiateWave starts the first wave, and later waves still
		// come as engine time runs.
		waves.enabled = false;
		waves.indicatorScript = off.AddComponent<IndicatorPanel>();
		waves.indicatorScript.squarePrefab = new GameObject("Square").AddComponent<EnemyIndicatorSquare>();
		waves.indicatorScript.arrowPrefab = new GameObject("Arrow").AddComponent<EnemyIndicatorArrow>();
		waves.WavesPromptBG = off;
		waves.Waves = off.AddComponent<AnimateTweenUsingPositionArray>();
		waves.Waves.PositionArray.AddRange(new[] { Vector3.zero, Vector3.up });
		off.AddComponent<AnimateTweenPositionObject>();
		var wave = new EndlessManager.WavesData { PossibleEnemyPrefabs = new[] { new GameObject("Gunman", typeof(EnemyObject)) }, possibleEnemyPositions = new[] { off } };
		// Eleven copies of one wave, enough for the ten waves the loop records.
		waves.EngagementPoints = new[] { new EndlessManager.EngagementSpot { Waves = Enumerable.Repeat(wave, 11).ToArray() } };
		waves.instantiateWave();
		var sizes = new System.Collections.Generic.List<int> { Constants.waveEnemiesRemaining };
		for (float waited = 0; sizes.Count < 10; waited += 0.5f)
		{
			// waited resets each time a new wave number appears, so this bounds every gap between
			// waves to 30.5 seconds.
			Assert.InRange(waited, 0, 30.5f);
			Engine.Run(0.5f);
			if (Constants.globalWaveNum > sizes.Count) { sizes.Add(Constants.waveEnemiesRemaining); waited = 0; }
		}
		Assert.Equal(new[] { 4, 6, 6, 7, 8, 9, 9, 10, 10, 11 }, sizes);
		// No enemy is killed, so every enemy spawned is still counted as alive.
		Assert.Equal(sizes.Sum(), Constants.TotalEnemiesAlive);
		NoExceptions();
	}

	[Fact]
	public void BossOpensAtMissionSixAndAssaultOnceTheTwentiethMissionIsWonAssaultsStopAtTen()
	{
		Progress.UnlockedSniperLevel = 5;
		Assert.False(Progress.IsBossUnlocked);
		// This puts the player on mission 20. Winning it unlocks 21 and assault with it, while the
		// selected mission stays 20.
		Progress.UnlockedSniperLevel = Progress.SelectedSniperLevel = 20;
		Assert.True(Progress.IsBossUnlocked && !Progress.IsAssaultUnlocked);
		Progress.IncrementSelectedLevel();
		Assert.True(Progress.IsAssaultUnlocked);
		Assert.Equal((21, 20), (Progress.UnlockedSniperLevel, Progress.SelectedSniperLevel));
		Progress.SelectedLevelType = LevelInfoManager.LevelType.AssaultMission;
		Progress.UnlockedAssaultLevel = Progress.SelectedAssaultLevel = 10;
		// At the cap of 10, another assault win changes neither level.
		Progress.IncrementSelectedLevel();
		Assert.Equal((10, 10), (Progress.UnlockedAssaultLevel, Progress.SelectedAssaultLevel));
	}
}
