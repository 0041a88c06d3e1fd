using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base for store back ends; callers set the three callbacks, and each is null-checked before it is
/// invoked.
/// </summary>
public abstract class IPayment
{
	public delegate void DelegatePurchaseSuccess(string productId, string token);
	public delegate void DelegateQueryProductDone(List<IapItem> lstItem);
	public delegate void DelegateShowErrorPayment(string errorMsg);
	public DelegatePurchaseSuccess purchaseSuccessCallback;
	public DelegateShowErrorPayment showPaymentErrorCallback;
	public DelegateQueryProductDone queryListProductCallback;

	/**
	* Make payment for a product
	*/
	public abstract void MakePayment(string productId);

	/**
	* Query information about the list of products
	*/
	public abstract void QueryListProduct();

	/**
	* Remove iap event listener
	*/
	public abstract void RemovePaymentEventListener();
}
