/*
 * Shows the lobby list of tables for the current game and lets the player join one, by click,
 * password, quick play or accepted invite. Start wires the scroll callback and the cell pool, then
 * ReloadListTable clears state and asks the session for tables, which arrive in chunks through
 * OnDispatch and are appended to mLstGameTable and laid out. The first and last tables sit on two
 * dedicated cells, while pooled cells show the rows between and ScrollUpdate hides or shows them
 * as the view scrolls. Sorting reorders mLstGameTable in place and redraws through ShowListTable.
 * A join reply ends in DoJoinTable, which copies the table state into StaticData and loads the
 * game scene.
 */
using UnityEngine;
using bem.proto;
using System.Collections;
using System.Collections.Generic;

public class TablesPokerScene : BaseScene{
	#region Constant
	/// <summary>
	/// Row pitch: each row sits H_CELL below the previous one, and ScrollUpdate also uses it as the
	/// extent of a row when testing visibility.
	/// </summary>
	private const float H_CELL =110f;
	#endregion
	
	#region Local variables
	/// <summary>
	/// Set once the first-row cell is filled, so later chunks do not refill it; ReloadListTable
	/// clears it.
	/// </summary>
	private bool initFirst = false;
	/// <summary>
	/// Tables accumulated across all chunk replies, in row order; index 0 and the last index map to
	/// the dedicated cells.
	/// </summary>
	List<GambTable> mLstGameTable = new List<GambTable>();
	TablePokerCellPool mCellPool = new TablePokerCellPool();
	
	/// <summary>
	/// Each sort reads its flag and then flips it, so repeated clicks alternate between ascending
	/// and descending.
	/// </summary>
	private bool mSortByIdAscending = true;
	private bool mSortByBlindAscending = true;
	private bool mSortByStatusAscending = true;
	
	/// <summary>
	/// Guards the append-and-layout step for received table chunks in OnDispatch.
	/// </summary>
	private object objLock = new Object();
	/// <summary>
	/// Maps an invited table id to the password sent with the invite, or an empty string, for
	/// ConfirmCallback to read.
	/// </summary>
	Hashtable passForInvite = new Hashtable();
	/// <summary>
	/// Id of the last clicked table, kept so the password panel callback joins that same table.
	/// </summary>
	private int mTableId = -1;
	#endregion
	
	// scene
	public override void Start ()
	{
		base.Start();
		
		// scroll view
		GameObject goScroll = GameObject.Find("Scroll View");
		UIScrollView scrollView = goScroll.GetComponent<UIScrollView>();
		scrollView.mUpdateScrollCallback = new UIScrollView.UpdateScrollDelegate(ScrollUpdate);
				
		ButtonBaseCallback bbCallback = new ButtonBaseCallback(TableCellClick);
		// Every pooled cell reports clicks to TableCellClick.
		mCellPool.Init(goScroll, 10, bbCallback);
		
		// build list table		
		ReloadListTable ();
		
		// The flag is cleared before the toast so the message appears only once.
		if (StaticData.isKicked) {
			StaticData.isKicked = false;
			ShowToastMessage("Bạn bị kick khỏi bàn");
		}
		
		// update label
		GameObject goLabelGame = GameObject.Find("AnchorTopLeft/Label Game");
		goLabelGame.GetComponent<UILabel>().text = RallatorUtil.GetGameTitleFromCode(BemContext.GetInstance().currentGameCode);
		
		StaticData.kEventTimePlay = null;
		
		// call to update balance
		BemContext.GetInstance().session.UpdateBalance();

		string gameCode = BemContext.GetInstance().currentGameCode;
		
		GameObject objHelpBtn = 	GameObject.Find("AnchorTopRight/ButtonHelp");
		
		// The help button stays visible only for the "poker" game code.
		if (BemContext.GetInstance().currentGameCode != "poker") {
			objHelpBtn.SetActive(false);	
		}
			
	}
	
	public void ReloadListTable ()
	{		
		// Replies are appended to the list, so clearing it and initFirst before the request keeps
		// a refresh from duplicating rows.
		initFirst = false;
		mLstGameTable.Clear();
		mCellPool.Reset();
		BemContext.GetInstance().session.RequestTablePartByPart(BemContext.GetInstance().currentGameCode);
	}
	
	/// <summary>
	/// Row n spans xCell = n*H_CELL to xCell+H_CELL, shifted by -yScroll; it is hidden when that
	/// span ends above -100 or starts past 640. Example: at yScroll 0, row 5 starts at 550 and is
	/// shown, row 6 starts at 660 and is hidden.
	/// </summary>
	public void ScrollUpdate(float xScroll, float yScroll) {
		float maxWidth = 640f;
		float hCell = H_CELL;
		float xCell = 0f;
		int cellIdx = 0;
		float yClipScroll = yScroll;
		
		GameObject goScroll = GameObject.Find("Scroll View");
		UIPanel panelClip = goScroll.GetComponent<UIPanel>();
		float panelClipH = panelClip.GetViewSize().y;
		float sizeCellSpear = -56f;
		// Top row sits half a row below the top of the clipped view, plus a -56 offset; with a 600
		// high view: 300 - 55 - 56 = 189.
		float firstYCell = panelClipH / 2 - H_CELL/2 + sizeCellSpear;
		
		float yCell = firstYCell;
		float xScrollPos = 0;
		
		foreach (GambTable gt in mLstGameTable) {
			float maxX = (xCell + hCell - yClipScroll);
			float minX = (xCell - yClipScroll);
			
			// First and last rows use the dedicated cells, which this method never hides.
			if (cellIdx != 0 && cellIdx != (mLstGameTable.Count - 1)) {
				// hide all cell are out of screen
				if (maxX < -100f || minX > maxWidth) {
					mCellPool.HideCell(cellIdx);
				}
				else {
					mCellPool.ShowCell(cellIdx, gt, xScrollPos, yCell);
				}
			}
			
			xCell += hCell;
			yCell -= H_CELL;
			cellIdx ++;
		}
	}
	
	protected override void OnKeyBack() {
		ButtonBackClick();
	}
	
	public void ButtonBackClick() {
		BemContext.GetInstance().session.LeaveRoom();
		Application.LoadLevel("SceneGames");
	}
	
	public void ButtonRefreshClick() {
		ReloadListTable();
	}
	
	public void ButtonQuickPlayClick() {
		ShowDelayLoadingBox();
		BemContext.GetInstance().session.JoinRandomTable();
	}
	
	public void ButtonGoToTableClick () {
		GameObject goUIRoot = GameObject.Find("UI Root");
		if (goUIRoot == null) return;
		
		Object obj = Resources.Load("PanelGoTable", typeof(Object));			
		GameObject goLogin = NGUITools.AddChild(goUIRoot, (GameObject)obj);
		PanelGoTable panelSignIn = goLogin.GetComponent<PanelGoTable>();
		panelSignIn.mScene = this;
	}
	
	public void ButtonCreateTableClick() {
		GameObject goUIRoot = GameObject.Find("UI Root");
		if (goUIRoot == null) return;
		
		Object obj = Resources.Load("PanelCreateTable", typeof(Object));			
		GameObject goLogin = NGUITools.AddChild(goUIRoot, (GameObject)obj);
		PanelCreateTable panelSignIn = goLogin.GetComponent<PanelCreateTable>();
		List<long> lstBlind = RallatorUtil.GetListBlind();
		panelSignIn.SetSliderFixedValue(lstBlind);
	}
	
	public void ShowListTable() {
		// With no tables there is nothing to bind, and indexing the list below would fail.
		if (mLstGameTable.Count == 0) return;


		// After a sort the first and last tables may differ, so both dedicated cells are rebound;
		// the pool is reset and middle rows are laid out again at the current scroll position.
		mCellPool.mGoCellFirst.GetComponent<CellGambPokerTable>().SetTableInfo(mLstGameTable[0]);
		mCellPool.mGoCellLast.GetComponent<CellGambPokerTable>().SetTableInfo(mLstGameTable[mLstGameTable.Count-1]);	
    		
		GameObject goScroll = GameObject.Find("Scroll View");
		mCellPool.Reset();
		ScrollUpdate(0, goScroll.transform.localPosition.y);
	}
	
	public void SortById() {
	
		mLstGameTable.Sort(delegate(GambTable x, GambTable y) {
			int compare = 0;
			if (mSortByIdAscending) {
				// Ids are compared by subtraction; the flag picks the direction.
				compare = x.id - y.id;
			}
			else {
				compare = y.id - x.id;
			}
			return compare;
		});
		
		mSortByIdAscending = !mSortByIdAscending;
		ShowListTable();
	}

	public void SortByBlind() {

		mLstGameTable.Sort(delegate(GambTable x, GambTable y) {
			int compare = 0;
			// Equal blinds return 0, and List.Sort is not stable, so such tables keep no
			// guaranteed relative order.
			if (x.blind > y.blind) {
				compare = mSortByBlindAscending ? 1 : -1;
			}
			else if (x.blind < y.blind) {
				compare = mSortByBlindAscending ? -1 : 1;
			}
			
			return compare;
		});
		
		mSortByBlindAscending = !mSortByBlindAscending;
		ShowListTable();
	}
	
	/// <summary>
	/// Scores each table as locked 100, empty 50, full 10, playing 2, plus 1 for the higher id;
	/// ascending puts low scores first. Example: unlocked table id 5 with 3 of 9 seats and a game
	/// running scores 3, a locked empty table id 3 scores 150, so the first sorts ahead.
	/// </summary>
	public void SortByStatus() {
		int pointPwd = 100;
		int pointEmpty = 50;
		int pointFull = 10;
		int pointPlaying = 2;
		int pointIdx = 1;
	
		mLstGameTable.Sort(delegate(GambTable tblInfo1, GambTable tblInfo2) {
			int compare = 0;
			int point1 = 0, point2 = 0;

		
			if (tblInfo1.isLocked == 1) 			point1 += pointPwd;
			if (tblInfo1.isPlaying == 1) 			point1 += pointPlaying;
			// A table with maxPlayer 0 and no players counts as both full and empty, scoring 60.
			if (tblInfo1.numPlayer >= tblInfo1.maxPlayer) 	point1 += pointFull;
			if (tblInfo1.numPlayer == 0) 	point1 += pointEmpty;
			
			if (tblInfo2.isLocked == 1) 			point2 += pointPwd;
			if (tblInfo2.isPlaying == 1) 			point2 += pointPlaying;
			if (tblInfo2.numPlayer >= tblInfo2.maxPlayer) 	point2 += pointFull;
			if (tblInfo2.numPlayer == 0) 	point2 += pointEmpty;
			
			// The single tie-break point goes to the higher id; when ids are equal neither table
			// gets it, so two identical tables compare as 0.
			if (tblInfo1.id > tblInfo2.id) point1 += pointIdx;
			else if (tblInfo1.id < tblInfo2.id) point2 += pointIdx;
			
			if (point1 > point2) {
				compare = mSortByStatusAscending ? 1 : -1;
			}
			else if (point1 < point2) {
				compare = mSortByStatusAscending ? -1 : 1;
			}	

			return compare;
		});
		
		mSortByStatusAscending = !mSortByStatusAscending;
		ShowListTable();
	}
	
	public override void OnDispatch (KEvent kEvent) {
		
		base.OnDispatch(kEvent);
		switch (kEvent.eventId) {
			
		case BemConstants.EVENT_SET_QUICK_PLAY: {
			CommonVectorValue vectorValue = (CommonVectorValue) kEvent.dataObject;
			Debug.Log("-------- QUICK PLAY FROM TABLES SCEE");
			List<long> lstIntValue = vectorValue.lstIntValue;
			// The int list carries the mode at index 0 and the per-turn wait in seconds at index
			// 1; the message shows the wait.
			long mode = lstIntValue[0];
			long waitTimeout = lstIntValue[1];
			if (mode == 1) {
				ShowPanelMarqueeText(string.Format("Bàn thiết lập ở chế độ chơi nhanh, thời gian chờ mỗi lượt là {0} giây", waitTimeout));
			}
			else {
				ShowPanelMarqueeText(string.Format("Bàn thiết lập ở chế độ chơi nhanh, thời gian chờ mỗi lượt là {0} giây", waitTimeout));
			}
		}
		break;
		
		case BemConstants.EVENT_INVITE_RECEIVED: {
			CommonVectorValue vectorValue = (CommonVectorValue) kEvent.dataObject;
			List<long> lstIntValue = vectorValue.lstIntValue;
			List<string> lstStringValue = vectorValue.lstStringValue;
			
			// String layout: index 0 user name, 1 inviter shown in the box, 3 optional password;
			// fewer than four strings means no password.
			string inviteName = lstStringValue[1];
			string userName	= lstStringValue[0];
			string pass = string.Empty;
			if (lstStringValue.Count >= 4) {
				pass = lstStringValue[3];
			}	
			int tableIdInvite = (int) lstIntValue[0];
			// A newer invite to the same table overwrites the stored password.
			if (!passForInvite.ContainsKey(tableIdInvite)) {
				passForInvite.Add(tableIdInvite, pass);
			} else {
				passForInvite[tableIdInvite] = pass;
			}
			 
			Debug.Log("-- Invite " + inviteName + ":" + tableIdInvite);
			
			ConfirmBoxCallback callback = new ConfirmBoxCallback(ConfirmCallback);
			// The table id doubles as the box id, so ConfirmCallback receives it back as boxId.
			ShowConfirmBox(tableIdInvite, callback, inviteName);
		}
		break;
		
		case BemConstants.EVENT_RANDOM_TABLE_RECIEVED: {
			CommonInt commonInt	= (CommonInt)kEvent.dataObject;
			int tableId = (int) commonInt.value;
			// Reply to JoinRandomTable from quick play; the chosen table is joined by id.
			BemContext.GetInstance().session.JoinTable(tableId);
		}break;
			
		case BemConstants.EVENT_LIST_ROOM_TABLE_RECEIVED:
			lock (objLock)
			{
				
				ListGambTableResponse gambtableProto = (ListGambTableResponse) kEvent.dataObject;
				GameObject goScroll = GameObject.Find("Scroll View");
				UIPanel panelClip = goScroll.GetComponent<UIPanel>();
				float panelClipH = panelClip.GetViewSize().y;
				float halfH = panelClipH / 2;
				
				float fixH = -56f;
				float yFirstCell = + (halfH - H_CELL/2) + fixH;
				float yCell = yFirstCell;
				float xScrollPos = 0;
		
				int index = 0;
				// Each chunk is appended and then every accumulated table is laid out again.
				// Example: a 3-table chunk puts table 0 on the first cell, 1 in the pool and 2 on
				// the last cell; a later 2-table chunk moves table 2 into pool slot 2 and puts
				// table 4 on the last cell.
				mLstGameTable.AddRange(gambtableProto.lstTable);

				foreach (GambTable gt in mLstGameTable) {
					if (index == 0) {
						if (!initFirst) {
							GameObject goCell = mCellPool.mGoCellFirst;
							goCell.SetActive(true);
							CellGambPokerTable cellTable = goCell.GetComponent<CellGambPokerTable>();
							cellTable.SetTableInfo(gt);
							cellTable.SetPostion( new Vector2(xScrollPos, yCell));
							initFirst = true;
						}
					} else if (index == mLstGameTable.Count-1) {
						GameObject goCell = mCellPool.mGoCellLast;
						goCell.SetActive(true);
						CellGambPokerTable cellTable = goCell.GetComponent<CellGambPokerTable>();
						cellTable.SetTableInfo(gt);
						cellTable.SetPostion( new Vector2(xScrollPos, yCell));
					} else {
						mCellPool.ShowCell(index, gt, xScrollPos, yCell);
					}
					// Rows stack downward in one column; x stays 0.
					yCell -= H_CELL;
					index ++;
						
					
				}
			}
			break;
			
		case BemConstants.EVENT_JOIN_TABLE_DONE:
			{
				JoinTableResponse proto = (JoinTableResponse) (kEvent.dataObject);
				// A join from the lobby is never a resume.
				DoJoinTable(proto, false);
	
			}
			break;
		}
	}
	
	public void TableCellClick(GameObject goTableCell) {
		GambTable gambTable = goTableCell.GetComponent<CellGambPokerTable>().tableProto;
		mTableId = gambTable.id;
		// isLocked 1 means a password is needed; the panel hands the typed text to
		// TablePasswordInput.
		if (gambTable.isLocked != 1) {
			ShowDelayLoadingBox();
			BemContext.GetInstance().session.JoinTable(mTableId);
		}
		else {
			GameObject goUIRoot = GameObject.Find("UI Root");
			if (goUIRoot == null) return;
		
			Object obj = Resources.Load("PanelPassword", typeof(Object));			
			GameObject goPassword = NGUITools.AddChild(goUIRoot, (GameObject)obj);
			PanelPassword panelPwd = goPassword.GetComponent<PanelPassword>();
			panelPwd.mPasswordInputDone = TablePasswordInput;
			panelPwd.SetTitle("Nhập mật khẩu");
		}
	}
	
	protected void TablePasswordInput(string pwd) {
		ShowDelayLoadingBox();
		// Relies on mTableId from the most recent TableCellClick.
		BemContext.GetInstance().session.JoinTable(mTableId, pwd);
	}
	
	
	/// <summary>
	/// For "poker" and "xito" it copies the same response fields into StaticData and loads
	/// ScenePokerGame9; for any other game code it does nothing.
	/// </summary>
	public static void DoJoinTable(JoinTableResponse proto, bool isResume = false) {
		
		string gameCode = BemContext.GetInstance().currentGameCode;
		Debug.Log("---------- Join table for game: " + gameCode);
		
		if (gameCode.Equals("poker")) {
			ArrayList listPlayer = ParseListPlayer(proto, isResume);
				
			StaticData.isResume = isResume;
			StaticData.tableBlind = proto.blind;
			StaticData.tableName = proto.tableName;	
			StaticData.listPlayer = listPlayer;
			StaticData.turn	= proto.turn;
			StaticData.commonPot = proto.chickenKoin;
			var maxPlayer = proto.maxTo;
			StaticData.maxPlayer = maxPlayer;
			
			Debug.Log("LOAD GAME POKER");
			
				Application.LoadLevel("ScenePokerGame9");
			
	
		}

		if (gameCode.Equals("xito")) {
			ArrayList listPlayer = ParseListPlayer(proto, isResume);
			
			StaticData.isResume = isResume;
			StaticData.tableBlind = proto.blind;
			StaticData.tableName = proto.tableName;	
			StaticData.listPlayer = listPlayer;
			StaticData.turn	= proto.turn;
			StaticData.commonPot = proto.chickenKoin;
			var maxPlayer = proto.maxTo;
			StaticData.maxPlayer = maxPlayer;	

			Debug.Log("LOAD GAME XITO");
			Application.LoadLevel("ScenePokerGame9");
		}

	}
	
	public static ArrayList ParseListPlayer(JoinTableResponse proto) {
		return ParseListPlayer(proto, false);
	}
	
	/// <summary>
	/// The local seat comes from proto.speedType; only when resuming, the player on that seat has
	/// balance, names, avatar and gender copied into BemContext. It also sets StaticData.isResume
	/// as a side effect.
	/// </summary>
	public static ArrayList ParseListPlayer(JoinTableResponse proto, bool isResume) {
		// local pos of player
		int myPos = proto.speedType;
		StaticData.isResume = isResume;
		Debug.Log("------ Server pos player: " + myPos);
		string gameCode = BemContext.GetInstance().currentGameCode;
		
		ArrayList resultList = new ArrayList();
		foreach (GambPlayer player in proto.lstPlayer) {
		
			PokerPlayer resPlayer = new PokerPlayer(player.username, player.screenName, player.seatPosition,
				player.balance, player.isPlaying == 1, player.isHost == 1, player.gender, player.imgAvatar, player.quiter);
			resPlayer.serverPos = player.seatPosition;
			resPlayer.pokerMoney = player.pokerMoney;
			resPlayer.currentBlind = player.pokerPotMoney;	
			resPlayer.pokerStatus = player.pokerStatus;		
			resPlayer.desc = player.desc;
			
			Debug.Log("--- Player :" + resPlayer.username);
			if (resPlayer.serverPos == myPos && isResume) {
				
				BemContext.GetInstance().balance = resPlayer.balance;
				BemContext.GetInstance().username = resPlayer.username;
				BemContext.GetInstance().screenname = resPlayer.screenName;
				BemContext.GetInstance().imageAvatarName = resPlayer.avatarName;
				BemContext.GetInstance().gender = resPlayer.gender;
			}
			resultList.Add(resPlayer);
		}
		return resultList;
	}
	
	public void ButtonHelpClick() {
		Application.LoadLevel("ScenePokerTutorial");
	}
	
	/// <summary>
	/// On yes, an empty stored password joins without one, anything else joins with it; on no
	/// nothing happens.
	/// </summary>
	public void ConfirmCallback(int boxId, bool yesClick) 
	{
		if (yesClick) {
			Debug.Log("Confirm " + boxId);
			string pass = (string) passForInvite[boxId];

			if (pass.Equals(string.Empty)) {
				BemContext.GetInstance().session.JoinTable(boxId);
			} else {
				BemContext.GetInstance().session.JoinTable(boxId, pass);
			}
			
			
		} 
	}
}
