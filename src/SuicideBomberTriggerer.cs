/*
 * A trigger volume that arms a suicide bomber. On the first entry by a collider tagged "Vehicle",
 * it enables the bomber's PrisonerBehaviour and calls Panic on it one second later.
 */
using UnityEngine;

public class SuicideBomberTriggerer : MonoBehaviour
{
	bool firstTimeEntered;
	public SuicideBomber _suicideBomber;
	private PrisonerBehaviour _pbSuicideBomber;
	public float sizeOfGizmo = 1;

	// Use this for initialization
	void Start ()
	{
		// Cached at Start, so _suicideBomber must have a PrisonerBehaviour.
		_pbSuicideBomber = _suicideBomber.GetComponent<PrisonerBehaviour>();
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnTriggerEnter (Collider other)
	{
		if (!firstTimeEntered)
			if (other.gameObject.CompareTag ("Vehicle")) {
				// Later entries are ignored once this flag is set.
				firstTimeEntered = true;
				_pbSuicideBomber.enabled = true;
				Invoke("PanicOn", 1);
			}
	}

	void PanicOn()
	{
		_pbSuicideBomber.Panic ();
	}

	void OnDrawGizmos ()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawSphere (transform.position, sizeOfGizmo);
	}
}
