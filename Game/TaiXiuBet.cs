/*
 * Animates one bet chip in three stages chained by tween callbacks: fade in, fly to a target
 * point, then fade out. When the flight ends, it hands the coin's position, amount and side to
 * PanelTaiXiuMini.AddFlyKoin. When the second fade ends, it returns the object to the pool, or
 * destroys it if there is no pool. mState tells the shared alpha callback which fade just ended.
 */
using UnityEngine;

public class TaiXiuBet : MonoBehaviour
{
	public const int STATE_SHOW_UP = 1;
	public const int STATE_FLY = 2;
	public const int STATE_FADE_OUT = 3;

	public UILabel mLblName;
	public UILabel mLblKoin;
	public GameObject mGoKoin;

	private bool mIsTai = false;
	
	[HideInInspector]
	public GameObjectPool mPool;
	
	[HideInInspector]
	public PanelTaiXiuMini mPanelTxMini;

	private float mCountLive = 0;
	private long mKoinValue = 1000;
	/// <summary>
	/// Stage that the next AlphaFinished call acts on; set by DoAnimation and MoveFinished.
	/// </summary>
	private int mState = STATE_SHOW_UP;
	private Vector2 mPointFlyTo = Vector2.zero;
	
	void Start ()
	{
		TweenAlpha tweenAlpha = GetComponent<TweenAlpha> ();
		// Handlers are registered once in Start; each later DoAnimation depends on them to move
		// through the stages.
		tweenAlpha.onFinished.Add (new EventDelegate (AlphaFinished));
		
		TweenPosition tweenPos = GetComponent<TweenPosition> ();
		tweenPos.onFinished.Add (new EventDelegate (MoveFinished));

	}
	
	// init info of bet chip
	public void SetInfo (string name, long koin, bool isTai)
	{
		mLblName.text = name;
		string strKoin = "+" + RallatorUtil.FormatCurrency (koin);
		mLblKoin.text = strKoin;
		mKoinValue = koin;
		mIsTai = isTai;

		// The two sides get different amount label colours.
		if (isTai) {
			mLblKoin.color = new Color(235f/255f, 149/255f, 248/255f);
		} else {
			mLblKoin.color = new Color(175f/255f, 1f, 1f);
		}
	}

	// set init position
	public void SetPosition(Vector2 pos){
		mCountLive = 0;
		this.gameObject.transform.localPosition = pos;
	}

	// Animation run
	public void DoAnimation(Vector2 pointStart, Vector2 pointFlyTo){
		mState = STATE_SHOW_UP;
		mCountLive = 0;
		mPointFlyTo = pointFlyTo;
		
		this.gameObject.transform.localPosition = pointStart;
		// The coin child is shown for the whole flight and hidden again in MoveFinished.
		mGoKoin.SetActive(true);
		
		TweenAlpha tweenAlpha = GetComponent<TweenAlpha> ();
		tweenAlpha.ResetToBeginning ();
		tweenAlpha.from = 0;
		tweenAlpha.to = 1;
		tweenAlpha.duration = 1;
		
		tweenAlpha.PlayForward ();
	}
	
	// fly up in animation
	private void FlyUp () {
		
		TweenPosition tweenPos = GetComponent<TweenPosition> ();
		Vector2 p1 = this.gameObject.transform.localPosition;
		tweenPos.ResetToBeginning ();
		tweenPos.from = p1;
		tweenPos.to = mPointFlyTo;
		
		float dis = Vector2.Distance(p1, mPointFlyTo);
		float ms = 10;
		// Duration scales with distance, 10 s per 640 units; e.g. 320 units take 5 s.
		float t = dis/640*ms;
		tweenPos.duration =  t;
		
		tweenPos.PlayForward ();

	}

	private void FadeOut(){
		TweenAlpha tweenAlpha = GetComponent<TweenAlpha> ();
		
		tweenAlpha.ResetToBeginning ();
		
		tweenAlpha.from = 1;
		tweenAlpha.to = 0;
		tweenAlpha.duration = 1;
		
		tweenAlpha.PlayForward ();
		
	}

	
	// move finished
	public void MoveFinished() {
		
		mState = STATE_FADE_OUT;
		FadeOut ();

		mGoKoin.SetActive(false);

		// The chip's position plus the coin child's offset gives the coin's spot relative to the
		// chip's parent, when neither object is scaled or rotated.
		Vector2 posParent = this.gameObject.transform.localPosition + mGoKoin.transform.localPosition;
		mPanelTxMini.AddFlyKoin(posParent, mKoinValue, mIsTai);

	}
	
	// alpha finished
	public void AlphaFinished() {
		if (mState == STATE_SHOW_UP) {
			mState = STATE_FLY;
			FlyUp ();
		} else if (mState == STATE_FADE_OUT) {
			// With a pool the object is handed back for reuse; otherwise it is destroyed.
			if (mPool != null) {
				mPool.PoolGameObject (this.gameObject);
			} else {
				GameObject.Destroy (this.gameObject);
			}
		}
	}
	
	// set info bet chip
	public void SetInfo(string name, long koin){
		// Unlike the three-argument overload, this leaves mKoinValue and mIsTai unchanged and adds
		// "+" only for positive amounts.
		string strKoin = RallatorUtil.FormatCurrency(koin);
		if(koin > 0){
			strKoin = "+"+strKoin;
		}
		
		mLblKoin.text = strKoin;
		mLblName.text = name;

	}
	
	// Update is called once per frame
	void Update () {
		
		float elapsed = Time.deltaTime;
		mCountLive += elapsed;
		
		if(mCountLive>2)
		{
		}
	}


	
}
