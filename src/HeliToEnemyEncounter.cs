/*
 * Holds a helicopter in place for a ground fight. The first Vehicle-tagged entry into the trigger
 * sets StopHeli on the vehicle's AeroplaneAiControl and activates the listed enemies one by one.
 * The helicopter is released when the last of them dies. Death callbacks are subscribed 0.2 s
 * after Start.
 */
using UnityEngine;
using System.Collections;

public class HeliToEnemyEncounter : MonoBehaviour
{
	public PrisonerBehaviour[] EnemiesToBeActivated;

	private UnityStandardAssets.Vehicles.Aeroplane.AeroplaneAiControl _helicopter;
	private int killCounter;
	private PrisonerBehaviour enemyP;
	public bool is_first_time = true;

	private IEnumerator Start()
	{
		yield return new WaitForSeconds(0.2f);
		// Counts down by one per death, and the death seen at 1 releases the helicopter; 3 enemies
		// go 3, 2, 1, then release.
		killCounter = EnemiesToBeActivated.Length;
		foreach (PrisonerBehaviour pb in EnemiesToBeActivated)
		{
			pb.gameObject.GetComponent<EnemyScript>().OnEnemyDead += OnEncounterFinished;
		}
	}

	private void Update()
	{
		
	}
	
	public IEnumerator OnTriggerEnter(Collider other)
	{
		if (is_first_time && other.gameObject.tag == "Vehicle") {
			is_first_time=false;
			gameObject.GetComponent<Collider>().enabled = false;
			if (EnemiesToBeActivated != null) 
			{
				// Helicopter's speed is controlled by Aircraft AI script so we need that to be disabled during the encounter
				_helicopter = other.gameObject.GetComponentInParent<UnityStandardAssets.Vehicles.Aeroplane.AeroplaneAiControl>();

				_helicopter.StopHeli = true;

				// Each non-machine enemy is enabled with its EnemyIndicator and panics one second
				// later unless should_not_panic_if_activated is set. Machine enemies only start a
				// parent LaserTurret.
				foreach (PrisonerBehaviour enemy in EnemiesToBeActivated)
				{
					
					if(!enemy.isMachine)
					{
						enemy.enabled = true;
						enemy.GetComponent<EnemyIndicator>().enabled=true;
						enemyP=enemy;
					    yield return new WaitForSeconds(1);
						if(!enemyP.should_not_panic_if_activated)
							enemyP.Panic();
					}
					else if(enemy.GetComponentInParent<LaserTurret>())
					{
						enemy.GetComponentInParent<LaserTurret>().start=true;
					}
				}
				
			} 
			else 
			{
				Debug.Log("No enemies to encounter");
			}
		}
	}


	public void startShootstate()
	{
		gameObject.GetComponent<Collider>().enabled = false;
		enemyP.Panic();
	}
	
	public void OnEncounterFinished(EnemyScript _enemy)
	{
		_enemy.OnEnemyDead -= OnEncounterFinished;
		if (killCounter > 1)
			killCounter--;
		else
		{
			// All activated enemies are now dead so set the chopper's speed to the one it was at before encounter
			RestoreOriginalSpeedOfVehicle();
		}
	}

	public void RestoreOriginalSpeedOfVehicle()
	{
		_helicopter.StopHeli = false;
	}
}
