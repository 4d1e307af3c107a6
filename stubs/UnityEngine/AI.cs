// Stand-in for UnityEngine.AI.NavMeshAgent: there is no nav mesh; the agent moves its transform
// in a straight line toward its destination at its speed each frame, turning to face the way it
// goes when updateRotation is on, and stops within stoppingDistance.
using System;

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour, ITicking
	{
		Vector3 target;
		bool hasTarget, stopped;
		public float speed = 3.5f, acceleration = 8, stoppingDistance, baseOffset;
		public bool updateRotation = true, updatePosition = true;
		public Vector3 velocity { get; set; }
		public Vector3 destination { get => hasTarget ? target : transform.position; set => SetDestination(value); }
		public bool SetDestination(Vector3 p) { target = p; hasTarget = true; return true; }
		public bool isStopped { get => stopped; set => stopped = value; }
		static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0, v.z);

		void ITicking.Tick()
		{
			if (!hasTarget || stopped || !updatePosition) { velocity = Vector3.zero; return; }
			Vector3 to = target - transform.position;
			float dist = Flat(to).magnitude;
			if (dist <= Math.Max(stoppingDistance, 0.01f)) { velocity = Vector3.zero; return; }
			float step = Math.Min(speed * Time.deltaTime, dist - stoppingDistance);
			Vector3 dir = Flat(to).normalized;
			transform.position += dir * step;
			velocity = Time.deltaTime > 0 ? dir * (step / Time.deltaTime) : Vector3.zero;
			if (updateRotation && dir.sqrMagnitude > 0) transform.rotation = Quaternion.LookRotation(dir);
		}
	}
}
