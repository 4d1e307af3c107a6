/*
 * When an object tagged "Vehicle" first enters this trigger, the vehicle's CarController MaxSpeed
 * drops to speedOfEncounter. If is_to_rotate_camera is set, the first-person controller also
 * tweens to the yaw y_degree_rotate. The listed enemies are then enabled one per second, and each
 * is told to Panic unless it is flagged not to. Start subscribes to every enemy's death event and
 * counts the enemies. When the last one dies, RestoreOriginalSpeedOfVehicle puts back the saved
 * speed and yaw.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Vehicles.Car;
public class EnemyEncounterScript : MonoBehaviour
{

    [SerializeField]
    public float y_degree_rotate = 0;

    float y_old_degree_rotate = 0;

    [SerializeField]
    public bool is_to_rotate_camera = false;

    [SerializeField]
    public GameObject First_person_controller;


    public PrisonerBehaviour[] EnemiesToBeActivated;

    public float timeToEncounter;

    public float speedOfEncounter;
    float original_speed;

    CarController _vehicle;

    int killCounter;

    PrisonerBehaviour enemyP;
    bool is_first_time = true;
    /// <summary>
    /// The 0.2 s wait comes before counting and subscribing, so the enemy objects have a moment to
    /// initialise first.
    /// </summary>
    IEnumerator Start () {
        yield return new WaitForSeconds(0.2f);
        // OnEncounterFinished counts this down. With 3 enemies, the first two deaths take it from
        // 3 to 2 to 1, and the third death sees 1 and restores the vehicle.
        killCounter = EnemiesToBeActivated.Length;
        foreach(PrisonerBehaviour p in EnemiesToBeActivated)
        {
            p.gameObject.GetComponent<EnemyScript>().OnEnemyDead += OnEncounterFinished;
        }

        _vehicle = FindObjectOfType<CarController>();
        original_speed = _vehicle.MaxSpeed; 
        
	}

    void Update()
    {

    }

    public IEnumerator OnTriggerEnter(Collider other)
    {

        if (is_first_time && other.gameObject.tag == "Vehicle")
        {
            is_first_time = false;
           
            // Together with is_first_time, turning the collider off keeps the encounter from
            // starting a second time.
            GetComponent<BoxCollider>().enabled = false;
            if (EnemiesToBeActivated != null)
            {
                
                if (is_to_rotate_camera)
                {
                    // The current local yaw is saved so RestoreOriginalSpeedOfVehicle can tween
                    // back to it.
                    y_old_degree_rotate = First_person_controller.transform.localRotation.eulerAngles.y;
                    LeanTween.rotateLocal(First_person_controller, new Vector3(First_person_controller.transform.eulerAngles.x, y_degree_rotate, First_person_controller.transform.eulerAngles.z), 1.5f);
                }
                _vehicle = other.gameObject.GetComponentInParent<CarController>();
                // The speed is read again from the vehicle that actually entered, replacing the
                // value Start took.
                original_speed = _vehicle.MaxSpeed;
                other.gameObject.GetComponentInParent<CarController>().MaxSpeed = speedOfEncounter;
            
                foreach (PrisonerBehaviour enemy in EnemiesToBeActivated)
                {
                    enemy.enabled = true;
                    enemyP = enemy;
                    // Each enemy is enabled one second before its Panic check runs.
                    yield return new WaitForSeconds(1);
            
                    if (!enemyP.should_not_panic_if_activated)
                    {
                        enemyP.Panic();
                    }
                }
            }else
            {
                Debug.Log("No enemies to encounter");
            }
           
        }

    }



    public void startShootstate()
    {
        if (!enemyP.should_not_panic_if_activated)
        {
            enemyP.Panic();
        }
    }
    public void OnEncounterFinished(EnemyScript _enemy)
    {
        // Unsubscribing means one enemy can lower the count only once.
        _enemy.OnEnemyDead -= OnEncounterFinished;
        if(killCounter > 1)
        {
            killCounter--;
        }else
        {
            RestoreOriginalSpeedOfVehicle();
        }
   
    }
    public void RestoreOriginalSpeedOfVehicle()
    {
        _vehicle.MaxSpeed = original_speed;
        if (is_to_rotate_camera)
        {
            LeanTween.rotateLocal(First_person_controller, new Vector3(First_person_controller.transform.eulerAngles.x, y_old_degree_rotate, First_person_controller.transform.eulerAngles.z), 1.5f);
        }
    }
}
