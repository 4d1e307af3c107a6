/*
 * Shows the level-up popup through MainMenuManager, sets the level text, grants one coin and
 * refreshes the top bar. Start registers this object's tween with the menu after half a second, so
 * the panel methods rely on that having run.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelUpScript : MonoBehaviour {
    public AudioSource levelUpSound;
	private MainMenuManager _menu;
	public Text _LevelNo;
	public Text levelUpReward;



	// Use this for initialization
	IEnumerator Start () {

		yield return new WaitForSeconds(0.5f);
		_menu=MainMenuManager.Instance;
		_menu.LevelUp=GetComponent<AnimateTweenUsingPositionArray>();
     
	}

    public void GetLevelUpPanel()
    {
        if (Constants.ShouldShowLevelUp)
        {
            // Clearing the flag first makes the popup show only once per request.
            Constants.ShouldShowLevelUp = false;

            PreferenceManager.setXP_LEVEL(SingeltonBase<LevelInfoManager>.Instance.UnlockedSniperLevel);

            ShowLevelUpScreen(PreferenceManager.getXP_LEVEL());

        }
    }

	// Update is called once per frame
	void Update () {
	
	}

	public void ShowLevelUpScreen(int level)
	{
	
		_menu.OnLevelUpScreen ();
		_LevelNo.text=level.ToString ();
        // The displayed reward matches the single coin added next.
        levelUpReward.text = "1";
		Constants.incrementPlayerCoins(1);

		if(TopBarScript.Instance!=null)
		{
			TopBarScript.Instance.UpdateLevelUpInTopBar();
			TopBarScript.Instance.UpdatePlayerCoinsInTopBar();
		}


		Methods.playSound (levelUpSound);

	}

	public void  OnProceed() {
		_menu.OnBackButtonPressed ();
	
	}
}
