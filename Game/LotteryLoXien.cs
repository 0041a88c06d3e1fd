/*
 * Handles a bet on two, three or four numbers placed together. A tab picks how many inputs are
 * shown and which win rate applies, the stake is chosen with the slider and buttons, and all
 * numbers are validated and sent after confirmation. SetStartKoinAndWinRate stores the minimum and
 * rates, then InitGroup wires the tab callback and selects the two-number tab. TabLoXienClick sets
 * mCurrentTab and mRateWin, which the bet methods read back.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class LotteryLoXien : MonoBehaviour {


	public const int TAB_LO_XIEN_2 = 1;
	public const int TAB_LO_XIEN_3 = 2;
	public const int TAB_LO_XIEN_4 = 3;

	public TabManager mTabMngLoXien;

	public UILabel mLblWinInfo;
	public UISlider mSlider;
	private long mMaxKoinHave;
	private long mKoinChoose;
	private bool mTempStopCheckSlider = false;

	/// <summary>
	/// Stays -1 until TabLoXienClick runs, and until then both bet methods fall back to two
	/// numbers.
	/// </summary>
	private int mCurrentTab = -1;
	/// <summary>
	/// Expected to hold exactly four input objects. With any other count, TabLoXienClick sets
	/// mCurrentTab and does nothing else.
	/// </summary>
	public List<GameObject> mListTextLoXien = new List<GameObject>();


	/// <summary>
	/// mKoinChoose starts at 0 and is set by the slider or buttons; a bet raises it to at least
	/// mKoinStart.
	/// </summary>
	private long mKoinStart = 1200;
	private long mKoinStep = 1000;
	private float mRateWin = 2.0f;
	private float mRateXien2 = 2.0f;
	private float mRateXien3 = 3.0f;
	private float mRateXien4 = 4.0f;

	// Use this for initialization
	void Start () {
		mMaxKoinHave = BemContext.GetInstance().balance;
	}


	public void InitGroup(){
		// The callback is assigned before SetActiveTab so that the tab selection can reach
		// TabLoXienClick.
		this.mTabMngLoXien.tabClickCallback = new TabManager.DelegateTabClick (TabLoXienClick);
		this.mTabMngLoXien.SetActiveTab (TAB_LO_XIEN_2);
        mSlider.value = 0.0f;
	}

	public void SetStartKoinAndWinRate(long koinStart, float rateXien2, float rateXien3, float rateXien4){
		this.mKoinStart = koinStart;
		this.mKoinStep = 1000;
		this.mRateXien2 = rateXien2;
		this.mRateXien3 = rateXien3;
		this.mRateXien4 = rateXien4;
		InitGroup ();
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void ButtonMinusClick(){
		if (mKoinChoose > this.mKoinStart) {
			mKoinChoose -= mKoinStep;
            float value = (mKoinChoose - mKoinStart) * 1.0f / (mMaxKoinHave - mKoinStart);
			mTempStopCheckSlider = true;
            mSlider.value = value;
			CalculateKoinWin();
		}
	}

	public void ButtonPlusClick(){
		if ((mKoinChoose + mKoinStep) < this.mMaxKoinHave) {
			mKoinChoose += mKoinStep;
            float value = (mKoinChoose - mKoinStart) * 1.0f / (mMaxKoinHave - mKoinStart);
			mTempStopCheckSlider = true;
            mSlider.value = value;
			CalculateKoinWin();
		}
	}

	public void SliderValueChanged(){
		if (mTempStopCheckSlider) {
			mTempStopCheckSlider = false;
			return;
		}
        float value = mSlider.value;
        // Unlike LotteryLoDeBacang, this raises the stored balance itself to the minimum, so the
        // range becomes zero and the stake stays at mKoinStart.
        if (mMaxKoinHave < this.mKoinStart) {
			mMaxKoinHave = mKoinStart;
		}
        // Example: balance 10000, minimum 1200 and value 0.25 give 2200, which snaps to 2000 for a
        // stake of 3200.
        long kg = (long) ((mMaxKoinHave - mKoinStart) * value);
        long kgStep = (kg / mKoinStep) * mKoinStep;
		mKoinChoose = mKoinStart + kgStep;
		CalculateKoinWin();
    }

	private void CalculateKoinWin(){
		long koinWin = (long) (mKoinChoose * mRateWin);
		// Uses the same round-up to the next thousand as the single-number panel: 3200 at rate 3.0
		// is 9600 and is shown as 10000.
		long rest = koinWin - (koinWin / 1000) * 1000;
		if (rest > 0) {
			koinWin = ((koinWin / 1000) + 1) * 1000;
		}
		string info = RallatorUtil.FormatCurrency(mKoinChoose) + " ĂN " + RallatorUtil.FormatCurrency(koinWin);
        if (mLblWinInfo != null)
		    this.mLblWinInfo.text = info;
	}

	public void TabLoXienClick(int tabId){
		Debug.Log ("------- TAB LO XIEN CLICK:" + tabId);
		mCurrentTab = tabId;

		if (mListTextLoXien.Count != 4) {
			return;
		}

		int soSo = 2;
		switch (tabId) {
		case TAB_LO_XIEN_2:
			soSo = 2;
			this.mRateWin = this.mRateXien2;
			break;
		case TAB_LO_XIEN_3:
			soSo = 3;
			this.mRateWin = this.mRateXien3;
			break;
		case TAB_LO_XIEN_4:
			soSo = 4;
			this.mRateWin = this.mRateXien4;
			break;
		}
		CalculateKoinWin ();
		
		int kichThuoc = 100;
		int khoangCach = 10;

		// Centres the visible inputs. For three inputs the width is 3*100+2*10 = 320, the first x
		// is -160+50 = -110, and the others sit at 0 and 110.
		float tongkichThuocView = soSo * kichThuoc + (soSo - 1) * khoangCach;
		float doDich = - tongkichThuocView / 2 + kichThuoc/2;
		for (int i = 0; i < 4; ++i) {
			GameObject go = mListTextLoXien[i];

			// clear notext
			go.GetComponent<UIInput>().value = string.Empty;
			
			if (i + 1 <= soSo) {
				go.SetActive (true);
				Vector2 newPos = go.transform.localPosition;
				newPos.x = doDich;
				go.transform.localPosition = newPos;
				doDich += kichThuoc + khoangCach;
			} else {
				go.SetActive (false);
			}
		}

	}




	public void ButtonBetClick(){
		List<string> listSoSo = new List<string> ();

		int number = 2;
		// The rate is set again from the tab so the payout shown after raising the stake matches
		// the tab.
		switch (mCurrentTab) {
		case TAB_LO_XIEN_2:
			number = 2;
			this.mRateWin = this.mRateXien2;
			break;
		case TAB_LO_XIEN_3:
			number = 3;
			this.mRateWin = this.mRateXien3;
			break;
		case TAB_LO_XIEN_4:
			number = 4;
			this.mRateWin = this.mRateXien4;
			break;
		}
		if (number > mListTextLoXien.Count) {
			return;
		}

		BaseScene scene = BemContext.GetInstance().mCurrentScence;
		for (int i = 0; i < number; ++i){
			GameObject go = mListTextLoXien[i];
			UIInput uiInput = go.GetComponent<UIInput>();
			string number1 = uiInput.value.Trim();
			int aa;
			bool isNum = Int32.TryParse (number1, out aa);
			if (number1.Length != 2 || !isNum){
				scene.ShowToastMessage("Số đặt cược phải ở trong khoảng 00 đến 99");
				return;
			}
			listSoSo.Add(number1);
		}
		bool hasDuplicate = false;
		// Compares the numbers pairwise as strings, and the first repeat found stops both loops.
		for (int i = 0; i < listSoSo.Count - 1; ++i){
			string number1 = listSoSo[i];
			for (int j = i + 1; j < listSoSo.Count; ++j){
				string number2 = listSoSo[j];
				if (number1.Equals(number2)){
					hasDuplicate = true;
					break;
				}
			}
			if (hasDuplicate){
				break;
			}
		}

		if (hasDuplicate) {
			scene.ShowToastMessage("Các cặp số đặt không được trùng nhau");
			return;
		}
		
		// A stake still at 0 or below the minimum is raised to mKoinStart, and the payout text is
		// refreshed before the confirmation message is built.
		if (mKoinChoose < mKoinStart) {
			mKoinChoose = mKoinStart;
			CalculateKoinWin();
		}
		string msg = "Đồng ý đặt cược sổ xố với số koins " + RallatorUtil.FormatCurrency (mKoinChoose) + "?";
		scene.ShowConfirmBox(1, new ConfirmBoxCallback(ConfirmBetLottery), msg, "Xác nhận");
	}


	public void ConfirmBetLottery(int boxId, bool yesClick){
		if (yesClick) {
			List<string> listSoSo = new List<string> ();
			
			int number = 2;
			switch (mCurrentTab) {
			case TAB_LO_XIEN_2:
				number = 2;
				break;
			case TAB_LO_XIEN_3:
				number = 3;
				break;
			case TAB_LO_XIEN_4:
				number = 4;
				break;
			}
			if (number > mListTextLoXien.Count) {
				return;
			}


			// The inputs are read and checked again. Any invalid one makes the confirmation send
			// nothing and show no message.
			for (int i = 0; i < number; ++i){
				GameObject go = mListTextLoXien[i];
				UIInput uiInput = go.GetComponent<UIInput>();
				string number1 = uiInput.value.Trim();
				int aa;
				bool isNum = Int32.TryParse (number1, out aa);
				if (number1.Length != 2 || !isNum){
					return;
				}
				listSoSo.Add(number1);
			}
			// All numbers go in one LotteryBetLo call with the confirmed stake.
			BemContext.GetInstance().session.LotteryBetLo(this.mKoinChoose, listSoSo);
		}
	}
}
