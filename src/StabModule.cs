using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Plays a scripted stabbing when an enemy enters this trigger. The first qualifying enemy becomes
/// Killer, its navigation is paused and the trigger is switched off. The stab and the civilian's
/// reaction are then scheduled with separate delays, and the civilian is killed 1.5 s after its
/// reaction starts.
/// </summary>
public class StabModule : MonoBehaviour
{
   
    public GameObject Civilian;
    public GameObject Killer;
    public float CivilianAnimStartTime;
    public float KillerAnimStartTime;
    private bool is_first_time = true;// to prevent more than on guy from stepping at the same time
    private void Start()
    {
	
    }
	
    // Update is called once per frame
    private void Update()
    {
	
    }

    void OnTriggerEnter(Collider other)
    {
        if (is_first_time)
        {
            if (other.gameObject.tag == "enemy")
            {
                // The hit-point check reads the Killer set in the Inspector, before Killer is
                // replaced by the entering enemy.
                if (Killer.GetComponent<DamageManager>().hp > 0)
                {
                    is_first_time = false;
                    Killer = other.gameObject;
                    NavMeshAgent agent  = Killer.GetComponent<NavMeshAgent>();
                    if (agent != null && agent.gameObject.activeInHierarchy)
                    {
                        // The agent is turned off so the enemy stays in place during the stab.
                        // enableNavmesh turns it back on 2 s after the stab animation.
                        Killer.GetComponent<NavMeshAgent>().enabled = false;
                    }

                    if (gameObject.GetComponent<Collider>())
                    {
                        gameObject.GetComponent<Collider>().enabled = false;
                    }

                    knife_stab_drama();
                }
            }
        }
    }


    void knife_stab_drama()
    {
        // The two delays are independent. For example, KillerAnimStartTime 1 and
        // CivilianAnimStartTime 1.3 make the stab play 0.3 s before the civilian's reaction.
        Invoke("thiefAction", KillerAnimStartTime);
        Invoke("civilianAction", CivilianAnimStartTime);
    }


    void thiefAction()
    {
        if (Killer && Killer.GetComponent<ModelAnimatorScript>())
        {
			Killer.GetComponent<ModelAnimatorScript>().playAnim(ANIMATIONSTATES.Infantry.STAB);
            Invoke("enableNavmesh",2f);
        }
    }

    void enableNavmesh()
    {
        if (Killer.GetComponent<NavMeshAgent>())
        {
            Killer.GetComponent<NavMeshAgent>().enabled = true;
        }
    }

    void civilianAction()
    {
		Civilian.GetComponent<ModelAnimatorScript>().playAnim(ANIMATIONSTATES.Infantry.HITREACTION);
        Invoke("civilian_death", 1.5f);
    }

    void civilian_death()
    {
		// Damage of 1000 is applied along the civilian's forward direction to finish the civilian
		// off.
		Civilian.GetComponent<DamageManager>().ApplyDamage(1000, Civilian.transform.forward, 2, 0);
    }
}
