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
                // Camera.current can be null outside rendering, so those frames are skipped.
                if(Camera.current == null)
                {
                        return;
                }
		// Using its own y means it only turns about the vertical axis, with no tilt.
		transform.LookAt (new Vector3(Camera.current.transform.position.x, transform.position.y, Camera.current.transform.position.z));
	}
}
