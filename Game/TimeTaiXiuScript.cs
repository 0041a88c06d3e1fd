/*
 * Shows a countdown as a sprite whose fill shrinks from 1 toward 0 over the time given to RunTime,
 * then deactivates the object once the time runs out.
 */
using UnityEngine;

public class TimeTaiXiuScript : MonoBehaviour 
{
    public UISprite mUiSprite;

    float mTimeLeft;
    bool mRun ;
    float mTimeRun = 5;

    // Use this for initialization
    void Start () {
    }

    public void RunTime(float time)
    {
        Debug.Log("------ Run time: " + time);
        gameObject.SetActive(true);
        mUiSprite.fillAmount = 1;
        mTimeRun = time;
        mTimeLeft = time;
        mRun = true;
    }

    public void Hide()
    {
        mRun = false;
        gameObject.SetActive(false);
    }

   

    // Update is called once per frame
    void Update () 
    {
        if (mRun)
        {
            mTimeLeft -= Time.deltaTime;
            if (mTimeLeft > 0)
            {
                // The fill is the remaining fraction, so RunTime(10) gives 6 / 10 = 0.6 after 4
                // seconds.
                float percent = mTimeLeft / mTimeRun;
                mUiSprite.fillAmount = percent;
            }
            else
            {
                mRun = false;
                Hide();
            }
        }
    }
}
