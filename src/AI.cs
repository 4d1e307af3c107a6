using UnityEngine;

public class AI : MonoBehaviour {

	public Transform target;
	/// <summary>
	/// The destination is reassigned every frame so the agent keeps chasing a moving target.
	/// </summary>
	public UnityEngine.AI.NavMeshAgent self;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		self.destination = target.transform.position;
	}
}
