/*
 * Runs the client side of one Bacay card table: it builds the scene from the shared player list,
 * reacts to server events, and turns button presses into session requests. SetupLayoutBacay maps
 * each player's server seat to a client seat, creates three NGUI panels (deck, own cards, effects)
 * and picks the starting button group. OnDispatch then drives each round: game start fills
 * mLstCardIdToFlip with this user's card ids, flips are reported per card or all at once, and the
 * score event plays the results and shows the new-round button. mArrBcPlayer, mGamePlaying and the
 * active action group are shared state that these handlers read and rewrite as players join, leave
 * and play.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

//-------------------------------------
// Game Bacay
//-------------------------------------
public class GameBacay : Gamb4Scene {

    //-------------------------------------
    // init depth cho cac doi tuong tren man
    const int DEPTH_CARD_6h = 10;
    const int DEPTH_EFFECT = 11;


    //-------------------------------------
    // Action group params

    //group
    const int GROUP_START = 0;
    /// <summary>
    /// Each group is named for the state the user is in, and it holds the button that leaves that
    /// state: GROUP_READY offers "not ready", and GROUP_NOT_READY offers "ready" plus the bet
    /// button.
    /// </summary>
    const int GROUP_READY = 1;
    const int GROUP_NOT_READY = 2;
    const int GROUP_END_GAME = 4;
    const int GROUP_NONE = -1;
    const int GROUP_FLIP_ALL = 5;
    //action
    const int ACTION_START = 1;
    const int ACTION_READY = 2;
    const int ACTION_NOT_READY = 3;
    const int ACTION_DONE_GAME = 4;
    const int ACTION_FLIP_ALL = 7;
    const int ACTION_SETTING = 5;
    const int ACTION_BLIND = 6;
    //-------------------------------------

    //game variable
    bool mTestGame= false;
    /// <summary>
    /// Holds the same list object as StaticData.listPlayer, so joins and removals made here also
    /// change that shared list.
    /// </summary>
    protected ArrayList mArrBcPlayer;
    protected BacayDeck mDeck;
    protected CardDragDropScript mCard6h;
    long mMinBlind;
    long mMaxBlind;
    /// <summary>
    /// Queue of this user's own card ids that are still face down, in deal order. GetCardToFlip
    /// takes from the front, and the flip-all button sends whatever is left.
    /// </summary>
    List<int> mLstCardIdToFlip;

    //-------------------------------------
    // Khoi tao layout
    public override void Start() {
        base.Start();
        SetupLayoutBacay();
    }
    void SetupLayoutBacay()
    {
        //init variables
        mArrBcPlayer = StaticData.listPlayer;
        mMinBlind = StaticData.minBlind;
        // A missing or non-positive minimum bet falls back to 1000, which becomes the lower bound
        // of the bet panel.
        if (mMinBlind <= 0) mMinBlind = 1000;
        mMaxBlind = StaticData.maxBlind;
        mTestGame = false;

        // With no player list and test mode off, the method returns before any panel or button
        // group exists, so later handlers that use mDeck or mCard6h have nothing to work on.
        if (mArrBcPlayer == null && !mTestGame) return;

        // Seat 6 is kept when no entry matches the logged-in username. The seat found is then
        // passed to CalculateGamePostionMapping, which fills mapServerPosToClientPos.
        int meServerPosition = 6;//default
        if (mArrBcPlayer != null)
        {
            foreach (BacayPlayer bp in mArrBcPlayer)
            {
                if (bp.username == BemContext.GetInstance().username)
                {
                    meServerPosition = bp.serverPos;
                }
            }
        }
        //setup player avatars
        CalculateGamePostionMapping(meServerPosition);
        //chua tinh toan do duoc trang thai gamePlaying luc user moi vao
        mGamePlaying = false;
        // Avatars are hidden first so seats left over from an earlier layout don't stay visible.
        // Only players in the list are shown again below.
        HideAllAvatar();
        if (mArrBcPlayer != null)
        {
            foreach (BacayPlayer bp in mArrBcPlayer)
            {
                if (bp.isPlaying)
                {
                    //nguoi choi dang choi
                    mGamePlaying = true;
                }
                // Every server seat is turned into a client seat through the table built just
                // above. A player whose seat is missing from that table would fail at this cast.
                int cliPost = (int)mapServerPosToClientPos[bp.serverPos];
                bp.clientPos = cliPost;
                ShowInfoOnAvatar(bp);
                if (bp.isHost)
                {
                    mHostName = bp.username;
                }
            }
        }
        CheckShowInvite();
        CheckShowHostIcon();

        //create action group
        CreateActionGroup();

        //vien, card goc
        GameObject uiRoot = GameObject.Find("UI Root");
        // The deck panel gets a callback for avatar screen positions so it can animate cards
        // toward each seat.
        GameObject panelDeck = NGUITools.AddChild(uiRoot);
        panelDeck.name = "PanelDeck";
        panelDeck.AddComponent<UIPanel>();
        mDeck = panelDeck.AddComponent<BacayDeck>();
        mDeck.GetAvatarScreenPointFromClientPos = new GambDeck.GetAvatarScreenPositionDelegate(GetAvatarScreenPosition);

        //panel  card 6h
        GameObject panelCard6h = NGUITools.AddChild(uiRoot);
        panelCard6h.name = "PanelCard6h";
        UIPanel p = panelCard6h.AddComponent<UIPanel>();
        // The own-card panel sits at depth 0 and the effect panel at DEPTH_EFFECT, so in NGUI
        // effects draw above this user's cards.
        p.depth = 0;
        mCard6h = panelCard6h.AddComponent<CardDragDropScript>();
        mCard6h.SetModeBacay();
        // Dragging to flip a card asks GetCardToFlip for the next real card id. That call also
        // reports the flip to the server.
        mCard6h.GetCardToFlipCallback = new CardDragDropScript.GetCardToFlipDelegate(GetCardToFlip);
        
        //panel effect
        GameObject panelEffect = NGUITools.AddChild(uiRoot);
        panelEffect.name = "PanelEffect";
        UIPanel pel = panelEffect.AddComponent<UIPanel>();
        pel.depth = DEPTH_EFFECT;
        mEffect = panelEffect.AddComponent<EffectPanel>();
        mEffect.getAvatarScreenPointFromClientPos = new EffectPanel.GetAvatarScreenPositionDelegate(GetAvatarScreenPosition);

        UpdateTableInfo();
        mDeck.SetupBlindPot();
        // Joining mid-round: buttons are hidden and each playing seat gets its cards, with the
        // already shown ones face up. The toast is skipped on resume, because the resume event
        // rebuilds this user's own hand.
        if (mGamePlaying)
        {
            mActionBtnGroup.SetActiveGroup(GROUP_NONE);
            foreach (BacayPlayer bp in mArrBcPlayer)
            {
                if (bp.isPlaying)
                {
                    mDeck.PlayerInitCards(bp.clientPos);
                    mDeck.PlayerFlipCards(bp.clientPos, bp.lstShowCardId);
                }
            }
            if (!StaticData.isResume)
            {
                ShowToastMessage("Bàn đang chơi. Hãy chờ ít phút.");
            }
        }
        else 
        {
            // Outside a round the host gets start and settings, while everyone else gets the ready
            // and bet group.
            if (AmIHost())
            {
                mActionBtnGroup.SetActiveGroup(GROUP_START);
            }
            else
            {
                mActionBtnGroup.SetActiveGroup(GROUP_NOT_READY);
            }
        }
        CheckShowBlindPot();

        //init blind 
        foreach (BacayPlayer bp in mArrBcPlayer)
        {
            // Bets are placed after SetupBlindPot and CheckShowBlindPot so each amount lands in a
            // pot that already exists.
            mDeck.PlayerSetBlind(bp.clientPos, bp.blind);
            Debug.Log("------- Player blind : " + bp.clientPos + ":" + bp.blind);
        }
        // The flag is cleared before ResumeGame so that a later load of this scene does not resume
        // again. The EVENT_RESUME_GAME reply then restores this user's hand.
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

    void TestGame()
    {
        // Three -1 ids deal three face-down placeholder cards. Seats 0, 9 and 3 then get face-down
        // hands in the deck panel.
        mCard6h.InitCard(new List<int> { -1, -1, -1 });
        mActionBtnGroup.SetActiveGroup(GROUP_START);
        mDeck.PlayerInitCards(0);
        mDeck.PlayerInitCards(9);
        mDeck.PlayerInitCards(3);        
    }


    void UpdateTableInfo() {
        string sTableInfo = string.Format("{0}. Bàn:{1}",
            RallatorUtil.GetShortGameTitleFromCode(BemContext.GetInstance().currentGameCode),
            StaticData.tableName);
        SetTableInfo(sTableInfo);
    }

    public void CreateActionGroup()
    {
        // Every button in every group goes to ButtonActionClick, which tells them apart by the
        // ActionItem id given here.
        ButtonBaseCallback baseCallback = new ButtonBaseCallback(ButtonActionClick);
        //group start
        List<ActionItem> arrayStartButton = new List<ActionItem>();
        arrayStartButton.Add(new ActionItem(ACTION_START, "Bắt đầu"));
        arrayStartButton.Add(new ActionItem(ACTION_SETTING, "Cài đặt"));
        mActionBtnGroup.AddActionGroup(GROUP_START, arrayStartButton, baseCallback);

        //group not ready
        List<ActionItem> arrayBackButton = new List<ActionItem>();
        arrayBackButton.Add(new ActionItem(ACTION_NOT_READY, "Bỏ sẵn sàng"));
        mActionBtnGroup.AddActionGroup(GROUP_READY, arrayBackButton, baseCallback);

        //group ready
        List<ActionItem> arrayReadyButton = new List<ActionItem>();
        arrayReadyButton.Add(new ActionItem(ACTION_READY, "Sẵn sàng"));
        arrayReadyButton.Add(new ActionItem(ACTION_BLIND, "Đặt cược"));
        mActionBtnGroup.AddActionGroup(GROUP_NOT_READY, arrayReadyButton, baseCallback);

        //group then game di
        List<ActionItem> arrayThengameDi = new List<ActionItem>();
        arrayThengameDi.Add(new ActionItem(ACTION_DONE_GAME, "Ván mới"));
        mActionBtnGroup.AddActionGroup(GROUP_END_GAME, arrayThengameDi, baseCallback);

        //group flip
        List<ActionItem> arrayFlip = new List<ActionItem>();
        arrayFlip.Add(new ActionItem(ACTION_FLIP_ALL, "Lật tất"));
        mActionBtnGroup.AddActionGroup(GROUP_FLIP_ALL, arrayFlip, baseCallback);
    }
    //-------------------------------------

    protected override int GetClientPositionFromUsername(string username)
    {
        // Returns the client seat of the first matching player, or -1 when the name is not at the
        // table. ShowGameResult and the flip handler use this to pick which seat to update.
        foreach (BasePlayer bp in this.mArrBcPlayer)
        {
            if (username == bp.username)
            {
                return bp.clientPos;
            }
        }
        return -1;
    }

    //override
    protected override void PlayerChangeReadyStatus(string username, bool ready)
    {
        // The base class runs first. The stored flag and the buttons change afterwards, and only
        // this user's own buttons change, and only when they are not the host.
        base.PlayerChangeReadyStatus(username, ready);

        BasePlayer player = GetPlayer(username);
        // The player is not checked for null here, so the username has to belong to someone in
        // mArrBcPlayer.
        player.isReady = ready;
        //change action button
        if (IsMe(username) && (!AmIHost()))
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
    /// Same linear search as GetClientPositionFromUsername, but returns the player or null.
    /// </summary>
    protected BasePlayer GetPlayer(String username)
    {
        foreach (BasePlayer bp in this.mArrBcPlayer)
        {
            if (username == bp.username)
            {
                return bp;
            }
        }
        return null;
    }
    //override
    protected override BasePlayer GetPlayer(int clientPos)
    {
        foreach (BasePlayer bp in this.mArrBcPlayer)
        {
            if (clientPos == bp.clientPos)
            {
                return bp;
            }
        }
        return null;
    }




    //----------------------------------------
    void CheckShowBlindPot() {
        // All four client seats used by this table are cleared first. Then pots are shown again
        // only for the players who qualify.
        mDeck.HideBlindPot(6);
        mDeck.HideBlindPot(0);
        mDeck.HideBlindPot(3);
        mDeck.HideBlindPot(9);
        foreach (BacayPlayer bp in mArrBcPlayer)
        {
            if (bp.isHost)//is host
            {
                //ko hien pot cho host
                continue;
            }
            // A player who joined while a round runs gets no pot until it ends. When no round is
            // running, every non-host gets one.
            if ((!bp.isPlaying) && mGamePlaying)
            {
                //den 2 cho them la ko choi -> ko hien
                continue;
            }
            //hien thi
            mDeck.ShowBlindPot(bp.clientPos);
        }
    }

    #region New code
    /// <summary>
    /// The newcomer is given a client seat, added to the shared list and then drawn.
    /// CheckShowBlindPot must run after the add so it can see the new player, and the bet is set
    /// last into that pot.
    /// </summary>
    void PlayerJoin(BacayPlayer bp)
    {
        int cliPost = (int)mapServerPosToClientPos[bp.serverPos];
        bp.clientPos = cliPost;
        mArrBcPlayer.Add(bp);
        ShowInfoOnAvatar(bp);
        CheckShowInvite();
        CheckShowBlindPot();
        mDeck.PlayerSetBlind(bp.clientPos, bp.blind);
    }
    #endregion



    //-------------------------------------
    protected virtual void ButtonActionClick(GameObject goBtn)
    {
        ButtonBaseScript act = goBtn.GetComponent<ButtonBaseScript>();
        Debug.Log("------ button action click :" + act.buttonId);
        switch (act.buttonId)
        {
            // Both ready buttons send the same toggle request. A loading box covers the wait for
            // the reply.
            case ACTION_READY:
            case ACTION_NOT_READY:
                //sent message
                ShowDelayLoadingBox();
                BemContext.GetInstance().session.ToggleReady();
                break;
            case ACTION_START:
                if (mTestGame)
                {
                    mDeck.PlayerFlipCards(9, new List<int> { 1, 2, 3 });
                    mDeck.PlayerFlipCards(3, new List<int> { 11 });
                    mDeck.PlayerFlipCards(0, new List<int> { 23, 29 });
                }
                else
                {
                    ShowDelayLoadingBox();
                    BemContext.GetInstance().session.StartGame();
                }
                break;
            case ACTION_SETTING:
                ShowHostActionMenu();
                break;
            case ACTION_BLIND:
                // The bet ceiling is the lower of the table maximum and this user's balance. For
                // example, with a maximum of 50000 and a balance of 20000, the panel offers 1000
                // to 20000 when the minimum is the default.
                long buffBlind = mMaxBlind;
                if (BemContext.GetInstance().balance < buffBlind)
                {
                    buffBlind = BemContext.GetInstance().balance;
                }
                ShowPanelSetBlind("Đặt cược", mMinBlind, buffBlind, NewBlindSet);
                break;
            case ACTION_DONE_GAME:
                //An menu ket qua va hien thi button sau ket thuc game

                mGamePlaying = false;
                mDeck.ClearCard();
                mCard6h.ClearCard();
                foreach (BasePlayer bp in mArrBcPlayer)
                {
                    if (bp.isHost)
                    {
                        SetNameOnAvatar(bp.username);
                    }
                    else
                    {
                        //xoa het cac trang thai sau khi choi
                        PlayerChangeReadyStatus(bp.username, bp.isReady);
                    }
                }
                // This choice runs after the loop, so it replaces any group that
                // PlayerChangeReadyStatus picked for this user inside the loop.
                if (AmIHost())
                {
                    mActionBtnGroup.SetActiveGroup(GROUP_START);
                }
                else
                {
                    mActionBtnGroup.SetActiveGroup(GROUP_NOT_READY);
                }
                CheckShowBlindPot();
                break;
            case ACTION_FLIP_ALL:
                ShowDelayLoadingBox();
                // The remaining queued cards are turned face up locally. The same ids are then
                // sent in one request, instead of one request per card as GetCardToFlip does.
                mCard6h.FlipCards(mLstCardIdToFlip);
                //lat ca luon request
                BemContext.GetInstance().session.BacayFlipCard(mLstCardIdToFlip);
                break;
        }
    }

    /// <summary>
    /// Callback from the bet panel that sends the chosen amount to the server. The amount shown on
    /// screen changes only when EVENT_SET_BLIND_DONE arrives.
    /// </summary>
    void NewBlindSet(long koin)
    {
        BemContext.GetInstance().session.SetBlind(koin);
    }

    //-------------------------------------
    protected override void ButtonActionHostClick(int btnId)
    {
        base.ButtonActionHostClick(btnId);
        Debug.Log("------- Button Host Click:" + btnId);

        switch (btnId)
        {
            case PanelHostMenu.BUTTON_SET_BLIND:
                // Same cap as the bet button: the lower of mMaxBlind and the balance. The host is
                // refused with a toast instead, which matches CheckShowBlindPot never giving the
                // host a pot.
                long buffMaxBlind = mMaxBlind;
                if (BemContext.GetInstance().balance < buffMaxBlind)
                {
                    buffMaxBlind = BemContext.GetInstance().balance;
                }
                if (!(AmIHost()))
                {
                    ShowPanelSetBlind(mMinBlind, buffMaxBlind, NewBlindSet);
                }
                else
                {
                    ShowToastMessage("Bạn đang là chủ bàn");
                }
                break;
            case PanelHostMenu.BUTTON_KICK:
                ShowKickDialog(mArrBcPlayer);
                break;
        }
    }
    
    /// <summary>
    /// Returns -1 when nothing is queued. Otherwise it removes the front id and sends a flip for
    /// that one card. For example, with the queue [12, 30, 41] it returns 12, leaves [30, 41] and
    /// reports card 12.
    /// </summary>
    public int GetCardToFlip()
    {
        if (mLstCardIdToFlip == null || mLstCardIdToFlip.Count == 0)
        {
            return -1;
        }
        int ret = mLstCardIdToFlip[0];
        this.mLstCardIdToFlip.RemoveAt(0);

        //bien nay khi request len lat tung la 
        //phuc vu auto request len de lay diem
        BemContext.GetInstance().session.BacayFlipCard(ret);
        return ret;
    }
    

    //-------------------------------------
    public override void OnDispatch(KEvent kEvent)
    {
        base.OnDispatch(kEvent);
        switch (kEvent.eventId)
        {
            case BemConstants.EVENT_RESUME_GAME:
                // Resume payload: index 0 is a user id and is skipped, indices 1 to 3 are this
                // user's three cards, and index 4 is how many of them were already shown.
                bem.proto.CommonVectorValue cvvCard = (bem.proto.CommonVectorValue)kEvent.dataObject;
                List<long> arrCardId = cvvCard.lstIntValue;
                //cards are ready
                mLstCardIdToFlip = new List<int>();
                //cac la thu 2--4
                for (int i = 0; i < 3; ++i)
                {
                    mLstCardIdToFlip.Add((int)arrCardId[i + 1]);
                }
                //arrCardId[0] -- no = user id. unused
                mGamePlaying = true;

                int countShownCard = (int)arrCardId[4];
                // The hand is rebuilt as three face-down placeholders. The cards already shown are
                // then flipped from the front of the queue below.
                mCard6h.InitCard(new List<int>{-1,-1,-1}, false);


                //chay anim
                if (countShownCard < 3)
                {
                    StartAvatarRunTime(BemConstants.GAME_POS_6H);
                    mActionBtnGroup.SetActiveGroup(GROUP_FLIP_ALL);
                }
                else {
                    mActionBtnGroup.SetActiveGroup(GROUP_NONE);
                }
                //------------------------------------------
                //lat los da duoc lat
                if (countShownCard <= mLstCardIdToFlip.Count)
                {
                    List<int> tmpShowncards = new List<int>();
                    for (int i = 0; i < countShownCard; ++i)
                    {
                        int cardId = mLstCardIdToFlip[0];
                        tmpShowncards.Add(cardId);
                        mLstCardIdToFlip.RemoveAt(0);
                    }
                    mCard6h.FlipCards(tmpShowncards);
                }
                
                break;

            case BemConstants.EVENT_JOIN_TABLE_DONE:

                bem.proto.JoinTableResponse jtr = (bem.proto.JoinTableResponse)kEvent.dataObject;
                ArrayList arrPlayer = TablesScene.ParseListPlayer(jtr);
                // Only the first parsed player is added, as the newcomer to this table.
                if (arrPlayer.Count > 0)
                {
                    BacayPlayer bp = (BacayPlayer)arrPlayer[0];
                    PlayerJoin(bp);
                }

                break;

            case BemConstants.EVENT_LEAVE_TABLE_DONE:
                     
                bem.proto.CommonVectorValue cvvKick = (bem.proto.CommonVectorValue)kEvent.dataObject;
                List<string> arrKickUserInfo = cvvKick.lstStringValue;//user name / host name
                List<long> arrKickDetail = cvvKick.lstIntValue;//kicked --  type)

                // The string list holds the removed username and then the new host's username. The
                // number list's first entry is the kick type, where 1 means kicked for inactivity.
                String kickedUsername = arrKickUserInfo[0];
                String newHostUsername = arrKickUserInfo[1];
                int typeKick = (int)arrKickDetail[0];

                bool isKickedByInactive = (typeKick == 1); //1 la kick vi ko hoat dong, 0 la do chu ban chu dong kick.
                //-------------

                if (IsMe(newHostUsername) && !IsMe(mHostName))
                {
                    ShowToastMessage("Bạn đã thành chủ bàn", 2f);
                }
                mHostName = newHostUsername;
                CheckShowHostIcon();

                if (IsMe(kickedUsername))
                {
                    //am i kicked
                    if (isKickedByInactive)
                    {
                        StaticData.isKicked = true;
                        Application.LoadLevel("SceneTables");
                    }
                }
                else //ko phai minh
                {
                    if (isKickedByInactive)
                    {
                        string desciption = string.Format("{0} đã bị kick", GetPlayer(kickedUsername).screenName);
                        ShowToastMessage(desciption);
                    }
                    //remove this player
                    foreach (BasePlayer bp in mArrBcPlayer)
                    {
                        if (bp.username == kickedUsername)
                        {
                            PlayerLeaveTable(bp.clientPos);
                            // The loop breaks right after the removal, so the enumerator is never
                            // advanced over the changed list.
                            mArrBcPlayer.Remove(bp);
                            break;
                        }
                    }
                    //update host position
                    foreach (BasePlayer bp in mArrBcPlayer)
                    {
                        // Host flags are rewritten from the new host name, so exactly the players
                        // with that name are marked host. The host's avatar name is refreshed.
                        bp.isHost = (bp.username == newHostUsername);
                        if (bp.isHost)
                        {
                            SetNameOnAvatar(bp.username);
                        }
                    }
                    CheckShowBlindPot();
                    // A new host gets the start buttons only between rounds, and not while the
                    // results and new-round button are still on screen.
                    if (AmIHost() && (mActionBtnGroup.mCurrentGroup != GROUP_END_GAME ) && (!mGamePlaying))
                    {
                        mActionBtnGroup.SetActiveGroup(GROUP_START);
                    }
                }
                CheckShowInvite();

                break;

            case BemConstants.EVENT_BACAY_FLIP_CARD:
                
                bem.proto.CommonVectorValue cvvFlip = (bem.proto.CommonVectorValue)kEvent.dataObject;
                List<String> arrFlipUsn = cvvFlip.lstStringValue;
                List<long> arFlipCardl = cvvFlip.lstIntValue;
                String flipUsn = arrFlipUsn[0];
                int flipPos = GetClientPositionFromUsername(flipUsn);
                // This user's own cards are already turned by mCard6h when flipped locally, so
                // only other seats are redrawn from the event's card ids.
                if (flipPos != BemConstants.GAME_POS_6H)
                {
                    mDeck.PlayerFlipCards(flipPos, RallatorUtil.ConvertListLongToInt(arFlipCardl));
                }
                SoundMng.GetInstance().PlaySoundFlipCard();
                //stop time
                bool flip3 = false;
                if (flipPos == BemConstants.GAME_POS_6H)
                {
                    flip3 = mCard6h.IsPlayerFlipAll3Cards();
                }
                else
                {
                    flip3 = mDeck.IsPlayerFlipAll3Cards(flipPos);
                }
                // A seat's timer stops once all three of its cards are face up. For this user the
                // flip-all button is hidden as well.
                if (flip3)
                {
                    this.StopAvatarRunTime(flipPos);
                    if (flipPos == BemConstants.GAME_POS_6H)
                    {
                        mActionBtnGroup.SetActiveGroup(GROUP_NONE);
                    }
                }

                break;

            case BemConstants.EVENT_SET_BLIND_DONE:
                
                bem.proto.CommonVectorValue cvvBlind = (bem.proto.CommonVectorValue)kEvent.dataObject;
                List<string> arrBlindUsn = cvvBlind.lstStringValue;
                List<long> arrBlind = cvvBlind.lstIntValue;

                string blindUsn = arrBlindUsn[0];
                long blind = arrBlind[0];

                SoundMng.GetInstance().PlaySoundBlindChange();
                // The seat is looked up through GetPlayer, so the username in the event must
                // belong to a listed player.
                int blindPos = GetPlayer(blindUsn).clientPos;
                mDeck.PlayerSetBlind(blindPos, blind);
                
                break;

            case BemConstants.EVENT_GAME_STARTED:

                mGamePlaying = true;
                mMePlaying = true;
                bem.proto.CommonVectorValue cvvStart = (bem.proto.CommonVectorValue)kEvent.dataObject;
                List<long> arrCardIdStart = cvvStart.lstIntValue;
                
                //ai dang choi se chay avatar time
                foreach (BasePlayer bp in mArrBcPlayer)
                {
                    int pos = bp.clientPos;
                    StartAvatarRunTime(pos);
                    mDeck.PlayerInitCards(pos);
                    bp.isPlaying = true;
                    bp.isReady = false;

                    SetNameOnAvatar(bp.username);
                }

                // The ids sent with the start event become this user's flip queue. mCard6h only
                // shows three placeholders until each card is flipped.
                mLstCardIdToFlip = RallatorUtil.ConvertListLongToInt(arrCardIdStart);
                SoundMng.GetInstance().PlaySoundDeal3();
                mCard6h.InitCard(new List<int> { -1, -1, -1 });
                mActionBtnGroup.SetActiveGroup(GROUP_FLIP_ALL);
                
                break;

            case BemConstants.EVENT_TINH_DIEM:
                
                mMePlaying = false;
                // Timers stop as soon as scores arrive. The result coroutine then waits before
                // revealing everything.
                StopAllAvatarRunTime();
                bem.proto.GambResultResponse grr = (bem.proto.GambResultResponse)kEvent.dataObject;
                List<bem.proto.GambPlayerResult> arrResult = grr.lstResult;
                StartCoroutine(ShowGameResult(arrResult));
                break;

        }
    }
    public IEnumerator ShowGameResult(List<bem.proto.GambPlayerResult> arrResult)
    {
        // The two-second pause lets the last flip finish before the results are drawn.
        yield return new WaitForSeconds(2f);
        SoundMng.GetInstance().PlaySoundWin();
        foreach (bem.proto.GambPlayerResult r in arrResult)
        {
            int point = r.point;
            String usn = r.username;
            long blc = r.balance;
            long diff = r.money;
            List<int> arrCardId = r.lstCardId;

            int pos = GetClientPositionFromUsername(usn);
            //effect koin hien thi
            mEffect.AddKoinEffectToPos(pos, diff);

            string strPoint = string.Format("{0} điểm", point);
            //hien thi effect
            mEffect.AddPopStatusToPos(pos, strPoint);
            //hien thi tren avatar
            SetStatusOnAvatar(usn, strPoint);
            //cap nhat tien
            UpdatePlayerBalance(pos, blc);
            //lat bai
            if (pos != BemConstants.GAME_POS_6H)
            {
                mDeck.PlayerFlipCards(pos, arrCardId);
            }
            else
            {
                mCard6h.FlipCards(arrCardId);
            }
        }
        // After all results, pots are refreshed and only the new-round button is offered. Pressing
        // it runs the ACTION_DONE_GAME reset.
        CheckShowBlindPot();
        mActionBtnGroup.SetActiveGroup(GROUP_END_GAME);
    }
}
