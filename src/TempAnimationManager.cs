/*
 * Drives the "Shoot" and "Reload" animator bools from inspector toggles in a repeating cycle: it
 * sets the enabled bools, clears both after 0.1 seconds, and allows the next cycle after another
 * second.
 */
using UnityEngine;
using System.Collections;

public class TempAnimationManager : MonoBehaviour
{
	public bool shoot, reload;
	private Animator anim;

	private bool canClick = true;

	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The flag stays false while setCanClick runs, so only one cycle is in flight at a time.
		if (canClick) {
			canClick = false;

			if (shoot) {
				anim.SetBool ("Shoot", true);
			}
			if (reload) {
				anim.SetBool ("Reload", true);
			}

			StartCoroutine (setCanClick ());
		}
	}

	private IEnumerator setCanClick ()
	{
		yield return new WaitForSeconds (0.1f);
		anim.SetBool ("Shoot", false);
		anim.SetBool ("Reload", false);
		yield return new WaitForSeconds (1f);
		canClick = true;
	}
}
