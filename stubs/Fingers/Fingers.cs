// Stand-in for the Fingers gestures kit (namespace DigitalRubyShared): FingersScript reads the taps in
// UnityEngine.Input each frame while its object is active (a touch, or the mouse when no finger is
// down, released close to where it went down) and hands them to its tap gestures, whose StateUpdated
// then reports Ended at the tap's point.
using System.Collections.Generic;
using UnityEngine;

namespace DigitalRubyShared
{
	public enum GestureRecognizerState { Possible, Ended }

	public delegate void GestureRecognizerStateUpdatedDelegate(GestureRecognizer gesture);

	public class GestureRecognizer
	{
		public GestureRecognizerState State { get; protected set; }
		/// <summary>Screen point of the gesture, in pixels.</summary>
		public float FocusX { get; protected set; }
		public float FocusY { get; protected set; }
		public event GestureRecognizerStateUpdatedDelegate StateUpdated;

		protected void SetState(GestureRecognizerState state)
		{
			State = state;
			if (StateUpdated != null) Engine.Guard(() => StateUpdated?.Invoke(this));
		}
	}

	public class TapGestureRecognizer : GestureRecognizer
	{
		internal void Tapped(Vector2 at)
		{
			FocusX = at.x; FocusY = at.y;
			SetState(GestureRecognizerState.Ended);
			State = GestureRecognizerState.Possible;
		}
	}

	public class FingersScript : MonoBehaviour
	{
		/// <summary>How far, in pixels, a press may move and still count as a tap.</summary>
		const float TapSlop = 20;
		static FingersScript instance;
		readonly List<GestureRecognizer> gestures = new List<GestureRecognizer>();
		readonly Dictionary<int, Vector2> pressedAt = new Dictionary<int, Vector2>();
		Vector2 mouseDownAt;

		/// <summary>The scene's FingersScript, made on first use if there is none.</summary>
		public static FingersScript Instance
		{
			get
			{
				if (instance == null) instance = FindObjectOfType<FingersScript>();
				if (instance == null) instance = new GameObject("FingersScript").AddComponent<FingersScript>();
				return instance;
			}
		}

		public void AddGesture(GestureRecognizer gesture) { if (!gestures.Contains(gesture)) gestures.Add(gesture); }

		void Update()
		{
			Vector2? tap = null;
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch t = Input.GetTouch(i);
				if (t.phase == TouchPhase.Began) pressedAt[t.fingerId] = t.position;
				else if (t.phase == TouchPhase.Ended && pressedAt.TryGetValue(t.fingerId, out Vector2 at) && (t.position - at).magnitude <= TapSlop) tap = t.position;
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) pressedAt.Remove(t.fingerId);
			}
			if (Input.touchCount == 0)
			{
				if (Input.GetMouseButtonDown(0)) mouseDownAt = Input.mousePosition;
				if (Input.GetMouseButtonUp(0) && ((Vector2)Input.mousePosition - mouseDownAt).magnitude <= TapSlop) tap = Input.mousePosition;
			}
			if (tap.HasValue)
				foreach (GestureRecognizer g in gestures.ToArray())
					if (g is TapGestureRecognizer tapGesture) tapGesture.Tapped(tap.Value);
		}
	}
}
