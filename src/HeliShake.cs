/*
 * Makes the object hover with looping eased ping-pong tweens on its local axes. It cancels them
 * all once Constants.KillShotActive or LMC.gameplayOver is set.
 */
using UnityEngine;

public class HeliShake : MonoBehaviour {

	public float shakevalue;
	// Use this for initialization
	void Start () {
		// Y takes 1.00 to 1.99 s per swing; X and Z move 1.5 and 1.2 times shakevalue over 2 s.
		LeanTween.moveLocalY (gameObject, transform.localPosition.y - shakevalue, Random.Range (100, 200) / 100f).setLoopPingPong ().setEase (LeanTweenType.easeInOutSine);
		LeanTween.moveLocalX (gameObject, transform.localPosition.x - 1.5f * shakevalue, 2).setLoopPingPong ().setEase (LeanTweenType.easeInOutSine);
		LeanTween.moveLocalZ (gameObject, transform.localPosition.z - 1.2f * shakevalue, 2).setLoopPingPong ().setEase (LeanTweenType.easeInOutSine);
	}
	
	// Update is called once per frame
	void Update () {
		if(Constants.KillShotActive || LMC.gameplayOver){
			LeanTween.cancel (gameObject);
		}
	}
}
