using UnityEngine;

/// <summary>
/// The mission's enemy bookkeeping: the player they fight, and the enemy total of the level's data,
/// which the remaining count starts from. The level's counts start afresh when the scene loads.
/// </summary>
public class Sniper3DEnemyHandler : MonoBehaviour
{
	public PlayerScript player;
	public int totalEnemies;

	void Awake()
	{
		LMC.gameplayOver = false;
		LMC.g_enemiesEscaped = 0;
		LMC.totalEnemyUnitsInScene = 0;
		if (LMC.currentLevelData != null)
		{
			totalEnemies = Methods.calculateSum(LMC.currentLevelData.enemyCount);
			LMC.g_enemyUnitsRemaining = totalEnemies;
		}
	}
}
