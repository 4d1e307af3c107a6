/*
 * Shows a rate-us prompt and handles its three buttons. After a 0.2 s delay, Start registers this
 * object's tween with the main menu. The prompt is scheduled 3 s later only when returning from
 * levels, the latest level is above 6, and the player has not rated. Yes and Don't-show set the
 * rated flag, and Yes also opens the store page and grants 30 coins.
 */
using UnityEngine;
using System.Collections;

public class RateUsScript : MonoBehaviour {
	public AnimateTweenUsingPositionArray self;
	private MainMenuManager menu;
	IEnumerator Start () {
        yield return new WaitForSeconds(0.2f);
        menu = MainMenuManager.Instance;
		menu.RateUs = GetComponent<AnimateTweenUsingPositionArray>();
		if(Constants.isComingFromLevels && !PreferenceManager.HasRatedUs && PreferenceManager.getLatestLevel() > 6){
			// The counter is checked before it is incremented, so the prompt appears on the first,
			// third, fifth… qualifying return (counter 0, 2, 4).
			if(Constants.ShouldRateUsShow % 2 == 0)
				Invoke("ShowRateUsScreen",3f);
			Constants.ShouldRateUsShow++;	
		}
	}
	
	public void ShowRateUsScreen(){
		menu.onRateUs();
		GetComponent<AudioSource>().Play();
	}
	
	public void OnYes(){
		menu.SetIgnoreInput(false);
		Application.OpenURL("market://details?id=com.example.stickman.zombie.sniper");
		PreferenceManager.HasRatedUs = true;
		Constants.incrementPlayerCoins(30);
		menu.OnBackButtonPressed();
	}
	
	public void OnMayBe(){
		menu.SetIgnoreInput(false);
		menu.OnBackButtonPressed();
	}
	
	public void OnDontShow(){
		menu.SetIgnoreInput(false);
		PreferenceManager.HasRatedUs = true;
		menu.OnBackButtonPressed();
	}
}
