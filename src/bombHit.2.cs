/*
 * On any trigger contact, plays the attached sound and deals 1000 damage at the bomb's position to
 * objects tagged enemy that have a DamageManager.
 */
using UnityEngine;

public class bombHit : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}

	void OnTriggerEnter(Collider other) {
		GetComponent<AudioSource> ().Play ();
		if (other.gameObject.tag == "enemy" && (other.gameObject.GetComponent<DamageManager>())) {
			other.gameObject.GetComponent<DamageManager>().ApplyDamage(1000, transform.position,0f);
		}
	}
}
