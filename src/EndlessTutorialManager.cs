/*
 * Plays a one-time animated prompt pointing at the endless mode button. It runs when the player
 * returns from gameplay, endless mode has just unlocked at the current sniper level, and the
 * endless mode level has been played at most once. It then records in preferences that the prompt
 * was shown, so it does not repeat.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndlessTutorialManager : MonoBehaviour {

	public GameObject EndlessPromptBG;
	public AnimateTweenUsingPositionArray EndlessButton;

	// Use this for initialization
	void Start () {
		if(SingeltonBase<LevelInfoManager>.Instance.TimesPlayedEndlessLevel <= 1
			&& SingeltonBase<LevelInfoManager>.Instance.UnlockedSniperLevel == SingeltonBase<LevelInfoManager>.Instance.UnlockEndlessAt
			&& Constants.isComingFromGameplay && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughEndlesspopupTutorial()){

				StartCoroutine(scaleAndRepositionEndlessButton());
				Sniper3DTutorialPreferenceManager.SetHasBeenThroughEndlesspopupTutorial(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}

	/// <summary>
	/// In order: the background shows and the button moves to position 1. After 2 s the button
	/// grows to double size and the unlock sound plays. After another second AnimateEndlessButton
	/// returns it to position 0 at normal size, and the background hides 1 s later.
	/// </summary>
	IEnumerator scaleAndRepositionEndlessButton(){

		EndlessPromptBG.SetActive(true);
		EndlessButton.MoveToPostion(1, false, 0);
		
		yield return new WaitForSeconds(2f);
		iTween.ScaleTo(EndlessButton.gameObject, new Vector3(2f,2f,2f), 0.7f);
		if (SoundManager.GetInstance())
		{
			SoundManager.GetInstance().Play(SoundManager.Sound.MissionTypeUnlockSound);
		}
		Invoke("AnimateEndlessButton", 1.0f);

	}

	public void AnimateEndlessButton()
	{
		EndlessButton.MoveToPostion(0, false, 0);
		iTween.ScaleTo(EndlessButton.gameObject, new Vector3(1f,1f,1f), 1.0f);
		Invoke("DisableBG", 1.0f);

	}

	void DisableBG()
	{
		EndlessPromptBG.SetActive(false);

	}


}
