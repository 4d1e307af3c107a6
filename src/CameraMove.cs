/*
 * Moves the object with the arrow keys at 10 units per second: left and right move it diagonally
 * across the ground plane, and up and down change its height.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {
	private  float 	posX;
	private  float 	posZ;
	private	 float posY;
	private int		camera_velocity = 10;
	// Use this for initialization
	void Start () {
		// Position is tracked in these fields, so any move made by other code is overwritten the
		// next time an arrow key is held.
		posX		= transform.position.x;
		posY		= transform.position.y;
		posZ		= transform.position.z;

	}

	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.LeftArrow))
		{
			// Holding Left for 0.5 seconds gives x minus 5 and z plus 5.
			posX -= camera_velocity*Time.deltaTime;
			posZ += camera_velocity*Time.deltaTime;
			transform.position = new Vector3(posX ,posY ,posZ);
		}
		if(Input.GetKey(KeyCode.RightArrow))
		{
			posX += camera_velocity*Time.deltaTime;
			posZ -= camera_velocity*Time.deltaTime;
			transform.position = new Vector3(posX ,posY ,posZ);
		}
		if(Input.GetKey(KeyCode.UpArrow))
		{
			posY += camera_velocity*Time.deltaTime;
			transform.position = new Vector3(posX ,posY ,posZ);
		}
		if(Input.GetKey(KeyCode.DownArrow))
		{
			posY -= camera_velocity*Time.deltaTime;
			transform.position = new Vector3(posX ,posY ,posZ);
		}
	}
}
