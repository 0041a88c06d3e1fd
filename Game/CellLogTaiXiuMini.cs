/*
 * Fills one log row from a LogTaiXiu item: index, time, mCuaDat and result are copied as text,
 * while the bet, returned and won amounts are formatted with RallatorUtil.FormatCurrency.
 */
using UnityEngine;

public class CellLogTaiXiuMini : MonoBehaviour
{
	public UILabel mLblIdx;
	public UILabel mLblTime;
	public UILabel mLblCuaDat;
	public UILabel mLblResult;
	public UILabel mLblKoinBet;
	public UILabel mLblKoinReturn;
	public UILabel mLblKoinWin;

	// Use this for initialization
	void Start ()
	{
	}

	public void SetData(PanelLogTaiXiuMini.LogTaiXiu item)
	{
		mLblIdx.text = item.mIdx;
		mLblTime.text = item.mTime;
		mLblCuaDat.text = item.mCuaDat;
		mLblResult.text = item.mResult;
		mLblKoinBet.text = RallatorUtil.FormatCurrency(item.mKoinBet);
		mLblKoinReturn.text = RallatorUtil.FormatCurrency(item.mKoinReturn);
		mLblKoinWin.text = RallatorUtil.FormatCurrency(item.mKoinWin);
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
