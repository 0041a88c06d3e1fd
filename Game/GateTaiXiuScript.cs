/*
 * A betting gate on a board: it shows its running coin total in thousands, sends a bet when
 * clicked while betting is allowed, and can blink its frame. Blink starts a sequence that Update
 * drives frame by frame: the frame toggles every 0.2 s, then stays lit for a given time, then
 * hides.
 */
using UnityEngine;

public class GateTaiXiuScript : MonoBehaviour {

	const int NUM_BLINK = 10;
	float TIME_INTERVAL_BLINK = 0.2f;
	float TIME_STAY_STILL = 1f;

	/// <summary>
	/// Sent with bet requests, so it must be set to the gate's real id. A value of -1 means
	/// unassigned.
	/// </summary>
	public int mGateId = -1;

	public UILabel mLblKoin;
	[HideInInspector]
	public long mKoin;

	public GameObject mGoFrame;

	int mCountBlink;
	float mCountTime;
	bool mMakeBlink;
	bool mStillFrame;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Visibility flips once per 0.2 s interval. Blinking ends after the eleventh toggle, since
		// the count must exceed 10.
		if (mMakeBlink) {
			mCountTime +=  Time.deltaTime;
			if (mCountTime > TIME_INTERVAL_BLINK) {
				mCountTime = 0;
				mGoFrame.SetActive(!mGoFrame.activeSelf);
				mCountBlink ++;
			}
			
			if (mCountBlink > NUM_BLINK) {
				mMakeBlink = false;
				mCountTime = 0;
				mStillFrame = true;
				mGoFrame.SetActive(true);
			}
		}

		// The still phase starts from a zeroed timer and hides the frame once it passes
		// TIME_STAY_STILL.
		if (mStillFrame) {
			mCountTime +=  Time.deltaTime;
			if (mCountTime > TIME_STAY_STILL) {
				mStillFrame = false;
				mGoFrame.SetActive(false);
			}
		}

	}

	/// <summary>
	/// Does nothing when no frame is wired. Otherwise it restarts the blink and sets how long the
	/// frame stays lit afterward.
	/// </summary>
	public void Blink (float timeStill)
	{
		if (mGoFrame == null) {
			return;
		}

		mMakeBlink = true;
		mCountTime = 0;
		mCountBlink = 0;
		TIME_STAY_STILL = timeStill;
	}

	void SetKoin (long koin)
	{
		// Zero or negative shows nothing. Otherwise integer division truncates, so 1500 shows "1K"
		// and 999 shows "0K".
		if (koin <= 0) {
			mLblKoin.text = string.Empty;
		} else {
			long value = (long)(koin / 1000);
			mLblKoin.text = value + "K";
		}
	}

	public void ResetKoin ()
	{
		mKoin = 0;
		SetKoin (0);
	}

	public void AddKoin (long koin)
	{
		mKoin += koin;
		SetKoin (mKoin);
	}

	public Vector2 GetRandomPointInGate()
	{
		// The world position is divided by the UI Root scale to bring it back to the UI's unscaled
		// units, like the sprite size.
		float z = GameObject.Find("UI Root").transform.localScale.x;
		Vector2 center = (Vector2)transform.position / z;
		Vector2 size = new Vector2 (GetComponent<UISprite> ().width, GetComponent<UISprite> ().height);
		// The random offset stays within a third of the gate's width and height around its centre.
		int w = (int)size.x / 3;
		int h = (int)size.y / 3;
		Vector2 offset = new Vector2 (
			(int) RallatorUtil.GetRandomInt (-w, w),
			(int) RallatorUtil.GetRandomInt (-h, h));
		return center + offset;
	}

	public void OnClickGate ()
	{
		if (GameTaiXiu.mInstance.mAllowBetKoin) {
			TaiXiuDeck.mInstance.SendBetRequest (mGateId);
			SoundMng.GetInstance ().PlaySoundChipStack();
		}
	}

	public Vector2 GetSize ()
	{
		UISprite sp = GetComponent<UISprite> ();
		if (sp != null) {
			return new Vector2 (sp.width, sp.height);
		}
		// Falls back to 10×10 when there is no UISprite.
		return new Vector2 (10, 10);
	}
}
