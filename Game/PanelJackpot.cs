/*
 * Shows a jackpot's title, description, note and a scrolling list of prize rows. ShowData creates
 * a new pool over the scroll view and hands it the list, and the nested pool supplies the row
 * prefab, spacing and per-row binding. The log button requests the winner log for the game code
 * currently held in BemContext.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelJackpot : MonoBehaviour {
    /// <summary>
    /// One prize row. Both fields are display strings that are passed to CellJackpot exactly as
    /// received.
    /// </summary>
    public class JackpotPrize {
        public string mCondition;
        public string mKoinPrize;

        public JackpotPrize(string condition, string koinPrize) {
            mCondition = condition;
            mKoinPrize = koinPrize;
        }
    }

    public UIScrollView mScrollView;
    private JackpotPrizeListPool mPool;

    public UILabel mLblTitle;
    public UILabel mLblDesc;
    public UILabel mLblNote;

	// Use this for initialization
	void Start () {
	
	}


    /// <summary>
    /// mScrollView must be assigned before this is called. Each call builds a new pool over the
    /// same scroll view instead of reusing mPool.
    /// </summary>
    public void ShowData(string strTitle, string strDesc, string strNote, List<JackpotPrize> lstPrize) {
        mPool = new JackpotPrizeListPool();
        mPool.InitPool(mScrollView);

        mPool.SetListData(lstPrize);
        mLblTitle.text = strTitle;
        mLblDesc.text = strDesc;
        mLblNote.text = strNote;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ButtonCloseClick() {
        GameObject.Destroy(gameObject);
    }

    /// <summary>
    /// This only sends the request. Nothing in this class opens a log panel or waits for the reply.
    /// </summary>
    public void ButtonLogClick() {
        string gameCode = BemContext.GetInstance().currentGameCode;
        BemContext.GetInstance().session.JackpotGetLogWinner(gameCode);
    }
    #region pool
    /// <summary>
    /// Rows are 42 units tall, with the first at y 87 and x 0. Each row comes from the
    /// "CellJackpot" prefab and is filled through CellJackpot.SetData.
    /// </summary>
    private class JackpotPrizeListPool : BaseScrollListPool<JackpotPrize>
    {
        public override float GetItemHeight()
        {
            return 42f;
        }
        public override string GetPrefabName()
        {
            return "CellJackpot";
        }    
        public override float GetItemX()
        {
            return 0;
        }
        public override float GetFirstItemY()
        {
            return 87;
        }
        public override void SetItemData(GameObject go, JackpotPrize mItem)
        {
            CellJackpot _c = go.GetComponent<CellJackpot>();
            _c.SetData(mItem);
        }
    }
    #endregion
}
