using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A test that plays a mission in the host's Level scene, reached from the splash through the
/// menu's mission start, with helpers to aim as the player's drag does and to wait for enemies.
/// </summary>
public abstract class LevelTest : MenuTest
{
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

	/// <summary>Plays the mission and shoots each enemy in the head once it is in position, then waits out the kill shot to the result screen.</summary>
	internal static void Win(int mission)
	{
		Play(mission);
		Program.Press("Begin");
		for (int kill = LMC.currentLevelData.enemyCount.Sum(); kill > 0; kill--)
		{
			AimAt(Head(Arrived()));
			Program.Press("Fire");
		}
		Engine.Run(14);
	}

	/// <summary>The text of the label at the path while it is shown, else null.</summary>
	protected new static string Text(string path) => GameObject.Find(path)?.GetComponent<Text>().text;

	protected static EnemyScript[] Enemies() => Object.FindObjectsOfType<EnemyScript>().Where(e => e.IsAlive).ToArray();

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
