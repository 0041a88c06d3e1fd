/*
 * Leaderboard dialog for the mini game: ShowTop passes a list of ranked players to a scroll-list
 * pool that spawns one cell per entry, and the close button destroys the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelTopTaiXiuMini : MonoBehaviour {
    public UIScrollView mScrollView;

    private TopTaiXiuListPool mPool;

    

	// Use this for initialization
	void Start () {
	
	}

    public void ShowTop(List<TopPlayerTaiXiu> lstTop) {
        // A new pool is built on every call and bound to the assigned scroll view.
        mPool = new TopTaiXiuListPool();
        mPool.InitPool(mScrollView);
        mPool.SetListData(lstTop);
    } 

	void Update () {
	
	}

    public void ButtonCloseClick() {
        Destroy(this.gameObject);   
    }

    public class TopPlayerTaiXiu {
        public int mIdx;
        public string mName;
        public long mKoin;

        public TopPlayerTaiXiu(int idx, string name, long koin) {
            mIdx = idx;
            mName = name;
            mKoin = koin;
        }
    }

    /// <summary>
    /// Gives the base pool its layout: rows 62 units tall with the first at y 143 and x 0, and each
    /// row's record passed straight to its cell.
    /// </summary>
    private class TopTaiXiuListPool : BaseScrollListPool<TopPlayerTaiXiu> {
        public override float GetItemHeight() { return 62; }
        public override string GetPrefabName() { return "CellTopTaiXiuMini"; }
        public override float GetItemX() { return 0; }
        public override float GetFirstItemY() { return 143; }
        public override void SetItemData(GameObject go, TopPlayerTaiXiu mItem) {
            CellTopTaiXiuMini cell = go.GetComponent<CellTopTaiXiuMini>();
            cell.SetData(mItem);
        }
    }
}
