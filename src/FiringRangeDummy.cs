using System;
using UnityEngine;

/// <summary>
/// A firing-range target. Shot down, it counts as one of the level's units, and OnDummyHit lets the
/// spawner check whether the range is cleared.
/// </summary>
[RequireComponent(typeof(DamageManager))]
public class FiringRangeDummy : MonoBehaviour
{
	public static event Action OnDummyHit;

	void OnEnable()
	{
		GetComponent<DamageManager>().OnEnemyDead += shotDown;
	}

	void OnDisable()
	{
		GetComponent<DamageManager>().OnEnemyDead -= shotDown;
	}

	void shotDown(DamageManager dummy)
	{
		LMC.g_enemyUnitsRemaining--;
		if (OnDummyHit != null)
			OnDummyHit();
	}
}
