/*
 * Plain data holders. IapItem carries one store product's id, title, description and display price
 * as strings, and IapLegend pairs two long values.
 */
using UnityEngine;

/**
* Define iap item
*/
public class IapItem
{
	public string mProductId = string.Empty;
	public string mTitle = string.Empty;
	public string mDescription = string.Empty;
	public string mPrice = string.Empty;

	public IapItem (string productId, string title, string desc, string strPrice)
	{
		mProductId = productId;
		mTitle = title;
		mDescription = desc;
		mPrice = strPrice;
	}
}


public class IapLegend {
	public long mKoinOld = 1;
	public long mKoinKm = 1;

    public IapLegend (long koinOld, long koinKm)
	{
		mKoinOld = koinOld;
		mKoinKm = koinKm;
	}
}
