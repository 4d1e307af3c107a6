using UnityEngine;

public class LevelScreenBottomBarScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	/// <summary>
	/// Store button handler; MainMenuManager does the actual screen change.
	/// </summary>
	public void  OnStoreButton() {

		MainMenuManager.Instance.OnStoreButtonPressed ();
			
		 
	
	}
}
