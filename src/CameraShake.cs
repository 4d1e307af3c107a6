using UnityEngine;

/// <summary>
/// Shakes its camera while enabled: for duration seconds of real time the camera jitters by up
/// to amount around where it was, then it settles back and the component switches itself off.
/// </summary>
public class CameraShake : MonoBehaviour
{
	public float duration = 0.5f;
	public float amount = 0.1f;

	Vector3 origin;
	float timeLeft;

	void OnEnable()
	{
		origin = transform.localPosition;
		timeLeft = duration;
	}

	void Update()
	{
		timeLeft -= Time.unscaledDeltaTime;
		if (timeLeft > 0)
		{
			transform.localPosition = origin + Random.insideUnitSphere * amount;
			return;
		}
		transform.localPosition = origin;
		enabled = false;
	}
}
