using UnityEngine;

/// <summary>
/// Leaderboard row showing the rank as given, the name, and the koin formatted as currency.
/// </summary>
public class CellTopTaiXiuMini : MonoBehaviour
{
	public UILabel mLblIdx;
	public UILabel mLblName;
	public UILabel mLblKoin;

	// Use this for initialization
	void Start ()
	{
	
	}

	public void SetData(PanelTopTaiXiuMini.TopPlayerTaiXiu item)
	{
		mLblIdx.text = item.mIdx + (string.Empty);
		mLblName.text = item.mName;
		mLblKoin.text = RallatorUtil.FormatCurrency(item.mKoin);
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
