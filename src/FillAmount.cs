using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FillAmount : MonoBehaviour
{
	float fill1 = 0.0f;
	float fill2 = 0.0f;

	float max1 = 1f;
	float max2 = 1f;

	bool Animate1 = true;
	bool Animate2 = true;
	public Image Cross1;
	public Image Cross2;

	// Use this for initialization
	void Start()
	{
		// The coroutines are started by name so that StopCoroutine can stop them by the same name;
		// OnEnable has already started one, so it is stopped first and only one runs.
		StopCoroutine ("animate");
		StartCoroutine ("animate");
	}

	private void OnEnable(){
		StartCoroutine ("animate");
	}

	/// <summary>
	/// Each step adds 0.015 every 0.01 seconds, so it takes about 67 steps to fill. Cross1 stays
	/// full while Cross2 fills, and then animate2 clears both.
	/// </summary>
	public IEnumerator animate()
	{

		while (Animate1) {

			Cross1.fillAmount = fill1;

			if (fill1 >= 1.0f) {
				Animate1 = false;
				Animate2 = true;
				fill1 = 0.0f;
				StartCoroutine ("animate2");
				yield return new WaitForSeconds (1);
			}

			fill1 += 0.015f;
			yield return new WaitForSeconds (.01f);
		}

	}

	IEnumerator animate2(){
		while (Animate2) {

			Cross2.fillAmount = fill2;

			if (fill2 >= 1.0f) {

				fill2 = 0.0f;
				fill1 = 0.0f;
				Cross2.fillAmount = fill2;
				Cross1.fillAmount = fill1;

				Animate1 = true;
				Animate2 = false;
				StartCoroutine ("animate");
				StopCoroutine ("animate2");
				yield return new WaitForSeconds (1);
			}

			fill2 += 0.015f;
			yield return new WaitForSeconds (.01f);
		}
	}
}
