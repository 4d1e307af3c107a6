using UnityEngine;

/// <summary>
/// On a character that can be shot: what a bullet of the gun in hand would do to it.
/// </summary>
public class AS_BulletHiter : MonoBehaviour
{
	/// <summary>The gun's damage for a hit there, double on a collider named "Head", as the gun deals it.</summary>
	public int GetExpectedDamage(RaycastHit hit, Vector3 shooterPosition)
	{
		int damage = FindObjectOfType<GunHanddle>().CurrentGun.Damage;
		return hit.collider.name == "Head" ? damage * 2 : damage;
	}
}
