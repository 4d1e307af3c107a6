/*
 * Forwards a back press to the main menu manager, then blocks all further button clicks through a
 * shared flag for one second.
 */
using UnityEngine;
using System.Collections;

public class BackButtonScript : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void OnBack()
	{
		
		if (Constants.CanClickButton) 
		{		
					
					MainMenuManager.Instance.OnBackButtonPressed();
			Constants.CanClickButton=false;
			
			
			StartCoroutine(SetCanClick());
		}
		
	}	 
	
	
	IEnumerator SetCanClick()
	{
		yield return new WaitForSeconds(1f);
		Constants.CanClickButton= true;
	}
}
