/*
 * Shows a jackpot amount in mLblKoin, rolling it up over about a second when SetData raises it,
 * or, after SetDataClosing, a per-second countdown to opening in the same label.
 * mCountDownToOpening, set by SetDataClosing and cleared by SetData, picks Update's branch and
 * what a click does. A click outside countdown mode opens a PanelJackpot prefab under "UI Root"
 * with the data stored by the last SetData. Show drops the button in from above to its Start
 * position.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonJackpot : MonoBehaviour
{
	/// <summary>
	/// Serves both as the roll-up duration in seconds and as the countdown tick interval.
	/// </summary>
	private const float TIME_RUN_KOIN = 1f;

	private string mTitle;
	private string mDesc;
	private string mNote;
	private long mKoin;

	public UILabel mLblKoin;

	private long mKoinRunTo;
	private long mKoinStep;

	private List<PanelJackpot.JackpotPrize> mLstPrize = new List<PanelJackpot.JackpotPrize>();

	// Use this for initialization
	void Start ()
	{
		mPosShowUp = this.gameObject.transform.localPosition;
	}

	private Vector2 mPosShowUp = Vector2.zero;

	private bool mCountDownToOpening = false;
	private long mTimeToOpeningInSecond = -1;
	private float mCountTime = 0;

	private long DAY_IN_SECOND = 24*60*60;
	private long HOUR_IN_SECOND = 60*60;
	private long MIN_IN_SECOND = 60;

	// Update is called once per frame
	void Update ()
	{
		if(mCountDownToOpening && (mTimeToOpeningInSecond > 0))
		{
			mCountTime += Time.deltaTime;
			if(mCountTime >= TIME_RUN_KOIN)
			{
				// Reset to zero rather than reduced, so time past one second is dropped and each
				// tick lasts at least a second.
				mCountTime = 0;
				mTimeToOpeningInSecond -= 1;
				
				SetTimeSecondToDisplayFormat(mTimeToOpeningInSecond);
			}
		}else
		{
			if (mKoin < mKoinRunTo)
			{
				// Example: a rise of 5000 gives a step of 5000 per second; at 60 frames a second
				// about 83 is added per frame until the clamp below stops it at the target.
				mKoin += (long) (mKoinStep * Time.deltaTime);
				if (mKoin > mKoinRunTo)
				{
					mKoin = mKoinRunTo;
				}
				
				string koinFormated = RallatorUtil.FormatCurrency(mKoin);
				mLblKoin.text = koinFormated;
			}
		}
	}

	/// <summary>
	/// Example: 90061 seconds is 1 day, under the 2-day cutoff, so it shows "25:01:01"; hours are
	/// not wrapped at 24, and 172800 or more shows "2 days".
	/// </summary>
	public void SetTimeSecondToDisplayFormat(long timeSecond)
	{
		string timeDisplay = string.Empty;
		
		long ngay = timeSecond/DAY_IN_SECOND;
		if(ngay >= 2){
			timeDisplay = ngay + " days";
		}else
		{
			long gio = timeSecond/HOUR_IN_SECOND;
			long tempMin = timeSecond%HOUR_IN_SECOND;
			long phut = tempMin/MIN_IN_SECOND;
			long giay = tempMin%MIN_IN_SECOND;
			
			string txtGio = (gio < 10)?("0"+gio):(""+gio);
			string txtPhut = (phut < 10)?("0"+phut):(""+phut);
			string txtGiay = (giay < 10)?("0"+giay):(""+giay);
			
			
			timeDisplay =  txtGio + ":" + txtPhut + ":" + txtGiay;
		}

		mLblKoin.text = timeDisplay;
	}

	public void SetDataClosing(long timeToOpeningInSecond)
	{
		mTimeToOpeningInSecond = timeToOpeningInSecond;
		
		mCountDownToOpening = true;
		SetTimeSecondToDisplayFormat(mTimeToOpeningInSecond);
	}

	/// <summary>
	/// Starts a roll-up lasting about TIME_RUN_KOIN seconds. A rise of less than 1000 runs at the
	/// rate of a 9999 rise, so the label still animates.
	/// </summary>
	public void SetData(long koin,string title,string desc,string note, List<PanelJackpot.JackpotPrize> lstPrize)
	{
		mCountDownToOpening = false;
		mTitle = title;
		mDesc = desc;
		mNote = note;
		mLstPrize = lstPrize;

		mKoinRunTo = koin;

		long step = (koin-mKoin);
		if(step > 0 && step < 1000)
		{
			step = 9999;
		}

		// This branch runs when the amount did not rise, and shows it at once.
		if(step < 1000)
		{
			mKoin = mKoinRunTo;
			mLblKoin.text = RallatorUtil.FormatCurrency(koin);
		}else
		{
			mKoinStep = (long) (step / TIME_RUN_KOIN);
		}


	}

	public void ButtonClick()
	{
		if(mCountDownToOpening)
		{
			BemContext.GetInstance().mCurrentScence.ShowToastMessage("Jackpot đang tạm thời đóng!!!");
			return;
		}

		GameObject uiRoot = GameObject.Find("UI Root");
		if (uiRoot == null)
		{
			return;
		}
		
		var resourceLogin = Resources.Load("PanelJackpot", typeof(UnityEngine.Object));
		GameObject goLogin = NGUITools.AddChild(uiRoot, (GameObject)resourceLogin);
		PanelJackpot panelJackpot = goLogin.GetComponent<PanelJackpot>();
		panelJackpot.ShowData(mTitle,mDesc,mNote,mLstPrize);

	}

	public void Hide()
	{
		this.gameObject.SetActive(false);
	}

	public void Show()
	{
		this.gameObject.SetActive(true);

		// Starts 420 units up (half of 640 plus the 100 margin) at the resting x, then tweens
		// linearly to the resting position in 0.3 seconds.
		const float DT = 640F;
		float dMargin = 100;
		Vector2 start = new Vector2(mPosShowUp.x, DT/2 + dMargin);
		Vector2 to = mPosShowUp;
		
		this.gameObject.transform.localPosition = start;
		iTweenHelper.MoveGameObject(this.gameObject,to, 0.3f, iTween.EaseType.linear);
	}
}
