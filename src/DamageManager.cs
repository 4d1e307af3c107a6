using System;
using UnityEngine;

/// <summary>
/// The health of a character that can be shot: hp, and the two events of its death. On an enemy
/// that also has an EnemyScript, damage goes through EnemyScript.setDamage, so the kill is counted
/// once, whichever of the two takes the hit.
/// </summary>
public class DamageManager : MonoBehaviour
{
	public int hp = 100;

	/// <summary>Raised once, when hp reaches zero.</summary>
	public event Action<DamageManager> OnEnemyDead;
	/// <summary>Raised once for every character that dies.</summary>
	public static event Action OnEnemyKilled;

	public void ApplyDamage(int damage, Vector3 velocity, float distance)
	{
		ApplyDamage(damage, velocity, distance, 0);
	}

	/// <summary>
	/// velocity is the bullet's direction and distance how far it flew, so the shot came from
	/// position - velocity * distance. The suffix (which hit reaction) is not used here.
	/// </summary>
	public void ApplyDamage(int damage, Vector3 velocity, float distance, int suffix)
	{
		EnemyScript enemy = GetComponent<EnemyScript>();
		if (enemy)
		{
			enemy.setDamage(damage, transform.position - velocity.normalized * distance, false);
		}
		else
		{
			TakeDamage(damage);
		}
	}

	/// <summary>True when damage would bring a living character to zero.</summary>
	public bool WillDie(int damage)
	{
		return hp > 0 && hp <= damage;
	}

	/// <summary>
	/// Lowers hp. Returns true only for the hit that kills, after the death events; a dead
	/// character takes no more damage.
	/// </summary>
	public bool TakeDamage(int damage)
	{
		if (hp <= 0)
		{
			return false;
		}
		hp -= damage;
		if (hp > 0)
		{
			return false;
		}
		if (OnEnemyDead != null)
			OnEnemyDead(this);
		if (OnEnemyKilled != null)
			OnEnemyKilled();
		return true;
	}
}
