/*
 * Runs one card table on top of Gamb9Scene. On Start it reads seats, blind limits and phase timers
 * from StaticData, maps server seats to screen seats around the local player, and builds three
 * NGUI panels: the deck, the player's own cards and the effects. After that, OnDispatch moves the
 * table through betting, dealing, flipping and result phases. It does this by switching the active
 * button group and restarting the round timer. Event handlers, button callbacks and the own-card
 * panel's flip callback all share the player list, the seat map and the queue of own cards still
 * face down. Outgoing actions go through the session singleton.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using bem.proto;


/// <summary>
/// Seats are addressed by server position, by client (screen) position taken from
/// mapServerPosToClientPos, and by username. Client position 0 is the local player's own hand:
/// deals and reveals for it go to mCard6h instead of the deck.
/// </summary>
public class GameBacayChuong : Gamb9Scene {

	/// <summary>
	/// When true, the layout is built even without a player list, TestGame seeds fake cards, and
	/// several button branches skip their server calls.
	/// </summary>
	bool mTestGame = false;
	/// <summary>
	/// Holds the same ArrayList object as StaticData.listPlayer, so adds and removes here also
	/// change the static list.
	/// </summary>
	protected ArrayList mArrBcPlayer;

	protected BacayChuongDeck mDeck;

	// Effect
	private const int DEPTH_CARD_6h = 10;
	/// <summary>
	/// The deck panel has depth 1. Own cards sit above it, and effects sit above both, so popups
	/// draw over cards.
	/// </summary>
	private const int DEPTH_EFFECT = 11;
	
	// gamObj
	protected CardDragDropScript mCard6h;	

	/// <summary>
	/// These group ids match the ids passed to AddActionGroup in CreateActionGroup (1 for betting,
	/// 2 for flip all). GROUP_NONE is used wherever no action should be offered.
	/// </summary>
	private const int GROUP_NONE = -1;
	private const int GROUP_BLIND = 1;
	private const int GROUP_FLIP_ALL = 2;

	/// <summary>
	/// These are the button ids that ButtonActionClick switches on.
	/// </summary>
	private const int ACTION_FLIP_ALL = 7;
	private const int ACTION_BLIND = 6;
	
	/// <summary>
	/// A minimum of zero or less from StaticData becomes 1000. The maximum caps the amount offered
	/// in the bet dialogs.
	/// </summary>
	private long mMinBlind;
	private long mMaxBlind;

	/// <summary>
	/// These defaults are replaced from StaticData during setup. They time fresh rounds (events 264
	/// and 13), while a resumed round uses the time the server sends.
	/// </summary>
	private float TIME_BLIND = 10f;
	private float TIME_FLIP = 10f;

	/// <summary>
	/// Own card ids not yet revealed, taken from the front. Event 13 or a resume fills it, and it
	/// stays null until the first deal.
	/// </summary>
	private List<int> mLstCardIdToFlip = null;

	public GameBacayChuong()
	{
	}
	
	public override void Start ()
	{
		base.Start ();
		this.SetupLayoutBacay();
	}

	public override void OnConnectSuccess ()
	{
	}

	// setup all board object
	private void SetupLayoutBacay()
	{
		this.mArrBcPlayer = StaticData.listPlayer;
		this.mMinBlind = StaticData.minChuong;
		// A non-positive minimum would make the bet dialog and the table title meaningless, so
		// 1000 is used instead.
		if(this.mMinBlind <= 0)
			this.mMinBlind = 1000;
		this.mMaxBlind = StaticData.maxChuong;

		this.TIME_BLIND = StaticData.chuongBetTime;
		this.TIME_FLIP = StaticData.chuongFlipTime;
		// init mapping position
		if(mArrBcPlayer == null && !mTestGame)
			return;
		// Stays 0 if the local username is not in the list, so the seat mapping is then centred on
		// server seat 0.
		int mPosCenter = 0;
		if(this.mArrBcPlayer != null)
		{
			// find my position
			foreach(BacayPlayer bp in this.mArrBcPlayer)
			{
				if(bp.username == BemContext.GetInstance().username)
				{
					mPosCenter = bp.serverPos;
				}
			}
		}
		// Must run before the avatar loop, which reads mapServerPosToClientPos.
		CalculateGamePostionMapping (mPosCenter);
		
		this.mGamePlaying = false;
		this.HideAllAvatar();
		// Setup avatar for player
		if(this.mArrBcPlayer != null)
			foreach(BacayPlayer bp in this.mArrBcPlayer)
			{
				// Any seated player already marked playing means a round is under way, which
				// selects the join-in-progress branch below.
				if(bp.isPlaying)
					this.mGamePlaying = true;
				// The client position is stored on the player object so later lookups by screen
				// seat work without the map.
				int mapPos = (int)mapServerPosToClientPos[bp.serverPos];
				bp.clientPos = mapPos;
				this.ShowInfoOnAvatar(bp);
				if(bp.isHost)
				{
					this.mHostName = bp.username;
				}
			}
		

		// Create all common button group

		this.CreateActionGroup ();

		// Create deck board
		GameObject panelRoot = GameObject.Find("UI Root");
		// Each board gets its own child panel under "UI Root" so its depth can be set
		// independently.
		GameObject panelObject = NGUITools.AddChild(panelRoot);
		panelObject.name = "PanelDeck";
		
		panelObject.AddComponent<UIPanel>();
		this.mDeck = panelObject.AddComponent<BacayChuongDeck>();
		
		// add delegate to calculate board position
		mDeck.GetAvatarScreenPointFromClientPos = new GambDeck.GetAvatarScreenPositionDelegate(GetAvatarScreenPosition);
		this.mDeck.mScene = this;
		panelObject.GetComponent<UIPanel>().depth = 1;
		
		// Create own card board
		panelObject = NGUITools.AddChild(panelRoot);
		panelObject.name = "PanelCard6h";
		UIPanel panelCard6h = panelObject.AddComponent<UIPanel>();
		panelCard6h.depth = DEPTH_CARD_6h;
		mCard6h = panelObject.AddComponent<CardDragDropScript>();
		mCard6h.SetModeBacay();
		// The own-card panel pulls the next card id to reveal through GetCardToFlip.
		mCard6h.GetCardToFlipCallback = GetCardToFlip;
		
		// Create effect board
		panelObject = NGUITools.AddChild(panelRoot);
		panelObject.name = "PanelEffect";
		UIPanel panelEff = panelObject.AddComponent<UIPanel>();
		panelEff.depth = DEPTH_EFFECT;
		mEffect = panelObject.AddComponent<EffectPanel>();
		mEffect.getAvatarScreenPointFromClientPos = GetAvatarScreenPosition;

		// The title shows mMinBlind, so this must come after the limits are read.
		UpdateTableInfo();

		Debug.Log ("------- Call update table info");

		this.mDeck.SetupBlindPot();

		this.mDeck.mRoundTime.ShowObject(false);

		this.CheckShowInvite();
		this.CheckShowHostIcon ();
		// Joining mid-round shows no buttons, lays out cards for playing seats and reveals any
		// cards they have already shown.
		if(this.mGamePlaying)
		{
			this.mActionBtnGroup.SetActiveGroup(GROUP_NONE);
			foreach(BacayPlayer bp in this.mArrBcPlayer)
			{
				if(bp.isPlaying)
				{	
					this.mDeck.PlayerInitCards(bp.clientPos);
					this.mDeck.PlayerFlipCards(bp.clientPos, bp.lstShowCardId);
				}
			}
			if(!StaticData.isResume)
				ShowToastMessage("Bàn đang chơi. Hãy chờ ít phút.");
		}
		else
		{
			// Between rounds, each player's ready flag is replayed onto the avatars.
			foreach(BacayPlayer bp in this.mArrBcPlayer)
			{
				this.PlayerChangeReadyStatus(bp.username, bp.isReady);
			}
		}
		// All pot and private-bet widgets start hidden in both branches. Event 264 and the resume
		// branch of OnDispatch show them again.
		this.mDeck.HideAllBindPot();

		this.mDeck.HideAllBtnPrivateBlind();
		this.mDeck.HideAllPrivateBlindPot();
		this.mDeck.HideAllRequestPrivateBlind();

		// The flag is cleared before the request so a later scene load does not resume twice. The
		// reply is handled by the resume branch of OnDispatch.
		if(StaticData.isResume)
		{
			StaticData.isResume = false;
			BemContext.GetInstance().session.ResumeGame();
		}

		if(mTestGame)
			this.TestGame();
	}

	private void TestGame()
	{
		this.mLstCardIdToFlip = new List<int>(new int[]{30, 40, 20});
		this.mCard6h.InitCard(new List<int>(new int[]{-1, -1, -1}));
		this.mActionBtnGroup.SetActiveGroup(GROUP_FLIP_ALL);
	}

	private void UpdateTableInfo()
	{
		string strTitle = string.Format("{0} - Bàn: {1} -  Cược: {2}", RallatorUtil.GetShortGameTitleFromCode(BemContext.GetInstance().currentGameCode), 
		                                 StaticData.tableName,
		                                 RallatorUtil.FormatCurrency(mMinBlind));
		SetTableInfo(strTitle);
	}

	public void CreateActionGroup()
	{
		// Both groups share one callback, which tells buttons apart by buttonId.
		ButtonBaseCallback btnCallback = new ButtonBaseCallback(this.ButtonActionClick);

		List<ActionItem> lstActionItem = new List<ActionItem>();

		// group set blind
		lstActionItem.Add(new ActionItem(ACTION_BLIND, "Đặt cược"));
		mActionBtnGroup.AddActionGroup(1, lstActionItem, btnCallback);


		// group flip 
		lstActionItem = new List<ActionItem>();
		lstActionItem.Add(new ActionItem(ACTION_FLIP_ALL, "Lật tất"));
		mActionBtnGroup.AddActionGroup(2, lstActionItem, btnCallback);
	}

	/// <summary>
	/// Returns -1 when the username is not seated.
	/// </summary>
	protected override int GetClientPositionFromUsername (string username)
	{
		foreach(BasePlayer bp in mArrBcPlayer)
		{
			if(username == bp.username)
			{	
				return bp.clientPos;
			}
		}
		return -1;
	}

	protected override void PlayerChangeReadyStatus(string username, bool ready)
	{
		base.PlayerChangeReadyStatus(username, ready);
		// Keeps the player object's flag in step with what the base class shows.
		BasePlayer bp = this.GetPlayer(username);
		bp.isReady = ready;
	}

	/// <summary>
	/// Linear search by username. Returns null when the list is missing or there is no match.
	/// </summary>
	protected BasePlayer GetPlayer(string username)
	{
		if(mArrBcPlayer == null)
			return null;

		foreach(BasePlayer bp in this.mArrBcPlayer)
		{
			if(username == bp.username)
			{	
				return bp;
			}
		}
		return null;
	}

	public BasePlayer getPlayerClientPos(int clientPos) {
		return GetPlayer(clientPos);
	}

	/// <summary>
	/// Linear search by screen seat. Returns null when that seat is empty.
	/// </summary>
	protected override BasePlayer GetPlayer(int clientPos)
	{
		foreach(BasePlayer bp in mArrBcPlayer)
		{
			if(clientPos == bp.clientPos)
				return bp;
		}
		return null;
	}

	/// <summary>
	/// Hides every pot, then shows one for each non-host seat. During a round, seats not in it are
	/// skipped, and nothing is shown unless mMePlaying is set. Example: host plus two others
	/// mid-round, one sitting out, gives a single pot.
	/// </summary>
	private void CheckShowBlindPot()
	{
		this.mDeck.HideAllBindPot();
		foreach(BacayPlayer bcp in this.mArrBcPlayer)
		{
			if(bcp.isHost)
				continue;

			if(!bcp.isPlaying && this.mGamePlaying)
				continue;

			if(this.mMePlaying)
			{
				this.mDeck.ShowBlindPot(bcp.clientPos);
			}
		}
	}

	/// <summary>
	/// The newcomer's screen seat comes from the same map, then the invite and pot displays are
	/// refreshed to include them.
	/// </summary>
	private void PlayerJoin(BacayPlayer bp)
	{
		int mapPos = (int)mapServerPosToClientPos[bp.serverPos];
		bp.clientPos = mapPos;
		mArrBcPlayer.Add(bp);
		this.ShowInfoOnAvatar(bp);
		this.CheckShowInvite();
		this.CheckShowBlindPot();
	}

	protected virtual void ButtonActionClick(GameObject goBtn)
	{
		ButtonBaseScript btn = goBtn.GetComponent<ButtonBaseScript>();

		Debug.Log ("------ button action click :" + btn.buttonId);
		switch(btn.buttonId)
		{
			case ACTION_FLIP_ALL:
				if(!this.mTestGame)
				{
					// Reveals every queued card locally and reports them all in one call, instead
					// of one per card as in GetCardToFlip.
					ShowDelayLoadingBox();
					this.mCard6h.FlipCards(mLstCardIdToFlip);
					BemContext.GetInstance().session.BacayFlipCard(mLstCardIdToFlip);
				}
				break;
			// In test mode this button fakes blinds on client seats 1 and 0 instead of opening the
			// host menu.
			case 1111:
				if(!mTestGame)
				{
					ShowHostActionMenu();
				}
				else
				{
					this.mDeck.PlayerSetBlind(1, 123754);
					this.mDeck.PlayerSetBlind(0, 123754);
				}
				break;
			case ACTION_BLIND:
				// The bet limit is half the balance, capped at mMaxBlind. Example: a balance of
				// 50000 and a maximum of 20000 gives 25000, which is capped to 20000.
				long maxKoin = BemContext.GetInstance().balance / 2;
				if(maxKoin > mMaxBlind)
					maxKoin = mMaxBlind;
				this.ShowPanelSetBlind("Đặt cược", mMinBlind, maxKoin, this.NewBlindSet);
				
				break;
		}
	}

	/// <summary>
	/// The target seat is kept in clientPosPB because the dialog callback receives only the amount.
	/// The dialog minimum is StaticData.tableBlind.
	/// </summary>
	public void showPanelPrivateBlind(int pos, long maxValue)
	{
		clientPosPB = pos;
		ShowPanelSetBlind("Cược biên", StaticData.tableBlind, maxValue, this.SetPrivateBlind);
	}
	int clientPosPB = -1;

	/// <summary>
	/// Sends the side bet to the target's server seat, then shows it locally as pending (flag true)
	/// until event 266 confirms it.
	/// </summary>
	private void SetPrivateBlind(long koin)
	{
		BasePlayer bp = GetPlayer(clientPosPB);
		BemContext.GetInstance().session.rallatorBaCayChuongPrivateBlind(koin, bp.serverPos);
		this.mDeck.HideBtnPrivateBlind(clientPosPB);
		this.mDeck.ShowPrivateBlindPot(clientPosPB, koin, true);
		mEffect.AddPopStatusToPos(clientPosPB, "Đợi xem đã nhé");
	}

	/// <summary>
	/// Accepts another player's side-bet request by their server seat and removes the request
	/// widget.
	/// </summary>
	public void confirmPrivateBlind(int cPos)
	{
		BasePlayer bp = GetPlayer(cPos);
		BemContext.GetInstance().session.rallatorBaCayChuongConfirmPrivateBlind(bp.serverPos);
		this.mDeck.HideRequestPrivateBlind(cPos);
	}
	
	private void NewBlindSet(long koin)
	{
		BemContext.GetInstance().session.SetBlind(koin);
	}
	
	/// <summary>
	/// Menu item 1 opens the bet dialog capped at the smaller of balance and mMaxBlind, and the
	/// host is refused. Item 2 opens the kick dialog.
	/// </summary>
	protected override void ButtonActionHostClick(int btnId)
	{
		base.ButtonActionHostClick(btnId);
		Debug.Log ("------- Button Host Click:" + btnId);
		switch(btnId)
		{
		case 1:
		{
			// change blind
			long maxKoin = mMaxBlind;
			if(BemContext.GetInstance().balance < maxKoin)
				maxKoin = BemContext.GetInstance().balance;
			if(!AmIHost())
				ShowPanelSetBlind(mMinBlind, maxKoin, this.NewBlindSet);
			else
				ShowToastMessage("Bạn đang là chủ bàn");
			break;
		}
		case 2:
			// kick
			this.ShowKickDialog(mArrBcPlayer);
			break;
		}
	}

	/// <summary>
	/// Removes the first queued id, reports that single card to the server and returns it. It
	/// returns -1 once the queue is empty or null. Example: [30, 40, 20] returns 30 and leaves [40,
	/// 20].
	/// </summary>
	public int GetCardToFlip()
	{
		if(mLstCardIdToFlip == null || mLstCardIdToFlip.Count == 0)
			return -1;

		int cardId = (int)mLstCardIdToFlip[0];
		mLstCardIdToFlip.RemoveAt(0);
		
		BemContext.GetInstance().session.BacayFlipCard(cardId);
		return cardId;
	}

	/// <summary>
	/// The base handler runs first, then table-specific events are handled. Most payloads are
	/// CommonVectorValue integer lists.
	/// </summary>
	override public void OnDispatch(KEvent kEvent)
	{
		base.OnDispatch(kEvent);
		switch(kEvent.eventId)
		{
		case 265:
		{
			// player request private blind
			bem.proto.CommonVectorValue ret = (bem.proto.CommonVectorValue)kEvent.dataObject;
			List<long> temp = ret.lstIntValue;
			int serverPos = (int)temp[0];
			long koin = (long)temp[1];
			int cPos = (int)mapServerPosToClientPos[serverPos];
			this.mDeck.HideBtnPrivateBlind(cPos);
			this.mDeck.ShowRequestPrivateBlind(cPos, koin);
			break;
		}
		case 266:
		{
			// player confirm private blind
			bem.proto.CommonVectorValue ret = (bem.proto.CommonVectorValue)kEvent.dataObject;
			List<long> temp = ret.lstIntValue;
			int serverPos = (int)temp[0];
			long koin = (long)temp[1];
			int cPos = (int)mapServerPosToClientPos[serverPos];
			this.mDeck.ShowPrivateBlindPot(cPos, koin, false);
			mEffect.AddPopStatusToPos(cPos, "Đồng ý cược biên");
			break;
		}
		case 33:
		{
			// resume game
			bem.proto.CommonVectorValue ret = (bem.proto.CommonVectorValue)kEvent.dataObject;
			List<long> temp = ret.lstIntValue;
			// On resume the server sends the remaining phase time in temp[0]; it is used only for
			// the resumed countdown.
			float timeResume = (float)temp[0];
			// Which phase to restore is chosen by the StaticData phase flags, checked betting
			// first.
			if(StaticData.isBlinding)
			{
				// resume blind
				if(AmIHost())
					this.mActionBtnGroup.SetActiveGroup(GROUP_NONE);
				else
					this.mActionBtnGroup.SetActiveGroup(GROUP_BLIND);
				this.mDeck.mRoundTime.ShowObject(true);
				this.mDeck.mRoundTime.SetTimeRunInfo("Đặt cược", timeResume);
				this.mDeck.mRoundTime.RunTimeCicle();
			}
			else if(StaticData.isFlipping)
			{
				// temp[1..3] are the player's own card ids, and temp[4] is how many of them were
				// already revealed.
				int card1 = (int)temp[1];
				int card2 = (int)temp[2];
				int card3 = (int)temp[3];
				int cardNum = (int)temp[4];
				this.mActionBtnGroup.SetActiveGroup(GROUP_FLIP_ALL);
				List<int> lstCardNeedFlip = new List<int>();
				lstCardNeedFlip.Add(-1);
				lstCardNeedFlip.Add(-1);
				lstCardNeedFlip.Add(-1);
				this.mCard6h.InitCard(lstCardNeedFlip);

				List<int> arr = new List<int>();
				arr.Add(card1);
				arr.Add(card2);
				arr.Add(card3);

				List<int> lstShowCard = new List<int>();
				// Example: cards [a, b, c] with cardNum 1 reveal [a] and leave [b, c] as the flip
				// queue. A cardNum above 3 stops at 3 because the loop also checks arr.Count.
				for(int j = 0; j < cardNum && arr.Count > 0; j++)
				{
					lstShowCard.Add(arr[0]);
					arr.RemoveAt(0);
				}
				mCard6h.FlipCards(lstShowCard);
				this.mLstCardIdToFlip = arr;
				this.mDeck.mRoundTime.ShowObject(true);
				// The flip countdown on resume uses the remaining time sent in temp[0].
				this.mDeck.mRoundTime.SetTimeRunInfo("Lật bài", timeResume);
				this.mDeck.mRoundTime.RunTimeCicle();
			}
			// Restores each seat's bet and private-bet widgets. A pbStatus of 0 shows a pending
			// pot and 1 a confirmed one, matching the flags used elsewhere. Any other value shows
			// nothing.
			foreach(BacayPlayer bp in this.mArrBcPlayer)
			{
				this.mDeck.PlayerSetBlind(bp.clientPos, bp.blind);
				if(!IsMe(bp.username))
					if(!AmIHost() && !bp.isHost && bp.isPlaying)
						mDeck.ShowBtnPrivateBlind(bp.clientPos);
				if(bp.pbStatus == 0)
					this.mDeck.ShowPrivateBlindPot(bp.clientPos, bp.pbBlind, true);
				if(bp.pbStatus == 1)
					this.mDeck.ShowPrivateBlindPot(bp.clientPos, bp.pbBlind, false);
			}
			// after finish processing
			break;
		}
		case 264:
		{
			//boardcast to all player in table => start to blind
			mGamePlaying = true;
			mMePlaying = true;
			mNeedToRegisterLeaveTable = true;
			this.mCard6h.ClearCard();
			this.mDeck.ClearCard();
			
			this.mDeck.HideAllBtnPrivateBlind();
			this.mDeck.HideAllBindPot();
			this.mDeck.HideAllPrivateBlindPot();
			this.mDeck.HideAllRequestPrivateBlind();
			bem.proto.CommonVectorValue ret = (bem.proto.CommonVectorValue)kEvent.dataObject;
			List<long> temp = ret.lstIntValue;
			
			// Everyone seated joins the round. Side-bet buttons appear on other non-host seats,
			// and only when the local player is not the host.
			foreach(BasePlayer bp in mArrBcPlayer)
			{
				bp.isPlaying = true;
				SetNameOnAvatar(bp.username);
				if(!IsMe(bp.username) && !bp.isHost)
				{
					if(!AmIHost())
						mDeck.ShowBtnPrivateBlind(bp.clientPos);
				}
			}
			
			// The payload is pairs of [serverPos, blind]. A trailing unpaired value is dropped by
			// the integer division. Example: [2, 5000, 3, 8000] sets two seats.
			for(int i = 0; i < temp.Count/2; i++)
			{
				int t1 = (int)temp[i*2];
				int clientPos = (int)mapServerPosToClientPos[t1];
				this.mDeck.PlayerSetBlind(clientPos, temp[i*2 + 1]);
			}

			this.CheckShowBlindPot();

			// The host places no bet, so only other players get the bet button.
			if(this.AmIHost())
			{
				this.mActionBtnGroup.SetActiveGroup(GROUP_NONE);
			}
			else
			{
				this.mActionBtnGroup.SetActiveGroup(GROUP_BLIND);
			}

			this.mDeck.mRoundTime.ShowObject(true);
			this.mDeck.mRoundTime.SetTimeRunInfo("Đặt cược", TIME_BLIND);
			this.mDeck.mRoundTime.RunTimeCicle();
			
			// after finish processing
			break;
		}
		case 13:
		{
			mGamePlaying = true;
			mMePlaying = true;
			mNeedToRegisterLeaveTable = true;
			this.mDeck.ClearCard();
			bem.proto.CommonVectorValue ret = (bem.proto.CommonVectorValue)kEvent.dataObject;
			// The deal payload is the local player's own card ids.
			List<long> temp = ret.lstIntValue;
			foreach(BasePlayer bp in this.mArrBcPlayer)
			{
				// Other playing seats get face-down cards on the deck. Seat 0 is dealt through
				// mCard6h below. Every ready flag is reset.
				if(bp.clientPos != 0)
					if(bp.isPlaying)
						this.mDeck.PlayerInitCards(bp.clientPos);
				bp.isReady = false;
			}
			// The whole dealt hand becomes the flip queue.
			this.mLstCardIdToFlip = RallatorUtil.ConvertListLongToInt(temp);
			SoundMng.GetInstance().PlaySoundDeal3();
			
			this.mCard6h.InitCard(new List<int>(new int[]{-1, -1, -1}));
			this.mActionBtnGroup.SetActiveGroup(GROUP_FLIP_ALL);
			this.mDeck.mRoundTime.ShowObject(true);
			this.mDeck.mRoundTime.SetTimeRunInfo("Lật bài", TIME_FLIP);
			this.mDeck.mRoundTime.RunTimeCicle();

			this.mDeck.HideAllBtnPrivateBlind();
			this.mDeck.HideAllRequestPrivateBlind();
			// after finish processing
			break;
		}
		case 7:
		{
			JoinTableResponse response = (JoinTableResponse)kEvent.dataObject;
			ArrayList arrBpp = TablesScene.ParseListPlayer(response);
			// Only the first parsed player from the join response is seated.
			if(arrBpp.Count > 0)
			{
				BacayPlayer bp = (BacayPlayer)arrBpp[0];
				this.PlayerJoin(bp);
			}
			break;
		}
		case 8:
		{
			bem.proto.CommonVectorValue ret = (bem.proto.CommonVectorValue)kEvent.dataObject;
			List<long> temp = ret.lstIntValue;
			
			// temp[1] is the old host's server seat and temp[2] the new host's.
			int oldServerPos = (int)temp[1];
			int newServerPos = (int)temp[2];
			int oldClientPos = (int)mapServerPosToClientPos[oldServerPos];
			int newClientPos = (int)mapServerPosToClientPos[newServerPos];
			
			
			BasePlayer oldPlayer = GetPlayer(oldClientPos);
			BasePlayer newPlayer = GetPlayer(newClientPos);
			
			string oldHostName = oldPlayer.username;
			string newHostName = newPlayer.username;
			
			
			mHostName = newHostName;
			CheckShowHostIcon();
			// If the local player was the old host, they leave to the tables scene. Otherwise the
			// old host's seat is removed and the new host is marked.
			if(IsMe(oldHostName))
			{
				StaticData.isKicked = false;
				Application.LoadLevel("SceneTables");
			}
			else
			{
				foreach(BasePlayer bp in mArrBcPlayer)
				{
					if(bp.username == oldHostName)
					{
						this.PlayerLeaveTable(bp.clientPos);
						this.mArrBcPlayer.Remove(bp);
						// The break is needed because removing from the ArrayList inside foreach
						// would invalidate the enumerator on its next step.
						break;
					}
				}
				foreach(BasePlayer bp in mArrBcPlayer)
				{
					// Clears isHost on every other player so that only the new host keeps it.
					bp.isHost = bp.username == newHostName;
					if(bp.isHost)
					{
						SetNameOnAvatar(bp.username);
					}
				}
				CheckShowBlindPot();
			}
			CheckShowInvite();

			break;
		}
		case 12:
		{
			bem.proto.CommonVectorValue ret = (bem.proto.CommonVectorValue)kEvent.dataObject;
			List<long> temp = ret.lstIntValue;
			// The payload is [serverPos, koin] for a changed bet.
			int nPos = (int)temp[0];
			int clientPos = (int)mapServerPosToClientPos[nPos];
			long koin = temp[1];
			SoundMng.GetInstance().PlaySoundBlindChange();
			this.mDeck.PlayerSetBlind(clientPos, koin);
			break;
		}
		case 15:
		{
			bem.proto.CommonVectorValue ret = (bem.proto.CommonVectorValue)kEvent.dataObject;
			List<string> tempString = ret.lstStringValue;
			List<long> tempLong = ret.lstIntValue;
			
			// The username is in lstStringValue[0] and the card ids are in lstIntValue. Seat 0 is
			// skipped because its cards are flipped through mCard6h.
			string username = tempString[0];
			int clientPos = (int)GetPlayer(username).clientPos;
			if(clientPos != 0)
				this.mDeck.PlayerFlipCards(clientPos, RallatorUtil.ConvertListLongToInt(tempLong));
			SoundMng.GetInstance().PlaySoundFlipCard();
			break;
		}
		case 14:
		{
			bem.proto.GambResultResponse ret = (bem.proto.GambResultResponse)kEvent.dataObject;
			List<GambPlayerResult> result = ret.lstResult;
			// A non-empty hostPlayer moves the host mark to that player before results are shown.
			if(ret.hostPlayer != string.Empty)
			{
				int hostPos = this.GetPlayer(ret.hostPlayer).clientPos;
				foreach(BasePlayer bcp in this.mArrBcPlayer)
				{
					if(bcp.clientPos == hostPos)
						bcp.isHost = true;
					else
						bcp.isHost = false;
				}
				this.mHostName = ret.hostPlayer;
				this.CheckShowHostIcon();
			}
			// Reveals every hand: other seats on the deck, the player's own hand on mCard6h.
			foreach(GambPlayerResult res in result)
			{
				string usn = res.username;
				List<int> tempLong = res.lstCardId;
				int clientPos = (int)GetPlayer(usn).clientPos;
				if(clientPos != 0)
					this.mDeck.PlayerFlipCards(clientPos, tempLong);
				else
					this.mCard6h.FlipCards(tempLong);
			}
			// These flags are cleared before the coroutine runs, so its final CheckShowBlindPot
			// finds mMePlaying false and leaves every pot hidden.
			mGamePlaying = false;
			mMePlaying = false;
			mNeedToRegisterLeaveTable = false;
			// The coroutine waits two seconds so the reveals are visible before the coin and point
			// effects.
			StartCoroutine(ShowGameResult(result));
			this.mDeck.mRoundTime.ShowObject(false);
			mActionBtnGroup.SetActiveGroup(GROUP_NONE);
			foreach(BasePlayer bp in this.mArrBcPlayer)
			{
				bp.isPlaying = false;
			}
			break;
		}
		}
	}

	/// <summary>
	/// Clears the host icon on every avatar by passing an empty name, then marks the host's seat on
	/// the deck. Nothing is marked if mHostName is not seated.
	/// </summary>
	override protected void CheckShowHostIcon()
	{
		foreach(GameObject go in mapClientPosToAvatar.Values)
		{
			AvatarScript avatar = go.GetComponent<AvatarScript>();
			avatar.CheckShowHostIcon(string.Empty);
		}
		BasePlayer bp = this.GetPlayer(mHostName);
		if(bp != null)
		{
			this.mDeck.SetChuongPlayer(bp.clientPos);
		}
	}
	
	/// <summary>
	/// For each result it shows the money change as a coin effect, shows the points as a popup and
	/// avatar status, and updates the balance. It then refreshes pots and processes a leave that
	/// was requested during the round.
	/// </summary>
	public IEnumerator ShowGameResult(List<GambPlayerResult> arrResult)
	{
		yield return new WaitForSeconds(2f);
		SoundMng.GetInstance().PlaySoundWin();
		foreach(GambPlayerResult result in arrResult)
		{
			int point = result.point;
			string usn = result.username;
			long blc = result.balance;
			long diff = result.money;
			List<int> arrCardId = result.lstCardId;
			int pos = GetClientPositionFromUsername(usn);
			
			mEffect.AddKoinEffectToPos(pos, diff);
			string strPoint = string.Format("{0} điểm", point);
			mEffect.AddPopStatusToPos(pos, strPoint);
			SetStatusOnAvatar(usn, strPoint);
				
			UpdatePlayerBalance(pos, blc);
		}
		CheckShowBlindPot();
		if(mRegToLeaveTable)
		{
			ProcessRequestLeaveTable();
		}
	}
}
