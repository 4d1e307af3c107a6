/*
 * Handles the play button: until the gameplay tutorial is finished it logs a tutorial event and
 * loads level 0 through the loading scene; otherwise the menu manager starts play.
 */
using UnityEngine;

public class BottomBarScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void onPlay()
	{
		if(!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial())
		{					
			Constants.EventTutorialString+=":TapPlay";
			Constants.LogGAEvent(Constants.EventTutorialString);				
			
			Constants.LevelType=Sniper3DLevelWindow.LevelType.Level.ToString();	
			SwitchScreenScript.Target= "Level0";	
			FindObjectOfType<Sniper3DLevelManager>().LevelSelected(0);
			Constants.Selected_Level=1;	
			Application.LoadLevel("LoadingScene");
		}
		else
		{
			MainMenuManager.Instance.OnPlayNew();
		}
		
		// The ad is hidden in both branches.
		MainMenuManager.Instance.hideTapdaqAd();
	}
}
