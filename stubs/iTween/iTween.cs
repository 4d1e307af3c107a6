// Stand-in for iTween, the tweening component: ScaleTo adds an iTween to the object that eases its
// scale over the given time on scaled time (iTween's default curve, ease-out expo) and then removes
// itself; PutOnPath places an object on a Catmull-Rom curve through the path's points.
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	float time, passed;

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.from = target.transform.localScale;
		tween.to = scale;
		tween.time = time;
	}

	void Update()
	{
		passed += Time.deltaTime;
		float t = time > 0 ? Mathf.Clamp01(passed / time) : 1;
		transform.localScale = from + (to - from) * (t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t));
		if (t >= 1) Destroy(this);
	}

	/// <summary>Percent 0 is the first point and 1 the last; the curve passes through every point.</summary>
	public static void PutOnPath(GameObject target, Transform[] path, float percent)
	{
		int last = path.Length - 1;
		Vector3 P(int i) => path[Mathf.Clamp(i, 0, last)].position;
		if (last < 1) { target.transform.position = P(0); return; }
		float u = Mathf.Clamp01(percent) * last;
		int s = Mathf.Min((int)u, last - 1);
		float t = u - s;
		Vector3 a = P(s - 1), b = P(s), c = P(s + 1), d = P(s + 2);
		target.transform.position = 0.5f * (2 * b + (c - a) * t + (2 * a - 5 * b + 4 * c - d) * (t * t) + (3 * b - a - 3 * c + d) * (t * t * t));
	}
}
