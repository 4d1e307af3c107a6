using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;
using static SceneParts;

/// <summary>
/// The other modes' scenes, each the Level scene with what the mode adds: mission 4's scene (Level3)
/// holds the squad's posts, as HudScript's squad buttons and the level-4 squad tutorial tell; the
/// boss missions Boss{n}, the assault missions Assault{n} and Endless. The menu gives these modes
/// no spawning data (Sniper3DLevelManager loads it for missions only), so each scene holds its own,
/// as the Level scene does when started directly. A boss or the endless waves are placed by the
/// scene, not spawned: there Begin starts the level without the spawner.
/// </summary>
public static class ModeScenes
{
	public static void Register()
	{
		Add("Level3", () => { LevelScene.Build(3); Squad(); });
		int bosses = Resources.Load<Sniper3DLevelInfo>("LevelInfo/Bosses")._LevelData.Length, assaults = Resources.Load<Sniper3DLevelInfo>("LevelInfo/Assaults")._LevelData.Length;
		for (int n = 0; n < bosses; n++) Add("Boss" + n, Boss);
		for (int n = 0; n < assaults; n++) { int a = n; Add("Assault" + a, () => Assault(a)); }
		Add("Endless", Endless, EndlessPlayer);
	}

	static void Add(string name, Action build, Action filled = null) => Engine.AddScene(name, () => { build(); SceneFill.All(); filled?.Invoke(); });

	/// <summary>
	/// The squad's four posts, each with its member and its camera place; the player takes the
	/// member initializer, the HUD's squad buttons switch to the posts' members.
	/// </summary>
	static void Squad()
	{
		Persistent<SquadMembersStats>();
		PlayerScript player = UnityEngine.Object.FindObjectOfType<PlayerScript>();
		player.gameObject.AddComponent<SquadMemberInitializer>();
		MouseLook look = player.controlScript;
		look.GunsSection = Many("Gun", 12, look.transform);
		look.gunSounds = Many("GunSound", 12, look.transform, typeof(AudioSource)).Select(g => g.GetComponent<AudioSource>()).ToArray();
		var squad = new GameObject("SquadSwitcher").AddComponent<SquadSwitcher>();
		squad.SwitcherCamera = Off("SwitcherCamera", squad.transform, typeof(Camera)).GetComponent<Camera>();
		Transform posts = new GameObject("SquadPosts").transform;
		Vector3[] at = { Vector3.zero, new Vector3(-15, 5, 5), new Vector3(15, 5, 5), new Vector3(0, 10, -10) };
		squad._playerPositions = at.Select((p, i) =>
		{
			var data = Child("Post" + i, posts, typeof(SquadMemberData)).GetComponent<SquadMemberData>();
			data.transform.position = p;
			data.member = (SquadMembersStats.SquadMember)i;
			data.mainCameraTransform = Child("Camera", data.transform).transform;
			data.mainCameraTransform.localPosition = new Vector3(0, 1.7f, 0);
			return data.transform;
		}).ToArray();
		UnityAction[] toggles = { squad.ToggleToSquadMember1, squad.ToggleToSquadMember2, squad.ToggleToSquadMember3, squad.ToggleToSquadMember4 };
		HudScript hud = UnityEngine.Object.FindObjectOfType<HudScript>();
		for (int i = 0; i < toggles.Length; i++) hud._squadButtons[i].GetComponent<Button>().onClick.AddListener(toggles[i]);
	}

	/// <summary>
	/// A boss mission: the boss (the level's one unit) waits off until EnableBoss brings it in,
	/// then walks its route's waypoints; the hide points beside them are where it runs when shot
	/// at. Its marker sits on the HUD.
	/// </summary>
	static void Boss()
	{
		Level(new[] { 1, 0, 0, 0, 0 }, false);
		Transform route = new GameObject("BossRoute").transform;
		Point<AnimationType>(route, "Idle", -10, 60).stayTime = 2;
		Point<AnimationType>(route, "Phone", 10, 60).animType = AnimationType.Type.PHONE;
		Point<AnimationType>(route, "Look", 0, 75).animType = AnimationType.Type.LOOKAROUND;
		Point<HidePoint>(route, "Crates", -16, 62);
		Point<HidePoint>(route, "Wall", 16, 62).animType = HidePoint.Type.CROUCHAIM;
		GameObject boss = Character("Boss", new Vector3(-10, 0, 60), 100, typeof(BossBehaviour));
		boss.GetComponent<BossBehaviour>().TargetGO = route.gameObject;
		boss.GetComponent<NavMeshAgent>().speed = 2;
		boss.SetActive(false);
		new GameObject("EnableBoss").AddComponent<EnableBoss>().Boss = boss;
		GameObject marker = Child("Marker", new GameObject("BossMarkers").transform, typeof(tk2dSprite), typeof(BossTarget));
		marker.GetComponent<BossTarget>().Enemy = boss.GetComponent<EnemyScript>();
		Label("ELIMINATED", Off("Eliminated", marker.transform).transform, "ELIMINATED");
	}

	/// <summary>An assault mission: its units by type as AsLevelManager plans the assault level (soldiers, rocket men, jeeps, copters).</summary>
	static void Assault(int n)
	{
		var plan = new AsLevelManager(n + 1);
		Level(Enumerable.Range(0, 4).Select(id => Math.Max(0, plan.getEnemyCount(id))).Append(0).ToArray(), true);
	}

	static GameObject endlessPlayer;

	/// <summary>
	/// Endless: more units than the HUD counts (it shows "Infinity"); the player a prefab that
	/// EndlessManager brings in and walks between two engagement spots, with one and two waves (a
	/// spot's wave 0 goes unplayed, as the code counts) of the Level scene's soldiers, here standing
	/// and firing; the wave, kill and enemy counters on the HUD; on death the prompt's No leads to
	/// the result screen with the wave reached.
	/// </summary>
	static void Endless()
	{
		HudScript hud = Level(new[] { 9999, 0, 0, 0, 0 }, false);
		GameManager game = UnityEngine.Object.FindObjectOfType<GameManager>();
		game.isEndless = true;
		EndlessManager endless = game.endlessManager;
		endless.gameObject.SetActive(true);
		endlessPlayer = UnityEngine.Object.FindObjectOfType<PlayerScript>().gameObject;
		endlessPlayer.AddComponent<NavMeshAgent>();
		endlessPlayer.AddComponent<HeadBobber>().enabled = false;
		// The camera that looks on when the player falls: the main camera then, as the markers ask for one.
		endlessPlayer.GetComponent<PlayerScript>().DummyfpsCameraForDeath = Off("DeathCamera", endlessPlayer.transform, typeof(Camera));
		endlessPlayer.GetComponent<PlayerScript>().DummyfpsCameraForDeath.tag = "MainCamera";
		endless.PlayerPrefab = endlessPlayer;
		endless.PlayerSpawnPoint = GameObject.Find("StartPoint");
		GameObject gunman = UnityEngine.Object.FindObjectOfType<EnemySpawnManager>().simpleSoldierPrefab.gameObject;
		gunman.AddComponent<EnemyObject>();
		gunman.GetComponent<DamageManager>().hp = 60;
		gunman.GetComponent<PrisonerBehaviour>().canShoot = gunman.GetComponent<PrisonerBehaviour>().ShootMode = true;
		gunman.SetActive(false);
		endless.EngagementPoints = new[] { 0, 30 }.Select((z, i) =>
		{
			Transform spot = new GameObject("Spot" + z).transform;
			spot.position = new Vector3(0, 0, z);
			GameObject[] places = new[] { -8, 0, 8 }.Select(x => Point<Transform>(spot, "Enemy" + x, x, z + 40).gameObject).ToArray();
			var wave = new EndlessManager.WavesData { PossibleEnemyPrefabs = new[] { gunman }, possibleEnemyPositions = places };
			return new EndlessManager.EngagementSpot { PlayerPosition = spot.gameObject, Waves = Enumerable.Repeat(wave, 2 + i).ToArray() };
		}).ToArray();
		endless.indicatorScript = Child("Indicators", hud.transform, typeof(IndicatorPanel)).GetComponent<IndicatorPanel>();
		Transform items = hud.hudItems.transform;
		hud.WavesText = Label("Wave", items, "0");
		hud.killsText = Label("Kills", items, "0");
		hud.EnemiesText = Label("Enemies", items, "0");
		hud.WaveTextOnHeathDown = Label("Wave", hud.ResumePromptPanel.transform, "0");
		Button no = Child("No", hud.ResumePromptPanel.transform, typeof(Button)).GetComponent<Button>();
		no.onClick.AddListener(hud.OnResumeNo);
		hud.levelFailComplete.WaveNumText = Label("WaveReached", hud.levelFailComplete.MainScreen.transform, "0");
	}

	/// <summary>Once the scene's fields are filled: the player becomes the prefab, and what would point at it is left for the game to find.</summary>
	static void EndlessPlayer()
	{
		Engine.MakePrefab(endlessPlayer);
		UnityEngine.Object.FindObjectOfType<HudScript>().player = null;
		UnityEngine.Object.FindObjectOfType<GameManager>().CameraShake = null;
	}

	/// <summary>The Level scene with the mode's units by spawn id; without the spawner, Begin only places the player and starts the HUD.</summary>
	static HudScript Level(int[] units, bool spawns)
	{
		LevelScene.Build(0);
		var data = ScriptableObject.CreateInstance<LevelData>();
		data.enemyCount = units;
		var flow = UnityEngine.Object.FindObjectOfType<LevelSwitchHandler>();
		LMC.currentLevelData = flow.lvlData = UnityEngine.Object.FindObjectOfType<EnemySpawnManager>().lvlData = data;
		HudScript hud = UnityEngine.Object.FindObjectOfType<HudScript>();
		if (spawns) return hud;
		Button begin = hud.beginScreen.GetComponentInChildren<Button>();
		begin.onClick.RemoveAllListeners();
		begin.onClick.AddListener(flow.setStartingPosition);
		begin.onClick.AddListener(hud.OnBeginPressed);
		return hud;
	}

	/// <summary>A character that can be shot, as the Level scene's enemies: body and head colliders tagged "enemy", its model's animator, hp.</summary>
	static GameObject Character(string name, Vector3 at, int hp, params Type[] parts)
	{
		var go = new GameObject(name, new[] { typeof(NavMeshAgent), typeof(PrisonerBehaviour), typeof(AS_BulletHiter), typeof(BoxCollider) }.Concat(parts).ToArray()) { tag = "enemy" };
		go.transform.position = at;
		var body = go.GetComponent<BoxCollider>();
		body.size = new Vector3(0.6f, 1.45f, 0.4f);
		body.center = new Vector3(0, 0.725f, 0);
		Child("Model", go.transform, typeof(Animator));
		GameObject head = Child("Head", go.transform, typeof(BoxCollider));
		head.tag = "enemy";
		head.transform.localPosition = new Vector3(0, 1.6f, 0);
		head.GetComponent<BoxCollider>().size = Vector3.one * 0.3f;
		go.AddComponent<EnemyScript>().GetComponent<DamageManager>().hp = hp;
		return go;
	}

	static T Point<T>(Transform parent, string name, float x, float z) where T : Component
	{
		GameObject go = Child(name, parent, typeof(T) == typeof(Transform) ? new Type[0] : new[] { typeof(T) });
		go.transform.position = new Vector3(x, 0, z);
		return go.GetComponent<T>();
	}
}
