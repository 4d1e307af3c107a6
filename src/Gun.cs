using UnityEngine;

/// <summary>
/// A gun the player holds (its model under the gun view): the clip, the rate of fire, the damage
/// and the zoom of the store's gun it is loaded with. A shot is a ray from the player's camera
/// along the crosshair.
/// </summary>
[RequireComponent(typeof(Animator))]
public class Gun : MonoBehaviour
{
	public int Damage, ClipSize, Bullets;
	/// <summary>Seconds between two shots, counted in real time so slow motion does not slow the gun.</summary>
	public float RateOfFire;
	/// <summary>How many times the scope magnifies.</summary>
	public float Zoom = 1;
	public AudioSource fireSound;

	float nextShot;

	/// <summary>Takes the stats of the store's gun gunIndex, with a full clip.</summary>
	public void Load(int gunIndex)
	{
		LoadGunData.GunData data = SingeltonBase<LoadGunData>.Instance.GunDataList[gunIndex];
		Damage = data.GunDamage;
		ClipSize = Bullets = data.GunClipSize;
		RateOfFire = data.GunRateOfFire;
		Zoom = data.GunZoom;
	}

	/// <summary>
	/// Fires one bullet of the clip; an empty clip, or a gun not ready again, does not fire. A miss
	/// still uses the bullet. A living character hit takes the gun's damage, double on a collider
	/// named "Head", which counts as a headshot.
	/// </summary>
	public void Shoot()
	{
		if (Bullets <= 0 || Time.unscaledTime < nextShot)
			return;
		Bullets--;
		nextShot = Time.unscaledTime + RateOfFire;
		GetComponent<Animator>().SetTrigger("Fire");
		Methods.playSound(fireSound);

		Transform aim = GetComponentInParent<FPSController>().FPSCamera.transform;
		RaycastHit hit;
		if (!Physics.Raycast(aim.position, aim.forward, out hit))
			return;
		DamageManager target = hit.collider.GetComponentInParent<DamageManager>();
		if (!target || target.hp <= 0)
			return;
		bool head = hit.collider.name == "Head";
		if (head)
			Constants.HeadShots++;
		EnemyScript enemy = target.GetComponent<EnemyScript>();
		if (enemy)
			enemy.SetIsHeadShot(head);
		target.ApplyDamage(head ? Damage * 2 : Damage, aim.forward, hit.distance);
	}

	/// <summary>Refills the clip.</summary>
	public void Reload()
	{
		Bullets = ClipSize;
		GetComponent<Animator>().SetTrigger("Reload");
	}
}
