/*
 * Runs Google Play in-app billing through the Prime31 GoogleIAB plugin: it starts the plugin once,
 * listens to GoogleIABManager events while enabled, and turns server-verified purchases into ad
 * removal or gold and cash grants. Purchases begin in the static Purchase_* methods, which record
 * the product for analytics and show a wait animation, and the plugin's results come back through
 * the event handlers. Each owned or newly bought item is sent to ServerCallHandler for receipt
 * verification, and only a Success reply reaches updateDataOnInAppSuccess. The static IsRestore
 * flag marks inventory queries, so restored items skip purchase analytics and the thank-you panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Prime31;

public class InAppHandler : MonoBehaviour
{

	public const string InAppID_AdRemoval="removeads";
	/// <summary>
	/// The ID, quantity and amount arrays are parallel: index i of InAppIDsGold pairs with
	/// GoldQuantities[i] and GoldAmount[i], and likewise for cash, so all must keep eight entries
	/// in the same order.
	/// </summary>
	public static string[] InAppIDsGold=new string[]{"szsgems1", "szsgems2" , "szsgems3" , "szsgems4" , "szsgems5" , "szsgems6" , "szsgems7" , "szsgems8"};//microtransactions
	public static string[] InAppIDsCash=new string[]{"szsgold1" , "szsgold2", "szsgold3" , "szsgold4" , "szsgold5" , "szsgold6" , "szsgold7" , "szsgold8"};//premium
	public static int[] GoldQuantities=new int[8]{15,40,80,160,250,450,700,1000};
	public static int[] CashQuantities=new int[8]{2070,5520,11040,22080,34500,62100,96600,138000};
	/// <summary>
	/// These events start with an empty handler so they can be raised with no subscribers;
	/// InAppCompleted and InAppCanceled are also reset to an empty handler after each firing, so
	/// their subscribers are called once.
	/// </summary>
	public static event System.Action InAppSuccess=()=>{};
	public static event System.Action InAppFailed=()=>{};
	/// <summary>
	/// Passed as the amount argument of LogBusinessEvent for the product at the same index.
	/// </summary>
	public static int[] GoldAmount=new int[8]{99,199,499,999,1999,2999,4999,7499};
	public static int[] CashAmount=new int[8]{99,199,499,999,1999,2999,4999,7499};
	/// <summary>
	/// Product last sent to purchaseProduct, used only to label cancellation analytics.
	/// </summary>
	private static string LogsProductID=string.Empty;

	public static event System.Action<bool> AdStatusRecieved=(bool a)=>{};
	public static event System.Action<int> CashPurchased=(int a)=>{};
	public static bool ShouldQueryInventory=false;

	bool doneInit;

	public static event System.Action InAppCanceled=()=>{};
	public static event System.Action InAppCompleted=()=>{};
	
	public static event Action ContinuePurchased;

	public static event Action AirstrikePurchased;
	bool shownOnce;
	
	/// <summary>
	/// When true, a failed inventory query does not raise AdStatusRecieved(false).
	/// </summary>
	public static bool areAdsDisabled;
	/// <summary>
	/// Static so the plugin is started once per process, whichever of Start or InAppScreenHandler
	/// calls initialize first.
	/// </summary>
	private static bool initialized=false;

	public void Start()
	{
		// Keeps this handler, and with it the billing event subscriptions, alive across scene
		// loads.
		DontDestroyOnLoad(this);
		initialize();
	}
	
	public static void initialize()
	{
	
		if(!initialized)
		{
			string skAndroid="YOUR_GOOGLE_PLAY_LICENSE_KEY";
			GoogleIAB.init (skAndroid);
			
			initialized = true;
		}
	}

	void OnEnable()
	{
		// Handlers are attached only while this component is enabled, and OnDisable removes each
		// one so a disabled or destroyed instance is not called.
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	private void AdStatus(bool status)
	{
		print ("Ad Status = "+status.ToString());
	}


	void OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}

	void OnDestroy()
	{
	}


	void itemDataRequestFailedEvent()
	{
	}


	void purchaseUpdatesRequestFailedEvent()
	{
	}


	void onSdkAvailableEvent( bool isTestMode )
	{

	}


	void onGetUserIdResponseEvent( string userId )
	{
	}

	void billingSupportedEvent()
	{
		ShouldQueryInventory=true;
		// Builds a 17-entry list: index 0 is ad removal, 1 to 8 the gold IDs and 9 to 16 the cash
		// IDs; purchaseFailedEvent and RestorePurchases build the same layout.
		string[]idList=new string[InAppIDsGold.Length+InAppIDsCash.Length+1];
		idList[0]=InAppHandler.InAppID_AdRemoval;
		InAppHandler.InAppIDsGold.CopyTo(idList,1);
		InAppHandler.InAppIDsCash.CopyTo(idList,InAppHandler.InAppIDsGold.Length+1);
		GoogleIAB.queryInventory(idList);
		// Marks this startup query as a restore so items already owned skip purchase analytics and
		// the thank-you panel.
		IsRestore=true;
	}


	void billingNotSupportedEvent( string error )
	{
	}


	void purchaseSucceededEvent( GooglePurchase purchase )
	{

	}


	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		            // Stores each returned product's price under its product ID in
		            // Constants.InApp_PriceList, overwriting any earlier entry.
		            for( var i = 0; i < skus.Count; i++ )
                   		Constants.InApp_PriceList[skus[i].productId] = skus[i].price;


		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
		
		Debug.Log("queryInventorySucceededEvent:PurchasesCOunt:"+purchases.Count);
		// Each owned purchase goes to server verification; grants happen only in its success
		// callback.
		for(int i=0;i<purchases.Count;i++)
		{
			var purchase = purchases[i];
			verifyReceiptForAndroid(purchase.originalJson,purchase.signature);
		}
	}
	void queryInventoryFailedEvent( string error )
	{
		// Reports no ad removal on a failed query unless ads are already marked disabled.
		if(!areAdsDisabled)
		{
			AdStatusRecieved(false);
		}
	}

	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		verifyReceiptForAndroid(purchaseData,signature);
	}
	
	public void verifyReceiptForAndroid(string purchaseData , string signature)
	{
		// Server callback: any code other than Success is logged and nothing is granted, otherwise
		// the sku it returns picks the grant.
		var successAction=new Action<ServerConstants.ResponceStatusCodes, string, string>((code, msg, sku) =>
		                                                                                   {
			if (code != ServerConstants.ResponceStatusCodes.Success)
			{
				ServerCallHandler.PrintMessageInLog("Verification Failed: " + msg);
				return;
			}
			
			else
			{
				ServerCallHandler.PrintMessageInLog("Verification Success: " + msg);
				Debug.Log("Purchase successful with Product_id: "+sku);
				updateDataOnInAppSuccess(sku,purchaseData,signature);
			}
		});
		
		
		ServerCallHandler.VerifyInappPurchase(this,purchaseData , signature, successAction);
	}
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
	}


	void consumePurchaseFailedEvent( string error )
	{
	}

	/// <summary>
	/// purchase is the product ID from verification and reciept the raw purchase data; receipt and
	/// signature are used only for business analytics here.
	/// </summary>
	void updateDataOnInAppSuccess(string purchase,string reciept,string signature)
	{
		// Fires the one-shot completion listeners, then resets the event so they are not called
		// again.
		if(InAppCompleted!=null)
		InAppCompleted();
		InAppCompleted=()=>{};

		SingeltonBase<NORRELIATapdaqHandler>.Instance.waitForAdToLoadAnimation.SetActive(false);

		// Ad removal is flagged on the singleton and hides the level window's remove-ads button if
		// that window exists.
		if(purchase.Equals(InAppHandler.InAppID_AdRemoval))
		{
			Debug.Log("updateDataOnInAppSuccess");
			
			SingeltonBase<NORRELIATapdaqHandler>.Instance.AreAdsRemoved=true;

			LevelWindowManager handler=GameObject.FindObjectOfType<LevelWindowManager>();
			if(handler && handler.RemoveAdsBarButton)
				handler.RemoveAdsBarButton.gameObject.SetActive(false);
			// Purchase analytics are logged only for a fresh purchase, not a restore.
			if(IsRestore==false)
			{
				SingeltonBase<GAManager>.Instance.LogBusinessEvent(99, "RemoveAds", InAppID_AdRemoval, reciept, signature);
				SingeltonBase<GAManager>.Instance.LogDesignEvent("RemoveAds:Success:Count");
				SingeltonBase<GAManager>.Instance.LogDesignEvent("RemoveAds:Success:Level "+Constants.Selected_Level);
			}
		}
		else 
		{
			// Matches the ID against each gold entry; for the third gold ID (index 2) it consumes
			// the product so it can be bought again, adds 80 gold, raises CashPurchased with 80
			// and logs an amount of 499.
			for(int i=0;i<InAppIDsGold.Length;i++)
			{
				if(purchase.Equals(InAppIDsGold[i]))
				{
					GoogleIAB.consumeProduct(InAppIDsGold[i]);
					ServerPreference.AddGold(GoldQuantities[i]);
					CashPurchased(GoldQuantities[i]);
					// Any gold or cash purchase also marks ads as removed.
					SingeltonBase<NORRELIATapdaqHandler>.Instance.AreAdsRemoved=true;
					SingeltonBase<GAManager>.Instance.LogBusinessEvent(GoldAmount[i], "Gold", InAppIDsGold[i], reciept, signature);
				}
			}
			
			for(int i=0;i<InAppIDsCash.Length;i++)
			{
				if(purchase.Equals(InAppIDsCash[i]))
				{
					GoogleIAB.consumeProduct(InAppIDsCash[i]);
					ServerPreference.AddCash(CashQuantities[i]);
					CashPurchased(CashQuantities[i]);
					SingeltonBase<NORRELIATapdaqHandler>.Instance.AreAdsRemoved=true;
					SingeltonBase<GAManager>.Instance.LogBusinessEvent(CashAmount[i], "Cash", InAppIDsCash[i], reciept, signature);
				}
			}
		}

		// A restore skips the thank-you panel and clears IsRestore, so the next verified purchase
		// is treated as new.
		if(!IsRestore)
				SingeltonBase<NORRELIATapdaqHandler>.Instance.ThankForInappPanel.SetActive(true);
		else 
			IsRestore=false;
	}
	
	
	void purchaseFailedEvent( string error, int toBeDealthLater )
	{
		// An already-owned error leads to an inventory query run as a restore, so the owned item
		// goes through verification again.
		if(error.Contains("Item Already Owned"))
		{
			IsRestore=true;
			string[]idList=new string[InAppIDsGold.Length+InAppIDsCash.Length+1];
			idList[0]=InAppHandler.InAppID_AdRemoval;
			InAppHandler.InAppIDsGold.CopyTo(idList,1);
			InAppHandler.InAppIDsCash.CopyTo(idList,InAppHandler.InAppIDsGold.Length+1);

			GoogleIAB.queryInventory(idList);

		}
		else
		{
			// Any other failure counts as a cancellation, logged with the last requested product,
			// and fires the one-shot InAppCanceled listeners.
			SingeltonBase<GAManager>.Instance.LogDesignEvent("InAppCanceled:Count");
			SingeltonBase<GAManager>.Instance.LogDesignEvent("InAppCanceled:"+LogsProductID);
			if(InAppCanceled!=null)
				InAppCanceled();
			InAppCanceled=()=>{};
		}
		// The wait animation is hidden on every failure path.
		SingeltonBase<NORRELIATapdaqHandler>.Instance.waitForAdToLoadAnimation.SetActive(false);
	}
	

	public static void Purchase_AdRemoval()
	{
		// Starts the ad-removal purchase and logs the request with the currently selected level.
		GoogleIAB.purchaseProduct(InAppHandler.InAppID_AdRemoval);

		SingeltonBase<NORRELIATapdaqHandler>.Instance.waitForAdToLoadAnimation.SetActive(true);
		SingeltonBase<GAManager>.Instance.LogDesignEvent("RemoveAds:Request:Count");
		SingeltonBase<GAManager>.Instance.LogDesignEvent("RemoveAds:Request:Level "+Constants.Selected_Level);
		LogsProductID=InAppHandler.InAppID_AdRemoval;
		SingeltonBase<NORRELIATapdaqHandler>.Instance.waitForAdToLoadAnimation.SetActive(true);
	}
	/// <summary>
	/// id indexes InAppIDsGold and must be 0 to 7; other values throw before purchaseProduct is
	/// called.
	/// </summary>
	public static void Purchase_Gold(int id)
	{
		GoogleIAB.purchaseProduct(InAppIDsGold[id]);LogsProductID=InAppIDsGold[id];
		SingeltonBase<NORRELIATapdaqHandler>.Instance.waitForAdToLoadAnimation.SetActive(true);
	}
	/// <summary>
	/// Takes a raw product ID with no lookup; a grant still needs that ID to match an entry in
	/// updateDataOnInAppSuccess.
	/// </summary>
	public static void Purchase_Gold(string id)
	{
		GoogleIAB.purchaseProduct(id);LogsProductID=id;
		SingeltonBase<NORRELIATapdaqHandler>.Instance.waitForAdToLoadAnimation.SetActive(true);
	}
	public static void Purchase_Cash(int id)
	{
		GoogleIAB.purchaseProduct(InAppIDsCash[id]);LogsProductID=InAppIDsCash[id];
		SingeltonBase<NORRELIATapdaqHandler>.Instance.waitForAdToLoadAnimation.SetActive(true);
	}
	
	/// <summary>
	/// Set by every inventory query this class starts and cleared by the next verified purchase
	/// handled while it is set.
	/// </summary>
	static bool IsRestore=false;
	/// <summary>
	/// Queries owned items with the same 17-ID list; results arrive through
	/// queryInventorySucceededEvent.
	/// </summary>
	public static void RestorePurchases()
	{
		string[]idList=new string[InAppIDsGold.Length+InAppIDsCash.Length+1];
		idList[0]=InAppHandler.InAppID_AdRemoval;
		InAppHandler.InAppIDsGold.CopyTo(idList,1);
		InAppHandler.InAppIDsCash.CopyTo(idList,InAppHandler.InAppIDsGold.Length+1);
		GoogleIAB.queryInventory(idList);
		IsRestore=true;
	}

	
}
