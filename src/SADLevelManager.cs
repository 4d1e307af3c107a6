using UnityEngine;

/// <summary>
/// The spawn plan of one level, from its LevelData: enemyCount holds the units of each spawn id
/// (0 soldier, 1 commando, 2 humvee, 3 copter, 4 tank). Stand and Deliver sends each unit once, in
/// random order; Point A to B keeps sending units in the level's proportions. 404 means nothing to
/// spawn this tick.
/// </summary>
public class SADLevelManager
{
	public const int NOTHING = 404;

	/// <summary>Tuning by spawn id: health, fireDamage, fireRate, moveSpeed, stopDistance, recycleDelay.</summary>
	static readonly float[][] tuning = {
		new float[] { 60, 2, 2, 3, 60, 5 },
		new float[] { 90, 5, 3, 3, 70, 5 },
		new float[] { 250, 4, 1.5f, 8, 80, 5 },
		new float[] { 300, 6, 1, 20, 60, 4 },
		new float[] { 500, 10, 4, 4, 100, 5 },
	};
	static readonly EnemyDO.Type[] types = { EnemyDO.Type.SoldierMg, EnemyDO.Type.SoldierRocket, EnemyDO.Type.Car, EnemyDO.Type.Helicopter, EnemyDO.Type.Tank };

	LevelData levelData;
	int[] spawned;

	public SADLevelManager(LevelData levelData)
	{
		this.levelData = levelData;
		spawned = new int[levelData.enemyCount.Length];
	}

	public int getTotalEnemies()
	{
		return Methods.calculateSum(levelData.enemyCount);
	}

	/// <summary>One of the units not yet sent, each equally likely; NOTHING once all are out.</summary>
	public int generateSADEnemyId()
	{
		int pick = Random.Range(0, getTotalEnemies() - Methods.calculateSum(spawned));
		for (int id = 0; id < spawned.Length; id++)
		{
			pick -= levelData.enemyCount[id] - spawned[id];
			if (pick < 0)
			{
				spawned[id]++;
				return id;
			}
		}
		return NOTHING;
	}

	/// <summary>A unit type drawn in the level's proportions; NOTHING only for a level without units.</summary>
	public int generatePABEnemyId()
	{
		int pick = Random.Range(0, getTotalEnemies());
		for (int id = 0; id < levelData.enemyCount.Length; id++)
		{
			pick -= levelData.enemyCount[id];
			if (pick < 0)
				return id;
		}
		return NOTHING;
	}

	/// <summary>A fresh EnemyDO tuned for the spawn id.</summary>
	public EnemyDO getEnemyData(int id)
	{
		float[] t = tuning[id];
		EnemyDO data = new EnemyDO();
		data.type = types[id];
		data.health = t[0];
		data.fireDamage = t[1];
		data.fireRate = t[2];
		data.moveSpeed = t[3];
		data.stopDistance = t[4];
		data.recycleDelay = t[5];
		return data;
	}
}
