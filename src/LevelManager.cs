using UnityEngine;

/// <summary>
/// The spawn plan of the current level in squads: ids one at a time as SADLevelManager draws them,
/// or squadSize of them at once (NOTHING entries are skipped by the spawner).
/// </summary>
public class LevelManager : MonoBehaviour
{
	public int squadSize = 3;

	SADLevelManager plan;

	void Awake()
	{
		plan = new SADLevelManager(LMC.currentLevelData);
	}

	public int generateEnemySpawnId()
	{
		return plan.generateSADEnemyId();
	}

	public int[] getEnemySquad()
	{
		int[] squad = new int[squadSize];
		for (int i = 0; i < squadSize; i++)
			squad[i] = generateEnemySpawnId();
		return squad;
	}

	public int getCurrentLevelTotalEnemies()
	{
		return plan.getTotalEnemies();
	}
}
