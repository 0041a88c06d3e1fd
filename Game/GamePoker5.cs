/*
 * Drives the shared table screen for multi-seat card games: it lays out nine avatar seats and
 * eight invite slots, maps server seat numbers onto on-screen seats, and turns server events and
 * host menu choices into UI panels and session calls. Start runs SetupLayout, which fills the
 * avatar and invite tables that every later seat lookup depends on. Incoming events go to
 * OnDispatch after the base class has seen them, and some are handled by virtual hooks such as
 * PlayerChangeReadyStatus. Host actions open prefab panels whose selection callbacks send the
 * chosen value to the session.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using bem.proto;

public abstract class GamePoker5 : GambPokerBase
{
	/// <summary>
	/// Id for the leave-table confirm box; ProcessRequestLeaveTable and ConfirmBoxClose use the
	/// literal 1 for the same box.
	/// </summary>
	private const int BOX_CONFIRM_QUIT = 1;

	/// <summary>
	/// Matches the depth literal given to the action button panel in SetupLayout.
	/// </summary>
	private const int DEPTH_ACTION_PANEL = 20;

	/// <summary>
	/// Client seat 0 is the bottom seat. CalculateGamePostionMapping maps the server's bottom
	/// position to it, and balance and chat code treat it as the local player.
	/// </summary>
	public const int POS_6H = 0;

	/// <summary>
	/// Server seat to client seat. Rebuilt in full by each call to CalculateGamePostionMapping.
	/// </summary>
	protected Hashtable mapServerPosToClientPos = new Hashtable();

	/// <summary>
	/// Client seats 0 to 8 to avatar GameObjects, filled once in SetupLayout.
	/// </summary>
	protected Hashtable mapClientPosToAvatar = new Hashtable();

	/// <summary>
	/// Client seats 1 to 8 to invite GameObjects. Seat 0 has no invite slot.
	/// </summary>
	protected Hashtable mapClientPosToInvite = new Hashtable();

	/// <summary>
	/// While set, ready-status updates are ignored.
	/// </summary>
	protected bool mGamePlaying = false;

	/// <summary>
	/// While set, leaving the table asks for confirmation first.
	/// </summary>
	protected bool mMePlaying = false;

	protected bool mQuickPlay = false;

	/// <summary>
	/// Compared with the local username in AmIHost and passed to each avatar when host icons are
	/// refreshed.
	/// </summary>
	protected string mHostName = string.Empty;

	protected EffectPanel mEffect = null;

	protected ActionButtonGroup mActionBtnGroup = null;

	public override void Start()
	{
		base.Start();
		SetupLayout();
	}

	protected void SetupLayout()
	{
		// Avatar objects are named "Avatar1" to "Avatar9", so client seat i uses name i+1. The
		// scene must contain all nine.
		for (int i = 0; i <= 8; i++)
		{
			GameObject avatarObj = GameObject.Find("Avatar" + (i + 1));
			avatarObj.GetComponent<AvatarScript>().SetCallBack(new AvatarCallback(ClickOnAvatar));
			mapClientPosToAvatar.Add(i, avatarObj);
		}
		// Invite objects start at "Invite2" so their number matches the avatar of the same seat.
		for (int j = 1; j <= 8; j++)
		{
			GameObject inviteObj = GameObject.Find("Invite" + (j + 1));
			mapClientPosToInvite.Add(j, inviteObj);
		}
		GameObject UIRoot = GameObject.Find("UI Root");
		GameObject panelGameAction = NGUITools.AddChild(UIRoot);
		panelGameAction.name = "PanelGameAction";
		UIPanel uipanel = panelGameAction.AddComponent<UIPanel>();
		uipanel.depth = 20;
		mActionBtnGroup = panelGameAction.AddComponent<ActionButtonGroup>();
		// Default turn time is 15 seconds. Only "lieng9p" changes it, to 20. Any other game code
		// keeps 15.
		float time = 15f;
		switch (BemContext.GetInstance().currentGameCode)
		{
		case "bacaychuong":
			time = 15f;
			break;
		case "lieng9p":
			time = 20f;
			break;
		}
		Debug.Log("------ set time:" + time);
		// Must run after the avatar loop, because it only reaches avatars already in
		// mapClientPosToAvatar.
		SetAvatarRunTime(time);
		// Replays a stored event through OnDispatch so its settings take effect now that the
		// avatars exist.
		if (StaticData.kEventTimePlay != null)
		{
			OnDispatch(StaticData.kEventTimePlay);
		}
	}

	protected void CalculateGamePostionMapping(int serverPosOf6h)
	{
		// Seats are rotated so the given server seat becomes client seat 0. For example, with 3:
		// 3→0, 4→1 … 8→5, then wrapping round, 0→6, 1→7, 2→8. A value outside 0 to 8 leaves pos6H
		// and its index at 0, giving the identity mapping.
		int[] positionSet = new int[9] { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
		int numPlayer = positionSet.Length;
		int pos6H = 0;
		int pos6HIndex = 0;
		for (int i = 0; i < numPlayer; i++)
		{
			int pos = positionSet[i];
			if (pos == serverPosOf6h)
			{
				pos6H = pos;
				pos6HIndex = i;
			}
		}
		// Clearing is needed because Hashtable.Add throws on a duplicate key when the mapping is
		// recalculated.
		mapServerPosToClientPos.Clear();
		mapServerPosToClientPos.Add(pos6H, 0);
		for (int j = 1; j <= numPlayer - 1; j++)
		{
			// Wraps past the last index, so at most one subtraction of numPlayer is ever needed.
			int evalIndex = pos6HIndex + j;
			if (evalIndex > numPlayer - 1)
			{
				evalIndex -= numPlayer;
			}
			int serverPos = positionSet[evalIndex];
			int seatClientPos = positionSet[j];
			mapServerPosToClientPos.Add(serverPos, seatClientPos);
		}
	}

	protected void ClickOnAvatar(int clientPos)
	{
		// Clicking the local seat does nothing. Only other players' info panels open.
		if (clientPos == 0)
		{
			return;
		}
		BasePlayer bp = GetPlayer(clientPos);
		if (bp != null)
		{
			GameObject UIRoot = GameObject.Find("UI Root");
			if (UIRoot == null)
			{
				return;
			}
			// Info panel is built under UI Root with the avatar's texture and the host flag, so
			// the panel can offer host-only options.
			UnityEngine.Object loadedObject = Resources.Load("PanelPlayerInfo", typeof(UnityEngine.Object));
			GameObject infoObj = NGUITools.AddChild(UIRoot, (GameObject)loadedObject);
			GameObject avtObj = (GameObject)mapClientPosToAvatar[clientPos];
			AvatarScript avtScripts = avtObj.GetComponent<AvatarScript>();
			Texture2D textureAvt = avtScripts.textureAvt;
			PanelPlayerInfo panelInfo = infoObj.GetComponent<PanelPlayerInfo>();
			panelInfo.SetPlayerInfo(bp, AmIHost(), textureAvt);
		}
	}

	protected void HideAllAvatar()
	{
		Debug.Log("--------hide all avatar");
		foreach (GameObject avtObj in mapClientPosToAvatar.Values)
		{
			if (avtObj != null)
			{
				avtObj.SetActive(false);
			}
		}
	}

	protected void SetAvatarRunTime(float time)
	{
		foreach (GameObject avtObj in mapClientPosToAvatar.Values)
		{
			if (avtObj != null)
			{
				AvatarScript avatarScript = avtObj.GetComponent<AvatarScript>();
				avatarScript.SetTotalTimeRun(time);
			}
		}
	}

	protected void StopAllAvatarRunTime()
	{
		foreach (GameObject avtObj in mapClientPosToAvatar.Values)
		{
			if (avtObj != null)
			{
				AvatarScript avatarScript = avtObj.GetComponent<AvatarScript>();
				avatarScript.StopTimeCircle();
			}
		}
	}

	/// <summary>
	/// Matches on the clientPos stored in each AvatarScript, not on the map key, so the avatars'
	/// own seat numbers must be set.
	/// </summary>
	protected void StartAvatarRunTime(int clientPos)
	{
		foreach (GameObject avtObj in mapClientPosToAvatar.Values)
		{
			if (avtObj != null)
			{
				AvatarScript avatarScript = avtObj.GetComponent<AvatarScript>();
				if (avatarScript.clientPos == clientPos)
				{
					avatarScript.RunTimeCicle();
				}
			}
		}
	}

	protected void StopAvatarRunTime(int clientPos)
	{
		foreach (GameObject avtObj in mapClientPosToAvatar.Values)
		{
			if (avtObj != null)
			{
				AvatarScript avatarScript = avtObj.GetComponent<AvatarScript>();
				if (avatarScript.clientPos == clientPos)
				{
					avatarScript.StopTimeCircle();
				}
			}
		}
	}

	protected override void ProcessRequestLeaveTable()
	{
		// A player in a running game must confirm. Otherwise the client leaves at once: it tells
		// the session, shows loading and switches to the table list scene.
		if (mMePlaying)
		{
			ShowConfirmBox(1, new ConfirmBoxCallback(ConfirmBoxClose), "Bạn sẽ bị phạt nếu rời bàn lúc ván chơi chưa kết thúc?");
			return;
		}
		BemContext.GetInstance().session.LeaveTable();
		ShowLoadingBox();
		Application.LoadLevel("SceneTables");
	}

	public void ConfirmBoxClose(int boxId, bool yesClick)
	{
		// Only a yes on the leave box repeats the leave sequence. Any other box or a no does
		// nothing.
		if (boxId == 1 && yesClick)
		{
			BemContext.GetInstance().session.LeaveTable();
			ShowLoadingBox();
			Application.LoadLevel("SceneTables");
		}
	}

	protected void ShowInfoOnAvatar(BasePlayer bp)
	{
		// The avatar is chosen by the player's clientPos, so the player's seat must already be in
		// client coordinates.
		GameObject avtObj = (GameObject)mapClientPosToAvatar[bp.clientPos];
		if (avtObj != null)
		{
			avtObj.SetActive(true);
			AvatarScript avatarScript = avtObj.GetComponent<AvatarScript>();
			avatarScript.SetAvatarInfo(bp.clientPos, bp.screenName, bp.username, bp.avatarName, bp.balance);
		}
	}

	public Vector2 GetAvatarScreenPosition(int clientPos)
	{
		// Seats 0, 1, 4, 5 and 8 use the avatar's local position as is. Seats 2 and 3 add the
		// AnchorRight offset, and 6 and 7 add the AnchorLeft offset, because those avatars sit
		// under side anchors. The Vector3 result loses its z when converted to Vector2. Unknown
		// seats give (0,0).
		if (clientPos == 0 || clientPos == 1 || clientPos == 4 || clientPos == 5 || clientPos == 8)
		{
			GameObject avatarObj = (GameObject)mapClientPosToAvatar[clientPos];
			if (avatarObj == null)
			{
				return new Vector2(0f, 0f);
			}
			return avatarObj.transform.localPosition;
		}
		if (clientPos == 2 || clientPos == 3)
		{
			UIAnchor anchor = base.transform.Find("PanelAvatar/AnchorRight").GetComponent<UIAnchor>();
			GameObject avatarObj2 = (GameObject)mapClientPosToAvatar[clientPos];
			if (avatarObj2 == null)
			{
				return new Vector2(0f, 0f);
			}
			return avatarObj2.transform.localPosition + anchor.transform.localPosition;
		}
		if (clientPos == 6 || clientPos == 7)
		{
			UIAnchor anchor2 = base.transform.Find("PanelAvatar/AnchorLeft").GetComponent<UIAnchor>();
			GameObject avatarObj3 = (GameObject)mapClientPosToAvatar[clientPos];
			if (avatarObj3 == null)
			{
				return new Vector2(0f, 0f);
			}
			return avatarObj3.transform.localPosition + anchor2.transform.localPosition;
		}
		return new Vector2(0f, 0f);
	}

	protected virtual void ButtonActionHostClick(int btnId)
	{
		Debug.Log("----------- Button Action Host Gamb4 Click: " + btnId);
		// Handles button 4 (choose player count), 3 (set password) and 5 (toggle quick play).
		// Other ids are ignored.
		switch (btnId)
		{
		case 4:
		{
			GameObject UIRoot3 = GameObject.Find("UI Root");
			if (UIRoot3 == null)
			{
				return;
			}
			UnityEngine.Object loadedObject3 = Resources.Load("PanelSelection", typeof(UnityEngine.Object));
			GameObject panelSelectionObj3 = NGUITools.AddChild(UIRoot3, (GameObject)loadedObject3);
			PanelSelection panelSelection3 = panelSelectionObj3.GetComponent<PanelSelection>();
			panelSelection3.mSelectionItemClick = SelectionSetPlayerClick;
			List<ActionItem> listItem3 = new List<ActionItem>();
			// Offers counts 2, 3 and 4. Each item's tag is the int that SelectionSetPlayerClick
			// casts back.
			for (int i = 2; i <= 4; i++)
			{
				ActionItem kickPlayerAction = new ActionItem(-1, i + " người chơi", i);
				listItem3.Add(kickPlayerAction);
			}
			panelSelection3.SetListActionItem("Số người chơi", listItem3);
			break;
		}
		case 3:
		{
			GameObject UIRoot2 = GameObject.Find("UI Root");
			if (UIRoot2 == null)
			{
				return;
			}
			UnityEngine.Object loadedObject2 = Resources.Load("PanelPassword", typeof(UnityEngine.Object));
			GameObject panelPassObj = NGUITools.AddChild(UIRoot2, (GameObject)loadedObject2);
			PanelPassword panelPass = panelPassObj.GetComponent<PanelPassword>();
			panelPass.mPasswordInputDone = TablePasswordSet;
			panelPass.SetTitle("Đặt mật khẩu");
			break;
		}
		case 5:
		{
			// The local flag flips before the request is sent, so it reflects what was asked for
			// until event 29 overwrites it.
			mQuickPlay = !mQuickPlay;
			BemContext.GetInstance().session.SetQuickPlayMode(mQuickPlay);
			break;
		}
		}
	}

	protected void ShowHostActionMenu()
	{
		GameObject parentObj = GameObject.Find("PanelPopup/AnchorRight");
		if (parentObj == null)
		{
			return;
		}
		UnityEngine.Object loadedObject = Resources.Load("PanelHostMenu", typeof(UnityEngine.Object));
		GameObject panelHostmenuObj = NGUITools.AddChild(parentObj, (GameObject)loadedObject);
		PanelHostMenu panelHostMenu = panelHostmenuObj.GetComponent<PanelHostMenu>();
		// Menu clicks come back into ButtonActionHostClick, which subclasses can override.
		panelHostMenu.callback = ButtonActionHostClick;
	}

	protected void PlayerLeaveTable(int clientPos)
	{
		GameObject avtObj = (GameObject)mapClientPosToAvatar[clientPos];
		if (avtObj != null)
		{
			avtObj.SetActive(false);
		}
		CheckShowInvite();
	}

	protected void CheckShowInvite()
	{
		// An invite slot is shown exactly when its seat's avatar is hidden. Seat 0 is skipped as
		// it has no invite.
		int[] otherPositions = new int[8] { 1, 2, 3, 4, 5, 6, 7, 8 };
		int[] array = otherPositions;
		foreach (int cPos in array)
		{
			GameObject avtObjTemp = (GameObject)mapClientPosToAvatar[cPos];
			GameObject invObj = (GameObject)mapClientPosToInvite[cPos];
			invObj.SetActive(!avtObjTemp.activeSelf);
		}
	}

	protected virtual void CheckShowHostIcon()
	{
		foreach (GameObject avtObj in mapClientPosToAvatar.Values)
		{
			AvatarScript avatarScript = avtObj.GetComponent<AvatarScript>();
			avatarScript.CheckShowHostIcon(mHostName);
		}
	}

	protected bool AmIHost()
	{
		if (BemContext.GetInstance().username == mHostName)
		{
			return true;
		}
		return false;
	}

	protected virtual void PlayerChangeReadyStatus(string username, bool ready)
	{
		if (!mGamePlaying)
		{
			// The username's position is used directly as a key into the client-seat avatar map.
			int serverPos = GetServerPositionFromUsername(username);
			GameObject avtObj = (GameObject)mapClientPosToAvatar[serverPos];
			AvatarScript avatarScript = avtObj.GetComponent<AvatarScript>();
			avatarScript.SetReady(ready);
		}
	}

	protected void SetNameOnAvatar(string username)
	{
		int serverPos = GetServerPositionFromUsername(username);
		GameObject avtObj = (GameObject)mapClientPosToAvatar[serverPos];
		if (!(avtObj == null))
		{
			AvatarScript avatarScript = avtObj.GetComponent<AvatarScript>();
			avatarScript.SetNameOnAvatar();
		}
	}

	protected void SetStatusOnAvatar(string username, string strStt)
	{
		int serverPos = GetServerPositionFromUsername(username);
		GameObject avtObj = (GameObject)mapClientPosToAvatar[serverPos];
		if (!(avtObj == null))
		{
			AvatarScript avatarScript = avtObj.GetComponent<AvatarScript>();
			avatarScript.SetStatus(strStt);
		}
	}

	protected void UpdatePlayerBalance(int clientPos, long balance)
	{
		GameObject avtObj = (GameObject)mapClientPosToAvatar[clientPos];
		if (!(avtObj == null))
		{
			AvatarScript avatarScript = avtObj.GetComponent<AvatarScript>();
			avatarScript.SetKoin(balance);
			// Keeps the player record in step with the avatar's display. For seat 0 the global
			// context balance is updated too.
			GetPlayer(clientPos).balance = balance;
			if (clientPos == 0)
			{
				BemContext.GetInstance().balance = balance;
			}
		}
	}

	protected void SelectionInviteClick(object tag)
	{
		string username = (string)tag;
		Debug.Log("------------ Invite : " + username);
		BemContext.GetInstance().session.InvitePlayer(username);
	}

	protected void TablePasswordSet(string pwd)
	{
		BemContext.GetInstance().session.SetTablePwd(pwd);
	}

	/// <summary>
	/// Tag is the int set in the player-count menu.
	/// </summary>
	protected void SelectionSetPlayerClick(object tag)
	{
		int num = (int)tag;
		BemContext.GetInstance().session.SetNumPlayer(num);
	}

	protected void SelectionKickPlayerClick(object tag)
	{
		string username = (string)tag;
		BemContext.GetInstance().session.KickPlayer(username);
	}

	protected void ShowKickDialog(ArrayList lstPlayer)
	{
		if (lstPlayer == null || lstPlayer.Count == 0)
		{
			return;
		}
		GameObject UIRoot = GameObject.Find("UI Root");
		if (UIRoot == null)
		{
			return;
		}
		List<ActionItem> listItem = new List<ActionItem>();
		// The local user is left out and a blank screen name falls back to the username. Each
		// item's tag is the username given to SelectionKickPlayerClick.
		foreach (BasePlayer player in lstPlayer)
		{
			string screenName = player.screenName;
			if (player.username == BemContext.GetInstance().username)
			{
				continue;
			}
			if (screenName == null || screenName == string.Empty)
			{
				screenName = player.username;
			}
			ActionItem kickPlayerAction = new ActionItem(-1, screenName, player.username);
			listItem.Add(kickPlayerAction);
		}
		// Every entry may have been the local user, so nothing is shown if the filtered list is
		// empty.
		if (listItem.Count == 0)
		{
			return;
		}
		UnityEngine.Object loadedObject = Resources.Load("PanelSelection", typeof(UnityEngine.Object));
		GameObject panelSelectionObj = NGUITools.AddChild(UIRoot, (GameObject)loadedObject);
		PanelSelection panelSelection = panelSelectionObj.GetComponent<PanelSelection>();
		panelSelection.mSelectionItemClick = SelectionKickPlayerClick;
		panelSelection.SetListActionItem("Mời chơi", listItem);
	}

	public override void Player6hChat(string msg)
	{
		if (mEffect != null)
		{
			// Local chat always goes to bottom seat 0.
			mEffect.AddChatToPos(0, msg);
		}
	}

	public override void OnDispatch(KEvent kEvent)
	{
		// Base handling runs first, then this class's UI reactions for the same event.
		base.OnDispatch(kEvent);
		switch (kEvent.eventId)
		{
		case 9:
		case 10:
		{
			CommonString cmnStr = (CommonString)kEvent.dataObject;
			ShowToastMessage(cmnStr.value);
			break;
		}
		case 11:
		{
			// Parallel lists: usernames, and status codes where 1 means ready. The number of
			// status codes sets how many are read.
			CommonVectorValue cmnRdyNtfy = (CommonVectorValue)kEvent.dataObject;
			List<long> intlist = cmnRdyNtfy.lstIntValue;
			List<string> strlist = cmnRdyNtfy.lstStringValue;
			long numUpdate2 = intlist.Count;
			for (int j = 0; j < numUpdate2; j++)
			{
				string un = strlist[j];
				int rstt = (int)intlist[j];
				PlayerChangeReadyStatus(un, rstt == 1);
			}
			break;
		}
		case 29:
		{
			CommonVectorValue cmnMode = (CommonVectorValue)kEvent.dataObject;
			List<long> intQuickMode = cmnMode.lstIntValue;
			// First int is the mode (1 means quick play), second is seconds per turn, which also
			// becomes every avatar's timer length.
			long playMode = intQuickMode[0];
			long timeForOnePlay = intQuickMode[1];
			if (playMode == 1)
			{
				ShowPanelMarqueeText(string.Format("Bàn thiết lập ở chế độ chơi nhanh, thời gian chờ mỗi lượt là {0} giây", timeForOnePlay));
				mQuickPlay = true;
			}
			else
			{
				ShowPanelMarqueeText(string.Format("Bàn thiết lập ở chế độ chơi nhanh, thời gian chờ mỗi lượt là {0} giây", timeForOnePlay));
				mQuickPlay = false;
			}
			SetAvatarRunTime(timeForOnePlay);
			break;
		}
		case 16:
		{
			CommonVectorValue cmnChat = (CommonVectorValue)kEvent.dataObject;
			List<string> cmnStrChat = cmnChat.lstStringValue;
			string chatUsername = cmnStrChat[0];
			string chatMsg = cmnStrChat[1];
			int serverPos = GetServerPositionFromUsername(chatUsername);
			// Chat from position 0 is skipped, since local chat is shown through Player6hChat.
			if (mEffect != null && serverPos != 0)
			{
				mEffect.AddChatToPos(serverPos, chatMsg);
			}
			break;
		}
		case 141:
		{
			CommonVectorValue result = (CommonVectorValue)kEvent.dataObject;
			// Strings come in pairs, username then screen name, with one Koin value per player.
			// For example, 3 Koin values and 4 strings give 2 entries, because i=2 needs index 4.
			List<string> lstUsername = result.lstStringValue;
			List<long> lstKoin = result.lstIntValue;
			List<ActionItem> listItem = new List<ActionItem>();
			int numPlayer = 10;
			for (int i = 0; i < lstKoin.Count; i++)
			{
				if (i * 2 >= lstUsername.Count)
				{
					break;
				}
				string un = lstUsername[i * 2];
				string sn = lstUsername[i * 2 + 1];
				if (sn == null || sn == string.Empty)
				{
					sn = un;
				}
				long k = lstKoin[i];
				string name = string.Format("{0} - Koin: {1}", sn, RallatorUtil.FormatCurrency(k));
				ActionItem invitationAction = new ActionItem(-1, name, un);
				listItem.Add(invitationAction);
				// Stops after the tenth entry, so the list never has more than numPlayer items.
				if (i >= numPlayer - 1)
				{
					break;
				}
			}
			if (listItem.Count > 0)
			{
				GameObject UIRoot = GameObject.Find("UI Root");
				if (UIRoot == null)
				{
					return;
				}
				UnityEngine.Object loadedObject = Resources.Load("PanelSelection", typeof(UnityEngine.Object));
				GameObject panelSelectionObj = NGUITools.AddChild(UIRoot, (GameObject)loadedObject);
				PanelSelection panelSelection = panelSelectionObj.GetComponent<PanelSelection>();
				panelSelection.mSelectionItemClick = SelectionInviteClick;
				panelSelection.SetListActionItem("Mời chơi", listItem);
			}
			else
			{
				// Shown when there are no free players to invite.
				ShowToastMessage("Không có người chơi rảnh");
			}
			break;
		}
		}
	}
}
