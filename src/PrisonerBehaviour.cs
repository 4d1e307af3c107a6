using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// A character placed in a level, enemy or civilian, which stays off until a trigger or a script
/// enables it. Once the mission has begun it walks its NavMeshAgent through the Point waypoints
/// under TargetGO, holding each point's pose for the point's stay time (SetTCount changes the stay
/// under way; 0 ends it). Panicked, it runs on without stopping, to PanicPoint if it has one, and
/// if it canShoot it turns to shooting. In ShootMode it stands and fires at ShootingTarget (the
/// player unless set) every fireRate seconds for shootDamage. It stops when its hp is gone.
/// Animator "State" numbers: the way to a point by its Point.Transition, the pose by its Point.Anim
/// (0 keeps the present state).
/// </summary>
public class PrisonerBehaviour : MonoBehaviour
{
	static readonly int[] moveStates = { 2, 7, 35, 34, 19, 3, 5, 6, 33, 46, 47, 53, 55, 73, 2 };
	static readonly int[] poseStates = { 1, 8, 9, 10, 11, 12, 13, 0, 0, 0, 0, 50, 0, 21, 41, 23, 24, 25, 26, 31, 4, 36, 20, 22, 0,
		28, 30, 32, 0, 29, 44, 48, 49, 52, 54, 56, 0, 58, 45, 61, 63, 65, 66, 0, 0, 0, 0 };
	const int RunState = 7, ShootState = 28;

	public GameObject TargetGO;
	public Point PanicPoint;
	public Animator animator;
	public GameObject CarryItem;
	/// <summary>The victim of this character's scripted scene, such as a bully's.</summary>
	public GameObject enemyTarget;
	public Transform ShootingTarget;
	public bool loop = true;
	public bool canShoot, ShootMode, panic, isMachine, should_not_panic_if_activated;
	public float shootDamage = 2, fireRate = 1.5f;
	[HideInInspector]
	public float counter, TCount;

	Point[] points = new Point[0];
	int index, arrived;
	bool moving;
	float fireTimer, walkSpeed;
	NavMeshAgent agent;
	DamageManager health;

	void Awake()
	{
		agent = GetComponent<NavMeshAgent>();
		health = GetComponent<DamageManager>();
		if (animator == null)
			animator = GetComponentInChildren<Animator>();
		if (TargetGO)
			points = TargetGO.GetComponentsInChildren<Point>();
		if (agent)
			walkSpeed = agent.speed;
	}

	void Update()
	{
		if (!Constants.BeginPressed)
			return;
		if (health && health.hp <= 0)
		{
			halt();
			enabled = false;
			return;
		}
		if (ShootMode && canShoot)
		{
			shoot();
			return;
		}
		counter += Time.deltaTime;
		Point next = panic && PanicPoint ? PanicPoint : points.Length > 0 ? points[index] : null;
		if (counter < TCount || next == null || isMachine)
			return;
		Vector3 way = next.transform.position - transform.position;
		way.y = 0;
		if (way.magnitude > 0.5f)
		{
			if (!moving && agent && agent.enabled)
			{
				moving = true;
				setState(panic ? RunState : moveStates[(int)next.ArrivePointAnim]);
				agent.speed = panic ? walkSpeed * 2 : walkSpeed;
				agent.isStopped = false;
				agent.SetDestination(next.transform.position);
			}
			return;
		}
		moving = false;
		setState(poseStates[(int)next.PlayAnimation]);
		counter = 0;
		TCount = next == PanicPoint ? float.MaxValue : panic ? 0 : next.stayTime;
		if (next != PanicPoint)
		{
			arrived = index;
			index = loop ? (index + 1) % points.Length : Mathf.Min(index + 1, points.Length - 1);
		}
	}

	/// <summary>Stands and fires at the target, while gameplay is on.</summary>
	void shoot()
	{
		if (LMC.gameplayOver)
			return;
		if (ShootingTarget == null)
			ShootingTarget = Methods.getPlayer().transform;
		halt();
		Vector3 at = ShootingTarget.position;
		at.y = transform.position.y;
		transform.LookAt(at);
		if (animator && animator.GetInteger("State") != ShootState)
			setState(ShootState);
		fireTimer += Time.deltaTime;
		if (fireTimer < fireRate)
			return;
		fireTimer = 0;
		ShootingTarget.SendMessage("DamageHealth", shootDamage, SendMessageOptions.DontRequireReceiver);
	}

	void halt()
	{
		moving = false;
		if (agent && agent.enabled)
			agent.isStopped = true;
	}

	void setState(int state)
	{
		if (state != 0 && animator)
			animator.SetInteger("State", state);
	}

	/// <summary>Alarmed: leaves its stop at once and runs; an armed character starts shooting.</summary>
	public void Panic()
	{
		panic = true;
		if (canShoot)
			ShootMode = true;
		moving = false;
		counter = TCount = 0;
	}

	public void SetTCount(int stayTime)
	{
		TCount = stayTime;
	}

	/// <summary>Turns back along its waypoints after its present stay, and stops at the first one.</summary>
	public void GoBack()
	{
		System.Array.Reverse(points);
		index = Mathf.Clamp(points.Length - arrived, 0, points.Length - 1);
		loop = false;
		moving = false;
	}

	/// <summary>The item has been handed over: the giver walks on at once.</summary>
	public void InvokeGiverBehavior()
	{
		counter = TCount;
	}
}
