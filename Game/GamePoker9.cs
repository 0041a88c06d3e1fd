/*
 * Runs the client side of a poker table with five or nine avatar slots. Start builds the avatar
 * slots, then SetupLayoutPoker reads the table from StaticData, finds the local user's seat,
 * creates the deck and effect panels and picks a waiting message. Afterwards the button callbacks
 * send fold, check, call or raise requests through BemContext's session. Seats are drawn relative
 * to the local user: GetAvatarPokerScreenPosition turns a server seat into an offset from srv6hPos
 * and is handed to the deck and the effect panel as a delegate. Chat and the help button are wired
 * here as well.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using bem.proto;

public class GamePoker9 : GambPokerBase {
	private const int DEPTH_CARD_6h = 10;
	/// <summary>
	/// Depth given to the PanelEffect UIPanel; it is higher than the deck panel's depth of 1, so
	/// NGUI draws effects and chat above the cards.
	/// </summary>
	private const int DEPTH_EFFECT = 11;
	private const int ACTION_SETTING = 5;
	private const int ACTION_TO = 7;
	private const int ACTION_UP_BO = 8;
	private const int ACTION_THEO = 9;

	private bool mTestGame;
	/// <summary>
	/// Table cap copied from StaticData.maxTo in SetupLayoutPoker.
	/// </summary>
	private long mMaxTo;
	private long minNextTo;
	private List<int> mLstCardIdToFlip;
	protected Hashtable startPosOfAvatar = new Hashtable();
	private string mPokerNote;

	public GamePoker9()
	:base() {
		
	}

	public override void Start() {
		base.Start();
		mPokerNote = string.Empty;
		// Avatars are created before SetupLayoutPoker, which goes on to call avatar methods such
		// as HideAllAvatar, ShowInfoOnAvatar and layoutAvatar.
		initLayouAvatar();
		SetupLayoutPoker();

		GameObject goMenu = GameObject.Find("AnchorTopLeft/ButtonMenu");
		GameObject anchorTopLeft = GameObject.Find("AnchorTopLeft");
		GameObject prefabHelp = (GameObject)Resources.Load("ButtonHelp", typeof(UnityEngine.Object));
		GameObject goHelp = NGUITools.AddChild(anchorTopLeft, prefabHelp);
		ButtonBaseScript btnHelp = goHelp.GetComponent<ButtonBaseScript>();
		Vector2 menuPos = goMenu.transform.localPosition;
		// The help button is a child of the same top-left anchor as the menu button and is placed
		// 80 units below it in local coordinates.
		btnHelp.SetPostion(new Vector2(menuPos.x, menuPos.y - 80f));
		btnHelp.callback = new ButtonBaseCallback(ButtonHelpClick);
		Debug.Log("START GAME POKER ");
	}

	public void initStartPosOfAvatar() {
	}

	public override void OnConnectSuccess() {
		base.OnConnectSuccess();
	}

	/// <summary>
	/// Creates one avatar per seat: 5 when StaticData.maxPlayer is 5 and 9 for any other value.
	/// Each is named PREFIX_AVATAR plus its seat index, placed by getPosOnScreenBySittingPos for
	/// that index, and reports clicks to ClickOnAvatar.
	/// </summary>
	private void initLayouAvatar() {
		Debug.Log("------aspect=" + UICamera.mainCamera.aspect);
		int numAvatar = 9;
		if (StaticData.maxPlayer == 5) {
			numAvatar = 5;
		}
		for (int i = 0; i < numAvatar; i++) {
			GameObject panelAvatar = GameObject.Find("PanelAvatar");
			GameObject prefabAvatar = (GameObject)Resources.Load("AvatarPoker", typeof(UnityEngine.Object));
			GameObject goAvatar = NGUITools.AddChild(panelAvatar, prefabAvatar);
			goAvatar.name = PREFIX_AVATAR + i;
			Vector2 pos = getPosOnScreenBySittingPos(i);
			AvatarPokerScript avatar = goAvatar.GetComponent<AvatarPokerScript>();
			avatar.SetCallBack(new AvatarPokerCallback(ClickOnAvatar));
			avatar.MoveTo(pos);
		}
	}

	/// <summary>
	/// Reads table state from StaticData and builds the poker view around it.
	/// </summary>
	private void SetupLayoutPoker() {
		Debug.LogError("------ setup layout for poker");
		mArrPokerPlayer = StaticData.listPlayer;
		mBlind = StaticData.tableBlind;
		// A blind of zero or less falls back to 1000, so the title shows 1000/2000 stakes in that
		// case.
		if (mBlind <= 0) {
			mBlind = 1000;
		}
		mMaxTo = StaticData.maxTo;
		// Without a player list the method stops here, unless mTestGame is set, leaving the deck,
		// effect panel and action buttons uncreated.
		if (mArrPokerPlayer == null && !mTestGame) {
			return;
		}

		// srv6hPos ends as the local user's server seat, or -1 when the user has no seat in the
		// list; if the name appears twice the last match wins.
		srv6hPos = -1;
		if (mArrPokerPlayer != null) {
			foreach (BasePlayer p in mArrPokerPlayer) {
				if (p.username == BemContext.GetInstance().username) {
					srv6hPos = p.serverPos;
				}
			}
		}

		// With no seat the avatars are put into the sit state; a seated user has them hidden, and
		// layoutAvatar is called further down with that seat.
		if (srv6hPos == -1) {
			SetAllAvatarOnSit();
		} else {
			HideAllAvatar();
		}

		// The match counts as started when any listed player has isPlaying set; every player's
		// info is drawn either way.
		matchStarted = false;
		if (mArrPokerPlayer != null) {
			foreach (PokerPlayer p in mArrPokerPlayer) {
				if (p.isPlaying) {
					matchStarted = true;
				}
				ShowInfoOnAvatar(p);
			}
		}

		CreateActionGroup();

		GameObject uiRoot = GameObject.Find("UI Root");
		GameObject panelDeck = NGUITools.AddChild(uiRoot);
		panelDeck.name = "PanelDeck";
		panelDeck.AddComponent<UIPanel>();
		mDeck = panelDeck.AddComponent<PokerDeck>();
		mDeck.GetAvatarPokerScreenPos = new PokerDeck.GetAvatarPokerScreenPositionDelegate(GetAvatarPokerScreenPosition);
		// The deck panel takes depth 1, below the effect panel's DEPTH_EFFECT.
		panelDeck.GetComponent<UIPanel>().depth = 1;
		mDeck.MatchInitCommonPot();

		GameObject panelEffect = NGUITools.AddChild(uiRoot);
		panelEffect.name = "PanelEffect";
		UIPanel effectPanel = panelEffect.AddComponent<UIPanel>();
		effectPanel.depth = DEPTH_EFFECT;
		// The effect panel gets the same seat-to-screen mapping as the deck, so chat and effects
		// line up with the avatars.
		this.effectPanel = panelEffect.AddComponent<EffectPokerPanel>();
		this.effectPanel.getAvatarPokerScreenPos = new EffectPokerPanel.GetAvatarPokerScreenPositionDelegate(GetAvatarPokerScreenPosition);

		mDeck.SetupBlindPot();
		layoutAvatar(srv6hPos);
		UpdateTableInfo();
		Debug.Log("------- Call update table info");

		if (matchStarted) {
			actionButtons.SetActiveGroup(-1);
		}

		// Seated with more than one player gives poker_wait_next_game, seated alone gives
		// poker_wait_player_to_play_next_game, seated during a match gives poker_wait_next_game_2,
		// and unseated gives poker_wait_and_sit. Count is read only when srv6hPos was set from the
		// list, so the list is non-null there.
		if (srv6hPos != -1 && !matchStarted) {
			if (mArrPokerPlayer.Count > 1) {
				AddTopMessage(poker_wait_next_game);
			} else if (mArrPokerPlayer.Count == 1) {
				AddTopMessage(poker_wait_player_to_play_next_game);
			}
		} else if (srv6hPos != -1 && matchStarted) {
			AddTopMessage(poker_wait_next_game_2);
		} else if (srv6hPos == -1) {
			AddTopMessage(poker_wait_and_sit);
		}
	}

	/// <summary>
	/// Debug path reached from action buttons 12 and 1111. It lays out a deck with cards and a pot
	/// for each of StaticData.maxPlayer seats, deals the common cards in a coroutine, and logs what
	/// PokerData.findMaxType returns for a fixed five-card list.
	/// </summary>
	private void TestGame() {
		GameObject uiRoot = GameObject.Find("UI Root");
		GameObject panelDeck = NGUITools.AddChild(uiRoot);
		panelDeck.name = "PanelDeck";
		panelDeck.AddComponent<UIPanel>();
		mDeck = panelDeck.AddComponent<PokerDeck>();
		mDeck.GetAvatarPokerScreenPos = new PokerDeck.GetAvatarPokerScreenPositionDelegate(GetAvatarPokerScreenPosition);
		panelDeck.GetComponent<UIPanel>().depth = 1;
		mDeck.SetupBlindPot();
		mDeck.MatchInitCommonPot();
		for (int i = 0; i < StaticData.maxPlayer; i++) {
			mDeck.PlayerInitCards(srv6hPos, i, false);
			mDeck.PlayerInitPot(srv6hPos, i);
		}
		StartCoroutine(mDeck.MatchInitCommonCards());

		List<int> lstCard = new List<int>();
		lstCard.Add(50);
		lstCard.Add(51);
		lstCard.Add(49);
		lstCard.Add(2);
		lstCard.Add(1);
		List<int> lstMax = PokerData.findMaxType(lstCard);
		foreach (int value in lstMax) {
			Debug.Log("value = " + value);
		}
	}

	/// <summary>
	/// Builds the title bar text from the game title, the table name, mBlind and twice mBlind; e.g.
	/// mBlind 5000 gives 5000 and 10000 before FormatCurrencyAndRoundUp shapes them.
	/// </summary>
	private void UpdateTableInfo() {
		string info = string.Format("{0} - Bàn:{1} - Cược: {2}/{3}",
			RallatorUtil.GetShortGameTitleFromCode(BemContext.GetInstance().currentGameCode),
			StaticData.tableName,
			RallatorUtil.FormatCurrencyAndRoundUp(mBlind, 1000),
			RallatorUtil.FormatCurrencyAndRoundUp(2 * mBlind, 1000));
		SetTableInfo(info);
	}

	/// <summary>
	/// Registers three button groups whose ids ButtonActionClick switches on: group 7 with test
	/// buttons 11 and 12, group 0 with fold 0, call 1 and raise 2, and group 1 with the
	/// check-or-fold 15 and call-any 14 options.
	/// </summary>
	public void CreateActionGroup() {
		ButtonBaseCallback callback = new ButtonBaseCallback(ButtonActionClick);

		List<ActionItem> lstTest = new List<ActionItem>();
		lstTest.Add(new ActionItem(11, "Xoay"));
		lstTest.Add(new ActionItem(12, "Chia bai"));
		actionButtons.AddActionGroup(7, lstTest, callback);

		List<ActionItem> lstTurn = new List<ActionItem>();
		lstTurn.Add(new ActionItem(0, TXT_ACTION_FOLD));
		lstTurn.Add(new ActionItem(1, TXT_ACTION_CALL));
		lstTurn.Add(new ActionItem(2, TXT_ACTION_RAISE));
		actionButtons.AddActionGroup(0, lstTurn, callback);

		List<ActionItem> lstPreAction = new List<ActionItem>();
		lstPreAction.Add(new ActionItem(15, TXT_CHECK_OR_FOLD, true));
		lstPreAction.Add(new ActionItem(14, TXT_CALL_ANY, true));
		actionButtons.AddActionGroup(1, lstPreAction, callback);
	}

	/// <summary>
	/// The base handler runs first, then the matching player record's isReady is updated; GetPlayer
	/// has to find the name for this to work.
	/// </summary>
	protected override void PlayerChangeReadyStatus(string username, bool ready) {
		base.PlayerChangeReadyStatus(username, ready);
		BasePlayer player = GetPlayer(username);
		player.isReady = ready;
	}

	/// <summary>
	/// Clears every blind pot and, only while a match is running, shows one at the client seat of
	/// each player still playing.
	/// </summary>
	private void CheckShowBlindPot() {
		mDeck.HideAllBindPot();
		if (!matchStarted) {
			return;
		}
		foreach (BasePlayer p in mArrPokerPlayer) {
			if (p.isPlaying) {
				mDeck.ShowBlindPot(p.clientPos);
			}
		}
	}

	private void LiengToSelected(long koin) {
		BemContext.GetInstance().session.LiengTo(koin);
	}

	/// <summary>
	/// Button ids come from CreateActionGroup; ids not listed here are ignored.
	/// </summary>
	protected virtual void ButtonActionClick(GameObject goBtn) {
		ButtonBaseScript btn = goBtn.GetComponent<ButtonBaseScript>();
		Debug.Log("------ button action click :" + btn.buttonId);
		switch (btn.buttonId) {
		case 12:
		case 1111:
			TestGame();
			break;
		case 11:
			// Random.Range with int bounds excludes the upper one, so the test layout uses a seat
			// from 0 to 7.
			int sitPos = UnityEngine.Random.Range(0, 8);
			layoutAvatar(sitPos);
			break;
		case 1:
			// The same call button sends a check when actionCallIsCheck is set and a call
			// otherwise.
			if (actionCallIsCheck) {
				BemContext.GetInstance().session.PokerCheck();
			} else {
				BemContext.GetInstance().session.PokerCall();
			}
			HidePanelRaise();
			break;
		case 2:
			// Raise works in two presses. The first press relabels the button OK and either opens
			// the raise panel or, when onRaiseIsAllIn is set, sends an all-in raise at once. The
			// second press, with actionRaiseOrBetIsOk now true, commits through BetOrRaise.
			if (actionRaiseOrBetIsOk) {
				BetOrRaise();
				HidePanelRaise();
			} else {
				actionRaiseOrBetIsOk = true;
				PokerPlayer me = GetPlayer(BemContext.GetInstance().username);
				actionButtons.ChangeActionLabel(0, 2, TXT_ACTION_OK);
				if (onRaiseIsAllIn) {
					PokerPlayer player = GetPlayer(BemContext.GetInstance().username);
					if (player != null) {
						// All-in is pokerMoney minus currentBlind; e.g. pokerMoney 5000 with
						// currentBlind 1000 raises 4000.
						long allIn = player.pokerMoney - player.currentBlind;
						BemContext.GetInstance().session.PokerRaise(allIn);
					}
				} else if (actionRaiseIsBet) {
					// A bet opens the panel with bigBlind as its minimum and a raise uses
					// minRaise; both are capped at the player's pokerMoney.
					ShowPanelRaise(bigBlind, me.pokerMoney, new PanelRaise.HidePanelCallBack(HidePanelRaise));
				} else {
					ShowPanelRaise(minRaise, me.pokerMoney, new PanelRaise.HidePanelCallBack(HidePanelRaise));
				}
			}
			break;
		case 0:
			BemContext.GetInstance().session.PokerFold();
			HidePanelRaise();
			break;
		case 14:
			// Call-any and check-or-fold act as a pair of exclusive checkboxes: toggling one flips
			// its own state and image, then clears the other if it was ticked.
			actionCallAnyChecked = !actionCallAnyChecked;
			if (actionCallAnyChecked) {
				actionButtons.ChangeBgrButton(1, 14, "btn_checked");
			} else {
				actionButtons.ChangeBgrButton(1, 14, "btn_uncheck");
			}
			if (actionCheckOrFoldChecked) {
				actionCheckOrFoldChecked = false;
				actionButtons.ChangeBgrButton(1, 15, "btn_uncheck");
			}
			break;
		case 15:
			actionCheckOrFoldChecked = !actionCheckOrFoldChecked;
			if (actionCheckOrFoldChecked) {
				actionButtons.ChangeBgrButton(1, 15, "btn_checked");
			} else {
				actionButtons.ChangeBgrButton(1, 15, "btn_uncheck");
			}
			if (actionCallAnyChecked) {
				actionCallAnyChecked = false;
				actionButtons.ChangeBgrButton(1, 14, "btn_uncheck");
			}
			break;
		}
	}

	/// <summary>
	/// Waits two seconds before playing the win sound and refreshing the blind pots.
	/// </summary>
	public IEnumerator ShowGameResult(List<GambPlayerResult> arrResult) {
		yield return new WaitForSeconds(2f);
		SoundMng.GetInstance().PlaySoundWin();
		CheckShowBlindPot();
	}

	private IEnumerator FlipCard(List<int> lstCardId, int point) {
		yield return new WaitForSeconds(1f);
	}

	/// <summary>
	/// Maps a hand value to its display title: -1, 1000, 2000 and 3000 have fixed titles, and any
	/// other value becomes the number followed by " điểm", e.g. 7 gives "7 điểm".
	/// </summary>
	private string GetLiengPointTitle(int point) {
		string title = string.Empty;
		switch (point) {
		case -1:
			title = "Úp bỏ";
			break;
		case 1000:
			title = "Ảnh";
			break;
		case 2000:
			title = "Liêng";
			break;
		case 3000:
			title = "Sáp";
			break;
		default:
			title = point + " điểm";
			break;
		}
		return title;
	}

	/// <summary>
	/// Converts a server seat into a seat relative to the given reference seat, then into a screen
	/// position. A negative difference wraps by the table size; e.g. with 9 seats, reference 6 and
	/// seat 2 give -4 + 9 = 5. Only table sizes 9 and 5 wrap, and the parameter srv6hPos is used
	/// rather than the field.
	/// </summary>
	public Vector2 GetAvatarPokerScreenPosition(int srv6hPos, int srvPos) {
		int sitPos = srvPos - srv6hPos;
		if (sitPos < 0) {
			if (StaticData.maxPlayer == 9) {
				sitPos += 9;
			}
			if (StaticData.maxPlayer == 5) {
				sitPos += 5;
			}
		}
		return getPosOnScreenBySittingPos(sitPos);
	}

	/// <summary>
	/// Posts a chat bubble at the local user's avatar. The player list is read from StaticData when
	/// not yet loaded, and srv6hPos is refreshed from the local player's seat. Nothing is shown
	/// when the local user is not in the list.
	/// </summary>
	public override void Player6hChat(string msg) {
		PokerPlayer me = null;
		if (mArrPokerPlayer == null) {
			mArrPokerPlayer = StaticData.listPlayer;
		}
		Debug.Log("-------- mArrPokerPlayer count " + mArrPokerPlayer.Count);
		foreach (PokerPlayer p in mArrPokerPlayer) {
			if (IsMe(p.username)) {
				me = p;
			}
		}
		// Each chat adds one more EffectPokerPanel to "PanelEffect" and points effectPanel at it.
		GameObject panelEffect = GameObject.Find("PanelEffect");
		effectPanel = panelEffect.AddComponent<EffectPokerPanel>();
		effectPanel.getAvatarPokerScreenPos = new EffectPokerPanel.GetAvatarPokerScreenPositionDelegate(GetAvatarPokerScreenPosition);
		if (me != null && IsMe(me.username)) {
			srv6hPos = me.serverPos;
		}
		if (effectPanel != null && me != null) {
			effectPanel.AddChatToPos(srv6hPos, me.serverPos, msg);
		}
	}

	protected override void UpdateBalanceFromServer(long newBalance) {
	}

	/// <summary>
	/// Only a user found in the player list gets the chat input.
	/// </summary>
	public void ButtonChatClick() {
		foreach (PokerPlayer p in mArrPokerPlayer) {
			if (IsMe(p.username)) {
				ShowChatInput();
				return;
			}
		}
	}
}
