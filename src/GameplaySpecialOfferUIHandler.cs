/*
 * Shows an in-game special-offer popup for one discounted gun and a "try it now" screen, both fed
 * from the SmartDiscountManager singleton's RunningOfferObject. UpdateSpecialOfferUI caches that
 * offer, fills the texts and slides the panel in, and does this only while the gun is still
 * locked. onNoThanxPressed and onBuyPressed slide the panel out and hide the gun models, and
 * onBuyPressed reads the cached offer, so UpdateSpecialOfferUI must run before it. A buy with
 * enough coins goes through OnBuyGun, whose server callback unlocks the gun and starts the next
 * offer; otherwise an in-app gold purchase is started. Most steps log a design event whose prefix
 * depends on the level type.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class GameplaySpecialOfferUIHandler : MonoBehaviour
{
    public AnimateTweenUsingPositionArray panel;
    public AnimateTweenUsingPositionArray TryGunScreen;
    public LevelWinFail winFailScript;
    public Text GunName, DiscountPercentage, OriginalPrice, discountedPrice, descriptionText, Timer;
    public GameObject GunParent;
    public GameObject[] GunsModels;
    public Text TryGunName;
    public GameObject[] tryGunModels;


    /// <summary>
    /// Wrap width handed to Constants.ResolveTextSize for every description text set below.
    /// </summary>
    private int CharacterPerLine = 50;
    SmartDiscountManager discountManager;
    /// <summary>
    /// Offer captured by UpdateSpecialOfferUI; onBuyPressed and OnBuyGun read its price, GunId and
    /// inappString, so they depend on that method having run for the current offer.
    /// </summary>
    SmartDiscountManager.DiscountedGunData discountedGunData;
    /// <summary>
    /// Latest remaining offer time, refreshed every frame by Update.
    /// </summary>
    TimeSpan ts;

    void Start()
    {
        discountManager = FindObjectOfType<SmartDiscountManager>();

        // Only on boss level 1, and only while the flag is still 0, is the try-gun screen flag
        // raised to 1; any other stored value is left as it is.
        if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss &&
            SingeltonBase<LevelInfoManager>.Instance.SelectedBossLevel == 1 &&
            SingeltonBase<SmartDiscountManager>.Instance.ShouldShowTryGunScreen == 0)
        {
            SingeltonBase<SmartDiscountManager>.Instance.ShouldShowTryGunScreen = 1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        ts = SingeltonBase<SmartDiscountManager>.Instance.RemainingOfferTime();
        // Each field is padded to at least two digits, e.g. 1 day, 2 h, 5 min and 9 s show as
        // "01:02:05:09"; 100 or more days simply print three digits.
        Timer.text = string.Format("{0:00}:{1:00}:{2:00}:{3:00}", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
    }

    public void UpdateSpecialOfferUI()
    {
        // If the offered gun is already unlocked, nothing is shown and no event is logged.
        if (!Constants.getIsGunUnLocked(SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.GunId))
        {
            if(SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss)
            {
                // Example: boss level 3 with model index 2 logs
                // "Boss:Mission3:SpecialOffer:Gun2:Show"; the Endless and Missions branches use
                // their own counters in place of the boss level.
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Boss:Mission" + SingeltonBase<LevelInfoManager>.Instance.SelectedBossLevel + ":SpecialOffer:Gun" + SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.gunModelIndex + ":Show");
            }else if(SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Endless:Mission" + SingeltonBase<LevelInfoManager>.Instance.TimesPlayedEndlessLevel + ":SpecialOffer:Gun" + SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.gunModelIndex + ":PopUp:Show");
            }else if(SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" + SingeltonBase<LevelInfoManager>.Instance.SelectedSniperLevel + ":SpecialOffer:Gun" + SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.gunModelIndex + ":PopUp:Show");
            }

            panel.gameObject.SetActive(true);
            // Position 0 brings the panel on screen; the close and buy handlers use position 1 to
            // move it away.
            panel.MoveToPostion(0);
            discountedGunData = SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject;
            GunName.text = discountedGunData.GunName;
            // gunModelIndex is used directly as an index here, so it must already lie within
            // GunsModels; the clamping in ShowTryGunOffer only touches tryGunModels.
            GunsModels[discountedGunData.gunModelIndex].gameObject.SetActive(true);
            DiscountPercentage.text = discountedGunData.DiscountPercentage.ToString() + "%";
            OriginalPrice.text = discountedGunData.OriginalPrice.ToString();
            discountedPrice.text = discountedGunData.DiscountedPrice.ToString();
            if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss)
            {
                // isGameOver picks between the recommendation shown before the fight and the
                // message shown after a failed attempt.
                if (!Constants.isGameOver)
                    descriptionText.text = Constants.ResolveTextSize("I recommend " + discountedGunData.GunName + " for your mission to kill Boss.", CharacterPerLine);
                else
                    descriptionText.text = Constants.ResolveTextSize("I warned you earlier that it will be hard. Try this gun for more damage", CharacterPerLine);

            }
            else
            {
                // Example: a 30 percent offer shows "You secured <gun name> for a 30% Gold
                // Discount", wrapped at CharacterPerLine characters.
                descriptionText.text = Constants.ResolveTextSize("You secured " + discountedGunData.GunName + " for a " + discountedGunData.DiscountPercentage + "% Gold Discount", CharacterPerLine);
            }
        }
    }

    public void onNoThanxPressed()
    {
        panel.MoveToPostion(1);
        if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss)
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("Boss:Mission" + SingeltonBase<LevelInfoManager>.Instance.SelectedBossLevel + ":SpecialOffer:Gun" + SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.gunModelIndex + ":PopUp:Closed");
        }
        else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless)
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("Endless:Mission" + SingeltonBase<LevelInfoManager>.Instance.TimesPlayedEndlessLevel + ":SpecialOffer:Gun" + SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.gunModelIndex + ":PopUp:Closed");
        }
        else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions)
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" + SingeltonBase<LevelInfoManager>.Instance.SelectedSniperLevel + ":SpecialOffer:Gun" + SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.gunModelIndex + ":PopUp:Closed");
        }
        // Every model is hidden, not just the one UpdateSpecialOfferUI turned on, so no model is
        // left active for the next offer.
        for (int i = 0; i < GunsModels.Length;    i++)
        {
            GunsModels[i].gameObject.SetActive(false);
        }
    }

    public void onBuyPressed()
    {
        // This check uses the cached offer's price; OnBuyGun checks again against
        // RunningOfferObject and the gun's currency before it calls the server.
        if (Constants.getPlayerCoins() >= discountedGunData.DiscountedPrice)
        {
            // The counter goes up before the server reply arrives, so it also counts purchases
            // that the server later rejects.
            SingeltonBase<SmartDiscountManager>.Instance.LastIAPClaimed++;
            
            OnBuyGun();

            // The gun is switched at once, before the server confirms the purchase, and only while
            // the first-person controller is active.
            if (GameManager.Instance.fpsController.gameObject.activeInHierarchy)
            {
                GameManager.Instance.fpsController.GetComponent<GunHanddle>().SwitchGun(SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.GunId);
            }
            SingeltonBase<GAManager>.Instance.LogDesignEvent("SpecialOffer:Gun" + SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.gunModelIndex + ":Ended");

            if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Boss:Mission" + SingeltonBase<LevelInfoManager>.Instance.SelectedBossLevel + ":SpecialOffer:Gun" + SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.gunModelIndex + ":BuyButton:GunPurchased");
            }
            else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Endless:Mission" + SingeltonBase<LevelInfoManager>.Instance.TimesPlayedEndlessLevel + ":SpecialOffer:Gun" + SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.gunModelIndex + ":BuyButton:GunPurchased");
            }
            else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" + SingeltonBase<LevelInfoManager>.Instance.SelectedSniperLevel + ":SpecialOffer:Gun" + SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.gunModelIndex + ":BuyButton:GunPurchased");
            }

        }
        else
        {
            if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Boss:Mission" + SingeltonBase<LevelInfoManager>.Instance.SelectedBossLevel + ":SpecialOffer:Gun" + SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.gunModelIndex + ":BuyButton:IAPCalled");
            }
            else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Endless:Mission" + SingeltonBase<LevelInfoManager>.Instance.TimesPlayedEndlessLevel + ":SpecialOffer:Gun" + SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.gunModelIndex + ":BuyButton:IAPCalled");
            }
            else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" + SingeltonBase<LevelInfoManager>.Instance.SelectedSniperLevel + ":SpecialOffer:Gun" + SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.gunModelIndex + ":BuyButton:IAPCalled");
            }
            // With too few coins, no gun is bought here; an in-app gold purchase is started with
            // the offer's inappString after the IAPCalled event is logged.
            InAppHandler.Purchase_Gold(discountedGunData.inappString);
        }

        // Both branches end by hiding the models and sliding the panel out. The null checks keep
        // this part from throwing if the references are unassigned.
        if (GunsModels != null)
        {
            for (int i = 0; i < GunsModels.Length; i++)
            {
                GunsModels[i].gameObject.SetActive(false);
            }
        }

        if (panel != null)
            panel.MoveToPostion(1);
    }

    public void OnBuyGun()
    {
        Constants.EventFlowString += ":Buy";
        Constants.ReportEventFlowString();
        Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Buy", ":Play");
        // Only guns whose currency value is 2 count as gold purchases. For any other currency,
        // coinsIsGreaterThanDiscountPrice stays false and the server is never called.
        var GunIsGoldPurchase = SingeltonBase<LoadGunData>.Instance.GunDataList[discountedGunData.GunId].currency == 2;
        var coinsIsGreaterThanDiscountPrice = false;
        if (GunIsGoldPurchase)
        {
            coinsIsGreaterThanDiscountPrice = Constants.getPlayerCoins() >= SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.DiscountedPrice;
        }
        if (coinsIsGreaterThanDiscountPrice)
        {
            // The callback reads RunningOfferObject, still the bought gun's offer when the server
            // replies; the next offer is worked out once the gun is unlocked.
            ServerCallHandler.BuyWeaponFromGameplay(this, SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.GunId, (code, msg, itemID) => 
            {
                // Any status other than Success leaves the gun locked and the coins, selected gun
                // and offer unchanged.
                if (code == ServerConstants.ResponceStatusCodes.Success)
                {
                    Constants.setIsGunUnLocked(SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.GunId, true);
                    PreferenceManager.setSelectedGun(SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.GunId);
                    if (GunIsGoldPurchase)
                    {
                        // Coins are taken only for gold guns, using the offer's discounted price
                        // rather than the original price.
                        Constants.decrementPlayerCoins(SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.DiscountedPrice);
                    }
                    Constants.EventFlowString += ":Success";
                    Constants.ReportEventFlowString();
                    Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Success", ":Play");
                    // The next offer is calculated and its end time is set to now plus OfferDays.
                    SingeltonBase<SmartDiscountManager>.Instance.CalculateDiscountForCurrentGun();
                    SingeltonBase<SmartDiscountManager>.Instance.OfferEndTime = DateTime.Now;
                    SingeltonBase<SmartDiscountManager>.Instance.OfferEndTime = SingeltonBase<SmartDiscountManager>.Instance.OfferEndTime.AddDays(SingeltonBase<SmartDiscountManager>.Instance.OfferDays);
                    // This reads RunningOfferObject after CalculateDiscountForCurrentGun has run.
                    SingeltonBase<GAManager>.Instance.LogDesignEvent("SpecialOffer:Gun" + SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.gunModelIndex + ":Started");
                }
            });
        }
    }

    public void ShowTryGunOffer()
    {
            TryGunName.text = SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.GunName;
            // Set gun index equal to max gun models if bigger than max
            if(SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.gunModelIndex >= tryGunModels.Length)
            {
                // Example with four try models: an index of 6 becomes 3. The value is written back
                // to the manager, so every later event logs the clamped index.
                SmartDiscountManager.DiscountedGunData data = SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject;
                data.gunModelIndex = tryGunModels.Length - 1;
                SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject = data;
            }
            if(SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.gunModelIndex < 0)
            {
                SmartDiscountManager.DiscountedGunData data = SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject;
                // A negative index, e.g. -2, becomes 0, which keeps the tryGunModels lookup below
                // inside the array.
                data.gunModelIndex = 0;
                SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject = data;
            }
            // Enable spinning gun model
            tryGunModels[SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.gunModelIndex].SetActive(true);
            // Enable try gun screen
            TryGunScreen.MoveToPostion(0, false, 2);

            if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Boss:Mission" + SingeltonBase<LevelInfoManager>.Instance.SelectedBossLevel + ":SpecialOffer:Gun" + SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.gunModelIndex + ":TryItNow:Show");

            }
            else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Endless:Mission" + SingeltonBase<LevelInfoManager>.Instance.TimesPlayedEndlessLevel + ":SpecialOffer:Gun" + SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.gunModelIndex + ":TryItNow:Show");

            }
            else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" + SingeltonBase<LevelInfoManager>.Instance.SelectedSniperLevel + ":SpecialOffer:Gun" + SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.gunModelIndex + ":TryItNow:Show");

            }
    }

    public void onTryPressed()
    {
        // When try button pressed, set the try gun offer active.
        // Then restart the mission.
        SingeltonBase<SmartDiscountManager>.Instance.TryGunOfferActive = 1;
        // The mission restarts before the Pressed event is logged, and the event reads the level
        // info as it stands after the restart call.
        winFailScript.RestartMission();

        if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss)
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("Boss:Mission" + SingeltonBase<LevelInfoManager>.Instance.SelectedBossLevel + ":SpecialOffer:Gun" + SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.gunModelIndex + ":TryItNow:Pressed");

        }
        else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless)
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("Endless:Mission" + SingeltonBase<LevelInfoManager>.Instance.TimesPlayedEndlessLevel + ":SpecialOffer:Gun" + SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.gunModelIndex + ":TryItNow:Pressed");

        }
        else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions)
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" + SingeltonBase<LevelInfoManager>.Instance.SelectedSniperLevel + ":SpecialOffer:Gun" + SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.gunModelIndex + ":TryItNow:Pressed");

        }
    }
}
