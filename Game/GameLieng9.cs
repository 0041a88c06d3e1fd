/*
 * Runs the client side of a Lieng9 card table. SetupLayoutLieng seats players from
 * StaticData.listPlayer, maps server seats to client seats, and creates three stacked NGUI panels:
 * the shared deck, the local player's three cards (mCard6h) and effects. Server messages arrive in
 * OnDispatch, keyed by event id. They update the shared player list, minNextTo, each player's mTo
 * total and the active button group, and SetOnTurn picks the buttons the local player sees.
 * ButtonActionClick sends bets, folds and ready toggles through the session. Two auto flags, armed
 * while waiting, are used once by CheckTurn when a bet event passes the turn to the local player.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using bem.proto;

public class GameLieng9 : Gamb9Scene
{
    /// <summary>
    /// Sorting depth of the PanelCard6h panel; SetupLayoutLieng writes the same value, 10, as a
    /// literal.
    /// </summary>
    private const int DEPTH_CARD_6h = 10;

    /// <summary>
    /// Depth of PanelEffect, one above the card panel so effects draw over the local cards; also
    /// written as a literal in setup.
    /// </summary>
    private const int DEPTH_EFFECT = 11;

    private const int GROUP_START = 0;

    private const int GROUP_READY = 1;

    private const int GROUP_NOT_READY = 2;

    /// <summary>
    /// Value of the group that holds only the new-game button, registered with the literal 4 in
    /// CreateActionGroup.
    /// </summary>
    private const int GROUP_END_GAME = 4;

    /// <summary>
    /// Value of the group with the Tố, Theo and Úp bỏ buttons; SetOnTurn and event 33 use the
    /// literal 5 on the local player's turn.
    /// </summary>
    private const int GROUP_TO = 5;

    /// <summary>
    /// Value of the group with the two auto toggles, shown while another player acts; the code uses
    /// the literal 7.
    /// </summary>
    private const int GROUP_WAITING = 7;

    private const int GROUP_QUICK_TO = 6;

    /// <summary>
    /// The code passes -1 to SetActiveGroup when the local player has no action: at the end of a
    /// game, while watching, and when joining a running table.
    /// </summary>
    private const int GROUP_NONE = -1;

    /// <summary>
    /// Button ids. The values match the literals in CreateActionGroup and ButtonActionClick, for
    /// example 7 for Tố, 9 for Theo, 8 for Úp bỏ, and 10 and 11 for the auto toggles.
    /// </summary>
    private const int ACTION_START = 1;
    private const int ACTION_READY = 2;
    private const int ACTION_NOT_READY = 3;
    private const int ACTION_DONE_GAME = 4;
    private const int ACTION_SETTING = 5;
    private const int ACTION_TO = 7;
    private const int ACTION_UP_BO = 8;
    private const int ACTION_THEO = 9;
    private const int ACTION_AUTO_UP_OR_THEO = 10;
    private const int ACTION_AUTO_THEO = 11;

    private bool mTestGame;
    protected ArrayList mArrLiengPlayer;
    protected Lieng9pDeck mDeck;
    protected CardDragDropScript mCard6h;
    /// <summary>
    /// Table blind, read in setup and set to 1000 when StaticData gives zero or less; every
    /// player's mTo is reset to it on a new deal.
    /// </summary>
    private long mBlind;
    /// <summary>
    /// Multiplier in the raise range and the upper bound of the host blind panel.
    /// </summary>
    private long mMaxTo;
    /// <summary>
    /// Amount a call costs, as last sent by the server. Events 33, 25 and 26 update it, a new deal
    /// resets it to 0, and Theo and both auto actions send it unchanged.
    /// </summary>
    private long minNextTo;
    /// <summary>
    /// Queue of card ids handed out one at a time by GetCardToFlip; in this class only TestGame
    /// fills it.
    /// </summary>
    private List<int> mLstCardIdToFlip;
    // auto actions
    private bool actionAutoTheo;
    /// <summary>
    /// ButtonActionClick keeps the two flags mutually exclusive, event 13 clears them on each deal,
    /// and CheckTurn clears each one as it fires.
    /// </summary>
    private bool actionAutoUpOrXem;

    public GameLieng9()
    {
    }

    public override void Start()
    {
        base.Start();
        mHostName = string.Empty;
        SetupLayoutLieng();
        Debug.Log("----------Game lieng 9 script");
    }

    public override void OnConnectSuccess()
    {
    }

    private void SetupLayoutLieng()
    {
        mArrLiengPlayer = StaticData.listPlayer;
        mBlind = StaticData.tableBlind;
        // Without this fallback the raise range in ButtonActionClick would shrink to minNextTo
        // alone, and new deals would reset every mTo to zero.
        if (mBlind <= 0L)
        {
            mBlind = 1000L;
        }
        mMaxTo = StaticData.maxTo;
        mTestGame = false;
        // With no player list nothing is seated and no panels are created, so mDeck and mCard6h
        // stay null.
        if (mArrLiengPlayer == null && !mTestGame)
        {
            return;
        }
        // num ends as the server seat of the entry whose username matches the logged-in user, or 0
        // when none matches; it is the pivot for the seat mapping.
        int num = 0;
        if (mArrLiengPlayer != null)
        {
            foreach (BasePlayer basePlayer in mArrLiengPlayer)
            {
                if (basePlayer.username == BemContext.GetInstance().username)
                {
                    num = basePlayer.serverPos;
                }
            }
        }
        // This pass casts each entry to LiengPlayer, so the list must hold only LiengPlayer
        // objects or the foreach throws InvalidCastException.
        if (mArrLiengPlayer != null)
        {
            foreach (LiengPlayer liengPlayer in mArrLiengPlayer)
            {
                if (liengPlayer.username == BemContext.GetInstance().username)
                {
                    num = liengPlayer.serverPos;
                }
            }
        }
        // The mapping must exist before the loop below indexes mapServerPosToClientPos by server
        // seat.
        CalculateGamePostionMapping(num);
        mGamePlaying = false;
        HideAllAvatar();
        if (mArrLiengPlayer != null)
        {
            foreach (LiengPlayer liengPlayer2 in mArrLiengPlayer)
            {
                if (liengPlayer2.isPlaying)
                {
                    // The table counts as mid-game as soon as any seated player is already
                    // playing.
                    mGamePlaying = true;
                }
                int value = (int)mapServerPosToClientPos[liengPlayer2.serverPos];
                liengPlayer2.clientPos = value;
                ShowInfoOnAvatar(liengPlayer2);
            }
        }
        CreateActionGroup();
        // Three child panels of UI Root get depths 1, 10 and 11, so effects draw over the local
        // hand, which draws over the shared deck.
        GameObject gameObject = GameObject.Find("UI Root");
        GameObject gameObject2 = NGUITools.AddChild(gameObject);
        gameObject2.name = "PanelDeck";
        gameObject2.AddComponent<UIPanel>();
        mDeck = gameObject2.AddComponent<Lieng9pDeck>();
        // The deck and the effect panel both find seats on screen through GetAvatarScreenPosition,
        // keyed by client position.
        mDeck.GetAvatarScreenPointFromClientPos = GetAvatarScreenPosition;
        gameObject2.GetComponent<UIPanel>().depth = 1;
        GameObject gameObject3 = NGUITools.AddChild(gameObject);
        gameObject3.name = "PanelCard6h";
        UIPanel uipanel = gameObject3.AddComponent<UIPanel>();
        uipanel.depth = 10;
        mCard6h = gameObject3.AddComponent<CardDragDropScript>();
        mCard6h.SetModeLieng9p();
        // mCard6h calls GetCardToFlip to get the next id each time a card is flipped.
        mCard6h.GetCardToFlipCallback = GetCardToFlip;
        GameObject gameObject4 = NGUITools.AddChild(gameObject);
        gameObject4.name = "PanelEffect";
        UIPanel uipanel2 = gameObject4.AddComponent<UIPanel>();
        uipanel2.depth = 11;
        mEffect = gameObject4.AddComponent<EffectPanel>();
        mEffect.getAvatarScreenPointFromClientPos = GetAvatarScreenPosition;
        UpdateTableInfo();
        Debug.Log("------- Call update table info");
        mDeck.SetupBlindPot();
        CheckShowInvite();
        CheckShowHostIcon();
        // When joining a running game, the buttons are hidden and placeholder cards are dealt to
        // each playing seat; the wait notice is skipped on resume.
        if (mGamePlaying)
        {
            mActionBtnGroup.SetActiveGroup(-1);
            foreach (LiengPlayer liengPlayer3 in mArrLiengPlayer)
            {
                if (liengPlayer3.isPlaying)
                {
                    mDeck.PlayerInitCards(liengPlayer3.clientPos);
                }
            }
            if (!StaticData.isResume)
            {
                ShowToastMessage("Bàn đang chơi. Hãy chờ ít phút.");
            }
        }
        else
        {
        }
        // Each seat's current mTo is drawn as its blind amount.
        CheckShowBlindPot();
        if (mArrLiengPlayer != null)
        {
            foreach (LiengPlayer liengPlayer4 in mArrLiengPlayer)
            {
                mDeck.PlayerSetBlind(liengPlayer4.clientPos, liengPlayer4.mTo);
                Debug.Log("------- Player blind : " + liengPlayer4.clientPos);
            }
        }
        // The flag is cleared before ResumeGame, so a later setup treats the table as a fresh join
        // and shows the wait notice again.
        if (StaticData.isResume)
        {
            StaticData.isResume = false;
            BemContext.GetInstance().session.ResumeGame();
        }
        if (mTestGame)
        {
            TestGame();
        }
    }

    private void TestGame()
    {
        // Fills the flip queue with three ids and shows three placeholder cards (-1), so flipping
        // and the blind display can be tried without server events.
        mLstCardIdToFlip = new List<int>
        {
            30,
            40,
            20
        };
        mCard6h.InitCard(new List<int>
        {
            -1,
            -1,
            -1
        });
        for (int i = 1; i <= 8; i++)
        {
        }
        mDeck.ShowBlindPot(8);
        mDeck.PlayerSetBlind(8, mBlind);
    }

    private void UpdateTableInfo()
    {
        // The title joins the short game title, the table name and the blind, formatted and
        // rounded by RallatorUtil.
        string text = string.Format("{0}. Bàn:{1} - Cược:{2}", RallatorUtil.GetShortGameTitleFromCode(BemContext.GetInstance().currentGameCode), StaticData.tableName, RallatorUtil.FormatCurrencyAndRoundUp(mBlind));
        SetTableInfo(text);
    }

    public void CreateActionGroup()
    {
        // All three groups send clicks to ButtonActionClick. Group 7 holds the two auto toggles,
        // built with a third argument of true, group 4 holds the new-game button, and group 5
        // holds Tố, Theo and Úp bỏ.
        ButtonBaseCallback callbackDelegate = new ButtonBaseCallback(ButtonActionClick);
        List<ActionItem> list = new List<ActionItem>();
        list.Add(new ActionItem(10, "Úp/Xem", true));
        list.Add(new ActionItem(11, "Theo", true));
        mActionBtnGroup.AddActionGroup(7, list, callbackDelegate);
        List<ActionItem> list2 = new List<ActionItem>();
        list2.Add(new ActionItem(4, "Ván mới"));
        mActionBtnGroup.AddActionGroup(4, list2, callbackDelegate);
        List<ActionItem> list3 = new List<ActionItem>();
        list3.Add(new ActionItem(7, "Tố"));
        list3.Add(new ActionItem(9, "Theo"));
        list3.Add(new ActionItem(8, "Úp bỏ"));
        mActionBtnGroup.AddActionGroup(5, list3, callbackDelegate);
    }

    protected override int GetClientPositionFromUsername(string username)
    {
        // Linear search by name. It returns -1 for unknown names, and events 25 and 26 pass that
        // value on to the effect panel as a seat.
        foreach (BasePlayer basePlayer in mArrLiengPlayer)
        {
            if (username == basePlayer.username)
            {
                return basePlayer.clientPos;
            }
        }
        return -1;
    }

    protected override void PlayerChangeReadyStatus(string username, bool ready)
    {
        base.PlayerChangeReadyStatus(username, ready);
        // GetPlayer returns null for unknown names, so the username must belong to a seated player
        // before isReady is written.
        BasePlayer player = GetPlayer(username);
        player.isReady = ready;
        if (IsMe(username) && !AmIHost())
        {
        }
    }

    protected BasePlayer GetPlayer(string username)
    {
        // Returns null both when the list is absent and when no name matches; SetOnTurn depends on
        // that null check.
        if (mArrLiengPlayer == null)
        {
            return null;
        }
        foreach (BasePlayer basePlayer in mArrLiengPlayer)
        {
            if (username == basePlayer.username)
            {
                return basePlayer;
            }
        }
        return null;
    }

    protected override BasePlayer GetPlayer(int clientPos)
    {
        // Returns the first player seated at the client position, or null.
        foreach (BasePlayer basePlayer in mArrLiengPlayer)
        {
            if (clientPos == basePlayer.clientPos)
            {
                return basePlayer;
            }
        }
        return null;
    }


    private void CheckShowBlindPot()
    {
        // Every pot is hidden first and redrawn only for playing seats during a game, so all pots
        // disappear between games.
        mDeck.HideAllBindPot();
        if (!mGamePlaying)
        {
            return;
        }
        foreach (BasePlayer basePlayer in mArrLiengPlayer)
        {
            if (basePlayer.isPlaying)
            {
                mDeck.ShowBlindPot(basePlayer.clientPos);
            }
        }
    }

    private void PlayerJoin(LiengPlayer bp)
    {
        // A newcomer is placed through the mapping built at setup, then the invite, pot and blind
        // display are refreshed for them.
        int value = (int)mapServerPosToClientPos[bp.serverPos];
        bp.clientPos = value;
        mArrLiengPlayer.Add(bp);
        ShowInfoOnAvatar(bp);
        CheckShowInvite();
        CheckShowBlindPot();
        mDeck.PlayerSetBlind(bp.clientPos, bp.mTo);
    }

    private void LiengToSelected(long koin)
    {
        // Callback of the raise panel; the chosen amount goes straight to the server.
        BemContext.GetInstance().session.LiengTo(koin);
    }

    protected virtual void ButtonActionClick(GameObject goBtn)
    {
        ButtonBaseScript component = goBtn.GetComponent<ButtonBaseScript>();
        Debug.Log("------ button action click :" + component.buttonId);
        switch (component.buttonId)
        {
            // Theo (9) and id 1111 both call with exactly minNextTo.
            case 9:
            case 1111:
                BemContext.GetInstance().session.LiengTo(minNextTo);
                break;
            case 7:
                {
                    // The raise range runs from minNextTo (10 when it is 0) to minNextTo plus
                    // mBlind times mMaxTo. For example, minNextTo 0, blind 1000 and mMaxTo 5 give
                    // a range of 10 to 5000.
                    long num = minNextTo + mBlind * mMaxTo;
                    long num2 = minNextTo;
                    if (num2 == 0L)
                    {
                        num2 = 10L;
                    }
                    ShowPanelSetBlind("Tố", num2, num, LiengToSelected);
                    break;
                }
            case 8:
                BemContext.GetInstance().session.LiengUpBo();
                break;
            case 11: // Auto Theo toggle
                // Turning auto-Theo on or off also unchecks auto-Up/Xem if it was armed, so at
                // most one auto action is pending; the button background shows the state.
                actionAutoTheo = !actionAutoTheo;
                if (actionAutoTheo)
                    mActionBtnGroup.ChangeBgrButton(7, 11, "btn_checked");
                else
                    mActionBtnGroup.ChangeBgrButton(7, 11, "btn_uncheck");
                if (actionAutoUpOrXem)
                {
                    actionAutoUpOrXem = false;
                    mActionBtnGroup.ChangeBgrButton(7, 10, "btn_uncheck");
                }
                break;
            case 10: // Auto Up/Xem toggle
                // Mirror of the auto-Theo toggle, clearing auto-Theo when it was armed.
                actionAutoUpOrXem = !actionAutoUpOrXem;
                if (actionAutoUpOrXem)
                    mActionBtnGroup.ChangeBgrButton(7, 10, "btn_checked");
                else
                    mActionBtnGroup.ChangeBgrButton(7, 10, "btn_uncheck");
                if (actionAutoTheo)
                {
                    actionAutoTheo = false;
                    mActionBtnGroup.ChangeBgrButton(7, 11, "btn_uncheck");
                }
                break;
            // New-game button: both card views are cleared, and each non-host's ready state or the
            // host's name is redrawn before the host or non-host group is chosen.
            case 4:
                mGamePlaying = false;
                mDeck.ClearCard();
                mCard6h.ClearCard();
                foreach (BasePlayer basePlayer in mArrLiengPlayer)
                {
                    if (!basePlayer.isHost)
                    {
                        PlayerChangeReadyStatus(basePlayer.username, basePlayer.isReady);
                    }
                    else
                    {
                        SetNameOnAvatar(basePlayer.username);
                    }
                }
                if (AmIHost())
                {
                    // The host gets group 0 and everyone else group 2.
                    mActionBtnGroup.SetActiveGroup(0);
                }
                else
                {
                    mActionBtnGroup.SetActiveGroup(2);
                }
                CheckShowBlindPot();
                if (!AmIHost())
                {
                    // A non-host then shows a loading box and toggles ready with the server.
                    ShowDelayLoadingBox();
                    BemContext.GetInstance().session.ToggleReady();
                }
                break;
            default:
                break;
        }
    }

    private void NewBlindSet(long koin)
    {
        // Callback of the blind panel opened by host button 1; it sends the chosen amount with
        // SetBlind.
        BemContext.GetInstance().session.SetBlind(koin);
    }

    protected override void ButtonActionHostClick(int btnId)
    {
        base.ButtonActionHostClick(btnId);
        Debug.Log("------- Button Host Click:" + btnId);
        if (btnId == 1)
        {
            // Button 1's upper bound is mMaxTo, lowered to the local balance when that is smaller.
            // For example, mMaxTo 5000 with a balance of 3000 gives 3000. The panel opens only
            // when AmIHost is false; otherwise a toast is shown.
            long num = mMaxTo;
            if (BemContext.GetInstance().balance < num)
            {
                num = BemContext.GetInstance().balance;
            }
            if (!AmIHost())
            {
                ShowPanelSetBlind(minNextTo, num, NewBlindSet);
            }
            else
            {
                ShowToastMessage("Bạn đang là chủ bàn");
            }
        }
        else if (btnId == 2)
        {
            // Button 2 opens the kick dialog over the whole player list.
            ShowKickDialog(mArrLiengPlayer);
        }
    }

    public int GetCardToFlip()
    {
        // An absent or empty queue returns -1 and sends nothing. Otherwise the front id is
        // removed, reported with BacayFlipCard and returned.
        if (mLstCardIdToFlip == null || mLstCardIdToFlip.Count == 0)
        {
            return -1;
        }
        int num = mLstCardIdToFlip[0];
        mLstCardIdToFlip.RemoveAt(0);
        BemContext.GetInstance().session.BacayFlipCard(num);
        return num;
    }

    protected bool CheckTurn()
    {
        // Runs one armed auto action for the local player and returns true when one was sent, so
        // the caller skips SetOnTurn. Each flag is cleared and its button unchecked as it fires.
        Debug.Log("----------Check Turn");
        if (actionAutoTheo)
        {
            BemContext.GetInstance().session.LiengTo(minNextTo);
            actionAutoTheo = false;
            mActionBtnGroup.ChangeBgrButton(7, 11, "btn_uncheck");
            return true;
        }
        // Auto Up/Xem folds when any player's mTo is above the local player's, and otherwise calls
        // minNextTo. For example, own mTo 2000 with another player at 3000 folds, while everyone
        // at 2000 calls.
        if (actionAutoUpOrXem)
        {
            actionAutoUpOrXem = false;
            mActionBtnGroup.ChangeBgrButton(7, 10, "btn_uncheck");
            bool flag = false;
            for (int i = 0; i < mArrLiengPlayer.Count; i++)
            {
                if (IsMe(((LiengPlayer)mArrLiengPlayer[i]).username))
                {
                    long mTo = ((LiengPlayer)mArrLiengPlayer[i]).mTo;
                    for (int j = 0; j < mArrLiengPlayer.Count; j++)
                    {
                        if (((LiengPlayer)mArrLiengPlayer[j]).mTo > mTo)
                        {
                            flag = true;
                        }
                    }
                }
            }
            if (flag)
            {
                BemContext.GetInstance().session.LiengUpBo();
            }
            else
            {
                BemContext.GetInstance().session.LiengTo(minNextTo);
            }
            return true;
        }
        return false;
    }

    public override void OnDispatch(KEvent kEvent)
    {
        // Base handling runs first. Each case that reads CommonVectorValue depends on fixed
        // positions in its two lists.
        base.OnDispatch(kEvent);
        switch (kEvent.eventId)
        {
            case 33:
                {
                    CommonVectorValue commonVectorValue = (CommonVectorValue)kEvent.dataObject;
                    List<long> lstIntValue = commonVectorValue.lstIntValue;
                    List<string> lstStringValue = commonVectorValue.lstStringValue;
                    // Event 33: lstStringValue[0] names the player to act, lstIntValue[1] is the
                    // call amount, and indexes 2 to 4 are three card ids passed to
                    // mCard6h.InitCard with false.
                    minNextTo = lstIntValue[1];
                    string text = lstStringValue[0];
                    List<int> list = new List<int>();
                    for (int i = 0; i < 3; i++)
                    {
                        list.Add((int)lstIntValue[i + 2]);
                    }
                    mGamePlaying = true;
                    if (IsMe(text))
                    {
                        mActionBtnGroup.SetActiveGroup(5);
                    }
                    else
                    {
                        mActionBtnGroup.SetActiveGroup(7);
                    }
                    // An empty name leaves the turn marker untouched.
                    if (!text.Equals(string.Empty))
                    {
                        SetOnTurn(text);
                    }
                    mCard6h.InitCard(list, false);
                    break;
                }
            case 13:
                {
                    // Event 13 starts a deal. Both card views are cleared, and every seated player
                    // becomes playing and not ready, with mTo equal to the blind.
                    mGamePlaying = true;
                    mMePlaying = true;
                    minNextTo = 0L;
                    mNeedToRegisterLeaveTable = true;
                    mDeck.ClearCard();
                    mCard6h.ClearCard();
                    CommonVectorValue commonVectorValue = (CommonVectorValue)kEvent.dataObject;
                    List<long> lstIntValue = commonVectorValue.lstIntValue;
                    List<string> lstStringValue = commonVectorValue.lstStringValue;
                    string text = lstStringValue[0];
                    List<int> list = new List<int>();
                    // Indexes 2 to 4 are the local card ids. Index 1 goes to FlipCard as its point
                    // argument, and its title pops at seat 0.
                    for (int i = 2; i < 5; i++)
                    {
                        list.Add((int)lstIntValue[i]);
                    }
                    int commingCardId = (int)lstIntValue[1];
                    foreach (LiengPlayer liengPlayer in mArrLiengPlayer)
                    {
                        int clientPos = liengPlayer.clientPos;
                        mDeck.PlayerInitCards(clientPos);
                        SetNameOnAvatar(liengPlayer.username);
                        liengPlayer.isPlaying = true;
                        liengPlayer.isReady = false;
                        liengPlayer.mTo = mBlind;
                        Debug.Log(string.Concat(new object[]
                        {
                            "client pos ======",
                            liengPlayer.username,
                            ": ",
                            clientPos
                        }));
                        mDeck.PlayerSetBlind(clientPos, mBlind);
                    }
                    SetOnTurn(text);
                    SoundMng.GetInstance().PlaySoundDeal3();
                    // The local hand starts as three placeholder ids of -1, replaced one second
                    // later by the FlipCard coroutine.
                    mCard6h.InitCard(new List<int>
                    {
                        -1,
                        -1,
                        -1
                    });
                    StartCoroutine(FlipCard(list, commingCardId));
                    CheckShowBlindPot();
                    // Any auto action armed in an earlier game is cleared, and both toggles are
                    // shown unchecked.
                    actionAutoTheo = false;
                    actionAutoUpOrXem = false;
                    mActionBtnGroup.ChangeBgrButton(7, 10, "btn_uncheck");
                    mActionBtnGroup.ChangeBgrButton(7, 11, "btn_uncheck");
                    break;
                }
            case 26:
                {
                    // Event 26, a fold: lstStringValue[0] folded, [1] acts next, and
                    // lstIntValue[0] is the new call amount. If the local player folded,
                    // mMePlaying turns false, so SetOnTurn hides the waiting group.
                    CommonVectorValue commonVectorValue = (CommonVectorValue)kEvent.dataObject;
                    List<string> lstStringValue = commonVectorValue.lstStringValue;
                    List<long> lstIntValue = commonVectorValue.lstIntValue;
                    string text = lstStringValue[0];
                    string text2 = lstStringValue[1];
                    minNextTo = lstIntValue[0];
                    mEffect.AddPopStatusToPos(GetClientPositionFromUsername(text), "Úp bỏ");
                    StopAllAvatarRunTime();
                    if (IsMe(text))
                    {
                        mMePlaying = false;
                    }
                    SetOnTurn(text2);
                    break;
                }
            case 25:
                {
                    // Event 25, a bet: lstStringValue[0] bet, [1] acts next, lstIntValue[1] is the
                    // amount put in, and [0] is the next call amount.
                    CommonVectorValue commonVectorValue = (CommonVectorValue)kEvent.dataObject;
                    List<string> lstStringValue = commonVectorValue.lstStringValue;
                    List<long> lstIntValue = commonVectorValue.lstIntValue;
                    string text = lstStringValue[0];
                    string text2 = lstStringValue[1];
                    // The label compares against the call amount from before this event, which is
                    // why minNextTo is updated only afterwards. For example, with minNextTo 2000,
                    // an amount of 2000 shows "Theo " and 5000 shows "Tố 5000".
                    string text3 = (lstIntValue[1] == minNextTo) ? "Theo " : ("Tố " + lstIntValue[1]);
                    int clientPositionFromUsername = GetClientPositionFromUsername(text);
                    mEffect.AddPopStatusToPos(clientPositionFromUsername, text3);
                    mDeck.PlayerAddBlind(clientPositionFromUsername, lstIntValue[1]);
                    for (int i = 0; i < mArrLiengPlayer.Count; i++)
                    {
                        if (((LiengPlayer)mArrLiengPlayer[i]).username.Equals(text))
                        {
                            LiengPlayer liengPlayer = (LiengPlayer)mArrLiengPlayer[i];
                            // The bettor's running total grows by the amount; CheckTurn compares
                            // these totals.
                            liengPlayer.mTo += lstIntValue[1];
                        }
                    }
                    minNextTo = lstIntValue[0];
                    Debug.Log("Turn = " + text2);
                    // On the local player's turn, an armed auto action answers at once and the
                    // turn buttons are not shown.
                    if (IsMe(text2))
                    {
                        if (!CheckTurn())
                        {
                            SetOnTurn(text2);
                        }
                    }
                    else
                    {
                        SetOnTurn(text2);
                    }
                    break;
                }
            case 7:
                {
                    // Event 7: only the first parsed player is seated.
                    JoinTableResponse joinTableResponse = (JoinTableResponse)kEvent.dataObject;
                    ArrayList arrayList = TablesScene.ParseListPlayer(joinTableResponse);
                    if (arrayList.Count > 0)
                    {
                        LiengPlayer bp = (LiengPlayer)arrayList[0];
                        PlayerJoin(bp);
                    }
                    break;
                }
            case 8:
                {
                    // Event 8, a player left: lstStringValue[0] left and [2] acts next. If it was
                    // the local player, the scene returns to SceneTables unless StaticData.goHome
                    // is set.
                    CommonVectorValue commonVectorValue = (CommonVectorValue)kEvent.dataObject;
                    List<string> lstStringValue = commonVectorValue.lstStringValue;
                    List<long> lstIntValue = commonVectorValue.lstIntValue;
                    string text = lstStringValue[0];
                    string strUsername = lstStringValue[1];
                    string text2 = lstStringValue[2];
                    long num = lstIntValue[0];
                    if (IsMe(text))
                    {
                        if (!StaticData.goHome)
                        {
                            Application.LoadLevel("SceneTables");
                        }
                    }
                    else
                    {
                        foreach (BasePlayer basePlayer in mArrLiengPlayer)
                        {
                            if (basePlayer.username == text)
                            {
                                PlayerLeaveTable(basePlayer.clientPos);
                                mDeck.ClearCard(basePlayer.clientPos);
                                mArrLiengPlayer.Remove(basePlayer);
                                // The loop stops right after Remove, because continuing to
                                // enumerate an ArrayList after it changes throws
                                // InvalidOperationException.
                                break;
                            }
                        }
                        CheckShowBlindPot();
                        // Between games the host gets group 0 back unless the new-game group 4 is
                        // showing; mid-game the turn passes to the name at [2].
                        if (!mGamePlaying)
                        {
                            if (AmIHost() && mActionBtnGroup.mCurrentGroup != 4)
                            {
                                mActionBtnGroup.SetActiveGroup(0);
                            }
                        }
                        else
                        {
                            SetOnTurn(text2);
                        }
                    }
                    CheckShowInvite();
                    break;
                }
            case 12:
                {
                    // Event 12: a blind change given as server seat [0] and amount [1], mapped to
                    // a client seat before drawing.
                    CommonVectorValue commonVectorValue = (CommonVectorValue)kEvent.dataObject;
                    List<long> lstIntValue = commonVectorValue.lstIntValue;
                    int num = (int)lstIntValue[0];
                    int clientPos = (int)mapServerPosToClientPos[num];
                    long num2 = lstIntValue[1];
                    SoundMng.GetInstance().PlaySoundBlindChange();
                    mDeck.PlayerSetBlind(clientPos, num2);
                    break;
                }
            case 15:
                {
                    // Event 15: a player's shown cards. Seat 0 is skipped because the local hand
                    // is drawn by mCard6h, and the flip sound plays either way.
                    CommonVectorValue commonVectorValue = (CommonVectorValue)kEvent.dataObject;
                    List<string> lstStringValue = commonVectorValue.lstStringValue;
                    List<long> lstIntValue = commonVectorValue.lstIntValue;
                    string username2 = lstStringValue[0];
                    int clientPlayer = GetPlayer(username2).clientPos;
                    if (clientPlayer != 0)
                    {
                        mDeck.PlayerFlipCards(clientPlayer, RallatorUtil.ConvertListLongToInt(lstIntValue));
                    }
                    SoundMng.GetInstance().PlaySoundFlipCard();
                    break;
                }
            case 14:
                {
                    // Event 14, the result: the leave flag is cleared and timers stop. When
                    // hostPlayer is not empty, the host flag moves to whoever sits at that
                    // player's seat.
                    mNeedToRegisterLeaveTable = false;
                    StopAllAvatarRunTime();
                    GambResultResponse gambResultResponse = (GambResultResponse)kEvent.dataObject;
                    List<GambPlayerResult> lstResult = gambResultResponse.lstResult;
                    if (gambResultResponse.hostPlayer != string.Empty)
                    {
                        int clientPos2 = GetPlayer(gambResultResponse.hostPlayer).clientPos;
                        foreach (BasePlayer basePlayer in mArrLiengPlayer)
                        {
                            if (basePlayer.clientPos == clientPos2)
                            {
                                basePlayer.isHost = true;
                            }
                            else
                            {
                                basePlayer.isHost = false;
                            }
                        }
                    }
                    // Each result's cards are flipped, through mCard6h for seat 0 and through
                    // mDeck for every other seat.
                    foreach (GambPlayerResult gambPlayerResult in lstResult)
                    {
                        string username3 = gambPlayerResult.username;
                        List<int> lstCardId = gambPlayerResult.lstCardId;
                        int clientPos3 = GetPlayer(username3).clientPos;
                        if (clientPos3 != 0)
                        {
                            mDeck.PlayerFlipCards(clientPos3, lstCardId);
                        }
                        else
                        {
                            mCard6h.FlipCards(lstCardId);
                        }
                    }
                    // Scores and money appear after the ShowGameResult delay, while the playing
                    // flags and buttons reset at once.
                    StartCoroutine(ShowGameResult(lstResult));
                    mGamePlaying = false;
                    mMePlaying = false;
                    mActionBtnGroup.SetActiveGroup(-1);
                    foreach (BasePlayer audience in mArrLiengPlayer)
                    {
                        audience.isPlaying = false;
                    }
                    break;
                }
            default:
                break;
        }
    }

    public IEnumerator ShowGameResult(List<GambPlayerResult> arrResult)
    {
        // After two seconds, each result shows its money change, a point label and the new balance
        // at the player's seat.
        yield return new WaitForSeconds(2f);
        SoundMng.GetInstance().PlaySoundWin();
        foreach (GambPlayerResult result in arrResult)
        {
            int point = result.point;
            string usn = result.username;
            long blc = result.balance;
            long diff = result.money;
            List<int> arrCardId = result.lstCardId;
            int pos = GetClientPositionFromUsername(usn);
            mEffect.AddKoinEffectToPos(pos, diff);
            string strPoint = string.Empty;
            // Points below 1000 show as a count, 1000, 2000 and 3000 get their named labels, and
            // any other value leaves the label empty. A point of -1 builds "-1 điểm" here, but the
            // check below keeps it from showing.
            if (result.point < 1000)
            {
                strPoint = strPoint + result.point + " điểm";
            }
            else if (result.point == 3000)
            {
                strPoint = "Sáp";
            }
            else if (result.point == 2000)
            {
                strPoint = "Liêng";
            }
            else if (result.point == 1000)
            {
                strPoint = "Ảnh";
            }
            if (result.point != -1)
            {
                mEffect.AddPopStatusToPos(pos, strPoint);
                SetStatusOnAvatar(usn, strPoint);
            }
            UpdatePlayerBalance(pos, blc);
        }
        // The pots are redrawn, all hidden because mGamePlaying was already set false when the
        // event was handled, and a pending leave request is then processed.
        CheckShowBlindPot();
        if (mRegToLeaveTable)
        {
            ProcessRequestLeaveTable();
        }
        yield break;
    }

    public void SetOnTurn(string turn)
    {
        // An empty name returns before any timer is touched. An unknown name stops all timers but
        // starts none.
        if (turn == string.Empty)
        {
            return;
        }
        StopAllAvatarRunTime();
        BasePlayer player = GetPlayer(turn);
        if (player == null)
        {
            return;
        }
        StartAvatarRunTime(player.clientPos);
        // Buttons follow the turn: group 5 on the local player's turn, group 7 while the local
        // player is still in the hand, and none otherwise. A group is set again only when it
        // differs from the current one.
        if (IsMe(turn))
        {
            mActionBtnGroup.SetActiveGroup(5);
        }
        else if (mMePlaying)
        {
            if (mActionBtnGroup.mCurrentGroup != 7)
            {
                mActionBtnGroup.SetActiveGroup(7);
            }
        }
        else if (mActionBtnGroup.mCurrentGroup != -1)
        {
            mActionBtnGroup.SetActiveGroup(-1);
        }
    }

    private IEnumerator FlipCard(List<int> lstCardId, int point)
    {
        // After one second the local cards are shown and their point title pops at seat 0.
        yield return new WaitForSeconds(1f);
        mCard6h.FlipCards(lstCardId);
        mEffect.AddPopStatusToPos(0, GetLiengPointTitle(point));
        yield break;
    }

    private string GetLiengPointTitle(int point)
    {
        string text = string.Empty;
        // Uses the same labels as ShowGameResult, except that -1 maps to "Úp bỏ" and every other
        // unnamed value becomes a count; for example, 7 gives "7 điểm" and 1500 gives "1500 điểm".
        switch (point)
        {
            case -1:
                text = "Úp bỏ";
                break;
            case 1000:
                text = "Ảnh";
                break;
            case 2000:
                text = "Liêng";
                break;
            case 3000:
                text = "Sáp";
                break;
            default:
                text = point + " điểm";
                break;
        }
        return text;
    }
}
