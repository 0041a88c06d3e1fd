/*
 * A store button that shows one product's price and title and, when clicked, asks its PanelTopUp
 * to buy that product.
 */
using UnityEngine;

public class IapButton : MonoBehaviour
{
    
	public UILabel mLblPrice;
	public UILabel mLblKoin;

	[HideInInspector]
	public PanelTopUp mPanelTopUp;
	public IapItem mTag;
	public string mProductId = string.Empty;

    /**
    * Initialization
    */
	void Start ()
	{

	}

    /**
    * Display iap product
    */
	public void SetItem(IapItem item)
	{
		mTag = item;
		mLblPrice.text = item.mPrice;
		mLblKoin.text = item.mTitle;
	}

	/**
	* Custom button click
	*/
	public void ButtonClick ()
	{
		if (mPanelTopUp != null)
		{
			// Reads the id from mTag, so SetItem must have run first; a null mTag throws here.
			mPanelTopUp.MakePayment(mTag.mProductId);
		}
	}

	void Update ()
	{

	}
}
