using UnityEngine;
using System.Collections;


public class EmptyScript : MonoBehaviour {

	public GameObject objectToEnable;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Runs as a coroutine for each trigger entry. objectToEnable turns on three seconds after each
	/// entry.
	/// </summary>
	IEnumerator OnTriggerEnter(){

		yield return new WaitForSeconds(3);
		objectToEnable.SetActive (true);
	}
}
