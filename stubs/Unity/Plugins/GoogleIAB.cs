// Stand-in for Prime31's Google Play billing plug-in: billing is not supported and nothing is paid, unless a test calls TestSetBilling.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class GoogleSkuInfo
	{
		public string productId { get; set; }
		public string title { get; set; }
		public string description { get; set; }
		public string price { get; set; }
	}

	/// <summary>
	/// Only the package, product and token are kept here. Prime31's GooglePurchase also carries the
	/// order id, purchase time, purchase state, signature and the original JSON.
	/// </summary>
	public class GooglePurchase
	{
		public string packageName { get; set; }
		public string productId { get; set; }
		public string purchaseToken { get; set; }
	}

	public class GoogleIAB
	{
		const int BILLING_UNAVAILABLE = 3, ITEM_UNAVAILABLE = 4, ITEM_ALREADY_OWNED = 7;
		static List<GoogleSkuInfo> products;
		static string package;
		static readonly List<GooglePurchase> owned = new List<GooglePurchase>();

		/// <summary>For a test's own use only: billing works and sells these products (null: unsupported again).</summary>
		public static void TestSetBilling(string packageName, List<GoogleSkuInfo> skus)
		{
			package = packageName;
			products = skus;
			owned.Clear();
		}

		public static void init(string publicKey)
		{
			Debug.Log("[GoogleIAB] init");
			List<GoogleSkuInfo> p = products;
			Answer(() => GoogleIABManager.BillingChecked(p != null));
		}

		public static void enableLogging(bool shouldEnable) { Debug.Log("[GoogleIAB] enableLogging " + shouldEnable); }

		public static void queryInventory(string[] skus)
		{
			Debug.Log("[GoogleIAB] queryInventory " + string.Join(",", skus));
			if (products == null) { Answer(() => GoogleIABManager.InventoryFailed("Billing service unavailable on device")); return; }
			List<string> asked = new List<string>(skus);
			List<GooglePurchase> mine = owned.FindAll(p => asked.Contains(p.productId));
			List<GoogleSkuInfo> found = products.FindAll(s => asked.Contains(s.productId));
			Answer(() => GoogleIABManager.InventoryFound(mine, found));
		}

		public static void purchaseProduct(string sku)
		{
			Debug.Log("[GoogleIAB] purchaseProduct " + sku);
			if (products == null) { Answer(() => GoogleIABManager.PurchaseFailed("Billing service unavailable on device", BILLING_UNAVAILABLE)); return; }
			if (!products.Exists(s => s.productId == sku)) { Answer(() => GoogleIABManager.PurchaseFailed("Item unavailable: " + sku, ITEM_UNAVAILABLE)); return; }
			if (owned.Exists(p => p.productId == sku)) { Answer(() => GoogleIABManager.PurchaseFailed("Item already owned: " + sku, ITEM_ALREADY_OWNED)); return; }
			GooglePurchase bought = new GooglePurchase { packageName = package, productId = sku, purchaseToken = Guid.NewGuid().ToString("N") };
			owned.Add(bought);
			Answer(() => GoogleIABManager.Purchased(bought));
		}

		public static void consumeProduct(string sku)
		{
			Debug.Log("[GoogleIAB] consumeProduct " + sku);
			GooglePurchase p = owned.Find(o => o.productId == sku);
			if (p == null) { Answer(() => GoogleIABManager.ConsumeFailed("Item not owned: " + sku)); return; }
			owned.Remove(p);
			Answer(() => GoogleIABManager.Consumed(p));
		}

		static void Answer(Action a)
		{
			PluginRunner.Ensure();
			PluginRunner.Post(a);
		}
	}

	/// <summary>Raises the billing answers (on the main thread, a frame after the call).</summary>
	public class GoogleIABManager : MonoBehaviour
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

		internal static void BillingChecked(bool supported)
		{
			if (supported) billingSupportedEvent?.Invoke();
			else billingNotSupportedEvent?.Invoke("Billing service unavailable on device");
		}
		internal static void InventoryFound(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
		internal static void InventoryFailed(string error) { queryInventoryFailedEvent?.Invoke(error); }
		/// <summary>The purchase data as JSON, unsigned (no store key here), then the purchase.</summary>
		internal static void Purchased(GooglePurchase p)
		{
			purchaseCompleteAwaitingVerificationEvent?.Invoke(System.Text.Json.JsonSerializer.Serialize(p), "");
			purchaseSucceededEvent?.Invoke(p);
		}
		internal static void PurchaseFailed(string error, int code) { purchaseFailedEvent?.Invoke(error, code); }
		internal static void Consumed(GooglePurchase p) { consumePurchaseSucceededEvent?.Invoke(p); }
		internal static void ConsumeFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }
	}
}
