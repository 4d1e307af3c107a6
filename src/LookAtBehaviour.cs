using UnityEngine;

public class LookAtBehaviour : MonoBehaviour 
{
	public Transform Target;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Does nothing without a Target, otherwise it faces the Target every frame.
		if(Target != null)
		{
			transform.LookAt (Target);
		}
	}
}
