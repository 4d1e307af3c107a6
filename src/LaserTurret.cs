using UnityEngine;

/// <summary>
/// A machine enemy's laser: once started it fires at the player every fireRate seconds, for
/// damage, until the machine under it is destroyed or gameplay is over.
/// </summary>
public class LaserTurret : MonoBehaviour
{
	public bool start;
	public float fireRate = 2f;
	public float damage = 5f;

	float timer;

	void Update()
	{
		DamageManager machine = GetComponentInChildren<DamageManager>();
		if (!start || LMC.gameplayOver || machine && machine.hp <= 0)
			return;
		timer += Time.deltaTime;
		if (timer < fireRate)
			return;
		timer = 0;
		Methods.getPlayer().SendMessage("DamageHealth", damage, SendMessageOptions.DontRequireReceiver);
	}
}
