/*
 * Lets the player choose a stake and a bet number for one of three bet types, then sends the bet
 * through the session after confirmation. SetStartKoinAndWinRate stores the minimum, step and rate
 * for each type. SetType copies one type's values into mKoinStart, mKoinStep and mRateWin and
 * resets the stake. The slider and the plus and minus buttons move mKoinChoose, and each change
 * refreshes the payout text. ButtonBetClick validates the input before ConfirmBetLottery sends the
 * bet.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class LotteryLoDeBacang : MonoBehaviour {


	public const int TYPE_LO = 1;
	public const int TYPE_DE = 2;
	public const int TYPE_BACANG = 3;

	private int mType;

	public UILabel mLblWinInfo;
	public UILabel mLblInfo2;
	public UISlider mSlider;
	public UILabel mLblNote;
	public UIInput mInputNumber;

	/// <summary>
	/// Balance cap for the stake, set only in Start.
	/// </summary>
	private long mMaxKoinHave;
	/// <summary>
	/// Set just before the code moves the slider itself, so the next SliderValueChanged call
	/// returns early instead of recomputing the stake from the slider position.
	/// </summary>
	private bool mTempStopCheckSlider = false;

	[HideInInspector]
	public long mKoinLo = 1200;
	[HideInInspector]
	public long mKoinDe = 4900;
	[HideInInspector]
	public long mKoinBaCang = 4100;
	[HideInInspector]
	public long mStepLo = 1200;
	[HideInInspector]
	public long mStepDe = 1000;
	[HideInInspector]
	public long mStepBacang = 1000;
	[HideInInspector]
	public float mRateLo = 2.0f;
	[HideInInspector]
	public float mRateDe = 2.0f;
	[HideInInspector]
	public float mRateBacang = 2.0f;

	private long mKoinStart = 1;
	private long mKoinStep = 1;
	private float mRateWin = 2.0f;
	private long mKoinChoose = 1;

	// Use this for initialization
	void Start () {
		mMaxKoinHave = BemContext.GetInstance().balance;
	}


	/// <summary>
	/// The TYPE_LO step equals its minimum, so the stake stays a whole multiple of it. The other
	/// two types step by 1000, and TYPE_BACANG reuses koinStartDe as its minimum.
	/// </summary>
	public void SetStartKoinAndWinRate(long koinStartLo, long koinStartDe, float rateLo, float rateDe, float rate3Cang){
		this.mKoinLo = koinStartLo;
		this.mStepLo = koinStartLo;
		this.mKoinDe = koinStartDe;
		this.mStepDe = 1000;
		this.mKoinBaCang = koinStartDe;
		this.mStepBacang = 1000;
		this.mRateLo = rateLo;
		this.mRateDe = rateDe;
		this.mRateBacang = rate3Cang;
		Debug.Log("---------- SET WIN RATE LO DE");
	}

	public void SetType(int type){
		Debug.Log ("---------- SET TYPE LO DE:" + type);
		mType = type; // 1 = lo, 2 = de
		if (mType == TYPE_LO) {
			mKoinStart = mKoinLo;
			mKoinStep = mStepLo;
			mRateWin = mRateLo;
			mLblNote.text = RallatorUtil.FormatCurrency(mKoinStart) + " koins = 1 điểm lô";
			mLblInfo2.gameObject.SetActive(true);
            mLblWinInfo.gameObject.transform.localPosition = new Vector2(0.0f, 14.0f);
			this.mInputNumber.characterLimit = 2;
		} else if(mType == TYPE_DE) {
			mKoinStart = mKoinDe;
			mKoinStep = mStepDe;
			mRateWin = mRateDe;
			mLblNote.text = "Cần tối thiểu " + RallatorUtil.FormatCurrency(mKoinStart) + " để chơi đề";
			mLblInfo2.gameObject.SetActive(false);
            mLblWinInfo.gameObject.transform.localPosition = new Vector2(0.0f, 0.0f);
			this.mInputNumber.characterLimit = 2;
		} else {
			mKoinStart = mKoinBaCang;
			mKoinStep = mStepBacang;
			mRateWin = mRateBacang;
			mLblNote.text = "Cần tối thiểu " + RallatorUtil.FormatCurrency(mKoinStart) + " để chơi ba càng";
			mLblInfo2.gameObject.SetActive(false);
            mLblWinInfo.gameObject.transform.localPosition = new Vector2(0.0f, 0.0f);
			this.mInputNumber.characterLimit = 3;
		}

		// reset to zero position
        mSlider.value = 0.0f;
		// Every type switch starts from the minimum stake with an empty number field, and
		// CalculateKoinWin refreshes both labels for the new rate.
		this.mKoinChoose = mKoinStart;
		this.mInputNumber.text = string.Empty;
		CalculateKoinWin();
	}

	public void SliderValueChanged(){
		if (mTempStopCheckSlider) {
			mTempStopCheckSlider = false;
			return;
		}
        float value = mSlider.value;
        // Maps the slider's 0..1 onto the span above the minimum and snaps down to a step. With
        // balance 10000, minimum 1200, step 1200 and value 0.5, the range 8800 gives 4400, which
        // snaps to 3600, so the stake is 4800.
        long range = this.mMaxKoinHave - this.mKoinStart;
        if (range < 0) {
			range = 0;
		}
        long kg = (long) (range * value);
        long kgStep = (kg / mKoinStep) * mKoinStep;
		mKoinChoose = mKoinStart + kgStep;
		CalculateKoinWin();
    }

	public void ButtonPlusClick(){
		// Raises the stake by one step only while the result stays below the balance, then moves
		// the slider to match under the suppression flag.
		if ((mKoinChoose + mKoinStep) < this.mMaxKoinHave) {
			mKoinChoose += mKoinStep;
            float value = (mKoinChoose - mKoinStart) * 1.0f / (mMaxKoinHave - mKoinStart);
			mTempStopCheckSlider = true;
            mSlider.value = value;
			CalculateKoinWin();
		}
	}

	public void ButtonMinusClick(){
		if (mKoinChoose > mKoinStart) {
			mKoinChoose -= mKoinStep;
            float value = (mKoinChoose - mKoinStart) * 1.0f / (mMaxKoinHave - mKoinStart);
			mTempStopCheckSlider = true;
            mSlider.value = value;
			CalculateKoinWin();
		}
	}

	private void CalculateKoinWin(){
		long koinWin = (long) (mKoinChoose * mRateWin);
		// Rounds the payout up to the next thousand: a 1200 stake at rate 2.0 gives 2400,
		// remainder 400, and is shown as 3000.
		long rest = koinWin - (koinWin / 1000) * 1000;
		if (rest > 0) {
			koinWin = ((koinWin / 1000) + 1) * 1000;
		}
		string info = RallatorUtil.FormatCurrency(mKoinChoose) + " ĂN " + RallatorUtil.FormatCurrency(koinWin);
        if (this.mLblWinInfo != null)
		    this.mLblWinInfo.text = info;

		if (mType == TYPE_LO) {
			// For TYPE_LO the note shows whole points, the stake divided by the minimum: 4800 at
			// 1200 gives 4.
			long diem = mKoinChoose / mKoinStart;
			mLblNote.text = RallatorUtil.FormatCurrency(mKoinChoose) + " koins = " + diem + " điểm lô";
		}
	}

	public void ButtonBetClick(){
		BaseScene scene = BemContext.GetInstance().mCurrentScence;
		if (mMaxKoinHave < this.mKoinStart) {
			scene.ShowToastMessage("Bạn không đủ số koin tối thiểu. Hãy nạp thêm koin để chơi");
			return;
		}
		string number = this.mInputNumber.value.Trim();
		int aa;
		bool isNum = Int32.TryParse (number, out aa);
		// TYPE_LO and TYPE_DE need exactly two characters and TYPE_BACANG needs three, and the
		// text must also parse as an Int32. Leading zeros count toward the length, so 05 is
		// accepted.
		if (this.mType == TYPE_LO || this.mType == TYPE_DE) {
			if (number.Length != 2 || !isNum){
				scene.ShowToastMessage("Số đặt cược phải ở trong khoảng 00 đến 99");
				return;
			}
		} else {
			if (number.Length != 3 || !isNum){
				scene.ShowToastMessage("Số đặt cược phải ở trong khoảng 000 đến 999");
				return;
			}
		}
			
		string msg = "Đồng ý đặt cược sổ xố với số koins " + RallatorUtil.FormatCurrency (mKoinChoose) + "?";
		scene.ShowConfirmBox(1, new ConfirmBoxCallback(ConfirmBetLottery), msg, "Xác nhận");
	}

	public void ConfirmBetLottery(int boxId, bool yesClick){
		if (yesClick) {
			string number = this.mInputNumber.value.Trim();
			K2Socket1 ktSocket = BemContext.GetInstance().session;
			if (this.mType == TYPE_LO) {
				// TYPE_LO sends a one-element list through the same LotteryBetLo call that
				// LotteryLoXien uses for several numbers.
				ktSocket.LotteryBetLo(this.mKoinChoose, new List<string>() { number });
			} else if (this.mType == TYPE_DE) {
				ktSocket.LotteryBetDe(this.mKoinChoose, number);
			} else if(this.mType == TYPE_BACANG){
				ktSocket.LotteryBetBacang(this.mKoinChoose, number);
			}
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
