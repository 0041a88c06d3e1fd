/*
 * Fills one history row from a HistoryTaiXiu item; table, time, total bet and result are shown as
 * given, and only the win amount is formatted with RallatorUtil.FormatCurrency.
 */
using UnityEngine;

public class CellHistoryTaiXiu : MonoBehaviour
{
	public UILabel mLblTable;
	public UILabel mLblTime;
	public UILabel mLblBet;
	public UILabel mLblResult;
	public UILabel mLblKoinWin;

	// Use this for initialization
	void Start ()
	{
	
	}

	public void SetData(PanelHistoryTaiXiu.HistoryTaiXiu item)
	{
		mLblTable.text = item.mTable;
		mLblTime.text = item.mTime;
		mLblBet.text = item.mTotalBet;
		mLblResult.text = item.mResult;
		mLblKoinWin.text = RallatorUtil.FormatCurrency(item.mKoinWin);
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
