/*
 * Shows the detail of one finished round: two scrolling lists of rows, one per side, three dice
 * decoded from a packed result, the point total with its side label, and the summed bet and return
 * amounts for each side. ShowPhienDetail does all of this in one call. Each call builds new list
 * pools, binds them to the scroll views that are assigned, and fills them before the dice are
 * decoded. Both pools use the same cell prefab and differ only in the x column their rows are
 * placed at.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelDetailPhienTaiXiuMini : MonoBehaviour {
	
    /// <summary>
    /// One row of round detail: a time and a name string plus the return and bet amounts, which are
    /// summed per side in ShowPhienDetail.
    /// </summary>
    public class DetailTaiXiu
    {
        public string mTime;
        public string mName;
        public long mKoinReturn;
        public long mKoinBet;

        public DetailTaiXiu(string time,string name,long koinReturn,long koinBet)
        {
            mTime = time;
            mName = name;
            mKoinReturn = koinReturn;
            mKoinBet = koinBet;
        }
    }

    /// <summary>
    /// Pool for the left column: rows 50 units tall, first row at y 76 and every row at x -210,
    /// each cell receiving its DetailTaiXiu through SetData.
    /// </summary>
    private class TaiListPool : BaseScrollListPool<DetailTaiXiu>
    {

        public override float GetItemHeight()
        {
            return 50;
        }
        
        public override string GetPrefabName()
        {
            return "CellDetailPhienTaiXiuMini";
        }

        public override float GetItemX()
        {
            return -210f;
        }

        public override float GetFirstItemY()
        {
            return 76f;
        }

        public override void SetItemData(GameObject go, DetailTaiXiu mItem)
        {
            CellDetailPhienTaiXiuMini cell = go.GetComponent<CellDetailPhienTaiXiuMini>();
            cell.SetData(mItem);
        }
    }

    /// <summary>
    /// Same layout as the left pool except that rows sit at x 240, so the two lists appear side by
    /// side.
    /// </summary>
    private class XiuListPool : BaseScrollListPool<DetailTaiXiu>
    {

        public override float GetItemHeight()
        {
            return 50;
        }
        
        public override string GetPrefabName()
        {
            return "CellDetailPhienTaiXiuMini";
        }

        public override float GetItemX()
        {
            return 240f;
        }

        public override float GetFirstItemY()
        {
            return 76f;
        }

        public override void SetItemData(GameObject go, DetailTaiXiu mItem)
        {
            CellDetailPhienTaiXiuMini cell = go.GetComponent<CellDetailPhienTaiXiuMini>();
            cell.SetData(mItem);
        }
    }
    
    public UIScrollView mScrollViewTai;
    public UIScrollView mScrollViewXiu;
    private TaiListPool mPoolTai;
    private XiuListPool mPoolXiu;
    public GameObject mGoDice1;
    public GameObject mGoDice2;
    public GameObject mGoDice3;
    public UILabel mLblPoint;
    public UILabel mLblTaiXiu;
    public UILabel mLblTaiReturn;
    public UILabel mLblTaiBet;
    public UILabel mLblXiuReturn;
    public UILabel mLblXiuBet;
	// Use this for initialization
	void Start () {
	
	}
	
    public void ShowPhienDetail(int result, List<DetailTaiXiu> lstTai, List<DetailTaiXiu> lstXiu)
    {
        mPoolTai = new TaiListPool();
        if (mScrollViewTai != null)
        {
            mPoolTai.InitPool(mScrollViewTai);
        }
        mPoolXiu = new XiuListPool();
        if (mScrollViewXiu != null)
        {
            mPoolXiu.InitPool(mScrollViewXiu);
        }
        mPoolTai.SetListData(lstTai);
        mPoolXiu.SetListData(lstXiu);

        // result packs three decimal digits, hundreds first; for example 356 gives d1 = 3, d2 = 5
        // and d3 = 6.
        int d1 = result / 100;
        int d2 = (result % 100) / 10;
        int d3 = (result % 100) % 10;
        mGoDice1.GetComponent<DiceMini>().SetDiceValue(d1);
        mGoDice2.GetComponent<DiceMini>().SetDiceValue(d2);
        mGoDice3.GetComponent<DiceMini>().SetDiceValue(d3);

        int sum = d1 + d2 + d3;
        // A total of 11 or more is labelled Tài and anything lower Xỉu; dice 3, 5 and 6 sum to 14,
        // which shows Tài.
        if (sum >= 11)
        {
            mLblTaiXiu.text = "Tài";
        }
        else
        {
            mLblTaiXiu.text = "Xỉu";
        }
        mLblPoint.text = sum + "";

        // Totals are accumulated as longs over every row of each list, so an empty list leaves
        // that side at 0. Both lists must be non-null, because foreach over null throws.
        long taiReturn = 0;
        long taiBet = 0;
        long xiuReturn = 0;
        long xiuBet = 0;
        foreach (DetailTaiXiu tai in lstTai)
        {
            taiReturn += tai.mKoinReturn;
            taiBet += tai.mKoinBet;
        }
        foreach (DetailTaiXiu xiu in lstXiu)
        {
            xiuReturn += xiu.mKoinReturn;
            xiuBet += xiu.mKoinBet;
        }
        mLblTaiReturn.text = RallatorUtil.FormatCurrency(taiReturn);
        mLblTaiBet.text = RallatorUtil.FormatCurrency(taiBet);
        mLblXiuReturn.text = RallatorUtil.FormatCurrency(xiuReturn);
        mLblXiuBet.text = RallatorUtil.FormatCurrency(xiuBet);
    }

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Closing only destroys this panel object and reports nothing.
    /// </summary>
    public void ButtonCloseClick()
    {
        GameObject.Destroy(gameObject);
    }
}
