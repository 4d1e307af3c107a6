using UnityEngine;
using System.Collections;

public class ArkReactor : MonoBehaviour
{
    public EnemyScript _enemyDriver;
    public GameObject _burnEffect;
    public LineRenderer _Laser;

	// Use this for initialization
	void Start ()
    {

        StartCoroutine("HealthChecker");
	}
	
    IEnumerator HealthChecker()
    {
        //Checks every 1/10 of a second to decect when the reaction is destroyed.  Once its destroyed it shows the burn losion effect.
        //Since it checks every 1/10 of a second there is some delay between the time it is destoryed and the explosion begins.
        while (!Constants.BeginPressed)
        {
            yield return new WaitForSeconds(0.1f);
        }
        // A destroyed or unassigned driver also ends this wait.
        while (_enemyDriver && _enemyDriver.currentHealth > 0)
        {
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(0.5f);

        // Total delay after health hits zero is up to 0.1s polling plus 0.5s, then 3.5s with a
        // kill shot or 1.5s without.
        if (Constants.KillShotActive)
        {
            Invoke("burn", 3.5f);
        }
        else
        {
            Invoke("burn", 1.5f);
        }
    }

    void burn()
    {
        _burnEffect.SetActive(true);

        if (_Laser)
        {
            _Laser.enabled = false;
            _Laser.gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update () {
        
	}
}
