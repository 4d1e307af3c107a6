/*
 * Drives a NavMeshAgent enemy toward the player and attacks once it is close. Start caches
 * components, sets animator State 1 and polls until Constants.BeginPressed, then aims the agent at
 * the player. Each frame, Update derives agent speed from the animator's root motion. Within
 * distThreshold it starts AttackPlayer once, and that loop plays a random attack and damages the
 * player while both are alive. All animation changes go through the integer "State" parameter.
 * Game-over and revive events are received only while the component is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
                                              

public class ZombieBehaviour : MonoBehaviour {

    SoundManager sm;
    public GameObject TargetGO;


    public Point PanicPoint;
   

    private Point[] TargetPoints;
    private Transform currentTarget;
    /// <summary>
    /// switchState, switchAfterDelay and LookAtTarget reset this to 0, and StopPointAnim sets it to
    /// TCount.
    /// </summary>
    [HideInInspector]
    public float counter;
    /// <summary>
    /// Loaded from the Point's stayTime in switchState.
    /// </summary>
    [HideInInspector]
    public float TCount;
    private float AttackDelayTimer = 0f;
    private float HittingTimer = 0f;
    public bool loop = true;

    /// <summary>
    /// Agent speed is the magnitude of the animator's per-frame movement divided by deltaTime,
    /// times this. For example, 0.05 units in a 0.02 s frame gives 2.5 u/s, and 2.5 × 0.8 gives 2
    /// u/s.
    /// </summary>
    [Tooltip("For changing speed proportional to animator offset")]
    public float speedOffsetPlayer=0.8f;
    float WalkSpeed;


    public Animator animator;
   

    NavMeshAgent agent;

    int index;

    /// <summary>
    /// Transform.Find looks this child up by name, using the PointerTargetTag string.
    /// </summary>
    private Transform _PointerTarget;
    public const string PointerTargetTag = "PointerTargetTag";

    public bool DontStartWithoutBeginPress = true;
    DamageManager damageManager;


    NavMeshAgent enemyAgent;

    /// <summary>
    /// Distance in world units from the player at which AttackPlayer begins.
    /// </summary>
    float distThreshold = 4f;
    /// <summary>
    /// Makes sure AttackPlayer is started only once per approach; revivePlayerFunctionality clears
    /// it.
    /// </summary>
    bool HasReached = false;
    bool DestSet = false;

    // runtime data

    Point NextPoint;
    
    RaycastHit hit = new RaycastHit();  


    PlayerScript playerScript;
    public float shootDamage = 1;

    public bool isOnlyYrotation = false;

    bool ExecutedOnce = false;

    public bool panic = false;

    /// <summary>
    /// Blocks a new hit reaction from starting while one is playing. It is cleared about 1 s after
    /// the reaction starts: 0.7 s to restore the old state plus 0.3 s more.
    /// </summary>
    private bool hitreactionPlayed = false;


    // Use this for initialization
    IEnumerator Start () {

        damageManager = GetComponent<DamageManager>();

        sm = FindObjectOfType<SoundManager>();
        // The player is taken from the Sniper3DEnemyHandler in the scene, and AttackPlayer,
        // DamagePlayer and LookAtTarget all act on it.
        playerScript = FindObjectOfType<Sniper3DEnemyHandler>().player;
        agent = gameObject.GetComponent<NavMeshAgent>();
        _PointerTarget = transform.Find(PointerTargetTag);

        animator = GetComponentInChildren<Animator>();
        // State 1 stays in place until the begin press; switchState also uses 1 on game over.
        animator.SetInteger("State", 1);
        // Polling every 0.1 s keeps the agent without a destination until the game begins.
        while (!Constants.BeginPressed)
        {
            yield return new WaitForSeconds(0.1f);

        }
        startZombieBehavior();

    }

    private void OnEnable()
    {
        // These are static events, so OnDisable must remove the handlers, or disabled or destroyed
        // enemies would still be called.
        PlayerScript.OnGameOver += gameOver;
        PlayerScript.OnRevivePlayer += revivePlayerFunctionality;
    }

    private void OnDisable()
    {
        PlayerScript.OnGameOver -= gameOver;
        PlayerScript.OnRevivePlayer -= revivePlayerFunctionality;
    }

    public void startZombieBehavior()
    {

        // currentTarget is what Update measures distance to and what setDest walks toward.
        currentTarget = playerScript.transform;
        setDest();
    }

    private void Update()
    {

        // Any exception in this block is logged, and the rest of that frame's steps are skipped.
        try {
        #region Motion Controll
        // The Time.deltaTime check avoids dividing by zero while time is paused.
        if (animator && animator.enabled && agent && Time.deltaTime>0)
        {
            agent.speed = Vector3.Magnitude(animator.deltaPosition / Time.deltaTime * speedOffsetPlayer);
        }
        // While the game is over, switchState runs every frame and keeps State at 1.
        if (Constants.isGameOver)
        {
            switchState();
        }
        // Distance is measured to the player's live position, even though the agent's destination
        // is set only once.
        if (Vector3.Distance(transform.position, currentTarget.position) <= distThreshold && !HasReached)
        {
            StartCoroutine("AttackPlayer");
            HasReached = true;
        }
        
        #endregion
      
        }catch(System.Exception e){
            Debug.Log(e);
        }
            
        }


    private void FixedUpdate()
    {
      
      
        }

    /// <summary>
    /// Repeats while both this enemy's hp and the player's health are above zero, so it ends after
    /// whichever dies first.
    /// </summary>
    IEnumerator AttackPlayer()
    {
        while (damageManager.hp > 0 && playerScript.playerCurrentHealth > 0)
        {
            // Rotation is turned off so the agent does not turn during attacks; setDest turns it
            // back on.
            agent.updateRotation = false;
            // The crawling attack state 74 deals no damage.
            if (NextPoint.ArrivePointAnim == Point.Transition.CRAWLINGFORWARD)
            {
                animator.SetInteger("State", 74);
            }
            else
            {
                // The int overload excludes its upper bound, so rand is 0, 1 or 2, and each value
                // picks one of states 70 to 72 before damaging.
                int rand = UnityEngine.Random.Range(0, 3);
                if (rand == 0)
                {
                    animator.SetInteger("State", 70);
                    DamagePlayer();
                }
                else if (rand == 1)
                {
                    animator.SetInteger("State", 71);
                    DamagePlayer();
                }
                else
                {
                    animator.SetInteger("State", 72);
                    DamagePlayer();
                }
            }
            // The float overload can return anything from 3 to 10 s, both ends included.
            yield return new WaitForSeconds(UnityEngine.Random.Range(3f, 10f));
        }
     yield return null;
    }
    void StopPointAnim()
    {
        counter = TCount;
    }




    /// <summary>
    /// Damage is dealt only while this enemy has hp left. The hit sound plays either way if a
    /// SoundManager exists.
    /// </summary>
    public void DamagePlayer()
    {

        if(GetComponent<DamageManager>().hp>0){
        playerScript.DamageHealth(shootDamage);
        }
        if (SoundManager.GetInstance())
        {
            SoundManager.GetInstance().Play(SoundManager.Sound.HITIMPACT);
        }
    }
    /// <summary>
    /// Damages the player every 3 to 15 s until this enemy's hp reaches zero, with no distance or
    /// player-health check.
    /// </summary>
    IEnumerator attackPlayerLoop()
    {
        while (GetComponent<DamageManager>().hp > 0)
        {
            playerScript.DamageHealth(shootDamage);
            yield return new WaitForSeconds(UnityEngine.Random.Range(3f, 15f));
        }
    }


    /// <summary>
    /// Sets the walking State and points the agent at currentTarget. It returns early when the
    /// enemy is dead.
    /// </summary>
    void setDest()
    {
        if (damageManager && damageManager.hp <= 0)
        {
         
            return;
        }
        // The Point is read from this enemy's own GameObject, not from the target.
        NextPoint = GetComponent<Point>();
        // If there is no DamageManager, State is left unchanged but the destination is still set.
        if (damageManager && damageManager.hp > 0)
        {
            // Each ArrivePointAnim value maps to one State number. Values not listed leave State
            // as it was.
            if (NextPoint.ArrivePointAnim == Point.Transition.IDLE)
            {
                animator.SetInteger("State", 2);
            }
            else if (NextPoint.ArrivePointAnim == Point.Transition.MALERUN)
            {
                    animator.SetInteger("State", 7);
            }
            else if (NextPoint.ArrivePointAnim == Point.Transition.FEMALEWALK)
            {
                animator.SetInteger("State", 35);

            }
            else if (NextPoint.ArrivePointAnim == Point.Transition.FEMALERUN)
            {
                animator.SetInteger("State", 34);
                
            }
            else if (NextPoint.ArrivePointAnim == Point.Transition.FREAKOUT)
            {
                animator.SetInteger("State", 19);
            }
            else if (NextPoint.ArrivePointAnim == Point.Transition.BriefCaseWalk)
            {
                animator.SetInteger("State", 33);
            }
            else if (NextPoint.ArrivePointAnim == Point.Transition.SNEAK)
            {
                animator.SetInteger("State", 6);


            }
            else if (NextPoint.ArrivePointAnim == Point.Transition.CAUTIOUSWALK)
            {
                animator.SetInteger("State", 3);
            }
            else if (NextPoint.ArrivePointAnim == Point.Transition.CLIMBING)
            {
                animator.SetInteger("State", 5);
            }
            else if (NextPoint.ArrivePointAnim == Point.Transition.DRAGBODY)
            {
                animator.SetInteger("State", 46);
            }
            else if (NextPoint.ArrivePointAnim == Point.Transition.FATMANWALK)
            {
                animator.SetInteger("State", 47);
            }
            else if (NextPoint.ArrivePointAnim == Point.Transition.THIEFWALK)
            {
                animator.SetInteger("State", 53);
            }
            else if (NextPoint.ArrivePointAnim == Point.Transition.WALKONROPE)
            {
                animator.SetInteger("State", 55);
            }
            else if (NextPoint.ArrivePointAnim == Point.Transition.CRAWLINGFORWARD)
            {
                animator.SetInteger("State", 73);
            }
        }
        if (agent != null && agent.enabled)

        {
            // AttackPlayer turned the agent's rotation off; walking faces the way again.
            agent.updateRotation = true;
            // The destination is the player's position at this call. This code sets it again only
            // on start and on revive.
            agent.SetDestination(currentTarget.position);
        }
        // This flag is set even when the agent is missing or disabled.
        DestSet = true;
    }

    /// <summary>
    /// On game over it only forces State 1 and returns. Otherwise it reads the Point on
    /// currentTarget, sets State 1 and loads TCount from stayTime. When the Point has an animation,
    /// switchAfterDelay is scheduled 0.01 s later.
    /// </summary>
    void switchState()
    {
        if (Constants.isGameOver)
        {
            if (animator.GetInteger("State") != 1)
            {
                animator.SetInteger("State", 1);

            }
            return;
        }
        if (damageManager.hp > 0)
        {
            NextPoint = currentTarget.GetComponent<Point>();
            animator.SetInteger("State", 1);
            StartCoroutine("LookForward");
            if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial())
            {
                StartCoroutine("LookForward");
            }
            TCount = NextPoint.stayTime;
            counter = 0;
            if (NextPoint.PlayAnimation != Point.Anim.NONE)
            {
                Invoke("switchAfterDelay", 0.01f);
                StartCoroutine("LookForward");
            }
        }
    }
    /// <summary>
    /// Maps the Point's PlayAnimation to a State number and mostly resets counter. SIT leaves
    /// counter alone, AIM sets no State, and DEADBODY applies only while LMC.g_enemyUnitsRemaining
    /// is above zero.
    /// </summary>
    void switchAfterDelay()
    {
        if (damageManager.hp > 0)
        {
            if (NextPoint.PlayAnimation == Point.Anim.ARGUE)
            {
                animator.SetInteger("State", 8);
                StartCoroutine("LookForward");
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.ANGRYMODE)
            {
                animator.SetInteger("State", 9);
                StartCoroutine("LookForward");
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.WAVE)
            {
                animator.SetInteger("State", 10);
                StartCoroutine("LookForward");
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.POINT)
            {
                animator.SetInteger("State", 11);
                StartCoroutine("LookForward");
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.TALK)
            {
                animator.SetInteger("State", 12);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.SHRUG)
            {
                animator.SetInteger("State", 13);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.BriefCasePick)
            {
                animator.SetInteger("State", 32);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.HandShake)
            {
                animator.SetInteger("State", 30);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.DUCKDUEFEAR)
            {
                animator.SetInteger("State", 20);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.DANCE)
            {
                StartCoroutine("LookForward");
                animator.SetInteger("State", 36);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.HITREACTION)
            {
                animator.SetInteger("State", 21);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.HOSTAGE)
            {
                animator.SetInteger("State", 23);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.HOSTAGEREACTION)
            {
                animator.SetInteger("State", 22);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.DUCK)
            {
                animator.SetInteger("State", 24);
                StartCoroutine("LookForward");
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.CONVERSATION)
            {
                animator.SetInteger("State", 25);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.LOCKPICK)
            {
                animator.SetInteger("State", 58);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.SCARED)
            {
                animator.SetInteger("State", 26);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.GolfShot)
            {
                if (damageManager.hp > 0)
                {
                    animator.SetInteger("State", 31);
                    counter = 0;
                }
            }
            else if (NextPoint.PlayAnimation == Point.Anim.SIT)
            {
                animator.SetInteger("State", 4);
            }
            else if (NextPoint.PlayAnimation == Point.Anim.CHECKMAKEUP)
            {
                animator.SetInteger("State", 29);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.TAKECOVER)
            {
                animator.SetInteger("State", 44);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.HIDE)
            {
                animator.SetInteger("State", 48);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.KISS)
            {
                animator.SetInteger("State", 49);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.TAKELIFT)
            {
                animator.SetInteger("State", 52);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.LOOKAROUND)
            {
                animator.SetInteger("State", 54);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.STAB)
            {
                animator.SetInteger("State", 50);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.IDLEWITHGUN)
            {
                animator.SetInteger("State", 56);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.DEADBODY)
            {
                if (LMC.g_enemyUnitsRemaining > 0)
                {
                    animator.SetInteger("State", 45);
                    counter = 0;
                }
            }
            else if (NextPoint.PlayAnimation == Point.Anim.IDLELOOKAROUND)
            {
                animator.SetInteger("State", 63);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.AIM)
            {
                if (damageManager.hp > 0)
                {
                    if(SoundManager.GetInstance())
                    {
                    }
                    counter = 0;
                }
            }
            else if (NextPoint.PlayAnimation == Point.Anim.SHOOT)
            {
                {
                    animator.SetInteger("State", 28);
                    if(SoundManager.GetInstance())
                    {
                    }
                   
                }
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.FEMALEAIM)
            {
                animator.SetInteger("State", 61);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.HandsBehindHeadHostage)
            {
                animator.SetInteger("State", 65);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.ZOMBIEEATING)
            {
                animator.SetInteger("State", 66);
                counter = 0;
            }

        }
    }

    /// <summary>
    /// Turns toward the player each frame, recomputing the target as the player moves, until the
    /// yaw differs by 1 degree or less. It then waits 0.5 s.
    /// </summary>
    IEnumerator LookAtTarget()
    {

        Quaternion targetRotation = Quaternion.LookRotation(playerScript.transform.position - transform.position);

        float rotThreshold = 1f;
        while (Constants.AngleDiff(transform.rotation.eulerAngles.y, targetRotation.eulerAngles.y) > rotThreshold)
        {
            targetRotation = Quaternion.LookRotation(playerScript.transform.position - transform.position);
            counter = 0;
            if (isOnlyYrotation == true)
            {

                // The lerp factor is deltaTime × 10. At 60 fps that is about 0.17, so each frame
                // closes roughly a sixth of the remaining angle.
                transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, new Vector3(transform.eulerAngles.x, targetRotation.eulerAngles.y, transform.eulerAngles.z), Time.deltaTime * 10);
            }
            else
            {
#pragma warning disable 618
                transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * 10);
#pragma warning restore 618
            }
            yield return null;
        }
        yield return new WaitForSeconds(0.5f);

    }


    /// <summary>
    /// Waits one frame and then ends.
    /// </summary>
    IEnumerator LookForward()
    {
        yield return null;
    }

   

   

    public void Panic()
    {
        panicWithDelay();
    }

    void panicWithDelay()
    {
        
        try
        {
          
        }
        catch(System.Exception e)
        {
            Debug.Log(e);
        }
    }
   
    /// <summary>
    /// Plays the given reaction by casting the enum to a State number, then restores the previous
    /// State 0.7 s later. If hp is already 0, the flag stays set and later calls do nothing.
    /// </summary>
    public void PlayReactionAnim(ANIMATIONSTATES.Infantry anim)
    {

        if (!hitreactionPlayed)
        {
            hitreactionPlayed = true;
            // The current State is captured so setAnimatorStat can restore it.
            int oldState = animator.GetInteger("State");
            if (damageManager.hp > 0)
            {
                animator.SetInteger("State", (int)anim);
                StartCoroutine(setAnimatorStat(oldState));
            }
        }
    }
    IEnumerator setAnimatorStat(int anim)
    {
        yield return new WaitForSeconds(0.7f);
        // If the enemy died during the 0.7 s wait, the old State is not restored and
        // hitreactionPlayed stays true.
        if (damageManager.hp > 0)
        {
            animator.SetInteger("State", anim);
            Invoke("resetHitReactionStatus", 0.3f);

        }
    }
    void resetHitReactionStatus()
    {
        hitreactionPlayed = false;
    }

    public void gameOver()
    {
      
      
    }

public void revivePlayerFunctionality()
{

    // The attack still waiting from before the death stops here. Clearing this lets Update start a
    // new attack once the enemy is back in range, and setDest re-aims at the revived player.
    StopCoroutine("AttackPlayer");
    HasReached = false;
        setDest();

}
}
