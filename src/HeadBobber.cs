/*
 * Bobs the object up and down on a sine wave around the height it had in Start.
 */
using UnityEngine;

public class HeadBobber : MonoBehaviour
{
	private float timer = 0.0f;

	public float bobbingSpeed = 0.18f;
	public float bobbingAmount = 0.2f;
	private float midpoint = 2.0f;
	// Use this for initialization
	void Start()
	{
			midpoint = this.transform.position.y;
	}
	
	// Update is called once per frame
	void Update()
	{
				float waveslice = 0.0f;
				Vector3 v = this. transform.position;

				 // The timer grows by bobbingSpeed each frame, so bob speed depends on frame rate,
				 // and it wraps at 2π. The swing is twice bobbingAmount, which is ±0.4 units at
				 // the defaults.
				 waveslice = Mathf.Sin(timer);
				 timer = timer + bobbingSpeed;
				 if (timer > Mathf.PI * 2)
				 {
				     timer = timer - (Mathf.PI * 2);
				 }
				 if (waveslice != 0f)
				 {
				     float translateChange = waveslice * bobbingAmount;
				     
				     v.y = midpoint + translateChange * 2f;
				 } else {
				     v.y = midpoint;
				 }

				 this. transform.position = v;
	}
}
