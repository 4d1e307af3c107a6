/*
 * Runs a fire particle: fire sets a texture chosen by index, the orientation and full scale, then
 * moves the object forward each frame. Meanwhile LeanTween shrinks it to zero over recycleTime and
 * then recycles it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class FireEffectParticleScript : MonoBehaviour {

	public float recycleTime;

	public float movementSpeed;
	public Material currentMaterial;
	public Texture[] fireTextures;

	public void fire(Vector3 angle, int matId) {
		currentMaterial.mainTexture = fireTextures [matId];
		transform.eulerAngles = angle;
		StartCoroutine (fireCoroutine ());
		transform.localScale = Vector3.one;
		LeanTween.scale (gameObject, Vector3.zero, recycleTime).setOnComplete(onScaleComplete);
	}
	void onScaleComplete() {
		this.Recycle ();
	}
	IEnumerator fireCoroutine() {
		while (true) {
			yield return new WaitForEndOfFrame ();
			transform.position += transform.forward * movementSpeed * Time.deltaTime;
			yield return Methods._sync (this);
		}
	}
}
