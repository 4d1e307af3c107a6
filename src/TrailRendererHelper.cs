/*
 * Each time the object is enabled, the trail is cleared by setting its time to zero for one frame
 * and then restoring the saved time.
 */
using UnityEngine;
using System.Collections;


[RequireComponent(typeof(TrailRenderer))]
public class TrailRendererHelper : MonoBehaviour 
{
	
	protected TrailRenderer mTrail = null;
	protected float mTime = 0.0f;
	// Use this for initialization
	
	void Awake()
	{
		mTrail = gameObject.GetComponent<TrailRenderer>();
		if (null == mTrail)
		{
			return;
		}
		
		// Awake runs before the first OnEnable, so the original trail time is saved before it is
		// ever zeroed.
		mTime = mTrail.time;
	}
	
	void OnEnable()
	{
		if (null == mTrail)
		{
			return;
		}
		StartCoroutine(ResetTrails());
	}
	
	IEnumerator ResetTrails()
	{
		mTrail.time = 0.0f;
		yield return new WaitForEndOfFrame();
		mTrail.time = mTime;
	}
}
