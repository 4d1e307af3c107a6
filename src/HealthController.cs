using UnityEngine;

public class HealthController : MonoBehaviour {

	private Animator anim;
	/// <summary>
	/// Every instance starts at 100, so with a damage of 1 it takes 100 hits.
	/// </summary>
	float Health = 100;
	
	// Use this for initialization
	void Start () {
	anim = GetComponentInChildren<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void DamageHealth(float damage)
	{
		Health -= damage;
		
		Debug.Log (Health);
		// Reaching zero sets State 41 and turns off the sphere collider, which stops further
		// collisions with it.
		if(Health <= 0)
		{
			anim.SetInteger("State", (int)ANIMATIONSTATES.Infantry.DEATH);
			GetComponent<SphereCollider>().enabled=false;
		}
	}
}
