/*
 * Shows a long data list in an NGUI scroll view while keeping only as many row GameObjects as are
 * needed. Subclasses supply the row layout, the prefab name and how one data item is written into
 * a row. InitPool must be called first. After that, SetListData and AddListData run UpdateScroll,
 * which InitPool also installs as the scroll view's update callback. UpdateScroll frees rows
 * outside the panel and binds visible rows to pooled or newly created objects, and each PoolItem
 * is either free or tied to one data index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class BaseScrollListPool<T>
{
    public UIScrollView mScrollView;
    public abstract float GetItemX();
    public abstract float GetFirstItemY();
    public abstract float GetItemHeight();
    public abstract string GetPrefabName();
    public abstract void SetItemData(GameObject go,T data);

    private List<PoolItem> mLstGoPool = new List<PoolItem>();
    private List<T> mLstData = new List<T>();

    private float yScrollInit = -1;
    private float heightScroll = -1;
    
    /// <summary>
    /// Must run before any data call. It records the view's starting local y and the panel height,
    /// which stay -1 until then and are the baseline for every visibility test.
    /// </summary>
    public void InitPool(UIScrollView scrollView)
    {
        mScrollView = scrollView;
        mScrollView.mUpdateScrollCallback = this.UpdateScroll;
        this.yScrollInit = mScrollView.gameObject.transform.localPosition.y;
        this.heightScroll = mScrollView.panel.height;
    }

    /// <summary>
    /// Rows stack downward from the first row; e.g. a first Y of -40 and a height of 80 put row 3
    /// at -280.
    /// </summary>
    private float GetItemYPosition(int itemIdx)
    {
        float firstItemHeight = this.GetFirstItemY();
    	return firstItemHeight - itemIdx*this.GetItemHeight();
    }
    
    private void ScrollToFirst()
    {
    	if(mScrollView == null){
    		return;
    	}
        mScrollView.ResetPosition();
    }
    
    public void ScrollToLast()
    {
    	if(mScrollView == null){
    		return;
    	}
    	mScrollView.SetDragAmount(0,1,false);
        mScrollView.SetDragAmount(0,1,true);
    }
    
    public void UpdateScroll(float xScroll=0,float yScroll=0)
    {
    	if(mScrollView == null){
    		return;
    	}
    	// ydiff is how far the content has moved up since InitPool. Row k spans k*itemHeight -
    	// ydiff to that value plus itemHeight, and it counts as visible when that span overlaps 0
    	// to heightScroll. E.g. with height 100, panel 400 and ydiff 250, row 1 spans -150 to -50
    	// and is recycled, while row 2 spans -50 to 50 and is shown.
    	float ytop = mScrollView.gameObject.transform.localPosition.y;
    	float ydiff = ytop - this.yScrollInit;
    	float itemHeight = GetItemHeight();
    	foreach (PoolItem poolItem in mLstGoPool)
    	{
            if (!poolItem.isAvail)
            {
                //check xem no co nam ngoai vung scrollview khong, thi thu hoi lai
                if (poolItem.index != 0 && poolItem.index != mLstData.Count - 1)
                {
                	// Rows 0 and Count - 1 are excluded above, so their objects are never recycled
                	// here and stay at both ends of the list.
                	float couldYBottom = poolItem.index*itemHeight - ydiff;
                	float couldYTop = couldYBottom + itemHeight;
                	
                	if(couldYBottom > heightScroll ||
                		couldYTop < 0){
                		poolItem.RecycleItem();
                	}
                }
            }
            
        }

        //Show lai cac item tren man hinh
        int i = 0;
        foreach(T obj in mLstData){
            float couldYBottom = i*itemHeight - ydiff;
            float couldYTop = couldYBottom + itemHeight;
            
            if(couldYBottom > heightScroll ||
        		couldYTop < 0){
                i++;
        		continue;
        	}
        	
        	if(this.IsItemShow(i)){
        	    i++;
        	    continue;
        	}
        	
        	GameObject go = this.GetGo(i);
            go.SetActive(true);
            go.transform.localPosition = new Vector2(this.GetItemX(),this.GetItemYPosition(i));
            
            this.SetItemData(go,obj);
            i++;
        }
    }

    public List<T> getListData()
    {
        return mLstData;
    }

    /// <summary>
    /// Ensures the last row has an object even when it is off screen, matching the recycling rule
    /// that spares it; an empty list does nothing.
    /// </summary>
    private void CheckToAddLastItem()
    {
        if (mLstData.Count == 0)
            return;
        int i = mLstData.Count - 1;
        bool existInPool = false;
        foreach (PoolItem poolItem in mLstGoPool)
        {
            if (poolItem.index == i)
            {
                existInPool = true;
            }
        }
        if (!existInPool)
        {
            GameObject go = this.GetGo(i);
            go.SetActive(true);
            go.transform.localPosition = new Vector2(this.GetItemX(), this.GetItemYPosition(i));
            this.SetItemData(go, mLstData[i]);
        }
    }

    private bool IsItemShow(int itemIdx){
    	foreach(PoolItem poolItem in mLstGoPool){
    		if(!poolItem.isAvail && poolItem.index == itemIdx){
    			return true;
    		}
    	}
    	return false;
    }
    
     /// <summary>
     /// Reuses the first free pooled object for the row. Otherwise it loads the prefab from
     /// Resources and adds a new child under the scroll view, so the pool grows only when no free
     /// object exists and never shrinks.
     /// </summary>
     private GameObject GetGo(int itemIdx)
    {
        //uu tien lay trong cac go juz tuz
        foreach (PoolItem poolItem in mLstGoPool)
        {
            if (poolItem.isAvail)
            {
                poolItem.index = itemIdx;
                poolItem.isAvail = false;
                return poolItem.go;
            }
        }

        String prefabName = GetPrefabName();
        UnityEngine.Object prefab = Resources.Load(prefabName, typeof(UnityEngine.Object));
        GameObject newGo = NGUITools.AddChild(mScrollView.gameObject, (GameObject)prefab);
        PoolItem newPoolItem = new PoolItem();
        newPoolItem.isAvail = false;
        newPoolItem.index = itemIdx;
        newPoolItem.go = newGo;        
        mLstGoPool.Add(newPoolItem);
        return newGo;
    }
     
    /// <summary>
    /// ScrollToFirst runs before the rebuild, so the visibility pass uses the reset position; every
    /// pooled object is then recycled and rebound to the new data.
    /// </summary>
    public void SetListData(List<T> lst){
        ScrollToFirst();

        mLstData.Clear();
        mLstData.AddRange(lst);
        this.ResetPool();
        this.UpdateScroll();
        CheckToAddLastItem();
    }
    
    public void AddListData(List<T> lst,bool scrollToLast){
    	mLstData.AddRange(lst);
    	this.UpdateScroll();
        CheckToAddLastItem();
    }
    
    public void ResetPool(){
    	foreach (PoolItem poolItem in mLstGoPool)
    	{
    		poolItem.RecycleItem();
    	}
    }
    
    public BaseScrollListPool()
    {
    }
}

/// <summary>
/// A pooled row object: isAvail true means free, and index is the bound row, or -1 once recycled. A
/// new item starts with isAvail false.
/// </summary>
public class PoolItem
{
    public bool isAvail;
    public GameObject go;
    public int index = -1;

    public void RecycleItem()
    {
        index = -1;
        isAvail = true;
        this.go.SetActive(false);
    }

    public PoolItem()
    {

    }
}
