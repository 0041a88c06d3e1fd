/*
 * Runs a mini dice-betting panel. Start joins the session and builds two bet boxes, and from then
 * on server events passed to OnPanelDispatch are unpacked from flat lists of longs and strings
 * into labels, history, bet totals and pop-up panels. Round changes go through ShowGameState,
 * which ignores a repeat of the current state and otherwise restarts the countdown that Update
 * ticks down each frame. The betting, shaking and result states drive the bowl; the result state
 * waits in CheckShakeDoneToOpenBowl until shaking stops, then OpenTheBowl places the dice.
 * OnDestroy leaves the session that Start joined.
 */
using System.Collections;
using bem.proto;
using System.Collections.Generic;
using UnityEngine;

public class PanelTaiXiuMini : MonoBehaviour
{
    /// <summary>
    /// Round state codes. They are stored in mRoundState, passed to ShowGameState and compared with
    /// the raw state value at index 8 of a state update, so they must match the values the server
    /// sends.
    /// </summary>
    public const int TAIXIU_SHAKING = 249;
    public const int TAIXIU_RESULT = 247;
    public const int TAIXIU_DAT_CUA = 320;
    /// <summary>
    /// Format template; {0} is filled with the current mBalanceTaixiu when a bet button is pressed
    /// with too little balance.
    /// </summary>
    const string STR_NOT_ENOUGH_KOIN = "Koin chơi tài xỉu mini không đủ ({0} koin). Hãy rút koin từ tài khoản để chơi. Đồng ý?";
    public GameObject mGoBoxInfo;
    public GameObject mGoPointHide;
    public GameObject mGoPointShow;
    public GameObject mGoContent;
    public GameObject mGoBowl;
    public GameObject mGoPointOpenBowl;
    public GameObject mGoLblKoinFly;
    public GameObject mGoPointFlyKoin;
    /// <summary>
    /// Starts true and is set again in Awake. The info buttons (deposit, withdraw, top, history,
    /// help) do nothing while this is false.
    /// </summary>
    private bool mBoxInfoShow = true;
    /// <summary>
    /// Seconds left in the current state. -1 means no countdown has started yet. Update only
    /// decrements while it is above 0 and clamps it at 0, so the time label freezes at "0" until
    /// the next state change.
    /// </summary>
    private float mCountTimeCurrentState = -1;
    /// <summary>
    /// Captured in Start from the fly label's own position, so DelayFlyKoinUp can put the reused
    /// label back at its start before each flight.
    /// </summary>
    private Vector2 mPointKoinStart = Vector2.zero;
    /// <summary>
    /// Bowl's resting local position, captured in Start before anything moves the bowl. It is the
    /// origin for every shake.
    /// </summary>
    private Vector2 mPointBowl;
    private TaiXiuBowl mBowlScript;

    // Dice
    public GameObject[] mListGoDice;
    public GameObject[] mListDicePosition;

    // Dat cua
    public TaiXiuInfo mBoxTaiInfo;
    public TaiXiuInfo mBoxXiuInfo;

    public UILabel mLblPhien;
    public UILabel mLblBalance;
    public UILabel mLblRoundState;
    public UILabel mLblTime;
    /// <summary>
    /// Guards the result state so that whichever of RESULT_RECEIVED and LOG_RECEIVED arrives first
    /// opens the bowl, and the other does not. Cleared when a new betting round starts.
    /// </summary>
    private bool mOpenBowl = false;
    /// <summary>
    /// The three state durations, unpacked from one packed value in each STATE_UPDATED event and
    /// later used as countdowns when the matching state event arrives.
    /// </summary>
    private float mTimeDatCua;
    private float mTimeShake;
    private float mTimeResult;
    /// <summary>
    /// Balance used for betting, kept separate from the main account balance; only UpdateTxBalance
    /// writes it, so the label stays in sync.
    /// </summary>
    private long mBalanceTaixiu;
    /// <summary>
    /// -1 matches no state code, so the first ShowGameState call always applies.
    /// </summary>
    private int mRoundState = -1;

    public TaiXiuHistoryBox mBoxHistoryScript;

    public GameObjectPool mPoolTaiXiuBet;
    public GameObjectPool mPoolKoinFly;

    public GameObject mGoPointKoinTai;
    public GameObject mGoPointKoinXiu;

    public GameObject mGoPointBoxBetTai;
    public GameObject mGoPointBoxBetXiu;

    private GameObject mGoBoxBetTai;
    private GameObject mGoBoxBetXiu;

    /// <summary>
    /// Reset to 0 each time the betting state begins.
    /// </summary>
    float mTimeLastReturnListBet = 0;
    /// <summary>
    /// FIFO queue of bets waiting to be shown; AddFlyKoin() takes from the front.
    /// </summary>
    private List<TaiXiuBetInfo> mLstPendingBet = new List<TaiXiuBetInfo>(); // cached  bet info
    /// <summary>
    /// Created at the end of Start with a 0.1 interval calling AddFlyKoin(); it is null before
    /// Start, which is why Update checks it.
    /// </summary>
    CounterAction mCounterAddFlyKoin;
    float mTimeIntervalReturnListPlayerBet = 3;
    float mIntervalAddFlyBet = 0.5f;

    private void Awake()
    {
        // Places the info box at its shown point immediately, with no tween, before Start runs.
        SetBoxInfoVisibility(true);
    }

    // Use this for initialization
    void Start()
    {
        // Read before any shake or move so the bowl can always return to this point.
        mPointBowl = mGoBowl.transform.localPosition;
        mBowlScript = mGoBowl.GetComponent<TaiXiuBowl>();
        mBowlScript.mPointShake = mGoBowl.transform.localPosition;

        // Paired with TaiXiuMiniLeave in OnDestroy.
        BemContext.GetInstance().session.TaixiuMiniJoin();

        mBoxTaiInfo.SetTai();
        mBoxXiuInfo.SetXiu();

        // Both bet buttons stay hidden until ShowGameState enters the betting state.
        mBoxTaiInfo.HideButtonBet();
        mBoxXiuInfo.HideButtonBet();

        mPointKoinStart = mGoLblKoinFly.transform.localPosition;
        mGoLblKoinFly.SetActive(false);
        // The same label is reused for every result, so it must survive the end of its animation.
        mGoLblKoinFly.GetComponent<LabelKoinScript>().mDestroyAfterFinish = false;

        mPoolTaiXiuBet.SetPrefabPath("PrefabsTaiXiu/TaiXiuBet");
        mPoolKoinFly.SetPrefabPath("PrefabsTaiXiu/TaiXiuMiniFlyKoin");

        // One prefab is instantiated twice, once for each side. SetTai picks the side, and
        // mPanelTxMini gives the box a reference back to this panel. Both boxes start hidden until
        // a bet button toggles them.
        Object preload = Resources.Load("PrefabsTaiXiu/BoxTaiXiuBet", typeof(Object));
        mGoBoxBetTai = NGUITools.AddChild(mGoContent, (GameObject)preload);
        mGoBoxBetTai.transform.localPosition = mGoPointBoxBetTai.transform.localPosition;
        mGoBoxBetTai.GetComponent<TaiXiuBoxBet>().SetTai(true);
        mGoBoxBetTai.GetComponent<TaiXiuBoxBet>().mPanelTxMini = this;
        mGoBoxBetTai.SetActive(false);

        mGoBoxBetXiu = NGUITools.AddChild(mGoContent, (GameObject)preload);
        mGoBoxBetXiu.transform.localPosition = mGoPointBoxBetXiu.transform.localPosition;
        mGoBoxBetXiu.GetComponent<TaiXiuBoxBet>().SetTai(false);
        mGoBoxBetXiu.GetComponent<TaiXiuBoxBet>().mPanelTxMini = this;
        mGoBoxBetXiu.SetActive(false);

        // Fires AddFlyKoin every 0.1 on the counter's time scale, driven by Time.deltaTime in
        // Update.
        mCounterAddFlyKoin = new CounterAction(0.1f, AddFlyKoin);
    }

    void AddFlyKoin()
    {
        // An empty queue does nothing; otherwise at most one bet is shown per call.
        if (mLstPendingBet.Count > 0)
        {
            // Takes the oldest entry, starts its animation, then removes it, so bets appear in
            // arrival order.
            TaiXiuBetInfo item = mLstPendingBet[0];
            AddBetFlyRandomOnScreen(item.mName, item.mKoin, item.mIsTai);
            mLstPendingBet.RemoveAt(0);
        }
    }
    private void OnDestroy()
    {
        BemContext.GetInstance().session.TaiXiuMiniLeave();
    }
    // Update is called once per frame
    void Update()
    {
        // Update can run before Start has created the counter only in that window; the check
        // avoids a null call.
        if (mCounterAddFlyKoin != null)
        {
            mCounterAddFlyKoin.Update(Time.deltaTime);
        }
        if (mCountTimeCurrentState > 0)
        {
            mCountTimeCurrentState -= Time.deltaTime;
            if (mCountTimeCurrentState < 0)
            {
                mCountTimeCurrentState = 0;
            }
            // Floor shows whole seconds; for example 4.7 seconds left displays "4".
            mLblTime.text = Mathf.Floor(mCountTimeCurrentState) + "";
        }
    }
    /// <summary>
    /// Decodes a packed round result whose decimal digits are the three dice.
    /// </summary>
    public class TaixiuResult
    {
        public bool mIsTai = false;
        public int mIdRound = -1;
        public int mResultRound = -1;

        public TaixiuResult(int idRound, int result)
        {
            mIdRound = idRound;
            mResultRound = result;
            // Example: 356 gives dice 3, 5 and 6. The digits are read as hundreds, tens and units,
            // so each die must be a single digit.
            int firstDice = result / 100;
            int secondDice = result % 100 / 10;
            int thirdDice = result % 100 % 10;

            int totalPoint = firstDice + secondDice + thirdDice;
            // Totals of 11 and up count as Tài; for example 2+4+5 = 11 is Tài and 2+3+5 = 10 is
            // Xỉu. OpenTheBowl uses the same threshold.
            if (totalPoint >= 11)
            {
                mIsTai = true;
            }
            else
            {
                mIsTai = false;
            }
        }
    }

    /// <summary>
    /// One bet as queued in mLstPendingBet: player name, stake and side.
    /// </summary>
    public class TaiXiuBetInfo
    {
        public long mKoin = 0;
        public bool mIsTai = false;
        public string mName = string.Empty;

        public TaiXiuBetInfo(string name, long koin, bool isTai)
        {
            mName = name;
            mKoin = koin;
            mIsTai = isTai;
        }
    }
    /// <summary>
    /// Player Do action
    /// </summary>
    public void PlayerBetTai(long koin)
    {
        // Adds the player's own stake to the Tài box's private total.
        mBoxTaiInfo.AddPrivateKoin(koin);
    }

    public void PlayerBetXiu(long koin)
    {
        mBoxXiuInfo.AddPrivateKoin(koin);
    }

    public void AddBetFlyRandomOnScreen(string name, long koin, bool isTai)
    {
        // Each bet comes from the pool and starts at the content origin. It then animates through
        // a point above a random end point near the bottom of a 640-unit-high frame.
        GameObject goBet = mPoolTaiXiuBet.GetGameObject(mGoContent);
        goBet.SetActive(true);
        TaiXiuBet script = goBet.GetComponent<TaiXiuBet>();
        script.mPool = mPoolTaiXiuBet;
        script.mPanelTxMini = this;
        script.SetInfo(name, koin, isTai);
        script.SetPosition(Vector2.zero);
        Vector2 toPos = new Vector2();

		int height = 640;
        // With height 640: y = -320 plus a random value between 32 and 64, so roughly -288 to
        // -256.
        toPos.y = -height/2 + RallatorUtil.GetRandomInt(height/20, 2 * height / 20);
        // (int)(320 * 1.2f) = 384, so x is drawn between -384 and 384.
        int delta = (int)(height / 2 * 1.2f);
        toPos.x = RallatorUtil.GetRandomInt(-delta, delta);

        // The middle point sits 128 to 160 units above the end point, giving the arc DoAnimation
        // plays.
        float delteMiddle = RallatorUtil.GetRandomInt(height / 5, height / 4);
        Vector2 middlePos = toPos + new Vector2(0, delteMiddle);
        script.DoAnimation(toPos, middlePos);
    }
    public void ButtonCloseClick()
    {
        // Destroying the panel triggers OnDestroy, which leaves the session.
        Destroy(gameObject);
    }

    /// <summary>
    /// Snaps without animation and does not touch StaticData, unlike the button toggle below.
    /// </summary>
    public void SetBoxInfoVisibility(bool show)
    {
        mBoxInfoShow = show;

        if (show)
        {
            mGoBoxInfo.transform.localPosition = mGoPointShow.transform.localPosition;
        }
        else
        {
            mGoBoxInfo.transform.localPosition = mGoPointHide.transform.localPosition;
        }

    }
    /// <summary>
    /// Toggles the info box with a 0.2 second linear tween and records the choice in
    /// StaticData.mTxMiniExpandBoxInfo.
    /// </summary>
    public void ButtonShowHideBoxInfoClick()
    {
        if (mBoxInfoShow)
        {
            iTweenHelper.MoveGameObject(mGoBoxInfo, mGoPointHide.transform.localPosition, 0.2f, iTween.EaseType.linear);
            mBoxInfoShow = false;
            StaticData.mTxMiniExpandBoxInfo = false;
        }
        else
        {
            iTweenHelper.MoveGameObject(mGoBoxInfo, mGoPointShow.transform.localPosition, 0.2f, iTween.EaseType.linear);
            mBoxInfoShow = true;
            StaticData.mTxMiniExpandBoxInfo = true;
        }
    }
    public void ButtonBlockerKoinTransferClick()
    {
    }
    /// <summary>
    /// Takes a pooled coin, places it at the given position and sends it to the Tài or Xỉu
    /// collection point, passing the amount and side along.
    /// </summary>
    public void AddFlyKoin(Vector2 position, long koin, bool isTai)
    {
        GameObject goKoin = mPoolKoinFly.GetGameObject(mGoContent);
        goKoin.SetActive(true);
        TaiXiuMiniFlyKoin script = goKoin.GetComponent<TaiXiuMiniFlyKoin>();
        script.mPool = mPoolKoinFly;
        script.mPanelTxMini = this;
        script.SetPosition(position);
        if (isTai)
        {
            script.MoveToPoint(mGoPointKoinTai.transform.localPosition, koin, true);
        }
        else
        {
            script.MoveToPoint(mGoPointKoinXiu.transform.localPosition, koin, false);
        }

    }
    public void AddKoin(long koinValue, bool isTai)
    {
        // Amounts arriving outside the betting state are dropped, so totals can only grow while
        // bets are open.
        if (mRoundState == TAIXIU_DAT_CUA)
        {
            if (isTai)
            {
                mBoxTaiInfo.AddTotalKoin(koinValue);
            }
            else
            {
                mBoxXiuInfo.AddTotalKoin(koinValue);
            }
        }
    }
    public void ButtonNhapKoinClick()
    {
        // Opens the transfer panel in deposit mode with both the mini-game balance and the main
        // balance. It is also reached from the low-balance confirm box.
        if (mBoxInfoShow)
        {
            GameObject root = GameObject.Find("UI Root");
            Object preload = Resources.Load("PanelTxMiniTransferKoin", typeof(Object));
            GameObject goPanel = NGUITools.AddChild(root, (GameObject)preload);
            goPanel.GetComponent<PanelTxMiniTransferKoin>().SetModeNhapKoin(mBalanceTaixiu, BemContext.GetInstance().balance);
        }
    }
    public void ButtonRutKoinClick()
    {
        if (mBoxInfoShow)
        {
            // A zero or negative balance shows a toast instead of the withdraw panel.
            if (mBalanceTaixiu <= 0)
            {
                BemContext.GetInstance().mCurrentScence.ShowToastMessage("Không có Koin trong tài xỉu");
            }
            else
            {
                GameObject root = GameObject.Find("UI Root");
                Object preload = Resources.Load("PanelTxMiniTransferKoin", typeof(Object));
                GameObject goPanel = NGUITools.AddChild(root, (GameObject)preload);
                goPanel.GetComponent<PanelTxMiniTransferKoin>().SetModeRutKoin(mBalanceTaixiu, BemContext.GetInstance().balance);
            }
        }
    }
    public void ButtonTopClick()
    {
        if (mBoxInfoShow)
        {
            // Only sends a request; the list is shown when EVENT_TX_MINI_TOP_KOIN_RECEIVED comes
            // back.
            BemContext.GetInstance().session.TaiXiuMiniGetTopKoinPlayer();
        }
    }
    public void ButtonHistoryClick()
    {
        if (mBoxInfoShow)
        {
            // Only sends a request; the log is shown on EVENT_TX_MINI_PLAYER_LOG_RECEIVED.
            BemContext.GetInstance().session.TaiXiuMiniGetPlayerLog();
        }
    }
    public void ButtonHelpClick()
    {
        if (mBoxInfoShow)
        {
            // The help text comes back through EVENT_HELP_GAME_TX_MINI.
            BemContext.GetInstance().session.RequestHelp("taixiusv");
        }
    }

    public void TestShowResult(int[] result)
    {
        // Needs exactly three dice values; anything else is ignored.
        if (result == null || result.Length != 3)
        {
            return;
        }
        foreach (GameObject dice in mListGoDice)
        {
            dice.SetActive(false);
        }
        // Hides the dice and shakes, then the coroutine opens the bowl once shaking has stopped.
        mBowlScript.Shake(mPointBowl, 20);
        StartCoroutine(CheckShakeDoneToOpenBowl(result));
    }

    /// <summary>
    /// Waits one frame before each check, so at least one frame passes even if the bowl is already
    /// still. It then runs OpenTheBowl to completion before ending.
    /// </summary>
    IEnumerator CheckShakeDoneToOpenBowl(int[] result)
    {
        bool done = false;
        while (!done)
        {
            yield return null;
            if (!mBowlScript.mOnShake)
            {
                done = true;
                yield return StartCoroutine(OpenTheBowl(result));
            }
        }
    }

    IEnumerator OpenTheBowl(int[] result)
    {
        // After a half-second pause the bowl slides to the open point over 1 second while the dice
        // are laid out.
        yield return new WaitForSeconds(0.5f);
        SoundMng.GetInstance().PlaySoundDiceOpen();
        mBowlScript.MoveTo(mGoPointOpenBowl.transform.localPosition, 1, iTween.EaseType.easeOutCirc);
        Vector2[] arrPosDice = new Vector2[3];
        // Picks one random dice layout; each layout object must have children named Point1, Point2
        // and Point3, or Find returns null and reading the position fails.
        int idx = RallatorUtil.GetRandomInt(0, mListDicePosition.Length - 1);
        GameObject mGoDicePos = mListDicePosition[idx];
        for (int i = 0; i < 3; i++)
        {
            Vector2 tmpPos = mGoDicePos.transform.Find("Point" + (i + 1)).localPosition;
            arrPosDice[i] = tmpPos;
        }
        int count = 0;
        // Example: dice 1, 4, 5 total 10, so the Xỉu box blinks; dice 2, 4, 5 total 11, so the Tài
        // box blinks.
        int totalPoint = result[0] + result[1] + result[2];
        if (totalPoint >= 11)
        {
            mBoxTaiInfo.BlinkGoldFrame();
            mLblRoundState.text = "Tài";
        }
        else
        {
            mBoxXiuInfo.BlinkGoldFrame();
            mLblRoundState.text = "Xỉu";
        }
        // count indexes both the three positions and the three results, so mListGoDice may hold at
        // most three dice.
        foreach (GameObject goDice in mListGoDice)
        {
            goDice.SetActive(true);
            goDice.transform.localPosition = arrPosDice[count];
            goDice.GetComponent<DiceMini>().SetDiceValue(result[count]);
            count++;
        }
    }
    public void OnPanelDispatch(KEvent kEvent)
    {
        // Each case casts dataObject to the type that event carries; a mismatched type throws at
        // the cast.
        switch (kEvent.eventId)
        {
            case (int)BemConstants.EVENT_HELP_GAME_TX_MINI:
                {
                    CommonString cmd = (CommonString)kEvent.dataObject;
                    GameObject root = GameObject.Find("UI Root");
                    Object preload = Resources.Load("PanelHelpTaiXiuMini", typeof(Object));
                    GameObject goHelpTxMini = NGUITools.AddChild(root, (GameObject)preload);
                    goHelpTxMini.GetComponent<PanelHelpTaiXiuMini>().SetTextHelp(cmd.value);
                    break;
                }
            case (int)BemConstants.EVENT_TX_MINI_TOP_KOIN_RECEIVED:
                {
                    CommonVectorValue cmd = (CommonVectorValue)kEvent.dataObject;
                    List<string> lstNames = cmd.lstStringValue;
                    List<long> lstCommon = cmd.lstIntValue;
                    List<PanelTopTaiXiuMini.TopPlayerTaiXiu> lst = new List<PanelTopTaiXiuMini.TopPlayerTaiXiu>();
                    // The ints hold a rank and koin pair for each name; for example, 2 names need
                    // 4 longs [rank0, koin0, rank1, koin1]. Any other length shows no panel.
                    if (lstCommon.Count == lstNames.Count * 2)
                    {
                        int count = lstNames.Count;
                        for (int idx = 0; idx < count; idx++)
                        {
                            int rank = (int)lstCommon[idx * 2];
                            long koin = lstCommon[idx * 2 + 1];
                            string name = lstNames[idx];
                            PanelTopTaiXiuMini.TopPlayerTaiXiu item = new PanelTopTaiXiuMini.TopPlayerTaiXiu(rank, name, koin);
                            lst.Add(item);
                        }
                        GameObject root = GameObject.Find("UI Root");
                        Object preload = Resources.Load("PanelTopTaiXiuMini", typeof(Object));
                        GameObject goPanelTop = NGUITools.AddChild(root, (GameObject)preload);
                        goPanelTop.GetComponent<PanelTopTaiXiuMini>().ShowTop(lst);
                    }
                    break;
                }
            case (int)BemConstants.EVENT_TX_MINI_PLAYER_LOG_RECEIVED:
                {
                    CommonVectorValue cmd = (CommonVectorValue)kEvent.dataObject;
                    List<string> lstNames = cmd.lstStringValue;
                    List<long> lstCommon = cmd.lstIntValue;
                    List<PanelLogTaiXiuMini.LogTaiXiu> lst = new List<PanelLogTaiXiuMini.LogTaiXiu>();
                    // Eight longs make one entry, and integer division drops a partial tail. Entry
                    // idx reads offsets 1, 2, 4, 5 and 6 of its block and strings idx*3 and
                    // idx*3+1. For example, entry 1 reads longs 9, 10, 12, 13 and 14 and strings 3
                    // and 4.
                    int lstCount = lstCommon.Count / 8;

                    for (int idx = 0; idx < lstCount; idx++)
                    {
                        int orderIdRound = (int)lstCommon[idx * 8 + 1];
                        long time = lstCommon[idx * 8 + 2];
                        long koin = lstCommon[idx * 8 + 4];
                        long profit = lstCommon[idx * 8 + 5];
                        long result = lstCommon[idx * 8 + 6];
                        string betString = lstNames[idx * 3];
                        string winString = lstNames[idx * 3 + 1];
                        string timeString = string.Empty;
                        System.DateTime dt = RallatorUtil.ConvertLongToDateTime(time);
                        // "hh" is a 12-hour hour; the time and the date go on separate lines.
                        timeString = dt.ToString("hh:mm \n yyyy/MM/dd");
                        PanelLogTaiXiuMini.LogTaiXiu item = new PanelLogTaiXiuMini.LogTaiXiu("#" + orderIdRound, timeString, betString, winString, result, profit, koin);
                        lst.Add(item);
                    }
                    GameObject root = GameObject.Find("UI Root");
                    Object preload = Resources.Load("PanelLogTaiXiuMini", typeof(Object));
                    GameObject goPanelLog = NGUITools.AddChild(root, (GameObject)preload);
                    goPanelLog.GetComponent<PanelLogTaiXiuMini>().ShowLog(lst);
                    break;
                }
            case (int)BemConstants.EVENT_TX_MINI_STATE_UPDATED:
                {
                    CommonVectorValue cmd = (CommonVectorValue)kEvent.dataObject;
                    List<string> lstNames = cmd.lstStringValue;
                    List<long> lstCommon = cmd.lstIntValue;
                    // Fixed layout: 0 packed durations, 1 session id, 2–3 round ids, 4–7 koin
                    // totals, 8 state, 9 elapsed time in ms, 10 balance.
                    long currentTime = lstCommon[0];
                    int taiXiuId = (int)lstCommon[1];
                    mLblPhien.text = "Phiên: " + taiXiuId;
                    int IdRoundCurrent = (int)lstCommon[2];
                    int idRound = (int)lstCommon[3];
                    long koinTai = lstCommon[4];
                    long koinTaiServer = lstCommon[5];
                    long koinXiu = lstCommon[6];
                    long koinXiuServer = lstCommon[7];
                    int roundState = (int)lstCommon[8];
                    // Milliseconds to seconds; for example 15000 becomes 15.0.
                    float roundCurrentTime = ((float)lstCommon[9]) / 1000;
                    UpdateTxBalance(lstCommon[10]);
                    // Integer division runs before assignment. For example, 45010005 gives betting
                    // 45, shaking (10005 / 1000) = 10 and result 5. These values later seed the
                    // per-state countdown.
                    mTimeDatCua = currentTime / 1000000;
                    mTimeShake = (currentTime % 1000000) / 1000;
                    mTimeResult = currentTime % 1000;

                    int resultRoundLast = -1;
                    long sessionIdLast = 0;
                    // Extra values are history pairs followed by one session id. For example, with
                    // 16 values the pairs are at 11–12 and 13–14 and index 15 is the session id.
                    if (lstCommon.Count > 11)
                    {
                        List<TaixiuResult> lstLastResult = new List<TaixiuResult>();
                        /*
                         -round's id1
                         -result1
                         -round's id2
                         -result2
                         ...
                         -round's idx
                         -resultx
                         -sessionid*/
                        for (int idx = 11; idx < lstCommon.Count - 1; idx += 2)
                        {
                            int tmpIdRound = (int)lstCommon[idx];
                            int result = (int)lstCommon[idx + 1];
                            lstLastResult.Add(new TaixiuResult(tmpIdRound, result));
                        }
                        sessionIdLast = lstCommon[lstCommon.Count - 1];
                        if (lstLastResult.Count > 0)
                        {
                            // The newest result is passed to ShowGameState, so a panel that opens
                            // during the result state can still show the dice.
                            resultRoundLast = lstLastResult[lstLastResult.Count - 1].mResultRound;
                        }
                        mBoxHistoryScript.ShowHistory(lstLastResult);
                    }
                    ShowGameState(roundState, roundCurrentTime, resultRoundLast);
                    mBoxTaiInfo.SetDataOld(IdRoundCurrent, koinTai, koinTaiServer);
                    mBoxXiuInfo.SetDataOld(idRound, koinXiu, koinXiuServer);
                    // While bets are open, a positive value at index 4 hides the Xỉu button and a
                    // positive value at index 6 hides the Tài button.
                    if (roundState == TAIXIU_DAT_CUA)
                    {
                        if (koinTai > 0)
                        {
                            mBoxXiuInfo.HideButtonBet();
                        }
                        if (koinXiu > 0)
                        {
                            mBoxTaiInfo.HideButtonBet();
                        }
                    }
                    break;
                }
            case (int)BemConstants.EVENT_TX_MINI_START_SHAKING_RECEIVED:
                {
                    // Closes any open bet box; the countdown uses the shaking time from the last
                    // state update.
                    mGoBoxBetTai.SetActive(false);
                    mGoBoxBetXiu.SetActive(false);
                    ShowGameState(TAIXIU_SHAKING, mTimeShake);
                    break;
                }
            case (int)BemConstants.EVENT_TX_MINI_DAT_CUA_REQUEST_RECEIVED:
                {
                    // Clearing the flag here lets the coming round's result open the bowl again.
                    mOpenBowl = false;
                    CommonVectorValue cmd = (CommonVectorValue)kEvent.dataObject;
                    List<long> lstCommon = cmd.lstIntValue;
                    long currentId = lstCommon[0];
                    mLblPhien.text = "Phiên: " + currentId;
                    ShowGameState(TAIXIU_DAT_CUA, mTimeDatCua);
                    break;
                }
            case (int)BemConstants.EVENT_TX_MINI_RESULT_RECEIVED:
                {
                    GambPlayerResult cmd = (GambPlayerResult)kEvent.dataObject;
                    long money = cmd.money;
                    long balance = cmd.balance;
                    int point = cmd.point;

                    // Balance and fly label update after 2 seconds. The bowl opens only if no log
                    // event has already opened it this round, and point becomes the dice to show.
                    StartCoroutine(DelayFlyKoinUp(money, balance, 2));
                    if (!mOpenBowl)
                    {
                        ShowGameState(TAIXIU_RESULT, mTimeResult, point);
                        mOpenBowl = true;
                    }
                    break;
                }
            case (int)BemConstants.EVENT_TX_MINI_LOG_RECEIVED:
                {
                    CommonVectorValue cmd = (CommonVectorValue)kEvent.dataObject;
                    List<string> lstNames = cmd.lstStringValue;
                    List<long> lstCommon = cmd.lstIntValue;
                    // Values before the last are id and result pairs. For example, [id1, r1, id2,
                    // r2, point] makes two entries and the loop stops at index 4. At least one
                    // value must be present, because the last is always read as the result.
                    if(lstCommon.Count > 1)
                    {
                        List<TaixiuResult> lstLastResult = new List<TaixiuResult>();
                        /*
                         -round's id1
                         -result1
                         -round's id2
                         -result2
                         ...
                         -round's idx
                         -resultx
                         */
                        for (int idx = 0; idx < lstCommon.Count - 1; idx += 2)
                        {
                            int tmpIdRound = (int)lstCommon[idx];
                            int result = (int)lstCommon[idx + 1];
                            lstLastResult.Add(new TaixiuResult(tmpIdRound, result));
                        }
                        Debug.Log("-------- Lst log return :" + lstLastResult.Count);
                        mBoxHistoryScript.ShowHistory(lstLastResult);
                    }
                    int point = (int)lstCommon[lstCommon.Count - 1];
                    if (!mOpenBowl)
                    {
                        ShowGameState(TAIXIU_RESULT, mTimeResult, point);
                        mOpenBowl = true;
                    }
                    break;
                }
            case (int)BemConstants.EVENT_TX_MINI_KOIN_TRANSFER_DONE: // cash in and out
                {
                    CommonVectorValue cmd = (CommonVectorValue)kEvent.dataObject;
                    List<long> lstCommon = cmd.lstIntValue;
                    long balanceTaiXiu = lstCommon[0];
                    string CashInOrOut = string.Empty;
                    // A higher new balance means a deposit. An equal or lower one shows the
                    // withdrawal message.
                    if (balanceTaiXiu > mBalanceTaixiu)
                    {
                        CashInOrOut = "Nhập Koin thành công";
                    }
                    else
                    {
                        CashInOrOut = "Rút Koin thành công";
                    }
                    BemContext.GetInstance().mCurrentScence.ShowToastMessage(CashInOrOut);
                    UpdateTxBalance(balanceTaiXiu);
                    // Index 1 replaces the main account balance.
                    BemContext.GetInstance().balance = lstCommon[1];
                    break;
                }
            case (int)BemConstants.EVENT_TX_MINI_DAT_CUA_DONE:
                {
                    CommonVectorValue cmd = (CommonVectorValue)kEvent.dataObject;
                    List<long> lstCommon = cmd.lstIntValue;
                    int isTai = (int)lstCommon[0];
                    long money = lstCommon[1];
                    long totalMoneyTai = lstCommon[2];
                    long totalMoneyXiu = lstCommon[3];
                    int totalMoneyTaiServer = (int)lstCommon[4];
                    int totalMoneyXiuServer = (int)lstCommon[5];
                    UpdateTxBalance(lstCommon[6]);
                    long moneyUserTotal = (int)lstCommon[7];
                    long MoneyUserTotalTai = 0;
                    long MoneyUserTotalXiu = 0;
                    // isTai 0 means a Xỉu bet. The player's amount is credited only to the chosen
                    // side, and the other side gets 0.
                    if (isTai == 0)
                    {
                        MoneyUserTotalXiu = money;
                    }
                    else
                    {
                        MoneyUserTotalTai = money;
                    }
                    string tmpName = string.Empty;
                    string bcUsername = BemContext.GetInstance().username;
                    string bcScreenname = BemContext.GetInstance().screenname;
                    if(bcScreenname != null &&bcScreenname != string.Empty)    
                        tmpName = bcScreenname;
                    else tmpName = bcUsername;
                    mBoxTaiInfo.SetDataOld(totalMoneyTaiServer, MoneyUserTotalTai, totalMoneyTai);
                    mBoxXiuInfo.SetDataOld(totalMoneyXiuServer, MoneyUserTotalXiu, totalMoneyXiu);
                    // Mirrors the rule in the state update: after betting on one side, the
                    // opposite side's button is hidden.
                    if (isTai == 0)
                    {
                        mBoxTaiInfo.HideButtonBet();
                    }
                    else
                    {
                        mBoxXiuInfo.HideButtonBet();
                    }
                    SoundMng.GetInstance().PlaySoundChipStack();
                    break;
                }
            case (int)BemConstants.EVENT_TX_MINI_PHIEN_DETAIL_RECEIVED:
                {
                    CommonVectorValue cmd = (CommonVectorValue)kEvent.dataObject;
                    List<string> lstNames = cmd.lstStringValue;
                    List<long> lstCommon = cmd.lstIntValue;
                    List<PanelDetailPhienTaiXiuMini.DetailTaiXiu> lstTai = new List<PanelDetailPhienTaiXiuMini.DetailTaiXiu>();
                    List<PanelDetailPhienTaiXiuMini.DetailTaiXiu> lstXiu = new List<PanelDetailPhienTaiXiuMini.DetailTaiXiu>();
                    int orderPlayer = (int)lstCommon[0];
                    List<long> lstCommonTai = new List<long>();
                    List<long> lstCommonXiu = new List<long>();
                    int idxCommaTaiXiu = 0;
                    // Int layout: index 0 is passed as the first argument to ShowPhienDetail, then
                    // Tài triples, a -1 separator, then Xỉu triples. For example, [7, t1, k1, r1,
                    // -1, t2, k2, r2] gives one triple per side. If no -1 exists, the index stays
                    // 0, no Tài triples are taken, and everything from index 1 goes to Xỉu.
                    for (int i = 1; i < lstCommon.Count; i++)
                    {
                        if (lstCommon[i] == -1)
                        {
                            idxCommaTaiXiu = i;
                            break;
                        }
                    }
                    for (int i = 1; i < idxCommaTaiXiu; i++)
                    {
                        lstCommonTai.Add(lstCommon[i]);
                    }
                    for (int i = idxCommaTaiXiu + 1; i < lstCommon.Count; i++)
                    {
                        lstCommonXiu.Add(lstCommon[i]);
                    }
                    List<string> lstUsernamesTai = new List<string>();
                    List<string> lstUsernamesXiu = new List<string>();

                    idxCommaTaiXiu = 0;
                    // Names use the string "-1" as the separator. If it is missing, no Tài names
                    // are taken and Xỉu names start at index 1.
                    for (int i = 0; i < lstNames.Count; i++)
                    {
                        if (lstNames[i] == (-1 + string.Empty))
                        {
                            idxCommaTaiXiu = i;
                            break;
                        }
                    }
                    for (int i = 0; i < idxCommaTaiXiu; i++)
                    {
                        lstUsernamesTai.Add(lstNames[i]);
                    }
                    for (int i = idxCommaTaiXiu + 1; i < lstNames.Count; i++)
                    {
                        lstUsernamesXiu.Add(lstNames[i]);
                    }

                    // The number of names drives each loop, so each name needs three longs on its
                    // side or the indexing runs out of range.
                    int countTai = lstUsernamesTai.Count;
                    for (int idx = 0; idx < countTai; idx++)
                    {
                        long time = lstCommonTai[idx * 3];
                        long koin = lstCommonTai[idx * 3 + 1];
                        long result = lstCommonTai[idx * 3 + 2];
                        string name = lstUsernamesTai[idx];
                        System.DateTime dt = RallatorUtil.ConvertLongToDateTime(time);
                        // Only hour and minute are shown in the detail rows.
                        string timeString = dt.ToString("hh:mm");
                        PanelDetailPhienTaiXiuMini.DetailTaiXiu item = new PanelDetailPhienTaiXiuMini.DetailTaiXiu(timeString, name, koin, result);
                        lstTai.Add(item);
                    }

                    int countXiu = lstUsernamesXiu.Count;
                    for (int idx = 0; idx < countXiu; idx++)
                    {
                        long time = lstCommonXiu[idx * 3];
                        long koin = lstCommonXiu[idx * 3 + 1];
                        long result = lstCommonXiu[idx * 3 + 2];
                        string name = lstUsernamesXiu[idx];
                        System.DateTime dt = RallatorUtil.ConvertLongToDateTime(time);
                        string timeString = dt.ToString("hh:mm");
                        PanelDetailPhienTaiXiuMini.DetailTaiXiu item = new PanelDetailPhienTaiXiuMini.DetailTaiXiu(timeString, name, koin, result);
                        lstXiu.Add(item);
                    }
                    GameObject root = GameObject.Find("UI Root");
                    Object preload = Resources.Load("PanelDetailPhienTaiXiuMini", typeof(Object));
                    GameObject goPanelDetail = NGUITools.AddChild(root, (GameObject)preload);
                    goPanelDetail.GetComponent<PanelDetailPhienTaiXiuMini>().ShowPhienDetail(orderPlayer, lstTai, lstXiu);
                    break;
                }

            case (int)BemConstants.EVENT_TX_MINI_LIST_PLAYER_BET_RECEIVED:
                {
                    // Received but not acted on here.
                    break;
                }
        }
    }

    public void BetTaiClick()
    {
        // Below 1000 koin a confirm box offers a deposit. Otherwise the button toggles the Tài bet
        // box and refreshes its balance each time it opens. For example, 800 shows the confirm box
        // and 1500 opens the box.
        long minKoin = 1000;
        if (mBalanceTaixiu < minKoin)
        {
            BemContext.GetInstance().mCurrentScence.ShowConfirmBox(11,
                new ConfirmBoxCallback(ConfirmNhapKoinClose),
                string.Format(STR_NOT_ENOUGH_KOIN, mBalanceTaixiu));
        }
        else if (!mGoBoxBetTai.activeSelf)
        {
            mGoBoxBetTai.SetActive(true);
            mGoBoxBetTai.GetComponent<TaiXiuBoxBet>().SetInfo(mBalanceTaixiu);
        }
        else
        {
            mGoBoxBetTai.SetActive(false);
        }
    }
    public void BetXiuClick()
    {
        // Same rule as BetTaiClick, applied to the Xỉu bet box.
        long minKoin = 1000;
        if (mBalanceTaixiu < minKoin)
        {
            BemContext.GetInstance().mCurrentScence.ShowConfirmBox(11,
                new ConfirmBoxCallback(ConfirmNhapKoinClose),
                string.Format(STR_NOT_ENOUGH_KOIN, mBalanceTaixiu));
        }
        else if (!mGoBoxBetXiu.activeSelf)
        {
            mGoBoxBetXiu.SetActive(true);
            mGoBoxBetXiu.GetComponent<TaiXiuBoxBet>().SetInfo(mBalanceTaixiu);
        }
        else
        {
            mGoBoxBetXiu.SetActive(false);
        }
    }
    public void ConfirmNhapKoinClose(int boxId, bool yesClick)
    {
        // Only a yes answer opens the deposit panel; the box id is ignored.
        if (yesClick)
        {
            ButtonNhapKoinClick();
        }
    }

    #region Effect
    /// <summary>
    /// The single place that changes mBalanceTaixiu, so the label always matches it.
    /// </summary>
    void UpdateTxBalance(long koin)
    {
        mBalanceTaixiu = koin;
        mLblBalance.text = RallatorUtil.FormatCurrency(mBalanceTaixiu);
    }

    IEnumerator DelayFlyKoinUp(long koin, long balance, float delay)
    {
        // Delay is 2 seconds when called from the result event. The balance updates first, then
        // the reused label is reset in position and alpha and reactivated before it flies.
        yield return new WaitForSeconds(delay);
        UpdateTxBalance(balance);
        SoundMng.GetInstance().PlaySoundKoinPourOut();
        mGoLblKoinFly.transform.localPosition = mPointKoinStart;
        mGoLblKoinFly.GetComponent<UILabel>().alpha = 1;
        mGoLblKoinFly.SetActive(true);
        LabelKoinScript cs = mGoLblKoinFly.GetComponent<LabelKoinScript>();
        cs.SetKoin(koin);
        cs.MoveTo(mGoPointFlyKoin.transform.localPosition);
    }

    void ShowGameState(int state, float countCurrentStateTime, int resultLastRound = -1)
    {
        // A repeated state is ignored and its countdown is not restarted, so duplicate events from
        // the server do not reset the timer or replay the animations.
        if (mRoundState == state)
        {
            return;
        }
        mRoundState = state;
        mCountTimeCurrentState = countCurrentStateTime;
        switch (mRoundState)
        {
            case (int)PanelTaiXiuMini.TAIXIU_RESULT:
                {
                    mBoxTaiInfo.HideButtonBet();
                    mBoxXiuInfo.HideButtonBet();

                    mLblRoundState.text = "Kết quả";
                    // resultLastRound only matters here. The packed value becomes three dice, and
                    // the bowl stops shaking before the wait-and-open coroutine starts.
                    int[] arr = RallatorUtil.GetDiceValueFromInt(resultLastRound);
                    mBowlScript.StopShaking();
                    StartCoroutine(CheckShakeDoneToOpenBowl(arr));
                    break;
                }
            case (int)PanelTaiXiuMini.TAIXIU_DAT_CUA:
                {
                    mBoxTaiInfo.ShowButtonBet();
                    mBoxXiuInfo.ShowButtonBet();
                    // Clears both boxes for the new round and slides the bowl back to its start
                    // point with a sound.
                    mBoxTaiInfo.Reset();
                    mBoxXiuInfo.Reset();
                    mTimeLastReturnListBet = 0;
                    SoundMng.GetInstance().PlaySoundPlateSlide();
                    mBowlScript.MoveToInitPoint();
                    mLblRoundState.text = "Đặt cửa";
                    break;
                }
            case (int)PanelTaiXiuMini.TAIXIU_SHAKING:
                {
                    mBoxTaiInfo.HideButtonBet();
                    mBoxXiuInfo.HideButtonBet();
                    // Bet buttons close and each box records its server amount before the shake.
                    // The dice are hidden, then the bowl shakes with argument -1.
                    mBoxTaiInfo.SetKoinServerBeforeShaking();
                    mBoxXiuInfo.SetKoinServerBeforeShaking();
                    foreach (GameObject dice in mListGoDice)
                    {
                        dice.SetActive(false);
                    }
                    mBowlScript.Shake(mPointBowl, -1);
                    mLblRoundState.text = "Lắc";
                    break;
                }
        }
    }

    #endregion

}
