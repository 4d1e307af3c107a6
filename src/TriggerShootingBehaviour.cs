using System;
using UnityEngine;

public class TriggerShootingBehaviour : MonoBehaviour
{
	private void Start()
	{

	}

	private void OnTriggerEnter (Collider other)
	{
		PrisonerBehaviour p = other.GetComponent<PrisonerBehaviour>();
		// Only objects with a PrisonerBehaviour that can shoot react. Anything else passing
		// through is ignored.
		if (p && p.canShoot)
		{
			// set the enemy current target as the player
			p.ShootMode=true;
			p.Panic();

			// Trigger the uncontrolled camera panic for SFX
			UnityEngine.Object.FindObjectOfType<MouseLook>().TriggerPanic();
		}
	}

	private void Update()
	{

	}
}
