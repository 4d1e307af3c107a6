/*
 * Plays CarCollision on each collision with a TrafficCar-tagged collider, if a source is assigned.
 */
using UnityEngine;

public class CollisionAudio : MonoBehaviour
{
	public AudioSource CarCollision;

	private void Start()
	{

	}

	private void Update()
	{

	}
	
	private void OnCollisionEnter (Collision other)
	{
		if (other.collider.gameObject.tag == "TrafficCar" && CarCollision != null) {

			CarCollision.Play();
		}
	}
}
