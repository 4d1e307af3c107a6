// Stand-in for LeanTween, the tweening library: real tweens of position, scale and rotation that the
// frame loop advances once a frame, with the easing curves, delays, loops and completion callbacks the
// scripts set. The start value is read when the tween starts (after its delay). The easing curves are
// the standard formulas, written here.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { easeInQuad, easeOutQuad, easeInOutCubic, easeOutSine, easeInOutSine, easeInBack, easeOutBack, easeSpring }

/// <summary>One tween; each set call returns it so the calls chain.</summary>
public class LTDescr
{
	internal enum Kind { Move, MoveLocal, Scale, Rotate, RotateLocal }
	internal GameObject target;
	internal Kind kind;
	internal int axis = -1;
	internal Vector3 from, to;
	internal float time, passed, delay;
	internal bool started, backward, pingPong;
	internal int legs;
	internal Func<float, float> ease = t => t;
	internal Action onComplete;
	/// <summary>Runs on unscaled time, so it keeps going while the game is slowed or paused.</summary>
	public bool useEstimatedTime;

	public LTDescr setEase(LeanTweenType type) { ease = LeanTween.Ease(type); return this; }
	public LTDescr setDelay(float seconds) { delay = seconds; return this; }
	public LTDescr setOnComplete(Action action) { onComplete = action; return this; }
	/// <summary>Goes to the end and back, forever unless setRepeat limits the runs.</summary>
	public LTDescr setLoopPingPong() { pingPong = true; if (legs == 0) legs = -1; return this; }
	/// <summary>Starts again from the start value at each end, forever unless setRepeat limits the runs.</summary>
	public LTDescr setLoopClamp() { pingPong = false; if (legs == 0) legs = -1; return this; }
	/// <summary>The number of runs in all (each way of a ping-pong is one run).</summary>
	public LTDescr setRepeat(int count) { legs = count; return this; }
	public LTDescr setUseEstimatedTime(bool on) { useEstimatedTime = on; return this; }

	Vector3 Current()
	{
		Transform t = target.transform;
		switch (kind)
		{
			case Kind.Move: return t.position;
			case Kind.MoveLocal: return t.localPosition;
			case Kind.Scale: return t.localScale;
			case Kind.Rotate: return t.eulerAngles;
			default: return t.localEulerAngles;
		}
	}

	void Begin()
	{
		from = Current();
		if (axis >= 0) { float end = to[axis]; to = from; to[axis] = end; }
		else if (kind == Kind.Rotate || kind == Kind.RotateLocal)
			to = from + new Vector3(Mathf.DeltaAngle(from.x, to.x), Mathf.DeltaAngle(from.y, to.y), Mathf.DeltaAngle(from.z, to.z));
		started = true;
	}

	void Apply(float ratio)
	{
		Vector3 v = from + (to - from) * ease(ratio);
		if (axis >= 0 && kind != Kind.Rotate && kind != Kind.RotateLocal) { float a = v[axis]; v = Current(); v[axis] = a; }
		Transform t = target.transform;
		switch (kind)
		{
			case Kind.Move: t.position = v; break;
			case Kind.MoveLocal: t.localPosition = v; break;
			case Kind.Scale: t.localScale = v; break;
			case Kind.Rotate: t.eulerAngles = v; break;
			default: t.localEulerAngles = v; break;
		}
	}

	/// <summary>Advances one frame; true once the tween has ended.</summary>
	internal bool Tick()
	{
		float dt = useEstimatedTime ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!started)
		{
			delay -= dt;
			if (delay > 0) return false;
			dt = -delay;
			Begin();
		}
		passed += dt;
		if (passed >= time)
		{
			if (legs == 0 || legs > 0 && --legs == 0) { Apply(backward ? 0 : 1); return true; }
			passed = time > 0 ? Math.Min(passed - time, time) : 0;
			if (pingPong) backward = !backward;
		}
		float r = time > 0 ? passed / time : 1;
		Apply(backward ? 1 - r : r);
		return false;
	}
}

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();

	static LeanTween()
	{
		Engine.FrameHooks.Add(Update);
		Engine.ResetHooks.Add(tweens.Clear);
	}

	static void Update()
	{
		foreach (LTDescr d in tweens.ToArray())
		{
			if (!tweens.Contains(d)) continue;
			if (d.target == null) { tweens.Remove(d); continue; }
			if (!d.Tick()) continue;
			tweens.Remove(d);
			if (d.onComplete != null) Engine.Guard(d.onComplete);
		}
	}

	static LTDescr Add(GameObject go, LTDescr.Kind kind, int axis, Vector3 to, float time)
	{
		var d = new LTDescr { target = go, kind = kind, axis = axis, to = to, time = time };
		tweens.Add(d);
		return d;
	}

	public static LTDescr move(GameObject go, Vector3 to, float time) => Add(go, LTDescr.Kind.Move, -1, to, time);
	public static LTDescr moveX(GameObject go, float to, float time) => Add(go, LTDescr.Kind.Move, 0, Vector3.one * to, time);
	public static LTDescr moveY(GameObject go, float to, float time) => Add(go, LTDescr.Kind.Move, 1, Vector3.one * to, time);
	public static LTDescr moveLocalX(GameObject go, float to, float time) => Add(go, LTDescr.Kind.MoveLocal, 0, Vector3.one * to, time);
	public static LTDescr moveLocalY(GameObject go, float to, float time) => Add(go, LTDescr.Kind.MoveLocal, 1, Vector3.one * to, time);
	public static LTDescr moveLocalZ(GameObject go, float to, float time) => Add(go, LTDescr.Kind.MoveLocal, 2, Vector3.one * to, time);
	public static LTDescr scale(GameObject go, Vector3 to, float time) => Add(go, LTDescr.Kind.Scale, -1, to, time);
	/// <summary>Turns the world angles the short way to the given ones.</summary>
	public static LTDescr rotate(GameObject go, Vector3 to, float time) => Add(go, LTDescr.Kind.Rotate, -1, to, time);
	public static LTDescr rotateLocal(GameObject go, Vector3 to, float time) => Add(go, LTDescr.Kind.RotateLocal, -1, to, time);
	public static LTDescr rotateY(GameObject go, float to, float time) => Add(go, LTDescr.Kind.Rotate, 1, Vector3.one * to, time);
	public static LTDescr rotateZ(GameObject go, float to, float time) => Add(go, LTDescr.Kind.Rotate, 2, Vector3.one * to, time);

	/// <summary>Stops every tween of the object where it is, without completion callbacks.</summary>
	public static void cancel(GameObject go) => tweens.RemoveAll(d => d.target == go);

	internal static Func<float, float> Ease(LeanTweenType type)
	{
		const float s = 1.70158f;
		switch (type)
		{
			case LeanTweenType.easeInQuad: return t => t * t;
			case LeanTweenType.easeOutQuad: return t => t * (2 - t);
			case LeanTweenType.easeInOutCubic: return t => t < 0.5f ? 4 * t * t * t : 1 - (2 - 2 * t) * (2 - 2 * t) * (2 - 2 * t) / 2;
			case LeanTweenType.easeOutSine: return t => Mathf.Sin(t * Mathf.PI / 2);
			case LeanTweenType.easeInOutSine: return t => (1 - Mathf.Cos(t * Mathf.PI)) / 2;
			case LeanTweenType.easeInBack: return t => t * t * ((s + 1) * t - s);
			case LeanTweenType.easeOutBack: return t => (t - 1) * (t - 1) * ((s + 1) * (t - 1) + s) + 1;
			case LeanTweenType.easeSpring: return t => (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1 - t, 2.2f) + t) * (1 + 1.2f * (1 - t));
			default: return t => t;
		}
	}
}
