/*
 * Toggles this object's Light every blinkTime seconds, forever, and plays LightSound at the world
 * origin each time the light turns back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlinkingLight : MonoBehaviour
{
    
	Light _bullet_light;
    public AudioClip LightSound;
    public float blinkTime = 0.1f;

	void Start(){
		_bullet_light = gameObject.GetComponent<Light> ();
		StartCoroutine (LightOnOff ());
	}
    
	void Update (){
	}
   
	IEnumerator LightOnOff(){
		
		while (true){

			yield return new WaitForSeconds(blinkTime);
            if (_bullet_light.enabled) {
				_bullet_light.enabled= false;
			}
			else 
			{
				_bullet_light.enabled = true;

                // The sound plays only on the off-to-on switch, so with blinkTime 0.1 it plays
                // once every 0.2 s.
                if (LightSound)
                {
                    AudioSource.PlayClipAtPoint(LightSound, Vector3.zero);
                }
            }
	
		}
	}
	
}
