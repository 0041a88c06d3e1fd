/*
 * Lists past Tài Xỉu records in a scroll view. ShowData creates a pool, binds it to mScrollView
 * and hands it the list; the pool's overrides supply the row layout and fill each row's
 * CellHistoryTaiXiu component with its record.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelHistoryTaiXiu : MonoBehaviour {

    /// <summary>
    /// One record: table, time, total bet and result as strings, with only the winnings held as a
    /// long.
    /// </summary>
    public class HistoryTaiXiu
    {
        public string mTable;
        public string mTime;
        public string mTotalBet;
        public string mResult;
        public long mKoinWin;

        public HistoryTaiXiu(string table, string time, string totalBet, string result, long koinWin)
        {
            mTable = table;
            mTime = time;
            mTotalBet = totalBet;
            mResult = result;
            mKoinWin = koinWin;
        }
    }
    
    /// <summary>
    /// Rows are 80 units tall at x 0, with the first row at y 137, the same layout as the game
    /// history list.
    /// </summary>
    private class HistoryTaiXiuListPool : BaseScrollListPool<HistoryTaiXiu>
    {

        public override float GetItemHeight()
        {
            return 80;
        }

        public override string GetPrefabName()
        {
            return "CellHistoryTaiXiu";
        }

        public override float GetItemX()
        {
            return 0;
        }

        public override float GetFirstItemY()
        {
            return 137;
        }

        public override void SetItemData(GameObject go, HistoryTaiXiu mItem)
        {
            CellHistoryTaiXiu cell = go.GetComponent<CellHistoryTaiXiu>();
            cell.SetData(mItem);
        }
    }
    public UIScrollView mScrollView;
    private HistoryTaiXiuListPool mPool;
	// Use this for initialization
	void Start () {
	}

    /// <summary>
    /// Each call creates a new pool for the same scroll view instead of reusing the previous one,
    /// so this method is meant to be called once per panel.
    /// </summary>
    public void ShowData(List<HistoryTaiXiu> lstHistory)
    {
        mPool = new HistoryTaiXiuListPool();
        mPool.InitPool(mScrollView);
        mPool.SetListData(lstHistory);
    }
	// Update is called once per frame
	void Update () {
	
	}

    public void ButtonCloseClick()
    {
        GameObject.Destroy(gameObject);
    }
}
