using System.Linq;
using UnityEngine;

/// <summary>
/// A test that plays a mission: Play from the boot through the menu's LevelPlayScript, then the
/// player's aim (AimAt, a drag as the host's) at an enemy's Head, and the enemies alive or Arrived.
/// </summary>
public abstract class LevelTest : MenuTest
{
	protected LevelTest()
	{
		Constants.reset();
		LMC.currentLevelData = null;
	}

	/// <summary>The boot, then the mission window's Start (the menu's LevelPlayScript and level manager) for the mission.</summary>
	protected static void Play(int mission)
	{
		Load("Splash", 5);
		LevelInfoManager.Instance.SelectedSniperLevel = mission;
		Constants.IsLevelSelected = true;
		new GameObject("LevelManager").AddComponent<Sniper3DLevelManager>();
		new GameObject("Start").AddComponent<LevelPlayScript>().OnLevelPlay();
		Engine.Run(2);
	}

	protected static EnemyScript[] Enemies() => Object.FindObjectsOfType<EnemyScript>().Where(e => e.IsAlive).ToArray();

	/// <summary>A one-finger drag, as the host's drag command, that turns the view onto the point.</summary>
	protected static void AimAt(Vector3 point)
	{
		FPSController fps = Object.FindObjectOfType<FPSController>();
		Vector3 to = point - fps.FPSCamera.transform.position;
		Vector3 now = fps.FPSmain.transform.localEulerAngles;
		float yaw = Mathf.Atan2(to.x, to.z) * Mathf.Rad2Deg, pitch = -Mathf.Atan2(to.y, new Vector2(to.x, to.z).magnitude) * Mathf.Rad2Deg;
		float perPixel = fps.FPSCamera.fieldOfView / Screen.height;
		Input.Drag(new Vector2(640, 360), new Vector2(Mathf.DeltaAngle(now.y, yaw), -Mathf.DeltaAngle(now.x, pitch)) / perPixel, 10);
		Engine.Run(0.5f);
	}

	protected static Vector3 Head(EnemyScript enemy) => enemy.transform.Find("Head").position;

	/// <summary>The next enemy once it has come out and stopped at its firing position.</summary>
	protected static EnemyScript Arrived()
	{
		for (float waited = 0; waited < 40; waited += 0.5f)
		{
			EnemyScript enemy = Enemies().SingleOrDefault();
			Vector3 before = enemy ? enemy.transform.position : Vector3.zero;
			Engine.Run(0.5f);
			if (enemy && enemy.IsAlive && enemy.transform.position == before) return enemy;
		}
		throw new Xunit.Sdk.XunitException("no enemy came into position");
	}
}
