/*
 * Runs the in-app store screen: after a short delay it registers its tween with the main menu and
 * fills price labels from the fetched store prices. Tab and direct-entry handlers slide panels
 * between tween positions and record the visit in the event-flow strings, while offer buttons hand
 * product ids to InAppHandler. Most handlers use MenuScript, so they depend on Start having
 * finished.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class IAPScreenManager : MonoBehaviour {

    /// <summary>
    /// Pairs a store product id with the label that shows its localized price.
    /// </summary>
    [Serializable]
    public class InappProduct {
        
        public string productId;
        public GameObject priceText;
    }
    public AnimateTweenUsingPositionArray CoinsPanel, CashPanel, CoinsButton, CashButton,IAPScreen;
    int Scene = 0;
    MainMenuManager MenuScript;
    public InappProduct[] inAppPrices;
	// Use this for initialization
	IEnumerator Start () {

        // MenuScript stays null until this wait ends, so handlers that use it fail if pressed
        // earlier.
        yield return new WaitForSeconds(0.2f);
        MenuScript=MainMenuManager.Instance;
        MenuScript.IAPScreen = GetComponent<AnimateTweenUsingPositionArray>();
        getLocalPrices();
	}

	// Update is called once per frame
	void Update () {
	
	}

    public void onGetCoins()
    {

        MenuScript.OnIAPGetCoins();
        // Appends ':AddGold' to the flow trail and reports it, then passes the tag with ':Play' to
        // AppendIfContainsAndLog for the second trail.
        Constants.EventFlowString+=":AddGold";
        Constants.ReportEventFlowString();
        Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2,":AddGold",":Play");
    }

    /// <summary>
    /// Passing true skips the event-flow logging that the parameterless overload always does.
    /// </summary>
    public void onGetCoins(bool noLogs)
    {

        MenuScript.OnIAPGetCoins();
        if (noLogs)
            return;
        Constants.EventFlowString+=":AddGold";
        Constants.ReportEventFlowString();
        Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2,":AddGold",":Play");
    }

    public void onGetCash()
    {
        MenuScript.OnIAPGetCash();
        Constants.EventFlowString+=":AddCash";
        Constants.ReportEventFlowString();
        Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2,":AddCash",":Play");
    }
    public void onDirectCoins()
    {
        Scene = 2;
        MenuScript.isIAPView = true;
        // Hides the cash panel and both tab buttons at position 1 and brings the store and coins
        // panel to position 0, passing 0.2 only to those two.
        CashPanel.MoveToPostion(1, false);
        CoinsButton.MoveToPostion(1, false);
        CashButton.MoveToPostion(1, false);
        IAPScreen.MoveToPostion(0, false, 0.2f);
        CoinsPanel.MoveToPostion(0, false, 0.2f);
        Constants.EventFlowString+=":AddGold";
        Constants.ReportEventFlowString();
        Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2,":AddGold",":Play");
    }


    /// <summary>
    /// Same panel moves as onDirectCoins, but it never logs, whatever the argument.
    /// </summary>
    public void onDirectCoins(bool nolog)
    {
        Scene = 2;
        MenuScript.isIAPView = true;
        CashPanel.MoveToPostion(1, false);
        CoinsButton.MoveToPostion(1, false);
        CashButton.MoveToPostion(1, false);
        IAPScreen.MoveToPostion(0, false, 0.2f);
        CoinsPanel.MoveToPostion(0, false, 0.2f);
    }

    public void onDirectCash()
    {
        Scene = 2;
        MenuScript.isIAPView = true;
        CoinsPanel.MoveToPostion(1, false);
        CoinsButton.MoveToPostion(1, false);
        CashButton.MoveToPostion(1, false);
        IAPScreen.MoveToPostion(0, false, 0.2f);
        CashPanel.MoveToPostion(0, false, 0.2f);
        Constants.EventFlowString+=":AddCash";
        Constants.ReportEventFlowString();
        Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2,":AddCash",":Play");
    }

    public void onBACK()
    {
        MenuScript.OnBackButtonPressed();
    }

    public void GoldOfferSelected(int id)
    {
        InAppHandler.Purchase_Gold(id);
    }

    public void CashOfferSelected(int id)
    {
        InAppHandler.Purchase_Cash(id);
    }

    public void removeAdsSelected()
    {
        InAppHandler.Purchase_AdRemoval();
      // The event name embeds the saved level number.
      SingeltonBase<GAManager>.Instance.LogDesignEvent("Level"+PreferenceManager.getLevelNumber()+":Store:RemoveAds");
    }

    public void removeAdsMenuButtonPressed()
    {
         SingeltonBase<GAManager>.Instance.LogDesignEvent("RemoveAdsNew:MenuButtonPressed");
        SingeltonBase<GAManager>.Instance.LogDesignEvent("RemoveAdsNew:DialougeShown");
    }

    public void RestorePurchases()
    {
        InAppHandler.RestorePurchases();
    }

    public void getLocalPrices()
    {
     // Nothing is updated while the price list is empty; otherwise only labels whose productId has
     // a price change, and each priceText needs a Text component.
     if(Constants.InApp_PriceList.Count>0)   
        {
            for(int i=0;i<inAppPrices.Length;i++)
            {
                if(Constants.InApp_PriceList.ContainsKey(inAppPrices[i].productId))
                {
                    inAppPrices[i].priceText.GetComponent<Text>().text = Constants.InApp_PriceList[inAppPrices[i].productId];
    
                }
                    
            }
        }
        foreach (var pair in Constants.InApp_PriceList)
        {
        }
    }
    


}
