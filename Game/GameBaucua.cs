/*
 * Runs a nine-seat table where players stake chips on six slots, numbered 0 to 5, and turns server
 * events into chip animations, label updates and balance changes. Start builds the seats from
 * StaticData. OnDispatch then routes each event: round start clears all chips and opens betting,
 * bet, cancel and double messages rewrite the slot totals and the per-seat stakes, game start
 * closes betting, and scoring decodes a three-digit result and pays out. Two tables indexed by
 * server seat and slot are shared by all of this: lstPlayerPot holds the chip objects on screen
 * and lstMoney holds the staked amounts that size payouts. Chip movement is timed with coroutines:
 * losing chips leave at once, payout chips appear after one second and winning chips fly to their
 * owners after two.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using bem.proto;


/// <summary>
/// Scene controller for the table. The seat maps, avatar helpers, mEffect, mActionBtnGroup,
/// mHostName and toast helpers it uses are not declared in this class, so they come from its base
/// classes.
/// </summary>
public class GameBaucua : Gamb9Scene {
	
	private const int DEPTH_CARD_6h = 10;
	private const int DEPTH_EFFECT = 11;
	private const int DEPTH_DECK = 14;	


	//  TYPE ACTION GROUP  
	const int GROUP_PLAY = 0;
	


	//  ACTION TYPE  
	const int ACTION_NONE = 0;
	/// <summary>
	/// Button ids registered in CreateActionGroup and matched again in ButtonActionClick;
	/// ACTION_NONE is not registered as a button.
	/// </summary>
	const int ACTION_CANCEL_BET = 1;
	const int  ACTION_RETRY_BET = 2;
	const int ACTION_DOUBLE_BET = 3;
	


	/// <summary>
	/// Chip multipliers of the table blind. mCurrentDefaultKoin holds one of them, and the chip
	/// split in Bet and KetQuaChanLe breaks amounts into these same four sizes, largest first.
	/// </summary>
	const int DEFAULT_X1 = 1;
	const int DEFAULT_X5 = 5;
	const int DEFAULT_X10 = 10;
	const int DEFAULT_X50 = 50;
	
    /// <summary>
    /// Pairs a position with the chip objects placed for it; PlayerBetKoin is replaced by an empty
    /// list of these at each round start.
    /// </summary>
    public class KoinBet
    {
        public int pos;
        public List<GameObject> money = new List<GameObject>();
        public KoinBet(int pos)
        {
            this.pos = pos;

        }
        public void AddKoin(GameObject go)
        {
            money.Add(go);
        }
    }
	
	/// <summary>
	/// Deposit types sent by the six extra handlers below. Their values 0 to 5 are the same numbers
	/// as the six slot indices; TYPE_4LE is 3, while the two mixed types are 4 and 5.
	/// </summary>
	const int TYPE_CHAN = 0;
	const int TYPE_LE = 1;
	const int TYPE_4CHAN = 2;
	const int TYPE_1LE3CHAN = 4;
	const int TYPE_3LE1CHAN = 5;
	const int TYPE_4LE = 3;


	/// <summary>
	/// Slot indices. Each one is a column of lstMoney, the second index of lstPlayerPot, and a
	/// position among the six per-slot values in bet, cancel and double messages. A result digit d
	/// selects slot d - 1, so digit 1 is TYPE_HUOU and digit 6 is TYPE_TOM.
	/// </summary>
	const int TYPE_HUOU = 0;
	const int TYPE_BAU = 1;
	const int TYPE_GA = 2;
	const int TYPE_CA = 3;
	const int TYPE_CUA = 4;
	const int TYPE_TOM = 5;

    /// <summary>
    /// Seated players, taken from StaticData.listPlayer, then grown by PlayerJoin and shrunk on
    /// leave events. Every lookup helper scans it with foreach, so it must be non-null once events
    /// arrive.
    /// </summary>
    protected System.Collections.ArrayList mArrXdPlayer;
    /// <summary>
    /// Base stake unit, read from StaticData.tableBlind. Deposits multiply it and the chip split
    /// divides by it, so it must be non-zero before any bet or result is handled; a zero blind
    /// makes the split throw DivideByZeroException.
    /// </summary>
    protected long mTableBlind;
    protected bool mEndRound = true;
	protected bool mTestGame;
	/// <summary>
	/// Time.time of the last retry request actually sent. Zero means none yet, which lets the first
	/// request through.
	/// </summary>
	private float mLastInviteTime;
	/// <summary>
	/// Gate for the six slot handlers: set by the round-start event and cleared by the game-start
	/// event.
	/// </summary>
	private bool enableBet;
	/// <summary>
	/// Defaults only. SetupLayoutXocdia overwrites all three from the packed StaticData.time before
	/// its early return, and RunTime hands TIME_BET to the dial.
	/// </summary>
	private int TIME_BET = 28000;
	private int TIME_PLAY = 15000;
	private int TIME_CAIHO = 8000;
	/// <summary>
	/// Current chip multiplier, always one of the DEFAULT_ values; a deposit is mTableBlind times
	/// this.
	/// </summary>
	private int mCurrentDefaultKoin = 1;
    private List<KoinBet> PlayerBetKoin = new List<KoinBet>();
    /// <summary>
    /// Chip objects on screen, indexed [server seat 0..8][slot 0..5]. Entries are added by the fly
    /// methods and dropped only by the remove methods, so chips destroyed by a delay stay as dead
    /// references until the next clear.
    /// </summary>
    private List<GameObject>[][] lstPlayerPot = new List<GameObject>[9][];
    /// <summary>
    /// Staked amount per [server seat, slot]. Bet and Gapdoi overwrite cells, cancel and leave zero
    /// a seat's row, round start zeroes everything, and KetQuaChanLe reads it to size payout
    /// stacks.
    /// </summary>
    private int[,] lstMoney = new int[9, 6];

    public override void Start()
    {
        base.Start();
        this.SetupLayoutXocdia();
    }

    /// <summary>
    /// Builds the table from StaticData. It allocates the chip lists, unpacks the timers, maps
    /// every player's server seat to a client seat and fills avatars and the balance label. It then
    /// creates the action buttons and effect panel and prices the chip buttons.
    /// </summary>
    private void SetupLayoutXocdia()
    {
        // Allocated before any early return, so every chip method can index all 9 x 6 lists
        // without null checks.
        for (int i = 0; i < 9; i++)
        {
            lstPlayerPot[i] = new List<GameObject>[6];
            for (int j = 0; j < 6; j++)
            {
                lstPlayerPot[i][j] = new List<GameObject>();
            }
        }
        mArrXdPlayer = StaticData.listPlayer;
        long time = StaticData.time;

        // StaticData.time packs three values. For 152808: TIME_CAIHO = 152808 % 100 = 8, TIME_BET
        // = (152808 / 100) % 100 = 28 and TIME_PLAY = 152808 / 10000 = 15. TIME_PLAY also takes
        // any higher digits.
        TIME_CAIHO = (int)(time % 100);
        TIME_PLAY = (int)(time / 10000);
        TIME_BET = ((int)(time / (100))) % 100;
        Debug.Log("player size = " + (mArrXdPlayer != null ? mArrXdPlayer.Count : 0));
        mTestGame = false;

        // Without a player list the rest is skipped: mTableBlind stays 0, and no action group or
        // effect panel is created.
        if (mArrXdPlayer == null && !mTestGame)
            return;

        mGamePlaying = false;
        HideAllAvatar();
        int myPos = 0;
        if(mArrXdPlayer != null)
        {
            // Finds this client's server seat. The second scan repeats it with a foreach cast to
            // XocdiaPlayer, which throws InvalidCastException if any entry is another type.
            foreach (BasePlayer item in mArrXdPlayer)
            {
                if (item.username == BemContext.GetInstance().username)
                {
                    myPos = item.serverPos;
                }
            }
        }
        if(mArrXdPlayer != null)
        {
            foreach (XocdiaPlayer item in mArrXdPlayer)
            {
                if (item.username == BemContext.GetInstance().username)
                {
                    myPos = item.serverPos;
                }
            }
        }
        // Must run before the loop below, which reads mapServerPosToClientPos to give each player
        // a client seat.
        CalculateGamePostionMapping(myPos);
        mGamePlaying = false;
        HideAllAvatar();
        if(mArrXdPlayer != null)
        {
            foreach (XocdiaPlayer bp in mArrXdPlayer)
            {
                // Any playing seat marks the table busy, which selects the wait toast below for a
                // fresh join.
                if (bp.isPlaying)
                    mGamePlaying = true;

                int clientpos = (int)mapServerPosToClientPos[bp.serverPos];

                bp.clientPos = clientpos;

                ShowInfoOnAvatar(bp);

                if (bp.username.Equals(BemContext.GetInstance().username))
                {
                    // Only this client's balance is written to the board label.
                    boardKoin.transform.Find("Label").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(bp.balance);
                }

            }
        }
        CreateActionGroup();

        CheckShowInvite();

        GameObject root = GameObject.Find("UI Root");
        // This effect panel gets depth 11, so it draws above the action-button panel that
        // SetupLayout creates at depth 1. Its delegate lets coin effects find avatars through
        // GetAvatarScreenPosition.
        GameObject eff = NGUITools.AddChild(root);
        eff.name = "PanelEffect";
        UIPanel up = eff.AddComponent<UIPanel>();
        up.depth = 11;
        mEffect = eff.AddComponent<EffectPanel>();
        mEffect.getAvatarScreenPointFromClientPos = new EffectPanel.GetAvatarScreenPositionDelegate(GetAvatarScreenPosition);

        mTableBlind = StaticData.tableBlind;

        // The chip selector labels show each chip's price; with a blind of 1000 they read 1000,
        // 5000, 10000 and 50000 before formatting.
        mPotX1.transform.Find("Label").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(mTableBlind);
        mPotX5.transform.Find("Label").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(mTableBlind*5);
        mPotX10.transform.Find("Label").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(mTableBlind * 10);
        mPotX50.transform.Find("Label").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(mTableBlind * 50);

        UpdateTableInfo();

        if (mGamePlaying)
        {
            if (!StaticData.isResume)
            {
                ShowToastMessage("Bàn đang chơi. Hãy chờ ít phút.");
            }
        }
        // The resume flag is cleared before the request, so a later entry into this scene does not
        // ask to resume again.
        if (StaticData.isResume)
        {
            StaticData.isResume = false;
            BemContext.GetInstance().session.ResumeGame();
        }

        if (mTestGame)
        {
            TestGame();
        }


    }



    /// <summary>
    /// Returns an avatar's position by client seat. Seats 0 and 3 to 6 use the avatar's local
    /// position as is; seats 1 and 2 add the AnchorRight object's local position, and seats 7 and 8
    /// add AnchorLeft's. A null avatar, or any other seat number such as -1 from a failed lookup,
    /// yields (0, 0).
    /// </summary>
    public Vector2 GetAvatarScreenPosition(int clientPos)
    {
        if (clientPos == 0 || clientPos == 3 || clientPos == 4 || clientPos == 5 || clientPos == 6 )
        {
            GameObject avt = (GameObject)mapClientPosToAvatar[clientPos];
            if (avt == null)
            {
                return new Vector2(0, 0);
            }
            else
            {
                return avt.transform.localPosition;
            }
        }
        else if(clientPos == 2 || clientPos == 1)
        {
            UIAnchor a = transform.Find("PanelAvatar/AnchorRight").GetComponent<UIAnchor>();
            GameObject avt = (GameObject)mapClientPosToAvatar[clientPos];
            if (avt == null)
            {
                return new Vector2(0, 0);
            }
            else
            {
                return avt.transform.localPosition+a.transform.localPosition;
            }
        }
        else if (clientPos == 8 || clientPos == 7)
        {
            UIAnchor a = transform.Find("PanelAvatar/AnchorLeft").GetComponent<UIAnchor>();

            GameObject avt = (GameObject)mapClientPosToAvatar[clientPos];
            if (avt == null)
            {
                return new Vector2(0, 0);
            }
            else
            {
                return avt.transform.localPosition + a.transform.localPosition;
            }
        }
        return new Vector2(0, 0);
    }

    private void TestGame()
    {
    }

    /// <summary>
    /// Builds the header line from the short game title, table name and formatted blind, and hands
    /// it to SetTableInfo.
    /// </summary>
    private void UpdateTableInfo()
    {
        string info = string.Format("{0}. Bàn:{1} - Cược:{2}", RallatorUtil.GetShortGameTitleFromCode(BemContext.GetInstance().currentGameCode), StaticData.tableName, RallatorUtil.FormatCurrency(mTableBlind));
        Debug.Log("------- Game code:" + RallatorUtil.GetShortGameTitleFromCode(BemContext.GetInstance().currentGameCode));
        SetTableInfo(info);
    }

    /// <summary>
    /// Registers the three round buttons as one group and makes it active; every click goes to
    /// ButtonActionClick with the button's id.
    /// </summary>
    public virtual void CreateActionGroup()
    {
        ButtonBaseCallback callback = new ButtonBaseCallback(new ButtonBaseCallback.ButtonBaseClickDelegate(ButtonActionClick));
        List<ActionItem> items = new List<ActionItem>();
        items.Add(new ActionItem(ACTION_CANCEL_BET, "Hủy cược"));
        items.Add(new ActionItem(ACTION_RETRY_BET, "Đặt lại"));
        items.Add(new ActionItem(ACTION_DOUBLE_BET, "Đặt gấp đôi"));
        mActionBtnGroup.AddActionGroup(GROUP_PLAY, items, callback);
        mActionBtnGroup.SetActiveGroup(GROUP_PLAY);
    }

    /// <summary>
    /// Enables all three round buttons on the round-start event; DisableButton turns them off again
    /// on the game-start event.
    /// </summary>
    public void EnbaleButton()
    {
        mActionBtnGroup.EnbaleButton(GROUP_PLAY, ACTION_CANCEL_BET, true);
        mActionBtnGroup.EnbaleButton(GROUP_PLAY, ACTION_RETRY_BET, true);
        mActionBtnGroup.EnbaleButton(GROUP_PLAY, ACTION_DOUBLE_BET, true);
    }

    public void DisableButton()
    {
        mActionBtnGroup.EnbaleButton(GROUP_PLAY, ACTION_CANCEL_BET, false);
        mActionBtnGroup.EnbaleButton(GROUP_PLAY, ACTION_RETRY_BET, false);
        mActionBtnGroup.EnbaleButton(GROUP_PLAY, ACTION_DOUBLE_BET, false);
    }

    /// <summary>
    /// Routes server events after the base class has seen them. Round start, bet, cancel, double,
    /// game start, result history, join, leave and scoring are handled here; any other event
    /// reaches only the base.
    /// </summary>
    public override void OnDispatch(KEvent kEvent)
    {
        base.OnDispatch(kEvent);

        switch (kEvent.eventId)
        {
            // New betting round. It reopens betting and wipes the previous round's chips, stakes
            // and slot labels. It then resets the bat view, starts the countdown and shows the
            // choose prompt for four seconds.
            case BemConstants.EVENT_XOCDIA_REQ_DAT_CUA:
                mNeedToRegisterLeaveTable = true;
                EnbaleButton();
				enableBet = true;
			// Captured before HideViBC and Close, so setPosition can put the view back at the same
			// place.
			Vector2 VtBat = (Vector2)bat.transform.localPosition;
                removeAllKoin();
                resetMoneyPot();
                bat.GetComponent<BauCuaView>().HideViBC();
                bat.GetComponent<BauCuaView>().Close();
                bat.GetComponent<BauCuaView>().setPosition(VtBat);
			
			RunTime();

                PlayerBetKoin = new List<KoinBet>();
			StartCoroutine(showChoncua());
				
                break;
            case BemConstants.EVENT_XOCDIA_DAT_CUA:
                CommonVectorValue betProto = (CommonVectorValue)kEvent.dataObject;
                Bet(betProto);

                break;
		
		case BemConstants.EVENT_XOCDIA_HUYCUOC:
                CommonVectorValue huycuocProto = (CommonVectorValue)kEvent.dataObject;
                HuyCuoc(huycuocProto);

                break;
		
		case BemConstants.EVENT_XOCDIA_DATLAI:
                break;
		
		case BemConstants.EVENT_XOCDIA_GAPDOI:
                CommonVectorValue gapdoiProto = (CommonVectorValue)kEvent.dataObject;
                Gapdoi(gapdoiProto);

                break;
            case BemConstants.EVENT_GAME_STARTED:
                DisableButton();
				enableBet = false;
				bat.GetComponent<BauCuaView>().Shake();
                break;

            case BemConstants.EVENT_XOCDIA_KETQUA:
                // Keeps the received list for the history panel; the reference is stored,
                // replacing the previous list.
                CommonVectorValue lichsuBCMerged = (CommonVectorValue)kEvent.dataObject;
                List<long> bcHistory = lichsuBCMerged.lstIntValue;
			arrHistory = bcHistory;
			
                break;

            case BemConstants.EVENT_JOIN_TABLE_DONE:
                // Only the first parsed player is seated; the rest of the response list is ignored
                // here.
                JoinTableResponse jtr = (JoinTableResponse)kEvent.dataObject;
                System.Collections.ArrayList listUser = TablesScene.ParseListPlayer(jtr);
                if (listUser.Count > 0)
                {
                    XocdiaPlayer bp = (XocdiaPlayer)listUser[0];
                    PlayerJoin(bp);
                }
                break;
            case BemConstants.EVENT_LEAVE_TABLE_DONE:
                // Leave payload: [0] is 1 when the player was kicked, [1] is the leaver's server
                // seat, and [2] is the new host's server seat or a negative value for none.
                CommonVectorValue proto = (CommonVectorValue)kEvent.dataObject;
                List<string> arrString = proto.lstStringValue;
                List<long> arrInt = proto.lstIntValue;
                string kickedUsn = this.getUsernameFromSvPos((int)arrInt[1]);
                // The leaver's stakes are zeroed and their chips destroyed, so no payout is sized
                // or animated for an empty seat.
                for (int i = 0; i < 6; i++)
                {
                    lstMoney[(int)arrInt[1], i] = 0;
                }
                long countMoney1 = 0;
                long countMoney2 = 0;
                long countMoney3 = 0;
                long countMoney4 = 0;
                long countMoney5 = 0;
                long countMoney6 = 0;

                for (int i = 0; i < 9; i++)
                {
                    countMoney1 += lstMoney[i, 0];
                    countMoney2 += lstMoney[i, 1];
                    countMoney3 += lstMoney[i, 2];
                    countMoney4 += lstMoney[i, 3];
                    countMoney5 += lstMoney[i, 4];
                    countMoney6 += lstMoney[i, 5];
                }
                removeKoinToSvpos((int)arrInt[1]);

                string hostName = string.Empty;

                int newhost = (int)arrInt[2];
                if (newhost >= 0)
                {
                    hostName = this.getUsernameFromSvPos(newhost);
                }

                int kicked = (int)arrInt[0];
                bool isKickMe = kicked == 1;
                int end_round = (int)arrInt[1];
                mEndRound = end_round == 1;

                // The toast fires only when host passes to this client, checked against the old
                // mHostName before it is replaced.
                if (IsMe(hostName) && !IsMe(mHostName))
                    ShowToastMessage("Bạn đã thành chủ bàn", 2f);

                mHostName = hostName;
                CheckShowHostIcon();

                // If this client is the leaver, it leaves the scene only when kicked; the player
                // list is not touched in that branch.
                if (this.IsMe(kickedUsn))
                {
                    if (isKickMe)
                    {
                        StaticData.isKicked = true;
                        Application.LoadLevel("SceneTables");

                    }
                }
                else
                {
                    if (isKickMe)
                    {
                        string toast_text = string.Format("{0} đã bị kick", GetPlayer(kickedUsn).screenName);
                        ShowToastMessage(toast_text);
                    }
                    // The break is needed because removing from the ArrayList while its enumerator
                    // is live would make the next MoveNext throw InvalidOperationException.
                    foreach (BasePlayer bp in mArrXdPlayer)
                    {
                        if (bp.username == kickedUsn)
                        {
                            PlayerLeaveTable(bp.clientPos);
                            mArrXdPlayer.Remove(bp);
                            break;
                        }

                    }

                    // Recomputes host flags for everyone left; an empty hostName from a negative
                    // [2] leaves no named player as host.
                    foreach (BasePlayer bp in mArrXdPlayer)
                    {
                        bp.isHost = (bp.username == hostName);
                        if (bp.isHost)
                        {
                            SetNameOnAvatar(bp.username);
                        }
                    }
                }

                CheckShowInvite();
                int clientpos = GetClientPositionFromUsername(kickedUsn);
                break;
            case BemConstants.EVENT_TINH_DIEM:
                // Scoring plays the results and payouts, then clears mNeedToRegisterLeaveTable,
                // which round start had set.
                XocdiaTinhdiem((GambResultResponse)kEvent.dataObject);
                mNeedToRegisterLeaveTable = false;
                
                break;
        }
    }

    protected virtual void TweekStartGameForSam()
    {

    }


    /// <summary>
    /// Linear scan of seated players. It returns -1 when the name is not seated, and
    /// GetAvatarScreenPosition turns -1 into (0, 0).
    /// </summary>
    protected override int GetClientPositionFromUsername(string username)
    {
        foreach (BasePlayer bp in mArrXdPlayer)
        {
            if (username == bp.username)
            {
                return bp.clientPos;
            }
        }
        return -1;
    }
    /// <summary>
    /// Returns the empty string for an unoccupied seat, so callers comparing it with their own name
    /// simply get no match.
    /// </summary>
    protected string getUsernameFromSvPos(int svPos)
    {
        foreach (BasePlayer bp in mArrXdPlayer)
        {
            if (svPos == bp.serverPos)
            {
                return bp.username;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns null when the name is not seated; the kick toast reads screenName from the result.
    /// </summary>
    protected BasePlayer GetPlayer(string username)
    {
        foreach (BasePlayer p in mArrXdPlayer)
        {
            if (username == p.username)
            {
                return p;
            }
        }
        return null;
    }

    protected override BasePlayer GetPlayer(int clientPos)
    {
        foreach (BasePlayer p in mArrXdPlayer)
        {
            if (clientPos == p.clientPos)
            {
                return p;
            }
        }
        return null;
    }

    /// <summary>
    /// Seats a newcomer: maps their server seat to a client seat, appends them to the shared list,
    /// shows their avatar and refreshes the invite buttons.
    /// </summary>
    private void PlayerJoin(XocdiaPlayer bp)
    {
        int clientpos = (int)mapServerPosToClientPos[bp.serverPos];
        bp.clientPos = clientpos;

        mArrXdPlayer.Add(bp);

        this.ShowInfoOnAvatar(bp);

        CheckShowInvite();
    }
    /// <summary>
    /// Turns a round-button click into a session request; apart from the retry timestamp, no local
    /// state changes here.
    /// </summary>
    protected virtual void ButtonActionClick(GameObject goBtn)
    {
        ButtonBaseScript tbas = goBtn.GetComponent<ButtonBaseScript>();
        Debug.Log("------ button action click :" + tbas.buttonId);
        switch (tbas.buttonId)
        {
            case ACTION_CANCEL_BET:
                BemContext.GetInstance().session.huycuoc();
                break;
            case ACTION_RETRY_BET:
                // Retry is limited to one request per 3 seconds. After a request at 10.0 s, a
                // click at 11.5 s shows the wait toast and returns without updating
                // mLastInviteTime, so the next request is accepted from 13.0 s.
                float timeout = 3f;
                if (mLastInviteTime != 0 && Time.time - mLastInviteTime < timeout)
                {
                    if (BemContext.GetInstance().mCurrentScence != null)
                        BemContext.GetInstance().mCurrentScence.ShowToastMessage("Bạn phải đợi " + timeout + "s để thực hiện tiếp thao tác này");
                    return;
                }
                mLastInviteTime = Time.time;
                BemContext.GetInstance().session.datlai();
                break;
            case ACTION_DOUBLE_BET:
                BemContext.GetInstance().session.gapdoi();
                break;
        }
    }
    void KoinBlindSet(long koin)
    {
        BemContext.GetInstance().session.SetBlind(koin);
    }

    /// <summary>
    /// Starts the countdown on the object named Dia with TIME_BET as its total; GameObject.Find
    /// returns null if no active object has that name.
    /// </summary>
    void RunTime()
    {
        Debug.Log("RunTime = "+ TIME_BET);
        GameObject myDia = GameObject.Find("Dia");
        DiaView myTimeRun = myDia.GetComponent<DiaView>();

        myTimeRun.SetTotalTimeRun(TIME_BET);
        myTimeRun.RunTimeCicle();
    }

    void StopRunTime()
    {
        GameObject myDia = GameObject.Find("Dia");
        DiaView myTimeRun = myDia.GetComponent<DiaView>();

        myTimeRun.StopTimeCircle();
    }
    /// <summary>
    /// Each bat helper finds the object named Bat, clears the view's mOnMove flag and nextTo
    /// target, then calls Shake, Open or Close.
    /// </summary>
    void ShakeBat()
    {
        GameObject nameGameObject = GameObject.Find("Bat");
        BauCuaView scriptOnMyGameObject = nameGameObject.GetComponent<BauCuaView>();

        scriptOnMyGameObject.mOnMove = false;
        scriptOnMyGameObject.nextTo = new Vector2(0, 0);
        scriptOnMyGameObject.Shake();
    }
    void OpenBat()
    {
        GameObject nameGameObject = GameObject.Find("Bat");
        BauCuaView scriptOnMyGameObject = nameGameObject.GetComponent<BauCuaView>();

        scriptOnMyGameObject.mOnMove = false;
        scriptOnMyGameObject.nextTo = new Vector2(0, 0);

        scriptOnMyGameObject.Open();
    }

    void CloseBat()
    {
        GameObject nameGameObject = GameObject.Find("Bat");
        BauCuaView scriptOnMyGameObject = nameGameObject.GetComponent<BauCuaView>();

        scriptOnMyGameObject.mOnMove = false;
        scriptOnMyGameObject.nextTo = new Vector2(0, 0);

        scriptOnMyGameObject.Close();
    }


    /// <summary>
    /// Binds avatars and invites to client seats and creates the action-button panel. If a
    /// time-play event was stored earlier, it is replayed through OnDispatch at the end.
    /// </summary>
    protected override void SetupLayout()
    {
        for (int i = 0; i <= 8; i++)
        {
            // Avatar1 to Avatar9 become client seats 0 to 8, each with ClickOnAvatar as its click
            // callback.
            GameObject avt = GameObject.Find("Avatar" + (i + 1));
            avt.GetComponent<AvatarScript>().SetCallBack(new AvatarCallback(ClickOnAvatar));
            mapClientPosToAvatar.Add(i, avt);
        }


        for (int i = 1; i <= 8; i++)
        {
            // Invite2 to Invite9 become client seats 1 to 8. Seat 0 has no invite entry, and
            // CheckShowInvite never visits it.
            GameObject invite = GameObject.Find("Invite" + (i + 1));
            mapClientPosToInvite.Add(i, invite);
        }
        GameObject root = GameObject.Find("UI Root");
        GameObject eff = NGUITools.AddChild(root);
        eff.name = "PanelGameAction";
        UIPanel up = eff.AddComponent<UIPanel>();
        up.depth = 1;
        mActionBtnGroup = eff.AddComponent<ActionButtonGroup>();

        float totalTime = 15f;
        if (BemContext.GetInstance().currentGameCode.Equals("lieng9p"))
        {
            totalTime = 20f;
        }
        Debug.Log("------ set time:" + totalTime);

        if (StaticData.kEventTimePlay != null)
            OnDispatch(StaticData.kEventTimePlay);
    }
    /// <summary>
    /// For client seats 1 to 8, shows each seat's invite exactly when its avatar is inactive.
    /// </summary>
    protected override void CheckShowInvite()
    {
        int[] arrPos = new int[] { 1, 2, 3, 4, 5, 6, 7, 8 };
        foreach (int k in arrPos)
        {
            GameObject gAvt = (GameObject)mapClientPosToAvatar[k];
            GameObject gInvite = (GameObject)mapClientPosToInvite[k];
            gInvite.SetActive(!gAvt.activeSelf);
        }
    }

    protected virtual void HideAllAvatar()
    {
        base.HideAllAvatar();
    }

    /// <summary>
    /// Chip selector buttons. FlyKoin starts this client's chips from their positions, and their
    /// labels show the chip prices.
    /// </summary>
    public GameObject mPotX1,mPotX5,mPotX10,mPotX50;
	
	public GameObject boardKoin;
	/// <summary>
	/// The six slot objects. Each has SumMoney and MyMoney label children, and their local
	/// positions are the chip targets.
	/// </summary>
	public GameObject betHuou,betBau,betGa,betTom,betCua,betCa;
	/// <summary>
	/// Highlights flashed by twinkleWin for the winning faces.
	/// </summary>
	public GameObject winBau,winHuou,winGa,winTom,winCua,winCa;

    private GameObject avatarHost;
	
	/// <summary>
	/// Parent for every chip object created. bat and dia give start and end points for result
	/// animations, and spriteHo shows the round prompts.
	/// </summary>
	public GameObject gameplay;
        public GameObject bat;
        public GameObject dia;
	public GameObject spriteHo;

	
	/// <summary>
	/// Slot handler pattern: ignored unless betting is open, otherwise it sends the slot index and
	/// the stake. For example, TYPE_BAU goes with 1000 x 10 = 10000 when the blind is 1000 and the
	/// x10 chip is selected.
	/// </summary>
	public void ButtonHuouClick() {
		Debug.Log("Huou Click");
		if(!enableBet){
			return;
		}
		BemContext.GetInstance().session.setXocdiaDeposit(TYPE_HUOU, mTableBlind*mCurrentDefaultKoin);
	}
	public void ButtonBauClick() {
		Debug.Log("Bau Click");
		if(!enableBet){
			return;
		}
		BemContext.GetInstance().session.setXocdiaDeposit(TYPE_BAU, mTableBlind*mCurrentDefaultKoin);
	}
	public void ButtonGaClick() {
		Debug.Log("Ga Click");
		if(!enableBet){
			return;
		}
		BemContext.GetInstance().session.setXocdiaDeposit(TYPE_GA, mTableBlind*mCurrentDefaultKoin);
	}
	public void ButtonTomClick() {
		Debug.Log("Tom Click");
		if(!enableBet){
			return;
		}
		BemContext.GetInstance().session.setXocdiaDeposit(TYPE_TOM, mTableBlind*mCurrentDefaultKoin);
	}
	
	
	public void ButtonCuaClick() {
		Debug.Log("Cua Click");
        if (!enableBet)
        {
            return;
        }
		BemContext.GetInstance().session.setXocdiaDeposit(TYPE_CUA, mTableBlind*mCurrentDefaultKoin);
	}
	public void ButtonCaClick() {
		Debug.Log("Ca Click");
        if (!enableBet)
        {
            return;
        }
		BemContext.GetInstance().session.setXocdiaDeposit(TYPE_CA, mTableBlind*mCurrentDefaultKoin);
		
	}
	/// <summary>
	/// These six send deposit types 0 to 5 with the same stake formula, and without the enableBet
	/// check the slot handlers use.
	/// </summary>
	public void ButtonChanClick() {
		Debug.Log("Chan Click");
		BemContext.GetInstance().session.setXocdiaDeposit(TYPE_CHAN, mTableBlind*mCurrentDefaultKoin);
	}
	public void ButtonLeClick() {
		Debug.Log("Le Click");
		BemContext.GetInstance().session.setXocdiaDeposit(TYPE_LE, mTableBlind*mCurrentDefaultKoin);
	}
	public void Button4ChanClick() {
		Debug.Log("4 Chan Click");
		BemContext.GetInstance().session.setXocdiaDeposit(TYPE_4CHAN, mTableBlind*mCurrentDefaultKoin);
	}
	public void Button4LeClick() {
		Debug.Log("4 Le Click");
		BemContext.GetInstance().session.setXocdiaDeposit(TYPE_4LE, mTableBlind*mCurrentDefaultKoin);
	}
	public void Button1Le3ChanClick() {
		Debug.Log("1Le3Chan Click");
		BemContext.GetInstance().session.setXocdiaDeposit(TYPE_1LE3CHAN, mTableBlind*mCurrentDefaultKoin);
	}
	public void Button3Le1ChanClick() {
		Debug.Log("3Le1Chan Click");
		BemContext.GetInstance().session.setXocdiaDeposit(TYPE_3LE1CHAN, mTableBlind*mCurrentDefaultKoin);
	}

	protected void XocdiaKetqua(CommonVectorValue proto){
		List<int> cards = new List<int>();
			List<long> arrInt = proto.lstIntValue;
			int red = 0;
			int white = 0;
			for (int i = 2; i < arrInt.Count; i++)
			{

				long nRed = arrInt[0];
				long nWhite = arrInt[1];
				red = (int)nRed;
				white = (int)nWhite;
				cards.Add((int)arrInt[i]);

			}
	}
	/// <summary>
	/// Round-start prompt: swaps in the choose sprite, waits four seconds, then hides spriteHo. It
	/// does not activate spriteHo; showChoVanMoi is what does that.
	/// </summary>
	public IEnumerator showChoncua() {
			string strSprite1 = "Baucua/xd_choncua";
			spriteHo.GetComponent<UI2DSprite>().sprite2D= (Sprite)Resources.Load(strSprite1, typeof(Sprite));
		yield return new WaitForSeconds (4.0f);
		spriteHo.SetActive(false);
	}
	/// <summary>
	/// Started at scoring: after four seconds it shows spriteHo with the waiting sprite, which
	/// stays up until the next round's prompt hides it.
	/// </summary>
	public IEnumerator showChoVanMoi() {
		yield return new WaitForSeconds (4.0f);
		string strSprite1 = "Baucua/xd_chovanmoi";
		spriteHo.SetActive(true);
		spriteHo.GetComponent<UI2DSprite>().sprite2D= (Sprite)Resources.Load(strSprite1, typeof(Sprite));

	}
	
	/// <summary>
	/// Waits two seconds and plays the win sound. Then, for each result row, it updates this
	/// client's board label, starts a money effect at that player's client seat and updates the
	/// seat's balance.
	/// </summary>
	public IEnumerator ShowGameResult(List<GambPlayerResult> arrResult) {
		yield return new WaitForSeconds (2.0f);
		 SoundMng.GetInstance().PlaySoundWin();
		
			foreach (GambPlayerResult result in arrResult)
            {
                

                int point = result.point;
				string usn = result.username;
				
                long blc = result.balance;
                long diff = result.money;

                List<int> arrCardId = result.lstCardId;


                if (usn.Equals(BemContext.GetInstance().username))
                {
                    boardKoin.transform.Find("Label").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(blc);
                }
                int pos = GetClientPositionFromUsername(usn);
             
				mEffect.AddKoinEffectToPos(pos, diff);
				UpdatePlayerBalance(pos, blc);
                // This check sits inside the loop, so a pending leave request is processed once
                // per result row.
                if (mRegToLeaveTable)
                {
                    ProcessRequestLeaveTable();
                }
            }

	}
	
	/// <summary>
	/// Scoring entry. The first result's point is decoded as the table's three result digits; an
	/// empty result list throws ArgumentOutOfRangeException here.
	/// </summary>
	protected void XocdiaTinhdiem(GambResultResponse proto){
		 List<GambPlayerResult> arrResult = proto.lstResult;
		int point=arrResult[0].point;
		 StartCoroutine(showChoVanMoi());
		 StartCoroutine(ShowGameResult(arrResult));
	
		 // Called right after the two coroutines start, so the chip payout runs while the prompt
		 // and result display are still waiting out their delays.
		 KetQuaChanLe(point);
	}
     /// <summary>
     /// Destroys and forgets every seat's chips on one slot; lstMoney is left unchanged.
     /// </summary>
     protected void removeKoinToCua(int type)
     {
         for (int i = 0; i < 9; i++)
         {
             foreach (GameObject go in lstPlayerPot[i][type])
             {
                 Destroy(go);
             }
             lstPlayerPot[i][type].Clear();
         }
     }
	/// <summary>
	/// Plays the outcome. Chips on losing slots go to the dia at once. For each winning digit,
	/// payout chips sized from lstMoney come out of the dia for every seat after one second, and
	/// after two seconds all chips on that slot fly to their seats' avatars. The three winning
	/// highlights flash meanwhile.
	/// </summary>
	protected void KetQuaChanLe(int point) {
		Vector2 vtBat = (Vector2)bat.transform.localPosition;
		Vector2 vtDia = (Vector2)dia.transform.localPosition;
                bat.GetComponent<BauCuaView>().setPosition(vtBat);
				bat.GetComponent<BauCuaView>().ShowViBC(point);
				bat.GetComponent<BauCuaView>().setScale();
				
				// point holds three decimal digits. For 254: p3 = 4, p2 = (54 - 4) / 10 = 5 and p1
				// = (254 - 4 - 50) / 100 = 2. Each digit must be 1 to 6, because digit - 1 indexes
				// a slot and a 0 would index -1.
				int p3 = point%10;
				int p2 = (point%100-p3)/10;
				int p1 = (point-p3-p2*10)/100;
	
	List<int> ketqua = new List<int>();
	List<int> bethua = new List<int>();
	
	 ketqua.Add(p1);
	 ketqua.Add(p2);
	 ketqua.Add(p3); 
	// Faces 1 to 6 missing from the three digits are losing slots; for 254 they are faces 1, 3 and
	// 6, so slots 0, 2 and 5.
	for(int i=1;i<=6;i++){
		if(!ketqua.Contains(i)){
			bethua.Add(i-1);
		}
	}
	for(int i=0;i<bethua.Count;i++){
		FlyKoinCuaToHost(bethua[i],vtDia);
	}
	
	// A face shown twice is processed twice: for 255, slot 4 gets two payout stacks, two fly-home
	// calls and two flashes.
	for(int i=0;i<ketqua.Count;i++){ // Phien bien do bau cua ve sac
		
		for (int j = 0; j < 9; j++) { // Phien bien do can chip lon be
		int a =lstMoney[j, ketqua[i]-1];
		long bb=0;
		long cb=0;
		long db=0;
		long eb=0;
		
						// Splits a seat's stake into chip counts, largest first. With blind 100
						// and a = 6700: bb = 6700 / 5000 = 1, cb = 1700 / 1000 = 1, db = 700 / 500
						// = 1 and eb = 200 / 100 = 2. Any remainder below one blind gets no chip.
						bb = a / (50 *mTableBlind);

				cb = (a - (bb *50 *mTableBlind)) / (10*mTableBlind);
				
				db = (a - (bb * 50*mTableBlind) - (cb * 10 * mTableBlind)) / (5*mTableBlind);
				
				eb = (a - (bb * 50 *mTableBlind) - (cb * 10 *mTableBlind) - (db * 5 *mTableBlind)) / mTableBlind;
		
		for (int k = 0; k < bb; k++) { // chip lon
		  FlyKoinHostToCua(ketqua[i]-1,50, j);

		}
		for (int k = 0; k < cb; k++) { // chip nho
		  FlyKoinHostToCua(ketqua[i]-1,10, j);

		}
		for (int k = 0; k < db; k++) { // chip nho
		  FlyKoinHostToCua(ketqua[i]-1,5, j);

		}
		for (int k = 0; k < eb; k++) { // chip nho
		  FlyKoinHostToCua(ketqua[i]-1,1, j);

		}
		
		
		
		}
		
	 // Started after the payout coroutines. Its two-second delay outlasts their one-second delay,
	 // so the new payout chips are already in the slot's lists when everything flies home.
	 FlyKoinCuaToUser(ketqua[i]-1);
		
		}

	// twinkleWin takes the 1-based digit, not the slot index.
	StartCoroutine(twinkleWin(p1));
	StartCoroutine(twinkleWin(p2));
	StartCoroutine(twinkleWin(p3));

	}
/// <summary>
/// Applies a double message. Both halves of the payload go to the slot labels, and the acting
/// seat's lstMoney row is overwritten with the second half. The acting player's total goes to the
/// board label or to their avatar. No chips are animated.
/// </summary>
protected void Gapdoi(CommonVectorValue proto){
	List<long> arrInt = proto.lstIntValue;
	List<long> arrInt1=new List<long>();
	List<long> arrInt2=new List<long>();
	listTotalKoinMeX=new List<long>();
	listTotalKoinX=new List<long>();
				// Payload layout shared with HuyCuoc and Bet: [0..5] are the SumMoney values and
				// [6..11] the MyMoney values, in TYPE_HUOU to TYPE_TOM slot order.
				for (int i = 0; i <= 5; i++)
				{
					arrInt2.Add(arrInt[i]);
					listTotalKoinX.Add(arrInt[i]);
					
				}
				for (int i = 6; i <= 11; i++)
				{
					arrInt1.Add(arrInt[i]);
					listTotalKoinMeX.Add(arrInt[i]);
				}
				
				betHuou.transform.Find("SumMoney").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(arrInt2[0]);
				betBau.transform.Find("SumMoney").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(arrInt2[1]);
				
				betGa.transform.Find("SumMoney").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(arrInt2[2]);
				betCa.transform.Find("SumMoney").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(arrInt2[3]);
				
				betCua.transform.Find("SumMoney").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(arrInt2[4]);
				betTom.transform.Find("SumMoney").GetComponent<UILabel>().text =RallatorUtil.FormatCurrency(arrInt2[5]);
				
				
				/*====================================================*/
			
				
				
				betHuou.transform.Find("MyMoney").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(arrInt1[0]);
				betBau.transform.Find("MyMoney").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(arrInt1[1]);
				
				betGa.transform.Find("MyMoney").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(arrInt1[2]);
				betCa.transform.Find("MyMoney").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(arrInt1[3]);
				
				betCua.transform.Find("MyMoney").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(arrInt1[4]);
				betTom.transform.Find("MyMoney").GetComponent<UILabel>().text =  RallatorUtil.FormatCurrency(arrInt1[5]);
				
			// [12] is the acting player's server seat and [13] the total shown for them.
			long type = arrInt[12];
			long total = arrInt[13];
          for (int i = 0; i < 6; i++) {
             // Casts long to int; in the default unchecked context, an amount above 2147483647
             // wraps.
             lstMoney[type, i] =(int) arrInt1[i];

          }
		 

            // The server seat is converted to a client seat for setMoneyAvatar.
            int pos = (int)mapServerPosToClientPos[(int)type];
			
			string usn = getUsernameFromSvPos((int)type);
			
			// An unoccupied seat gives an empty name, which falls through to the avatar branch.
			if(usn.Equals(BemContext.GetInstance().username)) {
				boardKoin.transform.Find("Label").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(total);
			}else{
				setMoneyAvatar(pos,total);
			}
		

}		

	/// <summary>
	/// Applies a cancel message: labels and total are handled as in Gapdoi, then the seat's stakes
	/// are zeroed and its chips destroyed.
	/// </summary>
	protected void HuyCuoc(CommonVectorValue proto){
	
				List<long> arrInt = proto.lstIntValue;
				List<long> arrInt1=new List<long>();
				List<long> arrInt2=new List<long>();
				
				listTotalKoinMeX=new List<long>();
				listTotalKoinX=new List<long>();
				
				for (int i = 0; i <= 5; i++)
				{
					arrInt2.Add(arrInt[i]);
					listTotalKoinX.Add(arrInt[i]);
				}
				
				for (int i = 6; i <= 11; i++)
				{
					arrInt1.Add(arrInt[i]);
					listTotalKoinMeX.Add(arrInt[i]);
				}
				
				betHuou.transform.Find("SumMoney").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(arrInt2[0]);
				betBau.transform.Find("SumMoney").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(arrInt2[1]);
				
				betGa.transform.Find("SumMoney").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(arrInt2[2]);
				betCa.transform.Find("SumMoney").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(arrInt2[3]);
				
				betCua.transform.Find("SumMoney").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(arrInt2[4]);
				betTom.transform.Find("SumMoney").GetComponent<UILabel>().text =RallatorUtil.FormatCurrency(arrInt2[5]);
				
				
				/*====================================================*/
			
				
				
				betHuou.transform.Find("MyMoney").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(arrInt1[0]);
				betBau.transform.Find("MyMoney").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(arrInt1[1]);
				
				betGa.transform.Find("MyMoney").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(arrInt1[2]);
				betCa.transform.Find("MyMoney").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(arrInt1[3]);
				
				betCua.transform.Find("MyMoney").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(arrInt1[4]);
				betTom.transform.Find("MyMoney").GetComponent<UILabel>().text =  RallatorUtil.FormatCurrency(arrInt1[5]);
			
		
            long type = arrInt[12];
            long total = arrInt[13];


            for (int i = 0; i < 6; i++)
            {
                lstMoney[type, i] = 0;

            }


            
            int pos = (int)mapServerPosToClientPos[(int)type];

			string usn = getUsernameFromSvPos((int)type);
			
			if(usn.Equals(BemContext.GetInstance().username)) {
				boardKoin.transform.Find("Label").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(total);
			}else{
			setMoneyAvatar(pos,total);
				
			}
            removeKoinToSvpos((int)type);

		
	}
	
	
	/// <summary>
	/// Applies a bet message: refreshes all slot labels, stores the stake, shows the bettor's
	/// total, then animates the stake as chips.
	/// </summary>
	protected void Bet(CommonVectorValue proto){
	
				List<long> arrInt = proto.lstIntValue;
				List<long> arrInt1=new List<long>();
				List<long> arrInt2=new List<long>();
				
				listTotalKoinMeX=new List<long>();
				listTotalKoinX=new List<long>();
				
				for (int i = 0; i <= 5; i++)
				{
					arrInt2.Add(arrInt[i]);
					listTotalKoinX.Add(arrInt[i]);
				}
				
				for (int i = 6; i <= 11; i++)
				{
					arrInt1.Add(arrInt[i]);
					listTotalKoinMeX.Add(arrInt[i]);
				}

					betHuou.transform.Find("SumMoney").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(arrInt2[0]);
				betBau.transform.Find("SumMoney").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(arrInt2[1]);
				
				betGa.transform.Find("SumMoney").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(arrInt2[2]);
				betCa.transform.Find("SumMoney").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(arrInt2[3]);
				
				betCua.transform.Find("SumMoney").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(arrInt2[4]);
				betTom.transform.Find("SumMoney").GetComponent<UILabel>().text =RallatorUtil.FormatCurrency(arrInt2[5]);
				
				
				/*====================================================*/
			
				
				
				betHuou.transform.Find("MyMoney").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(arrInt1[0]);
				betBau.transform.Find("MyMoney").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(arrInt1[1]);
				
				betGa.transform.Find("MyMoney").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(arrInt1[2]);
				betCa.transform.Find("MyMoney").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(arrInt1[3]);
				
				betCua.transform.Find("MyMoney").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(arrInt1[4]);
				betTom.transform.Find("MyMoney").GetComponent<UILabel>().text =  RallatorUtil.FormatCurrency(arrInt1[5]);
				
				

		
			// Bet extends the layout: [12] is the seat, [13] the slot, [14] the stake and [15] the
			// bettor's total.
			long type = arrInt[12];
            long pos1 = arrInt[13];
			long koin = arrInt[14];
			long total = arrInt[15];
            // The cell is overwritten with the stake, not added to; KetQuaChanLe pays from this
            // value.
            lstMoney[type, pos1] =(int) koin;



            int pos = (int)mapServerPosToClientPos[(int)type];
			
			string usn = getUsernameFromSvPos((int)type);
			
			if(usn.Equals(BemContext.GetInstance().username)) {
				boardKoin.transform.Find("Label").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(total);
			}else{
				setMoneyAvatar(pos,total);
			}
			
			// Same chip split as KetQuaChanLe. With blind 100 and koin 7800 it gives one x50, two
			// x10, one x5 and three x1 chips: 5000 + 2000 + 500 + 300.
			long betKoin=0;
            long betKoin50 = 0;
            long betKoin10 = 0;
            long betKoin5 = 0;
            long betKoin1 = 0;

            betKoin = koin / (50 * mTableBlind);
			
			betKoin10 = (koin - (betKoin * 50* mTableBlind)) / (10* mTableBlind);
			
			betKoin5 = (koin - (betKoin * 50* mTableBlind) - (betKoin10 * 10* mTableBlind)) / (5* mTableBlind);
			
			betKoin1 = (koin - (betKoin * 50* mTableBlind) - (betKoin10 * 10* mTableBlind) - (betKoin5 * 5* mTableBlind)) / mTableBlind;
			
			// This client's chips fly from the chip buttons; other bettors' chips fly from their
			// avatars.
			if(usn.Equals(BemContext.GetInstance().username)) {
			for (int i = 0; i < betKoin; i++) { // chip lon
          FlyKoin((int)pos1,50, (int)type);

        }
        for (int i = 0; i < betKoin10; i++) { // chip nho
          FlyKoin((int)pos1,10, (int)type);

        }
		 for (int i = 0; i < betKoin5; i++) { // chip nho
          FlyKoin((int)pos1,5, (int)type);

        }
		 for (int i = 0; i < betKoin1; i++) { // chip nho
          FlyKoin((int)pos1,1, (int)type);
        }
	
		}else{
		for (int i = 0; i < betKoin; i++) { // chip lon
          FlyKoinKhach((int)pos1,50, (int)type);

        }
        for (int i = 0; i < betKoin10; i++) { // chip nho
          FlyKoinKhach((int)pos1,10, (int)type);

        }
		 for (int i = 0; i < betKoin5; i++) { // chip nho
          FlyKoinKhach((int)pos1,5, (int)type);

        }
		 for (int i = 0; i < betKoin1; i++) { // chip nho
          FlyKoinKhach((int)pos1,1, (int)type);
            }
		
		}
        

		
	}
	
      /// <summary>
      /// Sets all twelve slot labels to 0; called on round start together with removeAllKoin.
      /// </summary>
      public void resetMoneyPot() {
     
		betHuou.transform.Find("SumMoney").GetComponent<UILabel>().text = "0";
				betBau.transform.Find("SumMoney").GetComponent<UILabel>().text = "0";
				
				betGa.transform.Find("SumMoney").GetComponent<UILabel>().text = "0";
				betCa.transform.Find("SumMoney").GetComponent<UILabel>().text = "0";
				
				betCua.transform.Find("SumMoney").GetComponent<UILabel>().text ="0";
				betTom.transform.Find("SumMoney").GetComponent<UILabel>().text ="0";
				
				betHuou.transform.Find("MyMoney").GetComponent<UILabel>().text ="0";
				betBau.transform.Find("MyMoney").GetComponent<UILabel>().text ="0";
				
				betGa.transform.Find("MyMoney").GetComponent<UILabel>().text = "0";
				betCa.transform.Find("MyMoney").GetComponent<UILabel>().text = "0";
				
				betCua.transform.Find("MyMoney").GetComponent<UILabel>().text ="0";
				betTom.transform.Find("MyMoney").GetComponent<UILabel>().text = "0";
    }

    /// <summary>
    /// Destroys every chip, empties all 54 lists and zeroes every stake, so nothing from the last
    /// round remains.
    /// </summary>
    public void removeAllKoin()
    {
        for (int i = 0; i < 9; i++)
        {
           
            for (int j = 0; j < 6; j++)
            {
                 foreach (GameObject go in lstPlayerPot[i][j])
                {
                        Destroy(go);
                }
				
                lstPlayerPot[i][j].Clear();
				lstMoney[i,j]=0;
				
            }
		
			
        }
    }
    /// <summary>
    /// Destroys one server seat's chips on all six slots. Unlike removeAllKoin it leaves lstMoney
    /// alone, so callers zero that row themselves.
    /// </summary>
    public void removeKoinToSvpos(int svPos)
    {

        for (int j = 0; j < 6; j++)
        {

            foreach (GameObject go in lstPlayerPot[svPos][j])
            {

                Destroy(go);

            }


            lstPlayerPot[svPos][j].Clear();



        }
    }
	  /// <summary>
	  /// Sends every seat's chips on a losing slot toward posTo over 0.5 s and destroys them after
	  /// 1 s. The lists keep the destroyed references until a remove method clears them.
	  /// </summary>
	  protected void FlyKoinCuaToHost(int type, Vector2 posTo) {
		
		Vector2 action1 = Vector2.zero;
      Vector2 posKoinTo = Vector2.zero;
      string spriteName = string.Empty;
		
		Vector2 vtBat = (Vector2)bat.transform.localPosition;
		vtBat.y+=100;
			
		action1=vtBat;

      for(int j=0;j<9;j++){

      foreach (GameObject go in lstPlayerPot[j][type])
            {

                KoinFly kf = go.GetComponent<KoinFly>();
                kf.Move(posTo, 0.5f);

                kf.DestroyDelay(1.0f);

            }
      }

    }
	 /// <summary>
	 /// Creates one payout chip after a one-second delay. It starts at the dia, gets the sprite for
	 /// its size and settles at a random point in a 100 x 60 box around the slot's position.
	 /// </summary>
	 public IEnumerator FlyKoinHostToCuaIE(int type, int koinType,int userpos)
    {
        yield return new WaitForSeconds(1.0f);

        float SCREEN_WIDTH = 640 * UICamera.mainCamera.aspect;

        float BOX_WIDTH = 100.0f;
        float BOX_HEIGHT = 60.0f;

        UnityEngine.Object prefab = Resources.Load("Koin", typeof(UnityEngine.Object));
        GameObject go = NGUITools.AddChild(gameplay, (GameObject)prefab);
        Vector2 location = Vector2.zero;
        Vector2 locationFrom = Vector2.zero;
		// Filed under this seat and slot right away, so FlyKoinCuaToUserIE later moves it along
		// with that seat's own chips.
		lstPlayerPot[userpos][type].Add(go);
        string spriteName = string.Empty;
       // A slot outside 0 to 5 leaves location at zero.
       switch (type)
                 {
			
				case TYPE_HUOU:
					location = (Vector2)betHuou.transform.localPosition;
                    break;
                case TYPE_BAU:
					location = (Vector2)betBau.transform.localPosition;
                    break;
                case TYPE_GA:
					
					location = (Vector2)betGa.transform.localPosition;
                    break;
                case TYPE_TOM:
					location = (Vector2)betTom.transform.localPosition;
                    break;
                case TYPE_CUA:
					
					location = (Vector2)betCua.transform.localPosition;
                    break;
                case TYPE_CA:
					location = (Vector2)betCa.transform.localPosition;
                    break;
                }
			int clientPos = (int)mapServerPosToClientPos[userpos];
			Vector2 pos = ((Vector2)dia.transform.localPosition);

        // Chip size to sprite: 1 uses chip_5, 5 uses chip_25, 10 uses chip_50 and 50 uses
        // chip_100, the same names the chip buttons use. Any other size leaves an empty sprite
        // name.
        switch (koinType)
                {
                    case 1:
                        locationFrom = pos;
                        spriteName = "chip_5";
                        break;
                    case 5:
                       locationFrom = pos;
                        spriteName = "chip_25";
                        break;
                    case 10:
                        locationFrom = pos;
                        spriteName = "chip_50";
                        break;
                    case 50:
                        locationFrom = pos;
                        spriteName = "chip_100";
                        break;
                }
				 // The offset spans -50 to 50 in x and -30 to 30 in y, so chips sent to one slot
				 // land spread out.
				 Vector2 randomOffset = new Vector2(Random.Range(-BOX_WIDTH / 2, BOX_WIDTH / 2), Random.Range(-BOX_HEIGHT / 2, BOX_HEIGHT / 2));
                go.GetComponent<UISprite>().spriteName = spriteName;
        go.transform.localPosition = (Vector3)locationFrom;
        Debug.Log("location from = " + locationFrom);
        KoinFly kf = go.GetComponent<KoinFly>();
        kf.Move(location + randomOffset, 0.5f);

       

    }
	/// <summary>
	/// Wrappers that start the timed coroutines, so callers can loop without waiting.
	/// </summary>
	protected void FlyKoinHostToCua(int type, int koinType,int userpos) {
        StartCoroutine(FlyKoinHostToCuaIE(type, koinType,userpos));

    }
	protected void FlyKoinCuaToUser(int type) {
        StartCoroutine(FlyKoinCuaToUserIE(type));

    }
	
	
    /// <summary>
    /// After two seconds, moves every chip on the slot to the avatar of the seat it is filed under
    /// and destroys it one second later.
    /// </summary>
    public IEnumerator FlyKoinCuaToUserIE(int type)
    {
        yield return new WaitForSeconds(2.0f);
	    Vector2 location = Vector2.zero;
        Vector2 locationFrom = Vector2.zero;
		string spriteName = string.Empty;
			Vector2 pos = ((Vector2)bat.transform.localPosition);
			location = pos;
            for (int i = 0; i < 9; i++)
			
            {

                foreach (GameObject go in lstPlayerPot[i][type])
                {
					// Unity's overloaded null check is also true for chips already destroyed, such
					// as entries left in a list that was never cleared.
					if(go!=null) {
					int clientPos = (int)mapServerPosToClientPos[i];
					Vector2 avtPos = GetAvatarScreenPosition(clientPos);

                    KoinFly kf = go.GetComponent<KoinFly>();

                    kf.Move(avtPos, 0.5f);

                    kf.DestroyDelay(1.0f);
					}

                }
				

            }

    }
	 /// <summary>
	 /// Creates another player's bet chip at that player's avatar, plays the chip-fly sound and
	 /// moves the chip to a random spot on the slot.
	 /// </summary>
	 protected void FlyKoinKhach(int type, int koinType,int userpos) {
        float SCREEN_WIDTH = 640 * UICamera.mainCamera.aspect;

        float BOX_WIDTH = 100.0f;
        float BOX_HEIGHT = 60.0f;
SoundMng.GetInstance().PlaySoundChipFly();
        UnityEngine.Object prefab = Resources.Load("Koin", typeof(UnityEngine.Object));
        GameObject go = NGUITools.AddChild(gameplay, (GameObject)prefab);
        Vector2 location = Vector2.zero;
        Vector2 locationFrom = Vector2.zero;
		lstPlayerPot[userpos][type].Add(go);
		
        string spriteName = string.Empty;
		
		  switch (type)
                {
				case TYPE_HUOU:
					location = (Vector2)betHuou.transform.localPosition;
                        
					
                    break;
                case TYPE_BAU:
					location = (Vector2)betBau.transform.localPosition;
                        
					
                    break;
                case TYPE_GA:
					
					location = (Vector2)betGa.transform.localPosition;
                      
					
                    break;
                case TYPE_TOM:
					location = (Vector2)betTom.transform.localPosition;
                        
					
                    break;
                case TYPE_CUA:
					
					location = (Vector2)betCua.transform.localPosition;
                       
					
                    break;
                case TYPE_CA:
					location = (Vector2)betCa.transform.localPosition;
                        
					
                    break;
				}
				int clientPos = (int)mapServerPosToClientPos[userpos];
				
                    locationFrom = GetAvatarScreenPosition(clientPos);
					
				   switch (koinType)
                {
                    case 1:

                        spriteName = "chip_5";
                        break;
                    case 5:
                       

                        spriteName = "chip_25";
                        break;
                    case 10:
                      

                        spriteName = "chip_50";
                        break;
                    case 50:
                        

                        spriteName = "chip_100";
                        break;
                }
				
				Vector2 randomOffset = new Vector2(Random.Range(-BOX_WIDTH / 2, BOX_WIDTH / 2), Random.Range(-BOX_HEIGHT / 2, BOX_HEIGHT / 2));
                go.GetComponent<UISprite>().spriteName = spriteName;
        go.transform.localPosition = (Vector3)locationFrom;
        Debug.Log("location from = " + locationFrom);
        KoinFly kf = go.GetComponent<KoinFly>();
        kf.Move(location + randomOffset, 0.5f);
    }
	
	
    /// <summary>
    /// Creates one of this client's bet chips at the matching chip button, shifted right by half
    /// the screen width, and moves it to a random spot on the slot.
    /// </summary>
    protected void FlyKoin(int type, int koinType,int userpos) {
			SoundMng.GetInstance().PlaySoundChipFly();
      float SCREEN_WIDTH = 640 * UICamera.mainCamera.aspect;
        float BOX_WIDTH = 100.0f;
        float BOX_HEIGHT = 60.0f;
        UnityEngine.Object prefab = Resources.Load("Koin", typeof(UnityEngine.Object));
        GameObject go = NGUITools.AddChild(gameplay,(GameObject)prefab);
        Vector2 location = Vector2.zero;
        Vector2 locationFrom = Vector2.zero;
		string spriteName = string.Empty;
		lstPlayerPot[userpos][type].Add(go);
                switch (type)
                {
					case TYPE_HUOU:
					location = (Vector2)betHuou.transform.localPosition;
                        
					
                        break;
                    case TYPE_BAU:
					location = (Vector2)betBau.transform.localPosition;
                        
					
                        break;
                    case TYPE_GA:
					
					location = (Vector2)betGa.transform.localPosition;
                      
					
                        break;
                    case TYPE_TOM:
					location = (Vector2)betTom.transform.localPosition;
                        
					
                        break;
                    case TYPE_CUA:
					
					location = (Vector2)betCua.transform.localPosition;
                       
					
                        break;
                    case TYPE_CA:
					location = (Vector2)betCa.transform.localPosition;
                        
					
                        break;
                }
                switch (koinType)
                {
                    case 1:
                        locationFrom = (Vector2)mPotX1.transform.localPosition;
                        spriteName = "chip_5";
                        break;
                    case 5:
                        locationFrom = (Vector2)mPotX5.transform.localPosition;
                        spriteName = "chip_25";
                        break;
                    case 10:
                        locationFrom = (Vector2)mPotX10.transform.localPosition;
                        spriteName = "chip_50";
                        break;
                    case 50:
                        locationFrom = (Vector2)mPotX50.transform.localPosition;
                        spriteName = "chip_100";
                        break;
                }
                Vector2 randomOffset = new Vector2(Random.Range(-BOX_WIDTH / 2, BOX_WIDTH / 2), Random.Range(-BOX_HEIGHT / 2, BOX_HEIGHT / 2));
                go.GetComponent<UISprite>().spriteName = spriteName;
        // SCREEN_WIDTH is 640 times the camera aspect; at 16:9 that is about 1138, so the start
        // point sits about 569 units right of the button's local position.
        go.transform.localPosition = (Vector3)(locationFrom+new Vector2(SCREEN_WIDTH / 2, 0));
        Debug.Log("location from = " + locationFrom);
        KoinFly kf = go.GetComponent<KoinFly>();
        kf.Move(location + randomOffset, 0.5f);

       
	}
    /// <summary>
    /// Flashes the highlight for a 1-based face digit; any other value falls back to winHuou. Ten
    /// fade-in and fade-out cycles with 0.2 s waits take about four seconds, and the highlight
    /// stays active afterward.
    /// </summary>
    public IEnumerator twinkleWin(int type) {
		Debug.Log("------ twinkleWin type "+type);
      GameObject winType = winHuou;
                switch (type)
                {
                    case 1:
                         winType = winHuou;
                        break;
                    case 2:
                         winType = winBau;
                        break;
                    case 3:
                         winType = winGa;
                        break;
                    case 4:
                         winType = winCa;
                        break;
                    case 5:
                         winType = winCua;
                        break;
                    case 6:
                         winType = winTom;
                        break;
                }
        winType.SetActive(true);
        TransformScript tfs = winType.GetComponent<TransformScript>();

        for (int i = 0; i < 10; i++)
        {           
            tfs.MakeAlpha(0, 1, 0.3f, 0.3f);
            yield return new WaitForSeconds(0.2f);
            tfs.MakeAlpha(1, 0, 0.3f, 0.3f);
            yield return new WaitForSeconds(0.2f);

        }

    }

    /// <summary>
    /// Opens a history panel under UI Root/AnchorLeft and fills it with the last received history
    /// list, which is empty before the first history event. Nothing happens if the anchor is
    /// missing.
    /// </summary>
    public void showHistoryBC() {
	
	GameObject gameplay = GameObject.Find("UI Root/AnchorLeft");
        if (gameplay == null)
        {
            return;
        }

        UnityEngine.Object prefab = Resources.Load("PanelHistory");
        if (prefab == null)
        {
            Debug.LogError("Null prefab");
        }

        GameObject his = NGUITools.AddChild(gameplay, (GameObject) prefab);
        PanelHistorySicbo historypanel = his.GetComponent<PanelHistorySicbo>();

				
        historypanel.addPointSicbo(arrHistory);
	}
	
	public void ButtonHistoryClick() {
		showHistoryBC();
	}
	
	
	
	  /// <summary>
	  /// Per-slot totals from the most recent bet, cancel or double message: the first list holds
	  /// payload values [6..11] and the second holds [0..5].
	  /// </summary>
	  private System.Collections.Generic.List<long> listTotalKoinMeX=new System.Collections.Generic.List<long>();
	  private System.Collections.Generic.List<long> listTotalKoinX=new System.Collections.Generic.List<long>();
	  
	  private System.Collections.Generic.List<long> arrHistory=new System.Collections.Generic.List<long>();
	  
	/// <summary>
	/// Chip selector pattern: does nothing if this chip is already selected; otherwise it sets the
	/// multiplier and gives only this button its _hv sprite.
	/// </summary>
	public void ButtonKoinX1Click(){
		if(mCurrentDefaultKoin == DEFAULT_X1)
			return;
		mCurrentDefaultKoin = DEFAULT_X1;
			mPotX1.GetComponent<UIButton>().normalSprite= "chip_5_hv";
				mPotX5.GetComponent<UIButton>().normalSprite= "chip_25";
				mPotX10.GetComponent<UIButton>().normalSprite= "chip_50";
				mPotX50.GetComponent<UIButton>().normalSprite= "chip_100";
	}
	public void ButtonKoinX5Click(){
			if(mCurrentDefaultKoin == DEFAULT_X5)
			return;
		mCurrentDefaultKoin = DEFAULT_X5;
		mPotX1.GetComponent<UIButton>().normalSprite= "chip_5";
				mPotX5.GetComponent<UIButton>().normalSprite= "chip_25_hv";
				mPotX10.GetComponent<UIButton>().normalSprite= "chip_50";
				mPotX50.GetComponent<UIButton>().normalSprite= "chip_100";
	}
	public void ButtonKoinX10Click(){
			if(mCurrentDefaultKoin == DEFAULT_X10)
			return;
		mCurrentDefaultKoin = DEFAULT_X10;
		mPotX1.GetComponent<UIButton>().normalSprite= "chip_5";
				mPotX5.GetComponent<UIButton>().normalSprite= "chip_25";
				mPotX10.GetComponent<UIButton>().normalSprite= "chip_50_hv";
				mPotX50.GetComponent<UIButton>().normalSprite= "chip_100";
	}
	public void ButtonKoinX50Click(){
		Debug.Log("ButtonKoinX50Click");
		if(mCurrentDefaultKoin == DEFAULT_X50)
			return;
		mCurrentDefaultKoin = DEFAULT_X50;
		mPotX1.GetComponent<UIButton>().normalSprite= "chip_5";
				mPotX5.GetComponent<UIButton>().normalSprite= "chip_25";
				mPotX10.GetComponent<UIButton>().normalSprite= "chip_50";
				mPotX50.GetComponent<UIButton>().normalSprite= "chip_100_hv";
	}
	/// <summary>
	/// Restarts the countdown with TIME_BET.
	/// </summary>
	public void TestTime(){
		RunTime();
	}
}
