using UnityEngine;

/// <summary>
/// Position snaps to Train every frame, while rotation eases toward it. A higher speed gives faster
/// catch-up.
/// </summary>
public class FollowTrain : MonoBehaviour {
	public GameObject Train;
	public float speed;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		gameObject.transform.position = Train.transform.position;
		transform.rotation = Quaternion.Lerp (transform.rotation, Train.transform.rotation, Time.deltaTime * speed);
	}
}
