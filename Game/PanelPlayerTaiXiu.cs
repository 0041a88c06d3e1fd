/*
 * A slide-in panel that lists players in a scroll view built from pooled CellPlayerTaiXiu cells.
 * Start creates the pool for mScrollView and places the panel at mGoPointHide without animation.
 * ShowPanel tweens the panel to the origin and turns the touch blocker on. HidePanel turns the
 * blocker off and moves the panel back, with or without a tween.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelPlayerTaiXiu : MonoBehaviour {
    public UIScrollView mScrollView;
    private PlayerListPool mPool;
    
    public GameObject mGoPointHide;    
    public GameObject mGoTouchBlocker;

    void Awake() {
    }

	// Use this for initialization
	void Start () {
        mPool = new PlayerListPool();
        mPool.InitPool(mScrollView);
        HidePanel(false);
	}

    /// <summary>
    /// Supplies the layout constants the base pool uses: rows 50 units high, a first row at y 255,
    /// x 0, cells from the named prefab, each filled through CellPlayerTaiXiu.SetData.
    /// </summary>
    private class PlayerListPool : BaseScrollListPool<BasePlayer>
    {
        public override float GetItemHeight()
        {
            return 50;
        }
        public override string GetPrefabName()
        {
            return "PrefabsTaiXiu/CellPlayerTaiXiu";
        }

        public override float GetItemX()
        {
            return 0;
        }

        public override float GetFirstItemY()
        {
            return 255;
        }

        public override void SetItemData(GameObject go, BasePlayer mItem)
        {
            CellPlayerTaiXiu tmpCell = go.GetComponent<CellPlayerTaiXiu>();
            tmpCell.SetData(mItem);
        }

    }


    /// <summary>
    /// Relies on Start having already created mPool.
    /// </summary>
    public void ShowLog(List<BasePlayer> lstLog)
    {
        mPool.SetListData(lstLog);

    }

	// Update is called once per frame
	void Update () {
	}

    public void ShowPanel()
    {
        mGoTouchBlocker.SetActive(true);
        iTweenHelper.MoveGameObject(gameObject, Vector2.zero, 0.3f, iTween.EaseType.easeOutSine);
    }
    public void HidePanel(bool makeAni = true)
    {
        // The blocker is turned off as soon as the hide starts, even while the tween is still
        // running.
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

    public void ButtonCloseClick() 
    {
        Debug.Log("----btn close click");
        HidePanel();
    }
}
