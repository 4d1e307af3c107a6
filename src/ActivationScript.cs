/*
 * Turns on this object's PrisonerBehaviour, either through activateObject or once the watched
 * DamageManager's hp reaches zero. One second later it makes the object panic if
 * is_shooting_to_active is set. Activation by death also points each listed ally's ShootingTarget
 * at this object.
 */
using UnityEngine;
using System.Collections;

public class ActivationScript : MonoBehaviour {
	public PrisonerBehaviour[] alliesToActivate;
	public bool is_shooting_to_active;
	public bool ActivateOnDeath;
	public DamageManager DeathOf;
	public EnemyType Type;
	
	public enum EnemyType{
		Soldier
	}
	
	// Use this for initialization
	void Start () {
		if(ActivateOnDeath) StartCoroutine("AcivateAfterDeath");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	IEnumerator AcivateAfterDeath(){
		yield return new WaitForSeconds(2);
		// The check starts 2 s in, then runs every 0.1 s until hp is 0 or below.
		while (DeathOf.hp>0) {
			yield return new WaitForSeconds(0.1f);
		}
		
		if(Type == EnemyType.Soldier)
			ActivateSoldier();
		
	}
	
	void ActivateSoldier(){
		transform.GetComponent<PrisonerBehaviour> ().enabled = true;
		
		if (alliesToActivate != null) {
			foreach (PrisonerBehaviour p in alliesToActivate) {
				p.ShootingTarget = transform;
			}
		}
		Invoke ("PanicOn", 1f);
	}
	
	void PanicOn(){
		if (is_shooting_to_active)
			transform.GetComponent<PrisonerBehaviour> ().Panic ();
	}
	
	
	public void activateObject()
	{
		transform.GetComponent<PrisonerBehaviour>().enabled = true;
		Invoke ("PanicOn", 1f);
	}
}
