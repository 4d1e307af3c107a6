/*
 * Drives a boss along a route of AnimationType stops found under TargetGO. It walks to each stop
 * with a NavMeshAgent and holds that stop's pose for its stayTime, and after the player fires it
 * runs for cover. Update waits for Constants.BeginPressed and a living EnemyScript, then uses
 * counter against TCount as a dwell timer. When the timer expires, Update picks a target and
 * issues one destination; on arrival, switchState sets the animator State, phone, gun and the next
 * TCount. Panic is hooked to HudScript.PlayerFire only while the component is enabled.
 */
using System.Collections;
using System;
using UnityEngine;

public class BossBehaviour : MonoBehaviour
{
	public GameObject TargetGO;

	private AnimationType[] TargetPoints;

	private Transform currentTarget;

	private HidePoint[] HidePoints;

	private Transform currentHidePoint;

	private Quaternion targetRotation;

	public Animator animator;

	public GameObject phone;

	public GameObject Gun;

	private UnityEngine.AI.NavMeshAgent agent;

	/// <summary>
	/// Seconds spent at the current stop. Setting it equal to TCount makes Update move on at once;
	/// switchState and LookForward reset it to 0.
	/// </summary>
	private float counter;

	private float TCount;

	private int index;

	private int HideIndex;

	private EnemyScript _Enemy;

	private float WalkSpeed;

	private AdjustNavmeshOffset adjustScript;

	private bool ExecutedOnce;

	private float distThreshold = 1f;

	public bool loop = true;

	public bool panic;

	private bool HidePointReached;

	/// <summary>
	/// True once SetDestination has been sent for the current leg, so it is sent only once. It is
	/// cleared on arrival, by Panic and by GoTowardsRide.
	/// </summary>
	private bool DestSet;

	private AnimationType AniScript;

	private HidePoint HideScript;

	public bool IsBoss = true;

	/// <summary>
	/// Caches components and the first stop. Because counter starts equal to TCount, the first
	/// active Update already begins the first leg. TargetGO needs at least one AnimationType child.
	/// </summary>
	private IEnumerator Start()
	{
		_Enemy = GetComponent<EnemyScript>();
		agent = gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>();
		animator = GetComponentInChildren<Animator>();

		TargetPoints = TargetGO.GetComponentsInChildren<AnimationType>();
		HidePoints = TargetGO.GetComponentsInChildren<HidePoint>();
		adjustScript = UnityEngine.Object.FindObjectOfType<AdjustNavmeshOffset>();
		currentTarget = TargetPoints[index].transform;
		counter = TCount = (TargetPoints[index].stayTime);

		WalkSpeed = agent.speed;

		while (!Constants.BeginPressed)
		{
			yield return new WaitForSeconds(0.1f);
		}
	}

	private void OnEnable()
	{
		HudScript.PlayerFire += Panic;
	}

	private void OnDisable()
	{
		HudScript.PlayerFire -= Panic;
	}

	private void Update()
	{
		if (!Constants.BeginPressed)
		{
			return;
		}

		if (!_Enemy.IsAlive)
		{
			return;
		}

		counter += Time.deltaTime;
		if (counter >= TCount)
		{
			if (!panic)
			{
				currentTarget = TargetPoints[index].transform;
			}
			else
			{
				FindSafestDest();
			}

			if (Vector3.Distance(transform.position, currentTarget.position) > distThreshold)
			{
				if (!DestSet)
				{
					setDest();
				}
			}
			else
			{
				// On arrival, a panic arrival marks the hide point as reached, then the pose is
				// applied and the index advances. With 4 stops and loop on, index 3 becomes (3 +
				// 1) % 4 = 0.
				if (panic)
				{
					HidePointReached = true;
				}
				switchState();

				if (loop)
				{
					index = (index + 1) % TargetPoints.Length;
				}
				else
				{
					if (index < TargetPoints.Length - 1)
					{
						index++;
					}
				}

				DestSet = false;
			}
		}
	}

	/// <summary>
	/// The first call with at least one HidePoint turns on panic, expires the timer so the next
	/// Update heads for cover, and drops a pending cutCall. Later calls only run the sit check
	/// below.
	/// </summary>
	private void Panic()
	{
		if (HidePoints.Length != 0 && !ExecutedOnce)
		{
			Debug.Log("Panic");
			panic = true;
			ExecutedOnce = true;
			counter = TCount;
			DestSet = false;
			CancelInvoke("cutCall");
		}

		// When the current stop is a sit point, the pending stand-up timer is dropped and the
		// standing offset comes back at once.
		AniScript = currentTarget.GetComponent<AnimationType>();
		if (AniScript && AniScript.animType == (AnimationType.Type.SIT))
		{
			CancelInvoke("StandUpAnim");
			if (adjustScript != null)
			{
				adjustScript.setStandOffset(agent);
			}
		}
	}

	/// <summary>
	/// Panic legs play State 7 at twice the walk speed; acceleration stays at four times speed, so
	/// a walk speed of 3 panics at 6 with acceleration 24.
	/// </summary>
	private void setDest()
	{
		if (!panic)
		{
			animator.SetInteger("State", 1);
			agent.speed = WalkSpeed;
			agent.acceleration = agent.speed * 4;
		}
		else
		{
			animator.SetInteger("State", 7);
			agent.speed = (WalkSpeed * 2);
			agent.acceleration = agent.speed * 4;
		}

		agent.SetDestination(currentTarget.position);
		DestSet = true;
	}

	/// <summary>
	/// Until a hide point is reached, this takes the nearest of the HidePoints and the last route
	/// stop; a later candidate wins only when strictly closer. For example, hide points at 5 and 8
	/// units and a last stop at 4 pick the last stop. After a hide point is reached, the last route
	/// stop is always chosen.
	/// </summary>
	private void FindSafestDest()
	{
		if (!HidePointReached)
		{
			float dist = Vector3.Distance(transform.position, HidePoints[0].transform.position);
			currentHidePoint = HidePoints[0].transform;

			foreach (HidePoint h in HidePoints)
			{
				float d = Vector3.Distance(transform.position, h.transform.position);

				if (d < dist)
				{
					dist = d;
					currentHidePoint = h.transform;
				}
			}

			float d2 = Vector3.Distance(transform.position, TargetPoints[TargetPoints.Length - 1].transform.position);
			if (d2 < dist)
			{
				dist = d2;
				currentHidePoint = TargetPoints[TargetPoints.Length - 1].transform;
			}
			currentTarget = currentHidePoint;
		}
		else
		{
			currentTarget = TargetPoints[TargetPoints.Length - 1].transform;
		}
	}

	/// <summary>
	/// Outside panic, the target must carry an AnimationType. Each pose branch turns the boss
	/// toward the stop's forward, sets phone and gun, and restarts counter. A WALK stop matches no
	/// branch and only sets TCount.
	/// </summary>
	private void switchState()
	{
		AniScript = currentTarget.GetComponent<AnimationType>();
		HideScript = currentTarget.GetComponent<HidePoint>();

		if (!panic)
		{
			TCount = AniScript.stayTime;

			if (AniScript.animType == AnimationType.Type.SIT)
			{
				if (phone != null)
				{
					phone.SetActive(false);
				}
				if (Gun != null)
				{
					Gun.SetActive(false);
				}
				SitAfterLooking();
			}
			else if (AniScript.animType == AnimationType.Type.DRINK)
			{
				if (phone != null)
				{
					phone.SetActive(false);
				}
				if (Gun != null)
				{
					Gun.SetActive(false);
				}
				StartCoroutine("LookForward");
				animator.SetInteger("State", 5);
				counter = 0;
			}
			else if (AniScript.animType == AnimationType.Type.PHONE)
			{
				if (phone != null)
				{
					phone.SetActive(true);
				}
				if (Gun != null)
				{
					Gun.SetActive(false);
				}
				StartCoroutine("LookForward");
				animator.SetInteger("State", 4);
				// Ends the call one second early: a stayTime of 5 plays State 11 at 4 s.
				Invoke("cutCall", AniScript.stayTime - 1);
				counter = 0;
			}
			else if (AniScript.animType == AnimationType.Type.IDLE)
			{
				if (phone != null)
				{
					phone.SetActive(false);
				}
				if (Gun != null)
				{
					Gun.SetActive(true);
				}
				StartCoroutine("LookForward");
				animator.SetInteger("State", 2);
				counter = 0;
			}
			else if (AniScript.animType == AnimationType.Type.TALK)
			{
				if (phone != null)
				{
					phone.SetActive(false);
				}
				if (Gun != null)
				{
					Gun.SetActive(false);
				}
				StartCoroutine("LookForward");
				animator.SetInteger("State", 12);
				counter = 0;
			}
			else if (AniScript.animType == AnimationType.Type.LOOKAROUND)
			{
				if (phone != null)
				{
					phone.SetActive(false);
				}
				if (Gun != null)
				{
					Gun.SetActive(true);
				}
				StartCoroutine("LookForward");
				animator.SetInteger("State", 15);
				counter = 0;
			}
		}
		else
		{
			if (HideScript != null)
			{
				TCount = HideScript.stayTime;

				if (HideScript.animType == HidePoint.Type.DUCK)
				{
					if (phone != null)
					{
						phone.SetActive(false);
					}
					if (Gun != null)
					{
						Gun.SetActive(true);
					}
					StartCoroutine("LookForward");
					animator.SetInteger("State", 6);
					counter = 0;
				}
				else if (HideScript.animType == HidePoint.Type.IDLE)
				{
					if (phone != null)
					{
						phone.SetActive(false);
					}
					if (Gun != null)
					{
						Gun.SetActive(true);
					}
					StartCoroutine("LookForward");
					animator.SetInteger("State", 2);
					counter = 0;
				}
				else if (HideScript.animType == HidePoint.Type.CROUCHAIM)
				{
					if (phone != null)
					{
						phone.SetActive(false);
					}
					if (Gun != null)
					{
						Gun.SetActive(true);
					}
					StartCoroutine("LookForward");
					animator.SetInteger("State", 13);
					counter = 0;
				}
				else if (HideScript.animType == HidePoint.Type.STANDAIM)
				{
					if (phone != null)
					{
						phone.SetActive(false);
					}
					if (Gun != null)
					{
						Gun.SetActive(true);
					}
					StartCoroutine("LookForward");
					animator.SetInteger("State", 14);
					counter = 0;
				}
			}
			else
			{
				TCount = AniScript.stayTime;
				if (AniScript.animType == AnimationType.Type.IDLE)
				{
					if (phone != null)
					{
						phone.SetActive(false);
					}
					if (Gun != null)
					{
						Gun.SetActive(true);
					}
					StartCoroutine("LookForward");
					animator.SetInteger("State", 2);
					counter = 0;
				}
			}
		}



	}

	/// <summary>
	/// Lowers the agent to the sitting offset and plays State 3. Standing starts three seconds
	/// before the stay ends, for example at 7 s for a stayTime of 10, and the standing offset
	/// returns 3 s after that.
	/// </summary>
	private void SitAfterLooking()
	{

		if (adjustScript != null)
		{
			adjustScript.setSitOffset(agent);
		}
		StartCoroutine("LookForward");
		animator.SetInteger("State", 3);
		Invoke("StandUpAnim", AniScript.stayTime - 3);

		counter = 0;
	}

	/// <summary>
	/// StartCoroutine runs this up to its first yield immediately, so the caller's pose replaces
	/// the State 2 set here. Each frame it lerps toward the stop's forward until the yaw gap is at
	/// most 1 degree. It holds counter at 0 meanwhile, so the stay is timed from the end of the
	/// turn.
	/// </summary>
	private IEnumerator LookForward()
	{

		targetRotation = Quaternion.LookRotation(currentTarget.transform.forward);
		float rotThreshold = 1f;
		animator.SetInteger("State", 2);
		while (Constants.AngleDiff(transform.rotation.eulerAngles.y, targetRotation.eulerAngles.y) > rotThreshold)
		{
			counter = 0;
			transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * 2);
			yield return null;
		}
	}

	private void StandUpAnim()
	{
		if (adjustScript != null)
		{
			Invoke("setStandupOffset", 3);
		}

		animator.SetInteger("State", 8);
	}

	private void setStandupOffset()
	{
		adjustScript.setStandOffset(agent);
	}

	private void cutCall()
	{
		animator.SetInteger("State", 11);
	}

	/// <summary>
	/// Expires the dwell timer and clears DestSet so the next Update sends the boss to its current
	/// target.
	/// </summary>
	public void GoTowardsRide()
	{
		counter = TCount;
		DestSet = false;	
	}

	public void HaltAnim()
	{
		animator.speed = 0.2f;
	}

}
