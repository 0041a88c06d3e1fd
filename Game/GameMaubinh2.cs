/*
 * Runs the client side of one Mau Binh table variant in Unity. It builds the table layout, seats
 * the local user and creates the deck, own-hand and effect panels. It then turns server events
 * from OnDispatch into view and button changes: joins, kicks, the deal, arrange/re-arrange echoes
 * and the round result. The result is a packed integer list per player, which ShowGameResult
 * unpacks into Maubinh2Result objects and replays as a timed coroutine: flip-all hands, then chi 1
 * to 3, then sap and ace bonuses, then final balances. State such as mGamePlaying, mMePlaying and
 * mShowingGameResult is shared across these handlers and reset only at the end of ShowGameResult.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using bem.proto;

public class GameMaubinh2 : Gamb4Scene2
{
	
	/// <summary>
	/// Holds one player's unpacked round result as built in ShowGameResult; every koin amount here
	/// is already multiplied by the table blind.
	/// </summary>
	public class Maubinh2Result
	{
		public string mUsername;
		/// <summary>
		/// Client-side seat taken from GetPlayer, used to target deck, avatar and effect positions.
		/// </summary>
		public int mClientPos;

		/// <summary>
		/// Per-chi win or loss, computed as the server's chi count times mTableBlind; for example,
		/// 2 at blind 1000 gives 2000.
		/// </summary>
		public long koinChi1;
		public long koinChi2;
		public long koinChi3;
		public bool latTat;
		public bool chiAtOn;
		public int numChiAtWinLose;
		public long newBalance;
		// total koin thang thua cua player
		public int numChiWinLose;
		public long totalKoinWinLose;
		
		public List<int> lstCardIdChi1 = new List<int>();
		public List<int> lstCardIdChi2 = new List<int>();
		public List<int> lstCardIdChi3 = new List<int>();
		public List<int> lstAllCardId = new List<int>();
		
		/// <summary>
		/// Sprite type codes for each chi, passed to MaubinhChiChecker.getBinhSpriteName; -1 until
		/// filled from the result list.
		/// </summary>
		public int typeChi1 = -1;
		public int typeChi2 = -1;
		public int typeChi3 = -1;
		public long allChiStatus = -1;
		
		/// <summary>
		/// Players this one won a sap against, read from the pairs before the -1 separator.
		/// </summary>
		public List<SpecialWinStatus> lstAnSap = new List<SpecialWinStatus>(); 
		/// <summary>
		/// Players this one beat with a whole-hand win, read from the pairs after the -1 separator.
		/// </summary>
		public List<SpecialWinStatus> lstThangTrang = new List<SpecialWinStatus>(); 
	}
	
	/// <summary>
	/// One opponent entry in a sap or whole-hand win; the seat is a server position and must go
	/// through GetClientPosFromServerPos before any drawing.
	/// </summary>
	public class SpecialWinStatus 
	{
		public int serverPosThua;
		public long koinThua;
		
		public SpecialWinStatus(int serverPosThua, long koinThua)
		{
			this.serverPosThua = serverPosThua;
			this.koinThua = koinThua;
		}
	}
	
	/// <summary>
	/// Group ids select which button set mActionBtnGroup shows; GROUP_NONE hides them all.
	/// </summary>
	private const int GROUP_NONE 				= -1;
	
	private const int GROUP_START 				= 1;
	private const int GROUP_ARRANGE_DONE		= 5;
	private const int GROUP_ARRANGE				= 6;
	
	private const int GROUP_COMPARE_CHI			= 7;
	
	/// <summary>
	/// Button ids matched in ButtonActionClick; they are a separate namespace from the group ids,
	/// so ACTION_SETTING and GROUP_ARRANGE_DONE sharing 5 does not clash.
	/// </summary>
	private const int ACTION_SETTING			= 5;
	private const int ACTION_DONE_ARRANGE		= 7;
	private const int ACTION_START_ARRANGE		= 8;
	
	/// <summary>
	/// Deck panel showing other players' cards; it is created late in SetupLayoutBinh, so anything
	/// that can run earlier must check it for null.
	/// </summary>
	protected MaubinhDeck2 mDeck;
	/// <summary>
	/// Panel for the local player's own 13 cards, used for arranging and for revealing them in the
	/// result.
	/// </summary>
	protected CardMaubinh6h mCard6h;
	
	/// <summary>
	/// Multiplier for every per-chi, sap and ace count that the server sends; it falls back to 1000
	/// when the stored blind is not positive.
	/// </summary>
	protected long mTableBlind = 0;
	
	/// <summary>
	/// Forced to false in SetupLayoutBinh, so the TestGame coroutine and the test toggle branch in
	/// ButtonActionClick only run if that assignment changes.
	/// </summary>
	private bool mTestGame;
	/// <summary>
	/// True while the result coroutine runs; the kick handler checks it so it does not clear cards
	/// that are still on display.
	/// </summary>
	private bool mShowingGameResult = false;
	
	public GameMaubinh2 ()
	{
	}
	
	private int testChiIdx;
	/// <summary>
	/// The base setup must run before SetupLayoutBinh, which uses inherited members such as
	/// mArrPlayer, mRoundEndGame and mActionBtnGroup.
	/// </summary>
	public override void Start()
	{
		base.Start();
		
		SetupLayoutBinh();
		
		// HELP
		GameObject buttonMenuObj = GameObject.Find("AnchorTopLeft/ButtonMenu");
		GameObject anchorTopLeft = GameObject.Find("AnchorTopLeft");
		Object template2 = Resources.Load("ButtonHelp", typeof(Object));
		GameObject helpObj = NGUITools.AddChild(anchorTopLeft, (GameObject)template2);
		ButtonBaseScript helpScript = helpObj.GetComponent<ButtonBaseScript>();
		Vector2 pos1 = (Vector2)buttonMenuObj.transform.localPosition;
		// Puts the help button 80 units below the menu button in the same anchor; this throws if
		// either object is missing from the scene.
		helpScript.SetPostion(new Vector2(pos1.x, pos1.y-80));
		
		helpScript.callback = new ButtonBaseCallback(ButtonHelpClick);
		// end
	}
	
	/// <summary>
	/// Opens the help popup under the popup panel's left anchor and does nothing if that anchor is
	/// not in the scene.
	/// </summary>
	public void ButtonHelpClick(GameObject go)
	{
		GameObject anchorLeft = GameObject.Find("PanelPopup/AnchorLeft");
		if (anchorLeft == null)
			return;
		
		Object template = Resources.Load("PanelHelpMb", typeof(Object));
		GameObject popupObj = NGUITools.AddChild(anchorLeft, (GameObject)template);
		PanelHelpMb popupScript = popupObj.GetComponent<PanelHelpMb>();
		
		popupScript.SetTextHelp("- Hướng dẫn:\nKhi cuối ván sẽ so sánh thêm cây Át trong bài, với mỗi cây Át hơn sẽ được tính ăn 1 chi");
	}
	
	/// <summary>
	/// Builds the whole table from the StaticData snapshot: it finds the user's seat, flags who is
	/// playing and who is host, then creates the deck, own-card and effect panels at depths 3, 4
	/// and 5 so effects draw on top.
	/// </summary>
	private void SetupLayoutBinh()
	{
		mArrPlayer = StaticData.listPlayer;
		mTableBlind = StaticData.tableBlind;		
		if (mTableBlind <= 0)
			mTableBlind = 1000;
		
		// TEST GAME
		mTestGame = false;
		// With no player list and test mode off, setup stops here, so none of the panels are
		// created.
		if ( mArrPlayer == null && mTestGame == false)
			return;
		
		int serverPos = -1;
		if (mArrPlayer != null)
		{
			foreach (BasePlayer player in mArrPlayer)
		    {
		        // Leaves serverPos at -1 when the user is not in the list, which is the spectator
		        // case passed to TakeASeat.
		        if (player.username == BemContext.GetInstance().username)
		        {
		            serverPos = player.serverPos;
		        }
		    }
		}
		
		Debug.Log("======== Server pos player:" + serverPos);
		
		mSitOnTable = false;
		// default not sit on table
		SetStandUpVisibility(false);
		// Runs before mDeck and mCard6h exist, which is why the TakeASeat override null-checks
		// them.
		TakeASeat(serverPos, false);
		
		mGamePlaying = false;
		
		// loop to show all players
		if (mArrPlayer != null)
		{
			foreach (BasePlayer player in mArrPlayer)
			{
				if (player.isPlaying == true)
					mGamePlaying = true;
				
				if (IsMe(player.username))
				{
					mSitOnTable = true;
					SetStandUpVisibility(true);
				}
				
				ShowInfoOnAvatar(player);
				
				// save host name
				if (player.isHost)
				{
					mHostName = player.username;
				}
			}
		}
		
		// A non-zero stored time means a countdown was already running when the scene loaded, so
		// the round circle resumes from it.
		if (StaticData.mb2TimeStartOrEndGame != 0)
		{			
			mRoundEndGame.SetTime(StaticData.mb2TimeStartOrEndGame, false);
			mRoundEndGame.ShowRunCircle();
		}
		
		CheckShowInviteAndSitDown();
		CheckShowHostIcon();
		CreateActionGroup();
		
		// load panel deck
		GameObject root = GameObject.Find("UI Root");
		
		var uiResource 	= Resources.Load("PanelMb2Deck") as GameObject;
    	var go 			= NGUITools.AddChild(root, uiResource);
    	
    	UIPanel goPanel= go.GetComponent<UIPanel>();
    	goPanel.depth = 3;
   
    	mDeck = go.GetComponent<MaubinhDeck2>();
    	mDeck.ShowDimBackground(false);
    	// Both the deck and the effect panel get this delegate to turn client seats into avatar
    	// screen points for placing cards and effects.
    	mDeck.GetAvatarScreenPointFromClientPos = GetAvatarPositionFromClientPos;
    	
    	Object template = Resources.Load("PanelCardMb6h", typeof(Object));
		GameObject card6hObj = NGUITools.AddChild(root, (GameObject)template);
		
		UIPanel panelCard6hpanel = card6hObj.GetComponent<UIPanel>();
    	panelCard6hpanel.depth = 4;
        mCard6h = card6hObj.GetComponent<CardMaubinh6h>();
        
        // init panel effect
    	GameObject panelEffectObj = NGUITools.AddChild(root);
    	panelEffectObj.name = "PanelEffect";
    	UIPanel uiPanelEffect = panelEffectObj.AddComponent<UIPanel>();
    	uiPanelEffect.depth = 5;
    	mEffect = panelEffectObj.AddComponent<MaubinhEffectPanel>();
    	mEffect.getAvatarScreenPointFromClientPos = GetAvatarPositionFromClientPos;
    	
    	// set up table info
    	UpdateTableInfo();
    	
		if (mSitOnTable == false)
		{
			ShowToastMessage("Bạn đang ở chế độ xem");
		}
		
		// Button groups and resume are handled in a coroutine 0.1 seconds later, after the panels
		// above exist.
		StartCoroutine(DelayInitGame());
		
		if (mTestGame)
		{
			StartCoroutine(TestGame());
		}
	}
	
	/// <summary>
	/// If a round is already in progress, it hides the buttons and draws face-down hands for every
	/// other playing seat; otherwise the host gets the start group.
	/// </summary>
	private IEnumerator DelayInitGame()
	{
		yield return new WaitForSeconds(0.1f);
		if (mGamePlaying == true)
		{
			mActionBtnGroup.SetActiveGroup(GROUP_NONE);
			foreach (BasePlayer bp in mArrPlayer)
			{
				if (bp.isPlaying == true && IsMe(bp.username) == false)
				{
					mDeck.InitCardView(bp.clientPos);
				}
			}
			
			// A resuming player gets the resume request below rather than the wait message.
			if (StaticData.isResume == false)
			{
				ShowToastMessage("Bàn đang chơi. Hãy chờ ít phút.");
			}
		}
		else
		{
			if (AmIHost() == true)
			{
				this.mActionBtnGroup.SetActiveGroup(GROUP_START);
			}
		}
			
		if (StaticData.isResume == true)
		{
			Debug.Log("--------- SEND RESUME GAME MAUBINH");
			// The flag is cleared before the request is sent, so resume is requested only once per
			// scene load.
			StaticData.isResume = false;
			BemContext.GetInstance().session.ResumeGame();
		}
		
	}
	
	/// <summary>
	/// Fixed 13-card hand that lets the arrange panel be tried without a server.
	/// </summary>
	public IEnumerator TestGame()
	{
		yield return new WaitForSeconds(2f);
		mActionBtnGroup.SetActiveGroup(GROUP_ARRANGE);
		
		List<int> tmpCardId = new List<int>();
		tmpCardId.AddRange(new int[] {1, 5, 9, 13, 17, 3,39, 43, 47, 51, 40, 34, 50});
		mCard6h.InitCard(tmpCardId);
	}
	
	// -------- INIT GAME ---------
	// INIT LAYOUT FOR GAME MAUBINH 2 
	
	private void UpdateTableInfo()
	{
		// Table caption combining the short game title, the table name and the blind formatted as
		// currency.
		string tableName =  string.Format("{0}. Bàn:{1} - Cược:{2}", 
			RallatorUtil.GetShortGameTitleFromCode(BemContext.GetInstance().currentGameCode),
			StaticData.tableName, 
			RallatorUtil.FormatCurrencyAndRoundUp(mTableBlind));
		
		SetTableInfo(tableName);
	}
	
	/// <summary>
	/// Registers three one-button groups; each button's id comes back to ButtonActionClick through
	/// the shared callback.
	/// </summary>
	public void CreateActionGroup()
	{
		ButtonBaseCallback callback = new ButtonBaseCallback(ButtonActionClick);
		
		List<ActionItem> lstStartTable = new List<ActionItem>();
		lstStartTable.Add(new ActionItem(ACTION_SETTING, "Cài đặt"));
		mActionBtnGroup.AddActionGroup(GROUP_START, lstStartTable, callback);
		
		List<ActionItem> lstArrangeCard = new List<ActionItem>();
		lstArrangeCard.Add(new ActionItem(ACTION_DONE_ARRANGE, "Xếp xong"));
		mActionBtnGroup.AddActionGroup(GROUP_ARRANGE, lstArrangeCard, callback);
		
		List<ActionItem> lstArrangeDone = new List<ActionItem>();
		lstArrangeDone.Add(new ActionItem(ACTION_START_ARRANGE, "Xếp lại"));
		mActionBtnGroup.AddActionGroup(GROUP_ARRANGE_DONE, lstArrangeDone, callback);
	}
	
	/// <summary>
	/// At the end of the between-rounds countdown, leftover cards are cleared only when no round
	/// has started; a running round keeps its view.
	/// </summary>
	public override void TimerNextRoundReachZero ()
	{
		Debug.Log("------------ Call timer next round zero");
		
		// reset view if game not playing
		if (mGamePlaying == false)
		{
			Debug.Log("------------ Call timer next round zero 2");
			mDeck.Reset();
			mCard6h.Reset();
		}
	}
	

	/// <summary>
	/// Clearing both card panels after any seat change keeps old hands from staying at the new
	/// seating.
	/// </summary>
	public override void TakeASeat (int serverPos, bool moveAvatarAround = true)
	{
		base.TakeASeat(serverPos, moveAvatarAround);
		
		if (mDeck != null)
			mDeck.Reset();
		if (mCard6h != null)
			mCard6h.Reset();
	}
	

	// --------- ON CLICK ACTION BUTTON -------
	
	protected virtual void ButtonActionClick(GameObject goBtn)
	{	
		// Sends the own arrangement to the server. The card list from GetListCardIdBinh2 gets a
		// leading flag: 0 for the re-arrange button and 1 for arrange done. The server's echo,
		// handled in OnDispatch, then switches the panel mode.
		ButtonBaseScript btnScript = goBtn.GetComponent<ButtonBaseScript>();
		
		switch (btnScript.buttonId)
		{
			case ACTION_SETTING:
				ShowHostActionMenu();
				break;
		
		    case ACTION_START_ARRANGE:
		    	ShowDelayLoadingBox();
		    	List<int> lstCardIdChi2 = mCard6h.GetListCardIdBinh2();
		    
		    	// NOTE : add index 0 on top
		    	lstCardIdChi2.Insert(0, 0);
		        // Sending 0 first reopens arranging; the UI only changes once the server's reply
		        // arrives.
		        BemContext.GetInstance().session.BinhArrangeCardDone(lstCardIdChi2);
		        break;
		        
		    case ACTION_DONE_ARRANGE:
		    	// In test mode the button toggles edit and done modes locally and sends nothing.
		    	if (mTestGame)
		    	{
		    		if (mCard6h.mInEditMode == true)
		    		{
		    			mCard6h.SetDoneMode();
		    		}
		    		else
		    		{
		    			mCard6h.SetArrangeMode();
		    		}
		    		
		    	}
		    	else
		    	{
			    	ShowDelayLoadingBox();
			        // get list card id by player
			    	List<int> lstCardIdChi = mCard6h.GetListCardIdBinh2();
			    
			    	// NOTE : add index 1 on top
			    	Debug.Log("---------- List card id sent:  " );
			    	RallatorUtil.PrintListInt(lstCardIdChi);
			    	// Sending 1 first marks the hand as finished.
			    	lstCardIdChi.Insert(0, 1);
			        BemContext.GetInstance().session.BinhArrangeCardDone(lstCardIdChi);
		    	}
		    	break;
		}
	}

	public override void OnDispatch (KEvent kEvent)
	{
		// default process 
		base.OnDispatch (kEvent);
		
		switch (kEvent.eventId)
		{
	       case 7:
	       case 268:
	       		// Both ids carry a JoinTableResponse; maxTo is used as the seconds left on the
	       		// between-rounds countdown.
	       		JoinTableResponse joinTableSuccess = (JoinTableResponse) kEvent.dataObject;
	       		int remainingTime = (int) joinTableSuccess.maxTo;
		         if (remainingTime > 0 && mGamePlaying == false)
		        {
		        	bool prepareContinue = false;
		        	// Keeps the ready button showing if it was already visible when the timer
		        	// restarts.
		        	if (mRoundEndGame.IsButtonReadyVisible())
		        	{
		        		prepareContinue = true;
		        	}
		        	mRoundEndGame.SetTime(remainingTime, prepareContinue);
		        	mRoundEndGame.ShowRunCircle();
		        }
		        
		        if (!mGamePlaying)
		        {
			        if (AmIHost())
						this.mActionBtnGroup.SetActiveGroup(GROUP_START);
		        }
	        	CheckShowHostIcon();
	        	break;
	        	
	        case 267:
	        	// With one player or fewer left, the round countdown is hidden because no round
	        	// can start.
	        	if (mArrPlayer.Count <= 1)
	        	{
	        		mRoundEndGame.HideContent();
	        	}
	        	
		        if (!mGamePlaying)
		        {
		        	if (AmIHost())
		        		this.mActionBtnGroup.SetActiveGroup(GROUP_START);
					else
						this.mActionBtnGroup.SetActiveGroup(GROUP_NONE);
		        }
	        	CheckShowHostIcon();
		        break;
		        
		    case 33:
		    	
		    	// Card ids come as longs and are converted before use; an empty list changes
		    	// nothing.
		    	CommonVectorValue commonResponse = (CommonVectorValue) kEvent.dataObject;
		    	List<long> lstLongCardId = commonResponse.lstIntValue;
		    	List<int> lstCardId = RallatorUtil.ConvertListLongToInt(lstLongCardId);
		    	if (lstCardId.Count > 0)
		    	{
		    		mCard6h.InitCard(lstCardId);
		    		mActionBtnGroup.SetActiveGroup(GROUP_ARRANGE);
		    	}
		    	break;
		    	
		    case 8:
		    	CommonVectorValue userKickedObj = (CommonVectorValue) kEvent.dataObject;
		    	List<string> lstStrKicked = userKickedObj.lstStringValue;
		        List<long> lstIntKicked = userKickedObj.lstIntValue;
		        
		        // Layout: string 0 is the leaving user, string 1 the new host name, and int 0
		        // equal to 1 means kicked rather than left.
		        string kickedName = lstStrKicked[0] ;
		        string usrKicked = kickedName;
		        
		        string nameNewHost = lstStrKicked[1];
		        int statusKicked = (int) lstIntKicked[0];
		        bool isWasKicked = (statusKicked == 1);
		        
		        // Host status is read before mHostName is updated, so the check further down can
		        // tell whether this user has just become host.
		        bool wasHost = AmIHost();
		        if (IsMe(kickedName) == true)
		        {
		        	if (isWasKicked)
		        	{
			        	StaticData.isKicked = true;
					    Application.LoadLevel("SceneTables");
		        	}
		        }
		        else
		        {
			        BasePlayer kickedPlayer = GetPlayer(kickedName);
			        if (kickedPlayer != null)
			        {
			        	PlayerStandUp(kickedName);
					    CheckShowHostIcon();
						
					    if (mArrPlayer.Count <= 1)
					    {
					    	mRoundEndGame.HideContent();
					    }
						
						if (isWasKicked)
						{
							ShowToastMessage(usrKicked + " đã bị kick");
						}
					    
						mHostName = nameNewHost;
						CheckShowHostIcon();
						
						if (wasHost == false && AmIHost() == true)
						{
							ShowToastMessage("Bạn đã thành chủ bàn", 2f);
						}
						
						// xoa cards
						if (mShowingGameResult == false)
						{
							// While results are showing, the leaver's cards stay so the replay is
							// not broken.
							int kickedPos = kickedPlayer.clientPos;
							mDeck.ClearCard(kickedPos);
						}
					    
        				if (mGamePlaying == false)
				        {
				        	if (AmIHost())
				        		this.mActionBtnGroup.SetActiveGroup(GROUP_START);
				        }
			        }
		        }
		        break;
		        
	        case 13:
	        	// Starts a round: it resets both card panels, restarts the turn timer, marks every
	        	// listed player as playing and draws face-down hands for the others.
	        	mGamePlaying = true;
	        	mShowingGameResult = false;
	        	
	        	mRoundEndGame.HideContent();
	        	mDeck.ShowDimBackground(false);
	        	
		    	CommonVectorValue dealDataObj = (CommonVectorValue) kEvent.dataObject;
		    	List<int> lstIntDeal = RallatorUtil.ConvertListLongToInt(dealDataObj.lstIntValue);
		    	
		    	mDeck.Reset();
		    	mCard6h.Reset();
		    	// start time
		    	mRoundEndGame.SetTime(mTimeEachTurn, false);
		    	mRoundEndGame.ShowRunCircle();
		    	
		    	foreach (BasePlayer bp in mArrPlayer)
		    	{
			    	SetNameOnAvatar(bp.username);
		    		bp.isPlaying = true;
		    		bp.isReady = false;
			    	if (IsMe(bp.username) == false)
			    	{
				    	mDeck.InitCardView(bp.clientPos);
			    	}
		    	}
		    	
		    	// Only a 13-card list means this client was dealt in; any other count leaves it
		    	// watching, with mMePlaying unchanged.
		    	if (lstIntDeal.Count == 13)
		    	{
		    		mMePlaying = true;
					mNeedToRegisterLeaveTable = true;
					
		    		SoundMng.GetInstance().PlaySoundDeal13();
		    		
		    		mCard6h.InitCard(lstIntDeal, true);
		    		mCard6h.SetRunTime(mTimeEachTurn, 0);
		    		
		    		mActionBtnGroup.SetActiveGroup(GROUP_ARRANGE);
		    	}
		    	
		    	break;
		    
		    case 261:
		    	CommonVectorValue arrangeDone = (CommonVectorValue) kEvent.dataObject;
	    		List<long> lstInt = arrangeDone.lstIntValue;
	    		List<string> lstStr = arrangeDone.lstStringValue;
	    
		    	// Value 1 means the named player finished arranging; any other value means they
		    	// reopened arranging and their timer shows again.
		    	int countDownTime = (int) lstInt[0];
		    	bool isArranged = (countDownTime == 1);
		    	string playerArrangedDone = lstStr[0];

	    		if (IsMe(playerArrangedDone))
				{
					if (isArranged)
					{
						mCard6h.SetDoneMode();
		    		    mActionBtnGroup.SetActiveGroup(GROUP_ARRANGE_DONE);
		    		    VisibleTime(playerArrangedDone, false);
					}
					else
					{
						mCard6h.SetArrangeMode();
						// Re-arranging resumes the own-card timer from the round timer's elapsed
						// time instead of restarting it.
						mCard6h.SetRunTime(mRoundEndGame.mTotalTimeInit, mRoundEndGame.mElapsedTime);
		    		    mActionBtnGroup.SetActiveGroup(GROUP_ARRANGE);
						VisibleTime(playerArrangedDone, true);
					}
				}
				else
				{
					// Other players only get a done or not-done marker on their face-down deck.
					int pos = GetPlayer(playerArrangedDone).clientPos;
		    		if (isArranged)
		    		{
		    			VisibleTime(playerArrangedDone, false);
						mDeck.SetArrangeDone(pos, true);
		    		}
		    		else
		    		{
		    			VisibleTime(playerArrangedDone, true);
						mDeck.SetArrangeDone(pos, false);
		    		}
				}
				
				// A dealt-in player whose buttons are in any other group gets the arrange group
				// back.
				if (mMePlaying && mActionBtnGroup.mCurrentGroup != GROUP_ARRANGE_DONE && mActionBtnGroup.mCurrentGroup != GROUP_ARRANGE)
				{
					mActionBtnGroup.SetActiveGroup(GROUP_ARRANGE);
				}
	    		break;
	    		
		    case 14:
		    	
		    	GambResultResponse gambResult = (bem.proto.GambResultResponse) kEvent.dataObject;
		    	mShowingGameResult = true;
		    	
		    	// The winner name and the seconds to next round come packed as "name@seconds"; if
		    	// the split does not give exactly two parts, the name stays empty and 30 seconds
		    	// is used.
		    	string[] arrStrWinnerPlayer = gambResult.hostPlayer.Split(new char[] { '@' });
		    	string playerWin = string.Empty;
		    	string strTimeNextRound = "30";
		    	if (arrStrWinnerPlayer.Length == 2)
		    	{
		    		playerWin = arrStrWinnerPlayer[0];
		    		strTimeNextRound = arrStrWinnerPlayer[1];
		    		Debug.Log("================== player win: " + playerWin);
		    		Debug.Log("================== time to next round: " + strTimeNextRound);
		    	}
    			// int.Parse throws if the part after '@' is not a whole number.
    			int timeNextRound = int.Parse(strTimeNextRound);
		    	
		    	bool isMe = IsMe(playerWin);
		    	mRoundEndGame.SetTime(timeNextRound, isMe);
		    	// The own-card overlay is cleared and the buttons are hidden before the replay
		    	// coroutine starts.
		    	mCard6h.ClearBlackLayoutForCards();
		    	mActionBtnGroup.SetActiveGroup(GROUP_NONE);
		    	StartCoroutine(ShowGameResult(gambResult));
		    	break;
		}
	}
	
	/// <summary>
	/// Unpacks each player's integer list and then plays the result in timed stages. Each lstCardId
	/// holds 3 chi-3 cards at 0-2, 5 chi-2 at 3-7, 5 chi-1 at 8-12, then type and count pairs for
	/// chi 1 to 3 at 13-18, ace flag 19, ace count 20, whole-hand status 21, chi win/loss 22 and
	/// flip-all flag 23. After that come sap pairs, a -1, and whole-hand win pairs.
	/// </summary>
	private IEnumerator ShowGameResult(GambResultResponse proto)
	{
		// order will be 4-3-2-1
		List<Maubinh2Result> lstMbResult = new List<Maubinh2Result>();
		// lstMbResult shrinks as flip-all players are removed; lstMbResult2 keeps every player for
		// the final koin and balance update.
		List<Maubinh2Result> lstMbResult2 = new List<Maubinh2Result>();
		foreach (GambPlayerResult result in proto.lstResult)
    	{
    		int point = result.point;
    		string username = result.username;
    		List<int> lstInt = result.lstCardId;
    		
    		Debug.Log ("------- SIZE LIST INT CARD ID:" + lstInt.Count);
    		RallatorUtil.PrintListInt (lstInt);
    		
    		// Cards are read from the last chi to the first: indices 0-2 form chi 3, the 3-card
    		// hand.
    		List<int> lstCardChi3 = new List<int>();
    		int indexInt = 0;
    		while (indexInt <= 2)
    		{
    			lstCardChi3.Add(lstInt[indexInt]);
    			indexInt++;
    		}
    		
    		List<int> lstCardChi2 = new List<int>();
    		while (indexInt <= 7)
    		{
    			lstCardChi2.Add(lstInt[indexInt]);
    			indexInt++;
    		}
    		
    		List<int> lstCardChi1 = new List<int>();
    		while (indexInt <= 12)
    		{
    			lstCardChi1.Add(lstInt[indexInt]);
    			indexInt++;
    		}
    		
    		
			if (IsMe(username))
			{
				Debug.Log("----- Chi 3:");
				RallatorUtil.PrintListInt(lstCardChi3);
				Debug.Log("----- Chi 2:");
				RallatorUtil.PrintListInt(lstCardChi2);
				Debug.Log("----- Chi 1:");
				RallatorUtil.PrintListInt(lstCardChi1);
			}
			        		
    		// Each chi count is widened to long before multiplying by the blind, so large blinds
    		// do not overflow int.
    		int typeChi1 = (int) lstInt[13];
    		long koinChi1 = (long) lstInt[14] * mTableBlind;
    		
    		int typeChi2 = (int) lstInt[15];
    		long koinChi2 = (long) lstInt[16] * mTableBlind;
    		
    		int typeChi3 = (int) lstInt[17];
    		long koinChi3 = (long) lstInt[18] * mTableBlind;
    		
    		int chiAtOn = (int) lstInt[19];
    		// = 0 or = 1
    		int numChiAtWinLose = (int) lstInt[20];
    		
    		// binh lung thi all chi = 0x3; binh a ba, tron = 0x2; tron doi 0x1; binh thuong = 0x0;
    		int allChiStatus = (int) lstInt[21];
    		// mot chi chua tron thi so sanh 2 pham vi -3 - 0
    		int numChiWinLose = (int) lstInt[22];
    		int latTat = (int) lstInt[23];
    		
    		// calculate contain Sap
			int minusOneIndex = -1;
    		// The -1 separator is searched from index 24, past the fixed fields.
    		for (int i = 24; i < lstInt.Count; i++)
    		{
    			if (lstInt[i] == -1)
    			{
    				minusOneIndex = i;
    				break;
    			}
    		}
    		
    		if (minusOneIndex < 0)
				break;
    		
    		// Each sap entry is a pair (server seat, chi count). With the -1 at index 28 this
    		// gives (28-24)/2 = 2 entries, at 24/25 and 26/27.
    		int numBiSap = (minusOneIndex - 24)/2;
    		List<SpecialWinStatus> lstAnSap = new List<SpecialWinStatus>();
    		for (int i = 0; i < numBiSap; i++)
			{
				int serverPosBiSap = (int) lstInt[24+(i*2)];
				long koinSap = ((long) lstInt[24+(i*2)+1])*mTableBlind;
				
				Debug.Log("--------- ======================================================== -------------");
				Debug.Log("------------ server pos: " + (GetPlayer(result.username) != null ? GetPlayer(result.username).serverPos.ToString() : result.username) + "  an sap:   " + serverPosBiSap);
				
				lstAnSap.Add(new SpecialWinStatus(serverPosBiSap, koinSap));
			}
    		
    		// Whole-hand win pairs follow the separator. With the -1 at 28 and 33 items, they
    		// start at 29 and (33-29)/2 = 2 pairs are read.
    		int idxThangTrangStart = minusOneIndex + 1;
    		int numThangTrang = (int)(lstInt.Count - idxThangTrangStart)/2;
    		List<SpecialWinStatus> lstThangTrang = new List<SpecialWinStatus>();
    		for (int i = 0; i < numThangTrang; i++)
			{
				int serverPosThuaTrang = (int) lstInt[idxThangTrangStart+(i*2)];
				long koinThuaTrang = ((long) lstInt[idxThangTrangStart+(i*2)+1])*mTableBlind;
				
				Debug.Log("--------- ======================================================== -------------");
				Debug.Log("------------ server pos: " + (GetPlayer(result.username) != null ? GetPlayer(result.username).serverPos.ToString() : result.username) + "  thang trang:   " + serverPosThuaTrang);
				
				lstThangTrang.Add(new SpecialWinStatus(serverPosThuaTrang, koinThuaTrang));
			}
			
			// -------- BUILD RESULT OBJ -----------
			Maubinh2Result mbResult = new Maubinh2Result();
    		mbResult.mUsername = result.username;
    		
    		// A result for a user who is no longer seated is dropped from both lists and never
    		// shown.
    		BasePlayer bp = GetPlayer(result.username);
    		if (bp == null)
    			continue;
			mbResult.mClientPos = bp.clientPos;
			
			mbResult.lstCardIdChi1 = lstCardChi1;
			mbResult.lstCardIdChi2 = lstCardChi2;
			mbResult.lstCardIdChi3 = lstCardChi3;
			
			// The full hand is stored in wire order (chi 3, 2, 1), which ShowCard and ShowAllCard
			// get for flip-all players.
			mbResult.lstAllCardId.AddRange(lstCardChi3);
			mbResult.lstAllCardId.AddRange(lstCardChi2);
			mbResult.lstAllCardId.AddRange(lstCardChi1);
			
			mbResult.typeChi1 = typeChi1;
			mbResult.typeChi2 = typeChi2;
			mbResult.typeChi3 = typeChi3;
			
			mbResult.koinChi1 = koinChi1;
			mbResult.koinChi2 = koinChi2;
			mbResult.koinChi3 = koinChi3;
			
			mbResult.chiAtOn = (chiAtOn==1);
			mbResult.numChiAtWinLose = numChiAtWinLose;
			
			mbResult.allChiStatus = allChiStatus;
			mbResult.numChiWinLose = numChiWinLose;
			mbResult.latTat = latTat == 1;

			mbResult.lstAnSap = lstAnSap;
			mbResult.lstThangTrang = lstThangTrang;
			
			
			
			if (mbResult.latTat == true)
			{
				Debug.Log("=========================================================================================");
				Debug.Log("=========================================================================================");
				Debug.Log(" -- Lat tat " + mbResult.mUsername + " type chi: " + mbResult.allChiStatus);
			}
			
			// money and balance are the server's totals for the round; the per-stage amounts above
			// only drive animations.
			mbResult.totalKoinWinLose = result.money;
			mbResult.newBalance = result.balance;
			lstMbResult.Add(mbResult);
			lstMbResult2.Add(mbResult);
			
			// Other players' decks are marked done, so every hand is in the finished state before
			// flipping.
			if (IsMe(result.username) == false)
			{
				mDeck.SetArrangeDone(bp.clientPos, true);
			}
    	}
    	
    	// ------------- SHOWING RESULT ---------------
    	// Flip full deck
    	mCard6h.FlipDownToCompareChi();
    	mDeck.ShowDimBackground(true);
    	
    	bool hasFlipAll = false;
    	foreach (Maubinh2Result mbResult in lstMbResult)
    	{
    		if (mbResult.latTat == true)
    		{
    			hasFlipAll = true;
    		}
    	}
    	
    	if (hasFlipAll == true)
    	{
    		// wait a little for starting
    		yield return new WaitForSeconds(1f);
    		
    		// flip player lat tat: Both players in binh lung win player binh 2
    		for (int i = lstMbResult.Count-1; i >= 0; i--)
	    	{
	    		// The loop runs backwards so RemoveAt(i) does not shift entries not yet visited.
	    		Maubinh2Result mbResult = lstMbResult[i];
    			// flip all cards and remove this player from process:
	    		if (mbResult.latTat == true)
	    		{
	    			long koinThangTrangTotal = 0;
	    			// show k effect thang trang
	    			foreach (SpecialWinStatus winStt in mbResult.lstThangTrang)
	    			{
	    				koinThangTrangTotal += winStt.koinThua;
	    				int clientPosThuaTrang = GetClientPosFromServerPos(winStt.serverPosThua);
						mEffect.AddKoinEffectToPos(clientPosThuaTrang, -winStt.koinThua);
	    			}
	    			
	    			if (IsMe(mbResult.mUsername))
	    			{
	    				mCard6h.ShowCard(mbResult.lstAllCardId);
	    			}
	    			else
	    			{
	    				mDeck.ShowAllCard(mbResult.mClientPos, mbResult.lstAllCardId);
	    			}
	    			
	    			// add sprite BINH A BA / TRON / TRON DOI
	    			if (lstMbResult2.Count >= 2)
    				{
						// The whole-hand sprite is shown only when at least two results were
						// built; an empty sprite name adds no effect.
						string spriteName = MaubinhChiChecker.getBinhSpriteName((int) mbResult.allChiStatus);
	    				if (spriteName != string.Empty)
		    			{
		    				mEffect.AddOnAvatarEffectToPos(mbResult.mClientPos, spriteName);
		    			}
    				}
	    			
	    			if (koinThangTrangTotal > 0)
	    			{
						mEffect.AddKoinEffectToPos(mbResult.mClientPos, koinThangTrangTotal);
	    			}
	    			
	    			// remove it
	    			lstMbResult.RemoveAt(i);
	    			
	    			// The 2.5-second pause applies only when this player won whole-hand entries,
	    			// so their koin effects can play.
	    			if (mbResult.lstThangTrang.Count > 0)
	    			{
	    				yield return new WaitForSeconds(2.5f);
	    			}
	    		}
	    	}
    	}
    	
    	// Only players without flip-all go through the chi-by-chi comparison; if none are left, it
    	// goes straight to the final payout.
    	if (lstMbResult.Count > 0)
    	{
    		if (hasFlipAll == true)
    		{
    			yield return new WaitForSeconds(3.5f);
    		}
    		else
    		{
    			yield return new WaitForSeconds(2f);
    		}
    		
	    	// Flip chi1-2-3
	    	int chi = 1;
	    	// Reveals chi 1, then 2, then 3 for all remaining players at once, with a 3-second
	    	// pause after chi 1 and chi 2 only.
	    	while (chi <= 3)
		    {
		    	foreach (Maubinh2Result mbResult in lstMbResult)
		    	{
		    		int typeChi = 0;
		    		long koinChi = 0;
		    		List<int> lstCardChi;
					if (chi == 1)
					{
						lstCardChi = mbResult.lstCardIdChi1;
		    			typeChi = mbResult.typeChi1;
						koinChi = mbResult.koinChi1;
					}
					else
					if (chi == 2)
					{
						lstCardChi = mbResult.lstCardIdChi2;
			    		typeChi = mbResult.typeChi2;
						koinChi = mbResult.koinChi2;
					}
					else
					{
						lstCardChi = mbResult.lstCardIdChi3;
			    		typeChi = mbResult.typeChi3;
						koinChi = mbResult.koinChi3;
					}
					
					if (IsMe(mbResult.mUsername))
					{
						mCard6h.ShowCard(lstCardChi, chi);
					}
					else
					{
						mDeck.FlipChiCard(mbResult.mClientPos, chi, lstCardChi);
					}
					
		    		string spriteName = MaubinhChiChecker.getBinhSpriteName(typeChi);
		    		mEffect.AddOnAvatarEffectToPos(mbResult.mClientPos, spriteName);
		    		
					mEffect.AddKoinEffectToPos(mbResult.mClientPos, koinChi);
		    	}
		    	
		    	SoundMng.GetInstance().PlaySoundFlipCard();
		    	if (chi < 3)
		    		yield return new WaitForSeconds(3f);
		    	chi++;
		    }
		    
		    yield return new WaitForSeconds(1f);
		    
		    // flip chi all
		    mDeck.ClearBlackLayoutCards();
		    mCard6h.ClearBlackLayoutForCards();
		    
		    // an sap 3 chi
		    bool hasSap3Chi = false;
		    // The sap stage runs only if some player with the ace flag has sap entries. Once it
		    // runs, every remaining player with sap entries is animated, each entry after a
		    // 3-second wait.
		    foreach (Maubinh2Result mbResult in lstMbResult)
	    	{
	    		if (mbResult.chiAtOn == true)
	    		{
	    			// an sap 3 chi
	    			if (mbResult.lstAnSap.Count > 0)
	    			{
	    				hasSap3Chi = true;
	    				break;
	    			}
	    		}
	    	}
			
			if (hasSap3Chi == true)
			{
		    	// an sap
		    	foreach (Maubinh2Result mbResult in lstMbResult)
		    	{
		    		if (mbResult.lstAnSap.Count > 0)
		    		{
		    			foreach(SpecialWinStatus sapStt in mbResult.lstAnSap)
		    			{
				    		yield return new WaitForSeconds(3f);
				    		
			    			int clientPosSap = GetClientPosFromServerPos(sapStt.serverPosThua);
			    			int clientPosAnSap = mbResult.mClientPos;
			    			
			    			Debug.Log("-------==========================================================================------");
			    			Debug.Log("---- pos an sap, bi sap: " + clientPosAnSap + "/" + clientPosSap);
			    			
			    			((MaubinhEffectPanel) mEffect).AddSapBaChiEffect(clientPosAnSap, clientPosSap, sapStt.koinThua);
		    			}
		    		}
		    	}
			}
			
			// check at on
			bool hasWinChiAt = false;
			// The ace stage runs when some flagged player has a non-zero ace count; the count can
			// be negative, which gives a koin loss.
			foreach (Maubinh2Result mbResult in lstMbResult)
	    	{
	    		if (mbResult.chiAtOn == true)
	    		{
	    			if (mbResult.numChiAtWinLose != 0)
	    			{
	    				hasWinChiAt = true;
	    				break;
	    			}
	    		}
	    	}
	    	
	    	if (hasWinChiAt == true)
	    	{
	    		yield return new WaitForSeconds(3.5f);
	    		foreach (Maubinh2Result mbResult in lstMbResult)
		    	{
		    		if (mbResult.chiAtOn == true)
		    		{
		    			if (mbResult.numChiAtWinLose != 0)
		    			{
		    				// int times long gives a long, so the ace amount is scaled by the
		    				// blind the same way as the chi amounts.
		    				long koinChiAt = mbResult.numChiAtWinLose*mTableBlind;
		    				
		    				// ------- chiat effect
		    				((MaubinhEffectPanel) mEffect).AddChiAtEffect(mbResult.mClientPos, mbResult.numChiAtWinLose, koinChiAt);
		    			}
		    		}
		    	}
	    		
	    	}
    	}
    	
		// Final stage: it undims the table, shows every player's round total and new balance, and
		// then clears the round flags.
		yield return new WaitForSeconds(2f);
		
    	mDeck.ShowDimBackground(false);
		yield return new WaitForSeconds(1.5f);
		SoundMng.GetInstance().PlaySoundWin();
		
		// Iterates the full list, so flip-all players who were removed earlier still get their
		// totals and balances.
		foreach (Maubinh2Result mbResult in lstMbResult2)
    	{
    		// update effect koin
			mEffect.AddKoinEffectToPos(mbResult.mClientPos, mbResult.totalKoinWinLose);
			UpdatePlayerBalance(mbResult.mUsername, mbResult.newBalance);
		}
		
		yield return new WaitForSeconds(1f);
		// These flags are cleared only here, after the full replay, so events during the replay
		// still see a round in progress.
		mMePlaying = false;
		mGamePlaying = false;
		mNeedToRegisterLeaveTable = false;
		mShowingGameResult = false;
		// A leave request made during the round is carried out only now, after the result has been
		// shown.
		if (mRegToLeaveTable)
		{
			ProcessRequestLeaveTable();
		}
			
		yield return new WaitForSeconds(1.5f);
		// Restarts the countdown circle for the next round; the host's start button then comes
		// back.
		mRoundEndGame.ShowRunCircle();
		if (AmIHost())
		{
			this.mActionBtnGroup.SetActiveGroup(GROUP_START);
		}
	}

	/// <summary>
	/// Shows or hides the turn timer on a user's avatar; an unknown user is ignored.
	/// </summary>
	public void VisibleTime (string usrname, bool visible)
	{
		AvatarScript sc = GetAvatarScript(usrname);
		if (sc != null)
		{
			if (visible)
				sc.VisibleTime();
			else
				sc.InvisibleTime();
		}
	}
}
