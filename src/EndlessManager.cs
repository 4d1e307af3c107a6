/*
 * Runs an endless wave mode: it spawns the player, waits for Constants.BeginPressed, and then
 * spawns waves of enemies at the current engagement spot. Each wave's size grows with the running
 * wave count, and a timer coroutine brings the next wave after a random 10 to 30 seconds. When a
 * spot has no waves left and Constants.TotalEnemiesAlive has reached zero, the player walks by
 * NavMeshAgent to the next spot, wrapping to the first. Waves resume two seconds after arrival.
 * Wave and enemy counters are shared with other code through Constants.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
public class EndlessManager : MonoBehaviour
{
	[Header("Test")][Space(1)]
	public GameObject WavesPromptBG;
	public AnimateTweenUsingPositionArray	Waves;
	/// <summary>
	/// Counts waves spawned across all spots in this session; it drives the wave size and is never
	/// reset.
	/// </summary>
	private int	globalNumberOfWaves;

	[Header("Refrences")][Space(1)]
	public GameObject PlayerPrefab;
	public GameObject PlayerSpawnPoint;

	public int	  EngagementWaveNum;

	public int EngagementCount;
	GameObject		  PlayerObject;

	[System.Serializable]
	public struct EnemyProperties
	{
		public GameObject spawnPoint;
		public GameObject enemyPrefab;
	};

	[System.Serializable]
	public struct WavesData
	{
		public int		  waveNum;
		public int		  enemyCount;
		public GameObject[] PossibleEnemyPrefabs;
		public GameObject[] possibleEnemyPositions;
	}

	[System.Serializable]
	public struct EngagementSpot
	{
		public GameObject    PlayerPosition;
		public WavesData[] Waves;
	}

	public EngagementSpot[] EngagementPoints;
	NavMeshAgent		  playerAgent;

	public IndicatorPanel indicatorScript;

	bool	firstWaveDone;
	float	TimerCounter;
	float	TimerTime = 20.0f;

	/// <summary>
	/// Shows the wave prompt by moving it to position 1 and growing it to 1.5 times its size. One
	/// second later AnimateWaves returns it to position 0 and normal size.
	/// </summary>
	IEnumerator scaleAndRepositionWaves(){

		Waves.MoveToPostion(1, false, 0);
		
		yield return new WaitForSeconds(0.1f);
		iTween.ScaleTo(Waves.gameObject, new Vector3(1.5f, 1.5f, 1.5f), 0.7f);
		Invoke("AnimateWaves", 1.0f);

	}

	public void AnimateWaves()
	{
		Waves.MoveToPostion(0, false, 0);
		iTween.ScaleTo(Waves.gameObject, new Vector3(1f,1f,1f), 1.0f);
		Invoke("DisableBG", 0.1f);

	}

	void DisableBG()
	{
		WavesPromptBG.SetActive(false);
	}

	// Use this for initialization
	IEnumerator Start()
	{
		InstantiatePlayer();
		// Polls every 0.1 s, so waves begin only after the begin button has been pressed.
		while(!Constants.BeginPressed)
		{
			yield return new WaitForSeconds(0.1f);
		}
		instantiateWave();
	}

	// Update is called once per frame
	void Update()
	{


	}

	/// <summary>
	/// Hooks the new player into the enemy handler and GameManager, and caches its NavMeshAgent for
	/// MoveToNextPoint.
	/// </summary>
	void InstantiatePlayer()
	{
		PlayerObject = Instantiate(PlayerPrefab, PlayerSpawnPoint.transform.position, PlayerSpawnPoint.transform.rotation);
		FindObjectOfType<Sniper3DEnemyHandler>().player = PlayerObject.GetComponent<PlayerScript>();
		GameManager.Instance.InputController = PlayerObject.GetComponent<FPSInputController>();

		GameManager.Instance.fpsController = PlayerObject.GetComponent<FPSController>();
		playerAgent = PlayerObject.GetComponent<NavMeshAgent>();
		PlayerObject.SetActive(true);
	}
	IEnumerator enableEnemy(GameObject enemy)
	{
		// Staggers enemy appearance by a random 0.5 to 6 s, and registers each enemy with the
		// indicator panel just before it shows.
		yield return new WaitForSeconds(Random.Range(0.5f, 6f));
		indicatorScript.AddEnemyInList(enemy.GetComponent<EnemyObject>());

		enemy.SetActive(true);
	}
	public void instantiateWave()
	{
		Constants.waveNum++;
		Constants.globalWaveNum++;

		// Past the last wave of this spot no wave spawns, so the decrement undoes this call's global
		// increment; the player moves on only once every enemy is dead.
		if (Constants.waveNum >= EngagementPoints[EngagementCount].Waves.Length)
		{
			Constants.globalWaveNum--;
			if (Constants.TotalEnemiesAlive <= 0)
			{
				Constants.waveNum = 0;
				MoveToNextPoint();
			}

		}
		else
		{
			globalNumberOfWaves++;

			StopCoroutine("instantiateNextWaveAfterTime");

			// Mathf.Log is the natural log and globalNumberOfWaves/2 is integer division. For wave
			// 1, ln(100) is about 4.6 plus 0, giving 4 enemies. For wave 3, ln(300) is about 5.7
			// plus 1, giving 6 enemies.
			Constants.waveEnemiesRemaining = Mathf.FloorToInt(Mathf.Log(globalNumberOfWaves * 100) + globalNumberOfWaves/2);
			// Adds the same count to the running total, so enemies left over from earlier waves
			// stay counted.
			Constants.TotalEnemiesAlive += Mathf.FloorToInt(Mathf.Log(globalNumberOfWaves * 100) + globalNumberOfWaves/2);

			for (int i = 0; i < Constants.waveEnemiesRemaining; i++)
			{
				// The int Random.Range excludes its upper bound, so both picks are valid array
				// indices.
				int randomEnemyPrefab		= Random.Range(0, EngagementPoints[EngagementCount].Waves[Constants.waveNum].PossibleEnemyPrefabs.Length);
				int randomEnemyPosistion	= Random.Range(0, EngagementPoints[EngagementCount].Waves[Constants.waveNum].possibleEnemyPositions.Length);

				GameObject enemySoldier = Instantiate
				(
					EngagementPoints[EngagementCount].Waves[Constants.waveNum].PossibleEnemyPrefabs[randomEnemyPrefab],
					EngagementPoints[EngagementCount].Waves[Constants.waveNum].possibleEnemyPositions[randomEnemyPosistion].transform.position,
					EngagementPoints[EngagementCount].Waves[Constants.waveNum].possibleEnemyPositions[randomEnemyPosistion].transform.rotation
				);

				StartCoroutine(enableEnemy(enemySoldier));
			}
			StartCoroutine("instantiateNextWaveAfterTime");

			GameManager.Instance.hudScript.updateEndlessTexts();
			// firstWaveDone is false on the very first wave, so the prompt plays from the second wave
			// onward.
			if(firstWaveDone)
			{
				StartCoroutine("scaleAndRepositionWaves");
			}
			firstWaveDone = true;		
		}
	}

	IEnumerator instantiateNextWaveAfterTime()
	{
		TimerCounter	= 0;
		// Counts to a random 10 to 30 s in 0.1 s steps, then brings the next wave.
		TimerTime		= Random.Range(10.0f, 30.0f);
		while(TimerCounter <= TimerTime)
		{

			TimerCounter += 0.1f;
			yield return new WaitForSeconds(0.1f);
		}
		instantiateWave();
	}
	
	/// <summary>
	/// Cancels the wave timer so no wave spawns while the player is travelling. It then advances to
	/// the next spot, wrapping back to index 0 after the last one.
	/// </summary>
	public void MoveToNextPoint()
	{
		StopCoroutine("instantiateNextWaveAfterTime");
		EngagementCount++;
		if(EngagementCount >= EngagementPoints.Length)
		{
			EngagementCount = 0;
		}
		playerAgent.SetDestination(EngagementPoints[EngagementCount].PlayerPosition.transform.position);

		StartCoroutine("waitForDestReached");
	}

	/// <summary>
	/// Turns on head bobbing while walking and checks the distance once per second until the player
	/// is within 2 units. It then stops the bobbing and starts waves 2 s later.
	/// </summary>
	IEnumerator waitForDestReached()
	{
		Debug.Log(Vector3.Distance(PlayerObject.transform.position, EngagementPoints[EngagementCount].PlayerPosition.transform.position));
		PlayerObject.GetComponent<HeadBobber>().enabled = true;
		while(Vector3.Distance(PlayerObject.transform.position, EngagementPoints[EngagementCount].PlayerPosition.transform.position) > 2.0f)
		{
			yield return new WaitForSeconds(1.0f);
		}
		PlayerObject.GetComponent<HeadBobber>().enabled = false;

		Invoke("instantiateWave", 2.0f);
	}
}
