/*
 * Spawns enemies for the current level and ends the level on kills or escapes. Awake picks the
 * level data, builds the SADLevelManager plan, seeds the shared remaining-units count and the
 * spawn interval, and collects spawn points for the mission type. startSpawning must follow it to
 * run the matching coroutine. Each coroutine asks for a type id, spawnEnemy routes it to the SAD
 * or PAB spawner, and those take start points, plus exit transforms in PAB, round-robin per unit
 * class. Kill, dummy-hit and escape events update shared LMC state and the HUD, and they either
 * raise OnLevelCompleted or kill the player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class EnemySpawnManager : MonoBehaviour
{
    /// <summary>
    /// Indexed by the level's SADLevelPosition; each entry supplies the soldier, tank and copter
    /// spawn point parents read in SADSavePoint.
    /// </summary>
    public LevelPositionData[] SADlevelPositionData;
    /// <summary>
    /// Indexed by the level's PABLevelPosition; each parent here must hold Start and Exit children
    /// read in PABSavePoint.
    /// </summary>
    public LevelPositionData[] PABlevelPositionData;
    /// <summary>
    /// Seconds between the last kill and OnLevelCompleted, also waited by the coroutines after
    /// their loops end.
    /// </summary>
    public float levelCompleteOrBossShowDelay = 0;

    public EnemySoldierScript simpleSoldierPrefab;
    public EnemyCommandoScript commandoPrefab;
    public EnemyHUMVScript humVPrefab;
    public EnemyTankScript tankPrefab;
    public EnemyCopterScript helicopterPrefab;
    public GameObject LevelCompleteFailPrefab;

    /// <summary>
    /// Wait before spawnRoutine's first spawn; the SAD and PAB routines use the level's startDelay
    /// instead.
    /// </summary>
    private float mStartSpawnDelay = 3;

    /// <summary>
    /// Raised by showLevelComplete after the final kill, or by a spawn coroutine whose loop ends
    /// while gameplay is not yet over.
    /// </summary>
    public static event Action OnLevelCompleted;

    private LevelManager levelManagerScript;
    /// <summary>
    /// Start and exit point lists built by saveSpawnPoints; soldiers and commandos share the
    /// soldier lists, and HUMVs and tanks share the tank lists.
    /// </summary>
    private List<GameObject> soldierStartSpawnPointList;
    private List<GameObject> tankStartSpawnPointList;
    private List<GameObject> copterStartSpawnPointList;
    private List<GameObject> soldierExitSpawnPointList;
    private List<GameObject> tankExitSpawnPointList;
    private List<GameObject> copterExitSpawnPointList;

    public LevelData lvlData;
    public HudScript hud;

    private SADLevelManager sadLvlManager;
    /// <summary>
    /// Seconds between spawn attempts; Awake replaces this default with the level time spread over
    /// all enemies.
    /// </summary>
    private float spawnTimer =1;
    /// <summary>
    /// Round-robin cursors into the three start lists.
    /// </summary>
    private int spc;
    private int tpc;
    private int cpc;

    /// <summary>
    /// Round-robin cursors into the exit lists; each advances once per PAB spawn together with its
    /// start cursor, so a unit leaving start point sN is sent to exit eN.
    /// </summary>
    private int espc;
    private int etpc;
    private int ecpc;

    public PlayerScript player;

    /// <summary>
    /// The events are static, so the matching removals in OnDisable are what stop a disabled or
    /// destroyed manager from still being called.
    /// </summary>
    void OnEnable()
    {
        EnemyScript.OnEnemyExit+=enemyExitPAB;
        EnemyScript.OnEnemyKilled +=enemyKilled;
        FiringRangeDummy.OnDummyHit +=onDummyHit;
    }

    void OnDisable()
    {
        EnemyScript.OnEnemyExit-=enemyExitPAB;
        EnemyScript.OnEnemyKilled -=enemyKilled;
        FiringRangeDummy.OnDummyHit -=onDummyHit;
    }

    /// <summary>
    /// Counts an escaped enemy and kills the player once the level's escape limit is reached.
    /// </summary>
    private void enemyExitPAB()
    {
        // Escapes after the level has ended are ignored entirely.
        if(!LMC.gameplayOver)
        {
            LMC.g_enemiesEscaped++;
            // Once the player is dead the escape is still counted, but the threshold check and HUD
            // update are skipped.
            if(player.isPlayerDead())
                return;
            // With a PABEscapeCount of 5, the fifth counted escape lands here; the huge damage
            // kills the player and gameplayOver stops later escapes and spawns.
            if(LMC.g_enemiesEscaped >= LMC.currentLevelData.PABEscapeCount)
            {
                player.setDamage(999999);
                LMC.gameplayOver=true;
            }
            hud.updateHUD();
        }
    }

    /// <summary>
    /// Does not lower the remaining-units count itself; it only reads the shared value to decide
    /// whether the level is won.
    /// </summary>
    private void enemyKilled()
    {
        if (!LMC.gameplayOver)
        {
                if (LMC.g_enemyUnitsRemaining <= 0)
                {
                    // Invoked by name after the delay, while gameplayOver is set at once so
                    // further kills here cannot schedule it again.
                    Invoke("showLevelComplete", levelCompleteOrBossShowDelay);
                    LMC.gameplayOver = true;
                    GameManager.Instance.setMissionEndTime();
                }
        }
        // Runs even after gameplay is over, so the HUD reflects every kill.
        hud.updateHUD();
    }

    private void onDummyHit()
    {
        // A firing range dummy hit is handled exactly as an enemy kill.
        enemyKilled();
    }

    void Awake()
    {

        // In test mode the inspector's lvlData replaces whatever level data LMC already holds;
        // every later step in Awake reads LMC.currentLevelData.
        if (LMC.isTestMode)
        {
            LMC.currentLevelData = lvlData;
        }

        sadLvlManager = new SADLevelManager(LMC.currentLevelData);
        // The squad plan that spawnRoutine and a squad id (-1) draw from.
        levelManagerScript = gameObject.AddComponent<LevelManager>();

        LMC.g_enemyUnitsRemaining = sadLvlManager.getTotalEnemies(); ;

        // For example, a level time of 120 with 40 enemies gives a spawn every 3 seconds in the
        // SAD and PAB routines.
        spawnTimer = LMC.currentLevelData.levelTime / sadLvlManager.getTotalEnemies();

        createPools();

        // Only StandAndDeliver and PointAtoB collect spawn points; the getters need at least one
        // point in each list they read.
        switch (LMC.currentLevelData.missionType)
        {
            case LevelData.MissionType.StandAndDeliver:

                saveSpawnPoints(LMC.currentLevelData.SADLevelPosition);
                break;
            case LevelData.MissionType.PointAtoB:

                saveSpawnPoints(LMC.currentLevelData.PABLevelPosition);
                break;
        }
    }

    void createPools()
    {

    }

    /// <summary>
    /// Must run after Awake, since the routines use spawnTimer, the plan and the saved spawn
    /// points.
    /// </summary>
    public void startSpawning()
    {
        switch (LMC.currentLevelData.missionType)
        {
            case LevelData.MissionType.StandAndDeliver:

                StartCoroutine("SADSpawnRoutine");
                break;
            case LevelData.MissionType.PointAtoB:

                StartCoroutine("PointAtoBpawnRoutine");
                break;
        }
    }

    /// <summary>
    /// Spawns from LevelManager's ids rather than the SAD plan, with a random gap instead of
    /// spawnTimer.
    /// </summary>
    IEnumerator spawnRoutine()
    {
        yield return new WaitForSeconds(mStartSpawnDelay);

        while (LMC.g_enemyUnitsRemaining > 0)
        {

            // While paused nothing spawns, but the wait still runs, so the loop just polls.
            if (!Methods.isPaused())
            {
                spawnEnemy(levelManagerScript.generateEnemySpawnId());
                // 300 to 550 divided by 100 gives a gap of roughly 3 to 5.5 seconds.
                spawnTimer = Methods.getRandomNumber(300, 550) / 100f;
            }
            yield return new WaitForSeconds(spawnTimer);
        }
        yield return new WaitForSeconds(levelCompleteOrBossShowDelay);
        if (OnLevelCompleted != null && !LMC.gameplayOver)
            OnLevelCompleted();
    }

    void showLevelComplete()
    {
        if (OnLevelCompleted != null)
            OnLevelCompleted();
    }

    /// <summary>
    /// Loops until the remaining-units count reaches zero; an id equal to SADLevelManager.NOTHING
    /// spawns nothing but still costs one interval.
    /// </summary>
    IEnumerator SADSpawnRoutine()
    {
        yield return new WaitForSeconds(LMC.currentLevelData.startDelay);

        while (LMC.g_enemyUnitsRemaining > 0)
        {

            if (!Methods.isPaused())
            {
                spawnEnemy(sadLvlManager.generateSADEnemyId());
            }
            yield return new WaitForSeconds(spawnTimer);
        }

        yield return new WaitForSeconds(levelCompleteOrBossShowDelay);
        // The last kill raises completion through enemyKilled, which flags gameplay over, so a
        // loop that ends after it raises nothing more.
        if (OnLevelCompleted != null && !LMC.gameplayOver)
            OnLevelCompleted();
    }

    /// <summary>
    /// Keeps looping for as long as the coroutine lives; once gameplayOver is set it keeps waiting
    /// without spawning.
    /// </summary>
    IEnumerator PointAtoBpawnRoutine()
    {
        yield return new WaitForSeconds(LMC.currentLevelData.startDelay);

        while (true)
        {

            if (!Methods.isPaused() && !LMC.gameplayOver)
            {
                // Caps units in the scene at 12, with the count raised here for each spawn.
                if (LMC.totalEnemyUnitsInScene < 12)
                {
                    spawnEnemy(sadLvlManager.generatePABEnemyId());
                    LMC.totalEnemyUnitsInScene++;
                }
            }
            yield return new WaitForSeconds(spawnTimer);
        }

    }

    /// <summary>
    /// Routes a type id to the spawner for the current mission type.
    /// </summary>
    void spawnEnemy(int pEnemyType)
    {
        switch (LMC.currentLevelData.missionType)
        {
            case LevelData.MissionType.StandAndDeliver:
                spawnEnemySAD(pEnemyType);
                break;
            case LevelData.MissionType.PointAtoB:
                spawnEnemyPAB(pEnemyType);
                break;
        }

    }


    /// <summary>
    /// Ids: 0 soldier, 1 commando, 2 HUMV, 3 copter, 4 tank, each fed the config that getEnemyData
    /// returns for the same id; -1 spawns a squad.
    /// </summary>
    void spawnEnemySAD(int pEnemyType)
    {
        if (pEnemyType == SADLevelManager.NOTHING)
        {
            return;
        }
        switch (pEnemyType)
        {
            case 0:

                EnemySoldierScript soldier = simpleSoldierPrefab.Spawn(getSoldierStartFixedSpawnPoint());
                soldier.playStepSound(); soldier.onSoldierSpawnSAD(sadLvlManager.getEnemyData(0));
                break;
            case 1:

                EnemyCommandoScript commando = commandoPrefab.Spawn(getSoldierStartFixedSpawnPoint());

                commando.onRocketSpawnSAD(sadLvlManager.getEnemyData(1));
                break;
            case 2:

                EnemyHUMVScript h = humVPrefab.Spawn(getTankStartFixedSpawnPoint());
                h.onHUMVSpawnSAD(sadLvlManager.getEnemyData(2));
                break;
            case 4:

                EnemyTankScript t = tankPrefab.Spawn(getTankStartFixedSpawnPoint());
                t.onTankSpawnSAD(sadLvlManager.getEnemyData(4));
                break;
            case 3:

                EnemyCopterScript c = helicopterPrefab.Spawn(getCopterStartFixedSpawnPoint());
                c.onCopterSpawnSAD(sadLvlManager.getEnemyData(3));
                break;
            case -1:

                // Each squad member goes back through spawnEnemy, and the loop stops early once
                // Constants.totalSpawn exceeds the level's total from LevelManager.
                int[] squad = levelManagerScript.getEnemySquad();

                for (int i = 0; i < squad.Length; i++)
                {
                    if (Constants.totalSpawn > levelManagerScript.getCurrentLevelTotalEnemies())
                        return ;
                    spawnEnemy(squad[i]);
                }
                break;
            default: break;
        }
    }

    /// <summary>
    /// Same ids as the SAD spawner, but each unit also gets an exit transform paired with its start
    /// point; -1 spawns nothing here.
    /// </summary>
    void spawnEnemyPAB(int pEnemyType)
    {
        if (pEnemyType == SADLevelManager.NOTHING)
        {
            return;
        }
        switch (pEnemyType)
        {
            case 0:

                EnemySoldierScript soldier = simpleSoldierPrefab.Spawn(getSoldierStartFixedSpawnPoint());
                soldier.playStepSound(); soldier.onSoldierSpawnPAB(sadLvlManager.getEnemyData(0), getSoldierExitFixedSpawnPoint());
                break;
            case 1:

                EnemyCommandoScript commando = commandoPrefab.Spawn(getSoldierStartFixedSpawnPoint());
                commando.onRocketSpawnPAB(sadLvlManager.getEnemyData(1), getSoldierExitFixedSpawnPoint());
                break;
            case 2:

                EnemyHUMVScript h = humVPrefab.Spawn(getTankStartFixedSpawnPoint());
                h.onHUMVSpawnPAB(sadLvlManager.getEnemyData(2), getTankExitFixedSpawnPoint());
                break;
            case 4:

                EnemyTankScript t = tankPrefab.Spawn(getTankStartFixedSpawnPoint());
                t.onTankSpawnPAB(sadLvlManager.getEnemyData(4), getTankExitFixedSpawnPoint());
                break;
            case 3:

                EnemyCopterScript c = helicopterPrefab.Spawn(getCopterStartFixedSpawnPoint());
                c.onCopterSpawnPAB(sadLvlManager.getEnemyData(3), getCopterExitFixedSpawnPoint());
                break;
            case -1:

                break;
            default: break;
        }
    }

    /// <summary>
    /// Cycles through the list: with three points it returns points 0, 1, 2, 0 and so on. The wrap
    /// test runs before indexing, so an empty list throws.
    /// </summary>
    private Vector3 getSoldierStartFixedSpawnPoint()
    {
        if (spc == soldierStartSpawnPointList.Count)
        {
            spc = 0;
        }
        return soldierStartSpawnPointList[spc++].transform.position;
    }

    private Vector3 getTankStartFixedSpawnPoint()
    {
        if (tpc == tankStartSpawnPointList.Count)
        {
            tpc = 0;
        }
        return tankStartSpawnPointList[tpc++].transform.position;
    }

    private Vector3 getCopterStartFixedSpawnPoint()
    {
        if (cpc == copterStartSpawnPointList.Count)
        {
            cpc = 0;
        }
        return copterStartSpawnPointList[cpc++].transform.position;
    }

    /// <summary>
    /// Returns the Transform itself rather than a position, so the unit is handed its exit object.
    /// </summary>
    private Transform getSoldierExitFixedSpawnPoint()
    {
        if (espc == soldierExitSpawnPointList.Count)
        {
            espc = 0;
        }
        return soldierExitSpawnPointList[espc++].transform;
    }

    private Transform getTankExitFixedSpawnPoint()
    {
        if (etpc == tankExitSpawnPointList.Count)
        {
            etpc = 0;
        }
        return tankExitSpawnPointList[etpc++].transform;
    }

    private Transform getCopterExitFixedSpawnPoint()
    {
        if (ecpc == copterExitSpawnPointList.Count)
        {
            ecpc = 0;
        }
        return copterExitSpawnPointList[ecpc++].transform;
    }

    /// <summary>
    /// lvlPos indexes the SAD or PAB data array that matches the mission type.
    /// </summary>
    private void saveSpawnPoints(int lvlPos)
    {
        switch (LMC.currentLevelData.missionType)
        {
            case LevelData.MissionType.StandAndDeliver:
                SADSavePoint(lvlPos);
                break;
            case LevelData.MissionType.PointAtoB:
                PABSavePoint(lvlPos);
                break;
        }

    }

    private void SADSavePoint(int lvlPos)
    {
        soldierStartSpawnPointList = new List<GameObject>();
        // Takes each direct child of the parent, in hierarchy order, as one spawn point.
        foreach (Transform child in SADlevelPositionData[lvlPos].SoldierSpawnPointParent.transform)
        {
            soldierStartSpawnPointList.Add(child.gameObject);
        }

        tankStartSpawnPointList = new List<GameObject>();
        foreach (Transform child in SADlevelPositionData[lvlPos].TankSpawnPointParent.transform)
        {
            tankStartSpawnPointList.Add(child.gameObject);
        }

        copterStartSpawnPointList = new List<GameObject>();
        foreach (Transform child in SADlevelPositionData[lvlPos].CopterSpawnPointParent.transform)
        {
            copterStartSpawnPointList.Add(child.gameObject);
        }
    }

    private void PABSavePoint(int lvlPos)
    {
        GameObject start=null;
        GameObject exit=null;

        // saving spawn points for soldier
        soldierStartSpawnPointList = new List<GameObject>();
        soldierExitSpawnPointList = new List<GameObject>();

        // Each PAB parent must hold children named Start and Exit; if one is missing, Find returns
        // null and the gameObject access throws.
        start = PABlevelPositionData[lvlPos].SoldierSpawnPointParent.transform.Find("Start").gameObject;
        exit = PABlevelPositionData[lvlPos].SoldierSpawnPointParent.transform.Find("Exit").gameObject;

        saveStartAndExitPoints(start, exit, soldierStartSpawnPointList, soldierExitSpawnPointList);

        // saving spawn points for tank
        tankStartSpawnPointList = new List<GameObject>();
        tankExitSpawnPointList = new List<GameObject>();

        start = PABlevelPositionData[lvlPos].TankSpawnPointParent.transform.Find("Start").gameObject;
        exit = PABlevelPositionData[lvlPos].TankSpawnPointParent.transform.Find("Exit").gameObject;

        saveStartAndExitPoints(start, exit, tankStartSpawnPointList, tankExitSpawnPointList);

        // saving spawn points for copter
        copterStartSpawnPointList = new List<GameObject>();
        copterExitSpawnPointList = new List<GameObject>();

        start = PABlevelPositionData[lvlPos].CopterSpawnPointParent.transform.Find("Start").gameObject;
        exit = PABlevelPositionData[lvlPos].CopterSpawnPointParent.transform.Find("Exit").gameObject;

        saveStartAndExitPoints(start, exit, copterStartSpawnPointList, copterExitSpawnPointList);

    }

    private void saveStartAndExitPoints(GameObject start, GameObject exit, List<GameObject> startList, List<GameObject> endList)
    {
        // The count comes from Start alone: with three children it looks up s0..s2 and e0..e2, so
        // both lists share indexes and Exit needs a matching eN for every sN.
        for (int i = 0; i < start.transform.childCount; i++)
        {
            startList.Add(start.transform.Find("s" + i).gameObject);
            endList.Add(exit.transform.Find("e" + i).gameObject);
        }
    }

    /// <summary>
    /// Returns the plan built in Awake, or null before Awake has run.
    /// </summary>
    public SADLevelManager getLevelManager()
    {
        return sadLvlManager;
    }
}
