using UnityEngine;

public class AdjustNavmeshOffset : MonoBehaviour {

	/// <summary>
	/// Base offsets applied to the NavMeshAgent: 0.05 when standing and 0.34 when sitting, by
	/// default.
	/// </summary>
	public float StandingOffset = 0.05f;
	public float SittingOffset = 0.34f;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setSitOffset(UnityEngine.AI.NavMeshAgent agent){
		agent.baseOffset = SittingOffset;
	}

	public void setStandOffset(UnityEngine.AI.NavMeshAgent agent){
		agent.baseOffset = StandingOffset;
	}
		
}
