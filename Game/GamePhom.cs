/*
 * Runs one Phom card table on the client. SetupLayoutPhom builds everything from StaticData: the
 * seat mapping, avatars, the button groups, and three NGUI panels for the shared deck (mDeck), the
 * hand at client position 6 (mCard6h) and effects. It must run before any event is handled. Button
 * presses in ButtonActionClick check the local selection, show a loading box and send one session
 * request. Server events arriving in OnDispatch then move cards, update balances and choose the
 * visible button group, mostly through SetOnTurn. mArrPhomPlayer, mUserOnTurn and mLastDropCardId
 * are the state those handlers share.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using bem.proto;

public class GamePhom : Gamb4Scene
{
    /// <summary>
    /// Depths of the three panels made in SetupLayoutPhom. In NGUI a higher depth draws on top, so
    /// effects cover the local hand, which covers the shared deck.
    /// </summary>
    private const int DEPTH_DECK = 10;
    private const int DEPTH_CARD_6h = 14;
    private const int DEPTH_EFFECT = 15;
	
    /// <summary>
    /// Keys of the button groups registered in CreateActionGroup and passed to SetActiveGroup.
    /// CreateActionGroup registers nothing under GROUP_NONE, which is set whenever the local player
    /// has nothing to do.
    /// </summary>
    private const int GROUP_NONE = -1;
    private const int GROUP_START = 111;
    private const int GROUP_READY = 1;
    private const int GROUP_NOT_READY = 2;
    private const int GROUP_END_GAME = 4;
	private const int GROUP_DROP = 5;
	private const int GROUP_DROP_U = 51;
	private const int GROUP_DRAW_CATCH = 6;
	private const int GROUP_HA = 7;
	private const int GROUP_GUI = 8;
	
	
    private const int GROUP_XEP_BAI = 10;
    /// <summary>
    /// Button ids stored in each ActionItem and read back as ButtonBaseScript.buttonId in
    /// ButtonActionClick. One id can sit in several groups: ACTION_XEP_BAI is in four groups and
    /// ACTION_DROP in two.
    /// </summary>
    private const int ACTION_START = 1;
    private const int ACTION_READY = 2;
    private const int ACTION_NOT_READY = 3;
    private const int ACTION_DONE_GAME = 4;
	private const int ACTION_DROP = 5;
	private const int ACTION_DRAW = 6;
	private const int ACTION_CATCH = 7;
	private const int ACTION_HA = 8;
	private const int ACTION_GUI = 9;
	private const int ACTION_NO_GUI = 10;
	private const int ACTION_U = 11;
	private const int ACTION_SETTING = 12;
    private const int ACTION_XEP_BAI = 13;
	
    /// <summary>
    /// SetupLayoutPhom assigns StaticData.listPlayer to this field, so both names refer to one
    /// ArrayList and joins and removals here change the static list as well. Every player lookup by
    /// name or position scans this list.
    /// </summary>
    protected ArrayList mArrPhomPlayer;
    protected PhomDeck mDeck;
    /// <summary>
    /// Handlers treat client position 6 as the local seat. Its hand, draws and catches go through
    /// mCard6h, while every other seat is drawn by mDeck.
    /// </summary>
    protected CardDragDropScript mCard6h;
    protected long mTableBlind = 0;
    protected bool mTestGame = false;

    /// <summary>
    /// Username whose avatar timer is running. SetOnTurn restarts the timer only when the turn
    /// moves to a different name.
    /// </summary>
    protected string mUserOnTurn = string.Empty;
	/// <summary>
	/// Card id of the latest drop, taken from EVENT_DROP_CARD or from resume data. ACTION_CATCH
	/// looks for hand cards that make a phom with it. It is -1 until a drop is seen.
	/// </summary>
	private int mLastDropCardId = -1;

    // Use this for initialization
    public override void Start ()
    {		
        base.Start();
		
        SetupLayoutPhom ();
        // Adds three quick-chat phrases for this game to the default chat list.
        mLstDefaultChat.Add("Ù");
        mLstDefaultChat.Add("Cháy rồi");
        mLstDefaultChat.Add("Bị ăn chốt này");
		
    }
	
    /// <summary>
    /// The order of steps matters. The seat mapping must exist before avatars get a clientPos, and
    /// the button groups must be registered before a group is activated. mDeck, mCard6h and mEffect
    /// are created here, so OnDispatch and PlayerJoin depend on this method having run.
    /// </summary>
    public void SetupLayoutPhom ()
    {
        mArrPhomPlayer = StaticData.listPlayer;
        // With no player list there is nothing to place, so no panel is created, except in test
        // mode.
        if (mArrPhomPlayer == null && !mTestGame)
        {
            return;
        }

        // Server seat of the local user, found by matching the session username. It stays 6 when
        // the user is not in the list. CalculateGamePostionMapping uses it to fill
        // mapServerPosToClientPos.
        int firstServerPos = 6;
		
        if (mArrPhomPlayer != null)
        {
            foreach (PhomPlayer p in mArrPhomPlayer)
            {
                if (p.username == BemContext.GetInstance().username)
                {
                    firstServerPos = p.serverPos;
                }
            }
        }
		
        CalculateGamePostionMapping(firstServerPos);
		
        // Reset here, then set to true if any listed player is already playing, which means a
        // round is in progress.
        mGamePlaying = false;
		
        HideAllAvatar();

        if (mArrPhomPlayer != null)
        {
            foreach (PhomPlayer p in mArrPhomPlayer)
            {
                if (p.isPlaying)
                {
                    mGamePlaying = true;
                }
				
                // The cast assumes that every player's serverPos is a key of the mapping that was
                // just built.
                int clientPos = (int)mapServerPosToClientPos[p.serverPos];
                p.clientPos = clientPos;
                ShowInfoOnAvatar(p);
				
                if (p.isHost)
                {
                    mHostName = p.username;
                }
            }
        }


        CheckShowInvite();
        CheckShowHostIcon();
        CreateActionGroup();
		
        // Three sibling panels are added under "UI Root", layered by the DEPTH constants.
        GameObject root = GameObject.Find("UI Root");
        GameObject tmp = NGUITools.AddChild(root);
        tmp.name = "PanelDeck";
        UIPanel panel = tmp.AddComponent<UIPanel>();
        panel.depth = DEPTH_DECK;
		
        mDeck = tmp.AddComponent<PhomDeck>();
        // Deck and effects get a callback from client position to avatar screen point, used to
        // animate toward a seat.
        mDeck.GetAvatarScreenPointFromClientPos = GetAvatarScreenPosition;
		
        tmp = NGUITools.AddChild(root);
        tmp.name = "PanelCard6h";
		
        panel = tmp.AddComponent<UIPanel>();
        panel.depth = DEPTH_CARD_6h;
		
        mCard6h = tmp.AddComponent<CardDragDropScript>();
        mCard6h.SetModePhom();
		
        // The deck is wired to the hand so that cards moving to or from the local seat use hand
        // positions, and so that the deck can clear the hand.
        mDeck.Get6hCardPostion = mCard6h.GetCardPostion;
        mDeck.DestroyListCard6h = mCard6h.DestroyListCard;
		
        tmp = NGUITools.AddChild(root);
        tmp.name = "PanelEffect";
        panel = tmp.AddComponent<UIPanel>();
        panel.depth = DEPTH_EFFECT;
		
        mEffect = tmp.AddComponent<EffectPanel>();
        mEffect.getAvatarScreenPointFromClientPos = GetAvatarScreenPosition;

		mTableBlind = StaticData.tableBlind;
        UpdateTableInfo();
		
        // Joining a round in progress: buttons are hidden and each playing seat gets its discard
        // pile back. A seat with laid phoms shows them; otherwise it shows its caught cards.
        if (mGamePlaying)
        {
            mActionBtnGroup.SetActiveGroup(GROUP_NONE);
            foreach (PhomPlayer player in mArrPhomPlayer)
            {
                if (player.isPlaying)
                {
                    mDeck.SetPlayerOffHandCard(player.clientPos, player.lstCardIdDrop);
                    if (player.lstPhom.Count > 0)
                    {
                        mDeck.PlayerHaPhom(player.clientPos, player.lstPhom);
                    }
                    else
                    {
                        mDeck.SetPlayerCatchedCard(player.clientPos, player.lstCardIdCatched);
                    }
                }
            }
			
            // The "please wait" toast is skipped when resuming a dropped session.
            if (!StaticData.isResume)
            {
                ShowToastMessage("Bàn đang chơi. Hãy chờ ít phút.");
            }
        }
        else if (AmIHost())
        {
            mActionBtnGroup.SetActiveGroup(GROUP_START);
        }
        else 
        {
            mActionBtnGroup.SetActiveGroup(GROUP_NOT_READY);
        }
		
        // The flag is cleared before the request so the resume is asked for once.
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
	
    /// <summary>
    /// In test mode no connection work from the base class runs.
    /// </summary>
    public override void OnConnectSuccess()
    {
        if (mTestGame)
        {
			
        }
        else
        {
            base.OnConnectSuccess();
        }
    }
	
    /// <summary>
    /// Gives a fixed ten-card hand and the U/drop group, so the layout can be exercised without a
    /// server.
    /// </summary>
    private void TestGame()
    {
        mCard6h.InitCard(new List<int> {1, 2, 3, 5, 7, 6, 9, 10, 11, 33});
        mActionBtnGroup.SetActiveGroup(GROUP_DROP_U);	
    }
	
    /// <summary>
    /// Builds a line of the form "&lt;short game title&gt;. Bàn:&lt;table name&gt; -
    /// Cược:&lt;blind&gt;". It is called again whenever the blind changes.
    /// </summary>
    private void UpdateTableInfo()
    {
        string info = string.Format("{0}. Bàn:{1} - Cược:{2}", RallatorUtil.GetShortGameTitleFromCode(BemContext.GetInstance().currentGameCode), StaticData.tableName, RallatorUtil.FormatCurrencyAndRoundUp(mTableBlind));
        SetTableInfo(info);
    }
	
    /// <summary>
    /// All groups share one callback, and ButtonActionClick tells the buttons apart by buttonId.
    /// </summary>
    public virtual void CreateActionGroup()
    {
        ButtonBaseCallback callback = new ButtonBaseCallback(ButtonActionClick);
		
        //Group START / CHUAN-BI
        List<ActionItem> lstItem = new List<ActionItem>();
        lstItem.Add(new ActionItem(ACTION_START, "Bắt đầu"));
        lstItem.Add(new ActionItem(ACTION_SETTING,"Cài đặt"));
        mActionBtnGroup.AddActionGroup(GROUP_START, lstItem, callback);
		
        //Group CHUAN-BI
        lstItem = new List<ActionItem>();
        lstItem.Add(new ActionItem(ACTION_NOT_READY, "Bỏ sẵn sàng"));
        mActionBtnGroup.AddActionGroup(GROUP_READY, lstItem, callback);

        //Group BO CHUAN-BI		
        lstItem = new List<ActionItem>();
        lstItem.Add(new ActionItem(ACTION_READY, "Sẵn sàng"));
        mActionBtnGroup.AddActionGroup(GROUP_NOT_READY, lstItem, callback);	
		
        //Group KET THUC VAN CHOI
        lstItem = new List<ActionItem>();
        lstItem.Add(new ActionItem(ACTION_DONE_GAME, "Ván mới"));
        mActionBtnGroup.AddActionGroup(GROUP_END_GAME, lstItem, callback);
	
        //Group DROP
        lstItem = new List<ActionItem>();
        lstItem.Add(new ActionItem(ACTION_DROP, "Đánh bài"));
        lstItem.Add(new ActionItem(ACTION_XEP_BAI, "Xếp bài"));
        mActionBtnGroup.AddActionGroup(GROUP_DROP, lstItem, callback);
		
		//Group DROP U
		lstItem = new List<ActionItem>();
		lstItem.Add(new ActionItem(ACTION_U,"Ù"));
		lstItem.Add(new ActionItem(ACTION_DROP,"Đánh bài"));
		lstItem.Add(new ActionItem(ACTION_XEP_BAI, "Xếp bài"));
		mActionBtnGroup.AddActionGroup(GROUP_DROP_U, lstItem, callback);

		// Group GUI xac nhan		
		lstItem = new List<ActionItem>();
		lstItem.Add(new ActionItem(ACTION_GUI, "Gửi bài"));
		lstItem.Add(new ActionItem(ACTION_NO_GUI, "Không gửi"));
		mActionBtnGroup.AddActionGroup(GROUP_GUI, lstItem, callback);

        //Group DRAW - CATCH
        lstItem = new List<ActionItem>();
        lstItem.Add(new ActionItem(ACTION_DRAW, "Bốc bài"));
        lstItem.Add(new ActionItem(ACTION_CATCH, "Ăn quân"));
        lstItem.Add(new ActionItem(ACTION_XEP_BAI, "Xếp bài"));
        mActionBtnGroup.AddActionGroup(GROUP_DRAW_CATCH, lstItem, callback);
		
        //Group HA
        lstItem = new List<ActionItem>();
        lstItem.Add(new ActionItem(ACTION_HA, "Hạ bài"));
        mActionBtnGroup.AddActionGroup(GROUP_HA, lstItem, callback);
		
		//Group XEP BAI
		lstItem = new List<ActionItem>();
		lstItem.Add(new ActionItem(ACTION_XEP_BAI, "Xếp bài"));
		mActionBtnGroup.AddActionGroup(GROUP_XEP_BAI, lstItem, callback);
    }
	
	
    /// <summary>
    /// Returns -1 when no player has that username.
    /// </summary>
    protected override int GetClientPositionFromUsername(string username)
    {
        foreach (BasePlayer p in mArrPhomPlayer)
        {
            if (username == p.username)
            {
                return p.clientPos;
            }
        }
        return - 1;
    }	

	/// <summary>
	/// Branches that talk to the server check the local selection first, show a loading box and
	/// send one request. The table changes only when the matching event comes back through
	/// OnDispatch.
	/// </summary>
	protected virtual void ButtonActionClick(GameObject goBtn)
    {
        ButtonBaseScript btnBase = goBtn.GetComponent<ButtonBaseScript>();
	
        // Only the test-mode branch of ACTION_XEP_BAI uses this list, to lay out an eleven-card
        // hand at position 9.
        List<int> listCardU = new List<int> {1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11};		
        switch (btnBase.buttonId)
        {			
            case ACTION_XEP_BAI:
                if (mTestGame)
                {
                    mDeck.SetPlayerOnHandCard(9, listCardU);
                }
                else
                {
                    // While the laying (hạ) group is shown, arranging calls XepBai(true); in every
                    // other phase it calls XepBai(false).
                    if (mActionBtnGroup.mCurrentGroup == GROUP_HA)
                    {
                        mCard6h.XepBai(true);
                    }
                    else
                    {
                        mCard6h.XepBai(false);
                    }
                }
                break;
            case ACTION_SETTING:
                ShowHostActionMenu();
                break;
		    case ACTION_DRAW:
                // Ban action Draw Card
                ShowDelayLoadingBox();
                BemContext.GetInstance().session.PhomDrawCard();
                break;
		    case ACTION_CATCH:
                // Ban action Catch Card
                List<int> arrCanCatch = mCard6h.GetListCardCanMakePhomWithACardId(mLastDropCardId);
                // A catch needs exactly two hand cards that form a phom with the last dropped
                // card. A null result or any other count only shows a toast and sends nothing.
                if (arrCanCatch != null && arrCanCatch.Count == 2)
                {
                    ShowDelayLoadingBox();
                    BemContext.GetInstance().session.PhomCatchCard(arrCanCatch);
                }			
                else
                {
                    ShowToastMessage("Không thể ăn quân này");
                }
                break;
		    case ACTION_HA:
                // Ban action Ha Phom
                List<List<int>> arrPhom = mCard6h.GetListPhomTotNhat();
                ShowDelayLoadingBox();
                BemContext.GetInstance().session.PhomHa(arrPhom);		
                break;
		    case ACTION_GUI:
                // Ban action Gui card cho ban
                List<int> arrGui = mCard6h.GetSelectedCard();
                // Sending (gửi) needs at least one selected card. The whole selection is sent in
                // one request.
                if (arrGui.Count > 0)
                {
                    ShowDelayLoadingBox();
                    BemContext.GetInstance().session.PhomGui(arrGui);
                }
                else
                {
                    ShowToastMessage("Hãy chọn quân bài để gửi");
                }
                break;
		    case ACTION_NO_GUI:
                // Ban lua chon khong gui
                ShowDelayLoadingBox();
                BemContext.GetInstance().session.PhomDenyGui();
                break;
		    case ACTION_U:
                arrPhom = mCard6h.GetListPhomTotNhat();
                ShowDelayLoadingBox();
                BemContext.GetInstance().session.PhomU(arrPhom);
                break;
		    case ACTION_DROP:			
                // Ban action Drop Card
                arrCanCatch = mCard6h.GetSelectedCard();
                if (arrCanCatch.Count == 1)
                {
                    int cardDrop = arrCanCatch[0];
                    ShowDelayLoadingBox();
                    BemContext.GetInstance().session.PhomDropCard(cardDrop);
                }
                else
                {
                    ShowToastMessage("Hãy nhấc một quân bài lên để đánh");
                }
                break;
		    case ACTION_START:
                // Host ban it dau
                ShowDelayLoadingBox();
                BemContext.GetInstance().session.StartGame();
                break;
		    case ACTION_READY:
		    case ACTION_NOT_READY:
                // Toggle ready
                ShowDelayLoadingBox();				
                BemContext.GetInstance().session.ToggleReady();
                break;
            case ACTION_DONE_GAME:
			    // Go to next game			   
			    mGamePlaying = false;
                mDeck.Reset();
			    mCard6h.ClearCard();
			    foreach (BasePlayer p in mArrPhomPlayer)
			    {
				    if (!p.isHost)
				    {
					    PlayerChangeReadyStatus(p.username, p.isReady);
				    }
				    else
				    {
					    SetNameOnAvatar(p.username);
				    }
				
			    }
			
                if (AmIHost())
                {
                    mActionBtnGroup.SetActiveGroup(GROUP_START);				
                }
                else 
                {
                    mActionBtnGroup.SetActiveGroup(GROUP_NOT_READY);
                }
			
                // A non-host immediately sends a ready toggle. Its NOT_READY group stays visible
                // until PlayerChangeReadyStatus reports the new state.
                if (!AmIHost())
                {					
                    ShowDelayLoadingBox();
                    BemContext.GetInstance().session.ToggleReady();
                }
                break;
        }
    }
	
    /// <summary>
    /// Host menu ids: 1 opens the blind picker and 2 opens the kick dialog. Other ids are handled
    /// only by the base class.
    /// </summary>
    protected override void ButtonActionHostClick(int btnId)
    {
        base.ButtonActionHostClick(btnId);
        Debug.Log("------- Button Host Click:" + btnId);
        switch (btnId)
        {
        case 1:
            // Set blind -> update Table blind.
            List<long> blindArray = RallatorUtil.GetListBlind();
            ShowPanelSetBlind(blindArray, KoinBlindSet);			
            break;
        case 2:			
            // Show panel kick.
            ShowKickDialog(mArrPhomPlayer);
            break;		
        }
    }
	
    /// <summary>
    /// Only sends the request. mTableBlind and the table title change when EVENT_SET_BLIND_DONE
    /// arrives.
    /// </summary>
    private void KoinBlindSet(long koin)
    {
        BemContext.GetInstance().session.SetBlind(koin);
    }
	
    /// <summary>
    /// Needs the mapping built in SetupLayoutPhom, and the new seat must already be a key in it.
    /// </summary>
    public void PlayerJoin(BasePlayer bp)
    {
        int clientPos = (int)mapServerPosToClientPos[bp.serverPos];
        bp.clientPos = clientPos;
        mArrPhomPlayer.Add(bp);
        ShowInfoOnAvatar(bp);
        CheckShowInvite();
    }
	
    /// <summary>
    /// Every player's ready flag is stored, but only a local non-host gets its button group
    /// switched. The host keeps the START group.
    /// </summary>
    protected override void PlayerChangeReadyStatus(string username, bool ready)
    {
        base.PlayerChangeReadyStatus(username, ready);
		
        // Hien tai chi quan ly nhung player trong listPhomPlayer.
        BasePlayer bp = GetPlayer(username);
        bp.isReady = ready;
		
        // Neu minh thi change icon action.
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
    /// Returns the first player with that username, or null.
    /// </summary>
    protected BasePlayer GetPlayer(string username)
    {
        foreach (BasePlayer p in mArrPhomPlayer)
        {
            if (username == p.username)
            {
                return p;
            }
        }
        return null;
    }
	
    protected override BasePlayer GetPlayer(int clientPos)
    {
        foreach (BasePlayer p in mArrPhomPlayer)
        {
            if (clientPos == p.clientPos)
            {
                return p;
            }
        }
        return null;
    }

    /// <summary>
    /// Each case reads a positional payload, either a CommonVectorValue with parallel
    /// lstIntValue/lstStringValue or a typed response. The field order noted below must match what
    /// the session delivers.
    /// </summary>
    public override void OnDispatch(KEvent kEvent)
    {
        base.OnDispatch(kEvent);
        switch (kEvent.eventId)
        {		
		    case BemConstants.EVENT_RESUME_GAME:
                // The int list is a turn index followed by sections. Status codes, hand cards and
                // discards each end at -1, caught cards end at -2, and the rest are laid phoms
                // separated by -2. Example: [2, 57, -1, 4, 8, -1, 20, -1, 30, -2, 1, 2, 3, -2, 5,
                // 6, 7] gives server seat 6, status [57], hand [4, 8], discards [20], caught [30]
                // and phoms [[1, 2, 3], [5, 6, 7]].
                CommonVectorValue obj = (CommonVectorValue)kEvent.dataObject;
                List<long> arrLong = obj.lstIntValue;
                // A turn index from 0 to 3 selects server seat 0, 9, 6 or 3. A negative index
                // means no turn is restored.
                int[] serverPosMap = new int[] {0, 9, 6, 3};
                int turnIndex = (int)arrLong [0];
                int serverPos = -1;
                if (turnIndex >= 0)
                {
                    serverPos = serverPosMap [turnIndex];
                }
                int index = 1;
                // 1.
                List<int> arrStatus = new List<int>();
                // Each section loop leaves index just past its separator. If a section has no
                // separator it runs to the end, and the sections after it come out empty.
                for (int i = index; i < arrLong.Count; i++)
                {
                    long c = arrLong [i];
                    if (c != - 1)
                    {
                        arrStatus.Add((int)arrLong [i]);
                        index = i + 1;
                    }
                    else 
                    {
                        index = i + 1;
                        break;
                    }
                }
                // 2.
                List<int> arrOnHand = new List<int>();
                for (int i = index; i < arrLong.Count; i++)
                {
                    long c = arrLong [i];
                    if (c != - 1)
                    {
                        arrOnHand.Add((int)arrLong [i]);
                        index = i + 1;
                    }
                    else 
                    {
                        index = i + 1;
                        break;
                    }
                }
                // 3.
                List<int> arrOffHand = new List<int>();
                for (int i = index; i < arrLong.Count; i++)
                {
                    long c = arrLong [i];
                    if (c != - 1)
                    {
                        arrOffHand.Add((int)arrLong [i]);
                        index = i + 1;
                    }
                    else 
                    {
                        index = i + 1;
                        break;
                    }
                }
                // 4.
                List<int> arrCatch = new List<int>();
                for (int i = index; i < arrLong.Count; i++)
                {
                    long c = arrLong [i];
                    if (c != - 2)
                    {
                        arrCatch.Add((int)arrLong [i]);
                        index = i + 1;
                    }
                    else 
                    {
                        index = i + 1;
                        break;
                    }
                }
			
                // Each -2 closes the current phom. The last phom has no closing separator, so it
                // is added when the final element is reached, unless it is empty.
                List<List<int>> arrHaPhomCua6h = new List<List<int>>();
                List<int> bo = new List<int>();
                for (int i = index; i < arrLong.Count; i++)
                {
                    int c = (int)arrLong [i];
                    if (c == - 2)
                    {
                        arrHaPhomCua6h.Add(bo);
                        bo = new List<int>();
                    }
                    else 
                    {
                        bo.Add(c);
                    }
				
                    if (i == arrLong.Count - 1)
                    {
                        if (bo.Count > 0)
                        {
                            arrHaPhomCua6h.Add(bo);
                        }
                    }
                }
			
                if (serverPos >= 0)
                {
                    int clientPos = (int)mapServerPosToClientPos [serverPos];
                    BasePlayer bp = GetPlayer(clientPos);
                    SetOnTurn(bp.username);
				
                    if (IsMe(bp.username))
                    {
					
                        // The first status code found chooses the local buttons, checked in the
                        // order 55, 57, 58, 61. For 58 the hand is also arranged for laying after
                        // 0.8 s, which gives InitCard below time to run first.
                        if (arrStatus.Contains(55))
                        {
                            mActionBtnGroup.SetActiveGroup(GROUP_DRAW_CATCH);
                        }
                        else if (arrStatus.Contains(57))
                        {
                            mActionBtnGroup.SetActiveGroup(GROUP_DROP);	
                        }
                        else if (arrStatus.Contains(58))
                        {						
                            StartCoroutine(XepPhomDeHaWithDelay(0.8f));
                            mActionBtnGroup.SetActiveGroup(GROUP_HA);	
                        }
						
                        else if (arrStatus.Contains(61))
                        {						
                            mActionBtnGroup.SetActiveGroup(GROUP_GUI);	
                        }	
                    }
                }
			

                // A seat that has laid phoms shows them instead of marking caught cards.
                mCard6h.InitCard(arrOnHand, false);
                if (arrHaPhomCua6h.Count > 0)
                {
                    mDeck.Player6hHaPhom(arrHaPhomCua6h);
                }
                else 
                {
                    foreach (int i in arrCatch)
                    {
                        mCard6h.SetCatchedCard(i);
                    }
                }

                // The local discard pile is placed at seat 6.
                mDeck.SetPlayerOffHandCard(6, arrOffHand);
			
                // Last card drop
                List<string> arrStr = obj.lstStringValue;
                // lstStringValue[0] holds the last dropped card as text. If it does not parse as
                // an int, the previous mLastDropCardId is kept.
                if (arrStr.Count > 0)
                {
                    string lastCardDrop = arrStr[0];
                    Debug.Log("resume------------ last card =" + lastCardDrop);
                    
                    int result;
                    if (int.TryParse(lastCardDrop, out result))
                    {
                        mLastDropCardId = result;
                    }
                }
			
			
                break;
            case BemConstants.EVENT_LEAVE_TABLE_DONE:
                // Strings are [player leaving, new host, player on turn] and ints are [kick flag,
                // where 1 means kicked].
                CommonVectorValue vecVal = (CommonVectorValue)kEvent.dataObject;
                List<string> arr = vecVal.lstStringValue;
                List<long> arrFlag = vecVal.lstIntValue;
                string oldHost = arr [0];
                string newHost = arr [1];
                string turn = arr [2];
                // The toast appears only when the host role passes to the local user.
                if (IsMe(newHost) && !IsMe(mHostName))
                {
                    ShowToastMessage("Bạn đã thành chủ bàn", 2);		
                }
                mHostName = newHost;
                CheckShowHostIcon();
			
                long flagKick = arrFlag [0];
                bool kick = (flagKick == 1);

                // When the local user is the one leaving, only a kick has an effect here: isKicked
                // is set and the table list scene is loaded.
                if (IsMe(oldHost))
                {
                    if (kick)
                    {
                        StaticData.isKicked = true;
                        Application.LoadLevel("SceneTables");
                    }
                }
                else 
                {
                    // Update player list.
                    if (kick)
                    {
                        string message = string.Format("{0} đã bị kick", GetPlayer(oldHost).screenName);
                        ShowToastMessage(message);
                    }
                    foreach (BasePlayer bp in mArrPhomPlayer)
                    {
                        if (bp.username == oldHost)
                        {
                            PlayerLeaveTable(bp.clientPos);
                            // The loop breaks right after Remove, because continuing to enumerate
                            // an ArrayList that has been changed throws.
                            mArrPhomPlayer.Remove(bp);
                            break;
                        }
                    }
                    foreach (BasePlayer bp in mArrPhomPlayer)
                    {
                        bp.isHost = (bp.username == newHost);
                        if (bp.isHost)
                        {
                            SetNameOnAvatar(bp.username);
                        }
                    }
				
                    // Between rounds, a local host sees START unless the result buttons are
                    // showing. During a round the turn is reassigned, and if it is the local
                    // user's turn the draw/catch group appears.
                    if (!mGamePlaying)
                    {
                        if (AmIHost() && mActionBtnGroup.mCurrentGroup != GROUP_END_GAME)
                        {
                            mActionBtnGroup.SetActiveGroup(GROUP_START);
                        }
                    }
                    else 
                    {
                        SetOnTurn(turn, BemConstants.EVENT_LEAVE_TABLE_DONE);
					
                    }
                }			
                break;
            case BemConstants.EVENT_JOIN_TABLE_DONE:
                JoinTableResponse jtRes = (JoinTableResponse)kEvent.dataObject;				
                // Only the first parsed player is added to the table.
                ArrayList arr2 = TablesScene.ParseListPlayer(jtRes);
			
                if (arr2.Count > 0)
                {
                    BasePlayer joined = (BasePlayer)arr2[0];
                    PlayerJoin(joined);
                }			
                break;
            case BemConstants.EVENT_SET_BLIND_DONE:
                CommonVectorValue obj2 = (CommonVectorValue)kEvent.dataObject;
                List<long> arr1 = obj2.lstIntValue;
                // The new blind is lstIntValue[0].
                mTableBlind = arr1 [0];
                UpdateTableInfo();
                SoundMng.GetInstance().PlaySoundBlindChange();
                string str = string.Format("Bàn thay đổi mức cược mới : {0}", mTableBlind);
                ShowToastMessage(str);
                Debug.Log(str);
                break;
		
            case BemConstants.EVENT_GAME_STARTED:
                
                mGamePlaying = true;
                mMePlaying = true;
                // Clearing the stored turn makes SetOnTurn restart the timer even when the same
                // user starts again.
                mUserOnTurn = string.Empty;
                CommonVectorValue obj3 = (CommonVectorValue)kEvent.dataObject;
                List<long> dealtCard = obj3.lstIntValue;
                List<string> lstUserName = obj3.lstStringValue;
                // lstStringValue[0] is the first player to act, and lstIntValue is the local dealt
                // hand.
                string userOnTurn = lstUserName [0];
                foreach (BasePlayer bp in mArrPhomPlayer)
                {
                    bp.isReady = false;
                    bp.isPlaying = true;
                    SetNameOnAvatar(bp.username);
                }
                SoundMng.GetInstance().PlaySoundDeal10();
                mCard6h.InitCard(RallatorUtil.ConvertListLongToInt(dealtCard));
                SetOnTurn(userOnTurn, kEvent.eventId);
                break;
          
            case BemConstants.EVENT_PHOM_HA_PHOM_REQUESTED:
                // The hand is arranged at 0.8 s and the laying button appears at 1.5 s, so the
                // button shows after the hand is in order.
                StartCoroutine(XepPhomDeHaWithDelay(0.8f));
                StartCoroutine(ShowGroupHaWithDelay(1.5f));
                break;
		
            case BemConstants.EVENT_PHOM_GUI_REQUESTED:
                // After 1 s the send group appears and mCard6h raises cards that fit the partners'
                // phoms.
                StartCoroutine(MoveUpCardGuiWithDelay(1f));
                break;
		
            case BemConstants.EVENT_DROP_CARD:			
                CommonVectorValue obj6 = (CommonVectorValue)kEvent.dataObject;
                List<long> arrCardId = obj6.lstIntValue;
                List<string> users = obj6.lstStringValue;
                // Strings are [dropper, next player] and lstIntValue[0] is the card. The card is
                // stored so that a later catch can use it.
                string dropUser = users [0];
                string nextTurnnUser = users [1];
                int cardId = (int)arrCardId [0];
				mLastDropCardId = cardId;
                SoundMng.GetInstance().PlaySoundDanhBai();
                // When the local user both dropped and is next, all buttons are hidden instead of
                // going through SetOnTurn.
                if (IsMe(dropUser) && IsMe(nextTurnnUser))
                {
                    mActionBtnGroup.SetActiveGroup(GROUP_NONE);
                }
                else 
                {
                    SetOnTurn(nextTurnnUser, kEvent.eventId);
                }
                int pos = GetPlayer(dropUser).clientPos;
                if (pos == 6)
                {
                    mDeck.PlayerDropCard(pos, cardId);
                }
                else 
                {
                    mDeck.PlayerDropCard(pos, cardId);
                }			
                break;
		
            case BemConstants.EVENT_PHOM_CARD_DRAWED:
                CommonVectorValue obj7 = (CommonVectorValue)kEvent.dataObject;
                List<long> arrCard = obj7.lstIntValue;			
                List<string> users2 = obj7.lstStringValue;
                SoundMng.GetInstance().PlaySoundBocBai();
                string user = users2 [0];
                // The card id stays -1 when the payload has none. Only the local draw at seat 6
                // uses the id; other seats just animate a draw.
                int card = -1;
                if (arrCard.Count >= 1)
                {
                    card = (int)arrCard[0];
                }
				
                int pos2 = GetPlayer(user).clientPos;
                if (pos2 == 6)
                {
                    mCard6h.DrawCard(card);
                }
                else 
                {
                    mDeck.PlayerDrawCard(pos2);
                }			
                SetOnTurn(user, kEvent.eventId);
                break;
		
            case BemConstants.EVENT_PHOM_CARD_CATCHED:
                CommonVectorValue obj8 = (CommonVectorValue)kEvent.dataObject;
                List<long> arrI = obj8.lstIntValue;
                List<string> arrS = obj8.lstStringValue;
			
                // Ints are [dropped card, amount lost by dropper, catcher balance, dropper
                // balance, id of card to move or -1, amount won by catcher]. Strings are [catcher,
                // move source, move target].
                string mUser = arrS[0];
                int mCardDrop = (int)arrI [0];
			
                long lastWin = arrI[1];
                long mKoinPlayerCatch = arrI [2];
                long mKoinPlayerDrop = arrI [3];
                long lastWin_1 = arrI[5];
			
                int playerUserCatchPos = GetPlayer(mUser).clientPos;
                // The dropper's seat is found by where the card lies in the deck's discard piles.
                // This must happen before the card is moved below.
                int playerUserDropPos = mDeck.FindPosOfPlayerHasDropCard(mCardDrop);
			
                UpdatePlayerBalance(playerUserCatchPos, mKoinPlayerCatch);
                UpdatePlayerBalance(playerUserDropPos, mKoinPlayerDrop);

                mEffect.AddKoinEffectToPos(playerUserCatchPos, lastWin_1);
                mEffect.AddKoinEffectToPos(playerUserDropPos, -lastWin);
                SoundMng.GetInstance().PlaySoundAnQuan();
                if (playerUserCatchPos != 6)
                {
                    mDeck.PlayerCatchedCard(playerUserCatchPos, playerUserDropPos, mCardDrop);
                }
                else 
                {			
                    // For a local catch, the card is removed from the dropper's pile, and the
                    // position returned becomes the start of the animation into the hand.
                    Vector2 v = mDeck.RemoveOffHandCard(playerUserDropPos, mCardDrop);
                    mCard6h.CatchCard(mCardDrop, v);
                }
                int playUserMoveId = (int)arrI[4];
                // When ints[4] is not -1, that card moves from the seat of strings[1] to the seat
                // of strings[2].
                if (playUserMoveId != -1)
                {
                    string xx = arrS[1];
                    string yy = arrS[2];
                    int xxPos = GetPlayer(xx).clientPos;
                    int yyPos = GetPlayer(yy).clientPos;
                    mDeck.ChuyenCard(playUserMoveId, xxPos, yyPos);
                }
                SetOnTurn(mUser, kEvent.eventId);
                break;
		
            case BemConstants.EVENT_PHOM_HA_PHOM_DONE:
                PhomListBo phomListBo = (PhomListBo)kEvent.dataObject;				
                string userHa = phomListBo.userHa;
                string turnHa = phomListBo.turn;
                List<List<int>> listPhom = new List<List<int>>();
                List<CommonVectorValue> x = phomListBo.listPhom;
                foreach (CommonVectorValue c in x)
                {
                    List<long> listCard = c.lstIntValue;
                    listPhom.Add(RallatorUtil.ConvertListLongToInt(listCard));
                }
                int userHaPos = GetPlayer(userHa).clientPos;
                // An empty phom list from a seat that has not laid earlier shows the "stt_chay"
                // avatar effect. An empty list after an earlier lay shows nothing.
                if (listPhom.Count == 0 && !mDeck.IsPlayerAtPosHasHaPhom(userHaPos))
                {
                    mEffect.AddOnAvatarEffectToPos(userHaPos, "stt_chay");
                }
			
                if (listPhom.Count > 0)
                {
                    Debug.Log("------- user " + userHa + " got phoms: " + listPhom.Count);
                    SoundMng.GetInstance().PlaySoundHaBai();
                    if (userHaPos == 6)
                    {
                        mDeck.Player6hHaPhom(listPhom);
                    }
                    else 
                    {
                        mDeck.PlayerHaPhom(userHaPos, listPhom);
                    }				
                }
                // An empty turn hides all buttons; any other value passes the turn through
                // SetOnTurn.
                if (turnHa == string.Empty)					
                {
                    mActionBtnGroup.SetActiveGroup(GROUP_NONE);
                }
                else 
                {
                    SetOnTurn(turnHa, kEvent.eventId);
                }
                break;
		
            case BemConstants.EVENT_PHOM_GUI_DONE:
                PhomSendCardResponse sc = (PhomSendCardResponse)kEvent.dataObject;
                string userGui = sc.username;
                string turnGui = sc.turn;
                List<PhomSendCard> sendLst = sc.lstSendCard;
                int userGuiPos = GetPlayer(userGui).clientPos;
                SoundMng.GetInstance().PlaySoundDanhBai();
                // Each PhomSendCard entry is animated from the sender's seat to the seat of its
                // target user.
                foreach (PhomSendCard p in sendLst)
                {
                    string userToGui = p.toUser;
                    List<int> lstCardGui = p.lstCardId;
                    int userToPos = GetPlayer(userToGui).clientPos;
                    if (userGuiPos == 6)
                    {
                        mDeck.PlayerGuiCard(userGuiPos, userToPos, lstCardGui);
                    }
                    else 
                    {
                        mDeck.PlayerGuiCard(userGuiPos, userToPos, lstCardGui);
                    }				
                }			
                if (turnGui == string.Empty)
                {
                    mActionBtnGroup.SetActiveGroup(GROUP_NONE);
                }
                else 
                {
                    SetOnTurn(turnGui, kEvent.eventId);
                }		
                break;
            case BemConstants.EVENT_TINH_DIEM:
                // Timers stop, and mMePlaying is cleared so SetOnTurn no longer falls back to the
                // arrange group. Results appear after the delay in ShowGameResult.
                StopAllAvatarRunTime();
                mMePlaying = false;
                GambResultResponse doneGameRes = (GambResultResponse)kEvent.dataObject;
		
                List<GambPlayerResult> arrResult = doneGameRes.lstResult;
			
                StartCoroutine(ShowGameResult(arrResult));
                break;
        }
    }
	
	
    public IEnumerator MoveUpCardGuiWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        mActionBtnGroup.SetActiveGroup(GROUP_GUI);
        mCard6h.SuggestCardGui(mDeck.mLstPhomOfPartner);
    }
    public IEnumerator XepPhomDeHaWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        mCard6h.XepBai(true);	
    }
	
    public IEnumerator ShowGroupHaWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        mActionBtnGroup.SetActiveGroup(GROUP_HA);
    }
	
    /// <summary>
    /// Waits 2 s, then for each result updates the balance, shows the money effect, reveals the
    /// hands of the other seats and adds badges. After all results it shows the new-round button.
    /// </summary>
    public IEnumerator ShowGameResult(List<GambPlayerResult> arrResult)
    {
        yield return new WaitForSeconds(2.0f);
        SoundMng.GetInstance().PlaySoundWin();
        foreach (GambPlayerResult result in arrResult)
        {
            int point = result.point;
            string usn = result.username;
            long blc = result.balance;
            long diff = result.money;
            List<int> arrCardId = result.lstCardId;
            int bigWinner = result.bigWinner;
			
            bool isDen = false;
            bool isU = false;
            bool isU_Khan = false;
            bool isU_3K = false;
            bool isU_4K = false;
            bool isU_tron = false;
			
            // bigWinner is a bit set. For example, 10 sets bits 2 and 8, so isU and isU_3K are
            // true: "stt_u_3k" is shown and no point text appears.
            isDen = (bigWinner & 1) == 1;
            isU = (bigWinner & 2) == 2;
            isU_Khan = (bigWinner & 4) == 4;
            isU_3K = (bigWinner & 8) == 8;
            isU_4K = (bigWinner & 16) == 16;
            isU_tron = (bigWinner & 32) == 32;
			
            BasePlayer bp = GetPlayer(usn);
			
            if (bp != null)
            {
                int pos = bp.clientPos;
                // Only results for the seat positions 0, 3, 6 and 9 are drawn.
                if (pos != 0 && pos != 3 && pos != 9 && pos != 6)
                {
                    continue;
                }
                float offsetY = 0;
                // offsetY collects the negated values returned by each effect call and is passed
                // to the next one, so badges at one seat are stacked rather than overlapping.
                offsetY -= mEffect.AddKoinEffectToPos(pos, diff);
                UpdatePlayerBalance(pos, blc);
                if (pos != 6)
                {	
                    mDeck.SetPlayerOnHandCard(pos, arrCardId);
                }
                // The plain win badge needs a positive money change and none of the U flags set.
                if (diff > 0 && !isU && !isU_3K && !isU_4K && !isU_Khan && !isU_tron)
                {
                    mEffect.AddOnAvatarEffectToPos(pos, "stt_thang");
                }
                if (isDen)
                {
                    mEffect.AddOnAvatarEffectToPos(pos, "stt_den");			
                }
			
                // Only one of U-4K, U-3K, U and U-khan is shown, in that priority. U-tròn is added
                // on top independently.
                if (isU_4K)
                {
                    offsetY -= mEffect.AddEffectToPos(pos, "stt_u_4k", offsetY);
                }
                else if (isU_3K)
                {
                    offsetY -= mEffect.AddEffectToPos(pos, "stt_u_3k", offsetY);
                }
                else if (isU)
                {
                    offsetY -= mEffect.AddEffectToPos(pos, "stt_u", offsetY);
                }
                else if (isU_Khan)
                {
                    offsetY -= mEffect.AddEffectToPos(pos, "stt_u_khan", offsetY);
                }
                if (isU_tron)
                {
                    offsetY -= mEffect.AddEffectToPos(pos, "stt_u_tron", offsetY);
                }
			
                // Point text is skipped when any of U, U-3K, U-4K, U-khan or đền is set. Point
                // 1000 shows "Cháy", 25 shows "25 điểm", and zero or a negative value gives an
                // empty status.
                if (!isU && !isU_3K && !isU_4K && !isU_Khan && !isDen)
                {
                    string yyy = string.Empty;
                    if (point != 1000)
                    {
                        if (point > 0)
                        {
                            yyy = point + " điểm";
                        }
                    }
                    else 
                    {
                        yyy = "Cháy";
                    }
                    SetStatusOnAvatar(usn, yyy);
                    mEffect.AddPopStatusToPos(pos, yyy);
                }
            }
		
        }
        mActionBtnGroup.SetActiveGroup(GROUP_END_GAME);
    }
	
    /// <summary>
    /// An empty turn is ignored. The timer moves only when the player on turn changes, and no
    /// buttons are touched.
    /// </summary>
    public void SetOnTurn(string turn)
    {
        if (turn == string.Empty)
        {
            return ;
        }
        if (mUserOnTurn != turn)
        {
            StopAllAvatarRunTime();
            StartAvatarRunTime(GetPlayer(turn).clientPos);
        }	
        mUserOnTurn = turn;
    }
	
    /// <summary>
    /// Same timer handling as the one-argument version. It then picks the local buttons from the
    /// event that passed the turn: when the local user holds a full hand it offers drop (with U if
    /// possible), and when the local user must take a card it offers draw/catch.
    /// </summary>
    public void SetOnTurn(string turn, int lastEventId)
    {
        if (turn == string.Empty)
        {
            return;
        }
        if (mUserOnTurn != turn)
        {
            StopAllAvatarRunTime();
            StartAvatarRunTime(GetPlayer(turn).clientPos);
        }	
        mUserOnTurn = turn;
        if (IsMe(turn))
        {
            switch (lastEventId)
            {	
		        case BemConstants.EVENT_GAME_STARTED:
                case BemConstants.EVENT_PHOM_CARD_DRAWED:
                case BemConstants.EVENT_PHOM_CARD_CATCHED:
                    // U is offered when the best phoms hold at least 9 cards. For example, three
                    // phoms of 3, 3 and 3 cards give 9, so the drop/U group is shown; 3 and 4
                    // cards give 7, so only the drop group is shown.
                    List<List<int>> tt = mCard6h.GetListPhomTotNhat();
                    int cardCount08 = 0;
                    foreach (List<int> tmp in tt)
                    {
                        cardCount08 += tmp.Count;
                    }
                    bool canU = false;
                    if (cardCount08 >= 9)
                    {
                        canU = true;
                    }
                    if (canU)
                    {
                        mActionBtnGroup.SetActiveGroup(GROUP_DROP_U);
                    }
                    else 
                    {
                        mActionBtnGroup.SetActiveGroup(GROUP_DROP);
                    }
                    break;
                case BemConstants.EVENT_LEAVE_TABLE_DONE:
                    mActionBtnGroup.SetActiveGroup(GROUP_DRAW_CATCH);
                    break;
                case BemConstants.EVENT_DROP_CARD:
                case BemConstants.EVENT_PHOM_HA_PHOM_DONE:
                case BemConstants.EVENT_PHOM_GUI_DONE:
                    mActionBtnGroup.SetActiveGroup(GROUP_DRAW_CATCH);
                    break;
                default:
                    // Any other event leaves the local user on turn with only the arrange button.
                    mActionBtnGroup.SetActiveGroup(GROUP_XEP_BAI);
                    break;
            }
        }
        else if (mMePlaying)
        {
            mActionBtnGroup.SetActiveGroup(GROUP_XEP_BAI);
        }
    }
}
