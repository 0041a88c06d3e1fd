/*
 * Lists past jackpot winners in a scroll view. ShowData builds a new pool bound to mScrollView and
 * gives it the list. The nested pool sets row height, start position and prefab, and passes each
 * JackpotWinner to CellJackpotWinner. The close button destroys the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelJackpotLog : MonoBehaviour {
    /// <summary>
    /// One winner row. mTime is kept as a string, and mKoin is a long so that large amounts fit.
    /// </summary>
    public class JackpotWinner {
        public string mPlayerName;
        public string mTime;
        public long mKoin;

        public JackpotWinner(string playername, string time, long koin) {
            mPlayerName = playername;
            mTime = time;
            mKoin = koin;
        }
    }
    public UIScrollView mScrollView;
    private JackpotWinnerListPool mPool;

	// Use this for initialization
	void Start () {
	
	}


    /// <summary>
    /// mScrollView must be assigned before this is called. Each call creates another pool instead
    /// of reusing mPool.
    /// </summary>
    public void ShowData(List<JackpotWinner> lstWinner) {
        mPool = new JackpotWinnerListPool();
        mPool.InitPool(mScrollView);
        mPool.SetListData(lstWinner);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ButtonCloseClick() {
        GameObject.Destroy(gameObject);
    }

    #region pool
    /// <summary>
    /// Rows are 40 units tall, starting at y 83 and x 0. The "CellJackpotWinner" prefab must carry
    /// a CellJackpotWinner component, because SetItemData reads it.
    /// </summary>
    private class JackpotWinnerListPool : BaseScrollListPool<JackpotWinner>
    {
        public override float GetItemHeight()
        {
            return 40f;
        }
        public override string GetPrefabName()
        {
            return "CellJackpotWinner";
        }    
        public override float GetItemX()
        {
            return 0;
        }
        public override float GetFirstItemY()
        {
            return 83;
        }
        public override void SetItemData(GameObject go, JackpotWinner mItem)
        {
            CellJackpotWinner _c = go.GetComponent<CellJackpotWinner>();
            _c.SetData(mItem);
        }
    }
    #endregion
}
