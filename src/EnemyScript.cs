using System;
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// The base of every enemy (soldier, commando, humvee, copter, tank) and of the placed characters
/// the levels script. Its health is the DamageManager's hp. A spawned enemy (onSpawn) walks toward
/// the player and fires once it is close enough; on a Point A to B mission it runs for its exit
/// instead and escapes there. A kill is counted once: the level's remaining units go down (a
/// civilian is not one of them), the death animation plays unless dontPlayDeathAnimation is set,
/// and the death events are raised.
/// </summary>
[RequireComponent(typeof(DamageManager))]
public class EnemyScript : MonoBehaviour
{
	/// <summary>Raised once for each enemy killed.</summary>
	public static event Action OnEnemyKilled;
	/// <summary>Raised when a Point A to B enemy reaches its exit.</summary>
	public static event Action OnEnemyExit;
	/// <summary>Raised once, when this enemy dies.</summary>
	public event Action<EnemyScript> OnEnemyDead;

	public EnemyDO myData;
	public AudioSource deathSound;
	public ModelAnimatorScript animScript;

	public bool IsAlive = true;
	public bool IsDead;
	public bool isSoldier, isCivilian, isVehical, isBiker, isRobotEnemy;
	public bool dontPlayDeathAnimation;

	/// <summary>Whether the last hit was on the head.</summary>
	protected bool isHeadShot;
	bool spawned;

	public float currentHealth
	{
		get { return GetComponent<DamageManager>().hp; }
	}

	void Awake()
	{
		if (animScript == null)
			animScript = GetComponentInChildren<ModelAnimatorScript>();
	}

	/// <summary>
	/// Brings a pooled enemy in with its tuning: full health, alive, and on its way. exit is null
	/// on a Stand and Deliver mission.
	/// </summary>
	public void onSpawn(EnemyDO data, Transform exit)
	{
		myData = new EnemyDO();
		myData.copyValues(data);
		GetComponent<DamageManager>().hp = (int)myData.health;
		IsAlive = true;
		IsDead = false;
		spawned = true;
		StartCoroutine(advance(exit));
	}

	/// <summary>
	/// Moves level with the ground toward the exit, or toward the player until stopDistance. At the
	/// exit the enemy escapes and leaves; near the player it fires every fireRate seconds until it
	/// dies or gameplay is over.
	/// </summary>
	IEnumerator advance(Transform exit)
	{
		Transform goal = exit != null ? exit : getTarget().transform;
		float stop = exit != null ? 0.5f : myData.stopDistance;
		while (IsAlive)
		{
			Vector3 to = goal.position;
			to.y = transform.position.y;
			if (Vector3.Distance(transform.position, to) <= stop)
				break;
			transform.LookAt(to);
			transform.position = Vector3.MoveTowards(transform.position, to, myData.moveSpeed * Time.deltaTime);
			yield return null;
		}
		if (!IsAlive)
			yield break;
		if (exit != null)
		{
			LMC.totalEnemyUnitsInScene--;
			if (OnEnemyExit != null)
				OnEnemyExit();
			Destroy(gameObject);
			yield break;
		}
		OnStartingFire();
		while (IsAlive && !LMC.gameplayOver)
		{
			yield return new WaitForSeconds(myData.fireRate);
			if (IsAlive && !LMC.gameplayOver)
				OnGunFired();
		}
	}

	/// <summary>The player, whom enemies face and fire at.</summary>
	public GameObject getTarget()
	{
		return Methods.getPlayer();
	}

	public void SetIsHeadShot(bool headShot)
	{
		isHeadShot = headShot;
	}

	/// <summary>
	/// Takes damage from a shot fired at from. Returns true when this hit kills: the AI stops, the
	/// level's counts go down, the death animation plays and the death events are raised, all once.
	/// </summary>
	public bool setDamage(float damage, Vector3 from, bool isSticky)
	{
		if (!IsAlive || !GetComponent<DamageManager>().TakeDamage(Mathf.RoundToInt(damage)))
			return false;
		IsAlive = false;
		StopAllCoroutines();
		if (GetComponent<NavMeshAgent>())
			GetComponent<NavMeshAgent>().isStopped = true;
		if (!isCivilian)
		{
			LMC.g_enemyUnitsRemaining--;
			LMC.totalEnemyUnitsInScene--;
			// An endless kill: the wave's and the alive counts go down and the score up; the last
			// one alive brings the next wave (or the move to the next spot).
			if (GameManager.Instance && GameManager.Instance.isEndless)
			{
				Constants.waveEnemiesRemaining--;
				Constants.EndlessScore++;
				GameManager.Instance.hudScript.updateEndlessTexts();
				if (--Constants.TotalEnemiesAlive <= 0)
					GameManager.Instance.InstantiateNextWave();
			}
		}
		if (!dontPlayDeathAnimation)
			playDeathAnimation();
		if (OnEnemyDead != null)
			OnEnemyDead(this);
		if (OnEnemyKilled != null)
			OnEnemyKilled();
		return true;
	}

	/// <summary>Infantry raise their guns; vehicles override this.</summary>
	public virtual void OnStartingFire()
	{
		if (animScript != null)
			animScript.playAnim(ANIMATIONSTATES.Infantry.FIRE);
	}

	/// <summary>A shot at the player, for the enemy's fireDamage.</summary>
	public virtual void OnGunFired()
	{
		getTarget().SendMessage("DamageHealth", myData.fireDamage, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// The death: marked dead, the death sound, and a spawned enemy is cleared away recycleDelay
	/// seconds later. Placed characters stay where they fell.
	/// </summary>
	public virtual void playDeathAnimation()
	{
		IsDead = true;
		Methods.playSound(deathSound);
		if (spawned)
			Destroy(gameObject, myData.recycleDelay);
	}

	/// <summary>Where the killing shot hit, for enemies that burst there.</summary>
	public virtual void setColoredExplosionPosition(Vector3 position)
	{
	}

	/// <summary>The crash of a downed copter, 2 s into its fall.</summary>
	void crashSound()
	{
		Methods.playSound(deathSound);
	}
}
