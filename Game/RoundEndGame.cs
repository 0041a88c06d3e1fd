/*
 * Counts down to the next round. SetTime starts the clock with the panel hidden, and ShowRunCircle
 * later reveals a draining ring and a seconds label. When the label reaches zero, the panel stops
 * and hides and the scene is told. mTotalTime keeps falling from SetTime onward, so the visible
 * count starts from the whole seconds left at ShowRunCircle. The ring turns orange after 40% and
 * red after 70% of the time passed to SetTime.
 */
using UnityEngine;

public class RoundEndGame : MonoBehaviour {

	[HideInInspector]
	public float mElapsedTime = 0;
	[HideInInspector]
	public float mTotalTime = 15;
	[HideInInspector]
	public float mTotalTimeInit = 15;
	private float mCountTime = 0;
	/// <summary>
	/// Fraction of the ring emptied per second; ShowRunCircle resets it to 1 / mRunTime.
	/// </summary>
	private float mFillSpeed = 1.0f/15f;
	private int mRunTime = 15;
	private int mDisplayTime = 15;

	public GameObject mGoGroupContent;

	public UILabel mLblTime;
	public UISprite mSpriteTime;

	public GameObject mGoBtnReady;

	[HideInInspector]
	public Gamb4Scene2 mSceneGame;

	private bool onRunTime = false;
	private bool mShowRunCircle = false;
	private bool mShowButtonReady = false;

	private string round_r = "round_time_r";
	private string round_o = "round_time_o";
	private string round_b = "round_time_b";


	// Use this for initialization
	void Start () {
		mSpriteTime.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ( ) {

		if(!onRunTime) return;

		float elapsed = Time.deltaTime;
		mTotalTime -= elapsed;
		mElapsedTime += elapsed;

		// Before ShowRunCircle only the totals advance; the ring and label stay unchanged.
		if(!mShowRunCircle) return;

		mSpriteTime.fillAmount -= mFillSpeed*elapsed;
		
		if(mElapsedTime > 0.7f*mTotalTimeInit){
			if(mSpriteTime.spriteName != round_r){
				mSpriteTime.spriteName = round_r;
			}
		}else if(mElapsedTime > 0.4f*mTotalTimeInit){
			if(mSpriteTime.spriteName != round_o){
				mSpriteTime.spriteName = round_o;
			}
		}

		// The label drops by one each time more than a second has gathered. Any time past 1 is
		// discarded on reset, so the shown count runs slightly slow.
		mCountTime += elapsed;
		if(mCountTime > 1){
			mCountTime = 0;
			mDisplayTime --;
			mLblTime.text = "" + mDisplayTime;
		}

		// Ends on the displayed count, not on mTotalTime; e.g. ShowRunCircle with 9.8 s left shows
		// 9 and fires after nine ticks.
		if(mDisplayTime == 0){
			StopTimeCircle();
			mElapsedTime = 0;
			//timer reach +zero
			if(mSceneGame != null){
				mSceneGame.TimerNextRoundReachZero();
			}

			HideContent();
			
		}
	}

	public void StopTimeCircle(){
		onRunTime = false;
		mSpriteTime.gameObject.SetActive(false);
	}

	// Start show
	public void SetTime(float time, bool showButtonReady = false){

		mTotalTime = time;
		mTotalTimeInit = mTotalTime;
		onRunTime = true;
		mShowRunCircle = false;
		mShowButtonReady = showButtonReady;
		mElapsedTime = 0;

		HideContent();
	}

	public bool IsButtonReadyVisible(){
		if(mGoGroupContent.activeSelf && mGoBtnReady.activeSelf){
			return true;
		}
		return false;
	}

	// start run circle
	public void ShowRunCircle(){

		mShowRunCircle = true;
		// Truncates; e.g. 9.8 s remaining gives a 9-second countdown and a fill speed of 1/9 per
		// second.
		mRunTime = (int)mTotalTime;
		mDisplayTime = mRunTime;
		mLblTime.text = "" + mDisplayTime;
		mFillSpeed = 1.0f/ (mRunTime) ;
		if(mSpriteTime != null){
			mSpriteTime.fillAmount = 1;
			mSpriteTime.spriteName = round_b;
		}

		mSpriteTime.gameObject.SetActive(true);
		mSpriteTime.fillAmount = 1;
		mSpriteTime.spriteName = round_b;

		ShowContent();

		// Whether Ready appears was decided by the flag passed to SetTime.
		mGoBtnReady.SetActive(mShowButtonReady);
	}

	public void HideContent(){
		mGoGroupContent.SetActive(false);
	}

	private void ShowContent(){
		mGoGroupContent.SetActive(true);
	}

	/// <summary>
	/// Hides the panel and asks the session to start the game.
	/// </summary>
	public void ButtonStartClick(){
		HideContent();
		BemContext.GetInstance().session.StartGame();
	}

}
