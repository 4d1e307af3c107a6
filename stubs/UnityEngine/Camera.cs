// Stand-in for UnityEngine.Camera: a perspective (or orthographic) projection from its transform,
// with fieldOfView and Screen.width/height, so that screen points, rays and world points convert
// both ways as in Unity. Nothing is drawn.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, orthographicSize = 5;
		public bool orthographic;
		public float[] layerCullDistances = new float[32];
		public bool layerCullSpherical;

		public static Camera main => Engine.FindObjects(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");
		/// <summary>
		/// The aspect is always the screen's width over its height and cannot be set, unlike Unity,
		/// where a script may assign Camera.aspect.
		/// </summary>
		public float aspect => (float)Screen.width / Screen.height;

		float HalfHeight(float depthAlong) => orthographic ? orthographicSize : depthAlong * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);

		public Vector3 WorldToViewportPoint(Vector3 world)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			float hh = HalfHeight(orthographic ? 1 : Math.Abs(l.z) < 1e-6f ? 1e-6f : l.z);
			if (!orthographic && l.z < 0) hh = -hh;
			hh = Math.Abs(hh) < 1e-9f ? 1e-9f : hh;
			float x = l.x / (hh * aspect), y = l.y / hh;
			if (!orthographic && l.z < 0) { x = -x; y = -y; }
			return new Vector3((x + 1) / 2, (y + 1) / 2, l.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 v = WorldToViewportPoint(world);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float hh = HalfHeight(v.z);
			Vector3 l = new Vector3((v.x * 2 - 1) * hh * aspect, (v.y * 2 - 1) * hh, v.z);
			return transform.position + transform.rotation * l;
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
		public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		public Ray ViewportPointToRay(Vector3 v)
		{
			if (orthographic) return new Ray(ViewportToWorldPoint(new Vector3(v.x, v.y, 0)), transform.forward);
			Vector3 far = ViewportToWorldPoint(new Vector3(v.x, v.y, 1));
			// The ray starts at the camera's own position, while Unity starts it on the near clip
			// plane. The direction is the same.
			return new Ray(transform.position, far - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 s) => ViewportPointToRay(ScreenToViewportPoint(s));
	}
}
