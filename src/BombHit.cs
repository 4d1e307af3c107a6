/*
 * Releases every Rigidbody constraint on this object when a collider tagged Bomb hits it.
 */
using UnityEngine;

public class BombHit : MonoBehaviour
{
	private void Start()
	{

	}

	private void Update()
	{

	}

	private void OnCollisionEnter (Collision other)
	{
		if (other.collider.gameObject.tag == "Bomb") {
			gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		}
	}
}
