/*
 * Drives the gameplay controls through simulated input and frame runs in the Level scene. It
 * checks what each control does to the time scale, the camera's field of view, HUD panels, sounds,
 * saved preferences and enemy state. Most tests first mark the tutorials done so no prompt gets in
 * the way, then call Play and press Begin before acting. The helpers below pair each input with a
 * fixed run of frames, so its result can be read right after. The last test leaves the tutorials
 * unsaved so it can walk through them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// In the host's Level scene: the gameplay
/// controls as the player uses them, with the host's buttons, keys, taps, pinches and frames.
/// </summary>
public class ControlsJobsTests : LevelTest
{
	/// <summary>A player who has been through the three gameplay tutorials.</summary>
	static void TutorialsDone()
	{
		// Sets TutorialGamePlay, TutorialGamePlay2, TutorialGamePlay3 and TutorialDrag to 1; the
		// drag step has its own key, which the tutorial test reads back.
		foreach (string step in new[] { "GamePlay", "GamePlay2", "GamePlay3", "Drag" }) PlayerPrefs.SetInt("Tutorial" + step, 1);
	}

	static void Key(KeyCode key)
	{
		Input.PressKey(key);
		// A tenth of a second lets the key's frame be handled before the caller asserts.
		Engine.Run(0.1f);
	}

	static void Tap(float x, float y)
	{
		Input.Tap(new Vector2(x, y));
		// Half a second lets the tap's zoom change and its sound start before the caller checks
		// them.
		Engine.Run(0.5f);
	}

	/// <summary>
	/// Null from GameObject.Find, for a hidden or a missing object, counts as not shown.
	/// </summary>
	static bool Shown(string path) => GameObject.Find(path) != null;

	/// <summary>
	/// A name with no such child makes Find return null, so GetComponent throws and the test fails.
	/// </summary>
	static AudioSource Sound(string name) => SoundManager.GetInstance().transform.Find(name).GetComponent<AudioSource>();

	[Fact]
	public void PauseStopsTimeAndMutesResumeRestoresQuitGoesToTheMenu()
	{
		TutorialsDone();
		Play(2);
		Engine.Run(5);
		Key(KeyCode.P);
		// P pressed before Begin neither pauses nor leaves the gameplay scene.
		Assert.Equal((Constants.Android_Scene.GAMEPLAY, false), (Constants.Current_Scene, Methods.isPaused()));

		Program.Press("Begin");
		Engine.Run(3);
		Transform soldier = Enemies().Single().transform;
		Program.Press("Pause");
		// The position is read after the pause press, so an equal position two seconds later shows
		// the soldier stood still while paused.
		Vector3 at = soldier.position;
		Engine.Run(2);
		Assert.Equal((0f, at, 0f), (Time.timeScale, soldier.position, Sound("BGMusic2").volume));
		Assert.True(Shown("Hud/Pause") && !Shown("Hud/HudItems"));

		// A second P ends the pause: the time scale and the music volume return to 1, and the
		// soldier moves on.
		Key(KeyCode.P);
		Engine.Run(1);
		Assert.Equal((1f, 1f), (Time.timeScale, Sound("BGMusic2").volume));
		Assert.True(!Shown("Hud/Pause") && Shown("Hud/HudItems") && soldier.position != at);

		// Escape pauses at once, within the key's own tenth of a second.
		Key(KeyCode.Escape);
		Assert.Equal(0f, Time.timeScale);
		// Quitting restores the time scale to 1, shows an interstitial ad and reaches the menu by
		// way of the loading scene.
		Program.Press("Quit");
		Engine.Run(3);
		Assert.Equal(("Menu", 1f), (Application.loadedLevelName, Time.timeScale));
		Assert.Contains("[Tapdaq] interstitial ad shown", Engine.Logs);
		Assert.Contains("[scene] LoadingScene", Engine.Logs);
		NoExceptions();
	}

	[Fact]
	public void SoundSwitchedInThePauseMenuIsSavedShownAndFollowed()
	{
		TutorialsDone();
		Play(1);
		Program.Press("Begin");
		Program.Press("Pause");
		TextMesh label = GameObject.Find("Hud/Pause/SoundText").GetComponent<TextMesh>();
		Assert.Equal("Sound/On", label.text);
		// One press both flips the label and saves the setting through PreferenceManager.
		Program.Press("Sound");
		Assert.Equal(("Sound/Off", false), (label.text, PreferenceManager.getSoundStatus()));
		Program.Press("Resume");
		// Zooming while the sound is off must not start the ZoomOn clip.
		Tap(640, 360);
		Assert.True(Constants.isZoomed);
		Assert.False(Sound("ZoomOn").isPlaying);

		Program.Press("Pause");
		Program.Press("Sound");
		Assert.Equal(("Sound/On", true), (label.text, PreferenceManager.getSoundStatus()));
		Program.Press("Resume");
		// Each zoomed shot is heard, with the gun view hidden.
		AudioSource fire = Object.FindObjectOfType<GunHanddle>().CurrentGun.fireSound;
		for (int shot = 0; shot < 2; shot++)
		{
			Program.Press("Fire");
			Assert.True(fire.isPlaying);
			// 1.1 s lets the fire clip finish, so each shot's own play is checked separately.
			Engine.Run(1.1f);
			Assert.False(fire.isPlaying);
		}
		// A tap near the left edge unzooms, and with the sound back on the ZoomOff clip plays.
		Tap(100, 360);
		Assert.False(Constants.isZoomed);
		Assert.True(Sound("ZoomOff").isPlaying);
		NoExceptions();
	}

	[Fact]
	public void TapPinchAndSliderZoomTheViewWithScopeAndGun()
	{
		TutorialsDone();
		Play(1);
		Program.Press("Begin");
		Camera view = Camera.main;
		Gun gun = Object.FindObjectOfType<Gun>();
		Tap(640, 360);
		Assert.Equal((true, 40f), (Constants.isZoomed, view.fieldOfView));
		Assert.True(Shown("Hud/Scope") && !gun.gameObject.activeInHierarchy);

		// The world point under (800, 450) at depth 10 is taken before the tap, so the test can
		// check that the tap turned the view to put that point at the screen centre (640, 360) and
		// set the field of view to 45.
		Vector3 spot = view.ScreenToWorldPoint(new Vector3(800, 450, 10));
		Tap(800, 450);
		Vector3 centre = view.WorldToScreenPoint(spot);
		Assert.Equal((640, 360, 45f), (Mathf.RoundToInt(centre.x), Mathf.RoundToInt(centre.y), view.fieldOfView));
		// The pinch narrows the field of view from 45 to 35.
		Input.Pinch(new Vector2(640, 360), 200, 20, 10);
		Engine.Run(0.5f);
		Assert.Equal(35f, view.fieldOfView, 3);

		// Slider value 60 gives zoom level 0 and the narrowest view, 40 divided by the gun's Zoom,
		// without a ZoomIn sound. Value 30 lands half way between that and 40, so a Zoom of 2
		// would give 20 and then 30.
		Engine.Call("ZoomSlider", "Slide", "60", "1");
		Engine.Run(1.5f);
		Assert.Equal((0f, 40 / gun.Zoom), (Object.FindObjectOfType<MouseLook>().zoomLevel, view.fieldOfView));
		Assert.False(Sound("ZoomIn").isPlaying);
		Engine.Call("ZoomSlider", "Slide", "30", "1");
		Engine.Run(1.5f);
		Assert.Equal((40 + 40 / gun.Zoom) / 2, view.fieldOfView, 3);

		Tap(100, 360);
		// Unzooming resets the view to 60, but the slider's level is kept: the next centre tap
		// returns to the half-way value, not 40.
		Assert.Equal((false, 60f), (Constants.isZoomed, view.fieldOfView));
		Assert.True(!Shown("Hud/Scope") && gun.gameObject.activeInHierarchy);
		Tap(640, 360);
		Assert.Equal((40 + 40 / gun.Zoom) / 2, view.fieldOfView, 3);

		// A drag from the edge after a tap aims and keeps the zoom; an aim script turns by the drag alone.
		Transform aim = new GameObject("Aim").AddComponent<AimScript>().transform;
		Tap(640, 360);
		// The drag starts at x = 100, where a tap unzooms. Its 30-pixel move along x shows up as a
		// turn of -30 degrees about the x axis, within one degree.
		Input.Drag(new Vector2(100, 360), new Vector2(30, 0), 10);
		Engine.Run(0.5f);
		Assert.Equal((40 + 40 / gun.Zoom) / 2, view.fieldOfView, 3);
		Assert.Equal(0f, Quaternion.Angle(Quaternion.Euler(-30, 0, 0), aim.rotation), 1);
		NoExceptions();
	}

	[Fact]
	public void SlowMotionSlowsTimeDrainsItsBarThenRefillsAndIsBlockedMeanwhile()
	{
		TutorialsDone();
		Play(1);
		Program.Press("Begin");
		UnityEngine.UI.Image bar = GameObject.Find("Hud/HudItems/SlowMoBar").GetComponent<UnityEngine.UI.Image>();
		// Slow motion sets the time scale to 0.1 and drains the bar by about 0.1 a second: near
		// 0.8 after 2 s and 0.5 after 5 s.
		Program.Press("SlowMo");
		Engine.Run(2);
		Assert.Equal(0.1f, Time.timeScale);
		Assert.InRange(bar.fillAmount, 0.7f, 0.9f);
		// A second press does not cancel slow motion.
		Program.Press("SlowMo");
		Engine.Run(3);
		Assert.Equal(0.1f, Time.timeScale);
		Assert.InRange(bar.fillAmount, 0.4f, 0.6f);

		// By 12 s slow motion has ended with the bar only part full; until the bar is back to 1, a
		// press is ignored.
		Engine.Run(7);
		Assert.Equal(1f, Time.timeScale);
		Assert.InRange(bar.fillAmount, 0.1f, 0.4f);
		Program.Press("SlowMo");
		Assert.Equal(1f, Time.timeScale);
		Engine.Run(8);
		Assert.True(bar.fillAmount >= 1);
		Program.Press("SlowMo");
		Assert.Equal(0.1f, Time.timeScale);
		NoExceptions();
	}

	[Fact]
	public void FinalShotFromSlowMotionPlaysTheKillShotThenTheMissionCompletes()
	{
		TutorialsDone();
		Play(1);
		Program.Press("Begin");
		// The first two enemies to arrive are shot in the head at normal speed, which leaves the
		// last one for the kill shot.
		for (int i = 0; i < 2; i++)
		{
			AimAt(Head(Arrived()));
			Program.Press("Fire");
		}
		EnemyScript last = Arrived();
		AimAt(Head(last));
		Program.Press("SlowMo");
		// Firing in slow motion on the last enemy starts the kill shot. The target is still alive
		// while the bullet flies.
		Program.Press("Fire");
		KillShotManager kill = Object.FindObjectOfType<KillShotManager>();
		Assert.Equal((0.2f, true, true), (Time.timeScale, Constants.KillShotActive, kill.killShotBullet.activeSelf));
		Assert.True(!Shown("Hud/HudItems") && !kill.PlayerCam.enabled && last.IsAlive);
		// P is ignored while the kill shot plays.
		Key(KeyCode.P);
		Assert.False(Methods.isPaused());

		// Within 5 s the bullet has killed the last enemy, none remain and time is back to 1. The
		// win screen follows within 9 s more.
		Engine.Run(5);
		Assert.Equal((false, 0, 1f), (last.IsAlive, LMC.g_enemyUnitsRemaining, Time.timeScale));
		Engine.Run(9);
		Assert.Equal("MISSION COMPLETE", Text("Hud/LevelWinFail/MainScreen/WinTitle"));
		NoExceptions();
	}

	[Fact]
	public void EnemyMarkerSitsOverTheEnemyOnScreenAndAtTheEdgeOffIt()
	{
		TutorialsDone();
		Play(1);
		Program.Press("Begin");
		EnemyScript soldier = Arrived();
		Vector3 top = Camera.main.WorldToScreenPoint(soldier.transform.Find("PointerTargetTag").position);
		// GUI rectangles count y down from the top, so the marker's centre is the screen point of
		// PointerTargetTag with y flipped against Screen.height.
		Assert.Equal(new Vector2(top.x, Screen.height - top.y), GUI.Drawn.Single().Key.center);

		// Aimed 40 m along x from the soldier, the marker moves into the left half and sits 300
		// pixels from the screen centre.
		AimAt(soldier.transform.position + new Vector3(40, 0, 0));
		Vector2 edge = GUI.Drawn.Single().Key.center;
		Assert.True(edge.x < 640);
		Assert.Equal(300, Vector2.Distance(edge, new Vector2(640, 360)), 1);
		// Aimed at the soldier's negated position, no marker is drawn.
		AimAt(-soldier.transform.position);
		Assert.Empty(GUI.Drawn);

		// The HUD indicator of an enemy behind and aside sits at the mirrored point, clamped to the bottom edge.
		Indicator indicator = new GameObject("Indicator").AddComponent<Indicator>();
		indicator.OffScreenSprite = new GameObject("OffScreen", typeof(RectTransform), typeof(UnityEngine.UI.Image)).GetComponent<UnityEngine.UI.Image>();
		indicator.objects = new System.Collections.Generic.List<GameObject> { soldier.gameObject };
		AimAt(Quaternion.Euler(0, -120, 0) * soldier.transform.position);
		Vector3 behind = Camera.main.WorldToScreenPoint(soldier.transform.position);
		// The expected x is the negated screen x that the camera reports for the point behind it,
		// and y is fixed at 10.
		Assert.Equal(new Vector3(-behind.x, 10, 0), indicator.OffScreenSprite.rectTransform.position);
		NoExceptions();
	}

	/// <summary>Only endless play offers the revive (HudScript's game-over branch); here the Level scene is played in that mode.</summary>
	[Fact]
	public void RewardedVideoRevivesWithFullHealthDecliningShowsTheFailScreen()
	{
		TutorialsDone();
		Play(6);
		// Endless is chosen after Play and before Begin. The 45 s that follow are enough for the
		// enemies to kill the player.
		LevelInfoManager.Instance.SelectedLevelType = LevelInfoManager.LevelType.Endless;
		Program.Press("Begin");
		PlayerScript player = Object.FindObjectOfType<PlayerScript>();
		Engine.Run(45);
		Assert.True(player.isPlayerDead() && !Shown("Hud/HudItems"));
		Assert.Equal(0, Object.FindObjectOfType<HudScript>().ResumePromptPanel.CurrentPosID);

		Program.Press("WatchVideo");
		Assert.Contains("[Tapdaq] rewarded video watched", Engine.Logs);
		// Continue after the video restores full health, brings the HUD back and counts Begin as
		// pressed, so play resumes without a new Begin.
		Program.Press("Continue");
		Engine.Run(1);
		Assert.Equal((false, player.MaxHealth), (player.isPlayerDead(), player.playerCurrentHealth));
		Assert.True(Shown("Hud/HudItems") && Constants.BeginPressed);
		// Waits up to 60 s, one second at a time, for a second death; declining the revive then
		// leads to the fail screen.
		for (int i = 0; i < 60 && !player.isPlayerDead(); i++) Engine.Run(1);
		Assert.True(player.isPlayerDead());

		Program.Press("No");
		Engine.Run(2);
		Assert.Equal("MISSION FAILED", Text("Hud/LevelWinFail/MainScreen/LoseTitle"));
		NoExceptions();
	}

	/// <summary>The tutorial prompts on screen.</summary>
	static string Prompts() => string.Join(" ", new[] { "DragPrompt", "ZoomPrompt", "FirePrompt", "SlowMoPrompt", "SquadPrompt" }.Where(p => Shown("Hud/Tutorial/" + p)));

	[Fact]
	public void FirstMissionTeachesDragZoomAndFireOnceAndSavesEachStep()
	{
		// No TutorialsDone here, so the tutorial runs from its first prompt.
		Play(1);
		Program.Press("Begin");
		Assert.Equal("DragPrompt", Prompts());
		// Aiming at the first arriving enemy's head completes the drag step.
		AimAt(Head(Arrived()));
		Assert.Equal(("ZoomPrompt", 1), (Prompts(), PlayerPrefs.GetInt("TutorialDrag")));
		Tap(640, 360);
		Assert.Equal(("FirePrompt", 1), (Prompts(), PlayerPrefs.GetInt("TutorialZoomLevel1")));
		// While the fire prompt shows, a left-edge tap does not unzoom, unlike in the tests above.
		Tap(100, 360);
		Assert.True(Constants.isZoomed);

		PlayerScript player = Object.FindObjectOfType<PlayerScript>();
		// Waits up to 120 s for the player to die. The extra 3 s let the end screen come up with
		// the prompts cleared and TutorialGamePlay saved.
		for (int i = 0; i < 120 && !player.isPlayerDead(); i++) Engine.Run(1);
		Engine.Run(3);
		Assert.Equal(("", 1), (Prompts(), PlayerPrefs.GetInt("TutorialGamePlay")));
		// After Retry the saved steps skip every prompt, and a left-edge tap unzooms again.
		Program.Press("Retry");
		Engine.Run(3);
		Program.Press("Begin");
		Assert.Empty(Prompts());
		Tap(640, 360);
		Tap(100, 360);
		Assert.False(Constants.isZoomed);
		NoExceptions();
	}
}
