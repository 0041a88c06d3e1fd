/*
 * Fills one lottery history row from a HistoryLottery record and formats the stake and win amounts
 * as currency.
 */
using UnityEngine;

public class CellHistoryLottery : MonoBehaviour {


	public UILabel mLblTime;
	public UILabel mLblContent;
	public UILabel mLblKoinBet;
	public UILabel mLblKoinWin;

	private Color colorYellow = new Color(238.0f / 255.0f, 232.0f / 255.0f, 4.0f / 255.0f);

	// Use this for initialization
	void Start () {

	}


	public void SetData(PanelHistoryLottery.HistoryLottery item){
		mLblTime.text = item.mTime;
		mLblContent.text = item.mContent;
		mLblKoinBet.text = RallatorUtil.FormatCurrency(item.mKoinBet);

		string strKoinWin = string.Empty;
		// A negative mKoinWin shows the fixed loss text and zero shows the no-result text, both in
		// white. Only a positive amount is shown as currency, in colorYellow.
		if (item.mKoinWin < 0) {
			strKoinWin = "Thua";
			this.mLblKoinWin.color = Color.white;
		} else if(item.mKoinWin == 0){
			strKoinWin = "Chưa có kết quả";
			this.mLblKoinWin.color = Color.white;
		} else {
			strKoinWin = RallatorUtil.FormatCurrency(item.mKoinWin);
			this.mLblKoinWin.color = colorYellow;
		}

		mLblKoinWin.text = strKoinWin;
	}
}
