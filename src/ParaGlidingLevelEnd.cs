/*
 * Spawns Explosion half a unit above each enemy-tagged collider entering the trigger, then
 * disables this collider 0.5 s later.
 */
using System;
using UnityEngine;

public class ParaGlidingLevelEnd : MonoBehaviour
{
	public GameObject Explosion;

	private void Start()
	{

	}

	private void Update()
	{

	}

	private void OnTriggerEnter (Collider collision)
	{
		if (collision.gameObject.tag.Equals("enemy"))
		{
			Invoke("doneColllision", 0.5f);
			
			Instantiate(Explosion, new Vector3(collision.transform.position.x, collision.transform.position.y + 0.5f, collision.transform.position.z), Quaternion.identity);
		}
	}


	private void doneColllision()
	{
		GetComponent<Collider>().enabled = false;
	}
}
