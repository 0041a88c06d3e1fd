/*
 * Drives the shared table screen for nine-seat card games: it binds nine avatar objects and eight
 * invite slots to client seat numbers, turns server seat numbers into client seats so the local
 * player is always seat 0, and routes server events to avatars, toasts and selection panels.
 * Subclasses supply the player lookup through GetPlayer and GetClientPositionFromUsername. Start
 * must run first, because SetupLayout fills the seat-to-avatar tables that nearly every other
 * method reads. Host menu choices, leave requests and invite or kick choices all end in calls on
 * the shared session object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using bem.proto;
using UnityEngine;

/// <summary>
/// 所有赌博大厅的基类，类9张牌
/// </summary>
public abstract class Gamb9Scene : GambCommon
{
    /// <summary>
    /// Box id passed to ShowConfirmBox; ConfirmBoxClose acts only on a result carrying this id.
    /// </summary>
    private const int BOX_CONFIRM_QUIT = 1;
		
	/// <summary>
	/// 游戏层抬头的深度
	/// </summary>
	public const int DEPTH_ACTION_PANEL = 20;

    /// <summary>
    /// The local player's seat in client numbering, which CalculateGamePostionMapping pins to the
    /// server seat given to it.
    /// </summary>
    public const int POS_6H = 0;
	
	/// <summary>
	/// 当前
	/// </summary>
	protected bool mGamePlaying = false;
    /// <summary>
    /// Decides whether leaving the table needs a confirmation first.
    /// </summary>
    protected bool mMePlaying=false;

    /// <summary>
    /// Flipped by host button 5 and overwritten by server event 29, so the host toggle starts from
    /// the last state the server reported.
    /// </summary>
    protected bool mQuickPlay = false;
	
	/// <summary>
	/// May stay null; every chat path checks it before use.
	/// </summary>
	protected EffectPanel mEffect = null;

    protected ActionButtonGroup mActionBtnGroup = null;

    protected abstract BasePlayer GetPlayer(int clientPos);

    protected abstract int GetClientPositionFromUsername(string username);

    /// <summary>
    /// Server seat to client seat; rebuilt from scratch by each CalculateGamePostionMapping call.
    /// </summary>
    protected Hashtable mapServerPosToClientPos = new Hashtable();
    /// <summary>
    /// Keys are client seats 0 to 8; a Hashtable lookup of a missing key yields null, which the
    /// null-guarded helpers treat as no avatar.
    /// </summary>
    protected Hashtable mapClientPosToAvatar = new Hashtable();
    /// <summary>
    /// Keys are client seats 1 to 8 only, since seat 0 is the local player and gets no invite slot.
    /// </summary>
    protected Hashtable mapClientPosToInvite = new Hashtable();

    /// <summary>
    /// Compared with the logged-in username in AmIHost and pushed to every avatar by
    /// CheckShowHostIcon.
    /// </summary>
    protected string mHostName = String.Empty;
		
	public override void Start ()
	{
		// The base start runs first because SetupLayout can replay a stored event through
		// OnDispatch, which calls the base dispatcher.
		base.Start();
		SetupLayout();
	}
    #region Layout && Avatar

    protected virtual void SetupLayout()
    {
        // The scene must hold objects named Avatar1 to Avatar9; client seat i is bound to
        // Avatar(i+1) and its click calls ClickOnAvatar.
        for(int i=0;i<=8;++i)
        {
            GameObject avatar = GameObject.Find("Avatar" + (i+1));
            avatar.GetComponent<AvatarScript>().SetCallBack(new AvatarCallback(new AvatarCallback.AvatarClickDelegate(this.ClickOnAvatar)));
            mapClientPosToAvatar.Add(i, avatar);
        }

        // Seat i gets Invite(i+1), so seats 1 to 8 use Invite2 to Invite9.
        for (int i = 1; i <= 8; ++i)
        {
            GameObject invite = GameObject.Find("Invite" + (i+1));
            mapClientPosToInvite.Add(i, invite);
        }
		
		GameObject uiRoot = GameObject.Find("UI Root");
		
		// A new panel under UI Root at depth 20 hosts the action buttons, keeping them above the
		// layer its depth is meant to cover.
		GameObject actionPanel = NGUITools.AddChild(uiRoot);
		actionPanel.name = "PanelGameAction";
		UIPanel pnl = actionPanel.AddComponent<UIPanel>();
		pnl.depth = DEPTH_ACTION_PANEL;
		
		mActionBtnGroup = actionPanel.AddComponent<ActionButtonGroup>();

        // Turn timer in seconds: 20 for lieng9p, otherwise 15, and for bacaychuong the avatar
        // timers are left unset here.
        float timePlay = 15;
        if (BemContext.GetInstance().currentGameCode.Equals("lieng9p"))
        {
            timePlay = 20;
        }

        Debug.Log("------ set time:" + timePlay);
        if (!BemContext.GetInstance().currentGameCode.Equals("bacaychuong"))
        {
            SetAvatarRunTime(timePlay);
        }
		
		// A timing event stored before this scene loaded is replayed so its timer value reaches
		// the avatars created above.
		if(StaticData.kEventTimePlay != null)
		{
			OnDispatch(StaticData.kEventTimePlay);
		}
    }

    /// <summary>
    /// Builds the seat mapping by rotation: client seat = (server seat - serverPosOf6h + 9) mod 9.
    /// For serverPosOf6h = 3, server 3 maps to 0, server 4 to 1, server 8 to 5, server 0 to 6 and
    /// server 2 to 8.
    /// </summary>
    protected virtual void CalculateGamePostionMapping(int serverPosOf6h)
    { 
        //calculate serverPos To clientPos mapping
        int[] arrServerPos = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
        int numPlayer = arrServerPos.Length;
        // If serverPosOf6h is outside 0 to 8, both values stay 0 and the result is the identity
        // mapping.
        int posServer6h = 0;
        int index6h = 0;
        for (int iFor = 0; iFor < numPlayer; iFor++)
        {
            int posServer = arrServerPos[iFor];
            if (posServer == serverPosOf6h)
            {
                posServer6h = posServer;
                index6h = iFor;
            }
        }
        // suppose our's client postion is always 0 (6h) -> serverPos is myServerPost
        mapServerPosToClientPos.Clear();
        mapServerPosToClientPos.Add(posServer6h, 0);

        // Walks the remaining eight seats clockwise from the local seat, wrapping the array index
        // past 8 back to 0.
        for (int iFor = 1; iFor <= numPlayer - 1; iFor++)
        {
            int iPostServerIndex = index6h + iFor;
            if (iPostServerIndex > numPlayer - 1)
            {
                iPostServerIndex -= numPlayer;
            }

            int iPosServer = arrServerPos[iPostServerIndex];

            // Client seats are taken in plain order 1 to 8, so each successive server seat lands
            // on the next client seat.
            int iPosClient = arrServerPos[iFor];

            mapServerPosToClientPos.Add(iPosServer, iPosClient);
        }
    }


    /// <summary>
    /// Opens the info panel for another player's seat; clicks on seat 0 and on seats with no player
    /// are ignored.
    /// </summary>
    protected void ClickOnAvatar(int clientPos)
    {
        if (clientPos == 0)
        {
            return;
        }

        BasePlayer player = GetPlayer(clientPos);
        if (player != null)
        {
            // show panel player info
            GameObject uiRoot = GameObject.Find("UI Root");
            if (uiRoot == null) return;

            UnityEngine.Object objPanelPlayer = Resources.Load("PanelPlayerInfo", typeof(UnityEngine.Object));
            GameObject panelPlayGO = (GameObject)NGUITools.AddChild(uiRoot, (GameObject)objPanelPlayer);

            // avatar fb
            GameObject avatar = (GameObject)mapClientPosToAvatar[clientPos];
            AvatarScript script = avatar.GetComponent<AvatarScript>();
            // The avatar's current picture is passed on so the panel can show it without loading
            // it again.
            Texture2D texture = script.textureAvt;

            PanelPlayerInfo panelPlayer = panelPlayGO.GetComponent<PanelPlayerInfo>();
            // The host flag is passed so the panel can differ for the table host.
            panelPlayer.SetPlayerInfo(player, AmIHost(), texture);
        }
    }

    protected virtual void HideAllAvatar()
    {
        Debug.Log("--------hide all avatar");
        foreach (GameObject avatar in mapClientPosToAvatar.Values)
        {
            if (avatar != null)
            {
                avatar.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Sets the length of the turn countdown on all nine avatars without starting any of them.
    /// </summary>
    protected void SetAvatarRunTime(float time)
    {
        foreach (GameObject avatar in mapClientPosToAvatar.Values)
        {
            if (avatar != null)
            {
                 AvatarScript script = avatar.GetComponent<AvatarScript>();
                 script.SetTotalTimeRun(time);
            }
        }
    }

    protected void StopAllAvatarRunTime()
    {
        foreach (GameObject avatar in mapClientPosToAvatar.Values)
        {
            if (avatar != null)
            {
                AvatarScript script = avatar.GetComponent<AvatarScript>();
                script.StopTimeCircle();
            }
        }
    }

    /// <summary>
    /// Matches on the clientPos stored inside the avatar script, set by SetAvatarInfo, not on the
    /// table key, so an avatar never filled by ShowInfoOnAvatar never matches.
    /// </summary>
    protected void StartAvatarRunTime(int clientPos)
    {
        foreach (GameObject avatar in mapClientPosToAvatar.Values)
        {
            if (avatar != null)
            {
                AvatarScript script = avatar.GetComponent<AvatarScript>();

                if (script.clientPos == clientPos)
                {
                    script.RunTimeCicle();
                }
            }
        }
    }


    protected void StopAvatarRunTime(int clientPos)
    {
        foreach (GameObject avatar in mapClientPosToAvatar.Values)
        {
            if (avatar != null)
            {
                AvatarScript script = avatar.GetComponent<AvatarScript>();
                if (script.clientPos == clientPos)
                {
                    script.StopTimeCircle();
                }
            }
        }
    }

    #endregion

    protected override void ProcessRequestLeaveTable()
    {
        // While the local player is in a hand, leaving waits for confirmation; otherwise the
        // leave, loading box and scene change happen at once.
        if (mMePlaying)
        {
            ShowConfirmBox(BOX_CONFIRM_QUIT, new ConfirmBoxCallback(new ConfirmBoxCallback.ConfirmBoxResultDelegate(this.ConfirmBoxClose)), "Bạn sẽ bị phạt nếu rời bàn lúc ván chơi chưa kết thúc?");
        }
        else
        { 
            BemContext.GetInstance().session.LeaveTable();
            ShowLoadingBox();
            Application.LoadLevel("SceneTables");
        }
    }

    /// <summary>
    /// Callback for confirm boxes; a "no" answer or a different box id leaves the player at the
    /// table.
    /// </summary>
    public void ConfirmBoxClose(int boxId, bool yesClick)
    {
        if (boxId == BOX_CONFIRM_QUIT)
        {
            if (yesClick)
            {
                BemContext.GetInstance().session.LeaveTable();
                ShowLoadingBox();
                Application.LoadLevel("SceneTables");
            }
        }
    }

    protected void ShowInfoOnAvatar(BasePlayer bp)
    {
        // Fills and shows the seat's avatar from the player model; an unknown seat yields null and
        // is skipped.
        GameObject avatar = (GameObject)mapClientPosToAvatar[bp.clientPos];
        if (avatar != null)
        {
            avatar.SetActive(true);
            AvatarScript script = avatar.GetComponent<AvatarScript>();
            script.SetAvatarInfo(bp.clientPos, bp.screenName, bp.username, bp.avatarName, bp.balance, bp.vipLevel);
            // An empty host name is passed here; CheckShowHostIcon later supplies the real one.
            script.CheckShowHostIcon(string.Empty);

            // In baucua the local player's avatar is filled and then hidden again, so seat 0 stays
            // invisible.
            if (bp.clientPos == 0 && BemContext.GetInstance().currentGameCode.Equals("baucua"))
            {
                avatar.SetActive(false);
            }
        }
    }


    /// <summary>
    /// The first parameter is a client seat; the avatar is shown even if it was hidden before its
    /// coin count is set.
    /// </summary>
    protected void setMoneyAvatar(int mapClientPosToAvatars, long money)
    {
        GameObject avatar = (GameObject)mapClientPosToAvatar[mapClientPosToAvatars];
        if (avatar != null)
        {
            avatar.SetActive(true);
            AvatarScript script = avatar.GetComponent<AvatarScript>();
            script.SetKoin(money);
            Debug.Log("---------> " + money + " | " + mapClientPosToAvatars);
        }
    }

    #region Effect

    /// <summary>
    /// Returns the avatar position in its panel's space for effects. Seats 0, 1, 4, 5 and 8 use the
    /// avatar's local position as is, seats 2 and 3 add the right anchor's offset, seats 6 and 7
    /// add the left anchor's offset, and any other seat or a missing avatar gives (0, 0).
    /// </summary>
    public virtual Vector2 GetAvatarScreenPosition(int clientPos)
    {
        // clientPos = 0,1,4,5,8 - nhung avatar nam o giua man hinh
        if (clientPos == 0 || clientPos == 1 || clientPos == 4 || clientPos == 5 || clientPos == 8)
        {
            GameObject avatar = (GameObject)mapClientPosToAvatar[clientPos];
            if (avatar == null)
            {
                return new Vector2(0f, 0f);
            }

            // The Vector3 local position is converted to Vector2, so the z value is dropped.
            return avatar.transform.localPosition;
        }
        // clientPos = 2, 3 - nhung avatar nam phia ben phai man hinh
        else if (clientPos == 2 || clientPos == 3)
        { 
            UIAnchor anchorRight = transform.Find("PanelAvatar/AnchorRight").GetComponent<UIAnchor>();
            GameObject avatar = (GameObject)mapClientPosToAvatar[clientPos];
            if (avatar == null)
            {
                return new Vector2(0f, 0f);
            }
            return (avatar.transform.localPosition + anchorRight.transform.localPosition);
        }
        // clientPos = 6, 7 - nhung avatar nam phia ben trai man hinh
        else if (clientPos == 6 || clientPos == 7)
        {
            UIAnchor anchorLeft = transform.Find("PanelAvatar/AnchorLeft").GetComponent<UIAnchor>();
            GameObject avatar = (GameObject)mapClientPosToAvatar[clientPos];
            if (avatar == null)
            {
                return new Vector2(0f, 0f);
            }
            return (avatar.transform.localPosition + anchorLeft.transform.localPosition);
        }

        return new Vector2(0f, 0f);
    }
    #endregion

    #region Button Handle
    /// <summary>
    /// Handles host menu buttons: 3 asks for a table password, 4 asks for a player count, 5 toggles
    /// quick play; other ids only log.
    /// </summary>
    protected virtual void ButtonActionHostClick(int btnId)
    {
        Debug.Log("----------- Button Action Host Gamb4 Click: " + btnId);
        switch (btnId)
        { 
            case 4:
            GameObject uiRoot = GameObject.Find("UI Root");
            if (uiRoot == null) return;
            List<ActionItem> lstAcition = new List<ActionItem>();
            // Offers counts 2, 3 and 4, each tagged with its int value, which
            // SelectionSetPlayerClick unboxes.
            for (int i = 2; i <= 4; i++)
            {
                lstAcition.Add(new ActionItem(-1, i + " người chơi", i));
            }

            UnityEngine.Object objPanel = Resources.Load("PanelSelection", typeof(UnityEngine.Object));
            GameObject panelGO = (GameObject)NGUITools.AddChild(uiRoot, (GameObject)objPanel);
            PanelSelection panel = panelGO.GetComponent<PanelSelection>();
            panel.mSelectionItemClick = new PanelSelection.SelectionItemClickDelegate(this.SelectionSetPlayerClick);
            panel.SetListActionItem("Số người chơi", lstAcition);
            break;

            case 3:
            GameObject uiRoot2 = GameObject.Find("UI Root");
            if (uiRoot2 == null) return;
            UnityEngine.Object objPanelpass = Resources.Load("PanelPassword", typeof(UnityEngine.Object));
            GameObject panelGOpass = (GameObject)NGUITools.AddChild(uiRoot2, (GameObject)objPanelpass);
            PanelPassword panelpass = panelGOpass.GetComponent<PanelPassword>();
            panelpass.mPasswordInputDone = new PanelPassword.PasswordInputDoneDelegate(this.TablePasswordSet);
            panelpass.SetTitle("Mật khẩu");
            break;

            case 5:
            // The new state is sent to the server right away; event 29 later reports the table's
            // actual setting.
            mQuickPlay = !mQuickPlay;
            BemContext.GetInstance().session.SetQuickPlayMode(mQuickPlay);
            break;
        }
    }

    /// <summary>
    /// Does nothing unless the scene has PanelPopup/AnchorRight; the menu's clicks go to
    /// ButtonActionHostClick.
    /// </summary>
    protected void ShowHostActionMenu()
    {
        GameObject parent = GameObject.Find("PanelPopup/AnchorRight");
        if (parent == null)
        { 
            return;
        }
        UnityEngine.Object obj = Resources.Load("PanelHostMenu", typeof(UnityEngine.Object));
        GameObject panelGO = (GameObject)NGUITools.AddChild(parent, (GameObject)obj);
        PanelHostMenu panel = panelGO.GetComponent<PanelHostMenu>();
        panel.callback = new PanelHostMenu.HostMenuClickDelegate(this.ButtonActionHostClick);
    }

    #endregion

    /// <summary>
    /// Stops the seat's countdown before hiding its avatar, then lets the freed seat show its
    /// invite slot.
    /// </summary>
    protected void PlayerLeaveTable(int clientPos)
    {
        StopAvatarRunTime(clientPos);

        GameObject avatar = (GameObject)mapClientPosToAvatar[clientPos];
        if (avatar != null)
        {
            avatar.SetActive(false);
        }

        // check show invite
        CheckShowInvite();
    }

    /// <summary>
    /// Each seat 1 to 8 shows its invite slot exactly when its avatar is inactive, so the two
    /// always alternate.
    /// </summary>
    protected virtual void CheckShowInvite()
    {
        int[] posArrs = new int[] { 1, 2, 3, 4, 5, 6, 7, 8};
        foreach (int pos in posArrs)
        {
            GameObject avatar = (GameObject)mapClientPosToAvatar[pos];
            GameObject invite = (GameObject)mapClientPosToInvite[pos];
            invite.SetActive(!(avatar.activeSelf));
        }
    }

    /// <summary>
    /// Unlike most helpers here this loop has no null check, so it relies on all nine avatars
    /// existing.
    /// </summary>
    protected virtual void CheckShowHostIcon()
    {
        foreach (GameObject avatar in mapClientPosToAvatar.Values)
        {
            AvatarScript script = avatar.GetComponent<AvatarScript>();
            script.CheckShowHostIcon(mHostName);
        }
    }

    /// <summary>
    /// True when the logged-in username equals the stored host name.
    /// </summary>
    protected bool AmIHost()
    {
        if (BemContext.GetInstance().username == mHostName)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Ready marks are ignored while a game is running.
    /// </summary>
    protected virtual void PlayerChangeReadyStatus(string username, bool ready)
    {
        if (mGamePlaying)
        {
            return;
        }

        int clientPos = GetClientPositionFromUsername(username);
        GameObject avatar = (GameObject)mapClientPosToAvatar[clientPos];
        AvatarScript script = avatar.GetComponent<AvatarScript>();
        script.SetReady(ready);
    }

    protected void SetNameOnAvatar(string username)
    {
        int clientPos = GetClientPositionFromUsername(username);
        GameObject avatar = (GameObject)mapClientPosToAvatar[clientPos];
        if (avatar == null)
        {
            return;
        }
        AvatarScript script = avatar.GetComponent<AvatarScript>();
        script.SetNameOnAvatar();
    }

    protected void SetStatusOnAvatar(string username, string strStt)
    {
        int clientPos = GetClientPositionFromUsername(username);
        GameObject avatar = (GameObject)mapClientPosToAvatar[clientPos];
        if (avatar == null)
        {
            return;
        }
        AvatarScript script = avatar.GetComponent<AvatarScript>();
        script.SetStatus(strStt);
    }

    /// <summary>
    /// Updates the avatar, then the player model, then for seat 0 the global balance; a missing
    /// avatar returns early, so none of the three changes.
    /// </summary>
    protected void UpdatePlayerBalance(int clientPos, long balance)
    {
        GameObject avatar = (GameObject)mapClientPosToAvatar[clientPos];
        if (avatar == null)
        {
            return;
        }
        AvatarScript script = avatar.GetComponent<AvatarScript>();
        script.SetKoin(balance);

        // update vao list player
        BasePlayer bp = GetPlayer(clientPos);
        if (bp != null)
        {
            bp.balance = balance;
        }

        if (clientPos == 0)
        {
            BemContext.GetInstance().balance = balance;
        }
    }


    #region PanelInvite & Table password

    protected void SelectionInviteClick(System.Object tag)
    {
        // The tag is a username, as set by the invite list built for event 141.
        String username = (String)tag;
        Debug.Log("------------ Invite : " + username);
        BemContext.GetInstance().session.InvitePlayer(username);
    }

    protected void TablePasswordSet(String pwd)
    {
        BemContext.GetInstance().session.SetTablePwd(pwd);
    }

    protected void SelectionSetPlayerClick(System.Object tag)
    {
        // The tag is a boxed int from the player-count list, so it is unboxed directly.
        int numPlayer = (int)tag;
        BemContext.GetInstance().session.SetNumPlayer(numPlayer);
    }

    protected void SelectionKickPlayerClick(System.Object tag)
    {
        // The tag is a username, as set by ShowKickDialog.
        string username = (String)tag;
        BemContext.GetInstance().session.KickPlayer(username);
    }
    #endregion


    #region chat


    /// <summary>
    /// Offers every listed player except the local user for kicking, showing the screen name or,
    /// when it is empty, the username; no panel opens if nobody is left.
    /// </summary>
    protected void ShowKickDialog(ArrayList lstPlayer)
    {
        if (lstPlayer == null || lstPlayer.Count == 0) return;
        GameObject uiRoot = GameObject.Find("UI Root");
        if (uiRoot == null) return;
        List<ActionItem> lstAcition = new List<ActionItem>();
        foreach (BasePlayer bp in lstPlayer)
        {
            string nameShow = bp.screenName;
            if (bp.username == BemContext.GetInstance().username) continue;
            if (nameShow == null || nameShow == string.Empty)
            {
                nameShow = bp.username;
            }

            lstAcition.Add(new ActionItem(-1, nameShow, bp.username));
        }

        if (lstAcition.Count == 0)
        {
            return;
        }

        UnityEngine.Object objPanel = Resources.Load("PanelSelection", typeof(UnityEngine.Object));
        GameObject panelGO = (GameObject)NGUITools.AddChild(uiRoot, (GameObject)objPanel);
        PanelSelection panel = panelGO.GetComponent<PanelSelection>();
        panel.mSelectionItemClick = new PanelSelection.SelectionItemClickDelegate(this.SelectionKickPlayerClick);
        panel.SetListActionItem("Mời chơi", lstAcition);
    }

    /// <summary>
    /// Chat from the local player is drawn at seat 0, the path event 16 does not use.
    /// </summary>
    public override void Player6hChat(string msg)
    {
        if (mEffect != null)
        {
            mEffect.AddChatToPos(0, msg);
        }
    }

    #endregion

    protected override void UpdateBalanceFromServer(long newBalance)
    {
        // A balance pushed by the server always belongs to the local player, seat 0.
        UpdatePlayerBalance(0, newBalance);
    }  

    #region Dispatch

    public override void OnDispatch(KEvent kEvent)
    {
        // The base dispatcher sees every event first; the cases below add the table-level
        // handling.
        base.OnDispatch(kEvent);

        switch (kEvent.eventId)
        {
            // Ints hold a flag then a balance, and strings hold the username; the balance is
            // applied only when the flag is 0.
            case 321:
                {
                    CommonVectorValue data = (CommonVectorValue)kEvent.dataObject;
                    List<long> lstIntValue = data.lstIntValue;
                    List<string> lstStringValue = data.lstStringValue;
                    long isWH = lstIntValue[0];
                    long balance = lstIntValue[1];
                    string username = lstStringValue[0];
                    if (isWH == 0)
                    {
                        Debug.Log("---------- BALANCE UPDATED: " + username + " - " + balance);

                        int clientPos = GetClientPositionFromUsername(username);
                        UpdatePlayerBalance(clientPos, balance);
                    }
                }
                break;

            case 345:
                {
                    CommonString commonString = (CommonString)kEvent.dataObject;
                    string strData = commonString.value;
                    ShowGameHelpBox(strData);
                }
                break;

            case 9:
            case 10:
                {
                    CommonString cs = (CommonString)kEvent.dataObject;
                    ShowToastMessage(cs.value);
                }
                break;

            // The two lists are parallel, and the count comes from the int list, so the string
            // list must be at least as long; a value of 1 means ready.
            case 11:
                {
                    CommonVectorValue cmmVec = (CommonVectorValue)kEvent.dataObject;
                    List<string> lstStringReady = cmmVec.lstStringValue;
                    List<long> lstIntReady = cmmVec.lstIntValue;
                    long countReady = lstIntReady.Count;
                    for (int iForReady = 0; iForReady < countReady; iForReady++)
                    {
                        string username = lstStringReady[iForReady];
                        int readyStt = (int)lstIntReady[iForReady];
                        PlayerChangeReadyStatus(username, (readyStt == 1));
                    }

                    break;
                }
            // Ints hold an on flag and a wait time in seconds; the flag sets mQuickPlay and the
            // time becomes the countdown length on all avatars.
            case 29:
                CommonVectorValue cmmValue = (CommonVectorValue)kEvent.dataObject;
                List<long> lstInt = cmmValue.lstIntValue;
                long isOn = lstInt[0];
                long timeQuickChange = lstInt[1];

                if (isOn == 1)
                {
                    ShowPanelMarqueeText(string.Format("Bàn thiết lập ở chế độ chơi nhanh, thời gian chờ mỗi lượt là {0} giây", timeQuickChange));
                    mQuickPlay = true;
                }
                else
                {
                    ShowPanelMarqueeText(string.Format("Bàn thiết lập ở chế độ chơi nhanh, thời gian chờ mỗi lượt là {0} giây", timeQuickChange));
                    mQuickPlay = false;
                }

                SetAvatarRunTime(timeQuickChange);
                break;
            case 16:
                {
                    CommonVectorValue data = (CommonVectorValue)kEvent.dataObject;
                    List<string> lstString = data.lstStringValue;
                    string username = lstString[0];
                    string msg = lstString[1];
                    int clientPos = GetClientPositionFromUsername(username);
                    // Messages whose sender maps to seat 0 are not drawn here.
                    if (mEffect != null && clientPos != 0)
                    {
                        mEffect.AddChatToPos(clientPos, msg);
                    }
                }
                break;

            // Strings come in pairs (username, screen name) and ints hold one balance per pair;
            // each pair becomes an invite entry tagged with the username.
            case 141:
                CommonVectorValue dataKick = (CommonVectorValue)kEvent.dataObject;
                List<string> lstMark = dataKick.lstStringValue;
                List<long> lstScoreMark = dataKick.lstIntValue;

                List<ActionItem> lstkick = new List<ActionItem>();

                int maxPlayerList = 10;
                for (int i = 0; i < lstScoreMark.Count; i++)
                {
                    // Stops when the string list runs out of pairs: with 3 balances and 4 strings,
                    // entries 0 and 1 are built and entry 2 stops because 4 >= 4.
                    if (i * 2 >= lstMark.Count) break;
                    string n = lstMark[i * 2];
                    string sc = lstMark[i * 2 + 1];

                    // An empty screen name falls back to the username.
                    if (sc == null || sc == string.Empty)
                    {
                        sc = n;
                    }
                    long m = lstScoreMark[i];

                    string displayText = string.Format("{0} - Koin: {1}", sc, RallatorUtil.FormatCurrency(m));
                    ActionItem item = new ActionItem(-1, displayText, n);
                    lstkick.Add(item);

                    // Caps the list at 10 entries, i from 0 to 9.
                    if (i >= maxPlayerList - 1)
                    {
                        break;
                    }
                }

                if (lstkick.Count > 0)
                {
                    GameObject uiRoot = GameObject.Find("UI Root");
                    // A missing UI Root returns from OnDispatch entirely, not just from this case.
                    if (uiRoot == null) return;
                    UnityEngine.Object objPanelKick = Resources.Load("PanelSelection", typeof(UnityEngine.Object));
                    GameObject panelGOkick = (GameObject)NGUITools.AddChild(uiRoot, (GameObject)objPanelKick);
                    PanelSelection panelKick = panelGOkick.GetComponent<PanelSelection>();
                    panelKick.mSelectionItemClick = new PanelSelection.SelectionItemClickDelegate(this.SelectionInviteClick);
                    panelKick.SetListActionItem("Mời chơi", lstkick);
                }
                else
                {
                    // An empty list shows a toast message instead of opening a panel.
                    ShowToastMessage("Không có người chơi rảnh");
                }
                break;
        }
    }

    #endregion
}
