/*
 * Owns the payment processor for the game. It creates an AndroidPayment, wires its three
 * callbacks, and shows a loading box while a request runs, clearing it on every result. Purchase
 * tokens go to the session for verification, errors appear as a message box, and product lists go
 * to mPanelShop when one is set.
 */
using UnityEngine;
using System.Collections.Generic;

/**
* Action from iap.
*/
public class PaymentListener
{
	private const string NAME_PANEL_PURCHASE = "PanelPurchase";
	private IPayment mPaymentProcessor;
	private BaseScene mScene;
	public PanelTopUp mPanelShop;

	public PaymentListener()
	{
		mPaymentProcessor = new AndroidPayment();
		// The scene is captured once, so loading and message boxes go to the scene that was
		// current when this listener was built.
		mScene = BemContext.GetInstance().mCurrentScence;
		if (mPaymentProcessor != null)
		{
			mPaymentProcessor.purchaseSuccessCallback = PurchaseSuccess;
			mPaymentProcessor.showPaymentErrorCallback = PaymentError;
			mPaymentProcessor.queryListProductCallback = ListProductQueryDone;
		}
	}

	/**
	* Query product from market
	*/
	public void QueryProduct() {
        Debug.Log ("------ Query iap products");
		if (mPaymentProcessor != null) {
			mScene.ShowLoadingBox("Tải IAP");
			mPaymentProcessor.QueryListProduct();
		} else {
			Debug.Log("------ No payment processor");
		}
	}

	/**
	* Make a payment
	*/
	public void PurchaseProduct(string productId) {
		if (mPaymentProcessor != null)
		{
			Debug.Log("PaymentListener -> PurchaseProduct=" + productId);
			mScene.ShowLoadingBox();
			mPaymentProcessor.MakePayment(productId);
		}
		else
		{
			Debug.Log("------ No payment processor");
		}
	}

	/**
	* On iap product query done
	*/
	public void ListProductQueryDone(List<IapItem> lstIap) {
		mScene.ClearAllLoadingBox();
		Debug.Log("----------- Receive list iap product:"+lstIap.Count);

		// Send to gui
		if (mPanelShop != null) {
			mPanelShop.DisplayIapProduct(lstIap);
		}
	}

	/**
	* Purchase success
	*/
	public void PurchaseSuccess(string productId, string token) {
		mScene.ClearAllLoadingBox();
		Debug.Log ("------- Payment ok: "+productId);
		// From a purchase, the token is the JSON string with an empty product id. From a
		// consumption found during a listing, it is the raw purchase token.
		BemContext.GetInstance().session.VerifyIapAndroid(token);
	}

	/**
	* Iap error
	*/
	public void PaymentError(string errorMsg) {
		mScene.ClearAllLoadingBox();
		float fTime = Time.time;
		Debug.Log ("------- Payment fail : "+errorMsg+"   - time: "+fTime);

		ShowPanelMessage(errorMsg);
	}

	private void ShowPanelMessage(string message) {
		if (mScene != null) {
			mScene.ShowMessageBox (message);
		}
	}

	/// <summary>
	/// Must be called before dropping this listener, since the processor's static plugin
	/// subscriptions otherwise keep firing into it.
	/// </summary>
	public void RemoveIapEventListener() {
		Debug.Log ("------ Remove iap event listener");
		if (mPaymentProcessor != null) {
			mPaymentProcessor.RemovePaymentEventListener ();
		}
	}
}
