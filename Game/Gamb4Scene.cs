/*
 * Builds the shared seat layout for four-seat card tables and routes server events to it. Client
 * seats are keyed 0, 3, 6 and 9; position 6 is the local player, since balance updates for it also
 * go to BemContext and clicks on it are ignored. SetupLayout, run once from Start, fills
 * Hashtables that map each seat to its avatar, invite and card-count objects, and every later
 * helper looks seats up in them. OnDispatch decodes event payloads, resolves usernames to seats
 * through the subclass's GetClientPositionFromUsername, and updates avatars or opens NGUI panels.
 * Host-menu buttons and selection panels report back through delegates that send requests on the
 * session.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class Gamb4Scene : GambCommon
{
    /// <summary>
    /// Dialog id passed to ShowConfirmBox and checked again in ConfirmBoxClose, so the two values
    /// must stay equal.
    /// </summary>
    private const int BOX_CONFIRM_QUIT = 1;
    /// <summary>
    /// NGUI depth given to the runtime-created action panel; panels with higher depth draw over
    /// lower ones.
    /// </summary>
    private const int DEPTH_ACTION_PANEL = 20;

    /// <summary>
    /// Filled only by CalculateGamePostionMapping: key is a server seat number, value is the client
    /// seat where it is drawn.
    /// </summary>
    protected Hashtable mapServerPosToClientPos = new Hashtable();

    /// <summary>
    /// Keys 0, 3, 6 and 9. The invite and card-count maps below have no key 6, so lookups there for
    /// the local seat return null.
    /// </summary>
    protected Hashtable mapClientPosToAvatar = new Hashtable();
    protected Hashtable mapClientPosToInvite = new Hashtable();

    protected Hashtable mapClientPosToCardLeft = new Hashtable();

    protected string mHostName = string.Empty;

    /// <summary>
    /// While true, PlayerChangeReadyStatus ignores ready updates.
    /// </summary>
    protected bool mGamePlaying = false;
    /// <summary>
    /// While true, leaving the table first asks for confirmation in ProcessRequestLeaveTable.
    /// </summary>
    protected bool mMePlaying = false;

    /// <summary>
    /// Tracks the table's quick-play mode: toggled by host button 5 and overwritten by event 29.
    /// </summary>
    protected bool mQuickPlay = false;

    protected EffectPanel mEffect = null;

    protected ActionButtonGroup mActionBtnGroup = null;

    /// <summary>
    /// Whole-second copy of the last time given to SetAvatarRunTime; the float is cast, so 15.9
    /// would be stored as 15.
    /// </summary>
    protected int mGameRoundTimeInSec = 0;

    public override void Start()
    {
        base.Start();
        // init avatar click
        SetupLayout();
    }

    protected void SetupLayout()
    {
        GameObject avatar6h = GameObject.Find("Avatar6h");
        GameObject avatar3h = GameObject.Find("Avatar3h");
        GameObject avatar12h = GameObject.Find("Avatar12h");
        GameObject avatar9h = GameObject.Find("Avatar9h");

        avatar6h.GetComponent<AvatarScript>().SetCallBack(new AvatarCallback(this.ClickOnAvatar));
        avatar3h.GetComponent<AvatarScript>().SetCallBack(new AvatarCallback(this.ClickOnAvatar));
        avatar12h.GetComponent<AvatarScript>().SetCallBack(new AvatarCallback(this.ClickOnAvatar));
        avatar9h.GetComponent<AvatarScript>().SetCallBack(new AvatarCallback(this.ClickOnAvatar));

        // Registering the avatars here must happen before SetAvatarRunTime below, which walks this
        // map to set the timers.
        mapClientPosToAvatar.Add(6, avatar6h);
        mapClientPosToAvatar.Add(3, avatar3h);
        mapClientPosToAvatar.Add(0, avatar12h);
        mapClientPosToAvatar.Add(9, avatar9h);

        GameObject invite3h = GameObject.Find("Invite3h");
        GameObject invite12h = GameObject.Find("Invite12h");
        GameObject invite9h = GameObject.Find("Invite9h");

        mapClientPosToInvite.Add(3, invite3h);
        mapClientPosToInvite.Add(0, invite12h);
        mapClientPosToInvite.Add(9, invite9h);

        GameObject cardLeft3h = GameObject.Find("CardLeft3h");
        GameObject cardLeft12h = GameObject.Find("CardLeft12h");
        GameObject cardLeft9h = GameObject.Find("CardLeft9h");

        mapClientPosToCardLeft.Add(3, cardLeft3h);
        mapClientPosToCardLeft.Add(0, cardLeft12h);
        mapClientPosToCardLeft.Add(9, cardLeft9h);

        // Card-count badges start hidden; ShowCardLeft reveals one when a count arrives.
        cardLeft3h.SetActive(false);
        cardLeft9h.SetActive(false);
        cardLeft12h.SetActive(false);
        
        // In the four solo codes, only seat 0 keeps an invite button; CheckShowInvite uses the
        // same list so it never re-enables seats 3 and 9.
        if (BemContext.GetInstance().currentGameCode.Equals("solophom") ||
             BemContext.GetInstance().currentGameCode.Equals("solosam") ||
             BemContext.GetInstance().currentGameCode.Equals("solotienlenmndc") ||
                BemContext.GetInstance().currentGameCode.Equals("solotienlenmn"))
        {
            invite3h.SetActive(false);
            invite9h.SetActive(false);
        }

        // create action btn group
        GameObject objParent = GameObject.Find("UI Root");
        // The action button group sits on its own child panel under "UI Root" so its depth can be
        // set apart from the other UI.
        GameObject objPanelMe = NGUITools.AddChild(objParent);
        objPanelMe.name = "PanelGameAction";
        UIPanel panelMe = objPanelMe.AddComponent<UIPanel>();
        panelMe.depth = DEPTH_ACTION_PANEL;
        mActionBtnGroup = objPanelMe.AddComponent<ActionButtonGroup>();

        // Default per-turn time in seconds for codes the switch does not name; for example "bing"
        // gets 60 and "lieng" 20.
        float gameRoundTime = 15.0f;
        switch (BemContext.GetInstance().currentGameCode)
        {
            case "solophom":
            case "phom":
                gameRoundTime = 30f;
                break;
            case "solotienlenmn":
            case "solotienlenmndc":
            case "tienlenmnnhatantat":
            case "tienlenmn":
            case "tienlenmndc":
                gameRoundTime = 30f;
                break;
            case "lieng":
                gameRoundTime = 20f;
                break;
            case "solosam":
            case "sam":
                gameRoundTime = 30f;
                break;
            case "bacay":
                gameRoundTime = 15f;
                break;
            case "bing":
                gameRoundTime = 60f;
                break;
        }
        Debug.Log("------ set time:" + gameRoundTime);
        SetAvatarRunTime(gameRoundTime);

        // A stored event is replayed through OnDispatch after the default time is applied, so any
        // time it sets replaces the game-code default.
        if (StaticData.kEventTimePlay != null)
        {
            OnDispatch(StaticData.kEventTimePlay);
        }
    }

    /// <summary>
    /// Rotates the server seat order so that the given server seat is drawn at client 6. Example
    /// with serverPosOf6h = 0: idx6h = 2, so 0→6, 9→3, 6→0 and 3→9. A value not in the order leaves
    /// idx6h at 0 and realPos6h at 6, which gives the identity map.
    /// </summary>
    protected void CalculateGamePostionMapping(int serverPosOf6h)
    {
        int[] serverPositionOrder = { 6, 3, 0, 9 };
        int totalPosition = serverPositionOrder.Length;

        int realPos6h = 6;
        int idx6h = 0;
        for (int i = 0; i < totalPosition; ++i)
        {
            int curServerPos = serverPositionOrder[i];
            if (curServerPos == serverPosOf6h)
            {
                realPos6h = curServerPos;
                idx6h = i;
            }
        }

        // Cleared first so the Add calls below never meet an existing key; each of the four server
        // seats is added once.
        mapServerPosToClientPos.Clear();
        mapServerPosToClientPos.Add(realPos6h, 6);
        for (int i = 1; i <= totalPosition - 1; ++i)
        {
            int idx = idx6h + i;
            // Wraps the index around the four-entry array, for example idx 5 becomes 1.
            if (idx > totalPosition - 1)
            {
                idx = idx - totalPosition;
            }
            int realPos = serverPositionOrder[idx];
            // Visual seats are taken in the fixed order 3, 0, 9 for i = 1..3.
            int visualPos = serverPositionOrder[i];

            mapServerPosToClientPos.Add(realPos, visualPos);
        }
    }

    /// <summary>
    /// Subclasses own the player model; the helpers here treat a null result as an empty seat in
    /// ClickOnAvatar and at the jackpot display.
    /// </summary>
    protected abstract BasePlayer GetPlayer(int clientPos);
    protected abstract int GetClientPositionFromUsername(string username);

    /// <summary>
    /// Opens the info panel for another player's seat. The local seat 6 and empty seats do nothing,
    /// and AmIHost is passed so the panel knows whether the viewer is the host.
    /// </summary>
    protected void ClickOnAvatar(int clientPos)
    {
        if (clientPos == 6)
        {
            return;
        }
        BasePlayer bp = GetPlayer(clientPos);
        if (bp != null)
        {
            GameObject objParent = GameObject.Find("UI Root");
            if (objParent == null)
            {
                return;
            }

            UnityEngine.Object res = Resources.Load("PanelPlayerInfo", typeof(UnityEngine.Object));
            GameObject objPanel = NGUITools.AddChild(objParent, (GameObject)res);
            GameObject objAvatar = (GameObject) mapClientPosToAvatar[clientPos];
            AvatarScript avt = objAvatar.GetComponent<AvatarScript>();
            // The panel reuses the texture already loaded on the avatar rather than fetching it
            // again.
            Texture2D texAvatar = avt.textureAvt;
            PanelPlayerInfo panelInfo = objPanel.GetComponent<PanelPlayerInfo>();
            panelInfo.SetPlayerInfo(bp, AmIHost(), texAvatar);
        }
    }

    protected void HideAllAvatar()
    {
        foreach (GameObject objAvatar in mapClientPosToAvatar.Values)
        {
            if (objAvatar != null)
            {
                objAvatar.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Sets the same countdown length on every registered avatar and records it in
    /// mGameRoundTimeInSec.
    /// </summary>
    protected void SetAvatarRunTime(float time)
    {
        mGameRoundTimeInSec = (int)time;
        foreach (GameObject objAvatar in mapClientPosToAvatar.Values)
        {
            if (objAvatar != null)
            {
                AvatarScript avatarScript = objAvatar.GetComponent<AvatarScript>();
                avatarScript.SetTotalTimeRun(time);
            }
        }
    }

    protected void StopAllAvatarRunTime()
    {
        foreach (GameObject objAvatar in mapClientPosToAvatar.Values)
        {
            if (objAvatar != null)
            {
                AvatarScript avatarScript = objAvatar.GetComponent<AvatarScript>();
                avatarScript.StopTimeCircle();
            }
        }
    }

    /// <summary>
    /// Matches on each AvatarScript's own clientPos field rather than the map key, so only avatars
    /// whose script holds that position start their countdown.
    /// </summary>
    protected void StartAvatarRunTime(int clientPos)
    {
        foreach (GameObject objAvatar in mapClientPosToAvatar.Values)
        {
            if (objAvatar != null)
            {
                AvatarScript avatarScript = objAvatar.GetComponent<AvatarScript>();
                if (avatarScript.clientPos == clientPos)
                {
                    avatarScript.RunTimeCicle();
                }
            }
        }
    }

    protected void StopAvatarRunTime(int clientPos)
    {
        foreach (GameObject objAvatar in mapClientPosToAvatar.Values)
        {
            if (objAvatar != null)
            {
                AvatarScript avatarScript = objAvatar.GetComponent<AvatarScript>();
                if (avatarScript.clientPos == clientPos)
                {
                    avatarScript.StopTimeCircle();
                }
            }
        }
    }

    /// <summary>
    /// Leaving during a hand goes through a confirmation that warns of a penalty. Otherwise it
    /// leaves immediately: the session request is sent, the loading box is shown, then the table
    /// list scene loads.
    /// </summary>
    protected override void ProcessRequestLeaveTable()
    {
        if (mMePlaying)
        {
            // Dialog confirm
            ShowConfirmBox(BOX_CONFIRM_QUIT, new ConfirmBoxCallback(this.ConfirmBoxClose), "Bạn sẽ bị phạt nếu rời bàn lúc ván chơi chưa kết thúc?");
        }
        else
        {
            BemContext.GetInstance().session.LeaveTable();
            ShowLoadingBox();
            Application.LoadLevel("SceneTables");
        }
    }

    /// <summary>
    /// Acts only on the quit dialog's "yes"; any other box id or a "no" answer leaves the player
    /// seated.
    /// </summary>
    public void ConfirmBoxClose(int boxId, bool yesClick)
    {
        if (boxId == BOX_CONFIRM_QUIT && yesClick)
        {
            BemContext.GetInstance().session.LeaveTable();
            ShowLoadingBox();
            Application.LoadLevel("SceneTables");
        }
    }

    /// <summary>
    /// Shows the seat's avatar and pushes the player's identity, balance and VIP level into it; the
    /// seat comes from bp.clientPos.
    /// </summary>
    protected void ShowInfoOnAvatar(BasePlayer bp)
    {
        GameObject objAvatar = (GameObject)mapClientPosToAvatar[bp.clientPos];
        if (objAvatar != null)
        {
            objAvatar.SetActive(true);
            AvatarScript avatarScript = objAvatar.GetComponent<AvatarScript>();
            avatarScript.SetAvatarInfo(bp.clientPos, bp.screenName, bp.username, bp.avatarName, bp.balance, bp.vipLevel);
        }
    }

    /// <summary>
    /// Returns the avatar position in UI space for effects. Seat 0 uses the avatar's local position
    /// alone; seat 3 adds the right anchor's offset; seats 9 and 6 add the left anchor's offset.
    /// Any other value, or a missing avatar, gives (0, 0).
    /// </summary>
    public Vector2 GetAvatarScreenPosition(int clientPos)
    {
        if (clientPos == 0)
        {
            GameObject objAvatar = (GameObject)mapClientPosToAvatar[clientPos];
            if (objAvatar == null)
            {
                return new Vector2(0, 0);
            }
            return (Vector2)objAvatar.transform.localPosition;
        }
        else if (clientPos == 3)
        {
            UIAnchor uiAnchor = transform.Find("PanelAvatar/AnchorRight").GetComponent<UIAnchor>();
            GameObject objAvatar = (GameObject)mapClientPosToAvatar[clientPos];
            if (objAvatar == null)
            {
                return new Vector2(0, 0);
            }
            return (Vector2)(objAvatar.transform.localPosition + uiAnchor.transform.localPosition);
        }
        else if (clientPos == 9 || clientPos == 6)
        {
            UIAnchor uiAnchor = transform.Find("PanelAvatar/AnchorLeft").GetComponent<UIAnchor>();
            GameObject objAvatar = (GameObject)mapClientPosToAvatar[clientPos];
            if (objAvatar == null)
            {
                return new Vector2(0, 0);
            }
            return (Vector2)(objAvatar.transform.localPosition + uiAnchor.transform.localPosition);
        }
        return new Vector2(0, 0);
    }

    /// <summary>
    /// Handles host menu button ids 3 to 6; other ids are ignored. Virtual so subclasses can add
    /// buttons or replace these.
    /// </summary>
    protected virtual void ButtonActionHostClick(int btnId)
    {
        Debug.Log("----------- Button Action Host Gamb4 Click: " + btnId);
        GameObject objParent = GameObject.Find("UI Root");
        if (objParent == null)
        {
            return;
        }
        switch (btnId)
        {
            case 4:
                // Offers player counts 2, 3 and 4 with the int itself as the tag;
                // SelectionSetPlayerClick casts the tag back to int.
                List<ActionItem> lstAction = new List<ActionItem>();
                for (int i = 2; i <= 4; ++i)
                {
                    lstAction.Add(new ActionItem(-1, i + " người chơi", i));
                }
                UnityEngine.Object res = Resources.Load("PanelSelection", typeof(UnityEngine.Object));
                GameObject objPanel = NGUITools.AddChild(objParent, (GameObject)res);
                PanelSelection panelSelection = objPanel.GetComponent<PanelSelection>();
                panelSelection.mSelectionItemClick = new PanelSelection.SelectionItemClickDelegate(SelectionSetPlayerClick);
                panelSelection.SetListActionItem("Số người chơi", lstAction);
                break;
            case 3:
                UnityEngine.Object res2 = Resources.Load("PanelPassword", typeof(UnityEngine.Object));
                GameObject objPanel2 = NGUITools.AddChild(objParent, (GameObject)res2);
                PanelPassword panelPwd = objPanel2.GetComponent<PanelPassword>();
                panelPwd.mPasswordInputDone = new PanelPassword.PasswordInputDoneDelegate(TablePasswordSet);
                panelPwd.SetTitle("Đặt mật khẩu");
                break;
            case 6:
                // Only opens the table-name panel; no callback is wired here.
                UnityEngine.Object res3 = Resources.Load("PanelSetTableName", typeof(UnityEngine.Object));
                GameObject objPanel3 = NGUITools.AddChild(objParent, (GameObject)res3);
                break;
            case 5:
                // Flips the local flag and sends it; event 29 later sets mQuickPlay from the
                // server's reply.
                mQuickPlay = !mQuickPlay;
                BemContext.GetInstance().session.SetQuickPlayMode(mQuickPlay);
                break;
        }
    }

    /// <summary>
    /// Picks the menu prefab by game code: any code containing "solo" gets the solo menu, and
    /// exactly "bacay" gets its own menu. The menu starts with the current quick-play state and
    /// reports clicks to ButtonActionHostClick.
    /// </summary>
    protected void ShowHostActionMenu()
    {
        GameObject objParent = GameObject.Find("PanelPopup/AnchorRight");
        if (objParent == null)
        {
            return;
        }
        string strResource = "PanelHostMenu";
        if (BemContext.GetInstance().currentGameCode.Contains("solo"))
        {
            strResource = "PanelHostMenuForSolo";
        }
        if (BemContext.GetInstance().currentGameCode.Equals("bacay"))
        {
            strResource = "PanelHostMenuFor3Cay";
        }
        UnityEngine.Object res = Resources.Load(strResource, typeof(UnityEngine.Object));
        GameObject objPanel = NGUITools.AddChild(objParent, (GameObject)res);
        PanelHostMenu panelMenu = objPanel.GetComponent<PanelHostMenu>();
        panelMenu.ChangeQuickPlayState(mQuickPlay);
        panelMenu.callback = new PanelHostMenu.HostMenuClickDelegate(this.ButtonActionHostClick);
    }

    /// <summary>
    /// Stops the seat's timer before hiding it, then rechecks invites so the freed seat shows its
    /// invite button.
    /// </summary>
    protected void PlayerLeaveTable(int clientPos)
    {
        GameObject objAvatar = (GameObject)mapClientPosToAvatar[clientPos];
        if (objAvatar != null)
        {
            StopAvatarRunTime(clientPos);
            objAvatar.SetActive(false);
        }
        CheckShowInvite();
    }

    protected void HideCardLeft(int clientPos)
    {
        GameObject cardLeft = (GameObject)mapClientPosToCardLeft[clientPos];
        if (cardLeft != null)
        {
            cardLeft.SetActive(false);
        }
    }

    /// <summary>
    /// Seat 6 has no card-count object, so counts for it are ignored. The number is written as
    /// text, for example 7 becomes "7".
    /// </summary>
    protected void ShowCardLeft(int clientPos, int number)
    {
        GameObject cardLeft = (GameObject)mapClientPosToCardLeft[clientPos];
        if (cardLeft == null)
        {
            return;
        }
        cardLeft.SetActive(true);
        GameObject objLabel = cardLeft.transform.Find("Label").gameObject;
        objLabel.GetComponent<UILabel>().text = number + string.Empty;
    }

    /// <summary>
    /// For each seat that can hold an invite button, shows the invite exactly when that seat's
    /// avatar is inactive. Solo games check only seat 0.
    /// </summary>
    protected void CheckShowInvite()
    {
        int[] notAvatarPos = { 3, 9, 0 };
        if (BemContext.GetInstance().currentGameCode.Equals("solophom") ||
                BemContext.GetInstance().currentGameCode.Equals("solosam") ||
                BemContext.GetInstance().currentGameCode.Equals("solotienlenmndc") ||
                BemContext.GetInstance().currentGameCode.Equals("solotienlenmn"))
        {
            notAvatarPos = new int[] { 0 };
        }
        for (int i = 0; i < notAvatarPos.Length; ++i)
        {
            int clientPos = notAvatarPos[i];
            GameObject objAvatar = (GameObject)mapClientPosToAvatar[clientPos];
            GameObject objInvite = (GameObject)mapClientPosToInvite[clientPos];
            objInvite.SetActive(!objAvatar.activeSelf);
        }
    }

    /// <summary>
    /// Each avatar decides for itself whether to show the host icon, given the current host
    /// username.
    /// </summary>
    protected void CheckShowHostIcon()
    {
        foreach (GameObject objAvatar in mapClientPosToAvatar.Values)
        {
            AvatarScript avatarScript = objAvatar.GetComponent<AvatarScript>();
            avatarScript.CheckShowHostIcon(mHostName);
        }
    }

    /// <summary>
    /// mHostName starts empty and is compared with BemContext's username.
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
    /// Ready changes arriving during a hand are dropped. Otherwise the username is resolved to a
    /// seat and that avatar's ready mark is set.
    /// </summary>
    protected virtual void PlayerChangeReadyStatus(string username, bool ready)
    {
        if (mGamePlaying)
        {
            return;
        }
        int clientPos = GetClientPositionFromUsername(username);
        GameObject objChild = (GameObject)mapClientPosToAvatar[clientPos];
        if (objChild != null)
        {
            AvatarScript avatarScript = objChild.GetComponent<AvatarScript>();
            avatarScript.SetReady(ready);
        }
    }

    protected void SetNameOnAvatar(string username)
    {
        int clientPos = GetClientPositionFromUsername(username);
        GameObject objChild = (GameObject)mapClientPosToAvatar[clientPos];
        if (objChild == null)
        {
            return;
        }
        AvatarScript avatarScript = objChild.GetComponent<AvatarScript>();
        avatarScript.SetNameOnAvatar();
    }

    protected void SetStatusOnAvatar(string username, string strStt)
    {
        int clientPos = GetClientPositionFromUsername(username);
        GameObject objChild = (GameObject)mapClientPosToAvatar[clientPos];
        if (objChild == null)
        {
            return;
        }
        AvatarScript avatarScript = objChild.GetComponent<AvatarScript>();
        avatarScript.SetStatus(strStt);
    }

    /// <summary>
    /// Keeps three copies of the balance in step: the avatar label, the BasePlayer from GetPlayer,
    /// and for seat 6 the global BemContext balance. Expects GetPlayer to return a player for any
    /// seat that has an avatar.
    /// </summary>
    protected void UpdatePlayerBalance(int clientPos, long balance)
    {
        GameObject objChild = (GameObject)mapClientPosToAvatar[clientPos];
        if (objChild == null)
        {
            return;
        }
        AvatarScript avatarScript = objChild.GetComponent<AvatarScript>();
        avatarScript.SetKoin(balance);

        GetPlayer(clientPos).balance = balance;
    
        if (clientPos == 6)
        {
            BemContext.GetInstance().balance = balance;
        }
    }
    
    /// <summary>
    /// Tag is the username string set by the invite list in OnDispatch event 141.
    /// </summary>
    protected void SelectionInviteClick(object tag)
    {
        string uname = (string)tag;
        Debug.Log("------------ Invite : " + uname);
        BemContext.GetInstance().session.InvitePlayer(uname);
    }

    protected void TablePasswordSet(string pwd)
    {
        BemContext.GetInstance().session.SetTablePwd(pwd);
    }

    protected void SelectionSetPlayerClick(object tag)
    {
        int numPl = (int)tag;
        BemContext.GetInstance().session.SetNumPlayer(numPl);
    }

    /// <summary>
    /// Tag is the username set in ShowKickDialog, not the displayed name.
    /// </summary>
    protected void SelectionKickPlayerClick(object tag)
    {
        string uname = (string)tag;
        BemContext.GetInstance().session.KickPlayer(uname);
    }

    /// <summary>
    /// Lists every player except the local user, labelled by screen name or username when the
    /// screen name is empty. Returns without a panel when the list is null, empty, or holds only
    /// the local user.
    /// </summary>
    protected void ShowKickDialog(ArrayList lstPlayer)
    {
        if (lstPlayer == null || lstPlayer.Count == 0)
        {
            return;
        }
        GameObject objParent = GameObject.Find("UI Root");
        if (objParent == null)
        {
            return;
        }
        List<ActionItem> lstAction = new List<ActionItem>();
        foreach (BasePlayer bp in lstPlayer)
        {
            string name = bp.screenName;
            if (bp.username == BemContext.GetInstance().username)
            {
                continue;
            }
            if (name == null || name == string.Empty)
            {
                name = bp.username;
            }
            lstAction.Add(new ActionItem(-1, name, bp.username));
        }
        if (lstAction.Count == 0)
        {
            return;
        }

        UnityEngine.Object res = Resources.Load("PanelSelection", typeof(UnityEngine.Object));
        GameObject objPanel = NGUITools.AddChild(objParent, (GameObject)res);
        PanelSelection panelSelection = objPanel.GetComponent<PanelSelection>();
        panelSelection.mSelectionItemClick = new PanelSelection.SelectionItemClickDelegate(SelectionKickPlayerClick);
        
        panelSelection.SetListActionItem("Kick người chơi", lstAction);
    }

    /// <summary>
    /// Chat for seat 6 is shown through this override; event 16 skips seat 6.
    /// </summary>
    public override void Player6hChat(string msg)
    {
        if (mEffect != null)
        {
            mEffect.AddChatToPos(6, msg);
        }
    }

    protected override void UpdateBalanceFromServer(long newBalance)
    {
        UpdatePlayerBalance(6, newBalance);
    }

    /// <summary>
    /// Waits 2.5 seconds before showing the jackpot effect for the winner's seat.
    /// </summary>
    private IEnumerator DelayShowBingoJackpot(int clientPos, long koinJackPot, string namePlayer)
    {
        yield return new WaitForSeconds(2.5f);
        mEffect.AddJackpotBingoEffectToPos(clientPos, koinJackPot, namePlayer);
    }

    /// <summary>
    /// The base class handles the event first; each case then casts dataObject to the protobuf type
    /// it expects, so a mismatched payload throws. Unlisted event ids fall through to the default
    /// case.
    /// </summary>
    public override void OnDispatch(KEvent kEvent)
    {
        base.OnDispatch(kEvent);
        switch (kEvent.eventId)
        {
            case 403:
                // Jackpot amount is taken from the first int and the winner username from the
                // second string. The shown name falls back to the username when that user has no
                // seat here.
                bem.proto.CommonVectorValue resJackpotInfo = (bem.proto.CommonVectorValue)kEvent.dataObject;
                List<long> lstIntJackpotInfo = resJackpotInfo.lstIntValue;
                List<string> lstStrJackpotInfo = resJackpotInfo.lstStringValue;
                long koinJackPot = (long)lstIntJackpotInfo[0];
                string winner = lstStrJackpotInfo[1];

                int clientPosJackPot = GetClientPositionFromUsername(winner);
                BasePlayer bpJack = GetPlayer(clientPosJackPot);
                string winnerName = winner;
                if (bpJack != null)
                {
                    winnerName = bpJack.GetPlayerName();
                }
                StartCoroutine(DelayShowBingoJackpot(clientPosJackPot, koinJackPot, winnerName));
                break;

            case 321:
                bem.proto.CommonVectorValue res307 = (bem.proto.CommonVectorValue)kEvent.dataObject;
                List<long> lstInt307 = res307.lstIntValue;
                List<string> lstStr307 = res307.lstStringValue;

                // Payload is win amount and balance in the ints, username in the first string; the
                // balance is applied only when the win amount is 0.
                long winAmount = (long)lstInt307[0];
                long balance = (long)lstInt307[1];
                string username = lstStr307[0];
                if (winAmount == 0)
                {
                    int posId = GetClientPositionFromUsername(username);
                    UpdatePlayerBalance(posId, balance);
                }
                break;

            case 345:
                bem.proto.CommonString resHelp = (bem.proto.CommonString)kEvent.dataObject;
                string strHelp = resHelp.value;
                Debug.Log("Help=" + strHelp);
                ShowGameHelpBox(strHelp);
                break;

            // Both ids carry a single string that is shown as a toast.
            case 9:
            case 10:
                bem.proto.CommonString joinFail = (bem.proto.CommonString)kEvent.dataObject;
                ShowToastMessage(joinFail.value);
                break;
            case 11:
                // Ints and strings are parallel lists: entry i pairs a username with 1 for ready
                // and any other value for not ready. The string list must be at least as long as
                // the int list.
                bem.proto.CommonVectorValue resReady = (bem.proto.CommonVectorValue)kEvent.dataObject;
                List<long> lstIntReady = resReady.lstIntValue;
                List<string> lstStrReady = resReady.lstStringValue;
                long count = lstIntReady.Count;
                for (int i = 0; i < count; ++i)
                {
                    string uname = lstStrReady[i];
                    int isReady = (int)lstIntReady[i];

                    PlayerChangeReadyStatus(uname, isReady == 1);
                }
                break;
            case 29:
                bem.proto.CommonVectorValue resQuick = (bem.proto.CommonVectorValue)kEvent.dataObject;
                List<long> lstIntQuick = resQuick.lstIntValue;
                // The first int is the quick-play flag (1 sets it) and the second is the per-turn
                // seconds. The seconds replace the round time on every avatar whichever flag
                // arrives.
                long isQuick = (long)lstIntQuick[0];
                long secEach = (long)lstIntQuick[1];
                if (isQuick == 1)
                {
                    ShowPanelMarqueeText(String.Format("Bàn thiết lập ở chế độ chơi nhanh, thời gian chờ mỗi lượt là {0} giây", secEach));
                    mQuickPlay = true;
                }
                else
                {
                    ShowPanelMarqueeText(String.Format("Bàn thiết lập ở chế độ chơi nhanh, thời gian chờ mỗi lượt là {0} giây", secEach));
                    mQuickPlay = false;
                }
                SetAvatarRunTime(secEach);
                break;
            case 16:
                // First string is the sender username, second is the message; chat from seat 6 and
                // chat arriving when mEffect is null are not shown.
                bem.proto.CommonVectorValue resChat = (bem.proto.CommonVectorValue)kEvent.dataObject;
                List<string> lstStrChat = resChat.lstStringValue;
                string unameChat = lstStrChat[0];
                string chatMsg = lstStrChat[1];
                int clientPosChat = GetClientPositionFromUsername(unameChat);
                if (mEffect != null)
                {
                    if (clientPosChat != 6)
                    {
                        mEffect.AddChatToPos(clientPosChat, chatMsg);
                    }
                }
                break;
            case 141:
                
                // Strings come in username/screen-name pairs and ints hold one balance per pair.
                // Example: 3 balances and 6 strings give 3 entries; the loop also stops early if
                // the pairs run out.
                bem.proto.CommonVectorValue resInvite = (bem.proto.CommonVectorValue)kEvent.dataObject;
                List<string> lstStrInvite = resInvite.lstStringValue;

                List<long> lstIntInvite = resInvite.lstIntValue;

                List<ActionItem> lstActionInvite = new List<ActionItem>();
                int totalUsernameShow = 10;
                for (int i = 0; i < lstIntInvite.Count; ++i)
                {
                    if (i * 2 >= lstStrInvite.Count)
                    {
                        break;
                    }
                    string usernameInvite = lstStrInvite[i * 2];
                    string screenNameInvite = lstStrInvite[i * 2 + 1];
                    if (screenNameInvite == null || screenNameInvite == string.Empty)
                    {
                        screenNameInvite = usernameInvite;
                    }
                    long balanceInvite = (long)lstIntInvite[i];
                    string name = String.Format("{0} - Koin: {1}", screenNameInvite, RallatorUtil.FormatCurrencyAndRoundUp(balanceInvite));

                    ActionItem item = new ActionItem(-1, name, usernameInvite);
                    lstActionInvite.Add(item);
                    // Caps the list at totalUsernameShow entries: the break fires after index 9 is
                    // added, so 10 at most.
                    if (i >= totalUsernameShow - 1)
                    {
                        break;
                    }
                }
                if (lstActionInvite.Count > 0)
                {
                    GameObject objParent = GameObject.Find("UI Root");
                    if (objParent == null)
                    {
                        // This return exits OnDispatch itself, after the base handler has already
                        // run.
                        return;
                    }

                    UnityEngine.Object res = Resources.Load("PanelSelection", typeof(UnityEngine.Object));
                    GameObject objPanel = NGUITools.AddChild(objParent, (GameObject)res);
                    PanelSelection panelSelection = objPanel.GetComponent<PanelSelection>();
                    panelSelection.mSelectionItemClick = new PanelSelection.SelectionItemClickDelegate(SelectionInviteClick);

                    panelSelection.SetListActionItem("Mời chơi", lstActionInvite);
                }
                else
                {
                    // An empty candidate list is reported as a toast saying no free players were
                    // found.
                    ShowToastMessage("Không có người chơi rảnh");
                }
                break;

            default:
                break;
        }
    }
}
