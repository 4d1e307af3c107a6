/*
 * Holds a list of paratrooper objects. DropEnemy activates them one per call, in array order. Once
 * Constants.BeginPressed is true, the Animator bool "HeliFly" is set a single time. While enabled,
 * this script listens for each paratrooper's death, and enemies flagged dontPlayDeathAnimation get
 * zero Rigidbody drag and their collider re-enabled.
 */
using UnityEngine;

public class EnemyParachutJump : MonoBehaviour
{
    [SerializeField]
     public GameObject[] ParatroopersEnemyList;
    int counter = 0;
    bool isfirsttime = true;
    // Use this for initialization
    void Start()
    {
        if (SoundManager.GetInstance())
        {
        SoundManager.GetInstance().Play(SoundManager.Sound.COPTER);
        }
    }

    private void OnEnable()
    {
        foreach(GameObject _enemy in ParatroopersEnemyList)
        {
            _enemy.GetComponent<EnemyScript>().OnEnemyDead += OnDeath;
        }
    }

    private void OnDisable()
    {
        foreach (GameObject _enemy in ParatroopersEnemyList)
        {
            // Enemies that were destroyed, or that lack an EnemyScript, are skipped when
            // unsubscribing.
            if (_enemy && _enemy.GetComponent<EnemyScript>())
            {
                _enemy.GetComponent<EnemyScript>().OnEnemyDead -= OnDeath;
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        if(Constants.BeginPressed && isfirsttime)
        {

            gameObject.GetComponent<Animator>().SetBool("HeliFly", true);
            isfirsttime = false;
        }
    }


    public void DropEnemy()
    {
        
        if (ParatroopersEnemyList != null )
        {
            // Once counter reaches the list length, further calls do nothing. For example, with 3
            // paratroopers the fourth call drops no one.
            if (counter < ParatroopersEnemyList.Length) {

                ParatroopersEnemyList[counter].SetActive(true);
                counter++;
            }
          

        }


    }


    void OnDeath(EnemyScript _enemy)
    {
        if (_enemy.dontPlayDeathAnimation)
        {
            _enemy.gameObject.GetComponent<Rigidbody>().drag = 0;
            _enemy.gameObject.GetComponent<Collider>().enabled = true;
        }
    }
}
