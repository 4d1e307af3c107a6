/*
 * Makes a civilian panic or a soldier start shooting after a death, depending on isSequenceLevel.
 * Otherwise it listens to thief's OnEnemyDead while enabled and calls SetTCount(0) on _civilian
 * _timetoPanic seconds after the death. On sequence levels it waits 2 seconds, then polls
 * activateShootingOnDeathOf's health and enables shooting on this object's PrisonerBehaviour once
 * that health is 0 or less.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SudoPanic : MonoBehaviour
{
	public DamageManager thief;
	public PrisonerBehaviour _civilian;
	public EnemyScript activateShootingOnDeathOf;
	public bool isSequenceLevel;
	public float _timetoPanic=2;
	void Start ()
	{
		if (isSequenceLevel)
			StartCoroutine ("AcivateAfterDeath");
	}
	void OnEnable ()
	{
		// Paired with the removal in OnDisable so the handler is not left subscribed while this
		// component is disabled.
		if (!isSequenceLevel)
			thief.OnEnemyDead += OnDeathOfTheif;
	}

	void OnDisable ()
	{
		if (!isSequenceLevel)
			thief.OnEnemyDead -= OnDeathOfTheif;
	}

	// Update is called once per frame
	void Update ()
	{

	}

	void OnDeathOfTheif (DamageManager theif)
	{
		Invoke ("_panicCivilian", _timetoPanic);
	}

	private void _panicCivilian ()
	{
		_civilian.SetTCount (0);
	}

	IEnumerator AcivateAfterDeath ()
	{
		yield return new WaitForSeconds (2);
		// Checked every 0.1 seconds until the health reaches 0 or below.
		while (activateShootingOnDeathOf.currentHealth > 0) {
			yield return new WaitForSeconds (0.1f);
		}

		ActivateSoldier ();
	}

	void ActivateSoldier ()
	{
		PrisonerBehaviour prisioner = transform.GetComponent<PrisonerBehaviour> ();
		prisioner.canShoot = true;
		prisioner.ShootMode = true;
	}

}
