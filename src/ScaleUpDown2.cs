/*
 * Pulses the object's scale to scaleUpValue and back in a 1 s ping-pong loop. If an
 * AnimateTweenUsingPositionArray2 is present, its InAnimation plays first and pulsing starts 1.5 s
 * later.
 */
using UnityEngine;

public class ScaleUpDown2 : MonoBehaviour
{
	public float scaleUpValue = 1.3f;

	private AnimateTweenUsingPositionArray2 _tweener;

	private void Start()
	{
		_tweener = GetComponent<AnimateTweenUsingPositionArray2>();
		if (_tweener)
		{
			_tweener.InAnimation();
			Invoke("StartScale", 1.5f);
		}
		else
		{
			LeanTween.scale(gameObject, new Vector3(scaleUpValue, scaleUpValue, scaleUpValue), 1f).setLoopPingPong();
		}
	}

	private void StartScale()
	{
		LeanTween.scale(gameObject,new Vector3(scaleUpValue, scaleUpValue, scaleUpValue),1f).setLoopPingPong();
	}


	private void Update()
	{

	}
}
