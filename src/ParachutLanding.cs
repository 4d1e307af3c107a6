/*
 * Lands a parachuting enemy when its collider enters this trigger while its parent rigidbody still
 * falls under gravity. Physics is frozen and the NavMeshAgent is switched on. If hp is zero or
 * below, the enemy plays its death animation. Otherwise it plays idle, hides the parachute,
 * enables PrisonerBehaviour and, one second later, panics.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParachutLanding : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider Other)
    {
        var _rigidBodyComponent = Other.gameObject.GetComponentInParent<Rigidbody>();
        // Gravity is turned off inside the block, so the useGravity check lets each body land only
        // once.
        if (Other.CompareTag("enemy") && _rigidBodyComponent.useGravity)
        {
            _rigidBodyComponent.drag = 0;
            // A kinematic body with gravity off is no longer moved by physics, which leaves
            // movement to the NavMeshAgent.
            _rigidBodyComponent.isKinematic = true;
            _rigidBodyComponent.useGravity = false;
            Other.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
            if (Other.GetComponent<DamageManager>().hp <= 0)
            {
                Other.gameObject.GetComponent<ModelAnimatorScript>().playAnim(ANIMATIONSTATES.Infantry.DEATH);
            }
            else
            {
                Other.gameObject.GetComponent<ModelAnimatorScript>().is_play_default_anim = false;
                Other.gameObject.GetComponent<ModelAnimatorScript>().playAnim(ANIMATIONSTATES.Infantry.IDLE);
                if (Other.gameObject.GetComponentInChildren<ParachutModel>())
                {
                    Other.gameObject.GetComponentInChildren<ParachutModel>().gameObject.SetActive(false);
                }

                Other.gameObject.GetComponent<PrisonerBehaviour>().enabled = true;
                Other.GetComponent<EnemyScript>().dontPlayDeathAnimation = false;
                StartCoroutine(MakePanic(Other.gameObject.GetComponent<PrisonerBehaviour>()));
            }
        }
    }

    /// <summary>
    /// This coroutine runs on the trigger's object, so Panic happens only if that object stays
    /// active for the full second.
    /// </summary>
    IEnumerator MakePanic(PrisonerBehaviour pB)
    {
        yield return new WaitForSeconds(1f);
        pB.Panic();
    }
}
