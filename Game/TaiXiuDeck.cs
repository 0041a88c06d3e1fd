/*
 * Drives the betting table of the Tai Xiu game: four chip buttons set the stake per click, gate
 * clicks send bets through the session, and bet amounts are shown as animated chips flying from
 * the chip buttons into a gate. SetMinBlind rescales the four chip values to 1, 5, 10 and 50 times
 * the blind, and MakeKoinBetFly breaks an amount into those values greedily, largest first. Every
 * spawned chip is kept in mLstChip until it is cleared per gate, cleared all at once, or sent back
 * to the balance box by CancelChip. Awake must run before any chip flies, since it caches the chip
 * start positions and the button list.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class TaiXiuDeck : MonoBehaviour
{
    /// <summary>
    /// Holds the last instance whose Awake ran, for static access.
    /// </summary>
    public static TaiXiuDeck mInstance;
    /*** UI OBJECTS ***/
    public GameObject mGoBoxBalance;
    public GameObject mGoTime;
    public GameObject mGoLblKoinFly;
    public GameObject mGoPointFlyKoin;

    public GameObject mGoBtnChipRed;
    public GameObject mGoBtnChipGreen;
    public GameObject mGoBtnChipOrange;
    public GameObject mGoBtnChipBlack;
    /// <summary>
    /// Start points of each chip color in the UI Root's unscaled units, captured in Awake;
    /// MakeChipFly uses them as a chip's local start position.
    /// </summary>
    private Vector2 mPosChipRed = Vector2.zero;
    private Vector2 mPosChipGreen;
    private Vector2 mPosChipOrange;
    private Vector2 mPosChipBlack;

    /// <summary>
    /// Chip buttons walked by SetHighlightChipButton; filled in Awake.
    /// </summary>
    private List<GameObject> mLstButtonChip;

    public PanelLogTaiXiu mPanelLogTaiXiu;
    /*** DATA OBJECTS ***/
    public const int BTN_RED = 1;
    private const int BTN_GREEN = 2;
    private const int BTN_ORANGE = 3;
    private const int BTN_BLACK = 4;

    /// <summary>
    /// Every chip GameObject spawned by MakeChipFly that has not yet been cleared or cancelled.
    /// </summary>
    private List<GameObject> mLstChip = new List<GameObject>();

    /// <summary>
    /// Local start of the fly label, read in Start and restored before each FlyKoin.
    /// </summary>
    private Vector2 mPointKoinStart = Vector2.zero;

    [HideInInspector]
    public long mBetKoinSelected = RallatorDevConfig.KOIN_RED;

    /// <summary>
    /// Changed only when SetHighlightChipButton finds a button with a matching id.
    /// </summary>
    private int mTypeChipSelected = BTN_RED;

    private long mMinBlind = 1000;

    /// <summary>
    /// Chip values; the defaults match a blind of 1000 until SetMinBlind replaces them.
    /// </summary>
    private long KOIN_RED = 1000;
    private long KOIN_GREEN = 5000;
    private long KOIN_ORANGE = 10000;
    private long KOIN_BLACK = 50000;

    void Awake()
    {
        mInstance = this;
        // Dividing world positions by the UI Root's x scale turns them into the UI Root's unscaled
        // units.
        float ratio = GameObject.Find("UI Root").transform.localScale.x;
        mPosChipRed = mGoBtnChipRed.transform.position / ratio;
        mPosChipGreen = mGoBtnChipGreen.transform.position / ratio;
        mPosChipOrange = mGoBtnChipOrange.transform.position / ratio;
        mPosChipBlack = mGoBtnChipBlack.transform.position / ratio;

        mLstButtonChip = new List<GameObject>();
        mLstButtonChip.Add(mGoBtnChipRed);
        mLstButtonChip.Add(mGoBtnChipGreen);
        mLstButtonChip.Add(mGoBtnChipOrange);
        mLstButtonChip.Add(mGoBtnChipBlack);
        // Starts with red selected, matching the default mBetKoinSelected.
        SetHighlightChipButton(BTN_RED);
    }

    void Start()
    {
        mPointKoinStart = mGoLblKoinFly.transform.localPosition;
        mGoLblKoinFly.SetActive(false);
        // The label is reused across FlyKoin calls, so it must not destroy itself when its
        // animation ends.
        mGoLblKoinFly.GetComponent<LabelKoinScript>().mDestroyAfterFinish = false;
    }

    /// <summary>
    /// Rescales the chips to the blind, e.g. 2000 gives 2000, 10000, 20000 and 100000, resets the
    /// selection to red, and relabels each button in K format.
    /// </summary>
    public void SetMinBlind(long minBlind)
    {
        mMinBlind = minBlind;
        KOIN_RED = minBlind;
        KOIN_GREEN = minBlind * 5;
        KOIN_ORANGE = minBlind * 10;
        KOIN_BLACK = minBlind * 50;
        mBetKoinSelected = KOIN_RED;
        SetHighlightChipButton(BTN_RED);

        mGoBtnChipRed.transform.Find("LblKoin").GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyToK(KOIN_RED);
        mGoBtnChipGreen.transform.Find("LblKoin").GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyToK(KOIN_GREEN);
        mGoBtnChipOrange.transform.Find("LblKoin").GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyToK(KOIN_ORANGE);
        mGoBtnChipBlack.transform.Find("LblKoin").GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyToK(KOIN_BLACK);
    }

    public void HideTime()
    {
        mGoTime.SetActive(false);
    }

    /// <summary>
    /// Shows the round timer and hands it the status text and time before starting it with
    /// RunTimeCicle(0).
    /// </summary>
    public void RunTime(string status, float time)
    {
        mGoTime.SetActive(true);
        RoundTimeScript roundTime = mGoTime.GetComponent<RoundTimeScript>();
        roundTime.SetTimeRunInfo(status, time);
        roundTime.RunTimeCicle(0);
    }

    /// <summary>
    /// Replays the reused koin label: it is put back at its start point with full alpha, then moves
    /// straight up or down to the height of mGoPointFlyKoin, keeping its start x.
    /// </summary>
    public void FlyKoin(long koin)
    {
        mGoLblKoinFly.transform.localPosition = mPointKoinStart;
        mGoLblKoinFly.GetComponent<UILabel>().alpha = 1;
        mGoLblKoinFly.SetActive(true);
        LabelKoinScript script = mGoLblKoinFly.GetComponent<LabelKoinScript>();
        script.SetKoin(koin);
        Vector2 endPoint = new Vector2(mPointKoinStart.x, mGoPointFlyKoin.transform.localPosition.y);
        script.MoveTo(endPoint);
    }
    /// <summary>
    /// Each chip click sets the stake sent by the next SendBetRequest and moves the highlight.
    /// </summary>
    public void ButtonChipRedClick()
    {
        Debug.Log("------ button chip red click");
        mBetKoinSelected = KOIN_RED;
        SetHighlightChipButton(BTN_RED);
    }

    public void ButtonChipGreenClick()
    {
        mBetKoinSelected = KOIN_GREEN;
        SetHighlightChipButton(BTN_GREEN);
    }

    public void ButtonChipOrangeClick()
    {
        mBetKoinSelected = KOIN_ORANGE;
        SetHighlightChipButton(BTN_ORANGE);
    }

    public void ButtonChipBlackClick()
    {
        mBetKoinSelected = KOIN_BLACK;
        SetHighlightChipButton(BTN_BLACK);
    }

    /// <summary>
    /// Highlights the button whose ButtonToggle2.mId equals btnId and unhighlights the rest;
    /// buttons without that component are skipped.
    /// </summary>
    public void SetHighlightChipButton(int btnId)
    {
        foreach (GameObject go in mLstButtonChip)
        {
            ButtonToggle2 toggler = go.GetComponent<ButtonToggle2>();
            if (toggler != null)
            {
                if (toggler.mId == btnId)
                {
                    toggler.SetHighLight(true);
                    mTypeChipSelected = btnId;
                }
                else {
                    toggler.SetHighLight(false);
                }
            }
        }

    }

    public void ClearChipAtGate(int gateId)
    {
        // Walks backward so RemoveAt does not shift items not yet visited.
        for (int i = mLstChip.Count - 1; i >= 0; i--)
        {
            GameObject ob = mLstChip[i];
            TaiXiuFlyChip script = ob.GetComponent<TaiXiuFlyChip>();
            if (script.mGateId == gateId)
            {
                Destroy(ob);
                mLstChip.RemoveAt(i);
            }
        }
    }

    public void ClearAllChip()
    {
        foreach (GameObject ob in mLstChip)
        {
            Destroy(ob);
        }
        mLstChip.Clear();
    }

    /// <summary>
    /// Sends every tracked chip back to the balance box, where each destroys itself on arrival; the
    /// list is emptied at once, so later clears no longer touch those chips.
    /// </summary>
    public void CancelChip()
    {
        float ratio = GameObject.Find("UI Root").transform.localScale.x;
        Vector2 endPoit = mGoBoxBalance.transform.position / ratio;
        foreach (GameObject ob in mLstChip)
        {
            TaiXiuFlyChip script = ob.GetComponent<TaiXiuFlyChip>();
            script.MoveThenDestroy(endPoit);
        }
        mLstChip.Clear();
    }

    /// <summary>
    /// Sends only the request, with the currently selected chip value; the chip animation comes
    /// from MakeKoinBetFly.
    /// </summary>
    public void SendBetRequest(int gateId)
    {
        long koin = mBetKoinSelected;
        BemContext.GetInstance().session.TaiXiuDatCua(gateId, koin);
    }

    /// <summary>
    /// Splits koin greedily into chips, largest first. With a 1000 blind, 67000 gives 1 black
    /// (50000), 1 orange (10000), 1 green (5000) and 2 red (2000), five chips in all. Any remainder
    /// below the red value gets no chip.
    /// </summary>
    public void MakeKoinBetFly(int gateId, GameObject goGate, long koin)
    {
        long koinLeft = koin;
        int totalBlack = (int)(koinLeft / KOIN_BLACK);
        koinLeft = koinLeft % KOIN_BLACK;

        int totalOrange = (int)(koinLeft / KOIN_ORANGE);
        koinLeft = koinLeft % KOIN_ORANGE;

        int totalGreen = (int)(koinLeft / KOIN_GREEN);
        koinLeft = koinLeft % KOIN_GREEN;

        int totalRed = (int)(koinLeft / KOIN_RED);

        GateTaiXiuScript scriptGate = goGate.GetComponent<GateTaiXiuScript>();
        // Each chip gets 0.2 s more than the last, so the five chips above get 0, 0.2, 0.4, 0.6
        // and 0.8; TaiXiuFlyChip adds this to the flight time.
        float delay = 0;
        for (int i = 0; i < totalBlack; i++)
        {
            Vector2 point = scriptGate.GetRandomPointInGate();
            MakeChipFly(BTN_BLACK, point, scriptGate.mGateId, delay);
            delay += 0.2f;
        }

        for (int i = 0; i < totalOrange; i++)
        {
            Vector2 point = scriptGate.GetRandomPointInGate();
            MakeChipFly(BTN_ORANGE, point, scriptGate.mGateId, delay);
            delay += 0.2f;
        }

        for (int i = 0; i < totalGreen; i++)
        {
            Vector2 point = scriptGate.GetRandomPointInGate();
            MakeChipFly(BTN_GREEN, point, scriptGate.mGateId, delay);
            delay += 0.2f;
        }

        for (int i = 0; i < totalRed; i++)
        {
            Vector2 point = scriptGate.GetRandomPointInGate();
            MakeChipFly(BTN_RED, point, scriptGate.mGateId, delay);
            delay += 0.2f;
        }

    }

    /// <summary>
    /// Loads the prefab for the chip color from Resources, spawns it under this object at that
    /// color's button, stamps it with the color's value and sends it to pointGate; any unknown type
    /// is treated as black.
    /// </summary>
    private void MakeChipFly(int typeChip, Vector2 pointGate, int gateId, float delay = 0.1f)
    {
        string resName = "PrefabsTaiXiu/";
        Vector2 posChipStart = Vector2.zero;
        long KOIN_VALUE = KOIN_RED;
        if (typeChip == BTN_RED)
        {
            resName += "ChipFlyRed";
            posChipStart = mPosChipRed;
            KOIN_VALUE = KOIN_RED;
        }
        else if (typeChip == BTN_GREEN)
        {
            resName += "ChipFlyGreen";
            posChipStart = mPosChipGreen;
            KOIN_VALUE = KOIN_GREEN;
        }
        else if (typeChip == BTN_ORANGE)
        {
            resName += "ChipFlyOrange";
            posChipStart = mPosChipOrange;
            KOIN_VALUE = KOIN_ORANGE;
        }
        else if (typeChip == BTN_BLACK)
        {
            resName += "ChipFlyBlack";
            posChipStart = mPosChipBlack;
            KOIN_VALUE = KOIN_BLACK;
        }else{
            resName += "ChipFlyBlack";
            posChipStart = mPosChipBlack;
            KOIN_VALUE = KOIN_BLACK;
        }
        UnityEngine.Object objChip = Resources.Load(resName, typeof(UnityEngine.Object));
        GameObject goChip = NGUITools.AddChild(gameObject, (GameObject)objChip);
        TaiXiuFlyChip script = goChip.GetComponent<TaiXiuFlyChip>();
        script.mKoin = KOIN_VALUE;
        script.SetPosition(posChipStart);
        script.MoveToGate(pointGate, gateId, delay);
        // Tracked so the clear and cancel methods can reach it.
        mLstChip.Add(goChip);
    }

    public void ButtonDetailClick()
    {
        BemContext.GetInstance().session.TaiXiuXocDiaBauCuaGetHistoryDetail();
    }

    /// <summary>
    /// Feeds the panel the log list held by GameTaiXiu.
    /// </summary>
    public void ButtonLogClick()
    {
        mPanelLogTaiXiu.ShowPanel();
        mPanelLogTaiXiu.ShowLog(GameTaiXiu.mInstance.mLstTxLog);
    }

    public void ButtonCancelClick()
    {
        BemContext.GetInstance().session.TaiXiuCancelBet();
    }

    /// <summary>
    /// Cooldown state for rebet: set on a click, counted up in Update.
    /// </summary>
    private bool mOnCountDownRebet = false;
    private float mCountRebet = 0;

    private const int TIME_REBET = 3;
    /// <summary>
    /// Allows one rebet request per TIME_REBET seconds; a click during the cooldown only shows a
    /// toast with the wait time.
    /// </summary>
    public void ButtonReBetClick()
    {
        if (mOnCountDownRebet)
        {
            BemContext.GetInstance().mCurrentScence.ShowToastMessage("Đợi " + (int)TIME_REBET + "s để sử dụng lại chức năng này");
        }
        else
        {
            mOnCountDownRebet = true;
            mCountRebet = 0;
            BemContext.GetInstance().session.TaiXiuReBet();
        }
    }

    public void ButtonDoubleClick()
    {
        BemContext.GetInstance().session.TaiXiuDoubleBet();
    }

    void Update()
    {
        if (mOnCountDownRebet)
        {
            mCountRebet += Time.deltaTime;
            // The cooldown ends once more than 3 s of frame time has passed since the click.
            if (mCountRebet > TIME_REBET)
            {
                mOnCountDownRebet = false;
            }
        }
    }
}
