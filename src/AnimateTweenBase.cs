using UnityEngine;
using System;

/// <summary>
/// Tween engine of the UI panels. Animate takes the values from the subclass (InitValues first),
/// then moves from start to end over duration seconds, handing each frame's value to
/// SetCurrentValue, and calls the completion callback once the end is reached. Time runs
/// unscaled, as for NGUI tweens, so panels still move during slow motion or a pause. The values
/// are Vector3s.
/// </summary>
public abstract class AnimateTweenBase : MonoBehaviour
{
	public float duration = 0.5f;

	Action onStart, onComplete;
	float elapsed;
	bool playing;

	public abstract void SetCurrentValue(object val);
	public abstract void InitValues();
	public abstract object GetStart();
	public abstract void SetStart(object val);
	public abstract object GetEnd();
	public abstract void SetEnd(object val);

	/// <summary>Replaces the callbacks of the next Animate; either may be null.</summary>
	public void RegisterCallback(Action onStart, Action onComplete)
	{
		this.onStart = onStart;
		this.onComplete = onComplete;
	}

	public void ResetTime()
	{
		elapsed = 0;
	}

	/// <summary>Starts (or restarts) the tween from where ResetTime left the clock.</summary>
	public void Animate()
	{
		InitValues();
		playing = true;
		if (onStart != null)
			onStart();
	}

	void Update()
	{
		if (!playing)
			return;
		elapsed += Time.unscaledDeltaTime;
		float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
		SetCurrentValue(Vector3.Lerp((Vector3)GetStart(), (Vector3)GetEnd(), t));
		if (t < 1)
			return;
		// The callback may start the next tween on this component, so playing is cleared first.
		playing = false;
		if (onComplete != null)
			onComplete();
	}
}
