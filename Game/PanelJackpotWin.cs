/*
 * Plays the jackpot win effect. MakeAnimation resets the counter, scales in the jackpot graphic,
 * drops the koin bar off screen and starts five coroutines, all timed from that call. Update turns
 * mGoHola every frame and counts the label up once counting is enabled. The timeline runs as
 * follows: the slap sound and bar slide-back at 1 s, counting from 1.5 s for 1.5 s, effects hidden
 * and the label moved toward the player at 5 s, and the object destroyed at 8 s.
 */
using UnityEngine;
using System.Collections;

public class PanelJackpotWin : MonoBehaviour 
{
    /// <summary>
    /// Turns per second. Multiplied by 360 this gives mRotateSpeed of 54 degrees per second, so one
    /// full turn takes about 6.7 s.
    /// </summary>
    public const float ROUND_PER_SECOND = 0.15f;

    public UILabel mLblKoin;
    public UILabel mLblPlayername;
    public GameObject mGoHola;
    public GameObject mGoJackpot;
    public GameObject mGoKoinBar;

    private long mKoin;
    private long mKoinRunTo;

    private float mDurationRunKoin = 1.5f;
    private float mRotateSpeed = 360f * ROUND_PER_SECOND;

    private bool mRunKoin;
    private float mRunKoinSpeed;

    private float mAngleHola;
    private Vector2 mPosPlayer = Vector2.zero;

	// Use this for initialization
	void Start () {
	
	}

    public void MakeAnimation(long koin, Vector2 posPlayer , string playerName)
    {
        SoundMng.GetInstance().PlaySoundJackpotBingo();
        mKoin = 0;
        mKoinRunTo = koin;
        mPosPlayer = posPlayer;


        float _d2 = 1f;
        iTweenHelper.MakeScale(mGoJackpot, 2f, 1f, _d2, iTween.EaseType.easeInBack);

        // 640 is used as the screen height in UI units. A y of -640/2 - 100 = -420 places the bar
        // 100 units below the bottom edge, and _startPos records where it slides back to.
        float _h = 640;
        Vector2 _startPos = mGoKoinBar.transform.localPosition;
        mGoKoinBar.transform.localPosition = new Vector2(_startPos.x, -_h/2f - 100);

        mLblKoin.text = string.Empty;
        mLblPlayername.text = playerName;

        StartCoroutine(DelayPlaySoundSlap(_d2));
        StartCoroutine(DelayMoveKoinBar(_startPos, 1f));
        StartCoroutine(DelayRunLabelKoin(1.5f));
        StartCoroutine(DelayHideEffectAndMoveKoinToPlayer(5f));
        StartCoroutine(DelayDestroyEffect(8f));
    }

    IEnumerator DelayPlaySoundSlap(float delay)
    {
        yield return new WaitForSeconds(delay);
        SoundMng.GetInstance().PlaySoundJackpotSlap();
    }

    IEnumerator DelayMoveKoinBar(Vector2 toPosition, float delay)
    {
        yield return new WaitForSeconds(delay);
        iTweenHelper.MoveGameObject(mGoKoinBar, toPosition, 0.5f, iTween.EaseType.linear);
    }

    IEnumerator DelayRunLabelKoin(float delay)
    {
        yield return new WaitForSeconds(delay);
        mRunKoin = true;
        // The rate is fixed so the count spans mDurationRunKoin. For example, 300000 koin over 1.5
        // s gives 200000 per second.
        mRunKoinSpeed = mKoinRunTo / mDurationRunKoin;
    }
  
    IEnumerator DelayHideEffectAndMoveKoinToPlayer(float delay)
    {
        yield return new WaitForSeconds(delay);
        mGoKoinBar.SetActive(false);
        mGoHola.SetActive(false);
        mGoJackpot.SetActive(false);

        // Screen width is 640 times the aspect ratio, about 1138 at 16:9. The x is clamped so that
        // half the label's width stays on screen. With a width of 200, x is kept within about -469
        // to 469.
        float _wKoin = mLblKoin.width;
        float _wScreen = 640 * UICamera.mainCamera.aspect;
        if (mPosPlayer.x + _wKoin / 2f > _wScreen / 2f)
        {
            mPosPlayer.x = _wScreen / 2f - _wKoin / 2f;
        }
        if (mPosPlayer.x - _wKoin / 2f < -_wScreen / 2f)
        {
            mPosPlayer.x = -_wScreen / 2f + _wKoin / 2f;
        }

        iTweenHelper.MoveGameObject(mLblKoin.gameObject, mPosPlayer , 1f , iTween.EaseType.easeOutCirc);
    }

    IEnumerator DelayDestroyEffect(float delay)
    {
        yield return new WaitForSeconds(delay);
        GameObject.Destroy(gameObject);
    }

	// Update is called once per frame
	void Update () {
        // The angle keeps growing each frame and is written straight into eulerAngles, which
        // accepts values beyond 360.
        mAngleHola += Time.deltaTime * mRotateSpeed;
        mGoHola.transform.eulerAngles = new Vector3(0, 0, mAngleHola);

        // A koin of 0 or less never enters this branch, so the label stays empty.
        if (mRunKoin && mKoin < mKoinRunTo)
        {
            // Each frame adds speed times deltaTime, truncated to long. An overshoot is clamped to
            // mKoinRunTo and stops the counting.
            mKoin += (long)(mRunKoinSpeed * Time.deltaTime);
            if (mKoin > mKoinRunTo)
            {
                mKoin = mKoinRunTo;
                mRunKoin = false;
            }
            mLblKoin.text = RallatorUtil.FormatCurrency(mKoin);
        }
	}
}
