/*
 * Shows a scrollable list of past lottery bets. ShowData hands the records to a nested
 * BaseScrollListPool subclass. The subclass supplies the row prefab and layout numbers and binds
 * each row to a CellHistoryLottery through SetData.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelHistoryLottery : MonoBehaviour
{
    /// <summary>
    /// Rows are 80 units tall, start at x 0 and y 137, and load the Lottery/CellHistoryLottery
    /// prefab.
    /// </summary>
    private class HistoryLotteryListPool : BaseScrollListPool<PanelHistoryLottery.HistoryLottery>
    {
        public override float GetItemHeight()
        {
            return 80;
        }

        public override string GetPrefabName()
        {
            return "Lottery/CellHistoryLottery";
        }

        public override float GetItemX()
        {
            return 0;
        }

        public override float GetFirstItemY()
        {
            return 137;
        }

        public override void SetItemData(GameObject go, PanelHistoryLottery.HistoryLottery mItem)
        {
            CellHistoryLottery cell = go.GetComponent<CellHistoryLottery>();
            cell.SetData(mItem);
        }
    }

    public UIScrollView mScrollView;
    private PanelHistoryLottery.HistoryLotteryListPool mPool;

    /// <summary>
    /// Plain record for one row. The cell reads mKoinWin by sign: negative means lost, zero means
    /// no result yet, and positive is the amount won.
    /// </summary>
    public class HistoryLottery
    {
        public string mTime;
        public string mContent;
        public long mKoinBet;
        public long mKoinWin;

        public HistoryLottery(string time, string content, long koinBet, long koinWin)
        {
            this.mTime = time;
            this.mContent = content;
            this.mKoinBet = koinBet;
            this.mKoinWin = koinWin;
        }
    }

    // Use this for initialization
    private void Start()
    {

    }

    public void ShowData(List<HistoryLottery> lstHistory)
    {
        // Each call builds and initialises a new pool on mScrollView before setting the list.
        this.mPool = new HistoryLotteryListPool();
        this.mPool.InitPool(this.mScrollView);
        this.mPool.SetListData(lstHistory);
    }

    public void ButtonCloseClick()
    {
        Destroy(gameObject);
    }
}
