/*
 * Shows the boss prompt and animates the boss button once, after gameplay, when the unlocked
 * sniper level equals the boss unlock level, boss level 1 is current and the boss tutorial flag is
 * unset. The button moves out, grows after 2 seconds with an unlock sound, then returns and
 * shrinks 3 seconds later, and the prompt is hidden a second after.
 */
using UnityEngine;
using System.Collections;

public class BossPoPup : MonoBehaviour {

	public GameObject		BossPromptBG;
	public AnimateTweenUsingPositionArray		BossButton;
	
	void Start () 
	{
		if (Constants.isComingFromGameplay) 
		{
			if (SingeltonBase<LevelInfoManager>.Instance.UnlockedSniperLevel == SingeltonBase<LevelInfoManager>.Instance.UnlockBossAt && SingeltonBase<LevelInfoManager>.Instance.UnlockedBossLevel == 1 && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughBossTutorial()) 
			{
				BossPromptBG.SetActive(true);
				StartCoroutine(scaleAndRepositionBossButton());
				// The flag is saved right away, so later visits skip the prompt even if this
				// animation chain is interrupted.
				Sniper3DTutorialPreferenceManager.SetHasBeenThroughBossTutorial(true);
			}
		}
	}
	
	void Update () {
	
	}

	IEnumerator scaleAndRepositionBossButton()
	{
		BossButton.MoveToPostion(1,false,0f);
		yield return new WaitForSeconds(2f);
		iTween.ScaleTo(BossButton.gameObject, new Vector3(2f, 2f, 2f), 0.7f);
		
		// The sound is skipped when no SoundManager instance exists.
		if(SoundManager.GetInstance())
			SoundManager.GetInstance().Play(SoundManager.Sound.MissionTypeUnlockSound);
		
		Invoke ("AnimateBossButton", 3f);
	}
	
	public void AnimateBossButton()
	{
		BossButton.MoveToPostion(0,false,0f);
		iTween.ScaleTo(BossButton.gameObject, new Vector3(1f, 1f, 1f), 1f);
		Invoke ("DisableBG", 1f);
	}

	void DisableBG()
	{
		BossPromptBG.SetActive (false);
	}
}
