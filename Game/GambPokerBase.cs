/*
 * Runs the client side of a poker table scene. Server events come in through OnDispatch as flat
 * numeric lists, and it unpacks them into seat state in mArrPokerPlayer, into avatar objects found
 * by PREFIX_AVATAR plus the server seat number, and into card, chip and dealer animations handed
 * to mDeck. Seats keep their server numbering and are rotated on screen around srv6hPos, which
 * layoutAvatar sets to the local player's seat. Each turn event relabels the action buttons from
 * the offered action codes and may send a pre-selected check/fold or call-any without input. The
 * end-of-hand event sets onQueue and schedules the reveal, pot, payout and reset coroutines with
 * growing delays, while later events wait in eventsQueue until DoActionQueue replays them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using bem.proto;
using UnityEngine;

public abstract class GambPokerBase : GambCommon {
	/// <summary>
	/// Same value as the literal box id that ProcessRequestLeaveTable passes to ShowConfirmBox and
	/// that ConfirmBoxClose checks.
	/// </summary>
	private const int BOX_CONFIRM_QUIT = 1;

	/// <summary>
	/// Same value as the literal depth that SetupLayout gives the PanelGameAction panel.
	/// </summary>
	private const int DEPTH_ACTION_PANEL = 20;

	/// <summary>
	/// When true, PlayerChangeReadyStatus ignores ready-state changes.
	/// </summary>
	protected bool matchStarted;

	protected bool isMePlaying;

	/// <summary>
	/// Flipped by host menu item 5 in ButtonActionHostClick, which then sends the new value to the
	/// session.
	/// </summary>
	protected bool quickPlayMode;

	/// <summary>
	/// Receives chat bubbles, win markers and coin effects. Only the chat case checks it for null
	/// before use.
	/// </summary>
	protected EffectPokerPanel effectPanel;

	/// <summary>
	/// Created in SetupLayout, so every method that touches the buttons needs Start to have run
	/// first.
	/// </summary>
	protected ActionButtonGroup actionButtons;

	/// <summary>
	/// Holds PokerPlayer entries, and every loop casts each element to PokerPlayer. In this file
	/// only PlayerJoin creates the list when it is null. GetPlayer tolerates a null list, while the
	/// other loops expect the list to exist.
	/// </summary>
	protected ArrayList mArrPokerPlayer;

	/// <summary>
	/// Sets the buy-in range in ClickOnAvatar: the slider runs from 20 times this value to 400
	/// times it, capped by the balance.
	/// </summary>
	public long mBlind;

	/// <summary>
	/// Every seat-based call into the deck passes srv6hPos along with the server seat, so the deck
	/// can place cards and chips for the rotated layout.
	/// </summary>
	public PokerDeck mDeck;

	/// <summary>
	/// Stores the amount from the latest PokerBigBlind call.
	/// </summary>
	public long bigBlind;

	/// <summary>
	/// True after action code 5 and false after code 6 in SetOnTurn. BetOrRaise uses it to choose
	/// between PokerBet and PokerRaise, and HidePanelRaise uses it to pick the label it restores on
	/// button 2.
	/// </summary>
	public bool actionRaiseIsBet = false;

	/// <summary>
	/// HidePanelRaise clears this each time the raise panel is closed.
	/// </summary>
	public bool actionRaiseOrBetIsOk = false;

	/// <summary>
	/// Set true when code 3 is offered and false when code 4 is offered in SetOnTurn.
	/// </summary>
	public bool actionCallIsCheck = false;

	/// <summary>
	/// Reset on every code 6 in SetOnTurn. It becomes true only when minRaise reaches my current
	/// stack.
	/// </summary>
	public bool onRaiseIsAllIn = false;

	/// <summary>
	/// Updated only from a non-negative amount that follows code 6, so a negative amount keeps the
	/// previous hand's or street's value.
	/// </summary>
	public long minRaise;

	public bool onQueue = false;

	/// <summary>
	/// Pre-selected options chosen while waiting. SetOnTurn uses them once on my turn and clears
	/// them, and MatchResetGame clears them again for the next hand.
	/// </summary>
	public bool actionCheckOrFoldChecked = false;

	public bool actionCallAnyChecked = false;

	public const int POS_6H = 0;

	public const int GROUP_TEST = 7;

	public const int GROUP_PLAY = 0;

	public const int GROUP_NONE = -1;

	public const int GROUP_WAITING = 1;

	public const int ACTION_TEST = 11;

	public const int ACTION_CALL_ANY = 14;

	public const int ACTION_CHECK_OR_FOLD = 15;

	public const int ACTION_TEST_CHIA_BAI = 12;

	/// <summary>
	/// Button indices inside group 0. SetOnTurn relabels index 1 for check, call or all-in and
	/// index 2 for bet, raise or all-in.
	/// </summary>
	public const int ACTION_FOLD = 0;

	public const int ACTION_CHECK_OR_CALL = 1;

	public const int ACTION_RAISE_OR_BET = 2;

	public const int ACTION_OK = 3;

	/// <summary>
	/// Action codes as they appear in the server's action lists. GetActionName, SetOnTurn and the
	/// 269 and 270 payload parsing repeat these numbers as literals, so a change here does not
	/// reach those places.
	/// </summary>
	public const int ACT_SMALL_BLIND = 1;

	public const int ACT_BIG_BLIND = 2;

	public const int ACT_CHECK = 3;

	public const int ACT_CALL = 4;

	public const int ACT_BET = 5;

	public const int ACT_RAISE = 6;

	public const int ACT_FOLD = 7;

	public const int ACT_CONTINUE = 8;

	/// <summary>
	/// The same texts also appear as literals in SetOnTurn, HidePanelRaise, GetActionName and the
	/// blind methods, so these constants and those literals must be kept in step.
	/// </summary>
	public const string TXT_DEALER = "Dealer";

	public const string TXT_SMALL_BLIND = "Cược thấp";

	public const string TXT_BIG_BLIND = "Cược cao";

	public const string TXT_ACTION_OK = "Đồng ý";

	public const string TXT_ACTION_FOLD = "Bỏ bài";

	public const string TXT_ACTION_CHECK = "Xem bài";

	public const string TXT_ACTION_CALL = "Theo";

	public const string TXT_ACTION_RAISE = "Thêm cược";

	public const string TXT_ACTION_BET = "Cược";

	public const string TXT_ALL_IN = "Tất tay";

	public const string TXT_CALL_ANY = "Theo mọi cược";

	public const string TXT_CHECK_OR_FOLD = "Xem/Bỏ";

	protected Hashtable playerTable = new Hashtable();

	/// <summary>
	/// PlayerChangeReadyStatus reads this table with the seat number as key and expects a
	/// GameObject value.
	/// </summary>
	protected Hashtable avatarTable = new Hashtable();

	protected Hashtable stateTable = new Hashtable();

	/// <summary>
	/// AmIHost compares this value with the session username.
	/// </summary>
	protected string hostUsername = string.Empty;

	/// <summary>
	/// getPosOnScreenBySittingPos also subtracts this value from the side edges, so it sets the
	/// horizontal inset of the side seats as well as the top inset.
	/// </summary>
	public int PADDING_TOP = 20;

	public int PADDING_LEFT = 10;

	public int PADDING_RIGHT = 10;

	/// <summary>
	/// Avatar objects are looked up by name as this prefix plus the server seat, so seat 3 is found
	/// as Avatar_3.
	/// </summary>
	public string PREFIX_AVATAR = "Avatar_";

	/// <summary>
	/// Hand-category labels in the order of the server's type numbers. MatchDoShowDown shows
	/// types[cardType] on each revealed seat.
	/// </summary>
	public List<string> types = new List<string>(new string[10]
	{
		"Bài cao",
		"Một đôi",
		"Hai đôi",
		"Ba lá",
		"Sảnh",
		"Đồng chất",
		"Cù lũ",
		"Tứ quý",
		"Sảnh đồng chất",
		"Sảnh chúa"
	});

	/// <summary>
	/// The server seat drawn in screen slot 0. layoutAvatar sets it, and PokerBuyIn sets it to my
	/// seat. Deck calls use it to convert seats to screen slots.
	/// </summary>
	public int srv6hPos;

	/// <summary>
	/// Events held while onQueue is set. DoActionQueue replays them in arrival order.
	/// </summary>
	public List<KEvent> eventsQueue = new List<KEvent>();

	/// <summary>
	/// Only one raise panel is tracked, and each ShowPanelRaise call replaces the reference.
	/// </summary>
	private GameObject panelRaise;

	/// <summary>
	/// Top messages: MatchResetGame picks poker_wait_next_game or
	/// poker_wait_player_to_play_next_game depending on how many players remain.
	/// </summary>
	public string poker_wait_next_game = "Ván bài sẽ bắt đầu trong giây lát.";

	public string poker_wait_next_game_2 = "Bàn đang chơi. Hãy chờ ít phút.";

	public string poker_wait_and_sit = "Hãy chọn vị trí để ngồi xuống bàn chơi.";

	public string poker_wait_player_to_play_next_game = "Hãy đợi người khác vào bàn để ván chơi bắt đầu";

	/// <summary>
	/// Server seat of the dealer, or -1 for none. layoutAvatar re-places the dealer marker only
	/// when it is not -1.
	/// </summary>
	public int dealerPosition = -1;

	/// <summary>
	/// The seat clicked in ClickOnAvatar. BuyIn sends it once the buy-in panel returns an amount.
	/// </summary>
	private int lastPosition = -1;

	public override void Start() {
		// -1 stops the screen from dimming while at the table.
		Screen.sleepTimeout = -1;
		base.Start();
		SetupLayout();
	}

	protected void SetupLayout() {
		GameObject gameObject = GameObject.Find("UI Root");
		GameObject gameObject2 = NGUITools.AddChild(gameObject);
		gameObject2.name = "PanelGameAction";
		// Depth 20 keeps the action buttons above the table panels.
		gameObject2.AddComponent<UIPanel>().depth = 20;
		actionButtons = gameObject2.AddComponent<ActionButtonGroup>();

		// Every avatar present now gets a 15-second turn timer. Avatars that do not exist yet are
		// skipped and keep whatever duration they had.
		float endtime = 15f;
		Debug.Log("------ set time:" + endtime);
		SetAvatarRunTime(endtime);
		// A time-play event stored in StaticData before this scene existed is replayed through
		// OnDispatch. onQueue is still false at this point, so the event is handled immediately.
		if (StaticData.kEventTimePlay != null) {
			OnDispatch(StaticData.kEventTimePlay);
		}
	}

	protected void ClickOnAvatar(bool isSitDown, int srvPos) {
		Debug.Log("--------pos =" + isSitDown + "|" + srvPos);
		if (isSitDown) {
			// The chosen seat is kept for BuyIn, which the panel calls back later.
			lastPosition = srvPos;
			// Buy-in range is 20 to 400 times mBlind, capped by the current balance; with mBlind
			// 100 and balance 30000 the slider runs 2000 to 30000.
			long max = mBlind * 400;
			if (max > BemContext.GetInstance().balance) {
				max = BemContext.GetInstance().balance;
			}

			ShowPanelBuyin("Số koin hiện tại: " + RallatorUtil.FormatCurrencyAndRoundUp(BemContext.GetInstance().balance), mBlind * 20, max, new PanelKoinSlider.KoinSelectDelegate(BuyIn));
			return;
		}

		BasePlayer player = GetPlayer(srvPos);
		if (player == null) {
			return;
		}

		GameObject gameObject = GameObject.Find("UI Root");
		if (gameObject == null) {
			return;
		}

		bool flag = false;
		for (int i = 0; i < mArrPokerPlayer.Count; i++) {
			if (IsMe(((BasePlayer)mArrPokerPlayer[i]).username)) {
				flag = true;
			}
		}

		UnityEngine.Object original = Resources.Load("PanelPlayerInfo", typeof(UnityEngine.Object));
		GameObject gameObject2 = NGUITools.AddChild(gameObject, (GameObject)(object)original);
		GameObject gameObject3 = GameObject.Find(PREFIX_AVATAR + srvPos);
		if (gameObject3 != null) {
			AvatarPokerScript component = gameObject3.GetComponent<AvatarPokerScript>();
			Texture2D textureAvt = component.textureAvt;
			PanelPlayerInfo component2 = gameObject2.GetComponent<PanelPlayerInfo>();
			component2.SetPlayerInfo(player, false, textureAvt);
			if (!flag) {
				component2.HideBtnMakeFriend();
			}
		}
	}

	/// <summary>
	/// Only sends the request. mArrPokerPlayer and the avatar change later, in PokerBuyIn, when
	/// event 268 is dispatched.
	/// </summary>
	private void BuyIn(long koin) {
		BemContext.GetInstance().session.PokerBuyIn(koin, lastPosition, 1);
	}

	/// <summary>
	/// Returns without showing anything when UI Root is missing. The callback then never runs, so
	/// no buy-in is sent.
	/// </summary>
	protected void ShowPanelBuyin(string strTitle, long min, long max, PanelKoinSlider.KoinSelectDelegate callback) {
		GameObject gameObject = GameObject.Find("UI Root");
		if (gameObject == null) {
			return;
		}

		UnityEngine.Object original = Resources.Load("PanelBuyIn", typeof(UnityEngine.Object));
		GameObject gameObject2 = NGUITools.AddChild(gameObject, (GameObject)(object)original);
		PanelKoinSlider component = gameObject2.GetComponent<PanelKoinSlider>();
		component.SetSliderMinMax(strTitle, min, max, callback);
	}

	/// <summary>
	/// Undoes what the raise panel changed: it clears the ok flag and, if group 0 is showing, puts
	/// back the bet or raise label in place of any all-in text set by SetOnTurn.
	/// </summary>
	protected void HidePanelRaise() {
		actionRaiseOrBetIsOk = false;
		if (actionButtons.mCurrentGroup == 0) {
			if (actionRaiseIsBet) {
				actionButtons.ChangeActionLabel(0, 2, "Cược");
			}
			else {
				actionButtons.ChangeActionLabel(0, 2, "Thêm cược");
			}
		}

		// Unity destroys the object at the end of the frame. After that, Unity's overloaded null
		// comparison treats panelRaise as null, so BetOrRaise does nothing until a new panel is
		// shown.
		if (panelRaise != null) {
			UnityEngine.Object.Destroy(panelRaise);
		}
	}

	/// <summary>
	/// Does nothing without an open raise panel. Otherwise it sends the slider value unchanged, as
	/// a bet or as a raise depending on actionRaiseIsBet.
	/// </summary>
	protected void BetOrRaise() {
		if (panelRaise != null) {
			PanelRaise component = panelRaise.GetComponent<PanelRaise>();
			PokerPlayer player = GetPlayer(BemContext.GetInstance().username);
			long num = player.currentBlind;
			long num2 = component.GetSliderValue();
			if (actionRaiseIsBet) {
				BemContext.GetInstance().session.PokerBet(num2);
			}
			else {
				BemContext.GetInstance().session.PokerRaise(num2);
			}
		}
	}

	/// <summary>
	/// The panel goes under PanelRight. The stored reference is what BetOrRaise reads and what
	/// HidePanelRaise destroys.
	/// </summary>
	protected void ShowPanelRaise(long min, long max, PanelRaise.HidePanelCallBack hidePanelCallBack) {
		GameObject gameObject = GameObject.Find("UI Root/PanelAvatar/PanelRight");
		if (gameObject == null) {
			return;
		}

		UnityEngine.Object original = Resources.Load("PanelRaise", typeof(UnityEngine.Object));
		panelRaise = NGUITools.AddChild(gameObject, (GameObject)(object)original);
		PanelRaise component = panelRaise.GetComponent<PanelRaise>();
		component.SetSliderMinMax(min, max, hidePanelCallBack);
	}

	/// <summary>
	/// Linear search that returns the first player with an equal username. It returns null when the
	/// list is null or has no match.
	/// </summary>
	public PokerPlayer GetPlayer(string username) {
		if (mArrPokerPlayer == null) {
			return null;
		}

		foreach (PokerPlayer player in mArrPokerPlayer) {
			if (username == player.username) {
				return player;
			}
		}

		return null;
	}

	public PokerPlayer GetPlayer(int srvPos) {
		if (mArrPokerPlayer == null) {
			return null;
		}

		foreach (PokerPlayer player in mArrPokerPlayer) {
			if (srvPos == player.serverPos) {
				return player;
			}
		}

		return null;
	}

	/// <summary>
	/// Returns null for a seat with no player. SetOnTurn passes that result to IsMe to decide whose
	/// turn it is.
	/// </summary>
	public string GetPlayerUsername(int srvPos) {
		foreach (PokerPlayer player in mArrPokerPlayer) {
			if (player.serverPos == srvPos) {
				return player.username;
			}
		}

		return null;
	}

	protected void HideAllAvatar() {
		Debug.Log("--------hide all avatar");
		// Nine avatar objects are visited, the 9-seat maximum; missing ones are skipped.
		for (int i = 0; i < 9; i++) {
			GameObject gameObject = GameObject.Find(PREFIX_AVATAR + i);
			if (!(gameObject == null)) {
				AvatarPokerScript component = gameObject.GetComponent<AvatarPokerScript>();
				component.setStatus(AvatarPokerScript.STATUS_HIDDEN);
			}
		}
	}

	/// <summary>
	/// Marks every existing avatar as sitting, occupied seats included. ShowSittingChoice is the
	/// variant that skips seats already taken.
	/// </summary>
	protected void SetAllAvatarOnSit() {
		Debug.Log("--------hide all avatar");
		for (int i = 0; i < 9; i++) {
			GameObject gameObject = GameObject.Find(PREFIX_AVATAR + i);
			if (!(gameObject == null)) {
				AvatarPokerScript component = gameObject.GetComponent<AvatarPokerScript>();
				component.setStatus(AvatarPokerScript.STATUS_SITTING);
			}
		}
	}

	/// <summary>
	/// Only sets the timer length. StartAvatarRunTime starts a timer for a single seat.
	/// </summary>
	protected void SetAvatarRunTime(float time) {
		for (int i = 0; i < 9; i++) {
			GameObject gameObject = GameObject.Find(PREFIX_AVATAR + i);
			if (!(gameObject == null)) {
				AvatarPokerScript component = gameObject.GetComponent<AvatarPokerScript>();
				component.SetTotalTimeRun(time);
			}
		}
	}

	protected void StopAllAvatarRunTime() {
		for (int i = 0; i < 9; i++) {
			GameObject gameObject = GameObject.Find(PREFIX_AVATAR + i);
			if (!(gameObject == null)) {
				AvatarPokerScript component = gameObject.GetComponent<AvatarPokerScript>();
				component.StopTimeCircle();
			}
		}
	}

	protected void StartAvatarRunTime(int srvPos) {
		GameObject gameObject = GameObject.Find(PREFIX_AVATAR + srvPos);
		if (!(gameObject == null)) {
			AvatarPokerScript component = gameObject.GetComponent<AvatarPokerScript>();
			// The avatar's own srvPos is checked, so the timer runs only after layoutAvatar has
			// assigned seats.
			if (component.srvPos == srvPos) {
				component.RunTimeCicle();
			}
		}
	}

	protected void StopAvatarRunTime(int srvPos) {
		GameObject gameObject = GameObject.Find(PREFIX_AVATAR + srvPos);
		if (!(gameObject == null)) {
			AvatarPokerScript component = gameObject.GetComponent<AvatarPokerScript>();
			if (component.srvPos == srvPos) {
				component.StopTimeCircle();
			}
		}
	}

	protected override void ProcessRequestLeaveTable() {
		if (isMePlaying) {
			ShowConfirmBox(
				1,
				new ConfirmBoxCallback(ConfirmBoxClose),
				"Bạn sẽ bị phạt nếu rời bàn lúc ván chơi chưa kết thúc?");
		}
		else {
			BemContext.GetInstance().session.LeaveTable();
			ShowLoadingBox();
			Application.LoadLevel("ScenePokerTables");
		}
	}

	public void ConfirmBoxClose(int boxId, bool yesClick) {
		// Box id 1 is the leave confirmation shown while in a hand.
		if (boxId == 1 && yesClick) {
			BemContext.GetInstance().session.LeaveTable();
			ShowLoadingBox();
			Application.LoadLevel("ScenePokerTables");
		}
	}

	/// <summary>
	/// Switches the seat's avatar to the normal status and fills it from the player record. Nothing
	/// happens when no avatar object exists for that server seat.
	/// </summary>
	protected void ShowInfoOnAvatar(PokerPlayer bp) {
		GameObject gameObject = GameObject.Find(PREFIX_AVATAR + bp.serverPos);
		Debug.Log("-----------join table = " + bp.serverPos);
		if (gameObject != null) {
			AvatarPokerScript component = gameObject.GetComponent<AvatarPokerScript>();
			component.setStatus(AvatarPokerScript.STATUS_NORMAL);
			component.SetAvatarInfo(bp.serverPos, bp.screenName, bp.username, bp.avatarName, bp.pokerMoney, bp.vipLevel);
		}
	}

	protected virtual void ButtonActionHostClick(int btnId) {
		Debug.Log("----------- Button Action Host Gamb4 Click: " + btnId);
		switch (btnId) {
		case 4: {
			GameObject gameObject3 = GameObject.Find("UI Root");
			if (gameObject3 == null) {
				break;
			}

			// Offers 2, 3 and 4 players. Each item's tag is the int count, which
			// SelectionSetPlayerClick unboxes with an (int) cast, so the tags must stay int.
			List<ActionItem> list = new List<ActionItem>();
			for (int i = 2; i <= 4; i++) {
				list.Add(new ActionItem(-1, i + " người chơi", i));
			}

			UnityEngine.Object original2 = Resources.Load("PanelSelection", typeof(UnityEngine.Object));
			GameObject gameObject4 = NGUITools.AddChild(gameObject3, (GameObject)(object)original2);
			PanelSelection component3 = gameObject4.GetComponent<PanelSelection>();
			component3.mSelectionItemClick = new PanelSelection.SelectionItemClickDelegate(SelectionSetPlayerClick);
			component3.SetListActionItem("Số người chơi", list);
			break;
		}
		case 3: {
			GameObject gameObject2 = GameObject.Find("UI Root");
			if (gameObject2 == null) {
				break;
			}

			UnityEngine.Object original = Resources.Load("PanelPassword", typeof(UnityEngine.Object));
			GameObject gameObject5 = NGUITools.AddChild(gameObject2, (GameObject)(object)original);
			PanelPassword component = gameObject5.GetComponent<PanelPassword>();
			component.mPasswordInputDone = new PanelPassword.PasswordInputDoneDelegate(TablePasswordSet);
			component.SetTitle("Đặt mật khẩu");
			break;
		}
		case 5:
			// The local flag flips first and the new value is then sent. No reply is awaited, so
			// the local flag and the server can differ if the request fails.
			quickPlayMode = !quickPlayMode;
			BemContext.GetInstance().session.SetQuickPlayMode(quickPlayMode);
			break;
		}
	}

	/// <summary>
	/// Menu clicks reach ButtonActionHostClick, which handles ids 3, 4 and 5 and ignores any other
	/// id.
	/// </summary>
	protected void ShowHostActionMenu() {
		GameObject gameObject = GameObject.Find("PanelPopup/AnchorRight");
		if (gameObject == null) {
			return;
		}

		UnityEngine.Object original = Resources.Load("PanelHostMenu", typeof(UnityEngine.Object));
		GameObject gameObject2 = NGUITools.AddChild(gameObject, (GameObject)(object)original);
		PanelHostMenu component = gameObject2.GetComponent<PanelHostMenu>();
		component.callback = new PanelHostMenu.HostMenuClickDelegate(ButtonActionHostClick);
	}

	protected void PlayerLeaveTable(int srvPos) {
		Debug.Log("PlayerLeaveTable = " + srvPos);
		GameObject gameObject = GameObject.Find(PREFIX_AVATAR + srvPos);
		if (gameObject != null) {
			AvatarPokerScript component = gameObject.GetComponent<AvatarPokerScript>();
			bool flag = false;
			foreach (PokerPlayer pokerPlayer in mArrPokerPlayer) {
				if (IsMe(pokerPlayer.username)) {
					flag = true;
				}
			}

			if (flag) {
				component.setStatus(AvatarPokerScript.STATUS_HIDDEN);
			}
			else {
				component.setStatus(AvatarPokerScript.STATUS_SITTING);
			}
		}

		// The dealer marker is removed even when no avatar object exists for that seat.
		mDeck.RemoveDealerWhenPlayerLeave(srvPos);
	}

	protected void CheckShowInvite() {
		int[] array = new int[8] { 1, 2, 3, 4, 5, 6, 7, 8 };
	}

	/// <summary>
	/// Compares only the username strings. No seat lookup takes part.
	/// </summary>
	protected bool AmIHost() {
		if (BemContext.GetInstance().username == hostUsername) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// Returns -1 when no seated player has that username. The chat case and
	/// PlayerChangeReadyStatus both depend on that value.
	/// </summary>
	public int GetServerPositionFromUsername(string username) {
		foreach (PokerPlayer player in mArrPokerPlayer) {
			if (player != null && player.username.Equals(username)) {
				return player.serverPos;
			}
		}

		return -1;
	}

	/// <summary>
	/// Virtual, so a subclass can replace it. Once matchStarted is set, ready changes are ignored.
	/// </summary>
	protected virtual void PlayerChangeReadyStatus(string username, bool ready) {
		if (matchStarted) {
			return;
		}

		int serverPositionFromUsername = GetServerPositionFromUsername(username);
		// This assumes the username is seated and registered in avatarTable; a -1 lookup gives
		// null and throws.
		GameObject gameObject = (GameObject)avatarTable[serverPositionFromUsername];
		AvatarPokerScript component = gameObject.GetComponent<AvatarPokerScript>();
		component.SetReady(ready);
	}

	protected void SetNameOnAvatar(int srvPos) {
		GameObject gameObject = GameObject.Find(PREFIX_AVATAR + srvPos);
		if (gameObject == null) {
			return;
		}

		AvatarPokerScript component = gameObject.GetComponent<AvatarPokerScript>();
		component.SetNameOnAvatar();
	}

	protected void SetStatusOnAvatar(int srvPos, string strStt) {
		GameObject gameObject = GameObject.Find(PREFIX_AVATAR + srvPos);
		if (gameObject == null) {
			return;
		}

		AvatarPokerScript component = gameObject.GetComponent<AvatarPokerScript>();
		component.SetStatus(strStt);
	}

	/// <summary>
	/// Changes only the model. The displayed bet and chips are left to the callers' deck
	/// animations.
	/// </summary>
	protected void UpdatePlayerCurrentBlind(int srvPos, long currentBlind) {
		PokerPlayer player = GetPlayer(srvPos);
		if (player != null) {
			player.currentBlind = currentBlind;
		}
	}

	/// <summary>
	/// The label and the model change only when the avatar object exists. A missing object leaves
	/// player.pokerMoney as it was.
	/// </summary>
	protected void UpdatePlayerPokerMoney(int srvPos, long pokerMoney) {
		GameObject gameObject = GameObject.Find(PREFIX_AVATAR + srvPos);
		if (gameObject == null) {
			return;
		}

		AvatarPokerScript component = gameObject.GetComponent<AvatarPokerScript>();
		component.SetKoin(pokerMoney);
		PokerPlayer player = GetPlayer(srvPos);
		if (player != null) {
			player.pokerMoney = pokerMoney;
		}
	}

	/// <summary>
	/// When the seat belongs to me, the global balance in BemContext is overwritten too, so other
	/// screens show the settled amount.
	/// </summary>
	protected void UpdatePlayerBalance(int srvPos, long pokerMoney, long balance) {
		GameObject gameObject = GameObject.Find(PREFIX_AVATAR + srvPos);
		if (gameObject == null) {
			return;
		}

		AvatarPokerScript component = gameObject.GetComponent<AvatarPokerScript>();
		component.SetKoin(pokerMoney);
		PokerPlayer player = GetPlayer(srvPos);
		if (player != null) {
			player.balance = balance;
			player.pokerMoney = pokerMoney;
		}

		if (player != null && IsMe(player.username)) {
			BemContext.GetInstance().balance = balance;
		}
	}

	protected void SelectionInviteClick(object tag) {
		string text = (string)tag;
		Debug.Log("------------ Invite : " + text);
		BemContext.GetInstance().session.InvitePlayer(text);
	}

	protected void TablePasswordSet(string pwd) {
		BemContext.GetInstance().session.SetTablePwd(pwd);
	}

	protected void SelectionSetPlayerClick(object tag) {
		int numPlayer = (int)tag;
		BemContext.GetInstance().session.SetNumPlayer(numPlayer);
	}

	protected void SelectionKickPlayerClick(object tag) {
		string username = (string)tag;
		BemContext.GetInstance().session.KickPlayer(username);
	}

	/// <summary>
	/// Lists every player except me and uses the username when the screen name is null or empty.
	/// The tag is the username that SelectionKickPlayerClick sends.
	/// </summary>
	protected void ShowKickDialog(ArrayList lstPlayer) {
		if (lstPlayer == null || lstPlayer.Count == 0) {
			return;
		}

		GameObject gameObject = GameObject.Find("UI Root");
		if (gameObject == null) {
			return;
		}

		List<ActionItem> list = new List<ActionItem>();
		foreach (BasePlayer item in lstPlayer) {
			string text = item.screenName;
			if (!(item.username == BemContext.GetInstance().username)) {
				if (text == null || text == string.Empty) {
					text = item.username;
				}

				list.Add(new ActionItem(-1, text, item.username));
			}
		}

		if (list.Count == 0) {
			return;
		}

		UnityEngine.Object original = Resources.Load("PanelSelection", typeof(UnityEngine.Object));
		GameObject gameObject2 = NGUITools.AddChild(gameObject, (GameObject)(object)original);
		PanelSelection component = gameObject2.GetComponent<PanelSelection>();
		component.mSelectionItemClick = new PanelSelection.SelectionItemClickDelegate(SelectionKickPlayerClick);
		component.SetListActionItem("Mời chơi", list);
	}

	public void PokerPlayerStandUp(string username) {
		Debug.Log("PokerPlayerStandUp =" + username);
		if (IsMe(username)) {
			for (int i = 0; i < mArrPokerPlayer.Count; i++) {
				if (((PokerPlayer)mArrPokerPlayer[i]).username.Equals(BemContext.GetInstance().username)) {
					mDeck.ClearCard(((PokerPlayer)mArrPokerPlayer[i]).serverPos);
					mDeck.RemoveDealerWhenPlayerLeave(((PokerPlayer)mArrPokerPlayer[i]).serverPos);
					// RemoveAt inside the ascending loop skips the element that shifts into index
					// i; at most one entry matches my username.
					mArrPokerPlayer.RemoveAt(i);
				}
			}

			// Runs after my entry has been removed, so my old seat is offered as free together
			// with the others.
			ShowSittingChoice();
		}
		else {
			for (int j = 0; j < mArrPokerPlayer.Count; j++) {
				PokerPlayer pokerPlayer = (PokerPlayer)mArrPokerPlayer[j];
				if (pokerPlayer.username.Equals(username)) {
					PlayerLeaveTable(pokerPlayer.serverPos);
					mDeck.ClearCard(pokerPlayer.serverPos);
					mDeck.RemoveDealerWhenPlayerLeave(pokerPlayer.serverPos);
					// Removing while indexing forward skips the next player; it relies on
					// usernames being unique.
					mArrPokerPlayer.Remove(pokerPlayer);
				}
			}
		}

		if (IsMe(username)) {
			actionButtons.SetActiveGroup(-1);
		}
	}

	/// <summary>
	/// Seats 0..4, or 0..8 when maxPlayer is 9, are scanned. Any seat with no player switches to
	/// sitting. With 5 seats and players at 0 and 3, seats 1, 2 and 4 are offered.
	/// </summary>
	public void ShowSittingChoice() {
		int num = 5;
		if (StaticData.maxPlayer == 9) {
			num = 9;
		}

		for (int i = 0; i < num; i++) {
			bool flag = false;
			for (int j = 0; j < mArrPokerPlayer.Count; j++) {
				if (((PokerPlayer)mArrPokerPlayer[j]).serverPos == i) {
					flag = true;
				}
			}

			if (!flag) {
				GameObject gameObject = GameObject.Find(PREFIX_AVATAR + i);
				if (gameObject != null) {
					AvatarPokerScript component = gameObject.GetComponent<AvatarPokerScript>();
					component.setStatus(AvatarPokerScript.STATUS_SITTING);
				}
			}
		}
	}

	/// <summary>
	/// Maps each server seat to a screen slot rotated so srvPosOf6h sits at slot 0 (bottom centre).
	/// E.g. 9 seats, me at 3: seat 1 gives 1 - 3 + 9 = 7.
	/// </summary>
	public void layoutAvatar(int srvPosOf6h) {
		int num = 5;
		if (StaticData.maxPlayer == 9) {
			num = 9;
		}

		srv6hPos = srvPosOf6h;
		for (int i = 0; i < num; i++) {
			int num2 = i - srvPosOf6h;
			if (num2 < 0) {
				num2 += num;
			}

			GameObject gameObject = GameObject.Find(PREFIX_AVATAR + i);
			// Every avatar object for 0..num-1 must exist, since gameObject is used without a null
			// check.
			Debug.Log("-------- old pos:" + gameObject.transform.localPosition.x);
			Vector2 posOnScreenBySittingPos = getPosOnScreenBySittingPos(num2);
			Debug.Log("-------- new pos:" + posOnScreenBySittingPos.x);
			AvatarPokerScript component = gameObject.GetComponent<AvatarPokerScript>();
			component.SetCallBack(new AvatarPokerCallback(ClickOnAvatar));
			// Each avatar stores its server seat here. StartAvatarRunTime and StopAvatarRunTime
			// compare against this value before acting.
			component.srvPos = i;
			Debug.Log("------move to =" + PREFIX_AVATAR + i + "---" + num2 + "||" + posOnScreenBySittingPos.x + "|" + posOnScreenBySittingPos.y);
			mDeck.xoayUser(i, num2, posOnScreenBySittingPos);
			// Re-places the dealer marker against the new srv6hPos. This runs once per seat with
			// the same arguments each time.
			if (dealerPosition != -1) {
				mDeck.SetPokerDealer(srv6hPos, dealerPosition);
			}

			component.MoveTo(posOnScreenBySittingPos);
		}
	}

	public void PokerBuyIn(GambPlayer playerProto) {
		// isPlaying and isHost arrive as long values and count as true only when they equal 1.
		PokerPlayer pokerPlayer = new PokerPlayer(playerProto.username, playerProto.screenName, playerProto.seatPosition, playerProto.balance, playerProto.isPlaying == 1L, playerProto.isHost == 1L, playerProto.gender, playerProto.imgAvatar, playerProto.quiter);
		pokerPlayer.serverPos = playerProto.seatPosition;
		pokerPlayer.pokerMoney = playerProto.pokerMoney;
		pokerPlayer.currentBlind = playerProto.pokerPotMoney;
		pokerPlayer.pokerStatus = playerProto.pokerStatus;
		pokerPlayer.serverPos = playerProto.seatPosition;
		pokerPlayer.desc = playerProto.desc;
		Debug.Log("--- Player :" + pokerPlayer.username + "|" + playerProto.seatPosition);
		mArrPokerPlayer.Add(pokerPlayer);
		ShowInfoOnAvatar(pokerPlayer);
		bool flag = false;
		if (IsMe(pokerPlayer.username)) {
			srv6hPos = playerProto.seatPosition;
			Debug.Log("---------------------- srv6hPos " + srv6hPos);
			layoutAvatar(srv6hPos);
			flag = true;
		}

		int num = 5;
		if (StaticData.maxPlayer == 9) {
			num = 9;
		}

		// Every avatar object 0..num-1 must exist, because the lookup result is used without a
		// null check. The status change runs only when the buyer is me.
		for (int i = 0; i < num; i++) {
			GameObject gameObject = GameObject.Find(PREFIX_AVATAR + i);
			AvatarPokerScript component = gameObject.GetComponent<AvatarPokerScript>();
			if (flag && component.currentStatus == 2) {
				component.setStatus(1);
			}
		}
	}

	/// <summary>
	/// The dealer seat is kept so that a later layoutAvatar can put the marker back after rotating.
	/// </summary>
	public void PokerDealer(int dealerPos) {
		mDeck.SetPokerDealer(srv6hPos, dealerPos);
		dealerPosition = dealerPos;
	}

	/// <summary>
	/// Animates the chips, sets the small-blind label, records the bet and takes it from the stack.
	/// A 1000 stack posting 50 is shown as 950.
	/// </summary>
	public void PokerSmallBlind(int smallBlindPos, long smallBlind) {
		for (int i = 0; i < mArrPokerPlayer.Count; i++) {
			if (((PokerPlayer)mArrPokerPlayer[i]).serverPos == smallBlindPos) {
				StartCoroutine(mDeck.PlayerFlyChipToIndividualPot(srv6hPos, ((PokerPlayer)mArrPokerPlayer[i]).serverPos, 0.5f, smallBlind));
			}
		}

		SetStatusOnAvatar(smallBlindPos, "Cược thấp");
		UpdatePlayerCurrentBlind(smallBlindPos, smallBlind);
		PokerPlayer player = GetPlayer(smallBlindPos);
		if (player != null) {
			long num = player.pokerMoney;
			UpdatePlayerPokerMoney(smallBlindPos, num - smallBlind);
		}
	}

	/// <summary>
	/// Accepts a list of seats, and each seat in it posts the full bigBlind. A stack of 2000
	/// posting 100 drops to 1900.
	/// </summary>
	public void PokerBigBlind(List<long> aBigBlindPos, long bigBlind) {
		this.bigBlind = bigBlind;
		for (int i = 0; i < mArrPokerPlayer.Count; i++) {
			for (int j = 0; j < aBigBlindPos.Count; j++) {
				if (((PokerPlayer)mArrPokerPlayer[i]).serverPos == aBigBlindPos[j]) {
					StartCoroutine(mDeck.PlayerFlyChipToIndividualPot(srv6hPos, ((PokerPlayer)mArrPokerPlayer[i]).serverPos, 0.5f, bigBlind));
					SetStatusOnAvatar((int)aBigBlindPos[j], "Cược cao");
					UpdatePlayerCurrentBlind((int)aBigBlindPos[j], bigBlind);
					PokerPlayer player = GetPlayer((int)aBigBlindPos[j]);
					if (player != null) {
						long num = player.pokerMoney;
						UpdatePlayerPokerMoney((int)aBigBlindPos[j], num - bigBlind);
					}
				}
			}
		}
	}

	/// <summary>
	/// Every dealt seat gets card slots and a bet pot. aCards is passed only to my seat's flip, so
	/// other seats get no card values here. The community slots are set up after the loop.
	/// </summary>
	public void PokerDealCard(List<int> aUsers, List<int> aCards) {
		for (int i = 0; i < mArrPokerPlayer.Count; i++) {
			for (int j = 0; j < aUsers.Count; j++) {
				if (((PokerPlayer)mArrPokerPlayer[i]).serverPos == aUsers[j]) {
					mDeck.PlayerInitCards(srv6hPos, ((PokerPlayer)mArrPokerPlayer[i]).serverPos, IsMe(((PokerPlayer)mArrPokerPlayer[i]).username));
					if (IsMe(((PokerPlayer)mArrPokerPlayer[i]).username)) {
						StartCoroutine(PlayerFlip(((PokerPlayer)mArrPokerPlayer[i]).serverPos, aCards, 0.5f));
					}

					mDeck.PlayerInitPot(srv6hPos, ((PokerPlayer)mArrPokerPlayer[i]).serverPos);
					Debug.Log("-------------Poker Deal Card =" + ((PokerPlayer)mArrPokerPlayer[i]).username + "|" + ((PokerPlayer)mArrPokerPlayer[i]).serverPos);
				}
			}
		}

		StartCoroutine(mDeck.MatchInitCommonCards());
	}

	/// <summary>
	/// The reveal starts delay seconds after PokerDealCard began the deal.
	/// </summary>
	public IEnumerator PlayerFlip(int srvPos, List<int> aCards, float delay) {
		yield return new WaitForSeconds(delay);
		mDeck.PlayerFlipCards(srvPos, aCards);
	}

	public void PlayerFold(int srvPos) {
		mDeck.PlayerFold(srv6hPos, srvPos);
		if (srvPos == srv6hPos) {
			isMePlaying = false;
		}
	}

	/// <summary>
	/// lastAction is [action] or [action, amount]; nextAction is a flat list where action 4 is
	/// followed by a call amount and 6 by a min-raise amount, while other codes stand alone.
	/// </summary>
	public void SetOnTurn(long nextPlayPos, long lastPlayPos, List<long> lastAction, List<long> nextAction, long newPokerMoney) {
		bool flag = false;
		// All timers stop first so that only the next player's timer runs.
		StopAllAvatarRunTime();
		StartAvatarRunTime((int)nextPlayPos);
		PokerPlayer player = GetPlayer((int)nextPlayPos);
		PokerPlayer player2 = GetPlayer((int)lastPlayPos);
		long num = -1L;
		long num2 = -1L;
		if (player2 != null) {
			// num2 is the last action code and num its amount, and both stay -1 when missing. For
			// example, lastAction [4, 200] gives code 4 and amount 200.
			num2 = lastAction[0];
			// A lastAction that holds only a code, such as a check or a fold, sets no label in
			// this block. A fold gets its label further down.
			if (lastAction.Count > 1) {
				num = lastAction[1];
				if (num > 0) {
					// num3 is how much the last player added this street; chips only fly when it
					// is positive, so a zero-difference action shows no animation.
					long num3 = num - player2.currentBlind;
					Debug.Log("diff money =" + num3 + "-pkLast.currentBlind" + player2.currentBlind + "|money=" + num);
					// A non-positive stack after the action is shown as all-in instead of the
					// action name.
					if (newPokerMoney > 0) {
						SetStatusOnAvatar((int)lastPlayPos, GetActionName((int)num2));
					}
					else if (newPokerMoney <= 0) {
						SetStatusOnAvatar((int)lastPlayPos, "Tất tay");
					}

					// currentBlind becomes the total bet for the street, not the increase. With
					// currentBlind 100 and amount 300, num3 is 200, chips fly and currentBlind
					// becomes 300.
					player2.currentBlind = num;
					UpdatePlayerPokerMoney((int)lastPlayPos, newPokerMoney);
					if (num3 > 0) {
						StartCoroutine(mDeck.PlayerFlyChipToIndividualPot(srv6hPos, (int)lastPlayPos, num));
					}
				}
				else if (num2 != -1) {
					SetStatusOnAvatar((int)lastPlayPos, GetActionName((int)num2));
				}
			}

			// Code 7 means fold. If the folder is me, flag makes the else-branch below hide all
			// buttons instead of showing the waiting group.
			if (num2 == 7) {
				PlayerFold((int)lastPlayPos);
				SetStatusOnAvatar((int)lastPlayPos, "Bỏ bài");
				if (IsMe(GetPlayerUsername((int)lastPlayPos))) {
					flag = true;
					actionButtons.SetActiveGroup(-1);
				}
			}
		}

		// nextAction is walked by index, and the cases below decide how far each code moves the
		// index.
		if (IsMe(GetPlayerUsername((int)nextPlayPos))) {
			bool flag2 = false;
			bool flag3 = false;
			int num4 = 0;
			while (num4 < nextAction.Count) {
				int num5 = (int)nextAction[num4];
				switch (num5) {
				case 3:
					actionCallIsCheck = true;
					actionButtons.ChangeActionLabel(0, 1, "Xem bài");
					num4++;
					break;
				case 4: {
					actionCallIsCheck = false;
					num4++;
					// Code 4 consumes its amount, so the index advances twice in this branch.
					long num6 = nextAction[num4];
					if (num6 > 0) {
						if (player != null && num6 > 0) {
							int num7 = (int)(num6 - player.currentBlind);
							if (num7 > 0) {
								actionButtons.ChangeActionLabel(0, 1, "Theo " + RallatorUtil.FormatCurrencyAndRoundUp(num6 - player.currentBlind));
							}
							else {
								actionButtons.ChangeActionLabel(0, 1, "Xem bài");
								flag2 = true;
							}

							// If my stack cannot cover the difference, the call button becomes
							// all-in.
							if (player.pokerMoney <= num6 - player.currentBlind) {
								actionButtons.ChangeActionLabel(0, 1, "Tất tay");
							}
						}
						else {
							// When no player record exists for the next seat, a positive call
							// amount is shown as all-in.
							actionButtons.ChangeActionLabel(0, 1, "Tất tay");
						}
					}
					else {
						// A call amount of zero or less means there is nothing to match. The
						// button shows check, and flag2 marks the call as free for the check/fold
						// pre-selection.
						flag2 = true;
						actionButtons.ChangeActionLabel(0, 1, "Xem bài");
					}

					num4++;
					break;
				}
				case 5:
					// Code 5 makes BetOrRaise send PokerBet. Code 6 below makes it send
					// PokerRaise.
					actionRaiseIsBet = true;
					actionButtons.ChangeActionLabel(0, 2, "Cược");
					num4++;
					flag3 = true;
					break;
				case 6:
					actionRaiseIsBet = false;
					actionButtons.ChangeActionLabel(0, 2, "Thêm cược");
					num4++;
					{
						// Code 6 carries the min raise; a negative value keeps the previous
						// minRaise.
						long num8 = nextAction[num4];
						if (num8 >= 0) {
							minRaise = num8;
						}

						onRaiseIsAllIn = false;
						flag3 = true;
						// When the min raise reaches my stack, raising can only be all-in and
						// onRaiseIsAllIn is set for the raise handler.
						if (player != null && minRaise >= player.pokerMoney) {
							actionButtons.ChangeActionLabel(0, 2, "Tất tay");
							onRaiseIsAllIn = true;
						}

						num4++;
						break;
					}
				// Code 7 leaves every button label unchanged.
				case 7:
					num4++;
					break;
				// Any other code moves the index by one without touching the buttons.
				default:
					num4++;
					break;
				}
			}

			// Pre-selected check/fold: check if check (3) is offered, call when the call is free
			// (flag2), otherwise fold. The selection is cleared after one use.
			if (actionCheckOrFoldChecked) {
				bool flag4 = false;
				for (int i = 0; i < nextAction.Count; i++) {
					if (nextAction[i] == 3) {
						flag4 = true;
					}
				}

				if (!flag4) {
					if (flag2) {
						BemContext.GetInstance().session.PokerCall();
					}
					else {
						BemContext.GetInstance().session.PokerFold();
					}
				}
				else {
					BemContext.GetInstance().session.PokerCheck();
				}

				// The group 1 button goes back to its unchecked image so it matches the cleared
				// flag.
				actionButtons.ChangeBgrButton(1, ACTION_CHECK_OR_FOLD, "btn_uncheck");
				actionCheckOrFoldChecked = false;
			}
			else if (actionCallAnyChecked) {
				// Call-any sends PokerCall only when code 4 is offered. Otherwise my normal
				// buttons appear, and the pre-selection is still used up.
				bool flag5 = false;
				for (int j = 0; j < nextAction.Count; j++) {
					if (nextAction[j] == 4) {
						flag5 = true;
					}
				}

				if (flag5) {
					BemContext.GetInstance().session.PokerCall();
				}
				else {
					actionButtons.SetActiveGroup(0);
				}

				actionButtons.ChangeBgrButton(1, ACTION_CALL_ANY, "btn_uncheck");
				actionCallAnyChecked = false;
			}
			else {
				// With no pre-selection, the normal turn buttons in group 0 are shown.
				actionButtons.SetActiveGroup(0);
			}

			// The bet/raise button is enabled only when code 5 or 6 was offered.
			actionButtons.EnbaleButton(0, 2, flag3);
		}
		else if (flag) {
			actionButtons.SetActiveGroup(-1);
		}
		else if (isMePlaying) {
			actionButtons.SetActiveGroup(1);
		}

		Debug.Log("-----i have fold " + flag + "|" + isMePlaying + "|" + GetPlayerUsername((int)nextPlayPos));
	}

	public IEnumerator MatchDeallCommonCards(List<int> aCard, float delay) {
		yield return new WaitForSeconds(delay);
		mDeck.MatchDealCommonCards(aCard);
	}

	public IEnumerator ChipToCommonPot(List<long> vMoney, float delay) {
		yield return new WaitForSeconds(delay);
		Debug.Log("------------ChipToCommonPot");
		// vMoney layout: [nPot, nPot amounts, then triples for PokerPot]. Only positive amounts go
		// into mPot.
		int nPot = (int)vMoney[0];
		List<long> mPot = new List<long>();
		for (int i = 0; i < nPot; i++) {
			if (vMoney[i + 1] > 0L) {
				mPot.Add(vMoney[i + 1]);
			}
		}

		List<PokerPot> pots = new List<PokerPot>();
		// Triples begin right after the pot amounts. For vMoney [2, 300, 0, a, b, c, d, e, f],
		// nPot is 2, mPot gets only 300, and (9 - 1 - 2) / 3 = 2 PokerPot entries are read from
		// index 3.
		for (int i = 0; i < (vMoney.Count - 1 - nPot) / 3; i++) {
			pots.Add(new PokerPot(vMoney[nPot + 1 + 3 * i], vMoney[nPot + 1 + 3 * i + 1], vMoney[nPot + 1 + 3 * i + 2]));
		}

		// Each pot starts its chip flight 0.1 s after the previous one, beginning at 1 s.
		float dl = 1f;
		for (int i = 0; i < pots.Count; i++) {
			StartCoroutine(mDeck.PlayerFlyChipToCommonPot(pots[i], srv6hPos, dl));
			dl += .1f;
		}

		// Per-player street bets are reset here because the chips have moved to the common pot;
		// SetOnTurn compares against currentBlind to size the call.
		foreach (PokerPlayer pp in mArrPokerPlayer) {
			pp.currentBlind = 0;
			Debug.Log("--player poker deal common = " + pp.username + "||" + pp.currentBlind);
		}
	}

	public IEnumerator MatchDoShowDown(List<int> vCard, float delay) {
		yield return new WaitForSeconds(delay);
		// vCard holds groups of 6: position, hand type, two shown cards, two rejected cards. A
		// trailing partial group is ignored by the integer division.
		int MAX = 6;
		// For 12 values, two seats are revealed: the first from indices 0..5 and the second from
		// indices 6..11.
		for (int i = 0; i < vCard.Count / MAX; i++) {
			int pos = vCard[i * MAX];
			int cardType = vCard[MAX * i + 1];
			int card1 = vCard[MAX * i + 2];
			int card2 = vCard[MAX * i + 3];
			List<int> cards = new List<int>();
			cards.Add(card1);
			cards.Add(card2);
			int card3 = vCard[MAX * i + 4];
			int card4 = vCard[MAX * i + 5];
			List<int> cardsReject = new List<int>();
			cardsReject.Add(card3);
			cardsReject.Add(card4);
			mDeck.PlayerDoShowDown(srv6hPos, pos, cards, cardsReject, cardType);
			// cardType indexes types, so it must be 0..9 or this throws.
			SetStatusOnAvatar(pos, types[cardType]);
		}
	}

	public IEnumerator PlayerAddKoin(List<SmallPotProto> aPot, float delay) {
		yield return new WaitForSeconds(delay);
		// Pots are paid one after another, one second apart. All winners of one pot start their
		// flights together.
		foreach (SmallPotProto potResult in aPot) {
			int pot = potResult.index;
			List<int> posGetMoney = potResult.aWinnerPosition;
			for (int i = 0; i < posGetMoney.Count; i++) {
				// Only the last winner of a pot gets true, so the flight call is told which share
				// is final.
				if (i == posGetMoney.Count - 1) {
					StartCoroutine(mDeck.PlayerFlyingCommonPotToAvatar(srv6hPos, posGetMoney[i], pot, true));
				}
				else {
					StartCoroutine(mDeck.PlayerFlyingCommonPotToAvatar(srv6hPos, posGetMoney[i], pot, false));
				}
			}

			yield return new WaitForSeconds(1f);
		}
	}

	public IEnumerator PlayerGetResult(List<long> vFinalMoney, float delay) {
		yield return new WaitForSeconds(delay);
		SoundMng.GetInstance().PlaySoundWin();
		// vFinalMoney layout: [count, then groups of 5: position, pokermoney, balance, isWin (1 =
		// true), winmoney].
		long userNumber = vFinalMoney[0];
		int MAX = 5;
		List<PokerEndgame> pes = new List<PokerEndgame>();
		for (int i = 0; i < userNumber; i++) {
			PokerEndgame pe = new PokerEndgame(vFinalMoney[1 + i * MAX], vFinalMoney[1 + i * MAX + 1], vFinalMoney[1 + i * MAX + 2], vFinalMoney[1 + i * MAX + 3] == 1, vFinalMoney[1 + i * MAX + 4]);
			pes.Add(pe);
		}

		// For vFinalMoney [1, 3, 5000, 20000, 1, 800], seat 3 shows 5000 chips, the balance
		// becomes 20000, and the seat gets the win marker and an 800-coin effect. effectPanel must
		// be set here, since it is used without a check.
		for (int i = 0; i < userNumber; i++) {
			UpdatePlayerBalance((int)pes[i].index, pes[i].pokermoney, pes[i].balance);
			if (pes[i].isWin) {
				effectPanel.AddOnAvatarEffectToPos(srv6hPos, (int)pes[i].index, "stt_thang");
			}

			if (pes[i].winmoney > 0) {
				effectPanel.AddKoinEffectToPos(srv6hPos, (int)pes[i].index, pes[i].winmoney);
			}
		}
	}

	public IEnumerator MatchResetGame(float delay) {
		yield return new WaitForSeconds(delay);
		mDeck.ResetGame();
		HidePanelRaise();
		// Resetting the dealer stops layoutAvatar from re-placing a stale dealer button.
		dealerPosition = -1;
		foreach (PokerPlayer pp in mArrPokerPlayer) {
			// Each seated player's avatar goes back to the name display through SetNameOnAvatar,
			// replacing the action and hand-type labels set during the hand.
			SetNameOnAvatar(pp.serverPos);
		}

		BemContext.GetInstance().session.PokerPingToStart();
		// With more than one player left, the next-hand message is shown. A lone player gets the
		// message to wait for others.
		if (mArrPokerPlayer.Count > 1) {
			AddTopMessage(poker_wait_next_game);
		}
		else {
			AddTopMessage(poker_wait_player_to_play_next_game);
		}

		// Pre-selected options never carry over into the next hand.
		actionCallAnyChecked = false;
		actionButtons.ChangeBgrButton(1, ACTION_CALL_ANY, "btn_uncheck");
		actionCheckOrFoldChecked = false;
		actionButtons.ChangeBgrButton(1, ACTION_CHECK_OR_FOLD, "btn_uncheck");
	}

	public void MatchEndGame(List<int> vComCard, List<int> vCard, List<long> vMoney, List<SmallPotProto> vUser, List<long> vFinalMoney) {
		actionButtons.SetActiveGroup(-1);
		// Each present stage is scheduled after the previous one by a fixed gap; an absent or
		// empty stage adds no delay, so later stages move earlier.
		float num = 0f;
		if (vComCard != null && vComCard.Count > 0) {
			StartCoroutine(MatchDeallCommonCards(vComCard, num));
			num += 2f;
		}

		if (vCard != null && vCard.Count > 0) {
			StartCoroutine(MatchDoShowDown(vCard, num));
			num += 2f;
		}

		// vMoney, vUser and vFinalMoney are dereferenced without a null check, unlike vComCard and
		// vCard.
		if (vMoney.Count > 0) {
			StartCoroutine(ChipToCommonPot(vMoney, num));
			num += 2f;
		}

		if (vUser.Count > 0) {
			StartCoroutine(PlayerAddKoin(vUser, num));
			// PlayerAddKoin waits one second per pot after its start delay, so the schedule
			// advances by the pot count plus one second of slack; e.g. 2 pots with all earlier
			// steps present gives num = 2 + 2 + 2 + 3 = 9.
			num += vUser.Count + 1;
		}

		if (vFinalMoney.Count > 0) {
			StartCoroutine(PlayerGetResult(vFinalMoney, num));
			num += 2f;
		}

		// Cleared at once, not when the reset runs, so leaving during the end-of-hand animations
		// skips the penalty prompt.
		isMePlaying = false;
		// With every stage present and 2 pots, num ends at 11. DoActionQueue then runs at 10 s and
		// MatchResetGame at 12 s.
		StartCoroutine(MatchResetGame(num + 1f));
		// The queue is drained one second before MatchResetGame runs (num - 1 vs num + 1), so
		// queued events are replayed before the deck is reset and the ping to start is sent.
		StartCoroutine(DoActionQueue(num - 1f));
	}

	public void PokerPlayerReBuyIn(long pos, long buyin) {
		Debug.Log("EVENT_POKER_RE_BUYIN");
		foreach (PokerPlayer pp in mArrPokerPlayer) {
			if (pp.serverPos == pos) {
				// The stack is replaced by the buy-in amount, not increased by it.
				pp.pokerMoney = buyin;
				GameObject gameObject = GameObject.Find(PREFIX_AVATAR + pos);
				if (gameObject != null) {
					AvatarPokerScript component = gameObject.GetComponent<AvatarPokerScript>();
					component.setStatus(AvatarPokerScript.STATUS_NORMAL);
					component.SetAvatarInfo(pp.serverPos, pp.screenName, pp.username, pp.avatarName, pp.pokerMoney);
					AddTopMessage(pp.screenName + " tự động mua vào " + buyin + " koin");
				}
			}
		}
	}

	public IEnumerator DoActionQueue(float delay) {
		yield return new WaitForSeconds(delay);
		Debug.Log("-----------------Do Action QUEUE SIZE =" + eventsQueue.Count);
		// Cleared before the replay so that the events dispatched here are handled, not queued
		// again.
		onQueue = false;
		// The event is removed only after OnDispatch returns. An event that arrives during the 0.2
		// s gaps is handled at once, ahead of any events still in the queue.
		while (eventsQueue.Count > 0) {
			Debug.Log("Action Queue = " + eventsQueue[0].eventId);
			OnDispatch(eventsQueue[0]);
			eventsQueue.RemoveAt(0);
			yield return new WaitForSeconds(0.2f);
		}
	}

	/// <summary>
	/// While onQueue is set (from the end-of-hand event until DoActionQueue runs), every event
	/// except 8 is queued so the hand-end animations finish before the table changes. Event 8
	/// bypasses the queue, so a player leaving is handled at once even mid-animation.
	/// </summary>
	public override void OnDispatch(KEvent kEvent) {
		Debug.Log("--------poker dispatch");
		if (onQueue && kEvent.eventId != 8) {
			eventsQueue.Add(kEvent);
			return;
		}

		// The base class sees every event that is not queued, including ids that the switch below
		// does not handle.
		base.OnDispatch(kEvent);
		switch (kEvent.eventId) {
		case 345: {
			CommonString commonString = (CommonString)kEvent.dataObject;
			string value = commonString.value;
			Debug.Log("Help=" + value);
			ShowGameHelpBox(value);
			break;
		}
		case 274: {
			CommonVectorValue commonVectorValue2 = (CommonVectorValue)kEvent.dataObject;
			List<long> lstIntValue2 = commonVectorValue2.lstIntValue;
			// Re-buy payload: [seat, new stack].
			long pos = lstIntValue2[0];
			long buyin = lstIntValue2[1];
			PokerPlayerReBuyIn(pos, buyin);
			break;
		}
		case 273: {
			// Queueing starts before MatchEndGame so later events wait for the end-of-hand
			// sequence.
			onQueue = true;
			ListSmallPotProto listSmallPotProto = (ListSmallPotProto)kEvent.dataObject;
			List<long> aPotMoney = listSmallPotProto.aPotMoney;
			List<long> aUserMoney = listSmallPotProto.aUserMoney;
			List<SmallPotProto> aPots = listSmallPotProto.aPots;
			List<int> aShowDown = listSmallPotProto.aShowDown;
			List<int> communityCard = listSmallPotProto.communityCard;
			StopAllAvatarRunTime();
			MatchEndGame(communityCard, aShowDown, aPotMoney, aPots, aUserMoney);
			break;
		}
		case 271: {
			CommonPokerProto commonPokerProto = (CommonPokerProto)kEvent.dataObject;
			List<int> aCard2 = commonPokerProto.aCard;
			List<long> aMoney = commonPokerProto.aMoney;
			// All three coroutines start now. Only the hand check is delayed, by 1 s, so it runs
			// after the common cards were dealt at 0 s.
			StartCoroutine(MatchDeallCommonCards(aCard2, 0f));
			StartCoroutine(ChipToCommonPot(aMoney, 0f));
			StartCoroutine(GetCardTypeOnDealCommon(1f));
			break;
		}
		case 270: {
			CommonVectorValue commonVectorValue5 = (CommonVectorValue)kEvent.dataObject;
			List<long> lstIntValue5 = commonVectorValue5.lstIntValue;
			// The stack value belongs to lastPlayPos, not nextPlayPos. For example, [5, 900, 2, 4,
			// 100, 3, 6, 200] gives next seat 5, stack 900 for seat 2, lastAction [4, 100] and
			// nextAction [3, 6, 200].
			long nextPlayPos = lstIntValue5[0];
			long newPokerMoney = lstIntValue5[1];
			long lastPlayPos = lstIntValue5[2];
			List<long> list5 = new List<long>();
			List<long> list6 = new List<long>();
			// Event 270 payload: [nextPos, newPokerMoney, lastPos, lastAction(+amount),
			// nextActions...].
			list5.Add(lstIntValue5[3]);
			int num23 = 4;
			// Actions 4, 5 and 6 carry an amount, so the last-action block is one value longer and
			// the next-action list starts one index later.
			if (lstIntValue5[3] == 4 || lstIntValue5[3] == 5 || lstIntValue5[3] == 6) {
				list5.Add(lstIntValue5[4]);
				num23++;
			}

			for (int i = num23; i < lstIntValue5.Count; i++) {
				list6.Add(lstIntValue5[i]);
			}

			SetOnTurn(nextPlayPos, lastPlayPos, list5, list6, newPokerMoney);
			break;
		}
		case 269: {
			Debug.Log("EVENT_POKER_DEAL");
			DealHoleCards dealHoleCards = (DealHoleCards)kEvent.dataObject;

			long smallBlind = dealHoleCards.smallBlind;
			long bigBlind = dealHoleCards.bigBlind;
			// This local hides the field of the same name. PokerDealer stores the value into the
			// field.
			int dealerPosition = dealHoleCards.dealerPosition;
			int smallBlindPos = (int)dealHoleCards.smallBlindPos;
			List<long> bigBlindPos = dealHoleCards.bigBlindPos;
			List<long> turn = dealHoleCards.turn;
			List<int> cards = dealHoleCards.cards;
			List<int> listUser = dealHoleCards.listUser;
			// Dealer, cards and blinds are applied before SetOnTurn so the currentBlind values it
			// compares against are already set.
			PokerDealer(dealerPosition);
			PokerDealCard(listUser, cards);
			PokerSmallBlind(smallBlindPos, smallBlind);
			PokerBigBlind(bigBlindPos, bigBlind);
			int num11 = 0;
			// turn uses the same layout as event 270.
			int nextPlayPos2 = (int)turn[num11];
			num11++;
			long nPokerMoney = turn[num11];
			num11++;
			int lastPlayPos2 = (int)turn[num11];
			num11++;
			List<long> list4 = new List<long>();
			List<long> nA = new List<long>();
			list4.Add(turn[num11]);
			num11++;
			// turn[num11 - 1] is the last-action code just read, checked against the same 4, 5 and
			// 6 as in event 270.
			if (turn[num11 - 1] == 4 || turn[num11 - 1] == 5 || turn[num11 - 1] == 6) {
				list4.Add(turn[num11]);
				num11++;
			}

			for (int j = num11; j < turn.Count; j++) {
				nA.Add(turn[j]);
			}

			// isMePlaying is set only when my seat is among the dealt users, which gates the
			// leave-table penalty prompt and the waiting group.
			for (int k = 0; k < listUser.Count; k++) {
				for (int l = 0; l < mArrPokerPlayer.Count; l++) {
					if (((PokerPlayer)mArrPokerPlayer[l]).serverPos == listUser[k] && IsMe(((PokerPlayer)mArrPokerPlayer[l]).username)) {
						isMePlaying = true;
					}
				}
			}

			Debug.Log("poker deal = " + isMePlaying);
			SetOnTurn(nextPlayPos2, lastPlayPos2, list4, nA, nPokerMoney);
			break;
		}

		case 268:
			// The payload must be a GambPlayer, because it is cast directly.
			PokerBuyIn((GambPlayer)kEvent.dataObject);
			break;
		case 267: {
			Debug.Log("SERVICE_POKER_STAND_UP onscene 9");
			CommonVectorValue commonVectorValue = (CommonVectorValue)kEvent.dataObject;
			List<string> lstStringValue = commonVectorValue.lstStringValue;
			string text = lstStringValue[0];
			PokerPlayerStandUp(text);
			// PokerPlayerStandUp has already removed my entry and offered the seats. Only the
			// playing flag is left to clear.
			if (IsMe(text)) {
				isMePlaying = false;
			}

			break;
		}
		case 16: {
			CommonVectorValue commonVectorValue3 = (CommonVectorValue)kEvent.dataObject;
			List<string> lstStringValue3 = commonVectorValue3.lstStringValue;
			// Chat payload: [sender username, text]. A sender with no seat (-1) gets no bubble.
			string senderName = lstStringValue3[0];
			string text2 = lstStringValue3[1];
			int serverPositionFromUsername = GetServerPositionFromUsername(senderName);
			Debug.Log("-------srv 6h pos = " + srv6hPos + "|" + serverPositionFromUsername);
			if (effectPanel != null && serverPositionFromUsername != -1) {
				effectPanel.AddChatToPos(srv6hPos, serverPositionFromUsername, text2);
			}

			break;
		}
		case 7: {
			JoinTableResponse joinTableResponse = (JoinTableResponse)kEvent.dataObject;
			// Only the first parsed player is added. PlayerJoin creates mArrPokerPlayer when it is
			// still null.
			ArrayList arrayList = TablesPokerScene.ParseListPlayer(joinTableResponse);
			if (arrayList.Count > 0) {
				PokerPlayer bp = (PokerPlayer)arrayList[0];
				PlayerJoin(bp);
			}

			break;
		}
		case 8: {
			CommonVectorValue commonVectorValue4 = (CommonVectorValue)kEvent.dataObject;
			List<string> lstStringValue5 = commonVectorValue4.lstStringValue;
			List<long> lstIntValue6 = commonVectorValue4.lstIntValue;
			string text3 = lstStringValue5[0];
			// When the leaver is me, the scene returns to the table list and no seat state
			// changes.
			if (IsMe(text3)) {
				Application.LoadLevel("ScenePokerTables");
				break;
			}

			foreach (PokerPlayer player in mArrPokerPlayer) {
				if (player.username == text3) {
					PlayerLeaveTable(player.serverPos);
					mDeck.ClearCard(player.serverPos);
					// The loop breaks right after Remove, because removing from the ArrayList
					// during foreach would throw on the next step.
					mArrPokerPlayer.Remove(player);
					break;
				}
			}

			break;
		}
		}
	}

	/// <summary>
	/// Coordinates are in a 640-high virtual screen centred at 0; num5 is the gap between four top
	/// avatars 120 wide across the width minus 240. Slots outside the seat range return (0, 0).
	/// </summary>
	public Vector2 getPosOnScreenBySittingPos(int sittingPos) {
		float num = 640f;
		// With a 16:9 camera, num2 is about 1137.8 and num5 about 139.3.
		float num2 = 640f * UICamera.mainCamera.aspect;
		float num3 = 160f;
		float num4 = 120f;
		float num5 = (num2 - 240f - 4f * num4) / 3f;
		int num6 = 70;
		Vector2 result = new Vector2(0f, 0f);
		int num7 = 9;
		// Any maxPlayer other than 5 uses the 9-seat layout here, while other methods use 9 only
		// when maxPlayer is exactly 9.
		if (StaticData.maxPlayer == 5) {
			num7 = 5;
		}

		if (num7 == 9) {
			// Bottom seats use y = -(640 - 70 - 320 - 80) = -170. Top-row seats use y = 640 - 20 -
			// 320 - 80 = 220.
			if (sittingPos == 0) {
				result.x = 0f;
				result.y = 0f - (num - (float)num6 - num / 2f - num3 / 2f);
				Debug.Log("------------------------------POS 0 Y =" + result.y + "|" + num6);
			}
			else if (sittingPos == 1) {
				result.x = -250f;
				result.y = 0f - (num - (float)num6 - num / 2f - num3 / 2f);
			}
			else if (sittingPos == 2) {
				// At 16:9 this puts slot 2 at x ≈ -488.9. Slot 7 is placed 20 further in, at about
				// 468.9.
				result.x = 0f - (num2 - (float)PADDING_TOP - num2 / 2f - num4 / 2f);
				result.y = 0f;
			}
			else if (sittingPos == 3) {
				result.x = 0f - num5 / 2f - num4 - num5 - num4 / 2f;
				result.y = num - (float)PADDING_TOP - num / 2f - num3 / 2f;
			}
			else if (sittingPos == 4) {
				result.x = 0f - num5 / 2f - num4 / 2f;
				result.y = num - (float)PADDING_TOP - num / 2f - num3 / 2f;
			}
			else if (sittingPos == 5) {
				result.x = num5 / 2f + num4 / 2f;
				result.y = num - (float)PADDING_TOP - num / 2f - num3 / 2f;
			}
			else if (sittingPos == 6) {
				result.x = num5 / 2f + num4 + num5 + num4 / 2f;
				result.y = num - (float)PADDING_TOP - num / 2f - num3 / 2f;
			}
			else if (sittingPos == 7) {
				result.x = num2 - (float)PADDING_TOP - num2 / 2f - num4 / 2f - 20f;
				result.y = 0f;
			}
			else if (sittingPos == 8) {
				result.x = 250f;
				result.y = 0f - (num - (float)num6 - num / 2f - num3 / 2f);
			}
		}
		else if (sittingPos == 0) {
			result.x = 0f;
			result.y = 0f - (num - (float)num6 - num / 2f - num3 / 2f);
		}
		else if (sittingPos == 1) {
			result.x = 0f - (num2 - (float)PADDING_TOP - num2 / 2f - num4 / 2f);
			result.y = 0f;
		}
		else if (sittingPos == 2) {
			// In the five-seat layout, slots 2 and 3 sit at ±1.5 times num5, about ±209 at 16:9.
			result.x = 0f - num5 / 2f - num5;
			result.y = num - (float)PADDING_TOP - num / 2f - num3 / 2f;
		}
		else if (sittingPos == 3) {
			result.x = num5 / 2f + num5;
			result.y = num - (float)PADDING_TOP - num / 2f - num3 / 2f;
		}
		else if (sittingPos == 4) {
			result.x = num2 - (float)PADDING_TOP - num2 / 2f - num4 / 2f - 20f;
			result.y = 0f;
		}

		return result;
	}

	public string GetActionName(int action) {
		// Codes outside 1..7 return an empty label, which SetOnTurn then shows as the status.
		switch (action) {
		case 1:
			return "Cược thấp";
		case 2:
			return "Cược cao";
		case 3:
			return "Xem bài";
		case 4:
			return "Theo";
		case 5:
			return "Cược";
		case 6:
			return "Thêm cược";
		case 7:
			return "Bỏ bài";
		default:
			return string.Empty;
		}
	}

	public IEnumerator GetCardTypeOnDealCommon(float delay) {
		yield return new WaitForSeconds(delay);
		// Hand highlighting only runs once five or more cards are known; findMaxType returns the
		// type first, then the cards to mark.
		if (srv6hPos != -1) {
			// The lookup uses srv6hPos, the bottom seat, so the highlight follows my own cards.
			List<int> lstMyCard = mDeck.GetLstMyCard(srv6hPos);
			foreach (int item in lstMyCard) {
				Debug.Log("my card =" + item);
			}

			bool @get = true;
			if (lstMyCard.Count >= 5 && @get) {
				List<int> list = PokerData.findMaxType(lstMyCard);
				// The first element is the hand type and is only logged. Only the cards after it
				// are marked.
				List<int> range = list.GetRange(1, list.Count - 1);
				Debug.Log("resuld count =" + list.Count + " - type= " + list[0]);
				mDeck.SetMyCardSelected(srv6hPos, range);
			}
		}
	}

	public void ButtonHelpClick(GameObject go) {
		// The help panel goes under the left popup anchor. The click does nothing when that anchor
		// is missing.
		GameObject gameObject = GameObject.Find("PanelPopup/AnchorLeft");
		if (!(gameObject == null)) {
			UnityEngine.Object original = Resources.Load("PanelHelpPoker", typeof(UnityEngine.Object));
			NGUITools.AddChild(gameObject, (GameObject)(object)original);
		}
	}

	private void PlayerJoin(PokerPlayer bp) {
		// The list is created on first use, so a join can arrive before any other code has set it
		// up.
		if (mArrPokerPlayer == null) {
			mArrPokerPlayer = new ArrayList();
		}

		mArrPokerPlayer.Add(bp);
		ShowInfoOnAvatar(bp);
	}
}
