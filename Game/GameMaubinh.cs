/*
 * A Unity scene controller for a card table that extends Gamb4Scene. Start lays out the table: it
 * reads the player list and blind from StaticData, maps server seats to client positions around
 * the local user, builds the deck, bottom-hand, round-timer and effect panels, and picks the
 * action buttons. From then on, server events arrive through OnDispatch, which updates the shared
 * player list, host name and play flags and moves card views between their phases. Some results
 * are drawn after a delay by the ShowResultCompareChi and ShowGameResult coroutines. Button clicks
 * go through ButtonActionClick, which sends requests on the session; their replies come back as
 * later events.
 */
using System.Collections;
using UnityEngine;

using System;
using bem.proto;
using System.Collections.Generic;

public class GameMaubinh : Gamb4Scene
{
    /// <summary>
    /// Forced to false again in SetupLayoutBinh, so the TestGame coroutine only runs if that
    /// assignment changes.
    /// </summary>
    bool mTestGame = false;

    /// <summary>
    /// Shared player list taken from StaticData.listPlayer; joins add to it and table leaves remove
    /// from it. Every lookup by username or client position scans it in order and returns the first
    /// match.
    /// </summary>
    protected System.Collections.ArrayList mArrMbPlayer;
    /// <summary>
    /// Card views for every seat. The code sends a player's cards here unless the player sits at
    /// client position 6.
    /// </summary>
    protected MaubinhDeck mDeck;
    /// <summary>
    /// Card panel for client position 6, which the code treats as the local user's own 13 cards. It
    /// also supplies the card ids sent when arranging is finished or reopened.
    /// </summary>
    protected CardMaubinh6h mCard6h;

    /// <summary>
    /// Current table stake, shown in the table info line; SetupLayoutBinh falls back to 1000 when
    /// it is zero or negative.
    /// </summary>
    protected long mTableBlind;

    private readonly int DEPTH_DECK = 10;
    private readonly int DEPTH_CARD_6h = 14;
    /// <summary>
    /// Panel depth for the effect layer. In NGUI a higher depth draws on top, so effects sit above
    /// the deck (3) and the bottom hand (4).
    /// </summary>
    private readonly int DEPTH_EFFECT = 50;

    //players acition group
    private readonly int GROUP_START = 0;

    /// <summary>
    /// Ids for the action button groups, registered with their buttons in CreateActionGroup and
    /// switched with SetActiveGroup as the round moves on.
    /// </summary>
    private readonly int GROUP_READY = 1;
    private readonly int GROUP_NOT_READY = 2;
    private readonly int GROUP_END_GAME = 4;
    private readonly int GROUP_NONE = -1;
    private readonly int GROUP_ARRANGE_DONE = 5;
    private readonly int GROUP_ARRANGE = 6;
    private readonly int GROUP_COMPARE_CHI = 7;

    /// <summary>
    /// Button ids; ButtonActionClick matches these same values as integer literals (1, 2, 3, 4, 5,
    /// 7, 8).
    /// </summary>
    private readonly int ACTION_START = 1;

    private readonly int ACTION_READY = 2;
    private readonly int ACTION_NOT_READY = 3;
    private readonly int ACTION_DONE_GAME = 4;
    private readonly int ACTION_SETTING = 5;

    /// <summary>
    /// Sends the arrangement with a leading flag of 1, which EVENT_BINH_ARRANGE_DONE reads back as
    /// done.
    /// </summary>
    private readonly int ACTION_DONE_ARRANGE = 7;

    /// <summary>
    /// Sends the arrangement with a leading flag of 0, which EVENT_BINH_ARRANGE_DONE reads back as
    /// not done, reopening arrangement.
    /// </summary>
    private readonly int ACTION_START_ARRANGE = 8;

    /// <summary>
    /// Number of the hand being compared. Deal and final result reset it to 0; each
    /// EVENT_BINH_COMPARE_CHI_DONE increments it, so the first compare event sees 1.
    /// </summary>
    private int mCurrentChi;

    /// <summary>
    /// Set by EVENT_BINH_SUPER_WIN and not reset in this file. While true, ShowGameResult
    /// uses result.money as each player's change.
    /// </summary>
    private bool mIsSuperWin;

    /// <summary>
    /// Round countdown object. It is shown when cards are dealt or resumed and hidden when
    /// comparing starts, on a super win, or at the final result.
    /// </summary>
    private GameObject mGoRoundTime;

    /// <summary>
    /// Opens the help panel under the popup's left anchor; it does nothing if that anchor is not in
    /// the scene.
    /// </summary>
    public void ButtonHelpClick(GameObject go)
    {
        var goMenu = GameObject.Find("PanelPopup/AnchorLeft");
        if (goMenu == null) return;
        var prefab = Resources.Load("PanelHelpMb", typeof(UnityEngine.Object));
        NGUITools.AddChild(goMenu, (GameObject)prefab);
    }

    /// <summary>
    /// Builds the table layout first, then adds a help button 80 units to the right of the menu
    /// button in the top-left anchor.
    /// </summary>
    public override void Start()
    {
        base.Start();
        SetupLayoutBinh();

        var p2 = GameObject.Find("AnchorTopLeft/ButtonMenu");
        var go2 = GameObject.Find("AnchorTopLeft");
        var prefab2 = Resources.Load("ButtonHelp", typeof(UnityEngine.Object));

        var go5 = (GameObject)NGUITools.AddChild(go2, (GameObject)prefab2);
        var btn2 = go5.GetComponent<ButtonBaseScript>();
        var po = p2.transform.localPosition;
        btn2.SetPostion(new Vector2(po.x + 80, po.y));
        btn2.callback = new ButtonBaseCallback(ButtonHelpClick);
    }

    // game logic
    private void SetupLayoutBinh()
    {
        // Everything below depends on this list. When it is null, the method returns before any
        // panel is created, because mTestGame is false.
        mArrMbPlayer = StaticData.listPlayer;
        mTableBlind = StaticData.tableBlind;
        if (mTableBlind <= 0) mTableBlind = 1000;

        mTestGame = false;

        if (mArrMbPlayer == null && !mTestGame) return;

        // Stays 6 if the logged-in username is not in the list. The mapping then uses seat 6 as
        // the local reference.
        var myIndex = 6;
        if (mArrMbPlayer != null)
        {
            foreach (BasePlayer bp in mArrMbPlayer)
            {
                if (bp.username == BemContext.GetInstance().username)
                    myIndex = bp.serverPos;
            }
        }
        // Builds mapServerPosToClientPos relative to the local user's server seat. It must run
        // before any bp.clientPos is assigned below.
        CalculateGamePostionMapping(myIndex);

        mGamePlaying = false;
        HideAllAvatar();

        if (mArrMbPlayer != null)
        {
            foreach (BasePlayer bp in mArrMbPlayer)
            {
                if (bp.isPlaying)
                    mGamePlaying = true;

                // Client positions come from this mapping for every player. The later checks for
                // position 6 rely on that seat being the local user's.
                var pos = (int)mapServerPosToClientPos[bp.serverPos];
                bp.clientPos = pos;
                ShowInfoOnAvatar(bp);
                if (bp.isHost)
                    mHostName = bp.username;
            }
        }

        CheckShowInvite();
        CheckShowHostIcon();

        CreateActionGroup();

        var goRootPanel = GameObject.Find("UI Root");

        var prefabDeck = Resources.Load("PanelMbDeck") as GameObject;
        var goDeck = NGUITools.AddChild(goRootPanel, prefabDeck);
        var panelDeck = goDeck.GetComponent<UIPanel>();
        // Depth 3 places the deck beneath the bottom hand panel (depth 4) and the effect panel
        // (DEPTH_EFFECT).
        panelDeck.depth = 3;
        mDeck = goDeck.GetComponent<MaubinhDeck>();
        //deck->ClientPos
        mDeck.ShowDimBackground(false);
        // Lets the deck turn a client position into the screen point of that seat's avatar, for
        // card animations.
        mDeck.GetAvatarScreenPointFromClientPos = GetAvatarScreenPosition;

        //card 6h
        var prefab6h = Resources.Load("PanelCardMb6h") as GameObject;
        var go6h = NGUITools.AddChild(goRootPanel, prefab6h);
        var panel6h = go6h.GetComponent<UIPanel>();
        panel6h.depth = 4;
        mCard6h = go6h.GetComponent<CardMaubinh6h>();

        //time round run
        var gotime = Resources.Load("RoundRunTime") as GameObject;
        mGoRoundTime = NGUITools.AddChild(goRootPanel, gotime);
        mGoRoundTime.transform.localPosition = Vector3.zero;
        mGoRoundTime.SetActive(false);
        // The timer stays hidden until a deal or a resume turns it on.
        mGoRoundTime.GetComponent<RoundTimeScript>().SetColorMode(2);

        //effect
        var goEffectPanel = NGUITools.AddChild(goRootPanel);
        goEffectPanel.name = "PanelEffect";
        var effectPanel = goEffectPanel.AddComponent<UIPanel>();
        effectPanel.depth = DEPTH_EFFECT;
        mEffect = goEffectPanel.AddComponent<EffectPanel>();
        //refer to this for deck to get inforamtion about client position
        mEffect.getAvatarScreenPointFromClientPos = GetAvatarScreenPosition;

        UpdateTableInfo();

        // A table that is already playing on arrival shows no action buttons. It draws face-down
        // card views only for players marked isPlaying, since the user has no hand yet.
        if (mGamePlaying)
        {
            mActionBtnGroup.SetActiveGroup(GROUP_NONE);
            foreach (BasePlayer bp in mArrMbPlayer)
            {
                if (!bp.isPlaying)
                    continue;

                mDeck.InitCardView(bp.clientPos);
            }

            // On a resume the waiting toast is skipped, because the resume request below restores
            // the user's own hand.
            if (!StaticData.isResume)
                ShowToastMessage("Bàn đang chơi. Hãy chờ ít phút.");
        }
        else
        {
            // Between rounds the host gets Start and Settings, and everyone else starts in the
            // not-ready state.
            if (AmIHost())
            {
                mActionBtnGroup.SetActiveGroup(GROUP_START);
            }
            else
            {
                mActionBtnGroup.SetActiveGroup(GROUP_NOT_READY);
            }
        }
        if (StaticData.isResume)
        {
            // The flag is cleared before the request goes out, so the resume is sent only once per
            // scene setup.
            StaticData.isResume = false;
            BemContext.GetInstance().session.ResumeGame();
        }
        if (mTestGame)
            StartCoroutine(TestGame());
    }

    /// <summary>
    /// Testing helper: after one second it enables the start buttons and draws card views at client
    /// positions 0, 3 and 9.
    /// </summary>
    private IEnumerator TestGame()
    {
        yield return new WaitForSeconds(1f);
        mActionBtnGroup.SetActiveGroup(GROUP_START);
        mDeck.InitCardView(0);
        mDeck.InitCardView(3);
        mDeck.InitCardView(9);
    }

    /// <summary>
    /// Adds a newly joined player. It needs the seat mapping from SetupLayoutBinh, and the player
    /// must be in the list before later lookups by name or position can find them.
    /// </summary>
    public void PlayerJoin(BasePlayer bp)
    {
        var pos = (int)mapServerPosToClientPos[bp.serverPos];
        bp.clientPos = pos;
        mArrMbPlayer.Add(bp);
        ShowInfoOnAvatar(bp);
        CheckShowInvite();
    }

    private void UpdateTableInfo()
    {
        // Builds the header from the short game title, the table name and the blind, with the
        // blind rounded by FormatCurrencyAndRoundUp. It runs again whenever the blind changes.
        var info = string.Format("{0}. Bàn:{1} - Cược:{2}", RallatorUtil.GetShortGameTitleFromCode(BemContext.GetInstance().currentGameCode), StaticData.tableName,
        RallatorUtil.FormatCurrencyAndRoundUp(mTableBlind));
        SetTableInfo(info);
    }

    /// <summary>
    /// Registers every action group with its buttons. All the buttons share ButtonActionClick,
    /// which tells them apart by buttonId.
    /// </summary>
    public void CreateActionGroup()
    {
        var bsc = new ButtonBaseCallback(ButtonActionClick);

        var acsHost = new List<ActionItem>();
        acsHost.Add(new ActionItem(ACTION_START, "Bắt đầu"));
        acsHost.Add(new ActionItem(ACTION_SETTING, "Cài đặt"));
        mActionBtnGroup.AddActionGroup(GROUP_START, acsHost, bsc);

        var acsReady = new List<ActionItem>();
        acsReady.Add(new ActionItem(ACTION_NOT_READY, "Bỏ sẵn sàng"));
        mActionBtnGroup.AddActionGroup(GROUP_READY, acsReady, bsc);

        var acsNotReady = new List<ActionItem>();
        acsNotReady.Add(new ActionItem(ACTION_READY, "Sẵn sàng"));
        mActionBtnGroup.AddActionGroup(GROUP_NOT_READY, acsNotReady, bsc);

        //acions end game
        var acsEndGame = new List<ActionItem>();
        acsEndGame.Add(new ActionItem(ACTION_DONE_GAME, "Ván mới"));
        mActionBtnGroup.AddActionGroup(GROUP_END_GAME, acsEndGame, bsc);

        //action arrange binh
        var acsArrange = new List<ActionItem>();
        acsArrange.Add(new ActionItem(ACTION_DONE_ARRANGE, "Xếp xong"));
        mActionBtnGroup.AddActionGroup(GROUP_ARRANGE, acsArrange, bsc);
        var acsArrangeDone = new List<ActionItem>();
        acsArrangeDone.Add(new ActionItem(ACTION_START_ARRANGE, "Xếp lại"));
        mActionBtnGroup.AddActionGroup(GROUP_ARRANGE_DONE, acsArrangeDone, bsc);
    }

    /// <summary>
    /// Dispatches on the clicked button's id. Each network action first shows the delayed loading
    /// box, and the server's answer arrives later as an event in OnDispatch.
    /// </summary>
    protected virtual void ButtonActionClick(GameObject goBtn)
    {
        var btn = goBtn.GetComponent<ButtonBaseScript>();
        switch (btn.buttonId)
        {
            // Ready and not-ready both send the same toggle request; the server decides the new
            // state and reports it back through PlayerChangeReadyStatus.
            case 2:
            case 3:
                ShowDelayLoadingBox();
                BemContext.GetInstance().session.ToggleReady();
                break;

            case 1:
                ShowDelayLoadingBox();
                BemContext.GetInstance().session.StartGame();
                break;

            case 5:
                ShowHostActionMenu();
                break;

            // The list from the bottom hand gets flag 0 at index 0, so the server receives [0,
            // cardIds...] and reopens arrangement.
            case 8:
                ShowDelayLoadingBox();
                List<int> arrIds = mCard6h.GetListCardIdBinh();
                arrIds.Insert(0, 0);
                BemContext.GetInstance().session.BinhArrangeCardDone(arrIds);
                break;

            // Same list with flag 1 first, [1, cardIds...], marking the arrangement as finished.
            case 7:
                ShowDelayLoadingBox();
                List<int> arrIdss = mCard6h.GetListCardIdBinh();
                arrIdss.Insert(0, 1);
                BemContext.GetInstance().session.BinhArrangeCardDone(arrIdss);
                break;

            // New round, done locally: clears both card panels, restores each avatar's ready
            // marker or the host's plain name, and resets the buttons.
            case 4:
                mGamePlaying = false;
                mDeck.Reset();
                mCard6h.Reset();
                foreach (BasePlayer bp in mArrMbPlayer)
                {
                    if (!bp.isHost)
                        PlayerChangeReadyStatus(bp.username, bp.isReady);
                    else
                        SetNameOnAvatar(bp.username);
                }

                if (AmIHost())
                {
                    mActionBtnGroup.SetActiveGroup(GROUP_START);
                }
                else
                {
                    mActionBtnGroup.SetActiveGroup(GROUP_NOT_READY);
                }
                // A non-host then sends a ready toggle at once. The server's answer calls
                // PlayerChangeReadyStatus, which moves the buttons out of GROUP_NOT_READY.
                if (!AmIHost())
                {
                    ShowDelayLoadingBox();
                    BemContext.GetInstance().session.ToggleReady();
                }

                break;
        }
    }

    /// <summary>
    /// Returns the first player at the given client position, or null if none is seated there.
    /// </summary>
    protected override BasePlayer GetPlayer(int clientPos)
    {
        foreach (BasePlayer bp in mArrMbPlayer)
        {
            if (clientPos == bp.clientPos)
            {
                return bp;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first player with this exact username, or null. Callers in OnDispatch and the
    /// coroutines use the result without checking for null.
    /// </summary>
    protected BasePlayer GetPlayer(string username)
    {
        foreach (BasePlayer bp in mArrMbPlayer)
        {
            if (username == bp.username)
            {
                return bp;
            }
        }
        return null;
    }

    /// <summary>
    /// Stores the ready flag on the player. Only the local non-host user has its buttons switched,
    /// since the host keeps the start group.
    /// </summary>
    protected override void PlayerChangeReadyStatus(string username, bool ready)
    {
        base.PlayerChangeReadyStatus(username, ready);
        var bp = GetPlayer(username);
        bp.isReady = ready;
        if (IsMe(username) && !AmIHost())
        {
            if (ready)
            {
                mActionBtnGroup.SetActiveGroup(GROUP_READY);
            }
            else
            {
                mActionBtnGroup.SetActiveGroup(GROUP_NOT_READY);
            }
        }
    }

    /// <summary>
    /// Returns -1 when the username is not in the list.
    /// </summary>
    protected override int GetClientPositionFromUsername(string username)
    {
        foreach (BasePlayer bp in mArrMbPlayer)
        {
            if (username == bp.username)
            {
                return bp.clientPos;
            }
        }
        return -1;
    }

    /// <summary>
    /// Callback for the blind picker. It only sends the request; mTableBlind changes when
    /// EVENT_SET_BLIND_DONE arrives.
    /// </summary>
    private void NewBlindSet(long koin)
    {
        BemContext.GetInstance().session.SetBlind(koin);
    }

    protected override void ButtonActionHostClick(int btnId)
    {
        base.ButtonActionHostClick(btnId);
        Debug.Log("------- Button Host Click:" + btnId);
        switch (btnId)
        {
            case PanelHostMenu.BUTTON_SET_BLIND:
                // The choices come from the user's own balance, so the offered blinds follow what
                // the host can afford according to GetBlindFixedValue.
                List<long> mTableBlindInfos = RallatorUtil.GetBlindFixedValue(BemContext.GetInstance().balance);
                ShowPanelSetBlind(mTableBlindInfos, NewBlindSet);
                break;

            case PanelHostMenu.BUTTON_KICK:
                ShowKickDialog(mArrMbPlayer);
                break;
        }
    }

    /// <summary>
    /// The base class handles the event first, then this switch applies the table-game steps. Each
    /// case casts dataObject to the type that event carries.
    /// </summary>
    public override void OnDispatch(KEvent kEvent)
    {
        base.OnDispatch(kEvent);
        switch (kEvent.eventId)
        {
            // Resume payload: lstIntValue holds the user's card ids. Exactly 13 ids means the user
            // is in the round and still arranging.
            case BemConstants.EVENT_RESUME_GAME:
                {
                    CommonVectorValue v = ((CommonVectorValue)kEvent.dataObject);

                    List<long> arrIds = v.lstIntValue;
                    List<string> arrPlayers = v.lstStringValue;

                    List<int> arrMyCard = new List<int>();
                    for (int i = 0; i < arrIds.Count; i++)
                        arrMyCard.Add((int)arrIds[i]);

                    mGamePlaying = true;
                    RallatorUtil.PrintListInt(arrMyCard);
                    if (arrMyCard.Count == 13)
                    {
                        mMePlaying = true;
                        mActionBtnGroup.SetActiveGroup(GROUP_ARRANGE);
                        mGoRoundTime.SetActive(true);
                        RoundTimeScript rtt = mGoRoundTime.GetComponent<RoundTimeScript>();
                        // A resumed hand always gets a fresh 25-second countdown starting from
                        // zero, not the round's remaining time.
                        int time = 25;
                        rtt.SetTimeRunInfo("", time);
                        rtt.RunTimeCicle(0f);
                        mCard6h.InitCard(arrMyCard, false);
                        mCard6h.SetRunTime(time, 0f);
                    }
                }
                break;

            // Payload: strings [leaving user, new host], and values [1 if kicked]. A voluntary
            // leave by the local user changes nothing here.
            case BemConstants.EVENT_LEAVE_TABLE_DONE:
                {
                    CommonVectorValue v = ((CommonVectorValue)kEvent.dataObject);

                    List<string> arrPlayers = v.lstStringValue;
                    List<long> arrValues = v.lstIntValue;

                    string needKickUsrname = arrPlayers[0];
                    string ob = needKickUsrname;
                    string newHostusrname = arrPlayers[1];

                    int isKick = (int)arrValues[0];
                    bool kicked = (isKick == 1);
                    // Read before mHostName is replaced, so the became-host toast below shows only
                    // on a change from non-host to host.
                    bool wasHost = AmIHost();

                    if (IsMe(needKickUsrname))
                    {
                        if (kicked)
                        {
                            // Flag set before the level loads so the tables scene can tell a kick
                            // from a normal leave.
                            StaticData.isKicked = true;
                            Application.LoadLevel("SceneTables");
                        }
                    }
                    else
                    {
                        // Removes only the first matching player and stops, so the loop never
                        // continues over the shortened list.
                        for (int j = 0; j < mArrMbPlayer.Count; j++)
                        {
                            var bp = (BasePlayer)mArrMbPlayer[j];
                            if (bp.username == needKickUsrname)
                            {
                                PlayerLeaveTable(bp.clientPos);
                                mArrMbPlayer.Remove(bp);
                                break;
                            }
                        }

                        if (kicked)
                        {
                            ShowToastMessage(ob + " đã bị kick");
                        }

                        //change host
                        mHostName = newHostusrname;
                        // Host icon and flags follow the server's new host name even when no one
                        // was kicked.
                        CheckShowHostIcon();

                        //tell me you change host
                        if (!wasHost && AmIHost())
                        {
                            ShowToastMessage("Bạn đã thành chủ bàn", 2f);
                        }

                        //rename state
                        foreach (BasePlayer bp in mArrMbPlayer)
                        {
                            // Only the new host gets its avatar label reset; other players keep
                            // their current labels.
                            bp.isHost = bp.username == newHostusrname;
                            if (bp.isHost)
                                SetNameOnAvatar(bp.username);
                        }
                        //select state
                        if (!mGamePlaying)
                        {
                            // Between rounds a user who is now host gets the start buttons; during
                            // a round the buttons stay as they are.
                            if (AmIHost())
                            {
                                mActionBtnGroup.SetActiveGroup(GROUP_START);
                            }
                        }
                    }
                }
                break;
            case BemConstants.EVENT_JOIN_TABLE_DONE:
                {
                    JoinTableResponse proto = ((JoinTableResponse)kEvent.dataObject);
                    var lstPlayer = TablesScene.ParseListPlayer(proto);
                    // Only the first parsed player is added; an empty list adds no one.
                    if (lstPlayer.Count > 0)
                    {
                        BasePlayer bp = (BasePlayer)lstPlayer[0];
                        PlayerJoin(bp);
                    }
                }
                break;

            case BemConstants.EVENT_SET_BLIND_DONE:
                {
                    CommonVectorValue vv = ((CommonVectorValue)kEvent.dataObject);
                    List<long> infos = vv.lstIntValue;
                    // The new blind is the first value; the table info line is rebuilt with it.
                    long blind = infos[0];
                    mTableBlind = blind;
                    SoundMng.GetInstance().PlaySoundBlindChange();
                    ShowToastMessage("Bàn thay đổi mức cược mới: " + blind);
                    UpdateTableInfo();
                }
                break;

            // Deal event: lstIntValue holds the local user's card ids. Every listed player is
            // marked playing and gets a card view, whatever their ready state was.
            case BemConstants.EVENT_GAME_STARTED:
                {
                    mGamePlaying = true;
                    mMePlaying = true;
                    // Compare numbering starts over, so the first compare event of this round sees
                    // 1.
                    mCurrentChi = 0;
                    mDeck.ShowDimBackground(false);
                    CommonVectorValue proto = ((CommonVectorValue)kEvent.dataObject);
                    var arrIds = RallatorUtil.ConvertListLongToInt(proto.lstIntValue);
                    foreach (BasePlayer bp in mArrMbPlayer)
                    {
                        SetNameOnAvatar(bp.username);
                        //deal card to everyone
                        {
                            mGoRoundTime.SetActive(true);
                            RoundTimeScript rtt = mGoRoundTime.GetComponent<RoundTimeScript>();
                            // Countdown length comes from mGameRoundTimeInSec, and the bottom
                            // hand's timer below uses the same length.
                            rtt.SetTimeRunInfo("", mGameRoundTimeInSec);
                            rtt.RunTimeCicle(0f);

                            bp.isPlaying = true;
                            bp.isReady = false;
                            mDeck.InitCardView(bp.clientPos);
                        }
                    }
                    // After all seats have card views, the user's own ids go to the bottom hand
                    // and the arrange buttons appear.
                    SoundMng.GetInstance().PlaySoundDeal13();
                    mCard6h.InitCard(arrIds,true);
                    mCard6h.SetRunTime(mGameRoundTimeInSec, 0);
                    mActionBtnGroup.SetActiveGroup(GROUP_ARRANGE);
                }
                break;

            // Payload: value [1 done / 0 reopened], string [username]. Every seat's deck marker is
            // updated, and only position 6 also switches the hand and buttons.
            case BemConstants.EVENT_BINH_ARRANGE_DONE:
                {
                    //te co nao sap xep xong bao hieu de UI cua be an di
                    CommonVectorValue v = ((CommonVectorValue)kEvent.dataObject);

                    List<long> arrIds = v.lstIntValue;
                    List<string> arrPlayers = v.lstStringValue;

                    int ok = (int)arrIds[0];
                    bool done = ok == 1;

                    string username = arrPlayers[0];
                    BasePlayer p = GetPlayer(username);
                    int cPos = p.clientPos;
                    if (done)
                    {
                        SoundMng.GetInstance().PlaySoundTing();
                        mDeck.SetArrangeDone(cPos, true);
                    }
                    else
                    {
                        mDeck.SetArrangeDone(cPos, false);

                    }
                    if (cPos == 6)
                    {
                        if (done)
                        {
                            mCard6h.SetDoneMode();
                            mActionBtnGroup.SetActiveGroup(GROUP_ARRANGE_DONE);
                        }
                        else
                        {
                            mCard6h.SetArrangeMode();
                            var rTime = mGoRoundTime.GetComponent<RoundTimeScript>();
                            // Reopened arrangement continues the hand's timer from the round
                            // timer's elapsed time, so both count down together.
                            mCard6h.SetRunTime(rTime.RUN_TIME, rTime.mElapsedTime);
                            mActionBtnGroup.SetActiveGroup(GROUP_ARRANGE);
                        }
                    }
                }
                break;

            // One compare step. Card ids for all players are packed together, and lstStringValue
            // gives four strings per player: username, type, an entry not read here, and money
            // change.
            case BemConstants.EVENT_BINH_COMPARE_CHI_DONE:
                {
                    CommonVectorValue v = ((CommonVectorValue)kEvent.dataObject);

                    List<int> arrIds = RallatorUtil.ConvertListLongToInt(v.lstIntValue);
                    List<string> arrPlayers = v.lstStringValue;

                    //everyone
                    mCurrentChi += 1;
                    List<MaubinhChiResult> arrChiResult = new List<MaubinhChiResult>();

                    int numPeo = 0;
                    int numParams = 0;
                    int numCards = arrIds.Count;
                    // The card count decides cards per player. 15 ids divide by 5, so 3 players
                    // with 5 cards each. 12 ids leave remainder 2, so 12 / 3 gives 4 players with
                    // 3 cards each.
                    if (numCards % 5 == 0)
                    {
                        // 1 ca, 2 sam 3 chi...
                        numPeo = numCards / 5;
                        numParams = 5;
                    }
                    else
                    {
                        //mau bini
                        numPeo = numCards / 3;
                        numParams = 3;
                    }

                    for (int i = 0; i < numPeo; i++)
                    {
                        // Player i's strings start at i*4. For i = 1 the code reads indices 4
                        // (name), 5 (type) and 7 (money change).
                        string usr = arrPlayers[i * 4];
                        int typeChi = short.Parse(arrPlayers[i * 4 + 1]);
                        long diffKoin = long.Parse(arrPlayers[i * 4 + 3]);

                        List<int> arrCards = new List<int>();
                        for (int j = 0; j < numParams; j++)
                        {
                            // Player i's cards are a run of numParams ids. With numParams 5 and i
                            // = 1 that is arrIds[5..9].
                            arrCards.Add(arrIds[i * numParams + j]);
                        }
                        //add
                        var rs = new MaubinhChiResult(usr, typeChi, diffKoin);
                        rs.mLstCardId = arrCards;
                        arrChiResult.Add(rs);
                    }

                    // Only the first compare step ends arranging: it hides the timer, turns the
                    // bottom hand face down, dims the table and refreshes avatar names.
                    if (mCurrentChi == 1)
                    {
                        mGoRoundTime.SetActive(false);
                        mCard6h.FlipDownToCompareChi();
                        mDeck.ShowDimBackground(true);
                        mActionBtnGroup.SetActiveGroup(GROUP_COMPARE_CHI);
                        foreach (BasePlayer bp in mArrMbPlayer)
                        {
                            SetNameOnAvatar(bp.username);
                        }
                    }

                    // The reveal runs one second later in a coroutine, so the step's flip can
                    // start first.
                    StartCoroutine(ShowResultCompareChi(arrChiResult));
                }
                break;

            // Final result: comparing ends, the timer and dark overlays are cleared, and the
            // balances are shown two seconds later by ShowGameResult.
            case BemConstants.EVENT_TINH_DIEM:
                {
                    mMePlaying = false;
                    mCurrentChi = 0;
                    GambResultResponse proto = ((GambResultResponse)kEvent.dataObject);
                    mGoRoundTime.SetActive(false);
                    mCard6h.ClearBlackLayoutForCards();
                    mDeck.ClearBlackLayoutForCards();
                    mDeck.ShowDimBackground(false);
                    StartCoroutine(ShowGameResult(proto));
                }
                break;

            // Payload: strings [username, type] and the winner's card ids. The type picks the
            // sprite, and a non-numeric type leaves TryParse at 0.
            case BemConstants.EVENT_BINH_SUPER_WIN:
                {
                    mGoRoundTime.SetActive(false);
                    mIsSuperWin = true;
                    CommonVectorValue v = ((CommonVectorValue)kEvent.dataObject);
                    List<string> arrMsg = v.lstStringValue;
                    List<long> arrParms = v.lstIntValue;

                    List<int> arrIds = RallatorUtil.ConvertListLongToInt(arrParms);
                    string username = arrMsg[0];
                    int typeMb = 0;
                    int.TryParse(arrMsg[1], out typeMb);
                    BasePlayer bp = GetPlayer(username);
                    int pos = bp.clientPos;
                    string mbstring = MaubinhChiChecker.getBinhSpriteName(typeMb);
                    mEffect.AddOnAvatarEffectToPos(pos, mbstring);
                    // The winner's cards go to the bottom hand at position 6, or to the deck at
                    // that player's seat otherwise.
                    if (pos == 6)
                    {
                        mCard6h.ShowCard(arrIds);
                    }
                    else
                    {
                        mDeck.ShowCard(arrIds, pos);
                    }
                    mDeck.ShowDimBackground(false);
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// After one second, each player gets the type sprite on their avatar, the current step's cards
    /// turned face up and the money change effect. mCurrentChi is read when the delay ends.
    /// </summary>
    private IEnumerator ShowResultCompareChi(List<MaubinhChiResult> arrChiResult)
    {
        yield return new WaitForSeconds(1f);
        SoundMng.GetInstance().PlaySoundFlipCard();
        foreach (MaubinhChiResult chiResult in arrChiResult)
        {
            var bp = GetPlayer(chiResult.mUsername);
            int pos = bp.clientPos;
            string mbstring = MaubinhChiChecker.getBinhSpriteName(chiResult.mTypeChi);
            mEffect.AddOnAvatarEffectToPos(pos, mbstring);
            if (pos == 6)
            {
                mCard6h.ShowCard(chiResult.mLstCardId, mCurrentChi);
            }
            else
            {
                mDeck.ShowCard(chiResult.mLstCardId, mCurrentChi, pos);
            }
            mEffect.AddKoinEffectToPos(pos, chiResult.mDiffKoin);
        }
    }

    /// <summary>
    /// Waits two seconds, then shows every known player's money change and new balance, and finally
    /// offers the new-round button.
    /// </summary>
    private IEnumerator ShowGameResult(GambResultResponse proto)
    {
        yield return new WaitForSeconds(2f);
        SoundMng.GetInstance().PlaySoundWin();
        // If any player's point is 22 or 23, every player's change switches to the position field.
        bool needShowEndMoney = false;
        foreach (GambPlayerResult result in proto.lstResult)
        {
            int point = result.point;
            if (point == 22 || point == 23)
            {
                needShowEndMoney = true;
            }
        }
        Debug.Log("----- RESULT COUNT = " + proto.lstResult.Count);
        foreach (GambPlayerResult result in proto.lstResult)
        {
            Debug.Log("----- RESULT = " + result.username + "||" + result.money);
            string usn = result.username;
            var bp = GetPlayer(usn);
            if (bp != null)
            {
                int point = result.point;
                long blc = result.balance;
                // Later rules override earlier ones. A super win, or a position of 0, always uses
                // result.money. For example, with a 22 on the table and position 500, the change
                // is 500, while position 0 gives money.
                long diff = 0;
                int pos = bp.clientPos;

                //show string for binh
                if (point == 22)
                {
                    string mbstring = MaubinhChiChecker.getBinhSpriteName(22);
                    mEffect.AddOnAvatarEffectToPos(pos, mbstring);
                }
                else if (point == 23)
                {
                    string mbstring = MaubinhChiChecker.getBinhSpriteName(23);
                    mEffect.AddOnAvatarEffectToPos(pos, mbstring);
                }

                if (needShowEndMoney)
                {
                    diff = result.position;
                }
                if (mIsSuperWin)
                {
                    diff = result.money;
                }
                if (result.position == 0)
                {
                    diff = result.money;
                }
                Debug.Log("----- RESULT  " + result.username +"||"+ diff);
               mEffect.AddKoinEffectToPos(pos, diff);

                // The balance is set from the server's value whatever change was shown.
                UpdatePlayerBalance(pos, blc);
            }
        }
        // Set after the loop, so the new-round button appears only once all effects are queued.
        mActionBtnGroup.SetActiveGroup(GROUP_END_GAME);
    }

    /// <summary>
    /// Shows or hides the timer on a player's avatar. It looks up the avatar map by client
    /// position, and -1 is used for an unknown username.
    /// </summary>
    public void VisibleTime(string usrname, bool visible)
    {
        int clientPos = GetClientPositionFromUsername(usrname);
        GameObject go = (GameObject)mapClientPosToAvatar[clientPos];
        if (go == null) return;
        AvatarScript av = go.GetComponent<AvatarScript>();
        if (visible)
        {
            av.VisibleTime();
        }
        else
        {
            av.InvisibleTime();
        }
    }
}
