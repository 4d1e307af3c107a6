using UnityEngine;

/// <summary>
/// No behaviour of its own; Start and Update are left empty.
/// </summary>
public class DummyHead : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
			
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
}
