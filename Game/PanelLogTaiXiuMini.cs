/*
 * Shows a scrolling history of tai xiu bets. ShowLog builds a new pool over mScrollView on every
 * call and hands it the list. The nested pool gives each row the "CellLogTaiXiuMini" prefab and
 * passes each LogTaiXiu to CellLogTaiXiuMini. The close button destroys the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelLogTaiXiuMini : MonoBehaviour {
    /// <summary>
    /// One history row. The text fields are kept as strings for display, while the three koin
    /// amounts are longs passed through unchanged.
    /// </summary>
    public class LogTaiXiu {
        public string mIdx;
        public string mTime;
        public string mCuaDat;
        public string mResult;
        public long mKoinBet;
        public long mKoinReturn;
        public long mKoinWin;

        public LogTaiXiu(string idx, string time, string cuaDat, string result, long koinBet, long koinReturn, long koinWin) {
            mIdx = idx;
            mTime = time;
            mCuaDat = cuaDat;
            mResult = result;
            mKoinBet = koinBet;
            mKoinReturn = koinReturn;
            mKoinWin = koinWin;
        }
    }
    public UIScrollView mScrollView;
    private LogTaiXiuListPool mPool;

    // Use this for initialization
    void Start () {
	
	}
	
    /// <summary>
    /// mScrollView must be assigned before this is called. Calling it again creates another pool
    /// over the same scroll view instead of reusing mPool.
    /// </summary>
    public void ShowLog(List<LogTaiXiu> lstLog)
    {
        mPool = new LogTaiXiuListPool();
        mPool.InitPool(mScrollView);
        mPool.SetListData(lstLog);
    }

	// Update is called once per frame
	void Update () {
	
	}

    #region button
    public void ButtonCloseClick()
    {
        GameObject.Destroy(gameObject);
    }
    #endregion

    #region pool
    /// <summary>
    /// Rows are 80 units tall, taller than the 40 to 50 used by the other pools shown here, and the
    /// first row sits at y 137 and x 0.
    /// </summary>
    private class LogTaiXiuListPool : BaseScrollListPool<LogTaiXiu>
    {
        public override float GetItemHeight()
        {
            return 80f;
        }
        public override string GetPrefabName()
        {
            return "CellLogTaiXiuMini";
        }
        public override float GetItemX()
        {
            return 0f;
        }
        public override float GetFirstItemY()
        {
            return 137f;
        }
        public override void SetItemData(GameObject go, LogTaiXiu mItem)
        {
            CellLogTaiXiuMini _c = go.GetComponent<CellLogTaiXiuMini>();
            _c.SetData(mItem);
        }
    }
    #endregion
}
