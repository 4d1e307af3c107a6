/*
 * Plays a bullying animation on this prisoner for BullyTime seconds once Constants.BeginPressed is
 * set, then, if there is an enemy target, plays a finishing animation, kills the target and hands
 * control back to PrisonerBehaviour. Start and Update both wait on BeginPressed. Update advances
 * BullyTimeCounter, and the StartBullyBehavior loop reads it, so the loop also ends by itself once
 * time runs out. Two Invoke delays order the ending: the target dies first, then this script gives
 * way.
 */
using System.Collections;
using UnityEngine;

public class BullyBehavior : MonoBehaviour
{
    private Animator anim;
    public float BullyTime = 6f;
    private float BullyTimeCounter = 0f;

    private Animator TargetAnimator;
    private PrisonerBehaviour prisonerScript;
    private bool ExecutedOnce;

    private IEnumerator Start()
    {
        anim = GetComponentInChildren<Animator>();
        prisonerScript = GetComponent<PrisonerBehaviour>();

        if (prisonerScript.enemyTarget != null)
        {
            TargetAnimator = prisonerScript.enemyTarget.GetComponentInChildren<Animator>();
        }

        while (!Constants.BeginPressed)
        {
            yield return new WaitForSeconds(0.1f);
        }

        StartCoroutine("StartBullyBehavior");
    }

    private void Update()
    {

        if (!Constants.BeginPressed)
        {
            return;
        }


        BullyTimeCounter += Time.deltaTime;

        // ExecutedOnce limits this block to one run; with BullyTime 6 it fires on the first frame
        // after 6 s of counted time. If there is no target animator, the block still runs once,
        // but nothing further happens.
        if (BullyTimeCounter > BullyTime && !ExecutedOnce)
        {
            StopCoroutine("StartBullyBehavior");
            ExecutedOnce = true;

            if (TargetAnimator)
            {
                anim.SetInteger("State", 14);
                // The 2 s death runs before the 3 s hand-back, so the target is dead before this
                // script disables itself.
                Invoke("delayedDeath", 2f);
                Invoke("DelayedBehavior", 3f);
            }
        }
    }

    void delayedDeath()
    {
        prisonerScript.enemyTarget.GetComponent<PrisonerBehaviour>().enabled = false;
        TargetAnimator.SetInteger("State", (int)ANIMATIONSTATES.Infantry.DEATH);
    }

    void DelayedBehavior()
    {
        prisonerScript.enabled = true;
        enabled = false;
    }

    IEnumerator StartBullyBehavior()
    {
        while (BullyTimeCounter <= BullyTime)
        {
            anim.SetInteger("State", 17);
            yield return new WaitForSeconds(5f);
        }
    }
}
