// Stand-in for the Unity Standard Assets classes the scripts use, in the modified form they expect
// (a settable CarController.MaxSpeed, WheelEffects.BikeSteering, AeroplaneAiControl.StopHeli), as
// state holders, with the driving reduced to a straight line: a car whose CarAIControl is on goes
// straight ahead at its top speed, an AI aircraft flies straight ahead unless held.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
	public class CarController : MonoBehaviour
	{
		/// <summary>Top speed; the scripts lower it to slow or stop the vehicle.</summary>
		public float MaxSpeed = 200;

		/// <summary>Its AI drives it at its top speed (mph) through its Rigidbody.</summary>
		void FixedUpdate()
		{
			CarAIControl ai = GetComponent<CarAIControl>();
			Rigidbody body = GetComponent<Rigidbody>();
			if (ai && ai.enabled && body) body.velocity = transform.forward * MaxSpeed * 0.44704f;
		}
	}

	public class CarAIControl : MonoBehaviour { }

	public class WheelEffects : MonoBehaviour
	{
		/// <summary>The bike's steering part that this wheel turns; the scripts clear it on a crash.</summary>
		public Transform BikeSteering;
	}
}

namespace UnityStandardAssets.Vehicles.Aeroplane
{
	public class AeroplaneAiControl : MonoBehaviour
	{
		/// <summary>Holds the helicopter in place while set.</summary>
		public bool StopHeli;
		/// <summary>Its cruising speed, m/s.</summary>
		public float Speed = 20;

		void FixedUpdate()
		{
			Rigidbody body = GetComponent<Rigidbody>();
			if (body) body.velocity = StopHeli ? Vector3.zero : transform.forward * Speed;
		}
	}
}

namespace UnityStandardAssets.Characters.FirstPerson
{
	/// <summary>The scripts only import this namespace.</summary>
	public class FirstPersonController : MonoBehaviour { }
}
