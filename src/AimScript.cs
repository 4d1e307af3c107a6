/*
 * Turns this object while the left mouse button is held, each frame adding the mouse movement
 * since the last frame to the X and Y Euler angles and holding Z at zero.
 */
using UnityEngine;

public class AimScript : MonoBehaviour {

	public float moveSpeed;

	private bool isMouseDown;
	private Vector3 curPos;
	private Vector3 prevPos;
	private Vector3 differenceVect;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			isMouseDown = true;
			// Seeding curPos on press makes the first held frame's difference zero; a later move
			// from x 100 to 110 lowers the X angle by 10.
			curPos = Input.mousePosition;
		}

		if (Input.GetMouseButtonUp (0)) {
			isMouseDown = false;
		}

		if (isMouseDown) {
			prevPos = curPos;
			curPos = Input.mousePosition;
			differenceVect = prevPos - curPos;

			Vector3 t = transform.eulerAngles;
			transform.eulerAngles = new Vector3 (t.x + differenceVect.x, t.y + differenceVect.y, 0);
		}
	}
}
