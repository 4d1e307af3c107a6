using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

/// <summary>
/// A test that plays the game as the host does: the host's scene table, and the game-server
/// stand-in on a free loopback port that GAME_SERVER_URL points the game at.
/// </summary>
public abstract class SceneTest : GameTest
{
	protected readonly GameServer.Server Server;

	protected SceneTest(bool serverUp = true)
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", $"http://127.0.0.1:{port}/");
		Server = new GameServer.Server(port, FakeServer.GangInfo, FakeServer.WeaponResponse);
		if (serverUp) Server.Start();
		Scenes.Register();
	}

	/// <summary>Loads the scene as the game does and runs the frames that bring it up.</summary>
	protected static void Load(string scene, float seconds = 0.1f)
	{
		Engine.LoadScene(scene);
		Engine.Run(seconds);
	}

	/// <summary>A one-finger drag, as the host's drag command, that turns the view onto the point.</summary>
	protected static void AimAt(Vector3 point)
	{
		FPSController fps = UnityEngine.Object.FindObjectOfType<FPSController>();
		Vector3 to = point - fps.FPSCamera.transform.position;
		Vector3 now = fps.FPSmain.transform.localEulerAngles;
		float yaw = Mathf.Atan2(to.x, to.z) * Mathf.Rad2Deg, pitch = -Mathf.Atan2(to.y, new Vector2(to.x, to.z).magnitude) * Mathf.Rad2Deg;
		float perPixel = fps.FPSCamera.fieldOfView / Screen.height;
		Input.Drag(new Vector2(640, 360), new Vector2(Mathf.DeltaAngle(now.y, yaw), -Mathf.DeltaAngle(now.x, pitch)) / perPixel, 10);
		Engine.Run(0.5f);
	}

	protected static Vector3 Head(Component enemy) => enemy.transform.Find("Head").position;

	public override void Dispose()
	{
		Server.Stop();
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
		base.Dispose();
	}
}
