/*
 * When a Vehicle-tagged collider enters the trigger, calls activateObject on the ActivationScript
 * of EnemyToActivate.
 */
using System;
using UnityEngine;

public class EnforceEnemyBehavior : MonoBehaviour
{
	public GameObject EnemyToActivate;
	

	private void Start()
	{

	}

	private void Update()
	{

	}

	private void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag.Equals ("Vehicle")) {
			EnemyToActivate.GetComponent<ActivationScript>().activateObject();
		}
	}
}
