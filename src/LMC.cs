/// <summary>
/// The running level's state: its data, the enemy units still to kill, those in the scene, those
/// that escaped, and whether gameplay is over.
/// </summary>
public static class LMC
{
	public static LevelData currentLevelData;
	public static int g_enemyUnitsRemaining;
	public static int totalEnemyUnitsInScene;
	public static int g_enemiesEscaped;
	public static bool gameplayOver;
	/// <summary>When set, the spawner plays its own inspector level data instead of the selected level's.</summary>
	public static bool isTestMode;
}
