/*
 * Steers toward Target with a NavMeshAgent while the agent is enabled. The first time the bomber
 * is within minDistanceToExplode of Target, it spawns Explosion, applies 999 damage to its own
 * EnemyScript and applies 999 damage to the first PlayerScript found.
 */
using UnityEngine;
using UnityEngine.AI;

public class SuicideBomber : MonoBehaviour
{

	public GameObject Explosion;
	public float minDistanceToExplode;
	private float _distWithTarget;
	public GameObject Target;
	public bool hasExploded;
	private NavMeshAgent nMA;

	void Start ()
	{
		nMA = GetComponent<NavMeshAgent> ();
	}
	// Update is called once per frame
	void Update ()
	{
		if (nMA.enabled) {
			nMA.SetDestination (Target.transform.position);
		}
		// hasExploded is set before the effects run, so the explosion fires at most once.
		if (!hasExploded)
		if (Vector3.Distance (transform.position, Target.transform.position) < minDistanceToExplode) {
			hasExploded = true;

			Instantiate (Explosion, transform.position, Quaternion.identity);
			GetComponent<EnemyScript>().setDamage(999, transform.position, false);
			FindObjectOfType<PlayerScript>().setDamage(999);
		}
	}
}
