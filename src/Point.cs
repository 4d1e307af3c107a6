/*
 * Holds settings for one point in the scene: an animation to play there, a movement animation for
 * arriving, and a stay time. Its Start, Update and OnDrawGizmos methods are empty, so the
 * component only holds these values.
 */
using UnityEngine;

public class Point : MonoBehaviour
{
	public enum Anim
	{
		IDLE, ARGUE, ANGRYMODE, WAVE, POINT, TALK, SHRUG, HEADBUTT, PUNCHUPPERCUT, SNACHPURSE,
		HITPUNCHKICK, STAB, HITTOFACE, HITREACTION, DEATH, HOSTAGE, DUCK, CONVERSATION, SCARED, GolfShot,
		SIT, DANCE, DUCKDUEFEAR, HOSTAGEREACTION, AIM, SHOOT, HandShake, BriefCasePick, BOMBPLANT, CHECKMAKEUP,
		TAKECOVER, HIDE, KISS, TAKELIFT, LOOKAROUND, IDLEWITHGUN, PUTBRIEFCASE, LOCKPICK, DEADBODY,
		FEMALEAIM, IDLELOOKAROUND, HandsBehindHeadHostage, ZOMBIEEATING, ZOMBIESCREAM, CRAWLING, HitReactWhileCrawling, NONE
	}
	public enum Transition
	{
		MALEWALK, MALERUN, FEMALEWALK, FEMALERUN, FREAKOUT, CAUTIOUSWALK, CLIMBING, SNEAK, BriefCaseWalk,
		DRAGBODY, FATMANWALK, THIEFWALK, WALKONROPE, CRAWLINGFORWARD, IDLE

	}
	public Anim PlayAnimation;
	public Transition ArrivePointAnim;
	/// <summary>
	/// The default of 3 applies to new instances; a value saved in the Inspector replaces it.
	/// </summary>
	public float stayTime = 3;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
	{

			
	}
	void OnDrawGizmos(){		
	}
}
