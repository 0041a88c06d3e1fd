/*
 * Shakes this object around a centre point using iTween. Shake starts a chain of linear moves that
 * alternate between the mirror of the last offset and a new random offset of up to 15 units on
 * each axis. When each move finishes, MoveInShakeDone either moves again or, once the count or a
 * stop request is reached, returns to the centre and starts a 0.8 s cool-down, after which Update
 * clears mOnShake.
 */
using UnityEngine;
using System.Collections;

public class TaiXiuBowl : MonoBehaviour {
    
    private const float SHAKE_SPEED = 420f;
    private const float mTimeCoolDownToStop = 0.8f;

    [HideInInspector]
    public bool mOnShake = false;
    [HideInInspector]
    public Vector2 mPointShake = Vector2.zero;
    

    private int mCountShake = 0;
    private bool mFinish1Shake = false;
    private Vector2 mRandomOffset = Vector2.one;
    private int mNumberShake = 20;

    private bool mMarkNeedStopShaking = false;

    private bool mOnCoolDown = false;
    private float mCountTimeCoolDownToStop = 0f;
	
    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (mOnCoolDown) {
            mCountTimeCoolDownToStop += Time.deltaTime;
            if (mCountTimeCoolDownToStop > mTimeCoolDownToStop) {
                mOnCoolDown = false;
                mCountTimeCoolDownToStop = 0f;
                mOnShake = false;
            }
        }
	}

    /// <summary>
    /// A numberShake of zero or less, the default -1, keeps shaking until StopShaking is called.
    /// </summary>
    public void Shake(Vector2 pointShake, int numberShake = -1) {
        mOnCoolDown = false;
        mCountTimeCoolDownToStop = 0f;
        mOnShake = true;
        mCountShake = 0;
        mFinish1Shake = false;
        mNumberShake = numberShake;
        mMarkNeedStopShaking = false;

        mPointShake = pointShake;

        MoveItRandomly();
    }

    private void GenRandomOffset() {
        float xRandom = RallatorUtil.GenRandomFloat(-15f, 15f);
        float yRandom = RallatorUtil.GenRandomFloat(-15f, 15f);

        mRandomOffset = new Vector2(xRandom, yRandom);
    }

    private void MoveItRandomly() {
        Vector2 pointMove = Vector2.zero;
        if (mFinish1Shake) {
            GenRandomOffset();

            mFinish1Shake = false;
            pointMove = mPointShake + mRandomOffset ;
        } else {
            mFinish1Shake = true;
            // The first move of each shake mirrors the stored offset. That is (1,1) on a new
            // object, or the last random offset of an earlier shake.
            pointMove = mPointShake + -1f * mRandomOffset;
        }

        MoveInShake(pointMove);
    }

    public void StopShaking() {
        // Only sets a flag: the current move finishes first and MoveInShakeDone acts on the flag.
        mMarkNeedStopShaking = true;
    }

    /** Move ball in shak step */
    private void MoveInShake(Vector2 pointMove, bool stopAfterMove = false) {
        float distance = Vector2.Distance(transform.localPosition, pointMove);
        // Moves run at a constant speed; for example, a 21-unit move lasts 21/420 = 0.05 s.
        float duration = distance / SHAKE_SPEED;

        Vector3 move3 = new Vector3(pointMove.x, pointMove.y, 0);

        Hashtable itweenData = new Hashtable();
        itweenData.Add("position", move3);
        itweenData.Add("time", duration);
        itweenData.Add("islocal", true);
        itweenData.Add("ignoretimescale", true);

        if (!stopAfterMove) {
            // iTween calls this method by name on the object, so renaming MoveInShakeDone breaks
            // the chain. The final move passes stopAfterMove so that the chain ends.
            itweenData.Add("oncomplete", "MoveInShakeDone");
        } 
        itweenData.Add("easetype", iTween.EaseType.linear);

        mCountShake++;
        iTween.MoveTo(gameObject, itweenData);
    }

    private void MoveInShakeDone() {
        // mCountShake is raised before each move, so with numberShake 20 the object makes 20
        // random moves and then one move back to the centre.
        if ((mCountShake >= mNumberShake && mNumberShake > 0) || mMarkNeedStopShaking) {
            Debug.Log("------- Shake done");
            //Move to point and enable cool down
            mOnCoolDown = true;
            MoveInShake(mPointShake, true);
        } else {
            MoveItRandomly();
        }
    }

    public void MoveTo(Vector2 pointMove, float duration, iTween.EaseType easeType) {
        Vector3 move3 = new Vector3(pointMove.x, pointMove.y, 0);

        Hashtable itweenData = new Hashtable();
        itweenData.Add("position", move3);
        itweenData.Add("time", duration);
        itweenData.Add("islocal", true);
        itweenData.Add("ignoretimescale", true);
        itweenData.Add("easetype", easeType);

        mCountShake++;
        iTween.MoveTo(gameObject, itweenData);
    
    }

    public void MoveToInitPoint() {
        Debug.Log("---- move bowl to init point: "+mPointShake);
        MoveTo(mPointShake, 1f, iTween.EaseType.easeInOutCirc);
    }
}
