/*
 * Hosts the bet panel's four tabs over two groups. TAB_LO, TAB_DE and TAB_BA_CANG share the
 * LotteryLoDeBacang group and are told apart by SetType, while TAB_LO_XIEN shows the LotteryLoXien
 * group. SetStartKoinAndWinRate configures both groups and wires the tab callback.
 */
using UnityEngine;

public class PanelBetLottery : MonoBehaviour {

	public const int TAB_LO = 1;
	public const int TAB_DE = 2;
	public const int TAB_LO_XIEN = 3;
	public const int TAB_BA_CANG = 4;

	public TabManager mTabManager;
	public GameObject mGroupLoXien;
	public GameObject mGroupLoDeBacang;




	// Use this for initialization
	void Start () {
		if (mTabManager != null) {
		}
	}

	public void TabTypeOfLotteryClick(int tabId){
		Debug.Log ("-------- Tab lottery:" + tabId);
		// Any other tab id changes nothing.
		if (tabId == TAB_LO || tabId == TAB_DE || tabId == TAB_BA_CANG) {
			mGroupLoXien.SetActive (false);
			mGroupLoDeBacang.SetActive (true);
		
			if (tabId == TAB_LO) {
				this.mGroupLoDeBacang.GetComponent<LotteryLoDeBacang>().SetType(LotteryLoDeBacang.TYPE_LO);
			} else if (tabId == TAB_DE) {
				this.mGroupLoDeBacang.GetComponent<LotteryLoDeBacang>().SetType(LotteryLoDeBacang.TYPE_DE);
			} else if (tabId == TAB_BA_CANG) {
				this.mGroupLoDeBacang.GetComponent<LotteryLoDeBacang>().SetType(LotteryLoDeBacang.TYPE_BACANG);
			}
		} else if (tabId == TAB_LO_XIEN) {
			mGroupLoXien.SetActive (true);
			mGroupLoDeBacang.SetActive (false);
		}
	}

	public void SetStartKoinAndWinRate(long koinStartLo, long koinStartDe, 
	                                   float rateLo, 
	                                   float rateLoXien2, 
	                                   float rateLoXien3, 
	                                   float rateLoXien4, 
	                                   float rateDe,
	                                   float rate3Cang){
		// The multi-number group takes koinStartDe as its minimum, and koinStartLo only reaches
		// the single-number group.
		this.mGroupLoXien.GetComponent<LotteryLoXien> ().SetStartKoinAndWinRate (koinStartDe, rateLoXien2, rateLoXien3, rateLoXien4);
		this.mGroupLoDeBacang.GetComponent<LotteryLoDeBacang> ().SetStartKoinAndWinRate (koinStartLo, koinStartDe, rateLo, rateDe, rate3Cang);
		// Both groups are configured and the callback wired before TAB_LO is selected, so SetType
		// copies values that are already set.
		this.mTabManager.tabClickCallback = new TabManager.DelegateTabClick (TabTypeOfLotteryClick);
		this.mTabManager.SetActiveTab (TAB_LO);
	}

	public void ButtonCloseClick(){
		// Closing destroys the whole panel object.
		Destroy (this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}


}
