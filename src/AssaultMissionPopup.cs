/*
 * When the menu loads straight after gameplay, and the unlocked sniper level has just reached the
 * assault unlock level while assault level 1 is still current, shows a prompt and animates the
 * assault button. The button moves to position 1, enlarges after 2 seconds, and returns to
 * position 0 at normal size 3 seconds later; one second after that the prompt is hidden.
 */
using UnityEngine;
using System.Collections;

public class AssaultMissionPopup : MonoBehaviour {
	
	public GameObject		AssaultPromptBG;
	public AnimateTweenUsingPositionArray AssaultButton;
	
	void Start () 
	{
		if (Constants.isComingFromGameplay) 
		{
			if (SingeltonBase<LevelInfoManager>.Instance.UnlockedSniperLevel == SingeltonBase<LevelInfoManager>.Instance.UnlockAssaultMissionsAt && SingeltonBase<LevelInfoManager>.Instance.UnlockedAssaultLevel == 1) 
			{
				AssaultPromptBG.SetActive(true);
				StartCoroutine(scaleAndRepositionAssaultButton());
			}
		}
	}
	
	void Update () {
	
	}

	IEnumerator scaleAndRepositionAssaultButton()
	{
		AssaultButton.MoveToPostion(1,false,0f);
		yield return new WaitForSeconds(2f);
		iTween.ScaleTo(AssaultButton.gameObject, new Vector3(2f, 2f, 2f), 0.7f);
		// Invoke finds the method by its name, so renaming AnimateAssaultButton without changing
		// this string stops the return step.
		Invoke ("AnimateAssaultButton", 3f);
		
	}
	
	public void AnimateAssaultButton()
	{
		AssaultButton.MoveToPostion(0,false,0f);
		iTween.ScaleTo(AssaultButton.gameObject, new Vector3(1f, 1f, 1f), 1f);
		Invoke ("DisableBG", 1f);
	}

	void DisableBG()
	{
		AssaultPromptBG.SetActive (false);
	}
}
