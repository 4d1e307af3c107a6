/*
 * Sets this object's Animator State to 2 when a collider tagged Bomb hits it.
 */
using UnityEngine;

public class CivilianDeath : MonoBehaviour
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
			gameObject.GetComponent<Animator>().SetInteger("State", 2);
		}
	}
}
