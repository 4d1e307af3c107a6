using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;
using static SceneParts;

/// <summary>
/// A mission's scene, Level{n} for mission n + 1, built from the mission's level data: the player
/// (FPSmain with its camera and gun) at the start point, the enemy spawner with its prefabs and
/// spawn points ahead of the player, the HUD with its briefing, buttons and result screen, and the
/// level's managers. The Begin button starts the level as the scene wires it: start point, spawning,
/// then the HUD's OnBeginPressed. SceneFill gives the rest.
/// </summary>
public static class LevelScene
{
	public static void Build(int n)
	{
		// What the boot leaves for a mission, when the scene is started directly.
		if (!UnityEngine.Object.FindObjectOfType<EnvironmentManager>()) new GameObject("EnvironmentManager").AddComponent<EnvironmentManager>();
		if (!UnityEngine.Object.FindObjectOfType<SoundManager>()) Sounds();
		LevelData data = LevelDataLoader.Instance.getLevelData(1, n);
		if (LMC.currentLevelData == null) LMC.currentLevelData = data;

		// The player: FPSmain turns, the camera under it aims, the gun under the camera.
		var player = new GameObject("Player") { tag = "Player" };
		GameObject main = Child("FPSmain", player.transform, typeof(camerashake));
		main.transform.localPosition = new Vector3(0, 1.7f, 0);
		GameObject eye = Child("FPSCamera", main.transform, typeof(Camera));
		eye.tag = "MainCamera";
		var look = eye.AddComponent<MouseLook>();
		look.enabled = false; // the older camera script: found by the soldiers' blood and the player's control switch
		look.zoomLevel = 1; // the zoom slider's knob starts at the bottom
		GameObject gunView = Child("GunView", eye.transform);
		GameObject gun = Child("Gun", gunView.transform, typeof(Gun));
		gun.GetComponent<Gun>().fireSound = Child("FireSound", eye.transform, typeof(AudioSource)).GetComponent<AudioSource>(); // heard when zoomed, with GunView hidden
		Child("Dummy", eye.transform, typeof(DummyScript));
		FPSController fps = player.AddComponent<FPSController>();
		fps.FPSCamera = eye.GetComponent<Camera>();
		fps.FPSmain = main;
		fps.GunView = gunView;
		player.AddComponent<GunHanddle>();
		var input = player.AddComponent<FPSInputController>();
		var kill = player.AddComponent<KillShotManager>();
		kill.EmitPoints = new[] { gun };
		kill.PlayerCam = fps.FPSCamera;
		player.AddComponent<PlayerScript>().controlScript = look;

		// Start points and spawn points: the enemies come from ahead, inside the camera's view.
		var start = new[] { Child("StartPoint", null).transform };
		var sad = new LevelPositionData
		{
			SoldierSpawnPointParent = Points("SoldierSpawnPoints", new Vector3(-10, 0, 75), new Vector3(0, 0, 80), new Vector3(10, 0, 75)),
			TankSpawnPointParent = Points("TankSpawnPoints", new Vector3(-15, 0, 130), new Vector3(15, 0, 130)),
			CopterSpawnPointParent = Points("CopterSpawnPoints", new Vector3(-20, 20, 90), new Vector3(20, 20, 90)),
		};
		var pab = new LevelPositionData
		{
			SoldierSpawnPointParent = Route("SoldierRoute", new Vector3(-25, 0, 70), new Vector3(25, 0, 70), 2),
			TankSpawnPointParent = Route("TankRoute", new Vector3(-40, 0, 130), new Vector3(40, 0, 130), 1),
			CopterSpawnPointParent = Route("CopterRoute", new Vector3(-40, 20, 90), new Vector3(40, 20, 90), 1),
		};
		var spawner = new GameObject("EnemySpawnManager") { tag = "SpawnManager" }.AddComponent<EnemySpawnManager>();
		spawner.lvlData = data;
		spawner.SADlevelPositionData = new[] { sad };
		spawner.PABlevelPositionData = new[] { pab };
		spawner.simpleSoldierPrefab = Soldier();
		spawner.commandoPrefab = Enemy<EnemyCommandoScript>("Commando", new Vector3(0.6f, 1.5f, 0.4f), true);
		spawner.commandoPrefab.gunObject = Child("Gun", spawner.commandoPrefab.transform);
		spawner.humVPrefab = Enemy<EnemyHUMVScript>("Humvee", new Vector3(2, 2, 4), false);
		spawner.tankPrefab = Enemy<EnemyTankScript>("Tank", new Vector3(3, 2.5f, 6), false);
		spawner.tankPrefab.tankTop = Child("Top", spawner.tankPrefab.transform);
		spawner.tankPrefab.tankBarrel = Child("Barrel", spawner.tankPrefab.tankTop.transform);
		spawner.helicopterPrefab = Enemy<EnemyCopterScript>("Helicopter", new Vector3(3, 2, 8), false);
		foreach (EnemyScript prefab in new EnemyScript[] { spawner.simpleSoldierPrefab, spawner.commandoPrefab, spawner.humVPrefab, spawner.tankPrefab, spawner.helicopterPrefab })
			Engine.MakePrefab(prefab.gameObject);
		var flow = new GameObject("LevelSwitchHandler").AddComponent<LevelSwitchHandler>();
		flow.lvlData = data;
		flow.SADstartingPos = flow.PABstartingPos = start;
		new GameObject("Sniper3DEnemyHandler").AddComponent<Sniper3DEnemyHandler>();
		new GameObject("TutorialActivator").AddComponent<TutorialActivator>();
		var game = new GameObject("GameManager").AddComponent<GameManager>();
		game.InputController = input;
		game.fpsController = fps;
		// Endless waves have no part in a mission: their manager is there, switched off.
		game.endlessManager = Off(Child("EndlessManager", game.transform, typeof(EndlessManager))).GetComponent<EndlessManager>();
		Transform sounds = new GameObject("AudioContainer").transform;
		Child("SniperReload", sounds, typeof(AudioSource));
		Child("AutoReload", sounds, typeof(AudioSource));

		// The HUD: the briefing with Begin, the controls shown after Begin, the result screen.
		var hud = new GameObject("Hud") { tag = "Hud" }.AddComponent<HudScript>();
		game.hudScript = hud;
		Transform ui = hud.transform;
		hud.beginScreen = Child("BeginScreen", ui);
		Transform brief = hud.beginScreen.transform; // the mission's briefing (HudScript types it anew from mission 4 on)
		hud.missionTitle = Label("Title", brief, Constants.MissionTitle);
		hud.Objective = Label("Objective", brief, Constants.Objective);
		hud.Target = Label("Target", brief, Constants.Target);
		hud.Intel = Label("Intel", brief, Constants.Intel);
		hud.ZombieSprites = new Sprite[Enum.GetValues(typeof(Sniper3DLevelData.ImageType)).Length];
		for (int i = 0; i < hud.ZombieSprites.Length; i++) hud.ZombieSprites[i] = new Sprite();
		Btn("Begin", brief, flow.setStartingPosition, flow.startMovement, hud.OnBeginPressed);
		hud.hudItems = Off(Child("HudItems", ui));
		Transform items = hud.hudItems.transform;
		Hold("Fire", items, hud.Shoot, hud.stopShooting);
		hud.zoomButton = Btn("ZoomButton", items, hud.Zoom);
		hud.RelaodButton = Btn("Reload", items, hud.Reload);
		hud.ammoCountsParent = Child("Ammo", items);
		hud.RemainingAmmo = Label("RemainingAmmo", hud.ammoCountsParent.transform, "");
		hud.TotalAmmo = Label("TotalAmmo", hud.ammoCountsParent.transform, "");
		hud.txtEnemyCount = Label("EnemyCount", items, "");
		hud.HealthBar = Child("HealthBar", items, typeof(Image)).GetComponent<Image>();
		hud.enemiesKilledBar = Child("KillsBar", items, typeof(Image)).GetComponent<Image>();
		hud._squadButtons = new RectTransform[Enum.GetValues(typeof(SquadMembersStats.SquadMember)).Length];
		for (int i = 0; i < hud._squadButtons.Length; i++) hud._squadButtons[i] = (RectTransform)Child("Squad" + i, items, typeof(RectTransform), typeof(Button)).transform;
		hud._squadIcons = new RectTransform[0];
		hud.gameItems = Off(Child("GameItems", ui));
		hud.headShot = Off(Label("HeadShot", ui, "HEADSHOT").gameObject);
		hud.hitSprite = Off(Child("Hit", ui, typeof(Image))).GetComponent<Image>();
		hud.zoomScope = Off(Child("Scope", ui));
		hud.pausePanel = Off(Child("Pause", ui));
		hud.SoundText = Child("SoundText", hud.pausePanel.transform, typeof(TextMesh)).GetComponent<TextMesh>();
		hud.CivilianWarning = Off("CivilianWarning", ui);
		hud.ComboText = Off(Label("Combo", ui, "").gameObject).GetComponent<Text>();
		foreach (string field in new[] { "ResumePromptPanel", "ContinuePromptPanel", "ContinuePanelGameplay", "VideoPromptPanel" })
			typeof(HudScript).GetField(field).SetValue(hud, Panel(field, ui));
		hud.TutorialManager = Child("Tutorial", ui, typeof(Sniper3DGameplayTutorialManager)).GetComponent<Sniper3DGameplayTutorialManager>();
		Sniper3DGameplayTutorialManager tips = hud.TutorialManager;
		tips.DragPrompt = Off(Label("DragPrompt", tips.transform, "Drag to aim").gameObject);
		tips.ZoomButton = Off(Label("ZoomPrompt", tips.transform, "Tap to zoom").gameObject);
		tips.FireButton = Off(Label("FirePrompt", tips.transform, "Fire").gameObject);
		tips.SlowMoButton = Off(Label("SlowMoPrompt", tips.transform, "Slow motion").gameObject);
		tips.SquadButton = Off(Label("SquadPrompt", tips.transform, "Change sniper").gameObject);
		tips.EnemyPointer = Off(Child("EnemyPointer", tips.transform));

		AnimateTweenUsingPositionArray offerPanel = Panel("SpecialOffer", ui);
		var offer = offerPanel.gameObject.AddComponent<GameplaySpecialOfferUIHandler>();
		offer.panel = offerPanel;
		offer.TryGunScreen = Panel("TryGun", offer.transform);
		offer.GunsModels = new GameObject[LoadGunData.Instance.GunDataList.Count];
		for (int i = 0; i < offer.GunsModels.Length; i++) offer.GunsModels[i] = Off(Child("Gun" + i, offer.transform));
		offer.tryGunModels = offer.GunsModels;

		var result = Off(Child("LevelWinFail", ui, typeof(LevelWinFail))).GetComponent<LevelWinFail>();
		hud.levelFailComplete = result;
		result.HudItems = hud.hudItems;
		result.GameItems = hud.gameItems;
		result.MainScreen = Panel("MainScreen", result.transform);
		Transform stats = result.MainScreen.transform;
		result.WinTitle = Off(Label("WinTitle", stats, "MISSION COMPLETE").gameObject);
		result.LoseTitle = Off(Label("LoseTitle", stats, "MISSION FAILED").gameObject);
		hud.WinMsg = Label("WinMessage", stats, Constants.WinMessage);
		hud.FailMsg = Label("FailMessage", stats, Constants.FailMessage);
		result.CashReward = Label("CashReward", stats, "0");
		result.TimeBonusText = Label("TimeBonus", stats, "0");
		result.AccuracyText = Label("Accuracy", stats, "0");
		result.HeadShots = Label("HeadShots", stats, "0");
		result.TotalReward = Label("TotalReward", stats, "0");
		result.TotalRewardGems = Label("TotalRewardGems", stats, "0");
		foreach (string field in new[] { "MissionCash", "TimeBonusCash", "AccuracyCash", "HeadShotCash" })
			typeof(LevelWinFail).GetField(field).SetValue(result, Panel(field, stats));
		result.BottomArea = Panel("BottomArea", result.transform);
		Transform buttons = result.BottomArea.transform;
		GameObject next = Btn("Next", buttons, result.OnNext);
		Btn("Retry", buttons, result.OnRetry);
		result.MenuButton = Btn("MainMenu", buttons, result.OnMainMenu);
		result.WinContextComponents = new[] { next.transform, hud.WinMsg.transform };
		result.FailContextComponents = new[] { hud.FailMsg.transform };
		result.retryOnlyDialouge = Panel("RetryOnly", result.transform);
		// The older result screen and tutorial, which the code keeps hidden.
		LegacyScenes.ResultScreen();
		LegacyScenes.Tutorial();
		LevelControls.Add(hud, fps, spawner);
		// The effects: a beacon blinking each second, a balloon bobbing and a radar turning.
		Child("Beacon", null, typeof(Light), typeof(BlinkingLight)).GetComponent<BlinkingLight>().blinkTime = 1;
		Child("Balloon", null, typeof(Floater)).transform.position = new Vector3(20, 15, 100);
		Child("Radar", null, typeof(RotationAnimScript));
	}

	/// <summary>A Stand and Deliver spawn set: each child is a point.</summary>
	static GameObject Points(string name, params Vector3[] at)
	{
		GameObject parent = Child(name, null);
		for (int i = 0; i < at.Length; i++) Child("p" + i, parent.transform).transform.position = at[i];
		return parent;
	}

	/// <summary>A Point A to B set: Start/s{i} and Exit/e{i}, the exits across the view from the starts.</summary>
	static GameObject Route(string name, Vector3 from, Vector3 to, int count)
	{
		GameObject parent = Child(name, null);
		Transform start = Child("Start", parent.transform).transform, exit = Child("Exit", parent.transform).transform;
		for (int i = 0; i < count; i++)
		{
			Vector3 row = new Vector3(0, 0, 10 * i);
			Child("s" + i, start).transform.position = from + row;
			Child("e" + i, exit).transform.position = to + row;
		}
		return parent;
	}

	/// <summary>
	/// An enemy prefab: body collider (and a "Head" one for infantry) tagged "enemy", the model
	/// with its animator, sounds, and what the kill shot reads on the last enemy: a NavMeshAgent,
	/// a PrisonerBehaviour and the bullet hitter.
	/// </summary>
	static T Enemy<T>(string name, Vector3 size, bool infantry) where T : EnemyScript
	{
		var go = new GameObject(name, typeof(NavMeshAgent), typeof(PrisonerBehaviour), typeof(AS_BulletHiter), typeof(BoxCollider)) { tag = "enemy" };
		var body = go.GetComponent<BoxCollider>();
		body.size = size;
		body.center = new Vector3(0, size.y / 2, 0);
		Child("Model", go.transform, typeof(Animator), typeof(ModelAnimatorScript));
		T enemy = go.AddComponent<T>();
		enemy.deathSound = Child("DeathSound", go.transform, typeof(AudioSource)).GetComponent<AudioSource>();
		if (infantry)
		{
			GameObject head = Child("Head", go.transform, typeof(BoxCollider));
			head.tag = "enemy";
			head.transform.localPosition = new Vector3(0, size.y + 0.15f, 0);
			head.GetComponent<BoxCollider>().size = Vector3.one * 0.3f;
		}
		return enemy;
	}

	static EnemySoldierScript Soldier()
	{
		EnemySoldierScript soldier = Enemy<EnemySoldierScript>("Soldier", new Vector3(0.6f, 1.45f, 0.4f), true);
		Transform t = soldier.transform;
		soldier.HeadArea = t.Find("Head").gameObject;
		soldier.OriginalModel = t.Find("Model").gameObject;
		soldier.gunObject = Child("Gun", t);
		soldier.fireSound = Child("FireSound", t, typeof(AudioSource)).GetComponent<AudioSource>();
		soldier.stepsSound = Child("StepsSound", t, typeof(AudioSource)).GetComponent<AudioSource>();
		return soldier;
	}
}
