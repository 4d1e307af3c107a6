/*
 * Runs a pooled projectile: Fired returns it to PoolingSystem after timeOut seconds. A collision
 * spawns a pooled impact effect turned to the contact normal and damages a PlayerScript on
 * Player-tagged objects, or otherwise any HealthController. It then returns the bullet to the pool
 * at once.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour {

	public float damage =1;
	public float timeOut = 3;
	
	public bool isFiredByPlayed;
	private AudioSource _Audio;
	
	public GameObject explosionParticle;
	public GameObject explosionParticle_Water;


	void Awake()
	{
		_Audio = GetComponent<AudioSource>();
	}
	
	void Start () {
	}
	
	void OnEnable () {
	
	}

	void Fired() {
		// Fired() is the initiator of the bullet : the bullet is removed after timeOut seconds
		Invoke ("KillObject", timeOut);
	}

	void OnCollisionEnter(Collision target) {
		ContactPoint contact = target.contacts[0];
		Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);

		// A hit on a collider named Water00 uses the water effect only when one is assigned.
		if(target.collider.name.Equals("Water00") && explosionParticle_Water!=null)
		{
			PoolingSystem.Instance.InstantiateAPS(explosionParticle_Water.name, contact.point, rot).SendMessage("Awake");
		}
		else
		{
			PoolingSystem.Instance.InstantiateAPS(explosionParticle.name, contact.point, rot).SendMessage("Awake");
		}

		if(target.gameObject.CompareTag("Player"))
			target.gameObject.GetComponent<PlayerScript>().DamageHealth(damage);
		else
		{
			HealthController health = target.gameObject.GetComponent<HealthController>();
			if(health != null)
				health.DamageHealth(damage);
		}

		KillObject();
		
	}

	void KillObject() {
		// Return the bullet to the pool
		ParticleEmitter particleEmitter = gameObject.GetComponentInChildren<ParticleEmitter>();
		if(particleEmitter != null)
		{
		}
		
		ParticleAnimator particleAnim = gameObject.GetComponentInChildren<ParticleAnimator>();
		if(particleAnim != null)
		{
		}
		
		// Dropping the pending timeout keeps it from firing after the bullet has already gone back
		// to the pool.
		CancelInvoke ("KillObject");

		PoolingSystem.DestroyAPS(gameObject);
		
	}
}
