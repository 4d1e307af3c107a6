using UnityEngine;

/// <summary>
/// The easing formulas of the UI transitions: the value between from and to after time t of a
/// pass that lasts duration, along the chosen curve. t is clamped to the pass, so the end value
/// is exact.
/// </summary>
public static class Easing
{
	public static float changeValue(float from, float to, float t, float duration, EaseType ease)
	{
		return from + (to - from) * curve(duration > 0 ? Mathf.Clamp01(t / duration) : 1, ease);
	}

	public static Vector3 changeVector3(Vector3 from, Vector3 to, float t, float duration, EaseType ease)
	{
		return from + (to - from) * curve(duration > 0 ? Mathf.Clamp01(t / duration) : 1, ease);
	}

	/// <summary>
	/// The share of the way covered at fraction x of the pass (0 at the start, 1 at the end). Back
	/// overshoots past 1 before settling; Bounce falls in with three rebounds.
	/// </summary>
	static float curve(float x, EaseType ease)
	{
		const float back = 1.70158f;
		switch (ease)
		{
			case EaseType.easeInQuad: return x * x;
			case EaseType.easeOutQuad: return 1 - (1 - x) * (1 - x);
			case EaseType.easeInOutQuad: return x < 0.5f ? 2 * x * x : 1 - 2 * (1 - x) * (1 - x);
			case EaseType.easeInCubic: return x * x * x;
			case EaseType.easeOutCubic: return 1 - Mathf.Pow(1 - x, 3);
			case EaseType.easeInOutCubic: return x < 0.5f ? 4 * x * x * x : 1 - 4 * Mathf.Pow(1 - x, 3);
			case EaseType.easeInSine: return 1 - Mathf.Cos(x * Mathf.PI / 2);
			case EaseType.easeOutSine: return Mathf.Sin(x * Mathf.PI / 2);
			case EaseType.easeInOutSine: return (1 - Mathf.Cos(x * Mathf.PI)) / 2;
			case EaseType.easeInExpo: return x == 0 ? 0 : Mathf.Pow(2, 10 * x - 10);
			case EaseType.easeOutExpo: return x == 1 ? 1 : 1 - Mathf.Pow(2, -10 * x);
			case EaseType.easeInOutExpo:
				if (x == 0 || x == 1) return x;
				return x < 0.5f ? Mathf.Pow(2, 20 * x - 10) / 2 : 1 - Mathf.Pow(2, 10 - 20 * x) / 2;
			case EaseType.easeInBack: return x * x * ((back + 1) * x - back);
			case EaseType.easeOutBack: return 1 + (x - 1) * (x - 1) * ((back + 1) * (x - 1) + back);
			case EaseType.easeOutBounce:
				if (x < 1 / 2.75f) return 7.5625f * x * x;
				if (x < 2 / 2.75f) { x -= 1.5f / 2.75f; return 7.5625f * x * x + 0.75f; }
				if (x < 2.5f / 2.75f) { x -= 2.25f / 2.75f; return 7.5625f * x * x + 0.9375f; }
				x -= 2.625f / 2.75f; return 7.5625f * x * x + 0.984375f;
			default: return x;
		}
	}
}
