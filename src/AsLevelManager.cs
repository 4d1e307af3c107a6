/*
 * Derives a level's enemy roster, per-type enemy health, boss status and boss health, and
 * end-of-stage rewards from a level number. Both constructors call calculateStrategy,
 * shuffleEnemyList and calculateHealth in that order. The counts must exist before the spawn array
 * is sized and filled, and the boss flag must be set before boss health. Spawning then draws type
 * ids from the shuffled array through generateEnemyId, whose cursor spawnIdCounter is also read by
 * isLastEnemy.
 */
using UnityEngine;

public class AsLevelManager
{
	const int MINIMUM_ENEMIES = 15;
	const int MAXIMUM_ENEMIES = 150;
	const int ENEMY_TYPE_COUNT = 4;

	public const int BOSS_SHOW_LEVEL = 5;
	const float BOSS_BASE_HEALTH = 1500f;
	const float BOSS_HEALTH_STEP = 450f;

	/// <summary>
	/// Tables indexed by enemy type id; the loops read only the first ENEMY_TYPE_COUNT (4) entries.
	/// </summary>
	float[] baseHealthArray = { 24.0f, 28.0f, 32.0f, 34.0f, 30.0f, 32.0f, 34.0f };
	float[] healthOffsetArray = { 0.0f, 0.1f, 0.2f, 0.3f, 0.4f, 0.5f, 0.6f };

	int[] unitUnlockLevelArray = { 1, 3, 5, 7, 9, 12, 15 };
	int[] unitStartingCountArray = { 3, 1, 1, 1, 1, 1, 1 };
	int[] unitIncrementCountArray = { 3, 4, 6, 7, 8, 8, 10 };

	bool isBossLvl = false;
	float currentBossHealth = 0;

	int currentLevel;
    int totalEnemies;
    int[] enemySpawnId;
    int spawnIdCounter = 0;
    int[] individualEnemyCount = new int[ENEMY_TYPE_COUNT];

    float[] currentHealthArray;

    public AsLevelManager(int pLevel)
    {
        currentLevel = pLevel;
        calculateStrategy();
        shuffleEnemyList();
        calculateHealth();
    }
    public AsLevelManager()
    {
        currentLevel = PreferenceManager.getLevelNumber();
        calculateStrategy();
        shuffleEnemyList();
        calculateHealth();
        
        Debug.Log("Counter : "+spawnIdCounter);
        Debug.Log("spawnid array length : " + enemySpawnId.Length);

		Constants.totalEnemies = totalEnemies;
    }

    public void shuffleEnemyList()
    {
        // Writes each type id as many times as its count, so counter ends exactly at totalEnemies
        // before the shuffle.
        enemySpawnId = new int[totalEnemies];
        int counter = 0;
        for (int i = 0; i < ENEMY_TYPE_COUNT; ++i)
        {
            for(int j=0;j<individualEnemyCount[i];++j)
            {
                enemySpawnId[counter] = i;
                counter++;
            }
        }
        Methods.Shuffle(enemySpawnId);
    }

    public int generateEnemyId()
    {
        // Once every id has been handed out this returns -1, and it keeps doing so on later calls.
        if (spawnIdCounter == enemySpawnId.Length)
        {
            return -1;
        }
        return enemySpawnId[spawnIdCounter++];
    }

    public bool isLastEnemy()
    {
        return spawnIdCounter == enemySpawnId.Length;
    }

    public int getTotalEnemies()
    {
        return totalEnemies;
    }

    public float getEnemyHealth(int id)
    {
        // Level 1 gets a fixed 24 for any id; on other levels id must be 0 to 3.
        if (currentLevel == 1)
            return 24.0f;
        return currentHealthArray[id];
    }

    public int getEnemyCount(int id)
    {
        int ret = individualEnemyCount[id];
        return ret == 0 ? -1 : ret;
    }

    private void calculateStrategy()
    {
        for (int i = 0; i < ENEMY_TYPE_COUNT; ++i)
        {
            if (isEnemyUnlocked(i))
            {
                // Integer division: at level 10 the counts are 3+10/3=6, 1+10/4=3, 1+10/6=2 and
                // 1+10/7=2, for a total of 13.
                individualEnemyCount[i] = unitStartingCountArray[i] + (currentLevel / unitIncrementCountArray[i]);
                totalEnemies += individualEnemyCount[i];
            }
        }

        if (currentLevel % BOSS_SHOW_LEVEL == 0)
        {
            isBossLvl = true;
        }
    }

    private void calculateHealth()
    {
        currentHealthArray = new float[ENEMY_TYPE_COUNT];
        for (int i = 0; i < currentHealthArray.Length; ++i)
        {             
            // The int difference is divided by a float, so the result is fractional: at level 10,
            // type 0 gives (24 + 9/24 + 0) * 2 = 48.75.
            currentHealthArray[i] = (baseHealthArray[i] + (currentLevel - unitUnlockLevelArray[i])/baseHealthArray[i] + healthOffsetArray[i]) * 2;
        }

        if (isBossLvl)
        {
            // Level 10 has 10/5 = 2 steps, so boss health is 1500 + 2*450 = 2400.
            currentBossHealth = BOSS_BASE_HEALTH + (currentLevel/BOSS_SHOW_LEVEL * BOSS_HEALTH_STEP);
		}
    }

    private bool isEnemyUnlocked(int enemyId)
    {
        return currentLevel >= unitUnlockLevelArray[enemyId];
    }

	public bool IsBossLevel()
	{
		return isBossLvl;
	}

	public int calculateStagebonus(float healthPercent)
	{
		int starCount = 2;
		// Stars range from 2 to 8: a base of 2, plus 2 at 70% health or more, plus 4 on boss
		// levels.
		if(healthPercent >= 70)
		{
			starCount += 2;
		}
		if(IsBossLevel())
		{
			starCount += 4;
		}
		return starCount;
	}

	public int calculateStageCompletionCash()
	{
		float multi = Methods.getRandomNumber (500, 700) / 1000f;
		// Truncates multi*10 before doubling, so a draw of 600 gives 6 and 12 cash. A boss level
		// also adds its truncated boss health.
		int cash = (int)(multi * 10 ) * 2;
		if (IsBossLevel ()) 
		{
			cash += ((int)getBossHealth());		
		}
		return cash;
	}

	public float getBossHealth()
	{
		return currentBossHealth;
	}

	public int getCurrentLevel()
	{
		return currentLevel;
	}
}
