/*
 * Drives the dice plate and bowl: the panel slides in, the bowl shakes with the dice hidden, and
 * once the bowl stops shaking it moves to an open point while the dice are placed and given their
 * values. ShowThenShake starts the shake, and SetResult or TestShowResult supply the three values.
 * Both go through CheckShakeDoneToOpenBowl, so the bowl opens only after its mOnShake flag is
 * false. A result label then flies up unless all three values match, and the values are passed to
 * GameTaiXiu.mInstance.ShowResult.
 */
using UnityEngine;
using System.Collections;

public class TaiXiuPlateNBowl : MonoBehaviour
{
    public GameObject mGoPointOpenBowl;
    public GameObject mGoPointHidePanel;

    public GameObject mGoBowl;
    private Vector2 mPointBowl;
    private TaiXiuBowl mBowlScript;
    public GameObject[] mListGoDice;
    public GameObject[] mListDicePosition;
    public GameObject mGoLblResult;
    public GameObject mGoPointFlyResult;
    /// <summary>
    /// Resting local position of the result label, captured in Start so each fly starts from the
    /// same spot.
    /// </summary>
    private Vector2 mPointResultStart = Vector2.zero;

    // Use this for initialization
    void Start()
    {
        mBowlScript = mGoBowl.GetComponent<TaiXiuBowl>();
        mPointBowl = mGoBowl.transform.localPosition;  
        mBowlScript.mPointShake = mPointBowl;

        mPointResultStart = mGoLblResult.transform.localPosition;
        mGoLblResult.SetActive(false);
    }

    public void TestShowResult(int[] result)
    {
        // Exactly three values are required because OpenTheBowl reads result[0] to result[2]; any
        // other input is ignored without a message.
        if (result == null || result.Length != 3)
            return;

        foreach (GameObject goDice in mListGoDice)
        {
            goDice.SetActive(false);
        }
        // Passes 20 here, while ShowThenShake passes -1 and leaves the stop to SetResult calling
        // StopShaking.
        mBowlScript.Shake(mPointBowl, 20);

        StartCoroutine(CheckShakeDoneToOpenBowl(result));
    }

    public void Hide(bool makeAnimation)
    {
        if (!makeAnimation)
            gameObject.transform.localPosition = mGoPointHidePanel.transform.localPosition;
        else
        {
            mGoLblResult.SetActive(false);
            iTweenHelper.MoveGameObject(this.gameObject, (Vector2)mGoPointHidePanel.transform.localPosition, 0.5f, iTween.EaseType.easeOutCirc);
        }
    }

    public void FlyResult(int point)
    {
        bool flyResult = false;
        // Totals 4 to 10 show the xiu sprite and 11 to 17 the tai sprite. Any other total, such as
        // 3 or 18, leaves the label untouched and nothing flies. For example, dice 2, 3 and 5
        // total 10, which gives xiu.
        if(point >=4 && point <=10)
        {
            flyResult = true;
            mGoLblResult.SetActive(true);
            UI2DSprite sprite = mGoLblResult.GetComponent<UI2DSprite>();
            sprite.sprite2D = Resources.Load<Sprite>("TaiXiu/stt_result_xiu");
            sprite.MakePixelPerfect();
            mGoLblResult.transform.localScale = new Vector3(1.5f, 1.5f, 1);
        }

        if(point >= 11 && point <=17)
        {
            flyResult = true;
            mGoLblResult.SetActive(true);
            UI2DSprite sprite = mGoLblResult.GetComponent<UI2DSprite>();
            sprite.sprite2D = Resources.Load<Sprite>("TaiXiu/stt_result_tai");
            sprite.MakePixelPerfect();
            mGoLblResult.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
        }

        if (flyResult)
        {            
            mGoLblResult.transform.localPosition = mPointResultStart;
            // The label keeps its x and travels only vertically, to the height of
            // mGoPointFlyResult.
            Vector2 pointEnd = new Vector2(mPointResultStart.x, mGoPointFlyResult.transform.localPosition.y);
            iTweenHelper.MoveGameObject(mGoLblResult, pointEnd, 0.5f, iTween.EaseType.easeOutCirc);
        }
    }

    public void ShowThenShake()
    {
        iTweenHelper.MoveGameObject(this.gameObject, new Vector2(0,0), 0.5f, iTween.EaseType.easeOutCirc);
        mGoLblResult.SetActive(false);

        StartCoroutine(ShakeTheBowl());
    }


    IEnumerator ShakeTheBowl()
    {
        // Waits the same 0.5 seconds as the slide-in tween before hiding the dice and shaking.
        yield return new WaitForSeconds(0.5f);
        foreach (GameObject goDice in mListGoDice)
        {
            goDice.SetActive(false);
        }
        mBowlScript.Shake(mPointBowl, -1);
    }
    public void SetResult(int[] result)
    {
        // Stop Shake
        mBowlScript.StopShaking();
        StartCoroutine(CheckShakeDoneToOpenBowl(result));

    }

    public void MoveBowlToInitPoint()
    {
        SoundMng.GetInstance().PlaySoundPlateSlide();
        mBowlScript.MoveToInitPoint();
    }

    IEnumerator CheckShakeDoneToOpenBowl(int[] result)
    {
        bool isDone = false;
        // Polls once per frame until the bowl clears mOnShake, then runs the opening to
        // completion.
        while (!isDone)
        {
            yield return null;           
            if (mBowlScript.mOnShake == false)
            {
                isDone = true;
                yield return StartCoroutine(OpenTheBowl(result));
            }
        }
    }

    IEnumerator OpenTheBowl(int[] result)
    {
        yield return new WaitForSeconds(0.01f);
        foreach (GameObject goDice in mListGoDice)
        {
            goDice.SetActive(true);
        }
        SoundMng.GetInstance().PlaySoundDiceOpen();
        mBowlScript.MoveTo(mGoPointOpenBowl.transform.localPosition, 1f, iTween.EaseType.easeOutCirc);
        Vector2[] arrPosDice = new Vector2[3];

        // GET RANDOM POSITION
        int idx = RallatorUtil.GetRandomInt(0, mListDicePosition.Length-1);
        GameObject mGoDicePos = mListDicePosition[idx];
        for (int i = 0; i < 3; i++)
        {
            Vector2 tmpPos = mGoDicePos.transform.Find("Point" + (i + 1)).localPosition;
            arrPosDice[i] = tmpPos;
        }

        int count = 0;
        int totalPoint = result[0] + result[1] + result[2];
        // A triple such as 4, 4, 4 skips the flying label.
        if (result[0] == result[1] && result[0] == result[2])
        {
        }
        else
        {
            FlyResult(totalPoint);
        }       

        // Dice are matched to positions and values by list order, so mListGoDice must hold no more
        // than three entries.
        foreach (GameObject goDice in mListGoDice)
        {
            goDice.SetActive(true);
            goDice.transform.localPosition = arrPosDice[count];
            goDice.GetComponent<DiceMini>().SetDiceValue(result[count]);
            count++;
        }

        GameTaiXiu.mInstance.ShowResult(result);        
    }
   
    // Update is called once per frame
    void Update()
    {

    }
}
