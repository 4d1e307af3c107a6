// Stand-in for the Unity Standard Assets classes the scripts use, in the modified form they expect
// (a settable CarController.MaxSpeed, WheelEffects.BikeSteering, AeroplaneAiControl.StopHeli), as
// state holders: nothing drives or flies.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
	public class CarController : MonoBehaviour
	{
		/// <summary>Top speed; the scripts lower it to slow or stop the vehicle.</summary>
		public float MaxSpeed = 200;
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
	}
}

namespace UnityStandardAssets.Characters.FirstPerson
{
	/// <summary>The scripts only import this namespace.</summary>
	public class FirstPersonController : MonoBehaviour { }
}
