/*
 * Moves a pooled koin sprite in a straight line to a point, adds its amount to the Tai or Xiu side
 * of PanelTaiXiuMini on arrival, and returns it to mPool 0.4 s later. mPanelTxMini and mPool must
 * be set before MoveToPoint.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TaiXiuMiniFlyKoin : MonoBehaviour {
    [HideInInspector]
    public PanelTaiXiuMini mPanelTxMini;
    [HideInInspector]
    public GameObjectPool mPool;
    private bool mIsTai;
    [HideInInspector]
    public long mKoin = RallatorDevConfig.KOIN_RED;
    

    void Start () {
		
	}

    public void SetPosition(Vector2 pos)
    {
        transform.localPosition = pos;
    }

    /// <summary>
    /// Linear motion at 2 s per 640 units, e.g. 160 units take 0.5 s.
    /// </summary>
    public void MoveToPoint(Vector2 to, long koin, bool isTai)
    {
        mKoin = koin;
        mIsTai = isTai;
        Vector3 pos = new Vector3(to.x, to.y, 0);
        Hashtable hashtable = new Hashtable();
        float iPadScreenHeight = 640;
        float duration = 2f;

        float distance = Vector2.Distance(transform.localPosition, to);
        float durationReal = duration * distance / iPadScreenHeight;

        hashtable.Add("position", pos);
        hashtable.Add("time", durationReal);
        hashtable.Add("islocal", true);
        hashtable.Add("ignoretimescale", true);
        hashtable.Add("oncomplete", "MoveCompleted");
        hashtable.Add("easetype", iTween.EaseType.linear);
        iTween.MoveTo(gameObject, hashtable);
    }

    void MoveCompleted()
    {
        // Returned to the pool rather than destroyed so the object can be reused.
        StartCoroutine(DelayDestroy(0.4f));
        mPanelTxMini.AddKoin(mKoin, mIsTai);
    }

    IEnumerator DelayDestroy(float delay)
    {
        yield return new WaitForSeconds(delay);
        mPool.PoolGameObject(gameObject);
    }

    void Update () {

		        
	}
}
