/*
 * A lottery leaderboard panel with a day tab and an all-time tab. Each tab asks the session for
 * its list only the first time it is shown. mTypeOfTopLoading records which tab asked, so
 * LoadListTop can build the matching scroll pool when the list arrives. Responses are routed by
 * the tab that last started a request. SetTopDate opens the day tab and must come first, because
 * that tab parses mStrDate.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

public class PanelTopLottery : MonoBehaviour {
	public class LogLottery {
		public string mIdx;
		public string mPlayer;
		public string mNote;
		public long mKoinWin;
		public LogLottery(string idx, string player, string note, long koinWin) {
			mIdx = idx;
			mPlayer = player;
			mNote = note;
			mKoinWin = koinWin;
		}
	}

	public UIScrollView mScrollViewTopDay;
	public UIScrollView mScrollViewTopAllTime;
	private LogLotteryByDayPool mPoolDay;
	private LogLotteryAllTimePool mPoolAllTime;

	public GameObject goLblTopDay1;
	public GameObject goLblTopDay2;
	public GameObject goLblTopAll;
	public GameObject groupTopDay;
	public GameObject groupTopAll;

	/// <summary>
	/// Colour for the labels of the inactive tab.
	/// </summary>
	private Color COLOR_GREY = new Color(0.592156862745098f, 0.592156862745098f,0.592156862745098f);
	private string mStrDate = string.Empty;
	/// <summary>
	/// Set just before each session request and read by LoadListTop to pick the list the response
	/// fills.
	/// </summary>
	private int mTypeOfTopLoading = TYPE_TOP_DAY;
	/// <summary>
	/// Set only by LoadListTop, so a tab whose response never arrives requests again on its next
	/// click.
	/// </summary>
	private bool mTopDayLoaded = false;
	private bool mTopAllLoaded = false;

	private const int TYPE_TOP_DAY = 1;
	private const int TYPE_TOP_ALL = 2;

	// Use this for initialization
	void Start () {
    
	}

	public void SetTopDate(string strDate) {
		mStrDate = strDate;
		TabTopDayClick ();
	}

	/// <summary>
	/// Each call builds a new pool on the chosen scroll view and replaces the earlier pool
	/// reference.
	/// </summary>
	public void LoadListTop(List<LogLottery> lstLog) {
		if (mTypeOfTopLoading == TYPE_TOP_DAY) {
			mPoolDay = new LogLotteryByDayPool ();
			mPoolDay.InitPool (mScrollViewTopDay);
			mPoolDay.SetListData (lstLog);
			mTopDayLoaded = true;
		} else {
			mPoolAllTime = new LogLotteryAllTimePool ();
			mPoolAllTime.InitPool (mScrollViewTopAllTime);
			mPoolAllTime.SetListData (lstLog);
			mTopAllLoaded = true;
		}
	}

	public void TabTopDayClick() {
		goLblTopDay2.GetComponent<UILabel> ().text = mStrDate;

		goLblTopAll.GetComponent<UILabel> ().color = COLOR_GREY;
		goLblTopDay1.GetComponent<UILabel> ().color = Color.white;
		goLblTopDay2.GetComponent<UILabel> ().color = Color.white;
		groupTopDay.SetActive (true);
		groupTopAll.SetActive (false);

		if (!mTopDayLoaded) {
			mTypeOfTopLoading = TYPE_TOP_DAY;
			// ParseExact accepts only the day/month/year form and throws FormatException
			// otherwise, including on the initial empty string. The session receives the same date
			// as year/month/day.
			DateTime day = DateTime.ParseExact(mStrDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
			string date = day.ToString("yyyy/MM/dd");
			BemContext.GetInstance().session.LotteryGetTopDay(date);
		}
	}

	public void TabTopAllClick() {
		goLblTopAll.GetComponent<UILabel> ().color = Color.white;
		goLblTopDay1.GetComponent<UILabel> ().color = COLOR_GREY;
		goLblTopDay2.GetComponent<UILabel> ().color = COLOR_GREY;

		groupTopDay.SetActive (false);
		groupTopAll.SetActive (true);

		if (!mTopAllLoaded) {
			mTypeOfTopLoading = TYPE_TOP_ALL;
			BemContext.GetInstance().session.LotteryGetTopAlltime();
		}
	}

	// Update is called once per frame
	void Update () {

	}

	public void ButtonCloseClick() {
		GameObject.Destroy (this.gameObject);
	}


	/// <summary>
	/// Both pools use fixed 80-unit rows starting at x 0, y 137, and fill each cell through
	/// CellLogLottery. They differ only in the prefab they load.
	/// </summary>
	private class LogLotteryByDayPool : BaseScrollListPool<LogLottery> {
		public override float GetItemHeight() {
			return 80f;
		}

		public override string GetPrefabName() {
			return "Lottery/CellLogLottery1";
		}

		public override float GetItemX() {
			return 0f;
		}

		public override float GetFirstItemY () {
			return 137f;
		}

		public override void SetItemData(GameObject go, LogLottery mItem) {
			CellLogLottery _cell = go.GetComponent<CellLogLottery>();
			_cell.SetData(mItem);
		}
	}



	private class LogLotteryAllTimePool : BaseScrollListPool<LogLottery> {
		public override float GetItemHeight() {
			return 80f;
		}

		public override string GetPrefabName() {
			return "Lottery/CellLogLottery2";
		}

		public override float GetItemX() {
			return 0f;
		}

		public override float GetFirstItemY () {
			return 137f;
		}

		public override void SetItemData(GameObject go, LogLottery mItem) {
			CellLogLottery _cell = go.GetComponent<CellLogLottery>();
			_cell.SetData(mItem);
		}
	}
}
