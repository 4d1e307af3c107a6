/*
 * Runs the main-menu screens as a stack of undo steps. Each handler that opens a screen animates
 * its panels in and pushes a MenuAct whose MenuPop handlers play the reverse animations.
 * OnBackButtonPressed and OnPlayNew pop the top act through PopMenuAct to undo it. Start publishes
 * the singleton, creates the stack and schedules InitiateMainMenu, which either restores the level
 * screen after gameplay or shows the opening menu. Repeated taps are throttled by canClick: a
 * handler clears it and the SetCanClick coroutine sets it back after ClickWait seconds, also
 * re-enabling the shared Constants.CanClickButton.
 */
using com.briririo.assets.scripts;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class MainMenuManager : MonoBehaviour {

	public GameObject waitingBG;

	/// <summary>
	/// Undo steps for open screens, newest on top. The stack is created in Start, so pushing or
	/// popping before Start runs would hit a null reference.
	/// </summary>
	private Stack<MenuAct> _menuActStack;
	public AnimateTweenUsingPositionArray MainMenuBottomBar;
	public AnimateTweenUsingPositionArray LevelScreenBottomBar;
	public NewStoreScript StoreMenu;
	public AnimateTweenUsingPositionArray BackButton, TopBar, BG, Energy, LevelsEpisode, LevelModes, SpeciaOfferPanel, RateUs, LevelUp, IAPScreen, CongratsPanel, RewardedVideoAcceptancePanel,rewardedAdButton;
	public Text SnierNameOnCongratsPanel,SniperNameOnRewardedVideoPanel;
	private bool isEnergyView,isHealthView,isLeaderboardView;
	public bool isIAPView;
	public TextMesh position,killCount;
	private int leaderboardStatus;
	private LevelData data;
	/// <summary>
	/// Set by OnEnergyPressed and SetIgnoreInput; within this class only SetIgnoreInput can clear
	/// it.
	/// </summary>
	private bool ignoreInput;
	private bool isOnConnectingScreen;
	public static MainMenuManager Instance;
	private IAPScreenManager IAPHandler;
    private bool isShowingConnectingForLeaderboard;
    /// <summary>
    /// Seconds SetCanClick waits before taps are accepted again.
    /// </summary>
    private float ClickWait = 1.0f;
    private bool canClick = true;
    private bool loadingEnergy;

	public void SetIgnoreInput(bool ignore)
	{
		ignoreInput = ignore;
	}
	// Use this for initialization
	void Start () {
		Instance = this;
		_menuActStack = new Stack<MenuAct> ();
		// InitiateMainMenu is scheduled only when the scene switch targeted the menu. It runs one
		// second later, by which time the stack exists and is empty unless a handler has pushed an
		// act in the meantime.
		if (SwitchScreenScript.Target=="Menu")
		{
			Invoke("InitiateMainMenu",1f);
		}
        canClick = true;
	}
    IEnumerator CheckAdLoad()
    {
        yield return new WaitForSeconds(1);
    }

    public void LoadMenuItems()
    {
        // Same check as Start but with a three-second delay; if both Start and this method
        // schedule it, InitiateMainMenu runs twice.
        if (SwitchScreenScript.Target == "Menu")
        {
            Invoke("InitiateMainMenu", 3f);
        }
    }
    private void OnEnable()
    {
        InAppHandler.AdStatusRecieved += AdStatus;
    }
    /// <summary>
    /// A true status marks ads as removed, which makes AdManager's load and show calls return
    /// early, and then calls hideAdmob; a false status changes nothing.
    /// </summary>
    private void AdStatus(bool status)
    {
        print("Ad Status = " + status);
        if (status)
        {
            PreferenceManager.AdsRemoved = true;
            AdManager.hideAdmob();
        }
    }
    public void InitiateMainMenu()
    {
		try {

            if (SoundManager.GetInstance())
                SoundManager.GetInstance().Play(SoundManager.Sound.MENU_BG);
            
			Constants.Bullet_Fired = 0;
			Constants.IsLevelSelected = false;
			if (Constants.isComingFromGameplay) {
				// The episode follows progress: a latest level above 9 selects episode 2, so 10
				// gives 2 and 9 gives 1.
				if(PreferenceManager.getLatestLevel()>9)
					Constants.CURRENT_EPISODE =2;
				else
					Constants.CURRENT_EPISODE =1;
					// Despite its indentation this check sits outside the else and runs for both
					// episodes. With exactly one act stacked, OnPlayNew pops it and opens the
					// level screen; otherwise the back button is also shown and the level-up panel
					// is requested.
					if(_menuActStack.Count==1)
					{
						if(MainMenuBottomBar)
							MainMenuBottomBar.OutAnimation ();
						// OnPlayNew does nothing while canClick is false, so a tap within the last
						// ClickWait seconds suppresses this restore.
						OnPlayNew ();
						
						if (TopBar)
							TopBar.InAnimation ();
					}
					else
					{
						OnPlayNew ();
						
						if (TopBar)
							TopBar.InAnimation ();
						
						if (BackButton)
							BackButton.InAnimation ();
						
						if (MainMenuBottomBar)
							MainMenuBottomBar.OutAnimation ();
						
						callLevelUppanel ();
					}

				// Cleared so that a later InitiateMainMenu call takes the opening-menu path.
				Constants.isComingFromGameplay = false;
				Constants.isComingFromLevels = false;
            }
			else {
				if (TopBar)
					TopBar.InAnimation ();
				
	            if (MainMenuBottomBar)
	                MainMenuBottomBar.InAnimation();
				
				if(rewardedAdButton)
					rewardedAdButton.InAnimation();

                // Until the gameplay tutorial is done, the first Button under the bottom bar
                // scales toward 1.1 times unit size over half a second and back, ping-ponging
                // without end.
                if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial())
                    LeanTween.scale(MainMenuBottomBar.GetComponentInChildren<Button>().gameObject, Vector3.one * 1.1f, .5f).setLoopPingPong();
                // This base act hides the bottom bar when it is popped, for example by OnPlayNew.
                MenuAct menuAct = new MenuAct();
	            menuAct.MenuPop += () =>
	            {
	                MainMenuBottomBar.OutAnimation();
	            };

	            PushMenuAct(menuAct);
			}
        }
		catch(System.Exception ex)
		{
			Debug.LogError("Error "+ex);
		}
    }

	void callLevelUppanel()
	{
		if (LevelUp) {
			LevelUpScript LevelUpMenu = LevelUp.GetComponent<LevelUpScript> ();
			if (LevelUpMenu)
				LevelUpMenu.GetLevelUpPanel ();
		}
	}

    void PushMenuAct(MenuAct _menuAct)
    {
        _menuActStack.Push(_menuAct);
    }

    public void PopMenuAct()
    {
        // With an empty stack, a back press does nothing.
        if (_menuActStack.Count != 0)
        {
            // The act leaves the stack before PopMenu runs, so it is gone even if its handlers
            // throw.
            _menuActStack.Pop().PopMenu();
        }
    }
    /// <summary>
    /// Not throttled by canClick; the pushed act brings the top bar back and hides the rate panel.
    /// </summary>
    public void onRateUs()
    {
        RateUs.InAnimation();
        TopBar.OutAnimation();

        MenuAct menuAct = new MenuAct();
        menuAct.MenuPop += () =>
        {
            TopBar.InAnimation();
            RateUs.OutAnimation();
        };
        PushMenuAct(menuAct);
    }

    public void OnIAPGetCoins()
    {
        if (canClick)
        {
            canClick = false;
            StartCoroutine(SetCanClick());
            // Opens only the coins panel and not IAPScreen itself; OnAdCoinsPressed opens both.
            IAPHandler = IAPScreen.GetComponent<IAPScreenManager>();
            IAPHandler.CoinsPanel.InAnimation();
            MenuAct menuAct = new MenuAct();
            menuAct.MenuPop += () =>
            {
                IAPHandler.CoinsPanel.OutAnimation();
            };

            PushMenuAct(menuAct);
        }
    }

    public void OnIAPGetCash()
    {
        if (canClick)
        {
            canClick = false;
            StartCoroutine(SetCanClick());
            // Opens only the cash panel and not IAPScreen itself; OnAdGemsPressed opens both.
            IAPHandler = IAPScreen.GetComponent<IAPScreenManager>();
            IAPHandler.CashPanel.InAnimation();
            MenuAct menuAct = new MenuAct();
            menuAct.MenuPop += () =>
            {
                IAPHandler.CashPanel.OutAnimation();
            };

            PushMenuAct(menuAct);
        }
    }
	public void hideTapdaqAd()
	{
		// Called by OnEnergyPressed, OnEpisode, OnPlayNew, OnAdGemsPressed and OnAdCoinsPressed
		// before they open their screens.
		NORRELIATapdaqHandler.Instance.CloseMenuAd ();
	}
	void showTapdaqAd()
	{
	}
	

   public void OnEnergyPressed()
    {
		if (canClick)
		{
			canClick = false;
			StartCoroutine(SetCanClick());
			// The energy text is refreshed only when a GetMoreEnergyScript exists in the scene.
			if(FindObjectOfType<GetMoreEnergyScript>())
				FindObjectOfType<GetMoreEnergyScript>().SetEnergyText();
            hideTapdaqAd ();
			Energy.InAnimation ();
			MenuAct menuAct = new MenuAct();
			menuAct.MenuPop += () =>
			{
				Energy.OutAnimation ();
			};

			PushMenuAct(menuAct);
			// Popping this act does not reset ignoreInput, so input stays ignored until
			// SetIgnoreInput is called.
			ignoreInput = true;
		}
    }

    public void OnEpisode(int EpisodeNo)
    {
        // The canClick throttle is bypassed while the store tutorial's buy-gun step is unfinished,
        // so every tap during that step goes through.
        if (canClick||!Sniper3DTutorialPreferenceManager.GetHasBeenThroughStoreTutorialBuyGun())
        {
            canClick = false;
            StartCoroutine(SetCanClick());
            hideTapdaqAd();
            LevelModes.OutAnimation();
            LevelsEpisode.InAnimation();
            LevelScreenBottomBar.InAnimation();
            // Set before the act is pushed and not restored on pop, so the episode choice persists
            // after going back.
            Constants.CURRENT_EPISODE = EpisodeNo;
            MenuAct menuAct = new MenuAct();
            menuAct.MenuPop += () =>
            {
                LevelModes.InAnimation();
                LevelsEpisode.OutAnimation();
                LevelScreenBottomBar.OutAnimation();
            };

            PushMenuAct(menuAct);
        }
    }

	public void OnLevelUpScreen()
	{
		// Restarts the re-enable timer without clearing canClick, so it can only unlock taps,
		// never block them.
		StartCoroutine(SetCanClick());
		LevelUp.InAnimation ();
		MenuAct menuAct = new MenuAct();
		menuAct.MenuPop += () =>
		{
			LevelUp.OutAnimation();
		};
		PushMenuAct(menuAct);
	}
	public void moveGameModesScreenAway()
	{
		// Sends the modes screen to array position 1, the same target used by the undo act in
		// OnPlayNew.
		LevelModes.MoveToPostion (1, false, 2f);
	}
    public void OnStoreButtonPressed()
    {
        // Gated by the global Constants.CanClickButton rather than canClick. Both are cleared
        // here, and SetCanClick sets both back to true.
        if (Constants.CanClickButton)
        {
            // isGunShop and isSniperShopSelected tell OnBackButtonPressed whether the rifle view
            // needs extra cleanup.
            Constants.isSniperShopSelected = true;
            Constants.isGunShop = true;
            Constants.CanClickButton = false;
            canClick = false;
            StartCoroutine(SetCanClick());
            Constants.StoreFromMenu = true;

            LevelModes.GetComponent<LevelWindowManager>().MissionsButtons.OutAnimation();
            LevelModes.GetComponent<LevelWindowManager>().LevelsPanel.GetComponent<AnimateTweenUsingPositionArray>().OutAnimation();
            LevelModes.MoveToPostion(1, false, .5f);
            StoreMenu.CategoryScreenUpgrdaesection.InAnimation();
            StoreMenu.GunsModel.gameObject.SetActive(true);
            StoreMenu.GunsModel.InAnimation();

            StoreMenu.ButtonsCategorySection.InAnimation();
            StoreMenu.MachineBottomBar.InAnimation();
            MenuAct menuAct = new MenuAct();
            menuAct.MenuPop += () =>
            {
                LevelModes.InAnimation();
                LevelModes.GetComponent<LevelWindowManager>().MissionsButtons.MoveToPostion(0, false, .5f);
                LevelModes.GetComponent<LevelWindowManager>().SpecialOfferPanel.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(1, false, .5f);
                LevelModes.GetComponent<LevelWindowManager>().LevelsPanel.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(0, false, .5f);
                StoreMenu.MachineBottomBar.OutAnimation();

                StoreMenu.ButtonsCategorySection.OutAnimation();
                StoreMenu.GunsModel.gameObject.SetActive(false);

                StoreMenu.GunsModel.OutAnimation();
                StoreMenu.CategoryScreenUpgrdaesection.OutAnimation();

            };
            StoreMenu.GetComponent<NewStoreScript>().OnMachineGun();
            PushMenuAct(menuAct);

            Constants.EventFlowString = "Gunshop";
            Constants.ReportEventFlowString();
            // Every store visit appends to EventFlowString2, so the path grows: starting from an
            // empty string, two visits give ":Gunshop:Gunshop".
            Constants.EventFlowString2 += ":Gunshop";
            GAManager.Instance.LogDesignEvent(Constants.EventFlowString2);
        }
    }

    public void onSniperSelected()
    {
        Constants.isSniperShopSelected = true;
        StoreMenu.CategoryScreenUpgrdaesection.InAnimation();
        StoreMenu.RiflesBottomBar.OutAnimation();
        StoreMenu.RiflesModel.gameObject.SetActive(true);
        // The rifles model moves to array position 1. Its completion callback then deactivates it
        // and brings in the guns model and the machine-gun bar; onRiflesSelected does the reverse.
        StoreMenu.RiflesModel.MoveToPostion(1, false, 0f, () =>
        {
            StoreMenu.RiflesModel.gameObject.SetActive(false);
            StoreMenu.GunsModel.gameObject.SetActive(true);
            StoreMenu.GunsModel.InAnimation();
            StoreMenu.MachineBottomBar.InAnimation();
        });
    }
    public void onBackFromRifleSelection()
    {
        Constants.isSniperShopSelected = true;
        StoreMenu.RiflesBottomBar.OutAnimation();
        StoreMenu.RiflesModel.gameObject.SetActive(false);
    }
    public void onRiflesSelected()
    {
        // False marks the rifle view, so that OnBackButtonPressed calls onBackFromRifleSelection
        // after popping.
        Constants.isSniperShopSelected = false;
        StoreMenu.CategoryScreenUpgrdaesection.InAnimation();
        StoreMenu.MachineBottomBar.OutAnimation();
        StoreMenu.GunsModel.gameObject.SetActive(true);
        StoreMenu.GunsModel.MoveToPostion(1, false, 0f, () =>
        {
            StoreMenu.GunsModel.gameObject.SetActive(false);
            StoreMenu.RiflesModel.gameObject.SetActive(true);
            StoreMenu.RiflesModel.InAnimation();
            StoreMenu.RiflesBottomBar.InAnimation();
        });
    }
	public void OnPlayNew()
	{
		try {
            // A tap inside the ClickWait window is ignored without any feedback.
            if (canClick)
            {
                canClick = false;
                StartCoroutine(SetCanClick());
                Constants.PlayPressed = true;
                hideTapdaqAd();
                // Pops the current top act first, such as the opening menu's act that hides the
                // bottom bar, so the play screen replaces that entry rather than stacking on top
                // of it. After backing out of play, no act for the opening menu remains.
                PopMenuAct();
                MenuAct menuAct = new MenuAct();
                MainMenuBottomBar.OutAnimation();
                BackButton.InAnimation();
                LevelModes.InAnimation();
                LevelModes.StopAllCoroutines();
                rewardedAdButton.OutAnimation();
                {
                    LevelWindowManager LevelModesScript = LevelModes.GetComponent<LevelWindowManager>();
                    LevelModesScript.onNormalMissionsClicked();
                }
                LevelModes.GetComponent<LevelWindowManager>().MissionsButtons.MoveToPostion(0, false, .5f);
                LevelModes.GetComponent<LevelWindowManager>().LevelsPanel.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(0, false, .5f);

                // The undo reverses the play screen: the panels slide out, the opening menu bar
                // and rewarded-ad button return, and LevelModes moves to position 1.
                menuAct.MenuPop += () =>
                {
                    BackButton.OutAnimation();
                    LevelModes.GetComponent<LevelWindowManager>().MissionsButtons.OutAnimation();
                    LevelModes.GetComponent<LevelWindowManager>().LevelsPanel.GetComponent<AnimateTweenUsingPositionArray>().OutAnimation();
                    MainMenuBottomBar.InAnimation();
                    SpeciaOfferPanel.OutAnimation();
                    rewardedAdButton.InAnimation();
                    LevelModes.MoveToPostion(1, false, .5f);
                };

                PushMenuAct(menuAct);
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError("Error " + ex);
        }
    }
    public void OnAdGemsPressed()
    {
        if (canClick)
        {
            canClick = false;
            StartCoroutine(SetCanClick());
            hideTapdaqAd();
            // Unlike OnIAPGetCash, this opens IAPScreen as well, and its undo closes both.
            IAPScreen.InAnimation();
            IAPHandler = IAPScreen.GetComponent<IAPScreenManager>();
            IAPHandler.CashPanel.InAnimation();

            MenuAct menuAct = new MenuAct();
            menuAct.MenuPop += () =>
            {
                IAPScreen.OutAnimation();
                IAPHandler.CashPanel.OutAnimation();
            };
            PushMenuAct(menuAct);
        }
    }

    public void OnAdCoinsPressed()
    {
        if (canClick)
        {
            canClick = false;
            StartCoroutine(SetCanClick());
            hideTapdaqAd();
            // Unlike OnIAPGetCoins, this opens IAPScreen as well, and its undo closes both.
            IAPScreen.InAnimation();

            IAPHandler = IAPScreen.GetComponent<IAPScreenManager>();
            IAPHandler.CoinsPanel.InAnimation();

            MenuAct menuAct = new MenuAct();
            menuAct.MenuPop += () =>
            {
                IAPScreen.OutAnimation();
                IAPHandler.CoinsPanel.OutAnimation();
            };

            PushMenuAct(menuAct);
        }
    }
    string LevelsType;
    int SelectedEpisode;
    bool GA_HasStarted = false;
        public void OnCongratspanel()
        {
            if (canClick)
            {
                canClick = false;
                StartCoroutine(SetCanClick());
                CongratsPanel.InAnimation();
                MenuAct menuAct = new MenuAct();
                menuAct.MenuPop += () =>
                {
                    CongratsPanel.OutAnimation();
                };
                PushMenuAct(menuAct);
            }
        }
	/// <summary>
	/// Not pushed as an act, so a back press leaves it open; in this class only
	/// CloseRewardedVideoPanel hides it.
	/// </summary>
	public void OnRewardedVideoPanel()
    {
        RewardedVideoAcceptancePanel.InAnimation();

        GAManager.Instance.LogDesignEvent("TryThisGun:DialogueShown");
    }
    public void CloseRewardedVideoPanel()
    {
        RewardedVideoAcceptancePanel.OutAnimation();
    }
    public void SetSniperNameOnCongratsPanel(string name)
    {
        // One call fills both panels with the same gun name.
        SnierNameOnCongratsPanel.text = "You successfuly got a "+name+" gun\n";
        SniperNameOnRewardedVideoPanel.text = "Watch video to try \"" + name + "\" gun for 1 mission";
    }

	public void OnBackButtonPressed()
	{
		PopMenuAct ();
	
		// Runs after the pop. If the gun shop was in its rifle view (isSniperShopSelected false),
		// the rifle bar and model are also hidden; in either case the gun-shop flag is cleared.
		if (Constants.isGunShop) {
			if (!Constants.isSniperShopSelected) {
				onBackFromRifleSelection ();
			}
			Constants.isGunShop = false;
		}
		
	}
    /// <summary>
    /// Each throttled tap starts its own instance, so overlapping runs unlock at the earliest
    /// deadline. A tap at 0 s followed by OnLevelUpScreen at 0.5 s still unlocks at 1 s. It also
    /// resets Constants.CanClickButton even when the tap was gated by canClick.
    /// </summary>
    IEnumerator SetCanClick()
    {
        yield return new WaitForSeconds(ClickWait);
        canClick = true;
        Constants.CanClickButton = true;
    }
}
