using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh data folder and a reset stand-in (no objects, time 0), with the
/// log kept quiet; a test fails if the game logged an exception.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "sniper-tests", Guid.NewGuid().ToString("N"));

	/// <summary>The boss selection a new process starts with, read before any test has selected one.</summary>
	static readonly int NoBoss = Constants.Boss_Selected_Level;

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
		Engine.Echo = false;
		Engine.Reset();
		// The game's own static state starts afresh too, as in a new process.
		Constants.reset();
		Constants.Selected_Level = 1;
		Constants.Boss_Selected_Level = NoBoss;
		Constants.MissionTitle = null;
		Constants.CashReward = 0;
		LMC.currentLevelData = null;
		Constants.discountedWeaponInfo = null;
		Constants.CachedServerData_GangBO = new Sniper3DConstants.GangBO();
	}

	/// <summary>Asserts that no message, coroutine or callback threw.</summary>
	protected static void NoExceptions() =>
		Assert.True(Engine.ExceptionCount == 0, string.Join("\n", Engine.Logs.FindAll(l => l.StartsWith("Exception"))));

	public virtual void Dispose()
	{
		Engine.Reset();
		if (Directory.Exists(DataDir)) Directory.Delete(DataDir, true);
	}
}
