/*
 * Lists past game records in a scroll view. ShowData creates a pool, binds it to mScrollView and
 * gives it the list; the pool's overrides supply the row layout and fill each row's
 * CellHistoryGame component with its record.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelHistoryGame : MonoBehaviour {

    /// <summary>
    /// One record: table, time and note strings plus the coins won as a long.
    /// </summary>
    public class HistoryGame
    {
        public string mTable;
        public string mTime;
        public string mNote;
        public long mKoinWin;

        public HistoryGame(string table, string time, string note, long koinWin)
        {
            mTable = table;
            mTime = time;
            mNote = note;
            mKoinWin = koinWin;
        }
    }
    
    /// <summary>
    /// Rows are 80 units tall at x 0, with the first row at y 137.
    /// </summary>
    private class HistoryGameListPool : BaseScrollListPool<HistoryGame>
    {

        public override float GetItemHeight()
        {
            return 80;
        }

        public override string GetPrefabName()
        {
            return "CellHistoryGame";
        }

        public override float GetItemX()
        {
            return 0;
        }

        public override float GetFirstItemY()
        {
            return 137;
        }

        public override void SetItemData(GameObject go, HistoryGame mItem)
        {
            CellHistoryGame cell = go.GetComponent<CellHistoryGame>();
            cell.SetData(mItem);
        }
    }
    public UIScrollView mScrollView;
    private HistoryGameListPool mPool;
	// Use this for initialization
	void Start () {
	}

    /// <summary>
    /// Each call creates a new pool for the same scroll view instead of reusing the previous one.
    /// </summary>
    public void ShowData(List<HistoryGame> lstHistory)
    {
        mPool = new HistoryGameListPool();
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
