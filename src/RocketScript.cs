using UnityEngine;

/// <summary>
/// A pooled rocket fired at the player: it flies straight ahead (its launcher turns it toward the
/// player first) and hits the player for its damage on arrival, or goes back to the pool after
/// lifeTime seconds.
/// </summary>
public class RocketScript : MonoBehaviour
{
	public float speed = 60f;
	public float lifeTime = 5f;

	int damage;
	float flown;
	bool flying;

	public void fire(int damage)
	{
		this.damage = damage;
		flown = 0;
		flying = true;
	}

	void Update()
	{
		if (!flying)
			return;
		transform.position += transform.forward * speed * Time.deltaTime;
		flown += Time.deltaTime;
		PlayerScript player = Methods.getPlayer().GetComponent<PlayerScript>();
		bool hit = Vector3.Distance(transform.position, player.transform.position) < 1f;
		if (hit)
			player.setDamage(damage);
		if (hit || flown > lifeTime)
		{
			flying = false;
			this.Recycle();
		}
	}
}
