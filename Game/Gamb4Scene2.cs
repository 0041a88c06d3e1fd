/*
 * Base for a four-seat card table scene. It places four avatar widgets and four empty-seat
 * buttons, keeps the seated players in mArrPlayer, and turns server events into seat, chat, host
 * and balance updates. Start finds the round-end panel and calls SetupLayout, which builds the
 * parallel avatar, sit-down and position lists that every later seat lookup depends on. Each seat
 * has a server position (0, 3, 6 or 9) and a client position that says where on screen it is
 * drawn; TakeASeat rotates the table so the local player lands on client position 6. OnDispatch
 * feeds join, stand-up and chat events into PlayerSitDown, TakeASeat and PlayerStandUp, and the
 * sit-down and stand-up paths end by refreshing which empty-seat buttons are shown.
 */
using UnityEngine;
using System.Collections;
using bem.proto;
using System.Collections.Generic;
using System.Linq;

public abstract class Gamb4Scene2 : GambCommon
{
    #region Common variables
    /// <summary>
    /// Box id passed to ShowConfirmBox when the user leaves mid-round; ConfirmBoxClose acts only
    /// when the returned id matches it.
    /// </summary>
    private const int        BOX_CONFIRM_QUIT				= 1;
    /// <summary>
    /// Depth given to the action button panel created in SetupLayout, which sets its order among
    /// the other NGUI panels.
    /// </summary>
    private const int        DEPTH_ACTION_PANEL				= 20;
    /// <summary>
    /// Seated players as BasePlayer items, filled by PlayerSitDown, emptied by PlayerStandUp, and
    /// searched one by one by username, client position or server position.
    /// </summary>
    protected ArrayList             mArrPlayer;
    /// <summary>
    /// While a round runs, sitting down is refused and the player info panel hides host actions;
    /// mMePlaying instead guards standing up and leaving, so a spectator is not blocked by it.
    /// </summary>
    protected bool                  mGamePlaying;
    protected bool                  mMePlaying;
    /// <summary>
    /// Handed to the host menu so it can show the current quick play state.
    /// </summary>
    protected bool                  mQuickPlay;
    /// <summary>
    /// Username of the table host, compared with the context username by AmIHost and passed to
    /// every avatar by CheckShowHostIcon; set when a host sits down and on each stand-up event.
    /// </summary>
    protected string                mHostName                       = string.Empty;
    protected EffectPanel           mEffect;
    protected ActionButtonGroup     mActionBtnGroup;
    /// <summary>
    /// True while the local user is seated: it hides every empty-seat button, allows chat, and
    /// makes clicks on client position 6 ignored.
    /// </summary>
    protected bool                  mSitOnTable;
    /// <summary>
    /// Screen positions in slot order 6, 9, 12, 3; the view list differs only in slot 0, which is
    /// centered for a spectator.
    /// </summary>
    private List<Vector2>           mLstAvtPositionPlay             = new List<Vector2>();
    private List<Vector2>           mLstAvtPositionView             = new List<Vector2>();
    /// <summary>
    /// Avatar and sit-down objects share the order 6, 9, 12, 3, so index i in one list is the same
    /// seat in the other; TakeASeat and CheckShowInviteAndSitDown rely on this.
    /// </summary>
    private List<GameObject>        mLstAvt                         = new List<GameObject>();
    private List<GameObject>        mLstSitDown                     = new List<GameObject>();
    /// <summary>
    /// Client position of each slot in the position lists, filled as {6, 9, 0, 3} by SetupLayout.
    /// </summary>
    private List<int>               mLstClientPos;
    protected RoundEndGame          mRoundEndGame;
    /// <summary>
    /// Turn length in seconds, overwritten by SetAvatarRunTime with the per-game value.
    /// </summary>
    protected float                 mTimeEachTurn                   = 30f;
    #endregion
    protected Gamb4Scene2()
    {
        
    }
    #region Common functions
    /// <summary>
    /// Runs the base setup first, then finds the object named RoundEndGame, hands it this scene and
    /// hides it. SetupLayout has to run here because every seat method reads the lists it fills.
    /// </summary>
    public override void Start ()
    {	
        base.Start();
        mRoundEndGame = GameObject.Find ("RoundEndGame").GetComponent <RoundEndGame> ();
        mRoundEndGame.mSceneGame = this;
        mRoundEndGame.HideContent ();
        //Setup Avatar and Sit down position
        SetupLayout();
    }
    
    /// <summary>
    /// Finds the four avatars and four sit-down objects by name, gives each its server position,
    /// aligns them to the screen edges, records the seat layout lists and hides everything, then
    /// creates the action button panel and sets the turn time for the current game.
    /// </summary>
    private void SetupLayout()
    {
        //Setup client pos for avatar
        GameObject avatar6 = GameObject.Find ("Avatar6h");
        AvatarScript avt6Script = avatar6.GetComponent <AvatarScript> ();
        avt6Script.serverPos = 6;
        avt6Script.clientPos = 6;
        GameObject avatar3 = GameObject.Find ("Avatar3h");
        AvatarScript avt3Script = avatar3.GetComponent <AvatarScript> ();
        avt3Script.serverPos = 3;
        avt3Script.clientPos = 3;
        GameObject avatar12 = GameObject.Find ("Avatar12h");
        AvatarScript avt12Script = avatar12.GetComponent <AvatarScript> ();
        // The top seat is numbered 0 rather than 12 for both server and client position, matching
        // mLstClientPos and the seat list in CheckShowInviteAndSitDown.
        avt12Script.serverPos = 0;
        avt12Script.clientPos = 0;
        GameObject avatar9 = GameObject.Find ("Avatar9h");
        AvatarScript avt9Script = avatar9.GetComponent <AvatarScript> ();
        avt9Script.serverPos = 9;
        avt9Script.clientPos = 9;
        
        // Set Callback click on avt
        avatar6.GetComponent <AvatarScript> ().SetCallBack (new AvatarCallback (ClickOnAvatar));
        avatar3.GetComponent <AvatarScript> ().SetCallBack (new AvatarCallback (ClickOnAvatar));
        avatar12.GetComponent <AvatarScript> ().SetCallBack (new AvatarCallback (ClickOnAvatar));
        avatar9.GetComponent <AvatarScript> ().SetCallBack (new AvatarCallback (ClickOnAvatar));
        
        //Add into list
        mLstAvt.Add (avatar6);
        mLstAvt.Add (avatar9);
        mLstAvt.Add (avatar12);
        mLstAvt.Add (avatar3);
        
        float paddingX = 20;
        // Visible width in UI units for a 640-unit tall view: with aspect 16/9 this is about
        // 1137.8.
        float screenWidth = 640*UICamera.mainCamera.aspect;
        float avtWidth = 120;
        
        //Correct x pos
        Vector2 avt3pos = avatar3.transform.localPosition;
        // Right edge minus half the 120-unit avatar and 20 padding: for width 1137.8, x = 568.9 -
        // 60 - 20 = 488.9.
        avt3pos.x = screenWidth/2 - avtWidth/2 - paddingX; 
        avatar3.transform.localPosition = avt3pos;
        
        Vector2 avt9Pos = avatar9.transform.localPosition;
        // Mirror of the right seat, x = -488.9 for the same width.
        avt9Pos.x = -screenWidth/2 + avtWidth/2 + paddingX; 
        avatar9.transform.localPosition = avt9Pos;
        
        Vector2 avt6pos = avatar6.transform.localPosition;
        // While playing, the bottom seat is also placed at the left edge.
        avt6pos.x = -screenWidth/2 + avtWidth/2 + paddingX; 
        avatar6.transform.localPosition = avt6pos;
        // Spectator position of the bottom seat: same height, centered at x 0.
        Vector2 avt6pos2 = new Vector2(0, avt6pos.y);
        
        Vector2 avt12Pos = avatar12.transform.localPosition;
        //Set position layout list<pos> is 6,9,12,3
        mLstAvtPositionPlay = new List<Vector2> () { avt6pos, avt9Pos, avt12Pos, avt3pos };
        // Used for the sit-down buttons and for the spectator case of TakeASeat, so before sitting
        // the bottom seat is drawn in the center.
        mLstAvtPositionView = new List<Vector2> () { avt6pos2, avt9Pos, avt12Pos, avt3pos };
        mLstClientPos = new List<int>(){6,9,0,3};
        
        //Setup SitDown Position
        GameObject obj6 = GameObject.Find ("SitDown6h");
        SitDownScript sitDownHome = obj6.GetComponent <SitDownScript> ();
        sitDownHome.serverPos = 6;
        // Sit-down buttons start at the view positions; TakeASeat later moves them with the
        // rotation.
        sitDownHome.SetPosition (avt6pos2);
        sitDownHome.callback = new SitDownScript.SitDownClickDelegate (SitDownClick);
        GameObject obj3 = GameObject.Find ("SitDown3h");
        SitDownScript sitDown3h = obj3.GetComponent <SitDownScript> ();
        sitDown3h.serverPos = 3;
        sitDown3h.SetPosition (avt3pos);
        sitDown3h.callback = new SitDownScript.SitDownClickDelegate (SitDownClick);
        GameObject obj12 = GameObject.Find ("SitDown12h");
        SitDownScript sitDown12h = obj12.GetComponent <SitDownScript> ();
        sitDown12h.serverPos = 0;
        sitDown12h.SetPosition (avt12Pos);
        sitDown12h.callback = new SitDownScript.SitDownClickDelegate (SitDownClick);
        GameObject obj9 = GameObject.Find ("SitDown9h");
        SitDownScript sitDown9h = obj9.GetComponent <SitDownScript> ();
        sitDown9h.serverPos = 9;
        sitDown9h.SetPosition (avt9Pos);
        sitDown9h.callback = new SitDownScript.SitDownClickDelegate (SitDownClick);
        
        // Same order as mLstAvt, so mLstSitDown[i] is the empty-seat button for mLstAvt[i]'s seat.
        mLstSitDown.Add (obj6);
        mLstSitDown.Add (obj9);
        mLstSitDown.Add (obj12);
        mLstSitDown.Add (obj3);
        
        //Hide All Avatar First
        foreach (GameObject obj in mLstAvt)
        {
            obj.SetActive (false);
        }
        
        foreach(GameObject obj in mLstSitDown)
        {
            obj.SetActive(false);
        }
        
        //Create action group panel
        GameObject uiroot = GameObject.Find ("UI Root");
        // Creates a child of the UI root holding a UIPanel at DEPTH_ACTION_PANEL and keeps its
        // ActionButtonGroup for the game's buttons.
        GameObject childObjActionGr = NGUITools.AddChild (uiroot);
        childObjActionGr.name = "PanelGameAction";
        UIPanel childPanel = childObjActionGr.AddComponent <UIPanel> ();
        childPanel.depth = DEPTH_ACTION_PANEL;
        mActionBtnGroup = childObjActionGr.AddComponent <ActionButtonGroup> ();
        
        //Set time each turn
        float time = 15;
        switch(BemContext.GetInstance().currentGameCode)
        {
            case "solophom":
            case "phom":
                time = 30;
                break;    
            case "solotienlenmn":
            case "solotienlenmndc":
            case "tienlenmnnhatantat":
            case "tienlenmn":
            case "tienlenmndc":
                time = 30;
                break;
            case "lieng":
                time = 20;
                break;
            case "solosam":
            case "sam":
                time = 30;
                break;
            case "bacay":
                time = 15;
                break;
            case "bing":
            case "bingnew":
                time = 60;
                break;
        }
        Debug.Log("------ set time:" + time);
        // Stores the time and pushes it to the timer circle of every avatar.
        SetAvatarRunTime(time);
        
        // Replays a stored event through OnDispatch once avatars and timers exist, so any handler
        // it reaches finds the layout ready.
        if (StaticData.kEventTimePlay != null) {
            OnDispatch(StaticData.kEventTimePlay);
        }
    }
    
    /// <summary>
    /// Opens a player info panel for the clicked avatar. A click on client position 6 while seated
    /// is the local user's own avatar and is ignored; a client position with no player opens
    /// nothing.
    /// </summary>
    protected void ClickOnAvatar(int clientPos)
    {
        if (clientPos == 6 && mSitOnTable)
        {
            return;
        }
        
        BasePlayer player = GetPlayerByClientPos(clientPos);
        if (player != null)
        {
            GameObject uiroot = GameObject.Find ("UI Root");
            Object obj = (Object)Resources.Load("PanelPlayerInfo", typeof(Object));
            GameObject child = NGUITools.AddChild (uiroot,(GameObject) obj);
            AvatarScript avt            = GetAvatarScript (player.username);
            Texture2D avatarTexture     = avt.textureAvt;
            PanelPlayerInfo panelInfo   = child.GetComponent <PanelPlayerInfo> ();
            // Host actions are offered only to the host and only between rounds.
            bool showAction             = AmIHost() && !mGamePlaying;
            panelInfo.SetPlayerInfo(player, showAction, avatarTexture);
            
        }
    }
    
    protected void SetAvatarRunTime(float time)
    {
        mTimeEachTurn = time;
        foreach (GameObject avt in mLstAvt)
        {
            if (avt != null)
            {
                AvatarScript avtScrip = avt.GetComponent <AvatarScript> ();
                avtScrip.SetTotalTimeRun (time);
            }
        }
    }
    
    protected void StopAllAvatarRunTime()
    {
        foreach (GameObject avt in mLstAvt)
        {
            if (avt != null)
            {
                AvatarScript avtScrip = avt.GetComponent <AvatarScript> ();
                avtScrip.StopTimeCircle();
            }
        }
    }
    
    /// <summary>
    /// Matches by server position, so the right seat's countdown starts whatever rotation TakeASeat
    /// applied.
    /// </summary>
    protected void StartAvatarRunTime(int serverPos)
    {
        foreach (GameObject avt in mLstAvt)
        {
            if (avt != null)
            {
                AvatarScript avtScrip 		= avt.GetComponent <AvatarScript> ();
                if (avtScrip.serverPos == serverPos)
                {
                    avtScrip.RunTimeCicle ();
                }
            }
        }
    }
    
    /// <summary>
    /// Stops the countdown of the one seat with that server position; PlayerStandUp uses it for the
    /// leaving player.
    /// </summary>
    protected void StopAvatarRunTime(int serverPos)
    {
        foreach (GameObject avt in mLstAvt)
        {
            if (avt != null) 
            {
                AvatarScript avtScrip 		= avt.GetComponent <AvatarScript> ();
                if (avtScrip.serverPos == serverPos)
                {
                    avtScrip.StopTimeCircle ();
                }
            }
        }
    }
    
    /// <summary>
    /// Sends a sit-down request for the clicked free seat and shows a delayed loading box, unless a
    /// round is running, in which case it only shows a toast asking the user to wait for the round
    /// to end.
    /// </summary>
    private void SitDownClick(int serverPos)
    {
        if (mGamePlaying)
        {
            ShowToastMessage ("Hãy đợi ván chơi kết thúc để ngồi xuống");
        }
        else
        {
            ShowDelayLoadingBox();
            BemContext.GetInstance().session.GameSitDown (serverPos);
        }
    }
    
    /// <summary>
    /// Shows the avatar of the player's server seat, copies that avatar's current client position
    /// onto the player, and fills in name, avatar, balance and VIP level.
    /// </summary>
    protected void ShowInfoOnAvatar(BasePlayer bp)
    {
        foreach (GameObject avtObj in mLstAvt)
        {
            AvatarScript avt = avtObj.GetComponent<AvatarScript>();
            if (avt.serverPos == bp.serverPos) {
                //Set Info
                avtObj.SetActive (true);
                bp.clientPos = avt.clientPos;
                avt.SetAvatarInfo (bp.clientPos, bp.screenName, bp.username, bp.avatarName, bp.balance, bp.vipLevel);
            }
        }
    }
    
    /// <summary>
    /// Rotates the seats so the given server position is drawn at client position 6. A negative
    /// serverPos means spectating: only the avatar now at client position 6 moves to the centered
    /// view position. Otherwise, with i the seat's index in mLstAvt, slot k gets avatar (i + k) mod
    /// 4. Example: serverPos 0 is index 2, so avatars 12h, 3h, 6h and 9h take slots 0 to 3 and
    /// client positions 6, 9, 0 and 3.
    /// </summary>
    public virtual void TakeASeat(int serverPos, bool moveAvatarAround = true)
    {
        // The rotation indexes mLstAvt, mLstSitDown and the position lists with the same numbers,
        // so their lengths must agree.
        if (mLstAvt.Count != mLstAvtPositionPlay.Count)
        {
            Debug.Log("------ ERROOOOOOR: Num players not match num seats");
            return;
        }
        
        
        int num = mLstAvt.Count;
        if (serverPos < 0)
        {
            for (int i = 0; i < num; ++i)
            {
                GameObject av = mLstAvt[i];
                AvatarScript avScript = av.GetComponent <AvatarScript>();
                if (avScript.clientPos == 6)
                {
                    Vector2 newPos      = mLstAvtPositionView [0];
                    avScript.SetPosition (newPos);
                    break;
                }
            }
            
            return;
        }
        
        for (int i = 0; i < num; ++i)
        {
            GameObject av               = mLstAvt[i];
            AvatarScript avScript       = av.GetComponent <AvatarScript>();
            if (avScript.serverPos == serverPos)
            {
                //Move around
                for (int k=0; k < mLstAvtPositionPlay.Count; ++k)
                {
                    // Wraps past the end: with i 2 and k 3, index 5 becomes 1.
                    int index = i + k;
                    if (index > num-1)
                    {
                        index = index%num;
                    }
                    
                    GameObject avObj        = mLstAvt[index];
                    GameObject sitDown      = mLstSitDown[index];
                    Vector2 newPos          = mLstAvtPositionPlay [k];
                    Vector2 newViewPos      = mLstAvtPositionView [k];
                    // The seat's empty-seat button follows its avatar to the same slot's view
                    // position.
                    sitDown.GetComponent <SitDownScript>().SetPosition (newViewPos);
                    AvatarScript avMove     = avObj.GetComponent <AvatarScript>();
                    int newClient           = mLstClientPos[k];
                    avMove.clientPos        = newClient;
                    // Search Player on table
                    foreach (BasePlayer bp in mArrPlayer)
                    {
                        if (bp.serverPos == avMove.serverPos)
                        {
                            //Update ClientPos on player
                            bp.clientPos = newClient;
                            break;
                        }
                    }
                    
                    // Hidden avatars, and every avatar when moveAvatarAround is false, jump into
                    // place; visible ones slide over half a second.
                    if (!moveAvatarAround || !avObj.activeSelf)
                    {
                        avMove.SetPosition (newPos);
                    }
                    else
                    {
                        avMove.MoveToPosition (newPos, 0.5f);
                    }
                }
                
                break;
            }
        }
    }
    
    protected void SetNameOnAvatar(string username)
    {
        AvatarScript avt = GetAvatarScript (username);
        if (avt != null)
        {
            avt.SetNameOnAvatar();
        }
    }
    
    protected void SetStatusOnAvatar(string username, string strStt)
    {
        AvatarScript avt = GetAvatarScript (username);
        if (avt != null)
        {
            avt.SetStatus(strStt);
        }
    }
    
    /// <summary>
    /// Updates the balance in three places: the player record, the amount shown on the avatar, and
    /// the global context balance when the user is the local one.
    /// </summary>
    protected void UpdatePlayerBalance(string username, long balance)
    {
        BasePlayer bp = GetPlayer (username);
        if (bp != null)
        {
            bp.balance = balance;
        }
        
        AvatarScript avt = GetAvatarScript (username);
        if (avt != null)
        {
            avt.SetKoin (balance);
        }
        
        if (IsMe (username))
        {
            BemContext.GetInstance ().balance = balance;
        }
    }
    #endregion
    
    // Override from GambCommon => to callback for child class
    public override void ButtonStandUpClick()
    {
        // Standing up is refused only while the local user is in the round; spectating during a
        // round does not block it.
        if (mMePlaying)
        {
            ShowToastMessage ("Hãy đợi ván chơi kết thúc để đứng dậy");
        }
        else
        {
            BemContext.GetInstance().session.GameStandUp();
        }
    }
    
    /// <summary>
    /// The chat input opens only for a seated user; otherwise a toast says chat is unavailable.
    /// </summary>
    public override void ShowChatInput()
    {
        if (!mSitOnTable)
        {
            ShowToastMessage ("Chat không thể thực hiện khi chưa ngồi xuống bàn");
            return;
        }
            
        base.ShowChatInput();
    }
    
    /// <summary>
    /// Draws the local user's chat at client position 6; the chat case in OnDispatch skips the
    /// local user's own messages.
    /// </summary>
    public override void Player6hChat(string msg) {
        
        if (!mSitOnTable)
        {
            return;
        }
        
        if (mEffect != null) {
            mEffect.AddChatToPos (6, msg);
        }
    }
    /// <summary>
    /// Leaving mid-round asks for confirmation through BOX_CONFIRM_QUIT; otherwise the leave
    /// request is sent and the tables scene loads at once.
    /// </summary>
    protected override void ProcessRequestLeaveTable ()
    {
        if (mMePlaying)
        {
            ShowConfirmBox (BOX_CONFIRM_QUIT, new ConfirmBoxCallback(ConfirmBoxClose), "Bạn sẽ bị phạt nếu rời bàn lúc ván chơi chưa kết thúc?");
        }
        else
        {
            BemContext.GetInstance ().session.LeaveTable ();
            ShowLoadingBox ();
            Application.LoadLevel ("SceneTables");
        }
    }
    
    /// <summary>
    /// Server balance pushes are ignored; this scene changes balances per player through
    /// UpdatePlayerBalance.
    /// </summary>
    protected override void UpdateBalanceFromServer (long newBalance)
    {
        //nothing to do
    }
    
    /// <summary>
    /// Empty by default; subclasses override it.
    /// </summary>
    public virtual void TimerNextRoundReachZero()
    {
        
    }
    #region box confirm
    /// <summary>
    /// Runs the same leave sequence as ProcessRequestLeaveTable, but only for the quit box and a
    /// yes answer.
    /// </summary>
    public void ConfirmBoxClose(int boxId, bool yesClick)
    {
        if (boxId == BOX_CONFIRM_QUIT && yesClick) {
            BemContext.GetInstance().session.LeaveTable ();
            ShowLoadingBox ();
            Application.LoadLevel ("SceneTables");
        }
    }
    #endregion
    
    
    /// <summary>
    /// Returns the seated player with that username, or null when none matches.
    /// </summary>
    protected BasePlayer GetPlayer(string username)
    {
        foreach (BasePlayer bp in mArrPlayer)
        {
            if (bp.username == username)
            {
                return bp;
            }
        }
        return null;
    }
    
    /// <summary>
    /// Returns the first seated player with that client position, or null; client positions are
    /// only current after TakeASeat or ShowInfoOnAvatar set them.
    /// </summary>
    protected BasePlayer GetPlayerByClientPos(int clientPos)
    {
        foreach (BasePlayer bp in mArrPlayer)
        {
            if (bp.clientPos == clientPos)
            {
                return bp;
            }
        }
        
        return null;
    }
    
    /// <summary>
    /// Finds the avatar for a server seat, or null when no avatar has that position.
    /// </summary>
    protected AvatarScript GetAvatarScript(int serverPos)
    {
        foreach (GameObject avtObj in mLstAvt)
        {
            AvatarScript avt = avtObj.GetComponent <AvatarScript>();
            if (avt.serverPos == serverPos)
            {
                return avt;
            }
        }
        
        return null;
    }
    
    /// <summary>
    /// Returns the drawn position of the avatar at that client position, or Vector2.zero when none
    /// matches.
    /// </summary>
    public Vector2 GetAvatarPositionFromClientPos(int clientPos)
    {
        foreach (GameObject avtObj in mLstAvt)
        {
            AvatarScript avt = avtObj.GetComponent <AvatarScript>();
            if (avt.clientPos == clientPos)
            {
                return avt.GetPosition();
            }
        }
        return Vector2.zero;
    }
    
    public int GetClientPosFromServerPos(int serverPos)
    {
        // Maps a server seat to the client position it is drawn at after the latest rotation.
        AvatarScript avt = GetAvatarScript(serverPos);
        if (avt != null)
        {
            return avt.clientPos;
        }
        int zero = 0;
        return 1/zero;
    }
    
    /// <summary>
    /// Username to avatar in two steps: the player record gives the server position, which the int
    /// overload matches; null if the user is not seated.
    /// </summary>
    protected AvatarScript GetAvatarScript(string username)
    {
        BasePlayer player = GetPlayer (username);
        if (player == null)
        {
            return null;
        }
        
        return GetAvatarScript (player.serverPos);
    }
    
    /// <summary>
    /// Registers a newly seated player: marks the local user as seated and shows the stand-up
    /// control, records the host, shows the avatar and refreshes free seats. It does not rotate the
    /// table; OnDispatch calls TakeASeat afterwards for the local user.
    /// </summary>
    public void PlayerSitDown(BasePlayer bp)
    {
        if (IsMe(bp.username))
        {
            mSitOnTable = true;
            SetStandUpVisibility(true);
        }
        // Added before ShowInfoOnAvatar, so later lookups by username already find this player.
        mArrPlayer.Add(bp);
        
        if (bp.isHost)
        {
            mHostName = bp.username;
        }
        ShowInfoOnAvatar(bp);
        
        CheckShowInviteAndSitDown ();
    }
    
    /// <summary>
    /// Removes the player, stops and hides their seat, and for the local user clears the seated
    /// state and puts the avatar back at its seat's button position. An unknown username changes
    /// nothing but the free-seat refresh.
    /// </summary>
    protected void PlayerStandUp(string userStandUp)
    {
        int foundServerPos = -1;
        foreach (BasePlayer bp in mArrPlayer)
        {
            if (bp.username == userStandUp)
            {
                //Found it - remove him
                mArrPlayer.Remove (bp);
                foundServerPos = bp.serverPos;
                break;
            }
        }
        
        if (foundServerPos >= 0)
        {
            StopAvatarRunTime (foundServerPos);
            //Hide avatar
            foreach (GameObject avtObj in mLstAvt)
            {
                AvatarScript avt = avtObj.GetComponent <AvatarScript>();
                if (avt.serverPos == foundServerPos)
                {
                    avtObj.SetActive (false);
                    if (IsMe(userStandUp))
                    {
                        mSitOnTable = false;
                        
                        SetStandUpVisibility(false);
                        //Move to original pos
                        foreach (GameObject sitDownObj in mLstSitDown)
                        {
                            SitDownScript sitDown       = sitDownObj.GetComponent <SitDownScript>();
                            if (sitDown.serverPos == foundServerPos)
                            {
                                // The sit-down button holds the view position TakeASeat gave this
                                // seat, so the avatar returns there for its next use.
                                avt.SetPosition ((Vector2)sitDownObj.transform.localPosition);
                                break;
                            }
                        }
                    }
                    break;
                }
            }
        }
        
        // Runs whether or not the user was found.
        CheckShowInviteAndSitDown();
    }
    
    /// <summary>
    /// Shows a seat's empty-seat button only when its avatar is hidden and the local user is not
    /// seated; a shown avatar or a seated user hides it. The order of the server positions does not
    /// change the result.
    /// </summary>
    protected void CheckShowInviteAndSitDown()
    {
        Debug.Log("---- Check invite , sit down - sit on table:" + mSitOnTable);
        int[] lstServerPos = new int[]{3, 9, 0, 6};
        foreach(int serverPos in lstServerPos)
        {
            for (int i=0; i<mLstAvt.Count; i++)
            {
                GameObject avt          = mLstAvt[i];
                AvatarScript avtScript  = avt.GetComponent <AvatarScript>();
                if (avtScript.serverPos == serverPos)
                {
                    if (avt.activeSelf)
                    {
                        mLstSitDown[i].SetActive(false);
                    }
                    else 
                    {
                        if (mSitOnTable)
                        {
                            mLstSitDown[i].SetActive(false);
                        }
                        else
                        {
                            mLstSitDown[i].SetActive(true);
                        }
                    }
                }
            }
        }
    }
    
    protected void CheckShowHostIcon()
    {
        foreach (GameObject avtObj in mLstAvt)
        {
            AvatarScript avtScrip = avtObj.GetComponent <AvatarScript>();
            avtScrip.CheckShowHostIcon(mHostName);
        }
    }
    
    /// <summary>
    /// True only when the context username equals the stored host name.
    /// </summary>
    protected bool AmIHost()
    {
        return (BemContext.GetInstance().username == mHostName) ? true : false;
    }
    
    /// <summary>
    /// Opens the host menu under PanelPopup/AnchorRight, if present, passes it the quick play state
    /// and routes its buttons to ButtonActionHostClick.
    /// </summary>
    protected void ShowHostActionMenu()
    {
        GameObject parent = GameObject.Find ("PanelPopup/AnchorRight");
        if (parent == null)
        {
            return;
        }
        string menu = "PanelHostMenuAutoStart";
        if ((BemContext.GetInstance().currentGameCode).Equals("bingnew"))
        {
            menu = "PanelHostMenuAutoStart";
        }
        Object obj = (Object)Resources.Load(menu, typeof(Object));
        GameObject child = NGUITools.AddChild (parent,(GameObject) obj);
        
        PanelHostMenu panelMenu = child.GetComponent <PanelHostMenu> ();
        panelMenu.ChangeQuickPlayState(mQuickPlay);
        panelMenu.callback = new PanelHostMenu.HostMenuClickDelegate(ButtonActionHostClick);
    }
    
    /// <summary>
    /// Offers every other player as a kick choice, labelled by screen name or by username when the
    /// screen name is null or empty, and tagged with the username for SelectionKickPlayerClick. A
    /// list with one entry or none only shows a toast that there are no other players.
    /// </summary>
    protected void ShowKickDialog(ArrayList lstPlayer)
    {
        if (lstPlayer == null || lstPlayer.Count <= 1)
        {
            ShowToastMessage("Không có người chơi khác");
            return;
        }
        
        GameObject uiroot = GameObject.Find ("UI Root");
        if (uiroot == null)
        {
            return;
        }

        List<ActionItem> lstActItems = new List<ActionItem>();
        foreach (BasePlayer bp in lstPlayer)
        {
            string name = bp.screenName;
            // can not kick myself
            if (bp.username == BemContext.GetInstance().username)
            {
                continue;
            }
            if (name == null || name == string.Empty)
            {
                name = bp.username;
            }
            
            lstActItems.Add(new ActionItem(-1, name, bp.username));
        }
        
        // Still empty when every entry in the list is the local user.
        if (lstActItems.Count == 0)
        {
            return;
        }
        
        Object obj = (Object)Resources.Load("PanelSelection", typeof(Object));
        GameObject child = NGUITools.AddChild (uiroot,(GameObject) obj);
        
        PanelSelection panelMenu = child.GetComponent <PanelSelection> ();
        panelMenu.mSelectionItemClick = new PanelSelection.SelectionItemClickDelegate(SelectionKickPlayerClick);
        panelMenu.SetListActionItem ("Kick người chơi", lstActItems);
    }
    
    /// <summary>
    /// Handles host menu buttons: a choice of 2 to 4 players, the password panel, the table name
    /// panel, or the kick list; other ids do nothing.
    /// </summary>
    protected virtual void ButtonActionHostClick(int btnId)
    {
        Debug.Log("----------- Button Action Host Gamb4New Click: " + btnId);
        GameObject uiroot = GameObject.Find ("UI Root");
        if (uiroot == null)
        {
            return;
        }
        switch (btnId)
        {
            // Set num player
            case PanelHostMenu.BUTTON_SET_PLAYERS: {
                List<ActionItem> lstActItems = new List<ActionItem>();
                for (int i=2; i<=4; i++)
                {
                    // The tag is the boxed int count that SelectionSetPlayerClick unboxes.
                    lstActItems.Add(new ActionItem(-1, i + " người chơi", i));
                }
                Object obj = (Object)Resources.Load("PanelSelection", typeof(Object));
                GameObject child = NGUITools.AddChild (uiroot,(GameObject) obj);
                
                PanelSelection panelMenu = child.GetComponent <PanelSelection> ();
                panelMenu.mSelectionItemClick = new PanelSelection.SelectionItemClickDelegate(SelectionSetPlayerClick);
                panelMenu.SetListActionItem ("Số người chơi", lstActItems);
            } break; 
            case PanelHostMenu.BUTTON_SET_PWD: {
                Object obj = (Object)Resources.Load("PanelPassword", typeof(Object));
                GameObject child = NGUITools.AddChild (uiroot,(GameObject) obj);
                
                PanelPassword panelMenu = child.GetComponent <PanelPassword> ();
                panelMenu.mPasswordInputDone = new PanelPassword.PasswordInputDoneDelegate(TablePasswordSet);
                panelMenu.SetTitle("Đặt mật khẩu");
            } break;
            case PanelHostMenu.BUTTON_SET_TABLE_NAME: {
                Object obj = (Object)Resources.Load("PanelSetTableName", typeof(Object));
                GameObject child = NGUITools.AddChild (uiroot,(GameObject) obj);
            } break;
            
            case PanelHostMenu.BUTTON_KICK:
            {
                ShowKickDialog(mArrPlayer);
            } break; 
        }
    }
    protected void TablePasswordSet(string pwd)
    {
        BemContext.GetInstance().session.SetTablePwd(pwd);
    }
    
    protected void SelectionSetPlayerClick(object tag)
    {
        // The tag must be the boxed int from the player count list; any other type makes the cast
        // throw.
        int tableNum = (int)tag;
        BemContext.GetInstance().session.SetNumPlayer(tableNum);
    }
    
    protected void SelectionKickPlayerClick(object tag)
    {
        // The tag is the username string set in ShowKickDialog.
        string username = (string)tag;
        BemContext.GetInstance().session.KickPlayer(username);
    }
    
    #region Event Listener
    /// <summary>
    /// Lets the base class handle the event first, then acts on help, host setting results, chat,
    /// join, buy-in and stand-up events; other ids do nothing here.
    /// </summary>
    public override void OnDispatch(KEvent kEvent)
    {
        base.OnDispatch(kEvent);
        switch (kEvent.eventId)
        {
            case BemConstants.EVENT_HELP_GAME:
            {
                CommonString cmm = (CommonString)kEvent.dataObject;
                string helpMsg = cmm.value;
                Debug.Log ("Help=" + helpMsg);
                ShowGameHelpBox (helpMsg);
            }     
            break;

            case BemConstants.EVENT_SET_NUM_PLAYER_DONE:
            case BemConstants.EVENT_SET_TBL_PWD_DONE: {
                CommonString data = (CommonString)kEvent.dataObject;
                ShowToastMessage (data.value);
            }
            break;
            case BemConstants.EVENT_GAME_CHAT: {
                CommonVectorValue cmd = (CommonVectorValue)kEvent.dataObject;
                List<string> lstVal = cmd.lstStringValue;
                // Chat payload: the first string is the sender's username, the second the message.
                string username = lstVal[0];
                string chatMsg = lstVal[1];
                BasePlayer player = GetPlayer (username);
                if (player != null) {
                    int clientPos = player.clientPos;
                    // The local user's own messages are skipped here because Player6hChat draws
                    // them.
                    if (mEffect != null && !IsMe(username)) {
                        mEffect.AddChatToPos (clientPos, chatMsg);
                    }
                }
            } break;
            case BemConstants.EVENT_JOIN_TABLE_DONE:
            {
                JoinTableResponse cmd = (JoinTableResponse)kEvent.dataObject;
                // Only the first parsed player is used, and only the local user's own join rotates
                // the table.
                ArrayList listPlayer = TablesScene.ParseListPlayer(cmd);
                if (listPlayer.Count > 0)
                {
                    BasePlayer playerSitDown = (BasePlayer)listPlayer[0];
                    PlayerSitDown (playerSitDown);
                    //Take a seat
                    if (IsMe(playerSitDown.username))
                    {
                        TakeASeat (playerSitDown.serverPos);
                    }
                }
            }
            break;
                
            // A buy-in is handled the same way as joining a table.
            case BemConstants.EVENT_POKER_BUYIN:
            {
                JoinTableResponse cmd = (JoinTableResponse)kEvent.dataObject;
                ArrayList listPlayer = TablesScene.ParseListPlayer(cmd);
                if (listPlayer.Count > 0)
                {
                    BasePlayer playerSitDown = (BasePlayer)listPlayer[0];
                    PlayerSitDown (playerSitDown);
                    //Take a seat
                    if (IsMe(playerSitDown.username))
                    {
                        TakeASeat (playerSitDown.serverPos);
                    }
                }
            }
            break;
                
            case BemConstants.EVENT_POKER_STAND_UP:
            {
                CommonVectorValue cmd = (CommonVectorValue)kEvent.dataObject;
                // Payload: the standing user first, the new host second.
                string userStantUp = cmd.lstStringValue[0];
                string newHost = cmd.lstStringValue[1];
                // Host status is read before and after mHostName changes, so the toast shows only
                // when the local user has just become host.
                bool isIhost = AmIHost();
                
                Debug.Log ("--------------- New host: " + newHost);
                mHostName = newHost;
                
                if (!isIhost && AmIHost())
                {
                    ShowToastMessage ("Bạn đã thành chủ bàn");
                }
                
                // Runs after the host change, so the refresh it ends with already sees the new
                // host.
                PlayerStandUp(userStantUp);
            }
            
            break;
        }
    }
    #endregion
}
