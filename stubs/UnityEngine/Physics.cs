// Stand-in for UnityEngine's physics: colliders as boxes and spheres in their object's space,
// raycasts against the enabled colliders of active objects with layer masks, and a small step
// that moves rigidbodies (velocity, gravity, forces, kinematic) and sends OnTriggerEnter /
// OnCollisionEnter (and the Exit messages) when colliders start or stop overlapping. No
// collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotation = 112, FreezeAll = 126
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Rigidbody rigidbody => collider?.attachedRigidbody;
		public Transform transform => rigidbody != null ? rigidbody.transform : collider?.transform;
	}

	public struct ContactPoint
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public Collider thisCollider { get; set; }
		public Collider otherCollider { get; set; }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject => collider?.gameObject;
		public ContactPoint[] contacts { get; internal set; }
		public Vector3 relativeVelocity { get; internal set; }
	}

	public class Collider : Component
	{
		bool on = true;
		public bool enabled { get => on; set => on = value; }
		public bool isTrigger;
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
		/// <summary>The local box this collider occupies: centre and half size.</summary>
		internal virtual void LocalBox(out Vector3 centre, out Vector3 half) { centre = Vector3.zero; half = Vector3.one * 0.5f; }
		public Bounds bounds
		{
			get
			{
				LocalBox(out Vector3 c, out Vector3 h);
				Vector3 min = Vector3.one * float.MaxValue, max = Vector3.one * float.MinValue;
				for (int i = 0; i < 8; i++)
				{
					Vector3 p = transform.TransformPoint(c + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
					min = Vector3.Min(min, p); max = Vector3.Max(max, p);
				}
				return new Bounds((min + max) / 2, max - min);
			}
		}
		internal bool Live => on && !destroyed && gameObject != null && !gameObject.isAsset && gameObject.activeInHierarchy;

		public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			if (!Intersect(ray, out float d, out Vector3 n) || d > maxDistance) return false;
			hit = new RaycastHit { point = ray.GetPoint(d), normal = n, distance = d, collider = this };
			return true;
		}

		internal virtual bool Intersect(Ray ray, out float distance, out Vector3 normal)
		{
			LocalBox(out Vector3 c, out Vector3 h);
			Vector3 o = transform.InverseTransformPoint(ray.origin) - c;
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - c - o;
			float tmin = float.MinValue, tmax = float.MaxValue;
			int axis = 0; float sign = 1;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < -h[i] || o[i] > h[i]) { distance = 0; normal = default; return false; } continue; }
				float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
				float s = -1;
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; s = 1; }
				if (t1 > tmin) { tmin = t1; axis = i; sign = s; }
				tmax = Math.Min(tmax, t2);
			}
			distance = 0; normal = default;
			if (tmax < Math.Max(tmin, 0)) return false;
			float tl = tmin < 0 ? 0 : tmin;
			Vector3 local = o + d * tl + c;
			Vector3 world = transform.TransformPoint(local);
			distance = Vector3.Distance(ray.origin, world);
			Vector3 ln = Vector3.zero; ln[axis] = sign;
			normal = transform.TransformDirection(ln);
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override void LocalBox(out Vector3 c, out Vector3 h) { c = center; h = size * 0.5f; }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override void LocalBox(out Vector3 c, out Vector3 h) { c = center; h = Vector3.one * radius; }
		internal override bool Intersect(Ray ray, out float distance, out Vector3 normal)
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			Vector3 c = transform.TransformPoint(center);
			Vector3 oc = ray.origin - c;
			float b = Vector3.Dot(oc, ray.direction), q = oc.sqrMagnitude - r * r, disc = b * b - q;
			distance = 0; normal = default;
			if (disc < 0) return false;
			float t = -b - (float)Math.Sqrt(disc);
			if (t < 0) t = -b + (float)Math.Sqrt(disc);
			if (t < 0) return false;
			distance = t;
			normal = (ray.GetPoint(t) - c).normalized;
			return true;
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2;
		public int direction = 1;
		/// <summary>
		/// Raycasts and the overlap test both treat the capsule as this box, with the radius on two
		/// axes and half the height (never less than the radius) on the direction axis; Unity tests
		/// against the rounded capsule shape itself.
		/// </summary>
		internal override void LocalBox(out Vector3 c, out Vector3 h)
		{
			c = center; h = Vector3.one * radius;
			h[direction] = Math.Max(radius, height / 2);
		}
	}

	public class CharacterJoint : Component { }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1, drag, angularDrag = 0.05f;
		public bool useGravity = true, isKinematic;
		public RigidbodyConstraints constraints;
		public bool freezeRotation
		{
			get => (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation;
			set => constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation;
		}

		public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			switch (mode)
			{
				case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) => AddForce(transform.TransformDirection(force), mode);
		/// <summary>
		/// Torque is divided by mass (or by nothing for VelocityChange), where Unity scales angular
		/// change by the body's inertia tensor.
		/// </summary>
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { if (!isKinematic) angularVelocity += mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? torque / (mode == ForceMode.Impulse ? mass : 1) : torque / mass * Time.fixedDeltaTime; }
		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => AddTorque(transform.TransformDirection(torque), mode);

		internal void Integrate(float dt)
		{
			if (isKinematic) return;
			if (useGravity) velocity += Physics.gravity * dt;
			velocity *= Math.Max(0, 1 - drag * dt);
			Vector3 v = velocity;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
			velocity = v;
			transform.position += v * dt;
			if ((constraints & RigidbodyConstraints.FreezeRotation) != RigidbodyConstraints.FreezeRotation && angularVelocity.sqrMagnitude > 0)
			{
				angularVelocity *= Math.Max(0, 1 - angularDrag * dt);
				transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
			}
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static IEnumerable<Collider> Live() => Engine.AllObjects().Where(g => !g.isAsset && g.activeInHierarchy)
			.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Live);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) => Raycast(new Ray(origin, direction), out hit, float.PositiveInfinity, DefaultRaycastLayers);
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit[] all = RaycastAll(ray, maxDistance, layerMask);
			hit = all.Length > 0 ? all[0] : default;
			return all.Length > 0;
		}
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => RaycastAll(new Ray(origin, direction), maxDistance, layerMask);
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			var hits = new List<RaycastHit>();
			foreach (Collider c in Live())
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.Raycast(ray, out RaycastHit h, maxDistance)) hits.Add(h);
			return hits.OrderBy(h => h.distance).ToArray();
		}

		internal static void ResetState() => touching = new HashSet<(Collider, Collider)>();

		/// <summary>
		/// Pairs are found only by overlap of world-aligned bounds boxes, and overlapping bodies
		/// are never pushed apart or bounced, where Unity tests the true shapes and resolves
		/// contacts.
		/// </summary>
		internal static void Step(float dt)
		{
			foreach (Rigidbody rb in Engine.AllObjects().Where(g => !g.isAsset && g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToArray())
				if (!rb.destroyed) rb.Integrate(dt);
			Collider[] live = Live().ToArray();
			var now = new HashSet<(Collider, Collider)>();
			var bounds = live.ToDictionary(c => c, c => c.bounds);
			for (int i = 0; i < live.Length; i++)
				for (int j = i + 1; j < live.Length; j++)
				{
					Collider a = live[i], b = live[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (ra == null && rb == null || ra != null && ra == rb) continue;
					if (bounds[a].Intersects(bounds[b])) now.Add((a, b));
				}
			foreach (var pair in now) if (!touching.Contains(pair)) Notify(pair.Item1, pair.Item2, true);
			foreach (var pair in touching) if (!now.Contains(pair) && pair.Item1 && pair.Item2) Notify(pair.Item1, pair.Item2, false);
			touching = now;
		}

		static void Notify(Collider a, Collider b, bool enter)
		{
			if (a.isTrigger || b.isTrigger)
			{
				string m = enter ? "OnTriggerEnter" : "OnTriggerExit";
				Deliver(a, m, b); Deliver(b, m, a);
			}
			else
			{
				string m = enter ? "OnCollisionEnter" : "OnCollisionExit";
				Deliver(a, m, MakeCollision(a, b)); Deliver(b, m, MakeCollision(b, a));
			}
		}

		/// <summary>
		/// The single contact is the point on the other collider's bounds box nearest this box's
		/// centre; Unity reports the contact points its solver computes.
		/// </summary>
		static Collision MakeCollision(Collider self, Collider other)
		{
			Vector3 p = other.bounds.ClosestPoint(self.bounds.center);
			Vector3 n = (self.bounds.center - p).normalized;
			Vector3 rv = (other.attachedRigidbody?.velocity ?? Vector3.zero) - (self.attachedRigidbody?.velocity ?? Vector3.zero);
			return new Collision { collider = other, relativeVelocity = rv, contacts = new[] { new ContactPoint { point = p, normal = n, thisCollider = self, otherCollider = other } } };
		}

		static void Deliver(Collider to, string message, object arg)
		{
			if (to.destroyed || to.gameObject == null) return;
			Engine.SendToObject(to.gameObject, message, arg);
			Rigidbody rb = to.attachedRigidbody;
			if (rb != null && rb.gameObject != to.gameObject && !rb.destroyed) Engine.SendToObject(rb.gameObject, message, arg);
		}
	}
}
