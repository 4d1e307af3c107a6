using System;
using UnityEngine;

/// <summary>
/// The scene table: a builder for each scene name the game loads. Each builder adds the scene's
/// root objects with the game's components and what the code indexes, then SceneFill fills the
/// remaining serialized fields, as a Unity scene file would.
/// </summary>
public static class Scenes
{
	public const string First = "Splash";

	/// <summary>Starts the game-server stand-in at the address the game reads (GAME_SERVER_URL).</summary>
	public static GameServer.Server StartServer()
	{
		var server = new GameServer.Server(new Uri(ServerConstants.ServerURL).Port, FakeServer.GangInfo, FakeServer.WeaponResponse);
		server.Start();
		return server;
	}

	class Caller : MonoBehaviour { }

	/// <summary>
	/// What the splash does before it opens the menu: fetches the weapon catalogue (and a new
	/// device's wallet) from the server, running frames until it answers. True on success.
	/// </summary>
	public static bool FetchWeapons()
	{
		ServerConstants.ResponceStatusCodes? answer = null;
		var caller = new GameObject("Splash").AddComponent<Caller>();
		ServerCallHandler.GetWeapons(caller, (code, msg) => answer = code);
		for (int i = 0; i < 300 && answer == null; i++) Engine.Step(Engine.FrameTime);
		UnityEngine.Object.Destroy(caller.gameObject);
		return answer == ServerConstants.ResponceStatusCodes.Success;
	}

	public static void Register()
	{
		Add("Splash", Splash);
		Add("EnvironmentLoader1", EnvironmentLoader);
		Add("Dragon_simulator_New_Day", Environment);
		Add("LoadingScene", () => new GameObject("Loading").AddComponent<SwitchScreenScript>());
		Add("Menu", MenuScene.Build);
		for (int n = 0; n < 20; n++) { int level = n; Add("Level" + level, () => LevelScene.Build(level)); }
		Add("MainMenu", LegacyScenes.MainMenu);
		LevelEvents.Register();
		ModeScenes.Register();
	}

	static void Add(string name, Action build) => Engine.AddScene(name, () => { build(); SceneFill.All(); });

	/// <summary>The first scene: GameState and the managers the game keeps across scenes.</summary>
	static void Splash()
	{
		new GameObject("GameState").AddComponent<GameState>();
		SceneParts.Sounds();
		new GameObject("InAppHandler").AddComponent<InAppHandler>();
		new GameObject("LocalPushNotificationManager").AddComponent<LocalPushNotificationManager>();
		new GameObject("HealthManager").AddComponent<HealthManager>();
		new GameObject("SquadMembersStats").AddComponent<SquadMembersStats>();
		foreach (Type manager in new[] { typeof(EnergyManagerNew), typeof(LevelInfoManager), typeof(GAManager), typeof(LoadGunData),
			typeof(TapdaqManager), typeof(LeaderBoardManager) })
			new GameObject(manager.Name).AddComponent(manager);
		SceneParts.Persistent<NORRELIATapdaqHandler>(SceneParts.Ads);
	}

	/// <summary>Adds the environment scene, then opens SwitchScreenScript.Target.</summary>
	static void EnvironmentLoader()
	{
		new GameObject("EnvironmentLoader").AddComponent<GamePlayEnvirontmentLoader>();
		new GameObject("Loading").AddComponent<SwitchScreenScript>();
	}

	/// <summary>The additive environment: the persistent EnvironmentManager with its two environments.</summary>
	static void Environment()
	{
		if (UnityEngine.Object.FindObjectOfType<EnvironmentManager>() != null) return;
		new GameObject("EnvironmentManager").AddComponent<EnvironmentManager>();
	}
}
