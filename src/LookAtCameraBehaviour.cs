using UnityEngine;

public class LookAtCameraBehaviour : MonoBehaviour 
{

        // Use this for initialization
        void Start () 
        {
        }
	
	// Update is called once per frame
	void Update () 
        {
                // Camera.current is set only while a camera renders, so the main camera is used;
                // frames with no main camera are skipped.
                if(Camera.main == null)
                {
                        return;
                }
		// Using its own y means it only turns about the vertical axis, with no tilt.
		transform.LookAt (new Vector3(Camera.main.transform.position.x, transform.position.y, Camera.main.transform.position.z));
	}
}
