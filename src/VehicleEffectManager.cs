/*
 * Makes a biker's bike crash when that biker dies. While enabled, it listens to
 * DamageManager.OnEnemyKilled; on each kill it checks its own DamageManager's hp. If this is a
 * biker at 0 hp or less, it unparents this object, stops the bike, tilts it over and then sets it
 * loose with physics. The event is shared by all enemies, so every biker checks its own hp on any
 * kill.
 */
using UnityEngine;
using System.Collections;

public class VehicleEffectManager : MonoBehaviour
{
    public bool isBiker;
    public GameObject bike;
    public UnityStandardAssets.Vehicles.Car.WheelEffects bikeSteeringWheel;
    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        DamageManager.OnEnemyKilled += enemyKilled;
    }

    /// <summary>
    /// Unsubscribing here pairs with OnEnable, so the static event does not call a disabled or
    /// destroyed object.
    /// </summary>
    void OnDisable()
    {
        DamageManager.OnEnemyKilled -= enemyKilled;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void enemyKilled()
    {
        if (isBiker && GetComponent<DamageManager>().hp <= 0)
        {
            BikeFall();
        }
    }

    IEnumerator disableBike()
    {
        yield return new WaitForSeconds(1f);
        if (bike)
            bike.SetActive(false);
    }

    void BikeFall()
    {
        if (isBiker)
        {
            // The rider falls once; later kills leave the bike where it lies.
            DamageManager.OnEnemyKilled -= enemyKilled;
            // Detaches this object from its parent so it no longer moves with it.
            gameObject.transform.SetParent(null);
            if (bike != null)
            {
                bike.GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().MaxSpeed = 0;
                UnityStandardAssets.Vehicles.Car.CarController bikeController = bike.GetComponent<UnityStandardAssets.Vehicles.Car.CarController>();
                bikeSteeringWheel.BikeSteering = null;
                if (bike)
                {
                    // The tilt duration is divided by Time.timeScale, so at scale 0.5 it becomes
                    // 0.2.
                    LeanTween.rotateZ(bike, 70, 0.1f / Time.timeScale).setOnComplete(()=>
                    {
                        // After the tilt, the bike controller's AI and driving stop. Constraints
                        // are removed so the torque and force can spin and push the body, and drag
                        // 10 slows it.
                        if (bikeController)
                        {
                            bikeController.MaxSpeed = 0;
                            bikeController.GetComponent<UnityStandardAssets.Vehicles.Car.CarAIControl>().enabled = false;
                            bikeController.enabled = false;
                            bikeController.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                            bikeController.GetComponent<Rigidbody>().drag = 10;
                            bikeController.GetComponent<Rigidbody>().AddRelativeTorque(Vector3.up*100000000000f);
                            bikeController.GetComponent<Rigidbody>().AddRelativeForce(bikeController.transform.forward*100000f);                          
                        }
                    });
                }
                // Runs right after the tween starts, so the bike is frozen during the tilt; the
                // completion callback removes the constraints again.
                bike.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

                if(bike.gameObject.activeInHierarchy)
                    bike.GetComponent<MainMenuAIController>().disableVehicle();

            }
        }
    }
}
