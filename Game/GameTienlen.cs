/*
 * Runs a Unity table scene for a turn-based card game, including the "sam" and "solosam" variants,
 * on top of Gamb4Scene. Start builds the layout from the player list in StaticData, maps server
 * seats to screen seats, creates NGUI panels for the table deck, the local hand and effects, and
 * registers the action button groups. After that, server events arrive through OnDispatch and
 * update the shared player list, the turn, the hand, the table cards and balances. Button clicks
 * in ButtonActionClick send requests through the session. Card ids are translated between server
 * numbering and render numbering by two inverse lookup tables, before display and before sending.
 */
using bem.proto;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class GameTienlen : Gamb4Scene 
{
	/// <summary>
	/// NGUI draws a panel with higher depth above one with lower depth. The deck panel uses
	/// DEPTH_DECK and the effect panel uses DEPTH_EFFECT, so table cards draw over effects. The
	/// hand panel is created with depth 0, below both.
	/// </summary>
	private const int DEPTH_CARD_6h = 10;
	private const int DEPTH_EFFECT = 11;
	private const int DEPTH_DECK = 14;

	/// <summary>
	/// Keys under which button sets are registered with mActionBtnGroup, and which SetActiveGroup
	/// switches between. GROUP_READY holds the un-ready button, shown once the player is ready.
	/// GROUP_NOT_READY holds the ready button.
	/// </summary>
	private const int GROUP_START = 0;
	private const int GROUP_READY = 1;
	private const int GROUP_NOT_READY = 2;
	private const int GROUP_END_GAME = 4;
	private const int GROUP_DANH_SKIP = 5;
	private const int GROUP_DANH = 6;
	private const int GROUP_NONE = 7;
	
	/// <summary>
	/// Button ids carried in ButtonBaseScript.buttonId and matched in ButtonActionClick.
	/// ACTION_READY and ACTION_NOT_READY send the same toggle request.
	/// </summary>
	private const int ACTION_NONE = 0;
    private const int ACTION_START = 1;
    private const int ACTION_READY = 2;
    private const int ACTION_NOT_READY = 3;
    private const int ACTION_DONE_GAME = 4;
    private const int ACTION_DANH = 5;
    private const int ACTION_SKIP = 6;
	private const int ACTION_SETTING = 7;

	/// <summary>
	/// Same ArrayList object as StaticData.listPlayer, so joins and removals made here also change
	/// the list seen through StaticData. Each entry's clientPos is filled from the seat mapping
	/// before it is used for lookups.
	/// </summary>
	protected ArrayList mArrTlPlayer;
	/// <summary>
	/// Holds cards lying on the table and the cards revealed by other seats at game end.
	/// </summary>
	protected TienlenDeck mDeck;
	/// <summary>
	/// The local player's hand; selected cards are read from it when the drop button is pressed.
	/// </summary>
	protected CardDragDropScript mCard6h;

	/// <summary>
	/// Current bet, read from StaticData at setup and replaced in the blind-change event;
	/// UpdateTableInfo displays it.
	/// </summary>
	protected long mTableBlind;

	/// <summary>
	/// When true, setup deals a fixed demo hand, and the start and drop buttons produce local demo
	/// chat and effects instead of server requests.
	/// </summary>
	protected bool mTestGame;
	/// <summary>
	/// True when the table has been cleared and a new round begins. In that case the player on turn
	/// must lead and gets only the drop button. It is set false after any drop, and set from the
	/// server flag in the skip and leave events. SetOnTurn reads it, so it must be updated before
	/// SetOnTurn is called.
	/// </summary>
	protected bool mEndRound = true;
	
	public override void Start()
	{
		base.Start();
		SetupLayoutTienlen();
	}

	private void SetupLayoutTienlen()
	{
		// mTestGame is forced false here, so a missing player list always returns early. In that
		// case the deck, hand and effect panels are never created.
		mArrTlPlayer = StaticData.listPlayer;
		mTestGame = false;

		if(mArrTlPlayer == null && !mTestGame)
		{
			return;
		}
		// Seat 6 is assumed for the local player when the username is not found in the list. The
		// mapping computed from this seat places every other seat relative to it.
		int myPos = 6;
		if(mArrTlPlayer != null)
		{
			foreach (TienlenPlayer tlp in mArrTlPlayer)
			{
				if(tlp.username == BemContext.GetInstance().username)
				{
					myPos = tlp.serverPos;
				}
			}
		}
		// The mapping must exist before the loop below, which looks up each player's screen seat
		// in mapServerPosToClientPos.
		CalculateGamePostionMapping(myPos);
		mGamePlaying = false;
		HideAllAvatar();
		string gameCode = BemContext.GetInstance().currentGameCode;
		// Sam variants show no per-player card counts, here or after deals and drops.
		bool isSamGame = (gameCode == "sam" || gameCode == "solosam");


		if(mArrTlPlayer != null)
		{
			foreach (TienlenPlayer bp in mArrTlPlayer)
			{
				// A single player marked as playing is enough to treat the table as in a game,
				// which decides the button group chosen further down.
				if(bp.isPlaying)
				{
					mGamePlaying = true;
				}
				int cPos = (int)mapServerPosToClientPos[bp.serverPos];
				bp.clientPos = cPos;
				ShowInfoOnAvatar(bp);
				if(bp.numCardLeft > 0 && !isSamGame)
				{
					ShowCardLeft(cPos,bp.numCardLeft);
				}
				if(bp.isHost)
				{
					mHostName = bp.username;
				}
			}
		}
		CheckShowInvite();
		CheckShowHostIcon();
		CreateActionGroup();
		
		// Each panel becomes a new child of the scene's "UI Root" object; GameObject.Find returns
		// null when no such object exists.
		GameObject uiRoot = GameObject.Find("UI Root");
		
		GameObject panelCardDeckGo = NGUITools.AddChild(uiRoot);
		panelCardDeckGo.name = "PanelDeck";
		UIPanel panelCardDeck = panelCardDeckGo.AddComponent<UIPanel>();
		panelCardDeck.depth = DEPTH_DECK;
		mDeck = panelCardDeckGo.AddComponent<TienlenDeck>();
		// The deck and effect panels receive GetAvatarScreenPosition so they can place cards and
		// effects at a seat's avatar.
		mDeck.GetAvatarScreenPointFromClientPos = GetAvatarScreenPosition;

		GameObject panelCard6hGo = NGUITools.AddChild(uiRoot);
		panelCard6hGo.name = "PanelCard6h";
		UIPanel panelCard6h = panelCard6hGo.AddComponent<UIPanel>();
		panelCard6h.depth = 0;
		mCard6h = panelCard6hGo.AddComponent<CardDragDropScript>();
		mCard6h.SetModeTienlen();

		GameObject panelEffect = NGUITools.AddChild(uiRoot);
		panelEffect.name = "PanelEffect";
		UIPanel panelEffectGo = panelEffect.AddComponent<UIPanel>();
		panelEffectGo.depth = DEPTH_EFFECT;
		
		mEffect = panelEffect.AddComponent<EffectPanel>();
		mEffect.getAvatarScreenPointFromClientPos = GetAvatarScreenPosition;

		// The blind is stored before UpdateTableInfo, which formats it into the header.
		mTableBlind = StaticData.tableBlind;
		
		UpdateTableInfo();
		// A player arriving mid-game gets no buttons, and the waiting toast is skipped when
		// resuming. Between games, the host gets start and settings, and everyone else gets the
		// ready button.
		if(mGamePlaying)
		{
			mActionBtnGroup.SetActiveGroup(GROUP_NONE);
			if(!StaticData.isResume)
			{
				ShowToastMessage("Bàn đang chơi. Hãy chờ ít phút.");
			}
		}
		else
		{
			if(AmIHost())
			{
				mActionBtnGroup.SetActiveGroup(GROUP_START);
			}
			else
			{
				mActionBtnGroup.SetActiveGroup(GROUP_NOT_READY);
			}
		}

		// The flag is cleared before the resume request, so the resume runs once per scene load.
		if(StaticData.isResume)
		{
			StaticData.isResume = false;
			BemContext.GetInstance().session.ResumeGame();
		}	

		if(mTestGame)
		{
			TestGame();
		}
	}

	/// <summary>
	/// Demo hand given directly in render ids; it is used only in test mode.
	/// </summary>
	private void TestGame()
	{
		mCard6h.InitCard(new List<int>(new int[]{1,2,3,4,5,6,7,45,47,49}));
		mActionBtnGroup.SetActiveGroup(GROUP_START);
	}
    
	/// <summary>
	/// Builds a header of the form "&lt;game title&gt;. Bàn:&lt;table name&gt; - Cược:&lt;formatted
	/// blind&gt;" from the current game code, StaticData.tableName and mTableBlind.
	/// </summary>
	void UpdateTableInfo()
	{
		string tableInfo = string.Format("{0}. Bàn:{1} - Cược:{2}",RallatorUtil.GetGameTitleFromCode(BemContext.GetInstance().currentGameCode),
		                                            StaticData.tableName, RallatorUtil.FormatCurrency(mTableBlind));
		Debug.Log("------- Game code:" + RallatorUtil.GetShortGameTitleFromCode(BemContext.GetInstance().currentGameCode));
		SetTableInfo(tableInfo);
	}
    
	/// <summary>
	/// Registers six button groups that share one click callback. It ends by activating the
	/// drop-and-skip group, which SetupLayoutTienlen overrides right afterwards with the group
	/// matching the table state. The method is virtual, so a derived scene can register other
	/// groups.
	/// </summary>
	public virtual void CreateActionGroup()
	{
		ButtonBaseCallback callback = new ButtonBaseCallback(ButtonActionClick);
		
		List<ActionItem> startActionList = new List<ActionItem>();
		startActionList.Add(new ActionItem((int)ACTION_START, "Bắt đầu"));
		startActionList.Add(new ActionItem((int)ACTION_SETTING, "Cài đặt"));
		mActionBtnGroup.AddActionGroup(GROUP_START,startActionList,callback);
		
		List<ActionItem> notReadyActionList = new List<ActionItem>();
		notReadyActionList.Add(new ActionItem((int)ACTION_NOT_READY, "Bỏ sẵn sàng"));
		mActionBtnGroup.AddActionGroup(GROUP_READY,notReadyActionList,callback);
		
		List<ActionItem> readyActionList = new List<ActionItem>();
		readyActionList.Add(new ActionItem((int)ACTION_READY, "Sẵn sàng"));
		mActionBtnGroup.AddActionGroup(GROUP_NOT_READY,readyActionList,callback);
		
		List<ActionItem> doneAction = new List<ActionItem>();
		doneAction.Add(new ActionItem((int)ACTION_DONE_GAME, "Ván mới"));
		mActionBtnGroup.AddActionGroup(GROUP_END_GAME,doneAction,callback);
		
		List<ActionItem> danhActionList = new List<ActionItem>();
		danhActionList.Add(new ActionItem((int)ACTION_DANH, "Đánh bài"));
		danhActionList.Add(new ActionItem((int)ACTION_SKIP, "Bỏ lượt"));
		mActionBtnGroup.AddActionGroup(GROUP_DANH_SKIP,danhActionList,callback);

		List<ActionItem> danhAction = new List<ActionItem>();
		danhAction.Add(new ActionItem((int)ACTION_DANH, "Đánh bài"));
		mActionBtnGroup.AddActionGroup(GROUP_DANH,danhAction,callback);

		mActionBtnGroup.SetActiveGroup(GROUP_DANH_SKIP);
	}

    /// <summary>
    /// Linear search over the shared list. Returns -1 when the username is not at the table, and
    /// callers pass that value on to seat-based helpers.
    /// </summary>
    protected override int GetClientPositionFromUsername(string username)
	{
		foreach (BasePlayer bp in mArrTlPlayer)
		{
			if(username == bp.username)
			{
				return bp.clientPos;
			}
		}
		return -1;
	}

	/// <summary>
	/// Stores the flag on the player. Only a non-host local player switches buttons: the un-ready
	/// group when ready, the ready group otherwise.
	/// </summary>
	protected override void PlayerChangeReadyStatus (string username, bool ready)
	{
		base.PlayerChangeReadyStatus (username, ready);
        BasePlayer p = GetPlayer(username);
		p.isReady = ready;
		if(IsMe(username) && !AmIHost())
        {
            if(ready)
			    mActionBtnGroup.SetActiveGroup(GROUP_READY);
			else
				mActionBtnGroup.SetActiveGroup(GROUP_NOT_READY);
				
        }
        
	}
	
	/// <summary>
	/// Returns the first player whose username matches, or null.
	/// </summary>
	protected BasePlayer GetPlayer(string username)
	{
		foreach (BasePlayer bp in mArrTlPlayer)
		{
			if(username == bp.username)
			{
				return bp;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Looks up a player by screen seat; returns null when nobody sits there.
	/// </summary>
	protected override BasePlayer GetPlayer(int clientPos)
	{
		foreach (BasePlayer bp in mArrTlPlayer)
		{
			if(clientPos == bp.clientPos)
			{
				return bp;
			}
		}
		return null;
	}
	
	/// <summary>
	/// The server seat is converted to a screen seat before the player is stored, so later seat
	/// lookups find the new player.
	/// </summary>
	private void PlayerJoin(TienlenPlayer bp)
	{
		int cPos = (int)mapServerPosToClientPos[bp.serverPos];
        bp.clientPos = cPos;
		mArrTlPlayer.Add(bp);
		ShowInfoOnAvatar(bp);
		CheckShowInvite();
	}

	/// <summary>
	/// An empty name returns before timers are stopped, so the current countdown keeps running. An
	/// unknown name stops all timers and starts none. For the local player, the group depends on
	/// mEndRound: leading a new round offers only drop, following offers drop and skip. All other
	/// players get GROUP_NONE.
	/// </summary>
	public void SetOnTurn(string turn)
	{
		if(turn == string.Empty)
		{
			return;
		}
		StopAllAvatarRunTime();
		BasePlayer p = GetPlayer(turn);
		if(p == null)
		{
			return;
		}
		StartAvatarRunTime(p.clientPos);
		if(IsMe(turn))
		{
			if(mEndRound)
			{
				mActionBtnGroup.SetActiveGroup(GROUP_DANH);
			}
			else
			{
				mActionBtnGroup.SetActiveGroup(GROUP_DANH_SKIP);
			}

		} 
		else 
		{
			mActionBtnGroup.SetActiveGroup(GROUP_NONE);
		}
	}
	
	/// <summary>
	/// Each click sends at most one server request, and a delay loading box is shown before each
	/// request.
	/// </summary>
	protected virtual void ButtonActionClick(GameObject goBtn)
	{
		ButtonBaseScript btnBase = goBtn.GetComponent<ButtonBaseScript>();
		Debug.Log("------ button action click :" + btnBase.buttonId);
		switch (btnBase.buttonId)
        {
            case ACTION_READY:
            case ACTION_NOT_READY:
                {
                    ShowDelayLoadingBox();
                    BemContext.GetInstance().session.ToggleReady();
                    break;
                }
            case ACTION_START:
                {
                    if(mTestGame)
					{
						// Demo output at seats 0, 3, 9 and 6; nothing is sent to the server.
						mEffect.AddChatToPos(0,"This is test message");
						mEffect.AddChatToPos(3,"This is test message");
						mEffect.AddChatToPos(9,"This is test message");
						mEffect.AddChatToPos(6,"This is test message");
					}
					else
					{
                        ShowDelayLoadingBox();
						BemContext.GetInstance().session.StartGame();
					}
                    break;
                }
            case ACTION_DANH:                
				{
					if(mTestGame)
					{
						
						// In test mode, the height returned by the first effect lifts every coin
						// effect by the same amount, and the method returns without sending
						// anything.
						float extraY = mEffect.AddEffectToPos(3,"mb_sapbachi");
						mEffect.AddEffectToPos(6,"mb_mauthau");
						mEffect.AddEffectToPos(9,"mb_sanhrong");
						mEffect.AddEffectToPos(0,"mb_tuquychigiua");

						mEffect.AddKoinEffectToPos(3,123456L,-extraY);
						mEffect.AddKoinEffectToPos(6,-123583L,-extraY);
						mEffect.AddKoinEffectToPos(9,-4444L,-extraY);
						mEffect.AddKoinEffectToPos(0,-11L,-extraY);
						return;
					}
                    // Selected cards are in render ids and are converted to server ids before
                    // TLDropCard; for example, a selected render id 11 is sent as 2. Nothing is
                    // sent when no card is selected.
                    List<int> selectedCards = mCard6h.GetSelectedCard();
                    if (selectedCards.Count > 0)
                    {
                        List<int> cardTienlenIds = ConvertCardRenderToTienLen(selectedCards);
                        ShowDelayLoadingBox();
                        BemContext.GetInstance().session.TLDropCard(cardTienlenIds);
                    }
                    else
                    {
                        ShowToastMessage("Hãy chọn quân bài để đánh");
                    }
                    break;
                }
            case ACTION_SKIP:
                {
					ShowDelayLoadingBox();
                    BemContext.GetInstance().session.TLSkipTurn();
                    break;
                }
            // Resets the table locally after a finished game: it clears the table and the hand,
            // replays each non-host's stored ready flag to refresh its display, and redraws the
            // host's name. A non-host is given the ready button and then sends a toggle of its
            // ready state.
            case ACTION_DONE_GAME:
                {
                    mGamePlaying = false;
                    mDeck.ClearCardOnTable();
                    mCard6h.ClearCard();
                    foreach (BasePlayer tlp in mArrTlPlayer)
                    {
                        if (!tlp.isHost)
                        {
                            PlayerChangeReadyStatus(tlp.username, tlp.isReady);
                        }
                        else
                        {
                            SetNameOnAvatar(tlp.username);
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
                    if (!AmIHost())
                    {
						ShowDelayLoadingBox();
                        BemContext.GetInstance().session.ToggleReady();
                    }
                    break;
                }
			case ACTION_SETTING:
			{
				ShowHostActionMenu();
				break;
			}
        }
	}
    
    /// <summary>
    /// Id 1 opens the blind picker with values computed from the local balance, and KoinBlindSet as
    /// its callback. Id 2 opens the kick dialog over the current player list. Any other id reaches
    /// only the base handler.
    /// </summary>
    protected override void ButtonActionHostClick(int btnId)
    {
        base.ButtonActionHostClick(btnId);
		Debug.Log("------- Button Host Click:" + btnId);
        switch (btnId)
        {            
            case 1:
                {
                    List<long> arrayBet = RallatorUtil.GetBlindFixedValue(BemContext.GetInstance().balance);
                    ShowPanelSetBlind(arrayBet,KoinBlindSet);
                    break;
                }
            case 2:
                {
                    ShowKickDialog(mArrTlPlayer);
                    break;
                }
        }
    }
    
    /// <summary>
    /// Only sends the request; the displayed blind changes in the blind-change event handled in
    /// OnDispatch.
    /// </summary>
    private void KoinBlindSet(long koin)
    {
        BemContext.GetInstance().session.SetBlind(koin);
    }

    /// <summary>
    /// The base handler runs first, then the event id is matched: 33 carries a full state (turn,
    /// hand, table cards), 7 a joining player, 12 a new blind, 8 a leave or kick, 13 a deal, 17 a
    /// skip, 18 a drop and 14 the result.
    /// </summary>
    public override void OnDispatch(KEvent kEvent)
	{
		base.OnDispatch(kEvent);
		switch (kEvent.eventId)
		{
			case 33:
			{
				// lstIntValue layout: index 0 is the turn index, then the hand ids up to a -1
				// separator, then the table ids. For [1, 5, 7, -1, 20, 21] the turn is 1, the hand
				// is {5, 7} and the table is {20, 21}, all in server ids.
				CommonVectorValue data = (CommonVectorValue) kEvent.dataObject;					
				List<long> lstData = data.lstIntValue;
				int curTurn = (int)lstData[0];
				// A turn index from 0 to 3 becomes a server seat through this array, for example 1
				// becomes seat 9. That seat then goes through mapServerPosToClientPos. A negative
				// index leaves the turn display unchanged.
				int[] serverPosOnMyScreen = {0,9,6,3};
				int curTurnClientPos = -1;
				if(curTurn >=0)
				{
					curTurnClientPos = serverPosOnMyScreen[curTurn];
				}
				int cardIdStartIndex = 0;
				List<int> youCard = new List<int>();
				List<int> droppedCard = new List<int>();
				for (int i = 1; i < lstData.Count; i++)
				{
					int cId = (int) lstData[i];
					if(cId!= -1)
					{
						youCard.Add(cId);
					}
					else
					{
						cardIdStartIndex = i+1;
						break;
					}
				}
				for (int i = cardIdStartIndex; i < lstData.Count; i++)
				{
					long cId = lstData[i];
					droppedCard.Add((int)cId);
				}
				if(curTurnClientPos >=0)
				{
					int cPos = (int)mapServerPosToClientPos[curTurnClientPos];
                	SetOnTurn(GetPlayer(cPos).username);					
				}
				// Both lists are converted to render ids, and the hand and the table are replaced
				// with them.
				List<int> cardId = ConvertCardTienLenToRender(youCard);
				List<int> droppedCardId = ConvertCardTienLenToRender(droppedCard);				
				mCard6h.InitCard(cardId,false);
				mDeck.SetCardOnTable(droppedCardId);
				break;
			}
            case 7:
                {
                    // Only the first parsed player is added to the table.
                    JoinTableResponse rsp = (JoinTableResponse)kEvent.dataObject;
                    ArrayList listPlayer = TablesScene.ParseListPlayer(rsp);
                    if (listPlayer.Count > 0)
                    {
                        TienlenPlayer bp = (TienlenPlayer)listPlayer[0];
                        PlayerJoin(bp);
                    }
                    break;
                }
            case 12:
                {
                    CommonVectorValue rsp = (CommonVectorValue)kEvent.dataObject;
                    List<long> lstData = rsp.lstIntValue;
                    // The new blind is stored before UpdateTableInfo, so the header shows the new
                    // value.
                    mTableBlind = lstData[0];
                    UpdateTableInfo();
                    SoundMng.GetInstance().PlaySoundBlindChange();
                    ShowToastMessage(string.Format("Bàn thay đổi mức cược mới : {0}",mTableBlind));
                    break;
                }
            case 8:
                {
                    // String list: leaving user, new host, next turn. Int list: kick flag (1 means
                    // kicked) and round-ended flag (1 means ended).
                    CommonVectorValue rsp = (CommonVectorValue)kEvent.dataObject;
                    List<string> lstStringData = rsp.lstStringValue;
                    List<long> lstData = rsp.lstIntValue;
                    string toUsername = lstStringData[0];
                    string hostUsername = lstStringData[1];
                    string curTurn = lstStringData[2];
                    int isKick = (int)lstData[0];
                    bool bIsKick = isKick == 1;
                    int endRound = (int)lstData[1];
                    mEndRound = endRound == 1;
                    // The new host is compared against the old host name before that name is
                    // overwritten, so the toast appears only when the local player newly becomes
                    // host.
                    if (IsMe(hostUsername) && !IsMe(mHostName))
                    {
                        ShowToastMessage("Bạn đã thành chủ bàn", 2f);
                    }
                    mHostName = hostUsername;
                    CheckShowHostIcon();

                    if (IsMe(toUsername))
                    {
                        // A kicked local player goes to the tables scene with StaticData.isKicked
                        // set. A local player leaving without a kick only gets the invite and
                        // card-counter updates below.
                        if (bIsKick)
                        {
                            StaticData.isKicked = true;
							Application.LoadLevel("SceneTables");
                        }
                    }
                    else
                    {
                        if (bIsKick)
                        {
                            string actionMessage = string.Format("{0} đã bị kick",GetPlayer(toUsername).screenName);
                            ShowToastMessage(actionMessage);
                        }
                        // The loop breaks right after Remove, because changing an ArrayList during
                        // foreach makes its enumerator throw on the next step.
                        foreach (BasePlayer bp in mArrTlPlayer)
                        {
                            if (bp.username == toUsername)
                            {
                                PlayerLeaveTable(bp.clientPos);
                                mArrTlPlayer.Remove(bp);
                                break;
                            }
                        }                        
                        // Host flags are rewritten for every remaining player, so only the new
                        // host keeps isHost, and its avatar name is redrawn.
                        foreach (BasePlayer bp1 in mArrTlPlayer)
                        {
                            bp1.isHost = (bp1.username == hostUsername);
                            if (bp1.isHost)
                            {
                                SetNameOnAvatar(bp1.username);
                            }
                        }
                        // During a game, the turn passes, and the table is cleared when the round
                        // ended. Between games, a host gets the start group unless the end-of-game
                        // group is still showing.
                        if (mGamePlaying)
                        {	
							SetOnTurn(curTurn);
							if(mEndRound)
							{
							    mDeck.ClearDropCard();
							}
                        }
                        else
                        {
                            if (AmIHost() && mActionBtnGroup.mCurrentGroup !=GROUP_END_GAME)
                            {
                                mActionBtnGroup.SetActiveGroup(GROUP_START);
                            }
                        }
                    }
                    CheckShowInvite();
                    // The counter is hidden only when the local user is the one leaving. For other
                    // users the entry was removed above, so this lookup yields -1.
                    int kP = GetClientPositionFromUsername(toUsername);
                    if (IsMe(toUsername))
                    {
                        HideCardLeft(kP);
                    }
                    break;
                }
            case 13:
                {
                    // A deal starts a game with a fresh round, so the first player on turn may
                    // only drop. The int list holds the local hand in server ids.
                    mGamePlaying = true;
                    mMePlaying = true;
                    mEndRound = true;
                    CommonVectorValue rsp = (CommonVectorValue)kEvent.dataObject;
                    List<long> lstLongData = rsp.lstIntValue;
                    List<string> lstStringData = rsp.lstStringValue;
                    List<int> cardRenderId = ConvertCardTienLenToRender(RallatorUtil.ConvertListLongToInt(lstLongData));                    
                    // Ready flags are cleared for every player, and each avatar name is redrawn.
                    foreach (BasePlayer tlp in mArrTlPlayer)
                    {
                        tlp.isReady = false;
                        SetNameOnAvatar(tlp.username);
                    }
                    SoundMng.GetInstance().PlaySoundDeal13();
                    mCard6h.InitCard(cardRenderId);

                    // Non-sam games take the first player from the string list. Sam variants call
                    // the TweekStartGameForSam hook instead.
                    if(BemContext.GetInstance().currentGameCode != "sam" && BemContext.GetInstance().currentGameCode != "solosam")
					{
						string turnPlayer = lstStringData[0];					
						SetOnTurn(turnPlayer);
					}
					else
					{
						TweekStartGameForSam();							
					}

					string gameCode = BemContext.GetInstance().currentGameCode;
					bool isSamGame = (gameCode == "sam" || gameCode == "solosam");
					// Outside sam variants, every other player starts with 13 cards shown.
					if(!isSamGame)						
					{
						foreach (BasePlayer bp in mArrTlPlayer)
                    	{
                        	if (!IsMe(bp.username))
                        	{
								string username = bp.username;
								int clientPos = GetClientPositionFromUsername(username);
								ShowCardLeft(clientPos,13);
                        	}
                    	}
					}
                    break;
                }
            case 17:
                {
                    // String list: the player who skipped, then the next player. Int list index 0
                    // is the round-ended flag. mEndRound and the table clear are applied before
                    // SetOnTurn, so the next player's buttons match the new round.
                    CommonVectorValue rsp = (CommonVectorValue)kEvent.dataObject;
                    List<long> lstLongData = rsp.lstIntValue;
                    List<string> lstStringData = rsp.lstStringValue;
                    string usrname = lstStringData[0];
                    string username1 = lstStringData[1];
                    long endround = lstLongData[0];
					mEndRound = (endround==1);
					if(mEndRound)
					{
						mDeck.ClearDropCard();
					}
                    int clientPos = GetClientPositionFromUsername(usrname);
                    mEffect.AddPopStatusToPos(clientPos, "Bỏ lượt");
                    SetOnTurn(username1);
                    break;
                }
            case 18:
                {
                    // String list indices used: 0 dropper, 1 next player, 3 blow flag ("1"), 4
                    // dropper's remaining count. With a blow they also include 5 extra coins, 6
                    // blown player's balance, 7 blown player's name and 8 dropper's balance. The
                    // int list holds the dropped cards in server ids.
                    CommonVectorValue rsp = (CommonVectorValue)kEvent.dataObject;
                    List<long> lstLongData = rsp.lstIntValue;
                    List<string> lstStringData = rsp.lstStringValue;
                    string droppedUsername = lstStringData[0];
                    string nextTurnUsername = lstStringData[1];
                    bool blowCard = lstStringData[3] == "1";
					// A drop leaves the round open, so the next player is offered skip.
					mEndRound = false;
					string cardLeftUser = lstStringData[4];
					// int.Parse throws FormatException when the count is not numeric.
					int cardRemain = int.Parse(cardLeftUser);
                    List<int> lstCardIds = ConvertCardTienLenToRender(RallatorUtil.ConvertListLongToInt(lstLongData));
                    SoundMng.GetInstance().PlaySoundDanhBai();
                    string gameCode = BemContext.GetInstance().currentGameCode;
                    bool isSamGame = (gameCode == "sam" || gameCode == "solosam");
                    // The local drop animates at seat 6, the seat ShowGameResult also treats as
                    // the local one, and passes card info taken from the hand. Other seats pass
                    // null.
                    if (IsMe(droppedUsername))
                    {
                        List<CardInfo> arrCardInfo = mCard6h.GetCardsInfo(lstCardIds, true);
                        mDeck.PlayerDropCard(6, lstCardIds, arrCardInfo);
						if(cardRemain == 1 && isSamGame)
						{
							mEffect.AddPopStatusToPos(6, "Báo 1");
						}
                    }
                    else
                    {
                        int clientPos = GetPlayer(droppedUsername).clientPos;
                        mDeck.PlayerDropCard(clientPos, lstCardIds, null);
						// In sam variants an opponent with one card left gets a status pop. An
						// opponent with zero cards gets a status on the avatar instead.
						if(cardRemain > 0)
						{
							if(cardRemain == 1 && isSamGame)
							{
								mEffect.AddPopStatusToPos(clientPos, "Báo 1");
							}
						}
						else
						{
							GameObject goAvatar = (GameObject) mapClientPosToAvatar[clientPos];
							AvatarScript avt = goAvatar.GetComponent<AvatarScript>();
							avt.SetStatus("Hết bài");
						}
                    }
                    SetOnTurn(nextTurnUsername);
                    if (blowCard)
                    {
                        string blownUsername = lstStringData[7];
                        string koinExtraStr = lstStringData[5];
                        long koinExtra = long.Parse(koinExtraStr);
                        string blownBalanceStr = lstStringData[6];
                        string droppedBalanceStr = lstStringData[8];
                        string winnerBalanceStr = lstStringData[9];
                        long winnerBalance = long.Parse(winnerBalanceStr);
                        long blownBalance = long.Parse(blownBalanceStr);
                        long droppedBalance = long.Parse(droppedBalanceStr);
                        // Coins move only when the extra is positive: plus at the dropper's seat
                        // and minus at the blown seat. Both balances are updated afterwards.
                        if (koinExtra > 0)
                        {
                            int lostPos = GetPlayer(blownUsername).clientPos;
                            int winnerPos = GetPlayer(droppedUsername).clientPos;
                            mEffect.AddKoinEffectToPos(winnerPos, koinExtra);
                            mEffect.AddKoinEffectToPos(lostPos, -koinExtra);
                            UpdatePlayerBalance(winnerPos, droppedBalance);
                            UpdatePlayerBalance(lostPos, blownBalance);
                        }
                    }
                    // Opponent card counters update only outside sam variants, and a count of 0
                    // hides the counter.
                    if (!IsMe(droppedUsername) && !isSamGame)
                    {
                        int clientPos = GetClientPositionFromUsername(droppedUsername);
			
						if(cardRemain>0)
						{
							ShowCardLeft(clientPos,cardRemain);
						}
						else
						{
							HideCardLeft(clientPos);
						}
                    }
                    break;
                }
            case 14:
                {
                    // Timers stop at once, while the result display waits in a coroutine.
                    mMePlaying = false;
                    StopAllAvatarRunTime();
                    GambResultResponse rsp = (GambResultResponse)kEvent.dataObject;
                    List<GambPlayerResult> arrResult = rsp.lstResult;
                    StartCoroutine(ShowGameResult(arrResult));
                    break;
                }
		}
	}

	/// <summary>
	/// Empty hook called on a sam or solosam deal in place of SetOnTurn. It is virtual, so a
	/// derived scene can supply that start logic.
	/// </summary>
	protected virtual void TweekStartGameForSam()
	{
		
	}

    
    /// <summary>
    /// Runs as a coroutine: it waits 2 seconds, switches to the end-of-game buttons, then handles
    /// each result in list order.
    /// </summary>
    public IEnumerator ShowGameResult(List<GambPlayerResult> arrResult)
    {
        yield return new WaitForSeconds(2f);
        SoundMng.GetInstance().PlaySoundWin();
		mActionBtnGroup.SetActiveGroup(GROUP_END_GAME);
        foreach (GambPlayerResult result in arrResult)
        {
            string usn = result.username;
            long blc = result.balance;
            long diff = result.money;
            List<int> arrCardId = ConvertCardTienLenToRender(result.lstCardId);
            int clientPos = GetClientPositionFromUsername(usn);
            // Cards of other seats are revealed at their positions, while the local hand is left
            // as it is.
            if (clientPos != 6)
            {                
                mDeck.PlayerShowCard(clientPos, arrCardId);
            }
            // Seats other than 0, 3, 6 and 9 get no effects or balance update. This includes -1,
            // returned for a username not at the table.
            if(clientPos != 0 && clientPos != 3 && clientPos != 9 && clientPos != 6)
            {
                continue;
            }
            // Each effect returns its height, and yOffset moves down by that amount so the next
            // effect stacks below it.
            float yOffset = 0;
            yOffset -= mEffect.AddKoinEffectToPos(clientPos,diff);
            
            UpdatePlayerBalance(clientPos,blc);

			// result.point is a bit set, and each set bit adds one status effect, in the order
			// below. For example, point 5 = 1 + 4 sets the first and third flags, so two effects
			// stack under the coin effect.
			int thoiStatus = result.point;
			int thoi2 = 1;
			int thuaCong = 2;
			int thoiTuQuy = 4;
			int thoi3DoiThong = 8;
			int thoi4DoiThong = 16;

			bool isThoi2 = ((thoiStatus & thoi2) == thoi2);
			bool isThuaCong = ((thoiStatus & thuaCong) == thuaCong);
			bool isThoiTuQuy = ((thoiStatus & thoiTuQuy) == thoiTuQuy);
			bool isThoi3DoiThong = ((thoiStatus & thoi3DoiThong) == thoi3DoiThong);
			bool isThoi4DoiThong = ((thoiStatus & thoi4DoiThong) == thoi4DoiThong);
			
			float tmp = 0;
			if(isThoi2)
			{
				tmp = mEffect.AddEffectToPos(clientPos,"stt_thoi2",yOffset);
				yOffset -= tmp;
			}
			if(isThuaCong)
			{
				tmp = mEffect.AddEffectToPos(clientPos,"stt_thua_cong",yOffset);
				yOffset -= tmp;
			}
			if(isThoiTuQuy)
			{
				tmp = mEffect.AddEffectToPos(clientPos,"stt_thoi_tuquy",yOffset);
				yOffset -= tmp;
			}
			
			if(isThoi3DoiThong)
			{
				tmp = mEffect.AddEffectToPos(clientPos,"stt_thoi_3_doithong",yOffset);
				yOffset -= tmp;
			}
			if(isThoi4DoiThong)
			{
				tmp = mEffect.AddEffectToPos(clientPos,"stt_thoi_4_doithong",yOffset);
				yOffset -= tmp;
			}
            // bigWinner values 1 through 9 each pick one special effect; any other value adds
            // none.
            int bigWinner = result.bigWinner;
            if (bigWinner == 1)
            {
                mEffect.AddEffectToPos(clientPos, "stt_tl_sanh_rong", yOffset);
            }
            else if (bigWinner == 2)
            {
                mEffect.AddEffectToPos(clientPos, "stt_tl_5doi_thong", yOffset);
            }
            else if (bigWinner == 3)
            {
                mEffect.AddEffectToPos(clientPos, "stt_tl_6doi", yOffset);
            }
            else if (bigWinner == 4)
            {
                mEffect.AddEffectToPos(clientPos, "stt_tu_quy_2", yOffset);
            }
            else if (bigWinner == 5)
            {
                mEffect.AddEffectToPos(clientPos, "stt_2_tuquy", yOffset);
            }			
			else if (bigWinner == 7)
            {
                mEffect.AddEffectToPos(clientPos, "stt_tl_4_samco", yOffset);
            }
			else if (bigWinner == 6)
            {
                mEffect.AddEffectToPos(clientPos, "stt_tl_dongchat_12", yOffset);
            }
			else if (bigWinner == 8)
            {
                mEffect.AddEffectToPos(clientPos, "stt_tl_thang_3bich", yOffset);
            }
			else if (bigWinner == 9)
            {
                mEffect.AddEffectToPos(clientPos, "stt_tl_den_3bich", yOffset);
            }
                        
            // The plain win effect appears only for a positive money change without a special
            // bigWinner effect.
            if (diff > 0)
            {                
                if(bigWinner<1 || bigWinner > 9)
				{
					mEffect.AddOnAvatarEffectToPos(clientPos,"stt_thang");
				}
            }
        }
        // Counters at seats 3, 9 and 0 are hidden after all results are shown.
        HideCardLeft(3);
        HideCardLeft(9);
        HideCardLeft(0);        
    }
    /// <summary>
    /// Converts element by element, in order, into a new list. Used on hand selections before they
    /// are sent.
    /// </summary>
    private List<int> ConvertCardRenderToTienLen(List<int> vCardId)
    {
        List<int> arrCardId = new List<int>();
        foreach (int cardId in vCardId)
        {
            int mappedCardId = MapCardRenderToTienlen(cardId);
            arrCardId.Add(mappedCardId);
        }
        return arrCardId;
    }
    /// <summary>
    /// Same element-wise conversion in the other direction, used on server ids from events before
    /// display.
    /// </summary>
    private List<int> ConvertCardTienLenToRender(List<int> vCardId)
    {
        List<int> arrCardId = new List<int>();
        foreach (int cardId in vCardId)
        {
            int mappedCardId = MapCardTienlenToRender(cardId);
            arrCardId.Add(mappedCardId);
        }
        return arrCardId;
    }
    
	/// <summary>
	/// Server id to render id. Ids 0 to 43 go to 8 to 51, and ids 44 to 51 go to 0 to 7. Inside
	/// each aligned group of four, the last two are swapped: 0→8, 2→11, 3→10, 44→0, 46→3. Any id
	/// outside 0 to 51 gives 0.
	/// </summary>
	private int MapCardTienlenToRender(int cardTienlenId)
	{
		int renderCardId = 0 ;
		switch (cardTienlenId)
		{    
		    case 0:
		        {
		            renderCardId = 8;
		            break;
		        }
		    case 1:
		        {
		            renderCardId = 9;
		            break;
		        }
		    case 2:
		        {
		            renderCardId = 11;
		            break;
		        }
		    case 3:
		        {
		            renderCardId = 10;
		            break;
		        }
		    case 4:
		        {
		            renderCardId = 12;
		            break;
		        }
		    case 5:
		        {
		            renderCardId = 13;
		            break;
		        }
		    case 6:
		        {
		            renderCardId = 15;
		            break;
		        }
		    case 7:
		        {
		            renderCardId = 14;
		            break;
		        }
		    case 8:
		        {
		            renderCardId = 16;
		            break;
		        }
		    case 9:
		        {
		            renderCardId = 17;
		            break;
		        }
		    case 10:
		        {
		            renderCardId = 19;
		            break;
		        }
		    case 11:
		        {
		            renderCardId = 18;
		            break;
		        }
		    case 12:
		        {
		            renderCardId = 20;
		            break;
		        }
		    case 13:
		        {
		            renderCardId = 21;
		            break;
		        }
		    case 14:
		        {
		            renderCardId = 23;
		            break;
		        }
		    case 15:
		        {
		            renderCardId = 22;
		            break;
		        }
		    case 16:
		        {
		            renderCardId = 24;
		            break;
		        }
		    case 17:
		        {
		            renderCardId = 25;
		            break;
		        }
		    case 18:
		        {
		            renderCardId = 27;
		            break;
		        }
		    case 19:
		        {
		            renderCardId = 26;
		            break;
		        }
		    case 20:
		        {
		            renderCardId = 28;
		            break;
		        }
		    case 21:
		        {
		            renderCardId = 29;
		            break;
		        }
		    case 22:
		        {
		            renderCardId = 31;
		            break;
		        }
		    case 23:
		        {
		            renderCardId = 30;
		            break;
		        }
		    case 24:
		        {
		            renderCardId = 32;
		            break;
		        }
		    case 25:
		        {
		            renderCardId = 33;
		            break;
		        }
		    case 26:
		        {
		            renderCardId = 35;
		            break;
		        }
		    case 27:
		        {
		            renderCardId = 34;
		            break;
		        }
		    case 28:
		        {
		            renderCardId = 36;
		            break;
		        }
		    case 29:
		        {
		            renderCardId = 37;
		            break;
		        }
		    case 30:
		        {
		            renderCardId = 39;
		            break;
		        }
		    case 31:
		        {
		            renderCardId = 38;
		            break;
		        }
		    case 32:
		        {
		            renderCardId = 40;
		            break;
		        }
		    case 33:
		        {
		            renderCardId = 41;
		            break;
		        }
		    case 34:
		        {
		            renderCardId = 43;
		            break;
		        }
		    case 35:
		        {
		            renderCardId = 42;
		            break;
		        }
		    case 36:
		        {
		            renderCardId = 44;
		            break;
		        }
		    case 37:
		        {
		            renderCardId = 45;
		            break;
		        }
		    case 38:
		        {
		            renderCardId = 47;
		            break;
		        }
		    case 39:
		        {
		            renderCardId = 46;
		            break;
		        }
		    case 40:
		        {
		            renderCardId = 48;
		            break;
		        }
		    case 41:
		        {
		            renderCardId = 49;
		            break;
		        }
		    case 42:
		        {
		            renderCardId = 51;
		            break;
		        }
		    case 43:
		        {
		            renderCardId = 50;
		            break;
		        }		
		    case 44:
		        {
		            renderCardId = 0;
		            break;
		        }
		    case 45:
		        {
		            renderCardId = 1;
		            break;
		        }
		    case 46:
		        {
		            renderCardId = 3;
		            break;
		        }
		    case 47:
		        {
		            renderCardId = 2;
		            break;
		        }
		    case 48:
		        {
		            renderCardId = 4;
		            break;
		        }
		    case 49:
		        {
		            renderCardId = 5;
		            break;
		        }
		    case 50:
		        {
		            renderCardId = 7;
		            break;
		        }
		    case 51:
		        {
		            renderCardId = 6;
		            break;
		        }
		}
		return renderCardId;		
	}
    
    /// <summary>
    /// Exact inverse of MapCardTienlenToRender, so a round trip returns the input for ids 0 to 51;
    /// for example 11→2→11 and 0→44→0. Any id outside that range gives 0.
    /// </summary>
    private int MapCardRenderToTienlen(int cardRenderId)
	{
		int tlCardId = 0 ;
		switch (cardRenderId)
		{
		    case 0:
		        {
		            tlCardId = 44;
		            break;
		        }
		    case 1:
		        {
		            tlCardId = 45;
		            break;
		        }
		    case 2:
		        {
		            tlCardId = 47;
		            break;
		        }
		    case 3:
		        {
		            tlCardId = 46;
		            break;
		        }
		    case 4:
		        {
		            tlCardId = 48;
		            break;
		        }
		    case 5:
		        {
		            tlCardId = 49;
		            break;
		        }
		    case 6:
		        {
		            tlCardId = 51;
		            break;
		        }
		    case 7:
		        {
		            
		            tlCardId = 50;
		            break;
		        }

		    case 8:
		        {
		            tlCardId = 0;
		            break;
		        }
		    case 9:
		        {
		            tlCardId = 1;
		            break;
		        }
		    case 10:
		        {
		            tlCardId = 3;
		            break;
		        }
		    case 11:
		        {
		            tlCardId = 2;
		            break;
		        }
		    case 12:
		        {
		            tlCardId = 4;
		            break;
		        }
		    case 13:
		        {
		            tlCardId = 5;
		            break;
		        }
		    case 14:
		        {
		            tlCardId = 7;
		            break;
		        }
		    case 15:
		        {
		            tlCardId = 6;
		            break;
		        }
		    case 16:
		        {
		            tlCardId = 8;
		            break;
		        }
		    case 17:
		        {
		            tlCardId = 9;
		            break;
		        }
		    case 18:
		        {
		            tlCardId = 11;
		            break;
		        }
		    case 19:
		        {
		            tlCardId = 10;
		            break;
		        }
		    case 20:
		        {
		            tlCardId = 12;
		            break;
		        }
		    case 21:
		        {
		            tlCardId = 13;
		            break;
		        }
		    case 22:
		        {
		            tlCardId = 15;
		            break;
		        }
		    case 23:
		        {
		            tlCardId = 14;
		            break;
		        }
		    case 24:
		        {
		            tlCardId = 16;
		            break;
		        }
		    case 25:
		        {
		            tlCardId = 17;
		            break;
		        }
		    case 26:
		        {
		            tlCardId = 19;
		            break;
		        }
		    case 27:
		        {
		            tlCardId = 18;
		            break;
		        }
		    case 28:
		        {
		            tlCardId = 20;
		            break;
		        }
		    case 29:
		        {
		            tlCardId = 21;
		            break;
		        }
		    case 30:
		        {
		            tlCardId = 23;
		            break;
		        }
		    case 31:
		        {
		            tlCardId = 22;
		            break;
		        }
		    case 32:
		        {
		            tlCardId = 24;
		            break;
		        }
		    case 33:
		        {
		            tlCardId = 25;
		            break;
		        }
		    case 34:
		        {
		            tlCardId = 27;
		            break;
		        }
		    case 35:
		        {
		            tlCardId = 26;
		            break;
		        }
		    case 36:
		        {
		            tlCardId = 28;
		            break;
		        }
		    case 37:
		        {
		            tlCardId = 29;
		            break;
		        }
		    case 38:
		        {
		            tlCardId = 31;
		            break;
		        }
		    case 39:
		        {
		            tlCardId = 30;
		            break;
		        }
		    case 40:
		        {
		            tlCardId = 32;
		            break;
		        }
		    case 41:
		        {
		            tlCardId = 33;
		            break;
		        }
		    case 42:
		        {
		            tlCardId = 35;
		            break;
		        }
		    case 43:
		        {
		            tlCardId = 34;
		            break;
		        }
		    case 44:
		        {
		            tlCardId = 36;
		            break;
		        }
		    case 45:
		        {
		            tlCardId = 37;
		            break;
		        }
		    case 46:
		        {
		            tlCardId = 39;
		            break;
		        }
		    case 47:
		        {
		            tlCardId = 38;
		            break;
		        }
		    case 48:
		        {
		            tlCardId = 40;
		            break;
		        }
		    case 49:
		        {
		            tlCardId = 41;
		            break;
		        }
		    case 50:
		        {
		            tlCardId = 43;
		            break;
		        }
		    case 51:
		        {
		            tlCardId = 42;
		            break;
		        }
		}
		return tlCardId;
		
	}
}
