/*
 * Fills one row from a DetailTaiXiu item: time and name are copied as text, while the returned and
 * bet amounts go through RallatorUtil.FormatCurrency.
 */
using UnityEngine;

public class CellDetailPhienTaiXiuMini : MonoBehaviour
{
	public UILabel mLblTime;
	public UILabel mLblName;
	public UILabel mLblKoinReturn;
	public UILabel mLblKoinBet;

	// Use this for initialization
	void Start ()
	{
	
	}

	public void SetData(PanelDetailPhienTaiXiuMini.DetailTaiXiu item)
	{
		mLblTime.text = item.mTime;
		mLblName.text = item.mName;
		mLblKoinReturn.text = RallatorUtil.FormatCurrency(item.mKoinReturn);
		mLblKoinBet.text = RallatorUtil.FormatCurrency(item.mKoinBet);
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
