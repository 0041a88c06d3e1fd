using UnityEngine;

/// <summary>
/// Jackpot winner row showing the name, the time, and the amount formatted as currency.
/// </summary>
public class CellJackpotWinner : MonoBehaviour
{
	public UILabel mLblName;
	public UILabel mLblTime;
	public UILabel mLblKoin;

	// Use this for initialization
	void Start ()
	{
	
	}

	public void SetData(PanelJackpotLog.JackpotWinner item)
	{
		mLblName.text = item.mPlayerName;
		mLblKoin.text = RallatorUtil.FormatCurrency(item.mKoin);
		mLblTime.text = item.mTime;
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
