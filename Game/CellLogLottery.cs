using UnityEngine;

public class CellLogLottery : MonoBehaviour {


	public UILabel mLblIdx;
	public UILabel mLblPlayer;
	public UILabel mLblNote;
	public UILabel mLblKoinWin;

	// Use this for initialization
	void Start () {
	
	}


	public void SetData(PanelTopLottery.LogLottery item){
		mLblIdx.text = item.mIdx;
		mLblPlayer.text = item.mPlayer;
		// The note label is optional in the prefab.
		if (mLblNote != null) {
			mLblNote.text = item.mNote;
		}
		mLblKoinWin.text = RallatorUtil.FormatCurrency(item.mKoinWin);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
