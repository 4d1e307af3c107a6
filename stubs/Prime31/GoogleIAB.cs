// Stand-in for Prime31's Google Play billing plugin (GoogleIAB, GoogleIABManager's events,
// GooglePurchase, GoogleSkuInfo, Utils). It takes no payment and uses no network: billing is
// supported, an inventory query lists the asked products (at one placeholder price) with no
// purchases, and a purchase fails as cancelled by the user. Answers come on the next frame, as the
// store's do. Only a test may complete a purchase, through GoogleIAB.TestCompletePurchase.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase
	{
		public string productId, orderId, purchaseToken, originalJson, signature;
	}

	public class GoogleSkuInfo
	{
		public string productId, price;
	}

	public static class Utils
	{
		/// <summary>Logs the object as JSON.</summary>
		public static void logObject(object obj) => Debug.Log(JsonConvert.SerializeObject(obj));
	}

	public static class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		static readonly List<Action> due = new List<Action>();

		static GoogleIABManager()
		{
			Engine.FrameHooks.Add(() => { Action[] now = due.ToArray(); due.Clear(); foreach (Action a in now) Engine.Guard(a); });
			Engine.ResetHooks.Add(() =>
			{
				due.Clear();
				billingSupportedEvent = null; billingNotSupportedEvent = null; queryInventorySucceededEvent = null;
				queryInventoryFailedEvent = null; purchaseCompleteAwaitingVerificationEvent = null; purchaseSucceededEvent = null;
				purchaseFailedEvent = null; consumePurchaseSucceededEvent = null; consumePurchaseFailedEvent = null;
			});
		}

		internal static void BillingSupported() => due.Add(() => billingSupportedEvent?.Invoke());
		internal static void InventoryQueried(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) => due.Add(() => queryInventorySucceededEvent?.Invoke(purchases, skus));
		internal static void PurchaseFailed(string error, int response) => due.Add(() => purchaseFailedEvent?.Invoke(error, response));
		internal static void Purchased(GooglePurchase p)
		{
			due.Add(() => purchaseCompleteAwaitingVerificationEvent?.Invoke(p.originalJson, p.signature));
			due.Add(() => purchaseSucceededEvent?.Invoke(p));
		}
		internal static void Consumed(GooglePurchase p) => due.Add(() => consumePurchaseSucceededEvent?.Invoke(p));
		internal static void ConsumeFailed(string error) => due.Add(() => consumePurchaseFailedEvent?.Invoke(error));
	}

	public static class GoogleIAB
	{
		const string Price = "$0.99";
		static readonly List<GooglePurchase> owned = new List<GooglePurchase>();
		static int orders;

		static GoogleIAB() { Engine.ResetHooks.Add(() => { owned.Clear(); orders = 0; }); }

		public static void init(string publicKey)
		{
			Debug.Log("[billing] init");
			GoogleIABManager.BillingSupported();
		}

		/// <summary>Lists the products asked for, with the owned ones among them (none, unless a test bought one).</summary>
		public static void queryInventory(string[] skus)
		{
			Debug.Log($"[billing] query {skus.Length} products");
			GoogleIABManager.InventoryQueried(owned.Where(p => skus.Contains(p.productId)).ToList(),
				skus.Select(s => new GoogleSkuInfo { productId = s, price = Price }).ToList());
		}

		/// <summary>Fails: nothing is paid here, so the user is taken to have cancelled (or, after a
		/// test's purchase not yet consumed, the product is already owned).</summary>
		public static void purchaseProduct(string sku)
		{
			bool isOwned = owned.Any(p => p.productId == sku);
			Debug.Log($"[billing] purchase {sku}: " + (isOwned ? "already owned" : "cancelled, nothing is paid"));
			if (isOwned) GoogleIABManager.PurchaseFailed("Item Already Owned", 7);
			else GoogleIABManager.PurchaseFailed("User canceled", 1);
		}

		public static void consumeProduct(string sku)
		{
			GooglePurchase p = owned.Find(x => x.productId == sku);
			if (p == null) { GoogleIABManager.ConsumeFailed($"{sku} is not owned"); return; }
			owned.Remove(p);
			GoogleIABManager.Consumed(p);
		}

		/// <summary>For tests only (nothing in the game or host calls it): the store reports the product
		/// bought on the next frame, as after a payment, and owns it until it is consumed.</summary>
		public static GooglePurchase TestCompletePurchase(string sku)
		{
			orders++;
			var p = new GooglePurchase { productId = sku, orderId = "TEST." + orders, purchaseToken = "test-token-" + orders, signature = "" };
			p.originalJson = JsonConvert.SerializeObject(new { p.orderId, p.productId, p.purchaseToken, purchaseState = 0 });
			owned.Add(p);
			GoogleIABManager.Purchased(p);
			return p;
		}
	}
}
