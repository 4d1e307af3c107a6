using UnityEngine;

public class Floater : MonoBehaviour 
{
	public float degreesPerSecond = 15.0f;
	public float amplitude = 0.5f;
	public float frequency = 1f;
	Vector3 posOffset = new Vector3 ();
	Vector3 tempPos = new Vector3 ();
	// Use this for initialization
	void Start ()
	{
		// The start position is the centre of the bob, so moving the object elsewhere later is
		// overwritten every frame.
		posOffset = transform.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
		tempPos = posOffset;
		// With frequency 1 the sine completes one cycle every 2 seconds, swinging amplitude above
		// and below the start height.
		tempPos.y += Mathf.Sin (Time.time * Mathf.PI * frequency) * amplitude;
		transform.position = tempPos;
	}
}
