/*
 * Displays one side of a dice-betting panel: the player count, the player's own stake and the
 * side's total stake. Server updates arrive through SetData, which turns a rise in the player's
 * stake into a count-up that Update plays over frames. The total is set from the server only once,
 * then changed through AddTotalKoin and realigned with the last server total by
 * SetKoinServerBeforeShaking. BlinkGoldFrame starts a frame flash that Update runs.
 */
using UnityEngine;

public class TaiXiuInfo : MonoBehaviour {
	public const int TYPE_TAI = 1;
	public const int TYPE_XIU = 2;
	private const float TIME_RUN_KOIN = 0.5f;
	private const float BLINK_INTERVAL = 0.15f;
	public GameObject mGoSpriteTai;
	public GameObject mGoSpriteXiu;
	public UILabel mLblKoinPlayer;
	public UILabel mLblKoinTotal;
	public UILabel mLblNumPlayer;
	public GameObject mGoFrame;
	public PanelTaiXiuMini mPanelTx;
	public GameObject mGoBtnBet;

	private int mType = TYPE_TAI;
	private bool mFirstSetData = false;
	private long mKoinTotalServer = 0;
	private long mTotalKoin = 0L;
	private long mPrivateKoin = 0L;
	/// <summary>
	/// Target of the running count-up; Update moves mPrivateKoin toward it while mPrivateKoin is
	/// below it.
	/// </summary>
	private long mPrivateKoinRunTo = 0L;
	/// <summary>
	/// Per-second rate equal to the amount divided by 0.5, so any count-up lasts about half a
	/// second; adding 1000 gives a rate of 2000.
	/// </summary>
	private long mPrivateKoinStep = 0L;
	private bool mOnBlink = false;
	private float mCountTime = 0.0f;
	private int mCountBlink = 0;

	// Use this for initialization
	void Start () {
	
	}

	public void SetDataOld(int numPlayer, long koinPlayerBet, long koinTotal) {
		mKoinTotalServer = koinTotal;
		mLblNumPlayer.text = "(" + numPlayer + ")";
		// A higher stake from the server starts a count-up by the difference from the current target; a
		// lower or equal one only replaces the label when no count-up is running.
		if(koinPlayerBet > mPrivateKoinRunTo) {
			long tmp = koinPlayerBet - System.Math.Max(mPrivateKoin, mPrivateKoinRunTo);
			AddPrivateKoin(tmp);
		} else if(mPrivateKoin >= mPrivateKoinRunTo) {
			mPrivateKoin = koinPlayerBet;
			mPrivateKoinRunTo = koinPlayerBet;
			string str = RallatorUtil.FormatCurrency(koinPlayerBet);
			mLblKoinPlayer.text = str;
		}

		mTotalKoin = koinTotal;
		SetTotalKoinText(mTotalKoin);
	}

	public void SetData(int numPlayer, long koinPlayerBet, long koinTotal) {
		mKoinTotalServer = koinTotal;
		mLblNumPlayer.text = "(" + numPlayer + ")";
		if(koinPlayerBet > mPrivateKoinRunTo) {
			// Example: shown 300 while counting to 500, server sends 800, so tmp is 300;
			// AddPrivateKoin jumps to 500 and counts on to 800.
			long tmp = koinPlayerBet - System.Math.Max(mPrivateKoin, mPrivateKoinRunTo);
			AddPrivateKoin(tmp);
		} else if(mPrivateKoin >= mPrivateKoinRunTo) {
			mPrivateKoin = koinPlayerBet;
			mPrivateKoinRunTo = koinPlayerBet;
			string str = RallatorUtil.FormatCurrency(koinPlayerBet);
			mLblKoinPlayer.text = str;
		}
		// After the first call the total is left alone here and moves only through AddTotalKoin
		// until SetKoinServerBeforeShaking copies in mKoinTotalServer.
		if(!mFirstSetData) {
			mTotalKoin = koinTotal;
			SetTotalKoinText(mTotalKoin);
		}
		
		mFirstSetData = true;
	}

	public void AddTotalKoin(long koin) {
		mTotalKoin += koin;
		SetTotalKoinText(mTotalKoin);
	}
	
	public void SetTotalKoinText(long koin) {
		string str = string.Empty;
		// The label switches to the K format once mTotalKoin reaches 1,000,000.
		if(mTotalKoin < 1000000L) {
			str = RallatorUtil.FormatCurrency(koin);
		} else {
			str = RallatorUtil.FormatCurrencyToK(koin);
		}
		mLblKoinTotal.text = str;
	}

	public void AddPrivateKoin(long koin) {
		// Ends any running count-up at once, so the new amount is added on top of its target.
		if(mPrivateKoin < mPrivateKoinRunTo) {
			mPrivateKoin = mPrivateKoinRunTo;
		}
		
		// Amounts under 100 are shown immediately; larger ones are animated by Update.
		if(koin < 100L) {
			mPrivateKoin += koin;
			string str = RallatorUtil.FormatCurrency(mPrivateKoin);
			mLblKoinPlayer.text = str;
		} else {
			mPrivateKoinRunTo = mPrivateKoin + koin;
			mPrivateKoinStep = (long)((float)koin / TIME_RUN_KOIN);
		}
	}

	public void Reset() {
		mLblNumPlayer.text = "(0)";
		mLblKoinTotal.text = "0";
		mLblKoinPlayer.text = "0";
		// mFirstSetData stays true, so later SetData calls still do not set the total.
		mTotalKoin = 0;
		mPrivateKoin = 0;
		mPrivateKoinRunTo = 0;
		mOnBlink = false;
		mGoFrame.SetActive(false);
	}

	public void SetTai() {
		mType = TYPE_TAI;
		mGoSpriteTai.SetActive(true);
		mGoSpriteXiu.SetActive(false);
	}

	public void SetXiu() {
		mType = TYPE_XIU;
		mGoSpriteTai.SetActive(false);
		mGoSpriteXiu.SetActive(true);
	}

	public void BlinkGoldFrame() {
		mOnBlink = true;
		mCountTime = 0.0f;
		mCountBlink = 0;
	}

	public void ButtonBetClick() {
		if(mPanelTx!=null) {
			if(mType == TYPE_TAI) {
				mPanelTx.BetTaiClick();
			} else {
				mPanelTx.BetXiuClick();
			}
		}
	}

	public void HideButtonBet() {
		mGoBtnBet.SetActive(false);
	}

	public void SetKoinServerBeforeShaking() {
		if(mTotalKoin != mKoinTotalServer) {
			Debug.Log("------- Koin server != koin client:" + mKoinTotalServer + "/" + mTotalKoin);
			mTotalKoin = mKoinTotalServer;
			SetTotalKoinText(mTotalKoin);
		} else {
			Debug.Log("------- Koin server = koin client");
		}
	}

	public void ShowButtonBet() {
		mGoFrame.SetActive(false);
		mGoBtnBet.SetActive(true);
	}

	// Update is called once per frame
	void Update () {
		if(mPrivateKoin < mPrivateKoinRunTo) {
			// The per-frame gain is truncated, for example a rate of 2000 at a 0.016-second frame
			// adds 32; the clamp below stops overshoot.
			mPrivateKoin += (long)((mPrivateKoinStep) * Time.deltaTime);
			if(mPrivateKoin > mPrivateKoinRunTo) {
				mPrivateKoin = mPrivateKoinRunTo;
			}
			string str = RallatorUtil.FormatCurrency(mPrivateKoin);
			mLblKoinPlayer.text = str;
		}

		if(mOnBlink) {
			// Each toggle needs more than 0.15 seconds, so the 21 toggles take just over three
			// seconds, and the frame is then left visible.
			if(mCountBlink > 20) {
				mOnBlink = false;
				mGoFrame.SetActive(true);
			} else {
				mCountTime += Time.deltaTime;
				if(mCountTime > BLINK_INTERVAL) {
					if(mGoFrame.activeSelf) {
						mGoFrame.SetActive(false);
					} else {
						mGoFrame.SetActive(true);
					}
					mCountTime = 0.0f;
					mCountBlink ++;
				}
			}
		}
	}
}
