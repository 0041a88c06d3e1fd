/*
 * Connects the game's abstract payment contract to Google Play in-app billing through the Prime31
 * GoogleIAB plugin. The constructor attaches handlers to the plugin's static events and starts
 * billing, and RemovePaymentEventListener detaches the same handlers. Listing products and buying
 * one both begin with an inventory query. The shared purchasingProductId field tells the one
 * inventory handler which flow is running: empty means a listing, non-empty means a purchase. A
 * purchase first consumes an owned copy of the product and buys again once that consumption
 * succeeds. Results reach the caller only through the callbacks inherited from IPayment.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class AndroidPayment : IPayment
{
	/// <summary>
	/// Product ids sent by QueryListProduct; they are public fields, so a caller can change them
	/// before querying.
	/// </summary>
	public string PRODUCT_PACKAGE_1 = "wm26.type1";
	public string PRODUCT_PACKAGE_2 = "wm26.type2";
	public string PRODUCT_PACKAGE_3 = "wm26.type3";
	public string PRODUCT_PACKAGE_4 = "wm26.type4";
	public string PRODUCT_PACKAGE_5 = "wm26.type5";
	public string PRODUCT_PACKAGE_6 = "wm26.type6";
	private const string BASE64_ANDROID_PAYMENT = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
	/// <summary>
	/// Empty means no purchase is in progress. MakePayment sets it, and only the purchase success
	/// and failure handlers reset it to empty.
	/// </summary>
	private string purchasingProductId = string.Empty;
	/// <summary>
	/// Starts false and becomes true only in billingSupportedEvent; no shown handler sets it back.
	/// </summary>
	private bool mSupportIap;
	/// <summary>
	/// Records a product listing requested before billing support was confirmed, so
	/// billingSupportedEvent can replay it.
	/// </summary>
	private bool pendingQueryProduct;

	public AndroidPayment() {
		// The events are static, so these handlers stay attached and keep this instance reachable
		// until RemovePaymentEventListener runs.
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;

		string publicKey = BASE64_ANDROID_PAYMENT;
		// Billing starts after every handler is attached, so the supported or not-supported result
		// reaches this instance.
		GoogleIAB.init(publicKey);
		GoogleIAB.enableLogging(true);
	}

	public override void RemovePaymentEventListener() {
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

	/// <summary>
	/// Queries the inventory for this one product instead of buying it directly, so
	/// queryInventorySucceededEvent can check whether a copy is already owned.
	/// </summary>
	public override void MakePayment(string productId) {
		Debug.Log ("--------------- Make payment: "+productId);
		purchasingProductId = productId;
		string[] products = new string[]{productId};
		GoogleIAB.queryInventory(products);
	}

	public override void QueryListProduct() {
		// Before billing is confirmed, the request is only remembered; calling again meanwhile
		// just sets the same flag, so one query runs later.
		if (!mSupportIap) {
			pendingQueryProduct = true;
			return;
		}
		string[] products = new string[] {PRODUCT_PACKAGE_1, PRODUCT_PACKAGE_2, PRODUCT_PACKAGE_3, PRODUCT_PACKAGE_4, PRODUCT_PACKAGE_5, PRODUCT_PACKAGE_6};
		GoogleIAB.queryInventory(products);
	}

	/// <summary>
	/// Replays at most one deferred listing, clearing the flag before the call so QueryListProduct
	/// does not defer it again.
	/// </summary>
	void billingSupportedEvent()
	{
		Debug.Log("billingSupportedEvent");
		mSupportIap = true;
		if (pendingQueryProduct) {
			pendingQueryProduct = false;
			QueryListProduct();
		}
	}

	void billingNotSupportedEvent( string error )
	{
		Debug.Log( "billingNotSupportedEvent: " + error );
	}

	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "------ queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		// An empty id means this result answers QueryListProduct, so the SKU details become
		// IapItems; otherwise it answers MakePayment.
		if (purchasingProductId.Equals (string.Empty)) {
			// Query list product
			List<IapItem> lstIap = new List<IapItem>();
			foreach (GoogleSkuInfo item in skus) {
				lstIap.Add(new IapItem(item.productId, item.title, item.description, item.price));
			}

			if (queryListProductCallback != null) {
				queryListProductCallback(lstIap);
			}
		} else {
			// Make a payment
			bool hasPurchased = false;
			// For example, if purchasingProductId is "wm26.type3" and that id appears among the
			// owned purchases, the product is consumed first rather than bought.
			foreach (GooglePurchase item in purchases) {
				if (item.productId.Equals(purchasingProductId)) {
					hasPurchased = true;
					break;
				}
			}

			if (hasPurchased) {
				// Clear prev purchase, process the new one.
				Debug.Log ("------ consume product:"+purchasingProductId);
				// The purchase does not happen here; consumePurchaseSucceededEvent buys once it
				// sees a non-empty purchasingProductId.
				GoogleIAB.consumeProduct(purchasingProductId);
			} else {
				Debug.Log ("------ purchase product:"+purchasingProductId);
				GoogleIAB.purchaseProduct (purchasingProductId);
			}
		}
	}

	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );
		if (showPaymentErrorCallback != null) {
			showPaymentErrorCallback(error);
		}
	}


	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{

	}


	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "purchaseSucceededEvent: " + purchase );
		purchasingProductId = string.Empty;
		// Builds a JSON object string by concatenation from the purchase's package name, product
		// id and token. It is passed as the token argument, with an empty product id.
		string data = "{\"clientId\":\"" + 1 +"\",\"clientSecret\":\"" + 1 +
			"\",\"packageName\":\"" + purchase.packageName + "\",\"productId\":\"" + purchase.productId +
				"\",\"purchaseToken\":\"" + purchase.purchaseToken + "\"}";
		Debug.Log ("------- Purchase done: "+purchase.productId);
		if (purchaseSuccessCallback != null) {
			purchaseSuccessCallback(string.Empty, data);
		}
	}


	void purchaseFailedEvent( string error, int code )
	{
		Debug.Log( "purchaseFailedEvent: " + error );
		purchasingProductId = string.Empty;
		if (showPaymentErrorCallback != null) {
			showPaymentErrorCallback(error);
		}
	}

	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
		// Empty means no MakePayment flow is running, so the consumed purchase is reported as a
		// success with its own id and token. Otherwise the consumption cleared an owned copy, and
		// the product is bought again.
		if (purchasingProductId.Equals (string.Empty)) {
			// Consume product call by QueryProduct => Process hidden product
			if (purchaseSuccessCallback != null) {
				purchaseSuccessCallback(purchase.productId, purchase.purchaseToken);
			}
		} else {
			// Make a purchasing
			GoogleIAB.purchaseProduct (purchase.productId);
		}
	}


	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
		if (showPaymentErrorCallback != null) {
			// Only this path adds a prefix; the other error paths pass the plugin's message
			// unchanged.
			showPaymentErrorCallback("Error in processing payment:"+error);
		}
	}
}
