/*
 * Slide-in log panel. Start creates the single pool and snaps the panel to mGoPointHide without a
 * tween. After that, ShowLog refills the list, ShowPanel slides the panel to the origin, and
 * HidePanel slides it back. The touch blocker is active only while the panel is shown. ShowLog
 * depends on Start having run first, because the pool is created there.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelLogTaiXiu : MonoBehaviour {
    public UIScrollView mScrollView;
    private LogTaiXiuListPool mPool;

    public GameObject mGoPointHide;
    public GameObject mGoTouchBlocker;

    void Awake()
    {
    }

	// Use this for initialization
	void Start () {
        mPool = new LogTaiXiuListPool();
        mPool.InitPool(mScrollView);
        // Passing false places the panel at the hidden point immediately, so it does not start its
        // life mid-tween.
        HidePanel(false);
	}

    public void ShowLog(List<GameTaiXiu.TaiXiuLog> lstLog)
    {
        mPool.SetListData(lstLog);
    }

    public void ShowPanel()
    {
        // The blocker is turned on before the 0.3 s move starts, and HidePanel turns it off again.
        mGoTouchBlocker.SetActive(true);
        iTweenHelper.MoveGameObject(gameObject, Vector2.zero, 0.3f, iTween.EaseType.easeOutSine);
    }

    /// <summary>
    /// makeAni defaults to true for callers such as the close button. Only Start passes false.
    /// </summary>
    public void HidePanel(bool makeAni = true)
    {
        mGoTouchBlocker.SetActive(false);
        if (makeAni)
        {
            iTweenHelper.MoveGameObject(gameObject, mGoPointHide.transform.localPosition, 0.3f, iTween.EaseType.easeOutSine);
        }
        else
        {
            gameObject.transform.localPosition = mGoPointHide.transform.localPosition;
        }
    }
	// Update is called once per frame
	void Update () {
	
	}

    #region button
    public void ButtonCloseClick()
    {
        Debug.Log("----btn close click");
        HidePanel();
    }
    #endregion

    #region pool
    /// <summary>
    /// Rows are 50 units tall, starting at y 238. The prefab path includes the PrefabsTaiXiu
    /// folder, unlike the bare prefab names used by the other pools.
    /// </summary>
    private class LogTaiXiuListPool : BaseScrollListPool<GameTaiXiu.TaiXiuLog>
    {
        public override float GetItemHeight()
        {
            return 50f;
        }
        public override string GetPrefabName()
        {
            return "PrefabsTaiXiu/CellLogTaiXiu";
        }
        public override float GetItemX()
        {
            return 0f;
        }
        public override float GetFirstItemY()
        {
            return 238f;
        }
        public override void SetItemData(GameObject go, GameTaiXiu.TaiXiuLog mItem)
        {
            CellLogTaiXiu _c = go.GetComponent<CellLogTaiXiu>();
            _c.SetData(mItem);
        }
    }
    #endregion
}
