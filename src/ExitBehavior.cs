using System;
using UnityEngine;

/// <summary>
/// The way out of a mission whose target must not get away: a living enemy reaching this trigger
/// ends the mission (OnGameOver).
/// </summary>
public class ExitBehavior : MonoBehaviour
{
	public static event Action OnGameOver;

	void OnTriggerEnter(Collider other)
	{
		DamageManager enemy = other.GetComponentInParent<DamageManager>();
		if (other.CompareTag("enemy") && enemy && enemy.hp > 0 && !LMC.gameplayOver)
		{
			LMC.gameplayOver = true;
			if (OnGameOver != null)
				OnGameOver();
		}
	}
}
