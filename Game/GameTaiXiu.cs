/*
 * Runs a dice-betting table scene. Start finds the scene widgets, lays out and collects the
 * betting gates, and reads the player list and phase timings from StaticData. OnDispatch then
 * drives each round from server events: a bet request opens betting with a countdown, game start
 * shakes the bowl and closes betting, and scoring shows the dice, blinks winning gates and later
 * clears the chips. mLstGate is filled once during setup and is shared by every gate lookup and
 * reset. mArrTxPlayer refers to the same ArrayList as StaticData.listPlayer, so joins and leaves
 * change that list too.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using bem.proto;
using System;

public class GameTaiXiu : GambCommon {
	/// <summary>
	/// Defaults only; SetupLayoutTaiXiu overwrites both timings from StaticData.time.
	/// </summary>
	int TIME_WAIT_FOR_BET = 10;
	int TIME_SHAKE = 5;
	protected ArrayList mArrTxPlayer;
	public TaiXiuPlateNBowl mPlateNBowlScript;
	public TaiXiuDeck mDeck;
	/// <summary>
	/// Set when the server confirms one of this player's bets, and cleared when a new betting phase
	/// opens or when scoring arrives.
	/// </summary>
	bool mHasBet = false;

	/// <summary>
	/// Assigned in Start so scene buttons such as GameTaiXiuSubScript can reach the running table.
	/// </summary>
	[HideInInspector]
	public static GameTaiXiu
		mInstance;

	//UI
	public GameObject mGoBoxResult;
	public UILabel mLblBalance;
	public UILabel mLblTotalBet;
	public UILabel mLblTotalPlayer;
	public PanelPlayerTaiXiu mPanelPlayer;
	List< GameObject> mLstGate = new List<GameObject> ();
	bool mGamePlaying = false;
	[HideInInspector]
	public List< TaiXiuLog> mLstTxLog = new List<TaiXiuLog>();

	//Global
	[HideInInspector]
	public bool
		mAllowBetKoin;

	/// <summary>
	/// Ensures the bowl shows a dice result only once per round, whether it comes from scoring or
	/// from the history event; game start resets it.
	/// </summary>
	private bool mShowViResult = false;

	public override void Start ()
	{
		base.Start ();
		mInstance = this;

		// Only the plate-and-bowl panel is checked for absence; the Find calls below assume their
		// objects exist.
		if (GameObject.Find ("PanelPlateAndBowl") != null) {
			mPlateNBowlScript = GameObject.Find ("PanelPlateAndBowl").GetComponent<TaiXiuPlateNBowl> ();
			mPlateNBowlScript.Hide (false);
		}

		mDeck = GameObject.Find ("PanelDeck").GetComponent<TaiXiuDeck> ();

		mLblTotalBet = GameObject.Find ("LblTotalKoinBet").GetComponent<UILabel> ();
		mLblBalance = GameObject.Find ("LblBalance").GetComponent<UILabel> ();
		mLblTotalPlayer = GameObject.Find ("ButtonPlayers/LblNumber").GetComponent<UILabel> ();
		mPanelPlayer = GameObject.Find ("PanelPlayers").GetComponent<PanelPlayerTaiXiu> ();

		GameObject goTextRound = GameObject.Find ("LblTableName");
		goTextRound.GetComponent<UILabel> ().text = "Bàn số: " + StaticData.tableName;

		UpdateBalance (BemContext.GetInstance ().balance);
		UpdateTotalBet (0);

		mDeck.HideTime ();
		mDeck.SetMinBlind (StaticData.tableBlind);

		mGoBoxResult = GameObject.Find("BoxResult");

		SetupLayoutTaiXiu ();
		// Values of -1 map to empty sprite names, so all three dice images start cleared.
		ShowResult (new int[]{ -1, -1, -1 });
	}

	public void UpdateBalance(long koin)
	{
		mLblBalance.text = RallatorUtil.FormatCurrency (koin);
		BemContext.GetInstance ().balance = koin;
	}

	public void UpdateTotalBet(long koin)
	{
		mLblTotalBet.text = RallatorUtil.FormatCurrency (koin);
	}

	/// <summary>
	/// Expects three values. Each value from 1 to 6 becomes a "TaiXiu/dice_N" resource path, and
	/// any other value clears that die; for example, {3, -1, 6} shows dice 3, a blank, and dice 6.
	/// </summary>
	public void ShowResult(int[] result)
	{
		string[] spName = new string[3];

		for (int i = 0; i < result.Length; i++) {
			string sName = "TaiXiu/";
			int val = result [i];
			if (val == 1)
				sName += "dice_1";
			else if (val == 2)
				sName += "dice_2";
			else if (val == 3)
				sName += "dice_3";
			else if (val == 4)
				sName += "dice_4";
			else if (val == 5)
				sName += "dice_5";
			else if (val == 6)
				sName += "dice_6";
			else
				sName = string.Empty;
			spName [i] = sName;
		}
		for (int i = 1; i <= 3; i++) {
			string sprName = spName [i - 1];

			// The dice images are the children Dice1 to Dice3 under BoxResult, matched to result
			// positions 0 to 2.
			UI2DSprite uiSprite =  this.mGoBoxResult.transform.Find ("Dice" + i).GetComponent<UI2DSprite> ();

			if (sprName != string.Empty) {
				uiSprite.sprite2D = Resources.Load<Sprite> (sprName);
			} else {
				uiSprite.sprite2D = null;
			}

		}

	}

	void SetupLayoutTaiXiu() {
		//list player
		mArrTxPlayer = StaticData.listPlayer;
		UpdateNumPlayer ();
		mGamePlaying = false;
		if (mArrTxPlayer != null) {
			foreach (BasePlayer player in mArrTxPlayer) {
				if (player.isPlaying) {
					mGamePlaying = true;
				}
			}
		}
		if (mGamePlaying) {
			ShowPanelMarqueeText ("Ván mới sẽ bắt đầu sau ít giây");
		} else {
			ShowPanelMarqueeText ("Ván chơi sẽ bắt đầu sau ít giây");
		}

		long time = StaticData.time;

		// StaticData.time packs two durations: 1005 gives a shake of 5 and a betting wait of 10.
		TIME_SHAKE = (int)(time % 100);
		TIME_WAIT_FOR_BET = (int)time / 100;
		
		//Layouts
		GameObject group2Diff = GameObject.Find ("Group2Diff");
		// Group2Diff is inset 30 units on each side; GroupNumber spans the full width.
		LayoutGroupGate (group2Diff, 30);
		GameObject groupNumber = GameObject.Find ("GroupNumber");
		LayoutGroupGate (groupNumber, 0);
		GameObject group1 = GameObject.Find ("Group1");
		GameObject groupMid = GameObject.Find ("GroupMid");
		GameObject groupGateLeft = GameObject.Find ("GroupGateLeft");
		GameObject groupGateRight = GameObject.Find ("GroupGateRight");
		// Only direct children that carry a GateTaiXiuScript are added, and all six groups are
		// merged into one list.
		ReadListGate (group2Diff);
		ReadListGate (groupNumber);
		ReadListGate (group1);
		ReadListGate (groupMid);
		ReadListGate (groupGateLeft);
		ReadListGate (groupGateRight);
		ResetGate ();
	}

	void ResetGate() {
		foreach (GameObject go in mLstGate) {
			GateTaiXiuScript script = go.GetComponent<GateTaiXiuScript> ();
			if (script != null) {
				script.ResetKoin ();
			}
		}
	}

	void ReadListGate(GameObject goGroup) {
		foreach (Transform goTransform in goGroup.transform) {
			if (goTransform.GetComponent<GateTaiXiuScript>() != null) {
				mLstGate.Add (goTransform.gameObject);
			}
		}
	}

	public void AddKoinToGate(long koin, int gateId) {
		foreach (GameObject go in mLstGate) {
			GateTaiXiuScript script = go.GetComponent<GateTaiXiuScript> ();
			if (script.mGateId == gateId) {
				script.AddKoin (koin);
				break;
			}
		}
	}

	/// <summary>
	/// Spreads the children evenly across the camera width (640 × aspect), assuming every child has
	/// the first child's size. With aspect 16:9, padding 30 and four 200-wide gates: wCamera ≈
	/// 1137.8, xPad ≈ 92.6, and the x positions are about -438.9, -146.3, 146.3 and 438.9. With one
	/// child, xPad divides by zero, but it is only added after that child has been placed at the
	/// left edge.
	/// </summary>
	void LayoutGroupGate(GameObject goGroup, float paddingLR = 0) {
		int widgetCount = goGroup.transform.childCount;
		if (widgetCount == 0)
			return;
		GameObject goWidget = goGroup.transform.GetChild (0).gameObject;
		GateTaiXiuScript script = goWidget.GetComponent<GateTaiXiuScript> ();
		
		if (script == null)
			return;
		float wCamera = 640 * UICamera.mainCamera.aspect;
		Vector2 sizeWidget = script.GetSize ();
		float wReal = wCamera - 2 * paddingLR;
		float wTotalWidget = widgetCount * sizeWidget.x;
		float xPad = (wReal - wTotalWidget) / (widgetCount - 1);
		
		float xBegin = -wCamera /2 + paddingLR + sizeWidget.x/2;
		for (int i = 0; i < widgetCount; i++) {
			GameObject goSub = goGroup.transform.GetChild(i).gameObject;
			Vector2 positionSub = goSub.transform.localPosition;
			goSub.transform.localPosition = new Vector2(xBegin, positionSub.y);
			xBegin += sizeWidget.x + xPad;
		}
	}

	public GameObject GetGateById(int gateId) {
		foreach (GameObject go in mLstGate) {
			if (go.GetComponent<GateTaiXiuScript>().mGateId == gateId) {
				return go;
			}
		}
		return null;
	}

	/// <summary>
	/// The base handler runs first, then only the events listed below are handled here.
	/// </summary>
	public override void OnDispatch (KEvent kEvent)
	{
		base.OnDispatch (kEvent);

		switch (kEvent.eventId) {
		case BemConstants.EVENT_UPDATE_BALANCE_IN_GAME:
			CommonVectorValue vecRespond = (CommonVectorValue)kEvent.dataObject;
			List<long> lstInt = vecRespond.lstIntValue;
			List<string> lstString = vecRespond.lstStringValue;
			// Layout: ints are [serverPos, balance] and strings are [username]. Only serverPos 0
			// updates the cached player balance.
			long serverPos = lstInt [0];
			long balance = lstInt [1];
			string username = lstString [0];
			if (serverPos == 0) {
				foreach (BasePlayer player in mArrTxPlayer) {
					if (username.Equals (player.username)) {
						player.balance = balance;
					}
				}
			}
			break;
		case BemConstants.EVENT_HELP_GAME:
			CommonString chatRespond = (CommonString)kEvent.dataObject;
			string chatContent = chatRespond.value;
			ShowGameHelpBox (chatContent);
			break;
		case BemConstants.EVENT_JOIN_TABLE_DONE:
			JoinTableResponse respondJoinTable = (JoinTableResponse)kEvent.dataObject;
			ArrayList arrPlayer = TablesScene.ParseListPlayer (respondJoinTable);
			// Only the first parsed player is appended to the shared list.
			if (arrPlayer.Count > 0) {
				BasePlayer firstInfo = (BasePlayer)arrPlayer [0]; 
				mArrTxPlayer.Add (firstInfo);
			}
			UpdateNumPlayer ();
			break;
		case BemConstants.EVENT_XOCDIA_DAT_CUA:
			CommonVectorValue vecBetRespond = (CommonVectorValue)kEvent.dataObject;
			List<long> lstIntBet = vecBetRespond.lstIntValue;
			// Layout: [serverPos, new balance, gate id, koin pressed, gate total now, user total
			// bet].
			int serverPosBet = (int)lstIntBet [0];
			long balanceBet = lstIntBet [1];
			int gateIdBet = (int)lstIntBet [2];
			long koinPressed = lstIntBet [3];
			long koinGateBetTotalNow = lstIntBet [4];
			long koinTotalUserBet = lstIntBet [5];
			string userNameBet = GetUserNameFromServerPos (serverPosBet);
			// Bets from other players do not change this screen.
			if (IsMe (userNameBet)) {
				mHasBet = true;
				mNeedToRegisterLeaveTable = true;

				UpdateBalance (balanceBet);
				UpdateTotalBet (koinTotalUserBet);

				GameObject goGateBet = GetGateById (gateIdBet);
				if (goGateBet != null) {
					GateTaiXiuScript script = goGateBet.GetComponent<GateTaiXiuScript> ();
					// A pressed amount of 0 means the gate was cleared. Otherwise the animation
					// uses the gate's running total, not the amount pressed.
					if (koinPressed == 0) {
						script.ResetKoin ();
						mDeck.ClearChipAtGate (script.mGateId);
					} else {
						long koinAdd = koinGateBetTotalNow;
						Debug.Log ("--- koin add: " + koinAdd);
						if (koinAdd > 0)
							mDeck.MakeKoinBetFly (gateIdBet, goGateBet, koinAdd);
					}
				}
			}
			break;
		// The betting phase returns the bowl to its start point, starts the countdown and allows
		// bets.
		case BemConstants.EVENT_XOCDIA_REQ_DAT_CUA:
			Debug.Log ("------- Request dat cua");
			mHasBet = false;
			mPlateNBowlScript.MoveBowlToInitPoint ();
			mDeck.RunTime ("Đặt cửa", TIME_WAIT_FOR_BET);
			mAllowBetKoin = true;
			mPlateNBowlScript.Hide (true);
			break;
		// The shake phase starts the shake countdown and closes betting.
		case BemConstants.EVENT_GAME_STARTED:
			Debug.Log ("------- Game start");
			mPlateNBowlScript.ShowThenShake ();
			mDeck.RunTime ("Lắc", TIME_SHAKE);
			mAllowBetKoin = false;
			mShowViResult = false;
			mNeedToRegisterLeaveTable = true;
			break;
		// The result entry for this player supplies the dice, winnings, balance and winning gate
		// ids (lstCardId). Balance and gate blinking follow after 1.5 s, chip clearing after 3.7
		// s, and leaving after 4.5 s if it was requested. If this player has no entry, the bowl
		// result is not set.
		case BemConstants.EVENT_TINH_DIEM:
			Debug.Log ("------- Game tinh diem");
			mDeck.HideTime ();
			GambResultResponse respone = (GambResultResponse)kEvent.dataObject;
			int diceResult = 0;
			mNeedToRegisterLeaveTable = false;
			mHasBet = false;
			foreach (GambPlayerResult r in respone.lstResult) {
				if (IsMe (r.username)) {
					long balanceCheck = r.balance;
					long winKoin = r.money;
					diceResult = r.point;
					if (! mShowViResult) {
						mPlateNBowlScript.SetResult (RallatorUtil.GetDiceValueFromInt (diceResult));
						mShowViResult = true;
					}
					var lstGateId = r.lstCardId;
					StartCoroutine (DelayShowWinGate (1.5f, lstGateId, winKoin, balanceCheck));
					StartCoroutine (DelayClearChip (3.7f));
					break;
				}
			}
			if (mRegToLeaveTable) {
				StartCoroutine (DelayLeaveTable (4.5f));
			}
			break;
		case BemConstants.EVENT_XOCDIA_KETQUA:
			CommonVectorValue gameTxLog = (CommonVectorValue)kEvent.dataObject;
			List<long> lstResultInt = gameTxLog.lstIntValue;
			
			mLstTxLog.Clear ();
			
			int cnt = 0;
			// The history is read backwards, so log index 0 holds the last server entry. The bowl
			// fallback below uses that same entry.
			for (int i = lstResultInt.Count - 1; i >= 0; i--) {
				int diceValue = (int)lstResultInt [i];
				int[] arrDiceValue = RallatorUtil.GetDiceValueFromInt (diceValue);
				TaiXiuLog log = new TaiXiuLog (cnt, arrDiceValue);
				mLstTxLog.Add (log);

				cnt++;
			}

			if (! mShowViResult && lstResultInt.Count > 0) {
				mPlateNBowlScript.SetResult (RallatorUtil.GetDiceValueFromInt ((int)lstResultInt [lstResultInt.Count - 1]));
				mShowViResult = true;
			}
			Debug.Log ("------ xoc dia ket qua:" + mLstTxLog.Count);
			break;
		case BemConstants.EVENT_LEAVE_TABLE_DONE:
			Debug.Log ("-------- Leave table");
			CommonVectorValue vecResp = (CommonVectorValue)kEvent.dataObject;
			List<long> lstIntLeave = vecResp.lstIntValue;
			List<string> lstStringLeave = vecResp.lstStringValue;
			// Unlike the other events, the server position is at int index 1 here.
			int serverPosLeave = (int)lstIntLeave [1];
			string userNameLeave = GetUserNameFromServerPos (serverPosLeave);
			if (IsMe (userNameLeave)) {
				Application.LoadLevel ("SceneTables");
			} else {
				foreach (BasePlayer pl in mArrTxPlayer) {
					if (pl.username == userNameLeave) {
						// The break leaves the loop right after Remove, because continuing to
						// enumerate an ArrayList after changing it would throw.
						mArrTxPlayer.Remove (pl);
						break;
					}
				}
				UpdateNumPlayer ();
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// The delay lets the win and chip animations play before the table is left.
	/// </summary>
	IEnumerator DelayLeaveTable(float delay) {
		yield return new WaitForSeconds (delay);
		BemContext.GetInstance ().session.LeaveTable ();
		Application.LoadLevel ("SceneTables");
	}

	void UpdateNumPlayer() {
		int num = 0;
		if (mArrTxPlayer != null) {
			num = mArrTxPlayer.Count;
		}
		mLblTotalPlayer.text = num + "";
	}

	/// <summary>
	/// Applies the final balance, animates any payout, and blinks each gate whose id is in the
	/// winning list.
	/// </summary>
	IEnumerator DelayShowWinGate (float delay, List<int> lstGateId, long winKoin, long balance) {
		yield return new WaitForSeconds (delay);
		
		UpdateBalance (balance);
		if (winKoin > 0) {
			SoundMng.GetInstance ().PlaySoundKoinPourOut ();
			mDeck.FlyKoin (winKoin);
		}
		foreach (GameObject go in mLstGate) {
			GateTaiXiuScript script = go.GetComponent<GateTaiXiuScript> ();
			if (script != null && lstGateId.Contains (script.mGateId)) {
				script.Blink (1);
			}
		}
	}

	/// <summary>
	/// Resets the chips, the total-bet label and every gate's koin so the next round starts empty.
	/// </summary>
	IEnumerator DelayClearChip(float delay) {
		yield return new WaitForSeconds (delay);
		
		mDeck.ClearAllChip ();
		
		UpdateTotalBet (0);
		foreach (GameObject go in mLstGate) {
			GateTaiXiuScript script = go.GetComponent<GateTaiXiuScript> ();
			if (script != null) {
				script.ResetKoin ();
			}
		}
	}

	/// <summary>
	/// Returns an empty string when no player has that position.
	/// </summary>
	string GetUserNameFromServerPos(int serverPos) {
		foreach (BasePlayer player in mArrTxPlayer) {
			if (player.serverPos == serverPos) {
				return player.username;
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Copies the untyped ArrayList into a typed list for the panel.
	/// </summary>
	public void ButtonPlayersClick() {
		if (mPanelPlayer != null && mArrTxPlayer != null) {
			List<BasePlayer> lstPlayer = new List<BasePlayer>();
			foreach (BasePlayer p in mArrTxPlayer) {
				lstPlayer.Add(p);
			}

			mPanelPlayer.ShowPanel();
			mPanelPlayer.ShowLog(lstPlayer);
		}
	}

	#region implemented abstract members of GambCommon
	public override void Player6hChat (string msg)
	{

	}

	protected override void UpdateBalanceFromServer (long newBalance)
	{

	}

	/// <summary>
	/// Leaves the table and loads the tables scene at once, without the scoring delay.
	/// </summary>
	protected override void ProcessRequestLeaveTable ()
	{
		BemContext.GetInstance ().session.LeaveTable ();
		Application.LoadLevel ("SceneTables");
	}
	#endregion

	/// <summary>
	/// One history entry. index is its position in the reversed history, where 0 is the latest.
	/// </summary>
	public class TaiXiuLog {
		public int index;
		public int[] diceValue;
		public TaiXiuLog(int idx, int[] value) {
			index = idx;
			diceValue = value;
		}
	}
}
