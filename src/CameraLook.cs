using UnityEngine;

public class CameraLook : MonoBehaviour {

	Camera cam;
	// Use this for initialization
	void Start () {
		cam = Camera.main;
	}
	
	// Update is called once per frame
	void Update () {
		// The camera is cached once at Start. The forward axis is turned toward it every frame.
		transform.LookAt (cam.transform);
	}
}
