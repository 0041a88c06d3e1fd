/*
 * Pop-in effect for dialogs. Start shrinks the dialog to 0.95 and makes its backdrop transparent,
 * then two coroutines fade the backdrop to alpha 0.68 over 0.3 s and scale the dialog up to 1.05
 * over 0.2 s. A finish callback then settles the dialog back to 1 over 0.1 s.
 */
using UnityEngine;
using System.Collections;

/**
 * Simple tween scale just for dialog kit
 * 
 * 
 * */
public class SpringTween : MonoBehaviour {

    private const float SPRING_BEGIN = 0.95f;
    private const float SPRING_MAX = 1.05f;
    private const float SPRING_NORMAL = 1f;

    private EventDelegate mDlgScaleUpDone;

    public GameObject mGoBgr;
    public GameObject mGoSpring;

	// Use this for initialization
	void Start () {
        if (mGoSpring != null) {
            mGoSpring.transform.localScale = new Vector3(SPRING_BEGIN, SPRING_BEGIN, SPRING_BEGIN);
        }
        

        if (mGoBgr != null) {
            UISprite sprBgr = mGoBgr.GetComponent<UISprite>();
            sprBgr.color = new Color(0.0f, 0.0f, 0.0f, 0f);
        }
       

        mDlgScaleUpDone = new EventDelegate(ScaleUpDone);

        StartCoroutine(FadeInBackground());

        StartCoroutine(MakeScaleUp());
	}

    private IEnumerator FadeInBackground() {
        //Wait to bgr set color 0
        yield return new WaitForSeconds(0.01f);

        if (mGoBgr != null) {
            TweenAlpha tween = mGoBgr.GetComponent<TweenAlpha>();
            tween.from = 0f;
            tween.to = 0.68f;
            tween.duration = 0.3f;
            tween.PlayForward();
        }
    }

    private IEnumerator MakeScaleUp() {

        //Wait to bgr set color 0
        yield return new WaitForSeconds(0.01f);

        if (mGoSpring != null) {
            TweenScale tScale = mGoSpring.GetComponent<TweenScale>();
            // Resetting before setting from and to makes a tween that has already finished play
            // again from its start.
            tScale.ResetToBeginning();
            tScale.from = new Vector3(SPRING_BEGIN, SPRING_BEGIN, SPRING_BEGIN);
            tScale.to = new Vector3(SPRING_MAX, SPRING_MAX, SPRING_MAX);
            // The finish callback starts the settle-down step. The TweenScale and TweenAlpha
            // components must already be on these objects, because GetComponent is used without a
            // null check.
            tScale.onFinished.Add(mDlgScaleUpDone);
            tScale.duration = 0.2f;
            tScale.PlayForward();
        }
    }

    public void ScaleUpDone() {
        MakeScaleDown();
    }

    private void MakeScaleDown() {
        TweenScale tScale = mGoSpring.GetComponent<TweenScale>();
        // The callback is removed before the same tween plays again; otherwise the end of the
        // settle-down would start another settle-down.
        tScale.RemoveOnFinished(mDlgScaleUpDone);
        tScale.ResetToBeginning();
        tScale.from = new Vector3(SPRING_MAX, SPRING_MAX, SPRING_MAX);
        tScale.to = new Vector3(SPRING_NORMAL, SPRING_NORMAL, SPRING_NORMAL);
        tScale.duration = 0.1f;
        tScale.PlayForward();
    }
	
	void Update () {
	
	}
}
