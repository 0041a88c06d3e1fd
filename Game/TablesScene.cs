/*
 * Shows the lobby list of tables for the current game code, keeps it current from server events,
 * and turns a table choice, invite or join reply into a scene load with match data stored in
 * StaticData. Start sizes the layout, asks the session for tables part by part, and builds a
 * counter that later triggers periodic refreshes. OnDispatch appends each incoming list part to
 * mLstGameTable and lays it out through the cell pool, or, once a refresh is under way, only
 * patches fields of tables already listed. ScrollUpdate and the three sort methods reuse that same
 * list, so its order is also the on-screen order. DoJoinTable and ParseListPlayer map each game
 * code to a player type and a target scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using bem.proto;

public class TablesScene : BaseScene {
	/// <summary>
	/// Vertical offset added to the first cell's starting y, on top of centring the cell in the
	/// scroll panel.
	/// </summary>
	private const float Y_PANEL_CLIP = -72f;
	private const float HEIGHT_CELL = 88f;
	/// <summary>
	/// Local y of the first cell, set once in Start; every later cell sits HEIGHT_CELL lower than
	/// the one above it.
	/// </summary>
	private float mYCellStart;
	/// <summary>
	/// Once set by RefreshListTable, every list response is handled as an in-place update of known
	/// tables until ReloadListTable clears it.
	/// </summary>
	private bool mOnRefreshTable;
	/// <summary>
	/// Ensures the balance-based placeholder tables are inserted at most once per reload.
	/// </summary>
	private bool mAddSpecialTable;
	private CounterAction mCounterRefreshTable;
	/// <summary>
	/// Becomes true once the dedicated first cell has been activated and positioned, so later list
	/// parts only rebind its data.
	/// </summary>
	private bool initFirst;
	/// <summary>
	/// Tables in display order: real tables with ids of zero or more, then placeholder tables with
	/// negative ids at the end.
	/// </summary>
	List<TableInfo> mLstGameTable = new List<TableInfo>();
	TableCellPool mCellPool = new TableCellPool();
	bool mSortByIdAscending = true;
	bool mSortByBlindAscending = true;
	bool mSortByStatusAscending = true;
	/// <summary>
	/// Names received by event 52, looked up by table id when a list part arrives; entries are only
	/// ever appended.
	/// </summary>
	private List<TableNameMap> mLstTblNameMap = new List<TableNameMap>();
	/// <summary>
	/// When true, lists go through ProcessListTableInNewStyle's filtering; otherwise every received
	/// table is appended unchanged.
	/// </summary>
	private bool mProcessTableInNewStyle = true;
	object objLock = new UnityEngine.Object();
	/// <summary>
	/// Maps an invited table id to the password sent with the invite, an empty string when none
	/// came.
	/// </summary>
	private Hashtable passForInvite = new Hashtable();
	/// <summary>
	/// Table chosen in the last cell click, kept so TablePasswordInput can join it after the
	/// password dialog closes.
	/// </summary>
	private int mTableId = -1;

	public override void Start() {
		base.Start();
		GameObject goscr = GameObject.Find("ScrollView");
		UIScrollView scrView = goscr.GetComponent<UIScrollView>();
		scrView.mUpdateScrollCallback = new UIScrollView.UpdateScrollDelegate(ScrollUpdate);
		UIPanel mscrpnl = goscr.GetComponent<UIPanel>();
		float xPanelClip = mscrpnl.GetViewSize().y;
		// With a 640-unit view height this gives 320 - 44 - 72 = 204, the centre of the first row.
		mYCellStart = xPanelClip / 2 - HEIGHT_CELL / 2 + Y_PANEL_CLIP;

		ButtonBaseCallback cb = new ButtonBaseCallback(TableCellClick);
		string game = BemContext.GetInstance().currentGameCode;
		// Only these three codes use the filtered list handling with placeholder tables.
		if (game == "bingnew" || game == "bing" || game == "solosam") {
			mProcessTableInNewStyle = true;
		} else {
			mProcessTableInNewStyle = false;
		}
		// The pool must be set up before ReloadListTable, which resets it.
		mCellPool.Init(goscr, 10, cb);
		
		ReloadListTable();

		if (StaticData.isKicked) {
			StaticData.isKicked = false;
			ShowToastMessage("Bạn bị kick khỏi bàn");
		}
		GameObject goLabelTitle = GameObject.Find("AnchorTopLeft/Label Game");
		goLabelTitle.GetComponent<UILabel>().text = RallatorUtil.GetGameTitleFromCode(BemContext.GetInstance().currentGameCode);

		StaticData.kEventTimePlay = null;
		BemContext.GetInstance().session.UpdateBalance();
		// The initial 10 is always replaced: 15 seconds for bingnew, 20 for every other game.
		float timeStepRefresh = 10;
		if ("bingnew" == game) {
			timeStepRefresh = 15;
		} else {
			timeStepRefresh = 20;
		}
		// Built last, so the ReloadListTable call above finds it still null and skips the counter
		// reset.
		mCounterRefreshTable = new CounterAction(timeStepRefresh, RefreshListTable);
	}

	/// <summary>
	/// Returns the scene to its empty state so the next list response goes through the full build
	/// path instead of the in-place update path.
	/// </summary>
	public void ReloadListTable() {
		//reset
		if (mCounterRefreshTable != null) {
			mCounterRefreshTable.ResetCounter();
		}
		mOnRefreshTable = false;
		mAddSpecialTable = false;
		// Clearing this makes the next list part re-activate and re-position the dedicated first
		// cell.
		initFirst = false;
		mLstGameTable.Clear();
		mCellPool.Reset();

		BemContext.GetInstance().session.RequestTablePartByPart(BemContext.GetInstance().currentGameCode);
	}

	/// <summary>
	/// Asks for the list again without clearing it, so incoming parts only update the fields of
	/// tables already shown.
	/// </summary>
	void RefreshListTable() {
		Debug.Log("--------------- REFRESH list table");
		mOnRefreshTable = true;
		BemContext.GetInstance().session.RequestTablePartByPart(BemContext.GetInstance().currentGameCode);
	}

	/// <summary>
	/// Positions or hides the pooled middle cells for the scroll offset yScroll; index 0 and the
	/// last index are skipped because they use the dedicated first and last cells. A cell is hidden
	/// when its bottom is more than 100 units above the view or its top is below 640. With yScroll
	/// 500, index 3 spans 264 to 352, so its bottom is at -148 and it hides; index 6 spans 528 to
	/// 616, bounds 28 and 116, so it shows.
	/// </summary>
	public void ScrollUpdate(float xScroll, float yScroll) {
		float yPanelClip = 640;
		float height = HEIGHT_CELL;
		float yBeg = 0;
		int idx = 0;
		float yThreshold = yScroll;
		float yBoundUp, yBoundDn;
		float yRenderPos = mYCellStart;
		float xRenderPos = 0;
		foreach (TableInfo t in mLstGameTable) {
			yBoundUp = yBeg + height - yThreshold;
			yBoundDn = yBeg - yThreshold;
			if (idx != 0 && idx != (mLstGameTable.Count - 1)) {
				if (yBoundUp < -100 || yBoundDn > yPanelClip) {
					mCellPool.HideCell(idx);
				} else {
					mCellPool.ShowCell(idx, t, xRenderPos, yRenderPos);
				}
			}
			yBeg += height;
			// Render position runs downward from mYCellStart while yBeg runs upward from 0, so
			// both move one row per table.
			yRenderPos -= HEIGHT_CELL;
			idx++;
		}
	}

	protected override void OnKeyBack() {
		ButtonBackClick();
	}

	public void ButtonBackClick() {
		BemContext.GetInstance().session.LeaveRoom();
		// Leaves the room before switching to the game selection scene.
		Application.LoadLevel("SceneGames");
	}

	public void ButtonRefreshClick() {
		ReloadListTable();
	}

	public void ButtonQuickPlayClick() {
		ShowDelayLoadingBox();
		BemContext.GetInstance().session.JoinRandomTable();
	}

	public void ButtonGoToTableClick() {
		GameObject uiRoot = GameObject.Find("UI Root");
		if (uiRoot == null) {
			return;
		}
		// Prefab is loaded from Resources and attached under the UI root; PanelGoTable gets this
		// scene as a back reference.
		UnityEngine.Object objDialog = Resources.Load("PanelGoTable", typeof(UnityEngine.Object));
		GameObject goDialog = NGUITools.AddChild(uiRoot, (GameObject)objDialog);
		PanelGoTable panelDialog = goDialog.GetComponent<PanelGoTable>();
		panelDialog.mScene = this;
	}

	public void ButtonCreateTableClick() {
		GameObject uiRoot = GameObject.Find("UI Root");
		if (uiRoot == null) {
			return;
		}
		GameObject goDialog;
		// These codes get the dialog without a player-count choice; both prefabs are expected to
		// carry a PanelCreateTable component.
		if (BemContext.GetInstance().currentGameCode.Equals("solosam") ||
			BemContext.GetInstance().currentGameCode.Equals("solophom") ||
			BemContext.GetInstance().currentGameCode.Equals("solotienlenmn") ||
			BemContext.GetInstance().currentGameCode.Equals("solotienlenmndc") ||
			BemContext.GetInstance().currentGameCode.Equals("lieng9p") ||
			BemContext.GetInstance().currentGameCode.Equals("sololieng") ||
			BemContext.GetInstance().currentGameCode.Equals("baucua") ||
			BemContext.GetInstance().currentGameCode.Equals("bacaychuong") ||
			BemContext.GetInstance().currentGameCode.Equals("catte"))
		{
			UnityEngine.Object objDialog = Resources.Load("PanelCreateTableNoNumberPlayer", typeof(UnityEngine.Object));
			goDialog = NGUITools.AddChild(uiRoot, (GameObject)objDialog);
		}
		else
		{
			UnityEngine.Object objDialog = Resources.Load("PanelCreateTable", typeof(UnityEngine.Object));
			goDialog = NGUITools.AddChild(uiRoot, (GameObject)objDialog);
		}
		PanelCreateTable panelDialog = goDialog.GetComponent<PanelCreateTable>();
		// The dialog's slider is limited to the fixed blind list supplied by RallatorUtil.
		List<long> lstFixedBlind = RallatorUtil.GetListBlind();
		panelDialog.SetSliderFixedValue(lstFixedBlind);
	}

	/// <summary>
	/// Redraws after the list order changed: rebinds the dedicated first and last cells to the new
	/// ends of the list, resets the pool, then re-runs ScrollUpdate at the scroll view's current y.
	/// Does nothing on an empty list.
	/// </summary>
	public void ShowListTable() {
		if (mLstGameTable.Count == 0) {
			return;
		}
		mCellPool.mGoCellFirst.GetComponent<CellGambTable>().SetTableInfo(mLstGameTable[0]);
		mCellPool.mGoCellLast.GetComponent<CellGambTable>().SetTableInfo(mLstGameTable[mLstGameTable.Count-1]);
		GameObject goScrollView = GameObject.Find("ScrollView");
		mCellPool.Reset();
		//scrollview update
		ScrollUpdate(0, goScrollView.transform.localPosition.y);
		return;
	}

	/// <summary>
	/// Sorts real tables by id, in a direction that flips on each call, starting ascending.
	/// Negative-id placeholders always stay after real ones, ordered -1, -2, -3, -4, whatever the
	/// direction.
	/// </summary>
	public void SortById() {
		mLstGameTable.Sort(delegate (TableInfo x, TableInfo y) {
			int ret = 0;
			if (mSortByIdAscending)
				ret = x.mTableId-y.mTableId;
			else
				ret = y.mTableId-x.mTableId;
			// This placeholder rule overrides the computed ret, so the direction flag never
			// affects placeholders.
			if (x.mTableId < 0 && y.mTableId >= 0) return 1;
			else if (x.mTableId >= 0 && y.mTableId < 0) return -1;
			else if (x.mTableId < 0 && y.mTableId < 0) return y.mTableId - x.mTableId;
			return ret;
		});
		mSortByIdAscending = !mSortByIdAscending;
		ShowListTable();
	}

	/// <summary>
	/// Same scheme as SortById but on blind; equal blinds give 0, so their order after sorting is
	/// not fixed.
	/// </summary>
	public void SortByBlind() {
		mLstGameTable.Sort(delegate (TableInfo x, TableInfo y) {
			int ret = 0;
			if (x.mBlind > y.mBlind)
				ret = mSortByBlindAscending ? 1 : -1;
			else if (x.mBlind < y.mBlind)
				ret = mSortByBlindAscending ? -1 : 1;
			if (x.mTableId < 0 && y.mTableId >= 0) return 1;
			else if (x.mTableId >= 0 && y.mTableId < 0) return -1;
			else if (x.mTableId < 0 && y.mTableId < 0) return y.mTableId - x.mTableId;
			return ret;
		});
		mSortByBlindAscending = !mSortByBlindAscending;
		ShowListTable();
	}

	/// <summary>
	/// Ranks each table by adding up points (locked 100, empty 50, full 10, playing 2, plus 1 for
	/// the higher id of the pair) and sorts by that rank, direction flipping each call. Locked
	/// outranks every other combination because the rest add up to at most 63. Example: an unlocked
	/// empty table with id 5 scores 51 against 12 for a full, playing table with id 3, so ascending
	/// puts the full one first.
	/// </summary>
	public void SortByStatus() {
		int pointPwd = 100;
		int pointEmpty = 50;
		int pointFull = 10;
		int pointPlaying = 2;
		int pointIdx = 1;
		mLstGameTable.Sort (delegate(TableInfo tblInfo1, TableInfo tblInfo2) {
			//calc point
			int ret = 0;
			int rank1 = 0;
			if (tblInfo1.mLocked) rank1 += pointPwd;
			if (tblInfo1.mIsPlaying) rank1 += pointPlaying;
			// A table whose max is 0 with no players counts as both full and empty.
			if (tblInfo1.mNumPlayer >= tblInfo1.mMaxPlayer) rank1 += pointFull;
			if (tblInfo1.mNumPlayer == 0) rank1 += pointEmpty;
			
			int rank2 = 0;
			if (tblInfo2.mLocked) rank2 += pointPwd;
			if (tblInfo2.mIsPlaying) rank2 += pointPlaying;
			if (tblInfo2.mNumPlayer >= tblInfo2.mMaxPlayer) rank2 += pointFull;
			if (tblInfo2.mNumPlayer == 0) rank2 += pointEmpty;

			// When the ids are equal, neither table gets the point.
			if (tblInfo1.mTableId > tblInfo2.mTableId)
				rank1 += pointIdx;
			else if (tblInfo1.mTableId < tblInfo2.mTableId)
				rank2 += pointIdx;

			// Placeholders keep their fixed place at the end before ranks are compared.
			if (tblInfo1.mTableId < 0 && tblInfo2.mTableId >= 0) return 1;
			else if (tblInfo1.mTableId >= 0 && tblInfo2.mTableId < 0) return -1;
			else if (tblInfo1.mTableId < 0 && tblInfo2.mTableId < 0) return tblInfo2.mTableId - tblInfo1.mTableId;

			if (rank1 > rank2) ret = mSortByStatusAscending ? 1 : -1;
			else if (rank1 < rank2) ret = mSortByStatusAscending ? -1 : 1;
			return ret;
		});
		mSortByStatusAscending = !mSortByStatusAscending;
		ShowListTable();
	}

	/// <summary>
	/// Chooses four blinds for the placeholder tables from the current balance: under 100000, under
	/// 1000000, under 5000000, or above. A balance of 250000 gives 2000, 5000, 10000 and 20000.
	/// </summary>
	List<int> GetListKoinSpecialTable() {
		List<int> lstKoin = new List<int>();
		long balance = BemContext.GetInstance().balance;
		if (balance < 100000) {
			lstKoin.AddRange(new int[]{1000,2000,3000,5000});
		} else if (balance < 1000000) {
			lstKoin.AddRange(new int[]{2000,5000,10000, 20000});
		} else if (balance < 5000000) {
			lstKoin.AddRange(new int[]{5000,10000,50000, 100000});
		} else {
			lstKoin.AddRange(new int[]{100000,200000,500000, 1000000});
		}
		return lstKoin;
	}

	/// <summary>
	/// Any game code containing "solo" gets 2 seats; every other code gets 4.
	/// </summary>
	int GetGameMaxPlayer() {
    	int maxPlayer = 4;
    	string game = BemContext.GetInstance().currentGameCode;
    	if (game.Contains("solo")) {
    		maxPlayer = 2;
    	}
    	return maxPlayer;
	}

	/// <summary>
	/// Merges one list part in the filtered style and returns whether anything was added.
	/// Placeholders go in once, when the part holds an empty table or more than 10 tables are
	/// already listed. Tables with players are always added, empty ones only while fewer than 4
	/// real tables are listed. After any addition, once placeholders exist, the list is re-sorted.
	/// </summary>
	bool ProcessListTableInNewStyle(List<TableInfo> lstTblInfo) {
		int NUM_TABLE_PARTIAL = 4;
		bool hasUpdate = false;
		List<int> lstSpecialTbInfo = GetListKoinSpecialTable();
    	int numSpecialTable = lstSpecialTbInfo.Count;
		if (!mAddSpecialTable) {
			bool hasEmptyRoom = false;
			foreach (TableInfo tblInfo in lstTblInfo) {
				if (tblInfo.mNumPlayer == 0) {
					hasEmptyRoom = true;
					break;
				}
			}
			// Because this runs before the loop, an empty table in the part always brings the
			// placeholders in first, so the count check below subtracting them counts only real
			// tables.
			if (hasEmptyRoom || mLstGameTable.Count > 10) {
				mAddSpecialTable = true;
				int gameMaxPlayer = GetGameMaxPlayer();
				for (int i = 0; i < lstSpecialTbInfo.Count; i++) {
					// Ids -1 to -4 mark placeholders; TableCellClick creates a new table with this
					// blind instead of joining.
					TableInfo tblInfo = new TableInfo(-(i+1),lstSpecialTbInfo[i],false,false,false,"Bàn mới",0,gameMaxPlayer);
					mLstGameTable.Add(tblInfo);
				}
				hasUpdate = true;
			}
		}
		for (int i = 0; i < lstTblInfo.Count; i++) {
			TableInfo tblInfo = lstTblInfo[i];
			if (tblInfo.mNumPlayer > 0) {
				//update all table has player
				mLstGameTable.Add(tblInfo);
				hasUpdate = true;
			} else {
				//only update NUM_TABLE_PARTIAL empty table
				if ((mLstGameTable.Count-numSpecialTable) < NUM_TABLE_PARTIAL) {
					mLstGameTable.Add(tblInfo);
					hasUpdate = true;
				}
			}
		}
		Debug.Log("---------- LIST TABLE AFTER UPDATED:   " + mLstGameTable.Count);
		if (!hasUpdate) {
			return false;
		}
		if (mAddSpecialTable) {
			// Keeps placeholders last in order -1 to -4 and moves occupied real tables above empty
			// ones; other real pairs compare equal, and List.Sort does not promise to keep their
			// earlier order.
			mLstGameTable.Sort(delegate (TableInfo x, TableInfo y) {
				if (x.mTableId < 0 && y.mTableId >= 0) return 1;
				else if (x.mTableId >= 0 && y.mTableId < 0) return -1;
				else if (x.mTableId < 0 && y.mTableId < 0) return y.mTableId - x.mTableId;
				else if (x.mTableId >= 0 && y.mTableId >= 0) {
					//push table with player to top
					if (x.mNumPlayer > 0 && y.mNumPlayer == 0) return -1;
					else if (x.mNumPlayer == 0 && y.mNumPlayer > 0) return 1;
				}
				return 0;
			});
		}

		return true;
	}

	/// <summary>
	/// Handles server events for this scene after the base class has seen them.
	/// </summary>
	public override void OnDispatch(KEvent kEvent) {
		base.OnDispatch(kEvent);
        switch (kEvent.eventId) {
            // Event 29 carries a flag and a per-turn wait time in seconds.
            case 29:
		        CommonVectorValue proto0 = (CommonVectorValue)kEvent.dataObject;
				Debug.Log("-------- QUICK PLAY FROM TABLES SCEE");
                List<long> intVals0 = proto0.lstIntValue;
                long quickPlayEnableTo = intVals0[0];
                long maxwaittime = intVals0[1];
                if (quickPlayEnableTo == 1) {
                	ShowPanelMarqueeText(string.Format("Bàn thiết lập ở chế độ chơi nhanh, thời gian chờ mỗi lượt là {0} giây", maxwaittime));
                } else {
                	ShowPanelMarqueeText(string.Format("Bàn thiết lập ở chế độ chơi nhanh, thời gian chờ mỗi lượt là {0} giây", maxwaittime));
                }
                break;
            // Invite event: string index 1 holds the inviter and index 3, when present, the table
            // password; the table id is the first number.
            case 142:
		        CommonVectorValue proto1 = (CommonVectorValue)kEvent.dataObject;
                List<long> intVals = proto1.lstIntValue;
                List<string> stringVal = proto1.lstStringValue;
		        string inviter = stringVal[1];
		        string passwordInvite = string.Empty;
		        if (stringVal.Count >= 4) {
		        	passwordInvite = stringVal[3];
		        }
                int tableId = (int)intVals[0];
                // A repeat invite for the same table replaces the stored password instead of
                // throwing on a duplicate key.
                if (passForInvite.ContainsKey(tableId)) {
					passForInvite.Remove(tableId);
                }
                passForInvite.Add(tableId, passwordInvite);
				Debug.Log("-- Invite "+inviter+":"+tableId);
                ConfirmBoxCallback cb = new ConfirmBoxCallback(ConfirmInviteCallback);
				// The id is stored even when invites are being ignored; only the dialog is
				// skipped.
				if(!BemContext.GetInstance().mIgnoreAllInvitePlay)
                ShowConfirmInviteBox(tableId, cb, inviter, "Mời chơi");
                break;
            // Event 138 carries a table id to join straight away.
            case 138:
					CommonInt proto5 = (CommonInt)kEvent.dataObject;
                    int tblId = (int)proto5.value;
                    BemContext.GetInstance().session.JoinTable(tblId);
                    break;
            case 52:
		        CommonVectorValue proto3 = (CommonVectorValue)kEvent.dataObject;
                List<long> lstLongValue = proto3.lstIntValue;
                List<string> lstStringVal = proto3.lstStringValue;
                // Event 52 pairs numbers and strings by index, so the string list must be at least
                // as long as the id list.
                for (int i = 0; i < lstLongValue.Count; i++) {
                	int tblIdTmp = (int)lstLongValue[i];
                	string tableName = lstStringVal[i];
                	mLstTblNameMap.Add(new TableNameMap(tblIdTmp, tableName));
                }
               	break;
            // Event 51 carries one part of the table list.
            case 51:
		        ListGambTableResponse proto = (ListGambTableResponse)kEvent.dataObject;
				//refresh, just update information in existing table
				if (mOnRefreshTable) {
					//update info
					foreach (GambTable sProto in proto.lstTable) {
						// Only tables already listed are updated; unknown ids are ignored and
						// names are left as they were.
						foreach (TableInfo t in mLstGameTable) {
							if (t.mTableId == sProto.id) {
								t.mBlind = sProto.blind;
								t.mLocked = (sProto.isLocked == 1);
								t.mQuickPlay = (sProto.isQuick == 1);
								t.mIsPlaying = (sProto.isPlaying == 1);
								t.mNumPlayer = sProto.numPlayer;
								t.mMaxPlayer = sProto.maxPlayer;
								break;
							}
						}
					}
					mCellPool.UpdateUIInfo(mLstGameTable);
				} else {
					lock (objLock) {
					//only allow 1 thread at time
					float yBeg = mYCellStart;
					float xColBeg = 0;
					int idx = 0;
					string shortGame = RallatorUtil.GetShortGameTitleFromCode(BemContext.GetInstance().currentGameCode);
					List<TableInfo> lstTblNew = new List<TableInfo>();
					foreach (GambTable t in proto.lstTable) {
						// Default name is the short game title plus the id plus one, so table id 0
						// is shown as number 1 unless event 52 gave it a name.
						string tmpName = shortGame +" "+(t.id+1) ;
						foreach (TableNameMap tblNameMap in mLstTblNameMap) {
							if (t.id == tblNameMap.mTableId) {
								tmpName = tblNameMap.mName;
								break;
							}
						}
						TableInfo tblInfo = new TableInfo(t.id,t.blind,(t.isLocked == 1),(t.isQuick == 1),(t.isPlaying == 1),tmpName,t.numPlayer,t.maxPlayer);
						lstTblNew.Add(tblInfo);
					}
					bool hasChange = false;
					if (mProcessTableInNewStyle) {
						hasChange = ProcessListTableInNewStyle(lstTblNew);
					} else {
						mLstGameTable.AddRange(lstTblNew);
						hasChange = true;
					}
					Debug.Log("------- Hasss updated:  " + hasChange);
					if (hasChange) {
						foreach (TableInfo tblInfo in mLstGameTable) {
							// The dedicated first cell is positioned only once per reload; later
							// parts just give it the current first table.
							if (idx == 0) {
								if (!initFirst) {
									//init first, get from pool
									GameObject goTblFirst = mCellPool.mGoCellFirst;
									goTblFirst.SetActive(true);
									CellGambTable cellTblFirst = goTblFirst.GetComponent<CellGambTable>();
									cellTblFirst.SetTableInfo(tblInfo);
									cellTblFirst.SetPostion(new Vector2(xColBeg, yBeg));
									initFirst = true;
								} else {
									//update existed first table
									GameObject goTblFirst = mCellPool.mGoCellFirst;
									CellGambTable cellTblFirst = goTblFirst.GetComponent<CellGambTable>();
									cellTblFirst.SetTableInfo(tblInfo);
								}
							} else if (idx == mLstGameTable.Count-1) {
								GameObject goTblLast = mCellPool.mGoCellLast;							
								goTblLast.SetActive(true);
								CellGambTable cellTblLast = goTblLast.GetComponent<CellGambTable>();
								cellTblLast.SetTableInfo(tblInfo);
								cellTblLast.SetPostion(new Vector2(xColBeg, yBeg));
							} else {
								//init from pool
								mCellPool.ShowCell(idx, tblInfo, xColBeg, yBeg);
							}
							// Rows step down 88 units, matching ScrollUpdate's render positions.
							yBeg -= HEIGHT_CELL;
							idx++;
						}
						mCellPool.reloadAllCell();
					}
					}
				}
				break;
			case 7:
				JoinTableResponse protoJoin = (JoinTableResponse)kEvent.dataObject;
				// Join reply from this scene is never a resume.
				TablesScene.DoJoinTable(protoJoin, false);
				break;
		}
	}

	/// <summary>
	/// Locked tables open the password dialog; open ones show the loading box and either join by id
	/// or, for a placeholder, create a table with its blind and this game's seat count and empty
	/// name and password strings.
	/// </summary>
	public void TableCellClick(GameObject goTableCell) {
		TableInfo tblInfo = goTableCell.GetComponent<CellGambTable>().tableInfo;
		mTableId = tblInfo.mTableId;
		if (!tblInfo.mLocked) {
			ShowDelayLoadingBox();
			if (mTableId >= 0) {
				BemContext.GetInstance().session.JoinTable(mTableId);
			} else {
				int maxPlayer = GetGameMaxPlayer();
				long blind = tblInfo.mBlind;
				BemContext.GetInstance().session.CreateGambTable(maxPlayer, blind, BemContext.GetInstance().currentGameCode, string.Empty, string.Empty);
			}
		} else {
			GameObject goMainUI = GameObject.Find("UI Root");
			if (goMainUI == null) {
				return;
			}
			UnityEngine.Object objDialog = Resources.Load("PanelPassword", typeof(UnityEngine.Object));
			GameObject goDialog = NGUITools.AddChild(goMainUI, (GameObject)objDialog);
			PanelPassword passwordDialog = goDialog.GetComponent<PanelPassword>();
			passwordDialog.mPasswordInputDone = new PanelPassword.PasswordInputDoneDelegate(TablePasswordInput);
			passwordDialog.SetTitle("Nhập mật khẩu");
		}
	}

	/// <summary>
	/// Called by the password dialog; joins the table saved in mTableId by the last cell click.
	/// </summary>
	protected void TablePasswordInput(string pwd) {
		ShowDelayLoadingBox();
		BemContext.GetInstance().session.JoinTable(mTableId, pwd);
	}

	/// <summary>
	/// Parses the players, copies the table settings each game needs into StaticData, then loads
	/// that game's scene. Game codes not listed here load nothing.
	/// </summary>
	public static void DoJoinTable(JoinTableResponse proto, bool isResume = false) {
		string game = BemContext.GetInstance().currentGameCode;
		Debug.Log("---------- Join table for game: " + game);
		if (game.Equals("tienlenmndc") || game.Equals("tienlenmn") || game.Equals("sam") || game.Equals("solotienlenmndc") || game.Equals("tienlenmnnhatantat") || game.Equals("solotienlenmn") || game.Equals("solosam")) {
			ArrayList alstPlayer = TablesScene.ParseListPlayer(proto, isResume);
			StaticData.isResume = isResume;
			StaticData.tableBlind = proto.blind;
			StaticData.tableName = proto.tableName;
			StaticData.listPlayer = alstPlayer;
			Application.LoadLevel("SceneGame4");
		} else if (game.Equals("bacay")) {
			ArrayList alstPlayer = TablesScene.ParseListPlayer(proto, isResume);
			StaticData.isResume = isResume;
			StaticData.minBlind = proto.blind;
			StaticData.maxBlind = proto.maxTo;
			Debug.Log("------ Table 3 cay min, max:" + proto.blind + "," + proto.maxTo);
			StaticData.tableName = proto.tableName;
			StaticData.listPlayer = alstPlayer;
			Application.LoadLevel("SceneGame4");
		} else if (game.Equals("bacaychuong")) {
			Debug.Log("===load game 3 CAY CHUONG ");
			ArrayList alstPlayer = TablesScene.ParseListPlayer(proto, isResume);
			StaticData.isResume = isResume;
			StaticData.minChuong = proto.blind;
			StaticData.tableBlind = proto.blind;
			StaticData.tableName = proto.tableName;
			StaticData.maxChuong = proto.maxTo;
			StaticData.maxPrivateBet = (long)proto.chickenKoin;
			int numQuestion = proto.olpTotalQuestion;
			// olpTotalQuestion is read as a mode flag: 1 sets blinding, 0 sets flipping, any other
			// value clears both.
			StaticData.isBlinding = (numQuestion == 1)?true:false;
			StaticData.isFlipping = (numQuestion == 0)?true:false;
			int flipAndBetTime = proto.speedType;
			// speedType packs two times: 3015 gives flip time 15 and bet time 30.
			int flipTime = flipAndBetTime%100;
			int betTime = (flipAndBetTime-flipTime) / 100;
			StaticData.chuongBetTime = betTime;
			StaticData.chuongFlipTime = flipTime;
			StaticData.listPlayer = alstPlayer;
			Application.LoadLevel("SceneGame9");
		} else if (game.Equals("lieng") || game.Equals("sololieng")) {
			ArrayList alstPlayer = TablesScene.ParseListPlayer(proto, isResume);
			StaticData.isResume = isResume;
			StaticData.tableBlind = proto.blind;
			StaticData.maxTo = proto.speedType;
			StaticData.tableName = proto.tableName;
			StaticData.listPlayer = alstPlayer;
			Application.LoadLevel("SceneGame4");
		} else if (game.Equals("lieng9p")) {
			ArrayList alstPlayer = TablesScene.ParseListPlayer(proto, isResume);
			StaticData.isResume = isResume;
			StaticData.tableBlind = proto.blind;
			StaticData.maxTo = proto.speedType;
			StaticData.tableName = proto.tableName;
			StaticData.listPlayer = alstPlayer;
			Application.LoadLevel("SceneGame9");
		} else if (game.Equals("phom") || game.Equals("solophom")) {
			ArrayList alstPlayer = TablesScene.ParseListPlayer(proto, isResume);
			StaticData.isResume = isResume;
			StaticData.tableBlind = proto.blind;
			StaticData.tableName = proto.tableName;
			StaticData.listPlayer = alstPlayer;
			Application.LoadLevel("SceneGame4");
		} else if (game.Equals("bing") || game.Equals("bingnew")) {
			Debug.Log("===load game MAUBINH");
			ArrayList alstPlayer = TablesScene.ParseListPlayer(proto, isResume);
			StaticData.isResume = isResume;
			StaticData.tableBlind = proto.blind;
			StaticData.tableName = proto.tableName;
			StaticData.listPlayer = alstPlayer;
			if (game == "bing") {
				Application.LoadLevel("SceneGame4");
			} else if (game == "bingnew") {
				// bing and bingnew share setup but load different scenes.
				Application.LoadLevel("SceneGame4New");
			}
		} else if (game.Equals("xocdia")) {
			Debug.Log("===load game XOCDIA");
			ArrayList alstPlayer = TablesScene.ParseListPlayer(proto, isResume);
			StaticData.isResume = isResume;
			StaticData.tableBlind = proto.blind;
			StaticData.tableName = proto.tableName;
			StaticData.commonPot = proto.chickenKoin;
			StaticData.maxPlayer = proto.maxTo;
			StaticData.time = proto.speedType;
			StaticData.host = proto.olpCurrentQuestionNumber;
			StaticData.listPlayer = alstPlayer;
			Application.LoadLevel("SceneGameXocdia");
		} else if (game.Equals("baucua")) {
			Debug.Log("===load game XOCDIA");
			ArrayList alstPlayer = TablesScene.ParseListPlayer(proto, isResume);
			StaticData.isResume = isResume;
			StaticData.tableBlind = proto.blind;
			StaticData.tableName = proto.tableName;
			StaticData.commonPot = proto.chickenKoin;
			StaticData.maxPlayer = proto.maxTo;
			StaticData.time = proto.speedType;
			StaticData.host = proto.olpCurrentQuestionNumber;
			StaticData.listPlayer = alstPlayer;
			Application.LoadLevel("SceneGameBauCua");
		} else if (game.Equals("catte")) {
			ArrayList alstPlayer = TablesScene.ParseListPlayer(proto, isResume);
			StaticData.isResume = isResume;
			StaticData.tableBlind = proto.blind;
			StaticData.tableName = proto.tableName;
			StaticData.listPlayer = alstPlayer;
			StaticData.turn =proto.turn;
			// Catte always uses 5 seats here, whatever the reply says.
			StaticData.maxPlayer = 5;
			StaticData.timeTurn = proto.speedType;
			Debug.Log("===LOAD GAME catte");
			Application.LoadLevel("SceneGameCatte");
		} else if (game.Equals("taixiu")) {
			ArrayList alstPlayer = TablesScene.ParseListPlayer(proto, isResume);
			StaticData.listPlayer = alstPlayer;
			StaticData.tableName = proto.tableName;
			StaticData.time = proto.speedType;
			StaticData.tableBlind = proto.blind;
			Application.LoadLevel("SceneGameTaiXiu");
		}
	}

	/// <summary>
	/// Shorthand for a non-resume parse.
	/// </summary>
	public static ArrayList ParseListPlayer(JoinTableResponse proto) {
		return ParseListPlayer(proto,false);
	}

	/// <summary>
	/// Builds the game-specific player objects from the join reply and, when resuming, copies the
	/// local player's balance and profile into BemContext. That player is matched by seat against
	/// speedType, except in lieng games, which match on username; xocdia and taixiu never copy.
	/// Returns null for unlisted game codes.
	/// </summary>
	public static ArrayList ParseListPlayer(JoinTableResponse proto,bool isResume) {
   		int serverHost = proto.speedType;
		StaticData.isResume = isResume;
		string game = BemContext.GetInstance().currentGameCode;
	  if (game.Equals("tienlenmndc") || game.Equals("sam") || game.Equals("tienlenmn") || game.Equals("solotienlenmndc") || game.Equals("tienlenmnnhatantat") || game.Equals("solotienlenmn") || game.Equals("solosam")) {
 			ArrayList alstPlayer = new ArrayList();
            foreach (GambPlayer t in proto.lstPlayer) {
                TienlenPlayer p = new TienlenPlayer(t.username, t.screenName, t.seatPosition, t.balance, t.isPlaying == 1, t.isHost == 1, t.gender, t.imgAvatar, t.quiter);
                p.numCardLeft = t.tlNumCardLeft;
                p.desc = t.desc;
                Debug.Log("--- Player :" + p.username);
                if (p.serverPos == serverHost
                        && isResume) {
                    BemContext.GetInstance().balance = p.balance;
                    BemContext.GetInstance().username = p.username;
                    BemContext.GetInstance().screenname = p.screenName;
					BemContext.GetInstance().imageAvatarName = p.avatarName;
                    BemContext.GetInstance().gender = p.gender;
                    BemContext.GetInstance().vipLevel = p.vipLevel;
				}
				alstPlayer.Add(p);
			}
			return alstPlayer;
		} else if (game == "bacay" || game == "bacaychuong") {
			ArrayList alstPlayer = new ArrayList();
            foreach (GambPlayer t in proto.lstPlayer) {
                BacayPlayer p = new BacayPlayer(t.username, t.screenName, t.seatPosition, t.balance, t.isPlaying == 1, t.isHost == 1, t.gender, t.imgAvatar, t.quiter);
                p.blind = t.blind;
                p.lstShowCardId = t.bacayLstShowCard;
                p.desc = t.desc;
                p.isReady = t.isReady == 1 ? true : false;
                p.pbBlind = t.pokerMoney;
                p.pbStatus = t.pokerStatus;
                if (p.serverPos == serverHost && isResume) {
                    BemContext.GetInstance().balance = (long)p.balance;
					BemContext.GetInstance().username = p.username;
                    BemContext.GetInstance().screenname = p.screenName;
                    BemContext.GetInstance().imageAvatarName = p.avatarName;
                    BemContext.GetInstance().gender = p.gender;
                    BemContext.GetInstance().vipLevel = p.vipLevel;
				}
				alstPlayer.Add(p);
			}
			return alstPlayer;
		} else if (game == "lieng" || game == "sololieng" || game == "lieng9p") {
			ArrayList alstPlayer = new ArrayList();
            foreach (GambPlayer t in proto.lstPlayer) {
                LiengPlayer p = new LiengPlayer(t.username, t.screenName, t.seatPosition, t.balance, t.isPlaying == 1, t.isHost == 1, t.gender, t.imgAvatar, t.quiter);
                p.mTo = t.blind;
                p.desc = t.desc;				
				Debug.Log("------ Server pos tmp: " + p.serverPos);
				string myUsername = BemContext.GetInstance().username;
				if (p.username == myUsername && isResume) {
                    BemContext.GetInstance().balance = (long)p.balance;
                    BemContext.GetInstance().username = p.username;
                    BemContext.GetInstance().screenname = p.screenName;
                    BemContext.GetInstance().imageAvatarName = p.avatarName;
                    BemContext.GetInstance().gender = p.gender;
                    BemContext.GetInstance().vipLevel = p.vipLevel;
				}
				alstPlayer.Add(p);
			}
			return alstPlayer;
		} else if (game == "bing" || game == "bingnew") {
			ArrayList alstPlayer = new ArrayList();
			if (game == "bingnew") {
				int quicktimeStartCountDownGame = (int)proto.maxTo;
				// For bingnew, maxTo holds the countdown time to start or end a game, not a bet
				// limit.
				StaticData.mb2TimeStartOrEndGame = quicktimeStartCountDownGame;
				Debug.Log("--------- TIME START OR END GAME MB2:" + quicktimeStartCountDownGame);
			}

            foreach (GambPlayer t in proto.lstPlayer) {
                BasePlayer p = new BasePlayer(t.username, t.screenName, t.seatPosition, t.balance, t.isPlaying == 1, t.isHost == 1, t.gender, t.imgAvatar, t.quiter);
                p.desc = t.desc;
                if (p.serverPos == serverHost && isResume) {
                    BemContext.GetInstance().balance = (long)p.balance;
                    BemContext.GetInstance().username = p.username;
                    BemContext.GetInstance().screenname = p.screenName;
                    BemContext.GetInstance().imageAvatarName = p.avatarName;
                    BemContext.GetInstance().gender = p.gender;
                    BemContext.GetInstance().vipLevel = p.vipLevel;
				}
				alstPlayer.Add(p);
			}
			return alstPlayer;
		} else if (game == "phom" || game == "solophom") {
			ArrayList alstPlayer = new ArrayList();
            foreach (GambPlayer t in proto.lstPlayer) {
                PhomPlayer p = new PhomPlayer(t.username, t.screenName, t.seatPosition, t.balance, t.isPlaying == 1, t.isHost == 1, t.gender, t.imgAvatar, t.quiter);
                p.lstCardIdDrop = t.phomLstPlayCard;
                p.lstCardIdCatched = t.phomLstStealCard;
                p.lstCardIdOnHand = t.phomLstShowCard;
                p.desc = t.desc;
                //build list phom
				List<int> lstShowCard = t.bacayLstShowCard;
				List<List<int>> lstPhom = new List<List<int>>();
				List<int> lstTmp = new List<int>();
				for (int i = 0; i < lstShowCard.Count; i++) {
					int val = lstShowCard[i];
					if (val == -1) {
						lstPhom.Add(lstTmp);
						lstTmp = new List<int>();
					} else {
						lstTmp.Add(val);
					}
					if (i == lstShowCard.Count-1 && lstTmp.Count > 0) {
						lstPhom.Add(lstTmp);
					}
				}
				p.lstPhom = lstPhom;
				
				if (p.serverPos == serverHost && isResume) {
                    //only set specified player in resume mode
                    BemContext.GetInstance().balance = (long)p.balance;
                    BemContext.GetInstance().username = p.username;
                    BemContext.GetInstance().screenname = p.screenName;
                    BemContext.GetInstance().imageAvatarName = p.avatarName;
                    BemContext.GetInstance().gender = p.gender;
                    BemContext.GetInstance().vipLevel = p.vipLevel;
                }
                alstPlayer.Add(p);
            }
			return alstPlayer;
		} else if (game == "xocdia") {
			ArrayList alstPlayer = new ArrayList();
            foreach (GambPlayer t in proto.lstPlayer) {
                XocdiaPlayer p = new XocdiaPlayer(t.username, t.screenName, t.seatPosition, t.balance, t.isPlaying == 1, t.isHost == 1, t.gender, t.imgAvatar, t.quiter);
                p.desc = t.desc;
                alstPlayer.Add(p);
            }
            return alstPlayer;
        } else if (game == "catte") {
            ArrayList alstPlayer = new ArrayList();
            foreach (GambPlayer t in proto.lstPlayer)
            {
            	PokerPlayer p = new PokerPlayer(t.username, t.screenName, t.seatPosition, t.balance, t.isPlaying == 1, t.isHost == 1, t.gender, t.imgAvatar, t.quiter);
            	p.serverPos = t.seatPosition;
            	p.pokerMoney = t.balance;
            	p.currentBlind = t.pokerPotMoney;
            	p.pokerStatus = t.pokerStatus;
            	p.desc = t.desc;
            	// The last element is the card stack; cards before it are kept up to the first
            	// 1000. [12,25,1000,7,40] gives stack 40 and cards [12,25].
            	List<int> lstCard = t.phomLstPlayCard;
            	List<int> lstCardTmp = new List<int>();
            	if (lstCard.Count > 0) {
        			p.cardStack = t.phomLstPlayCard[t.phomLstPlayCard.Count-1];
	            	for (int i = 0; i < lstCard.Count-1 ; i++) {
	            		if (lstCard[i] != 1000) {
	            			lstCardTmp.Add(lstCard[i]);
	            		}
	            		if (lstCard[i] == 1000) {
	            			//last element
	            			break;
	            		}
	            	}
	            }
	            p.arrCard = lstCardTmp;
            	if (p.serverPos == serverHost && isResume) {
                    //only set specified player in resume mode
                    BemContext.GetInstance().balance = (long)p.balance;
                    BemContext.GetInstance().username = p.username;
                    BemContext.GetInstance().screenname = p.screenName;
                    BemContext.GetInstance().imageAvatarName = p.avatarName;
                    BemContext.GetInstance().gender = p.gender;
                    BemContext.GetInstance().vipLevel = p.vipLevel;
            	}
            	alstPlayer.Add(p);
            }
           	return alstPlayer;
        } else if (game == "baucua") {
            ArrayList alstPlayer = new ArrayList();
            foreach (GambPlayer t in proto.lstPlayer) {
                XocdiaPlayer p = new XocdiaPlayer(t.username, t.screenName, t.seatPosition, t.balance, t.isPlaying == 1, t.isHost == 1, t.gender, t.imgAvatar, t.quiter);
                p.desc = t.desc;
                if (p.serverPos == serverHost && isResume) {
                    BemContext.GetInstance().balance = (long)p.balance;
                    BemContext.GetInstance().username = p.username;
                    BemContext.GetInstance().screenname = p.screenName;
                    BemContext.GetInstance().imageAvatarName = p.avatarName;
                    BemContext.GetInstance().gender = p.gender;
                    BemContext.GetInstance().vipLevel = p.vipLevel;
                }
                alstPlayer.Add(p);
            }
            return alstPlayer;
        } else if (game == "taixiu") {
            ArrayList alstPlayer = new ArrayList();
            foreach (GambPlayer t in proto.lstPlayer) {
            	BasePlayer p = new BasePlayer(t.username, t.screenName, t.seatPosition, t.balance, t.isPlaying == 1, t.isHost == 1, t.gender, t.imgAvatar, t.quiter);
            	p.desc = t.desc;
            	alstPlayer.Add(p);
            }
            return alstPlayer;
        }
		return null;
	}

	public void ConfirmCallback(int boxId, bool yesClick) {
		if (yesClick) {
			Debug.Log("Confirm "+boxId);
			string pass = (string)passForInvite[boxId];
			if (pass.Equals(string.Empty)) {
				BemContext.GetInstance().session.JoinTable(boxId);
			} else {
				BemContext.GetInstance().session.JoinTable(boxId, pass);
			}
		}
	}

	/// <summary>
	/// Result of the invite dialog for the table id boxId: 2 joins with any stored password, 1 only
	/// declines, and any other index declines and stops showing future invites.
	/// </summary>
	public void ConfirmInviteCallback(int boxId, int index) {
		if (index == 2) {
			Debug.Log("Confirm "+boxId);
			string pass = (string)passForInvite[boxId];
			if (pass.Equals(string.Empty)) {
				BemContext.GetInstance().session.JoinTable(boxId);
			} else {
				BemContext.GetInstance().session.JoinTable(boxId, pass);
			}
		} else if (index == 1) {
			Debug.Log("Confirm no");
		} else {
			BemContext.GetInstance().mIgnoreAllInvitePlay = true;
			Debug.Log("Confirm no all");
		}
	}

	/// <summary>
	/// Advances the refresh counter by frame time; it stays null until Start has run.
	/// </summary>
	public override void Update() {
		base.Update();
		if (mCounterRefreshTable != null) {
			mCounterRefreshTable.Update(Time.deltaTime);
		}
	}

	/// <summary>
	/// Pairs a table id with a display name received from the server.
	/// </summary>
	public class TableNameMap {
		public int mTableId = -1;
		public string mName = string.Empty;
		public TableNameMap(int tblId, string name){
			mTableId = tblId;
			mName = name;
		}
	}

	/// <summary>
	/// Row data for one list entry; a negative mTableId marks a placeholder table that is created
	/// rather than joined.
	/// </summary>
	public class TableInfo {
		public int mTableId;
		/// <summary>
		/// The 123 and 4 defaults are always overwritten, since the constructor below is the only
		/// way to build one.
		/// </summary>
		public long mBlind = 123;
		public bool mLocked;
		public string mTableName = string.Empty;
		public bool mQuickPlay;
		public int mNumPlayer;
		public bool mIsPlaying;
		public int mMaxPlayer = 4;

		public TableInfo(int id, long blind, bool locked, bool quick, bool playing, string name, int numPlayer, int maxPlayer) {
			mTableId = id;
			mBlind = blind;
			mLocked = locked;
			mIsPlaying = playing;
			mQuickPlay = quick;
			mTableName = name;
			mNumPlayer = numPlayer;
			mMaxPlayer = maxPlayer;
		}
	}
}
