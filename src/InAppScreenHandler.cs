/*
 * Drives the store screen: on enable it subscribes to InAppHandler's ad-status and purchase
 * events, shows either the cash or the coins panel and slides in, and its buttons start purchases
 * through InAppHandler's static methods. Balances come from Constants and are redrawn after each
 * grant.
 */
using UnityEngine;

public class InAppScreenHandler : MonoBehaviour {

	public TextMesh coinCurrency,cashCurrency;
	
	public GameObject CoinsPanel,CashPanel;
	
	void Start () 
	{
		// Guarded by a static flag, so calling it here and in InAppHandler.Start starts billing
		// only once.
		InAppHandler.initialize();
		reloadCash();
	}
	void OnEnable()
	{
		InAppHandler.AdStatusRecieved+=AdStatus;
		// Both subscriptions are removed in OnDisable, so a hidden screen gets no updates.
		InAppHandler.CashPurchased+=updateCash;
		Debug.Log(Constants.CashSelected);
		
		// Constants.CashSelected picks which of the two panels is visible; the other is hidden.
		if(Constants.CashSelected){
			CashPanel.SetActive(true);
			CoinsPanel.SetActive(false);
		}else
		{
			CoinsPanel.SetActive(true);
			CashPanel.SetActive(false);
		}
		LeanTween.moveLocalY(gameObject, 20, 1f).setEase(LeanTweenType.easeInBack); 
	}
	void OnDisable()
	{
		InAppHandler.AdStatusRecieved-=AdStatus;
		InAppHandler.CashPurchased-=updateCash;
	}
	
	/// <summary>
	/// The granted amount is only logged; the display rereads both balances.
	/// </summary>
	void updateCash(int c)
	{
		print ("Coins bought"+c.ToString());
		reloadCash();
	}
	
	void reloadCash()
	{
		coinCurrency.text=string.Empty+Constants.getPlayerCoins();
		cashCurrency.text=string.Empty+Constants.getPlayerCash();
	}
	private void AdStatus(bool status)
	{
		print ("Ad Status = "+status.ToString());
		// A true status records ad removal and hides the AdMob banner.
		if(status==true)
		{
			PreferenceManager.AdsRemoved=true;
			AdManager.hideAdmob();
		}
	}

	public void removeAdsSelected(){

		InAppHandler.Purchase_AdRemoval();
		SingeltonBase<GAManager>.Instance.LogDesignEvent("RemoveAds:Clicked");
		SingeltonBase<GAManager>.Instance.LogDesignEvent("RemoveAds:Level"+SingeltonBase<LevelInfoManager>.Instance.UnlockedSniperLevel);
	}

	private void restoreSelected(){

		InAppHandler.RestorePurchases();

	}


	private void RemoveAds()
	{
	}
	
	public void OnClosePressed()
	{
		LeanTween.moveLocalY(gameObject, 500, 1f).setEase(LeanTweenType.easeSpring); 
		gameObject.SetActive(false);
		// Closing brings the AdMob banner back.
		AdManager.showAdmob();	
	}	
	
}
