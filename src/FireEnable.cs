using UnityEngine;

public class FireEnable : MonoBehaviour {
	// Use this for initialization
    public MouseLook Controller;
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void EnableFire()
	{
	}
}
