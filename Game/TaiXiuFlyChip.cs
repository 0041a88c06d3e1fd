/*
 * Animates one bet chip with iTween, either into a gate, where it reports its value to GameTaiXiu
 * on arrival, or back to a point where it destroys itself. Flight time grows with distance, scaled
 * against 640 units.
 */
using System.Collections;
using UnityEngine;

public class TaiXiuFlyChip : MonoBehaviour {
    [HideInInspector]
    public long mKoin = RallatorDevConfig.KOIN_RED;
    [HideInInspector]
    public int mGateId = -1;

    void Start () {
		
	}

    public void SetPosition(Vector2 pos)
    {
        transform.localPosition = pos;
    }
    /// <summary>
    /// Time is 0.6 s per 640 units plus delay, e.g. 320 units and a delay of 0.4 give 0.7 s; the
    /// delay lengthens the tween rather than postponing its start.
    /// </summary>
    public void MoveToGate(Vector2 to, int gateId, float delay = 0)
    {
        Vector3 pos = new Vector3(to.x, to.y, 0);
        mGateId = gateId;
        Hashtable hashtable = new Hashtable();
        float iPadScreenHeight = 640;
        float duration = 0.6f;

        float distance = Vector2.Distance(transform.localPosition, to);
        float durationReal = duration * distance / iPadScreenHeight + delay;

        hashtable.Add("position", pos);
        hashtable.Add("time", durationReal);
        hashtable.Add("islocal", true);
        hashtable.Add("ignoretimescale", true);
        hashtable.Add("oncomplete", "MoveCompleted");
        hashtable.Add("easetype", iTween.EaseType.easeOutQuart);
        iTween.MoveTo(gameObject, hashtable);
    }

    public void MoveThenDestroy(Vector2 to)
    {
        Vector3 pos = new Vector3(to.x, to.y, 0);
        Hashtable hashtable = new Hashtable();
        float iPadScreenHeight = 640;
        float duration = 0.8f;

        float distance = Vector2.Distance(transform.localPosition, to);
        float durationReal = duration * distance / iPadScreenHeight;

        hashtable.Add("position", pos);
        // A random 0.8 to 1 factor keeps returning chips from landing at the same moment.
        float rand = RallatorUtil.GenRandomFloat(0.8f, 1f);
        hashtable.Add("time", durationReal*rand);
        hashtable.Add("islocal", true);
        hashtable.Add("ignoretimescale", true);
        hashtable.Add("oncomplete", "MoveCompleted2");
        hashtable.Add("easetype", iTween.EaseType.easeOutQuart);
        iTween.MoveTo(gameObject, hashtable);
    }

    /// <summary>
    /// Called by iTween by name on completion; adds this chip's value to its gate's total.
    /// </summary>
    void MoveCompleted()
    {
        GameTaiXiu.mInstance.AddKoinToGate(mKoin, mGateId);
    }
    void MoveCompleted2()
    {
        Destroy(gameObject);
    }
    void Update () {

		        
	}
}
