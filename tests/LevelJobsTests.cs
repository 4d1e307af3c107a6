/*
 * Plays missions in the host's Level scene from the menu's Start. It uses LevelTest's Play, Win,
 * Arrived and Enemies helpers with the host's buttons, drags and frames. The tests cover the
 * briefing before Begin, aiming, shooting and reloading, enemies fighting until the player falls,
 * the win screen's rewards, unlock and server sync, and the fail screen's retry under a server
 * fault. Results are read from static managers, HUD label texts, loaded scene names and recorded
 * server calls.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Through the host's Level scene: a mission played from the menu's
/// Start to its result, with the host's buttons, drags and frames.
/// </summary>
public class LevelJobsTests : LevelTest
{
	[Fact]
	public void BriefingThenBeginStartsControlsAndEnemies()
	{
		// An earlier mission begun, an enemy killed by a headshot, then quit from its pause menu.
		Play(2);
		Program.Press("Begin");
		// Arrived waits for the first enemy to stop. A head aim and one shot must then count one
		// headshot.
		AimAt(Head(Arrived()));
		Program.Press("Fire");
		Assert.Equal(1, Constants.HeadShots);
		Program.Press("Pause");
		Program.Press("Quit");
		// Mission 4 must load the Level3 scene, and the briefing must be up after 6 s.
		Play(4);
		Assert.Equal("Level3", Application.loadedLevelName);
		Engine.Run(6);
		Assert.Equal(("Rocket Team", "Kill the rocket soldier before he fires."), (Text("Hud/BeginScreen/Title"), Text("Hud/BeginScreen/Objective")));
		Transform view = Object.FindObjectOfType<FPSController>().FPSmain.transform;
		// A drag before Begin must leave the view unrotated and bring no enemy. The same drag
		// after Begin turns the view and one enemy comes out.
		Input.Drag(new Vector2(640, 360), new Vector2(100, 0), 10);
		Engine.Run(1);
		Assert.Equal(Quaternion.identity, view.localRotation);
		Assert.Empty(Enemies());

		Program.Press("Begin");
		Assert.Null(GameObject.Find("Hud/BeginScreen"));
		// Begin hides the briefing. The counter shows 0 of 5, and HeadShots is back to 0 after the
		// headshot in the quit mission.
		Assert.Equal(("0/5", 0), (Text("Hud/HudItems/EnemyCount"), Constants.HeadShots));
		Assert.NotNull(GameObject.Find("Hud/HudItems/Fire"));
		Input.Drag(new Vector2(640, 360), new Vector2(100, 0), 10);
		Engine.Run(3);
		Assert.NotEqual(Quaternion.identity, view.localRotation);
		Assert.Single(Enemies());
		NoExceptions();
	}

	[Fact]
	public void AimedShotsHitAndCountHeadshotsAMissOnlyUsesABulletReloadRefills()
	{
		// All three gameplay tutorials are marked as seen before the mission starts.
		Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial(true);
		Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial2(true);
		Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial3(true);
		Play(1);
		Program.Press("Begin");
		Engine.Run(8);
		// Single throws unless exactly one enemy is alive after 8 s.
		EnemyScript soldier = Enemies().Single();

		Program.Press("Fire");
		// An unaimed shot only spends a bullet: ammo falls from 5 to 4 and the soldier keeps 60
		// health.
		Assert.Equal(("4", 60), (Text("Hud/HudItems/Ammo/RemainingAmmo"), (int)soldier.currentHealth));

		AimAt(Head(soldier));
		Engine.Run(1);
		Program.Press("Fire");
		// The aimed shot kills the soldier and counts a headshot. The kills bar must fill to
		// exactly 1/3.
		Assert.Equal(("3", 0, 1), (Text("Hud/HudItems/Ammo/RemainingAmmo"), (int)soldier.currentHealth, Constants.HeadShots));
		Assert.Equal(("1/3", 1 / 3f), (Text("Hud/HudItems/EnemyCount"), GameObject.Find("Hud/HudItems/KillsBar").GetComponent<Image>().fillAmount));
		Assert.Equal("HEADSHOT", Text("Hud/HeadShot"));
		// Four presses 1.1 s apart must leave the magazine at 0. Reload then shows 5 of 5.
		for (int shot = 0; shot < 4; shot++)
		{
			Engine.Run(1.1f);
			Program.Press("Fire");
		}
		Assert.Equal("0", Text("Hud/HudItems/Ammo/RemainingAmmo"));
		Program.Press("Reload");
		Assert.Equal(("5", "/5"), (Text("Hud/HudItems/Ammo/RemainingAmmo"), Text("Hud/HudItems/Ammo/TotalAmmo")));
		// A gun model flagged to reload pulses its Reload bool: on, then off 0.1 s later.
		var model = new GameObject("GunModel", typeof(Animator)).AddComponent<TempAnimationManager>();
		model.reload = true;
		Engine.Run(0.05f);
		Assert.True(model.GetComponent<Animator>().GetBool("Reload"));
		Engine.Run(0.5f);
		Assert.False(model.GetComponent<Animator>().GetBool("Reload"));
		NoExceptions();
	}

	[Fact]
	public void EnemiesComeMoveAndFireUntilThePlayerFalls()
	{
		Play(1);
		Program.Press("Begin");
		// Two quick hits end the flash; a later hit flashes again.
		PlayerScript player = Object.FindObjectOfType<PlayerScript>();
		player.DamageHealth(1);
		player.DamageHealth(1);
		Engine.Run(1);
		player.DamageHealth(1);
		Assert.NotNull(GameObject.Find("Hud/Hit"));
		Engine.Run(1.5f);
		EnemyScript soldier = Enemies().Single();
		// The soldier's z is sampled and must fall within 2 s as it closes in.
		float far = soldier.transform.position.z;
		Engine.Run(2);
		Assert.True(soldier.transform.position.z < far);
		Image health = GameObject.Find("Hud/HudItems/HealthBar").GetComponent<Image>();
		// Ten seconds under fire bring the health bar into 0.5 to 0.99. Sixty more must kill the
		// player and remove the HUD items.
		Engine.Run(10);
		Assert.InRange(health.fillAmount, 0.5f, 0.99f);

		Engine.Run(60);
		Assert.True(player.isPlayerDead());
		Assert.Null(GameObject.Find("Hud/HudItems"));
		Engine.Run(2);
		// MainMenu on the fail screen loads the Menu scene two seconds later.
		Program.Press("MainMenu");
		Engine.Run(2);
		Assert.Equal("Menu", Application.loadedLevelName);
		NoExceptions();
	}

	[Fact]
	public void LastKillCompletesTheMissionWithRewardsUnlockAndServerSync()
	{
		Win(1);

		// The expected time bonus is 1000 / seconds, rounded and clamped to 10..100. At 40 s that
		// is 25, so TotalReward is 25 + 10 = 35.
		float seconds = GameManager.Instance.getMissionCompleteTime();
		Assert.InRange(seconds, 30, 60);
		int timeBonus = (int)Mathf.Clamp(Mathf.Round(1000 / seconds), 10, 100);
		Assert.Equal("MISSION COMPLETE", Text("Hud/LevelWinFail/MainScreen/WinTitle"));
		Assert.Equal(new[] { timeBonus.ToString(), "10", "3", (timeBonus + 10).ToString(), "3" },
			new[] { "TimeBonus", "Accuracy", "HeadShots", "TotalReward", "TotalRewardGems" }.Select(t => Text("Hud/LevelWinFail/MainScreen/" + t)));
		// Cash rises from 98550 by the total reward and coins from 990 to 993 by the three gems.
		// The server profile must hold the same gold.
		Assert.Equal((98550 + timeBonus + 10, 993), (Constants.getPlayerCash(), Constants.getPlayerCoins()));
		Assert.Equal((1, timeBonus + 10), (PreferenceManager.getHuntsNumber(), PreferenceManager.getLeaderBoardScore()));
		Assert.Equal(2, LevelInfoManager.Instance.UnlockedSniperLevel);
		Assert.Equal(993, (int)Server.Profile["gold"]);
		// A while on the result screen: the win counts once toward the offer shown every third win.
		Engine.Run(15);
		// After 15 s on the result screen the count must still be 1, so the win is not counted
		// again on later frames.
		Assert.Equal(1, SmartDiscountManager.Instance.NormalMissionCompleteTimes);

		// Next must load Level1 for the following mission, with the Rooftops briefing.
		Program.Press("Next");
		Engine.Run(3);
		Assert.Equal(("Level1", "Rooftops"), (Application.loadedLevelName, Text("Hud/BeginScreen/Title")));
		NoExceptions();
	}

	[Fact]
	public void GameOverShowsTheFailScreenAndRetryPlaysAgainForEnergy()
	{
		// Mission 6, left alone for 45 s, must end in game over. The result shows zero rewards and
		// no Next or rewarded-ad button, with one hunt, one failed level and a mission/complete
		// call.
		Play(6);
		Program.Press("Begin");
		Engine.Run(45);

		Assert.Equal("MISSION FAILED", Text("Hud/LevelWinFail/MainScreen/LoseTitle"));
		Assert.Equal(("0", "0"), (Text("Hud/LevelWinFail/MainScreen/CashReward"), Text("Hud/LevelWinFail/MainScreen/TotalReward")));
		Assert.Null(GameObject.Find("Hud/LevelWinFail/BottomArea/Next") ?? GameObject.Find("Hud/LevelWinFail/rewardedADBtn"));
		Assert.Equal((1, 1), (PreferenceManager.getHuntsNumber(), SmartDiscountManager.Instance.LevelFailedTimes));
		Assert.Contains("mission/complete", Server.Calls);
		// Energy is read before any retry so that the retry's cost can be measured.
		float energy = EnergyManagerNew.Instance.CurrentEnergy;

		// A server error on the retry's mission start asks once and leaves the fail screen up.
		Server.Fault = GameServer.Server.Faults.ErrorStatus;
		Program.Press("Retry");
		Engine.Run(2);
		// The filtered Single requires exactly one mission/start call: the faulted start is not
		// retried by itself.
		Assert.Single(Server.Calls, c => c == "mission/start");
		Assert.Equal("MISSION FAILED", Text("Hud/LevelWinFail/MainScreen/LoseTitle"));
		Server.Fault = GameServer.Server.Faults.None;
		Program.Press("Retry");
		Engine.Run(3);
		Assert.Equal(("Level5", "Breakout"), (Application.loadedLevelName, Text("Hud/BeginScreen/Title")));
		// The successful retry spends about one energy unit. The lower bound of 0.9 allows for
		// refill during the seconds run.
		Assert.InRange(energy - EnergyManagerNew.Instance.CurrentEnergy, 0.9f, 1f);
		Assert.Contains("mission/start", Server.Calls);
		NoExceptions();
	}
}
