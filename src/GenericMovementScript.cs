using System;
using UnityEngine;

/// <summary>
/// Flies an enemy aircraft once the mission has begun. PlaneRotate circles the player at speed
/// degrees a second; PlaneFlyBy flies straight passes of passLength and turns about after each;
/// HeliHover flies to its hover point. Coming into firing position, it raises OnStartFiring and
/// starts its cannons (a helicopter's fire until the player dies; a fly-by's cannons are stopped
/// and reloaded at each turn).
/// </summary>
public class GenericMovementScript : MonoBehaviour
{
	public enum MovementType { PlaneRotate, PlaneFlyBy, HeliHover }

	public static event Action<MovementType> OnStartFiring;

	public MovementType movementType;
	public float speed = 30f;
	public float passLength = 400f;
	public Transform hoverPoint;

	GenericCannonScript[] cannons;
	Vector3 passStart;
	bool firing;

	void Start()
	{
		cannons = GetComponentsInChildren<GenericCannonScript>();
		passStart = transform.position;
	}

	void Update()
	{
		if (!Constants.BeginPressed)
			return;
		switch (movementType)
		{
			case MovementType.PlaneRotate:
				transform.RotateAround(Methods.getPlayer().transform.position, Vector3.up, speed * Time.deltaTime);
				startFiring();
				break;
			case MovementType.PlaneFlyBy:
				transform.position += transform.forward * speed * Time.deltaTime;
				if (Vector3.Distance(transform.position, passStart) < passLength)
				{
					startFiring();
					break;
				}
				transform.Rotate(0, 180, 0);
				passStart = transform.position;
				firing = false;
				foreach (GenericCannonScript cannon in cannons)
				{
					cannon.stopFire();
					cannon.resetCannon();
				}
				break;
			case MovementType.HeliHover:
				transform.position = Vector3.MoveTowards(transform.position, hoverPoint.position, speed * Time.deltaTime);
				if (transform.position == hoverPoint.position)
					startFiring();
				break;
		}
	}

	void startFiring()
	{
		if (firing)
			return;
		firing = true;
		if (OnStartFiring != null)
			OnStartFiring(movementType);
		foreach (GenericCannonScript cannon in cannons)
		{
			if (movementType == MovementType.HeliHover)
				cannon.hcFire();
			else
				cannon.planeFire(movementType);
		}
	}
}
