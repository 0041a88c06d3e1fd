/*
 * Bet entry box for one side. The amount is held in mKoinBet, capped at mKoinMax and mirrored into
 * the text input and the slider. The preset, plus and minus buttons and the slider all route
 * through SetKoinToTextField. ButtonBetClick reads the text back, strips dots, sends the bet for
 * the chosen side through the session, and then hides the box.
 */
using UnityEngine;
using System;

public class TaiXiuBoxBet : MonoBehaviour
{
	public UIInput mTextInputKoin;
	public UISlider mSlider;

	[HideInInspector]
	public long mKoinBet = 0;
	
	[HideInInspector]
	public PanelTaiXiuMini mPanelTxMini;
	public GameObject mGoGroupButton;
	public GameObject mGoSlider;


	private long mKoinMax = 10000;
	private long mKoinStep = 1000;
	private bool mIsTai = true;

	void Start () {
		
	}

	/// <summary>
	/// Mirrors the slider and the button group across the box's vertical centre line; each call
	/// flips them again.
	/// </summary>
	public void FlipHorizontal(){
		Vector2 localSlider = this.mGoSlider.transform.localPosition;
		localSlider.x = -localSlider.x;
		this.mGoSlider.transform.localPosition = localSlider;
		
		Vector2 locBtn = mGoGroupButton.transform.localPosition;
		locBtn.x = -locBtn.x;
		mGoGroupButton.transform.localPosition = locBtn;
	}

	public void SetTai(bool isTai){
		mIsTai = isTai;
		
		if(!isTai){
			FlipHorizontal();
		}
		
		SetKoinToTextField(0, true);
	}
	
	// max of koin to bet
	public void SetInfo (long koinMax)
	{
		mKoinMax = koinMax;

		// Step is a twentieth of the max, held within 1,000–10,000 and rounded down to a whole
		// thousand; e.g. max 150,000 gives 7,500, then 7,000, while max 10,000 gives 500, raised
		// to 1,000.
		long stepKoin = (long)koinMax/20;
		if(stepKoin < 1000){
			stepKoin = 1000;
		}

		if(stepKoin > 10000){
			stepKoin = 10000;
		}

		stepKoin = (long) stepKoin / 1000 * 1000;
		mKoinStep = stepKoin;
		SetKoinToTextField(0, true);
	}
	
	// click button 1/2
	public void Button12Click ()
	{
		long koin = mKoinMax / 2;
		SetKoinToTextField (koin);
		
	}
	
	// click button 1/4
	public void Button14Click ()
	{
		long koin = (long) mKoinMax / 4;
		SetKoinToTextField (koin);
	}
	
	public void Button34Click ()
	{
		// Goes through float, so very large maxima can lose their lowest digits.
		long koin = (long) ( mKoinMax * 0.75f) ;
		SetKoinToTextField (koin);

	}
	
	// click button all in
	public void ButtonAllInClick ()
	{
		SetKoinToTextField (mKoinMax);
	}
	
	// click button plus
	public void ButtonPlusClick ()
	{
		// Plus can overshoot the max here; SetKoinToTextField caps it.
		mKoinBet += mKoinStep;
		SetKoinToTextField (mKoinBet);
	}
	
	// click uip button minus
	public void ButtonMinusClick ()
	{
		mKoinBet -= mKoinStep;
		if (mKoinBet < 0) {
			mKoinBet = 0;
		}
		SetKoinToTextField (mKoinBet);
	}
	
	/// <summary>
	/// Set when code moves the slider, so the next SliderValueChange call is ignored once instead
	/// of rewriting the amount from the slider's fraction.
	/// </summary>
	private bool delayOneTurnApplySlider = false;
	// set koin to label input text
	public void SetKoinToTextField (long koin, bool applyToSlider = true)
	{
		mKoinBet = koin;
	
		if (mKoinBet > mKoinMax) {
			mKoinBet = mKoinMax;
		}
		
		string strKoin = string.Empty;
		strKoin = RallatorUtil.FormatCurrency (mKoinBet);
		

		
		mTextInputKoin.value = strKoin;
		if (applyToSlider) {
			delayOneTurnApplySlider = true;
			// Slider position is the share of the max; e.g. 2,500 of 10,000 gives 0.25.
			mSlider.value = mKoinBet * 1.0f / mKoinMax;
		}
	}
	
	public void SliderValueChange ()
	{
		if (delayOneTurnApplySlider) {
			delayOneTurnApplySlider = false;
			return;
		}
		float value = mSlider.value;
		// Fraction back to coins, truncated; e.g. 0.33 of 10,000 gives 3,300.
		long koin = (long) (mKoinMax * value);
		SetKoinToTextField (koin, false);
	}
	
	public void KoinInPutSubmit ()
	{
		Debug.Log ("--------- Koin submit:" + mTextInputKoin.value);
	}
	
	// click button bet
	public void ButtonBetClick(){
		string strKoinBet = mTextInputKoin.value;
		// Dots are stripped before parsing. Text that still fails to parse, or a non-positive
		// amount, returns early, so no bet is sent and the box stays open.
		strKoinBet = strKoinBet.Replace(".", string.Empty);
		try {
			long koinBet = long.Parse(strKoinBet);
			if(koinBet <= 0){
				return;
			}
			
			// Re-capped here because the text may have been edited by hand past the max.
			if(koinBet > mKoinMax){
				koinBet = mKoinMax;
			}
			
			if(mIsTai){
				BemContext.GetInstance().session.TaiXiuMiniBetTai(koinBet);
			}else{
				BemContext.GetInstance().session.TaiXiuMiniBetXiu(koinBet);
			}
			
			
			
		} catch (Exception) {
			return;
		}
		
		gameObject.SetActive (false);
	}
	
	
	// Update is called once per frame
	void Update ()
	{
	}
}
