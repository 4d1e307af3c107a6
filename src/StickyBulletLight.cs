/*
 * Blinks the Light on this object every 0.1 scaled seconds from Start onward, playing LightSound
 * at the world origin each time the light turns on. explode spawns explosion_Prefab at this object
 * and plays ExplosionSound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StickyBulletLight : MonoBehaviour
{
	public GameObject explosion_Prefab;
	public AudioClip LightSound;
	public AudioClip ExplosionSound;
	private Light _bullet_light;

	void Start ()
	{
		// Requires a Light on the same GameObject.
		_bullet_light = gameObject.GetComponent<Light> ();
		StartCoroutine (LightOnOff ());
	}

	void Update ()
	{
	}

	private IEnumerator LightOnOff ()
	{
		while (true) {
			yield return new WaitForSeconds (.1f);
			if (_bullet_light.enabled)
				_bullet_light.enabled = false;
			else {
				_bullet_light.enabled = true;
				AudioSource.PlayClipAtPoint (LightSound, Vector3.zero);
			}
		}
	}
	public void explode(){
		Instantiate (explosion_Prefab, transform.position, Quaternion.identity);
		AudioSource.PlayClipAtPoint (ExplosionSound, Vector3.zero);
	}
}
