/*
 * Runs the client side of a five-seat card table scene. Start builds the seat avatars, an
 * action-button panel, a deck panel and an effect panel. Server events then arrive through
 * OnDispatch and update players, cards, chips and buttons, while the local player's choices go
 * back through BemContext's session. Seats are addressed by server position. srv6hPos holds the
 * local player's own seat, or -1 when only watching, and layoutAvatar rotates the seats so that
 * seat lands on screen slot 0. mArrPokerPlayer, shared with StaticData, is the list that player
 * lookups scan. While an end-of-game result plays out, onQueue holds later events in eventsQueue,
 * and DoActionQueue replays them once the timed coroutines are done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using bem.proto;
using System.Linq;

/// <summary>
/// Scene controller built on GambCommon; it overrides Start, OnDispatch, ProcessRequestLeaveTable,
/// Player6hChat and UpdateBalanceFromServer, and keeps the per-table state that its event handlers
/// share.
/// </summary>
public class GameXito : GambCommon
{
    /// <summary>
    /// Screen slot 0 is the bottom-centre slot in getPosOnScreenBySittingPos, and it is the slot
    /// layoutAvatar gives to the seat equal to srv6hPos, since j - srv6hPos is 0 there.
    /// </summary>
    public const int POS_6H = 0;

    /// <summary>
    /// Set true when any listed player isPlaying, in SetupLayoutPoker and in the join handler
    /// (event 7); cleared by event 14. While true, PlayerChangeReadyStatus does nothing and newly
    /// joined players are dimmed as waiting.
    /// </summary>
    protected bool mGamePlaying = false;
    /// <summary>
    /// Becomes true when the deal event (269) lists the local seat among its users. It is cleared
    /// by an own fold, by standing up, by MatchEndGame and by event 14. ProcessRequestLeaveTable
    /// asks for confirmation only while it is true.
    /// </summary>
    protected bool mMePlaying = false;
    /// <summary>
    /// Flipped by host menu button 5, and the new value is sent straight to the server with
    /// SetQuickPlayMode.
    /// </summary>
    protected bool mQuickPlay = false;

    protected EffectPokerPanel mEffect;

    protected ActionButtonGroup mActionBtnGroup;
    /// <summary>
    /// Holds the same ArrayList object as StaticData.listPlayer, because the reference is assigned
    /// rather than copied, so adds and removes here also show through StaticData. Entries are cast
    /// to PokerPlayer when read. It stays null when StaticData has no list.
    /// </summary>
    protected ArrayList mArrPokerPlayer = null;

    protected System.Collections.Hashtable mapServerPosToClientPos = new System.Collections.Hashtable();
    protected System.Collections.Hashtable mapClientPosToAvatar = new System.Collections.Hashtable();
    protected System.Collections.Hashtable mapClientPosToInvite = new System.Collections.Hashtable();
    /// <summary>
    /// Table blind from StaticData, replaced by 1000 when zero or negative. ClickOnAvatar derives
    /// the buy-in range from it, 20x to 400x, and UpdateTableInfo shows it in the header.
    /// </summary>
    public long mBlind;
    /// <summary>
    /// Last amount passed to PokerBigBlind.
    /// </summary>
    public long bigBlind;
    protected string mHostName = string.Empty;
    /// <summary>
    /// Chooses PokerBet over PokerRaise in BetOrRaise, and the BET label over the RAISE label in
    /// HidePanelRaise. SetOnTurn sets it true when the allowed actions include ACT_BET and false
    /// when they include ACT_RAISE.
    /// </summary>
    public bool actionRaiseIsBet;
    /// <summary>
    /// Reset to false by HidePanelRaise.
    /// </summary>
    public bool actionRaiseOrBetIsOk;
    /// <summary>
    /// Set by SetOnTurn: true when the allowed actions contain ACT_CHECK, false when they contain
    /// ACT_CALL.
    /// </summary>
    public bool actionCallIsCheck;
    /// <summary>
    /// Set true by SetOnTurn when the minimum raise is at least the acting player's remaining
    /// pokerMoney, meaning a raise would commit the whole stack.
    /// </summary>
    public bool onRaiseIsAllIn;
    /// <summary>
    /// Minimum raise read from the amount after ACT_RAISE in SetOnTurn's action list; a negative
    /// amount leaves the old value in place.
    /// </summary>
    public long minRaise;
    /// <summary>
    /// getPosOnScreenBySittingPos uses PADDING_TOP as the vertical margin for the top slots and
    /// also as the horizontal margin for the left and right slots.
    /// </summary>
    public int PADDING_TOP = 20;
    public int PADDING_LEFT = 10;
    public int PADDING_RIGHT = 10;
    public GameObject goMyAVatar;
    public GameObject xitoType;

    /// <summary>
    /// Avatar objects are found by name, as this prefix plus a seat index. initLayouAvatar creates
    /// Avatar_0 to Avatar_4, and most lookups build the name from a server position.
    /// </summary>
    public string PREFIX_AVATAR = "Avatar_";
    /// <summary>
    /// Ten hand-category labels. MatchDoShowDown indexes them by the cardType value in the
    /// show-down data, so that value must be between 0 and 9.
    /// </summary>
    public List<string> types = new List<string> { "Bài cao", "Một đôi", "Hai đôi", "Ba lá", "Sảnh", "Đồng chất", "Cù lũ", "Tứ quý", "Sảnh đồng chất", "Sảnh chúa" };

    /// <summary>
    /// Events that arrive while onQueue is true are stored here in arrival order and later replayed
    /// one by one by DoActionQueue.
    /// </summary>
    public List<KEvent> eventsQueue = new List<KEvent>();
    /// <summary>
    /// Set by the result event 273 and cleared at the start of DoActionQueue. While it is true,
    /// OnDispatch queues every event except id 8.
    /// </summary>
    public bool onQueue;
    /// <summary>
    /// Reset to -1 by MatchResetGame for each new hand.
    /// </summary>
    public int dealerPosition = -1;
    /// <summary>
    /// SetupLayoutPoker and MatchResetGame pick one of these four top messages. The choice depends
    /// on whether the user is seated, whether a hand is running, and whether more than one player
    /// is present.
    /// </summary>
    public string poker_wait_next_game = "Ván bài sẽ bắt đầu trong giây lát.";
    public string poker_wait_next_game_2 = "Bàn đang chơi. Hãy chờ ít phút.";
    public string poker_wait_and_sit = "Hãy chọn vị trí để ngồi xuống bàn chơi.";
    public string poker_wait_player_to_play_next_game = "Hãy đợi người khác vào bàn để ván chơi bắt đầu";

    /// <summary>
    /// Pre-selected auto-action. SetOnTurn uses it once on the user's next turn to check, call or
    /// fold, then clears it and resets its button image; MatchResetGame also clears it.
    /// </summary>
    public bool actionCheckOrFoldChecked = false;
    /// <summary>
    /// Pre-selected auto-call. On the user's next turn SetOnTurn sends PokerCall if a call is
    /// offered, otherwise it shows the play buttons, and then clears the flag.
    /// </summary>
    public bool actionCallAnyChecked = false;
    

    protected Hashtable startPosOfAvatar = new Hashtable();

    /// <summary>
    /// Panel depths for stacking: the deck panel is set to 1, effects to 11, the action panel to
    /// 20, so the buttons draw above chips and cards.
    /// </summary>
    private const int DEPTH_CARD_6h = 10;
    private const int DEPTH_EFFECT = 11;
    /// <summary>
    /// Server seat of the local user, or -1 while watching. Most deck and effect calls take it as
    /// their first argument to convert seats to screen slots.
    /// </summary>
    public int srv6hPos = -1;
    /// <summary>
    /// Group ids for mActionBtnGroup. CreateActionGroup only builds GROUP_PLAY; GROUP_NONE (-1) is
    /// passed to SetActiveGroup when no buttons should be active, and GROUP_WAITING appears only in
    /// ChangeBgrButton calls.
    /// </summary>
    public const int GROUP_TEST = 7;
    public const int GROUP_PLAY = 0;
    public const int GROUP_NONE = -1;
    public const int GROUP_WAITING = 1;

    /// <summary>
    /// Button ids compared in ButtonActionClick; the same id, ACTION_CHECK_OR_CALL or
    /// ACTION_RAISE_OR_BET, is used to relabel the matching GROUP_PLAY button.
    /// </summary>
    public const int ACTION_TEST = 11;
    public const int ACTION_CALL_ANY = 14;
    public const int ACTION_CHECK_OR_FOLD = 15;
    public const int ACTION_TEST_CHIA_BAI = 12;
    public const int ACTION_FOLD = 0;

    public const int ACTION_CHECK_OR_CALL = 1;

    public const int ACTION_RAISE_OR_BET = 2;
    public const int ACTION_OK = 3;
    private const int ACTION_SETTING = 5;
    private const int ACTION_TO = 7;
    private const int ACTION_UP_BO = 8;
    private const int ACTION_THEO = 9;
    private const int BOX_CONFIRM_QUIT = 1;

    /// <summary>
    /// Second value of event 270. ButtonActionClick sends PokerCheck when it is 0 and PokerCall
    /// otherwise, and the 270 handler sets the button label to match.
    /// </summary>
    int iMyAction;

    /// <summary>
    /// Seat avatar GameObject of the local user's own seat, kept by layoutAvatar and
    /// ShowInfoOnAvatar. PokerPlayerStandUp uses it to put the seat avatar back and restore its
    /// alpha.
    /// </summary>
    private GameObject avt6h;
    public GameObject xitoPot;
    private bool mTestGame = false;
    private const int DEPTH_ACTION_PANEL = 20;

    /// <summary>
    /// Taken from StaticData.maxTo in SetupLayoutPoker.
    /// </summary>
    private long mMaxTo;

    /// <summary>
    /// Action codes used by the server in SetOnTurn's last and next action lists; GetActionName
    /// maps them to the TXT_ labels.
    /// </summary>
    public const int ACT_SMALL_BLIND = 1;
    public const int ACT_BIG_BLIND = 2;
    public const int ACT_CHECK = 3;
    public const int ACT_CALL = 4;
    public const int ACT_BET = 5;
    public const int ACT_RAISE = 6;
    public const int ACT_FOLD = 7;
    public const int ACT_CONTINUE = 8;

    public const string TXT_DEALER = "Dealer";
    public const string TXT_SMALL_BLIND = "Cược thấp";
    public const string TXT_BIG_BLIND = "Cược cao";
    public const string TXT_ACTION_OK = "Đồng ý";
    public const string TXT_ACTION_FOLD = "Úp bỏ";
    public const string TXT_ACTION_CHECK = "Bỏ tố";
    public const string TXT_ACTION_CALL = "Theo";
    public const string TXT_ACTION_RAISE = "Tố";
    public const string TXT_ACTION_BET = "Cược";
    private long minNextTo;
    /// <summary>
    /// Values passed to SetTotalTimeRun on the avatar timers: TIME_CHOOSE_CARD during the
    /// card-choice phase after a deal, TIME_TURN for a normal turn.
    /// </summary>
    private const int TIME_CHOOSE_CARD = 8;
    private const int TIME_TURN = 30;
    /// <summary>
    /// Deck panel created in SetupLayoutPoker. It does the card, chip and pot visuals and holds
    /// htbListCard, a table of card GameObjects per server position.
    /// </summary>
    public XitoDeck mDeck;
    /// <summary>
    /// Choose-card popup opened by the deal event 269; events 353 and 14 close it if it still
    /// exists.
    /// </summary>
    private PanelChooseCard scriptPnlChooseCard;
    List<int> mLstCardIdToFlip;
    /// <summary>
    /// Raise bounds from event 270, clamped so minTo never exceeds maxTo, and passed to the raise
    /// slider when the raise button is pressed.
    /// </summary>
    private long minTo;
    private long maxTo;
    /// <summary>
    /// Set by event 353 to a dealt card other than the chosen one; the local seat's first card is
    /// placed with this id.
    /// </summary>
    public int cardIdHide;
    private bool isRegOut;
    /// <summary>
    /// Cards dealt to the local user in event 269. Event 353 compares the chosen card against them
    /// to find the other one.
    /// </summary>
    List<int> arrCardChoose = new List<int>();
    /// <summary>
    /// Set by the state event 0x166. SetupLayoutPoker asks for xitoUpdateState only while it is
    /// still false.
    /// </summary>
    private bool isUpdateState;
    /// <summary>
    /// Time.time of the last accepted invite request; 0 means there has been none yet.
    /// </summary>
    private float mLastInviteTime = 0f;
    /// <summary>
    /// Seat clicked for sitting down, kept so BuyIn can send it with the chosen amount after the
    /// slider closes.
    /// </summary>
    private int lastPosition = -1;
    private GameObject panelRaise;
    /// <summary>
    /// Counts rebuy events in the current hand, so each later rebuy message waits longer: 5 s, then
    /// 7 s, then 9 s. Event 14 resets it.
    /// </summary>
    private int countBuyIn = 0;

    /// <summary>
    /// Avatars must exist before SetupLayoutPoker runs, because it finds them by name and moves
    /// them through layoutAvatar. The help button is placed 80 units to the right of the menu
    /// button.
    /// </summary>
    public override void Start()
    {
        base.Start();

        // AmIHost compares the user name with this field.
        mHostName = string.Empty;

        initLayouAvatar();
        SetupLayoutPoker();

        GameObject buttonMenu = GameObject.Find("AnchorTopLeft/ButtonMenu");
        GameObject anchorTopLeft = GameObject.Find("AnchorTopLeft");
        GameObject buttonHelp = (GameObject)Resources.Load("ButtonHelp", typeof(GameObject));
        GameObject gobtnHelp = NGUITools.AddChild(anchorTopLeft, buttonHelp);
        ButtonBaseScript helpScript = gobtnHelp.GetComponent<ButtonBaseScript>();
        Vector2 posBtnMenu = buttonMenu.transform.localPosition;
        helpScript.SetPostion(new Vector2(posBtnMenu.x + 80, posBtnMenu.y));
        helpScript.callback = new ButtonBaseCallback(ButtonHelpClick);

        // The early return when no UI root exists only skips the closing log line.
        GameObject uiRoot = GameObject.Find("UI Root");
        if (uiRoot == null)
        {
            return;
        }

        Debug.Log("START GAME XITO ");
    }
    public void initStartPosOfAvatar()
    {

    }
    public override void OnConnectSuccess()
    {

    }

    /// <summary>
    /// Creates five avatar objects named Avatar_0 to Avatar_4 from the AvatarPoker prefab. Each
    /// starts at the screen slot equal to its index and clicks route to ClickOnAvatar; layoutAvatar
    /// later rotates them around the local seat.
    /// </summary>
    private void initLayouAvatar()
    {
        Debug.Log("------aspect=" + UICamera.mainCamera.aspect);
        int avatarNumber = 5;
        Debug.Log("------aspect=" + avatarNumber);
        GameObject avatarAnchor = GameObject.Find("PanelAvatar");
        Debug.Log("-------- anchor" + avatarAnchor);
        UnityEngine.Object avatarPrefab = Resources.Load("AvatarPoker", typeof(GameObject));
        for (int j = 0; j < avatarNumber; j++)
        {
            GameObject gameObjAvatar = null;
            gameObjAvatar = (GameObject)NGUITools.AddChild(avatarAnchor.gameObject, (GameObject)avatarPrefab);
            gameObjAvatar.name = PREFIX_AVATAR + j;
            Vector2 avtPos = getPosOnScreenBySittingPos(j);
            AvatarPokerScript avatarScript = gameObjAvatar.GetComponent<AvatarPokerScript>();
            avatarScript.SetCallBack(new AvatarPokerCallback(ClickOnAvatar));
            avatarScript.MoveTo(avtPos);
        }
    }

    /// <summary>
    /// Builds the action panel, deck panel and effect panel and loads table data from StaticData.
    /// It then finds the local seat, lays out and fills the avatars, and picks the top message. If
    /// there is no player list, it returns before the deck and effect panels are created.
    /// </summary>
    private void SetupLayoutPoker()
    {
        GameObject goUIRoot = GameObject.Find("UI Root");
        GameObject panelActionGroup = NGUITools.AddChild(goUIRoot);
        panelActionGroup.name = "PanelGameAction";
        UIPanel panel1 = panelActionGroup.AddComponent<UIPanel>();
        panel1.depth = DEPTH_ACTION_PANEL;

        mActionBtnGroup = panelActionGroup.AddComponent<ActionButtonGroup>();

        // The list is shared by reference, so later adds here also change StaticData.listPlayer.
        mArrPokerPlayer = StaticData.listPlayer;
        mBlind = StaticData.tableBlind;

        if (mBlind <= 0)
        {
            mBlind = 1000;
        }
        mMaxTo = StaticData.maxTo;
        if (mArrPokerPlayer == null && !mTestGame)
        {
            return;
        }

        srv6hPos = -1;

        // The local seat is the server position of the entry whose username equals the logged-in
        // user; if there is no match, srv6hPos stays -1.
        if (mArrPokerPlayer != null)
        {
            foreach (BasePlayer bp in mArrPokerPlayer)
            {
                if (bp.username == BemContext.GetInstance().username)
                {
                    srv6hPos = bp.serverPos;
                }
            }
        }
        // A watcher sees every seat as a place to sit down. A seated user sees every seat hidden
        // until layoutAvatar and ShowInfoOnAvatar reveal the occupied ones.
        if (srv6hPos == -1)
        {
            SetAllAvatarOnSit();
        }
        else
        {
            HideAllAvatar();
        }



        mGamePlaying = false;
        CreateActionGroup();
        // Create Deck

        GameObject goUIRootd = GameObject.Find("UI Root");
        GameObject goPanelDeck = NGUITools.AddChild(goUIRootd);
        goPanelDeck.name = "PanelDeck";
        goPanelDeck.AddComponent<UIPanel>();
        // The deck and effect panels both get GetAvatarPokerScreenPosition, so chip and card
        // animations can turn a server seat into screen coordinates relative to srv6hPos.
        mDeck = goPanelDeck.AddComponent<XitoDeck>();
        mDeck.GetAvatarPokerScreenPos = GetAvatarPokerScreenPosition;
        goPanelDeck.GetComponent<UIPanel>().depth = 1;
        mDeck.MatchInitCommonPot();
        mDeck.xitoPot = this.xitoPot;
        mDeck.SetupBlindPot(goUIRootd);

        GameObject goPanelEffect = NGUITools.AddChild(goUIRootd);
        goPanelEffect.name = "PanelEffect";

        UIPanel panel = goPanelEffect.AddComponent<UIPanel>();
        panel.depth = DEPTH_EFFECT;

        mEffect = goPanelEffect.AddComponent<EffectPokerPanel>();
        mEffect.getAvatarPokerScreenPos = GetAvatarPokerScreenPosition;
        // layoutAvatar calls mDeck.xoayUser, so it has to run after the deck panel above has been
        // created.
        layoutAvatar(srv6hPos);
        if (mArrPokerPlayer != null)
        {

            // Any entry marked isPlaying means a hand is in progress. Each player's name, avatar
            // and money are drawn on their seat.
            foreach (PokerPlayer bp in mArrPokerPlayer)
            {
                if (bp.isPlaying)
                {
                    mGamePlaying = true;
                }
                ShowInfoOnAvatar(bp);
            }
        }
        UpdateTableInfo();
        Debug.Log("------- Call update table info");
        // With the user seated and no hand running, the message depends on whether anyone else is
        // at the table. With a hand already running, the client also asks the server for the table
        // state, unless that state has already been applied.
        if (srv6hPos != -1 && !mGamePlaying)
        {
            if (mArrPokerPlayer.Count > 1)
            {
                AddTopMessage(poker_wait_next_game);
            }
            else if (mArrPokerPlayer.Count == 1)
            {
                AddTopMessage(poker_wait_player_to_play_next_game);
            }
        }
        else if (srv6hPos != -1 && mGamePlaying)
        {
            AddTopMessage(poker_wait_next_game_2);
            if(!isUpdateState){
               BemContext.GetInstance().session.xitoUpdateState();
            }
        }
        else if (srv6hPos == -1)
        {
            AddTopMessage(poker_wait_and_sit);
        }

    }

    /// <summary>
    /// test game
    /// </summary>
    private void TestGame()
    {
        GameObject goUIRootd = GameObject.Find("UI Root");
        GameObject goPanelDeck = NGUITools.AddChild(goUIRootd);
        goPanelDeck.name = "PanelDeck";
        goPanelDeck.AddComponent<UIPanel>();
        mDeck = goPanelDeck.AddComponent<XitoDeck>();
        mDeck.GetAvatarPokerScreenPos = GetAvatarPokerScreenPosition;
        goPanelDeck.GetComponent<UIPanel>().depth = 1;
        mDeck.SetupBlindPot(goUIRootd);
        mDeck.PlayerInitCards(1,0,false,9);
        mDeck.PlayerInitCards(1,0,false,19);
        mDeck.PlayerInitCards(1,0,false,29);
        for (int i = 0; i < StaticData.maxPlayer; i++)
        {
            mDeck.PlayerInitPot(srv6hPos, i);
        }
        List<int> lstCard = new List<int>();
        lstCard.Add(50);
        lstCard.Add(51);
        lstCard.Add(49);
        lstCard.Add(2);
        lstCard.Add(1);
        List<int> lstmax = PokerData.findMaxType(lstCard);
        foreach(int i in lstmax){
            Debug.Log("value = " + i);
        }
    }
    /// <summary>
    /// Update table blind and name
    /// </summary>
    private void UpdateTableInfo()
    {
        string infoStr = string.Format("{0} - Bàn:{1} - Cược: {2}", RallatorUtil.GetShortGameTitleFromCode(BemContext.GetInstance().currentGameCode),
            StaticData.tableName, RallatorUtil.FormatCurrencyAndRoundUp(mBlind, 1000000));

        SetTableInfo(infoStr);
    }
    /// <summary>
    /// action
    /// </summary>
    public void CreateActionGroup()
    {
        Debug.Log("-----mActionBtnGroup " + mActionBtnGroup);
        ButtonBaseCallback callback = new ButtonBaseCallback(ButtonActionClick);
        List<ActionItem> actionList = new List<ActionItem>();
        actionList.Add(new ActionItem(ACTION_CHECK_OR_CALL, TXT_ACTION_CALL));
        actionList.Add(new ActionItem(ACTION_RAISE_OR_BET, TXT_ACTION_RAISE));
        actionList.Add(new ActionItem(ACTION_FOLD, TXT_ACTION_FOLD));
        mActionBtnGroup.AddActionGroup(GROUP_PLAY, actionList, callback);

    }
    public void ButtonHelpClick(UnityEngine.GameObject go)
    {
        // The help popup is added under PanelPopup/AnchorLeft; nothing opens if that anchor is
        // missing.
        GameObject goPopUp = GameObject.Find("PanelPopup/AnchorLeft");
        if (goPopUp == null)
        {
            return;
        }
        UnityEngine.Object objectPrefab = (GameObject)Resources.Load("PanelHelpMb", typeof(GameObject));
        GameObject helpPopup = (GameObject)NGUITools.AddChild(goPopUp, (GameObject)objectPrefab);
    }

    /// <summary>
    /// Hides every seat's blind pot, then, only during a hand, shows one for each player marked
    /// isPlaying.
    /// </summary>
    private void CheckShowBlindPot()
    {
        mDeck.HideAllBindPot();
        if (mGamePlaying == false)
        {
            return;
        }
        foreach (BasePlayer bp in mArrPokerPlayer)
        {
            if (bp.isPlaying)
            {
                mDeck.ShowBlindPot(bp.clientPos);
            }
        }
    }
    private void LiengToSelected(long koin)
    {
        BemContext.GetInstance().session.LiengTo(koin);
    }
    /// <summary>
    /// Sends the local player's choice. Check or call is decided by iMyAction from the last 270
    /// event, not by the button's label. Raise opens a slider from minTo to maxTo, and its callback
    /// NewBlindSet sends PokerBet. Check, call and fold also close any raise panel.
    /// </summary>
    protected virtual void ButtonActionClick(UnityEngine.GameObject goBtn)
    {
        ButtonBaseScript btnScript = goBtn.GetComponent<ButtonBaseScript>();
        Debug.Log("------ button action click :" + btnScript.buttonId);
        switch (btnScript.buttonId)
        {

            case ACTION_TEST_CHIA_BAI:
            case 1111:
                TestGame();
                break;

            case ACTION_TEST:// test lai avatar
                // Random.Range with int arguments excludes the upper bound, so this lays out the
                // avatars around a random seat from 0 to 7.
                int srv6HPos = UnityEngine.Random.Range(0, 8);
                layoutAvatar(srv6HPos);
                break;

         
            case ACTION_CHECK_OR_CALL:
                if (iMyAction == 0)
                {
                    BemContext.GetInstance().session.PokerCheck();
                }
                else
                {
                    BemContext.GetInstance().session.PokerCall();
                }

                HidePanelRaise();
                break;
            case ACTION_RAISE_OR_BET://show len bang raise
                ShowPanelSetBlind(TXT_ACTION_RAISE, minTo, maxTo, NewBlindSet);
                break;

            case ACTION_FOLD://FOLD
                BemContext.GetInstance().session.PokerFold();
                HidePanelRaise();
                break;

        }
    }
    
    /// <summary>
    /// Slider callback for the raise button: the chosen amount goes to the server as PokerBet.
    /// </summary>
    private void NewBlindSet(long koin){
        BemContext.GetInstance().session.PokerBet(koin);
    }

    /// <summary>
    /// Coroutine for event 14. After 2 s it updates each player's koin, shows five-card hands and
    /// hand names, and flies chip differences from the common pot. Then it hides the pot and
    /// buttons, shows the waiting message, and leaves the table if a leave was registered during
    /// the hand. Each record's seat comes from tlThoi, the displayed koin from balance and the chip
    /// difference from money.
    /// </summary>
    public IEnumerator ShowGameResult(List<GambPlayerResult> arrResult)
    {
        yield return new WaitForSeconds(2);
        SoundMng.GetInstance().PlaySoundWin();
        int count = 1;  
        foreach (GambPlayerResult result in arrResult)
        {
            string username = result.username;
            long money = result.balance;
            long diff = result.money;
            List<int> arrCardId = result.lstCardId;
            int typeCard = MaubinhChiChecker.checkChi(arrCardId).mBinhState;
            int svPos = result.tlThoi;
            long mBalance = result.position;

            BasePlayer bp = GetPlayer(svPos);

            List<GameObject> lstGoCards = (List<GameObject>)mDeck.htbListCard[svPos];

            // The local user's money is shown on the separate goMyAVatar; other players' money
            // goes on their seat avatar, found through getAvatarScript.
            if (IsMe(username))
            {
                AvatarScript script = goMyAVatar.GetComponent<AvatarScript>();
                if (script)
                {
                    script.SetKoin(money);
                }
            }
            else
            {
                AvatarPokerScript script = getAvatarScript (svPos);
                if (script)
                {
                    script.SetKoin(money);
                }
            }
            // Cards are revealed only when the result carries a complete five-card hand.
            if (arrCardId.Count == 5)
            {
                mDeck.cardForSvpos(srv6hPos, svPos, arrCardId);
            }

            // effect
            PokerPlayer player = GetPlayer(svPos);// lay ra vi tri cua bat
            Debug.Log ("-------- srv6hPos " + srv6hPos + " ----- client pos " + player.clientPos);
            int clientPos = GetTblPs (srv6hPos, svPos);
            Debug.Log("-------- srv6hPos " + srv6hPos + " ----- clientPos " + clientPos);

            // fly
            if (diff != 0)
            {
                mEffect.AddKoinEffectToPos (srv6hPos, svPos, diff);
                StartCoroutine (mDeck.PlayerFlyChipFromCommonPot (srv6hPos, svPos, 0.5f, diff));
            }
            string typeName = string.Empty;
            if (arrCardId.Count == 5)
            {
                int type = MaubinhChiChecker.checkChi (arrCardId).mBinhState;
                typeName = MaubinhChiChecker.getBinhName (type);

                // change str status
                if (IsMe (bp.username)) {
                    xitoType.SetActive (true);
                    PokerPotBlind2 script = xitoType.GetComponent<PokerPotBlind2> ();
                    script.setString (typeName);
                } else {
                    AvatarPokerScript script = getAvatarScript (bp.serverPos);
                    script.SetStatus (typeName);
                }
            }
           
           
        }
        mDeck.xitoPot.SetActive(false);
        mActionBtnGroup.SetActiveGroup(-1);
        AddTopMessage(poker_wait_next_game);
        if (mRegToLeaveTable)
        {
            ProcessRequestLeaveTable();
        }
    }
    /// <summary>
    /// Offset of a seat from the local seat on a five-seat ring. For example, own seat 3 and seat 1
    /// give 1 - 3 = -2, plus 5, which is 3.
    /// </summary>
    private int GetTblPs(int srv6hPos, int srvPos)
    {
        int pos = 0;
        pos = srvPos - srv6hPos;
        if (pos < 0)
        {
            pos += 5;
        }
        return pos;
    }
    IEnumerator FlipCard(List<int> lstCardId, int point)
    {
        yield return new WaitForSeconds(1);
    }
    /// <summary>
    /// Maps -1, 1000, 2000 and 3000 to fixed labels, with -1 giving the fold label. Any other value
    /// is shown as a number of points, so 7 becomes the number 7 followed by the points word.
    /// </summary>
    private string GetLiengPointTitle(int point)
    {
        string titleStr = string.Empty;
        switch (point)
        {
            case -1:
                titleStr = TXT_ACTION_FOLD;
                break;
            case 1000:
                titleStr = "Ảnh";
                break;
            case 2000:
                titleStr = "Liêng";
                break;
            case 3000:
                titleStr = "Sáp";
                break;
            default:
                titleStr = point + " điểm";
                break;
        }
        return titleStr;
    }
    #region Layout Deck

    /// <summary>
    /// Converts a server seat into its screen position relative to the local seat, wrapping
    /// negative offsets by the table size when StaticData.maxPlayer is 5 or 9. For example, with 5
    /// seats, own seat 3 and seat 1 give -2 + 5 = 3, a top slot. Slots that
    /// getPosOnScreenBySittingPos does not handle come back as (0, 0).
    /// </summary>
    public Vector2 GetAvatarPokerScreenPosition(int srv6hPos, int srvPos)
    {
        int pos = 0;
        pos = srvPos - srv6hPos;
        if (pos < 0)
        {
            if (StaticData.maxPlayer == 9){
                pos += 9;
            }
            if (StaticData.maxPlayer == 5)
            {
                pos += 5;
            }
        }
        // A watcher (seat -1) sees the last seat wrap to 0.
        if (pos == StaticData.maxPlayer)
        {
            pos = 0;
        }
        return getPosOnScreenBySittingPos(pos);
    }

    /// <summary>
    /// Opens chat input only when the local user is in the player list; watchers get nothing.
    /// </summary>
    public void ButtonChatClick()
    {
        foreach (PokerPlayer bp in mArrPokerPlayer)
        {
            if (IsMe(bp.username))
            {
                ShowChatInput();
                break;
            }
        }
    }


    public void LoadInviteList()
    {
        BemContext.GetInstance().session.RequestListInvite();
    }
    /// <summary>
    /// Lets one invite-list request through every 10 seconds. If the last request was at 100.0, a
    /// click at 105.0 shows the wait toast, while one at 110.0 is sent. The reply is handled as
    /// event 141.
    /// </summary>
    public void ButtonInviteClick()
    {
        float toastDuration = 10.0f;
        if (mLastInviteTime != 0f && Time.time - mLastInviteTime < toastDuration)
        {
            if (BemContext.GetInstance().mCurrentScence != null)
            {
                BemContext.GetInstance().mCurrentScence.ShowToastMessage("Bạn phải đợi 10s để thực hiện tiếp thao tác này");
            }
            return;
        }
        mLastInviteTime = Time.time;
        BemContext.GetInstance().session.RequestListInvite();
    }
    #endregion
    // avatar
    protected void ClickOnAvatar(bool isSitDown, int srvPos)
    {
        Debug.Log("--------pos =" + isSitDown + "|" + srvPos);
        if (isSitDown)
        {
            if (srvPos == -1)
            {
                ButtonInviteClick();
            }
            else
            {
                // Stored before the slider opens because the BuyIn callback only receives the
                // amount.
                lastPosition = srvPos;

                long blind = mBlind * 400;
                if (blind > BemContext.GetInstance().balance)
                {
                    blind = BemContext.GetInstance().balance;
                }
                ShowPanelBuyin("Số koin hiện tại: " + RallatorUtil.FormatCurrencyAndRoundUp(BemContext.GetInstance().balance), mBlind*20, blind, BuyIn);
            }
        }
        else
        {
            BasePlayer bp = GetPlayer(srvPos);
            if (bp != null)
            {
                GameObject goUiRoot = GameObject.Find("UI Root");
                if (goUiRoot == null)
                    return;
                bool isCurrentPlaying = false;
                for (int i = 0; i < mArrPokerPlayer.Count; i++)
                {
                    if (IsMe(((BasePlayer)mArrPokerPlayer[i]).username))
                    {
                        isCurrentPlaying = true;
                    }
                }
                UnityEngine.Object playerInfoPopupPrefab = (GameObject)Resources.Load("PanelPlayerInfo", typeof(GameObject));
                GameObject popupPlayerInfo = (GameObject)NGUITools.AddChild(goUiRoot, (GameObject)playerInfoPopupPrefab);
                GameObject goAvatar = GameObject.Find(PREFIX_AVATAR + srvPos);
                if (goAvatar != null)
                {
                    AvatarPokerScript aps = goAvatar.GetComponent<AvatarPokerScript>();
                    Texture2D textureAvt = aps.textureAvt;
                    PanelPlayerInfo ppi = popupPlayerInfo.GetComponent<PanelPlayerInfo>();
                    ppi.SetPlayerInfo(bp, false, textureAvt);

                    if (!isCurrentPlaying)
                    {
                        ppi.HideBtnMakeFriend();
                    }

                }


            }
        }
    }

    /// <summary>
    /// Sends the buy-in amount for the seat remembered in lastPosition.
    /// </summary>
    void BuyIn(long koin)
    {
        BemContext.GetInstance().session.PokerBuyIn(koin, lastPosition, 1);
    }

    /// <summary>
    /// Opens the PanelBuyIn prefab under the UI root with a slider range; the callback receives the
    /// chosen koin amount.
    /// </summary>
    protected void ShowPanelBuyin(string strTitle, long min, long max, PanelKoinSlider.KoinSelectDelegate callback)
    {
        GameObject goUiRoot = GameObject.Find("UI Root");
        if (goUiRoot == null)
            return;
        UnityEngine.Object panelBuyInPrefab = (GameObject)Resources.Load("PanelBuyIn", typeof(GameObject));
        GameObject panelBuyIn = (GameObject)NGUITools.AddChild(goUiRoot, (GameObject)panelBuyInPrefab);
        PanelKoinSlider pBuyIn = panelBuyIn.GetComponent<PanelKoinSlider>();
        pBuyIn.SetSliderMinMax(strTitle, min, max, callback);
    }
    /// <summary>
    /// Hidden raise when user fold bet
    /// </summary>
    protected void HidePanelRaise()
    {
        actionRaiseOrBetIsOk = false;
        if (mActionBtnGroup.mCurrentGroup == GROUP_PLAY)
        {
            mActionBtnGroup.ChangeActionLabel(GROUP_PLAY, ACTION_RAISE_OR_BET, (actionRaiseIsBet) ? TXT_ACTION_BET: TXT_ACTION_RAISE);
        }

        if (panelRaise != null)
        {
            GameObject.Destroy(panelRaise);
        }
        
    }

    /// <summary>
    /// Sends the amount from an open raise panel's slider as a bet or a raise, following
    /// actionRaiseIsBet; it does nothing when no panel is open.
    /// </summary>
    protected void BetOrRaise()
    {
        if (panelRaise != null)
        {
            PanelRaise PR = panelRaise.GetComponent<PanelRaise>();
            PokerPlayer player = GetPlayer(BemContext.GetInstance().username);
            long mblind = player.currentBlind;
            long koin = PR.GetSliderValue();

            if (actionRaiseIsBet)
            {
                BemContext.GetInstance().session.PokerBet(koin);
            }
            else
            {
                BemContext.GetInstance().session.PokerRaise(koin);
            }
        }
    }


    /// <summary>
    /// Opens a PanelRaise under the right-hand avatar panel and keeps it in panelRaise so
    /// HidePanelRaise can destroy it later. Nothing opens if the anchor cannot be found.
    /// </summary>
    protected void ShowPanelRaise(long min, long max, PanelRaise.HidePanelCallBack hidePanelCallBack)
    {

        GameObject goRaiseAnchor = GameObject.Find("UI Root/PanelAvatar/PanelRight");
        if (goRaiseAnchor == null)
            return;
        UnityEngine.Object panelRaisePrefab = (GameObject)Resources.Load("PanelRaise", typeof(GameObject));
        panelRaise = (GameObject)NGUITools.AddChild(goRaiseAnchor, (GameObject)panelRaisePrefab);
        PanelRaise pRaise = panelRaise.GetComponent<PanelRaise>();
        pRaise.SetSliderMinMax(min, max, hidePanelCallBack);

    }

    /// <summary>
    /// Linear scan that returns the first player with this username, or null when none matches or
    /// the list has not been set.
    /// </summary>
    public PokerPlayer GetPlayer(string username)
    {
        if (mArrPokerPlayer == null)
        {
            return null;
        }
        foreach (PokerPlayer bp in mArrPokerPlayer)
        {
            if (username == bp.username)
            {
                return bp;
            }
        }
        return null;
    }
    /// <summary>
    /// Linear scan by server position, with the same null results as the username overload.
    /// </summary>
    public PokerPlayer GetPlayer(int srvPos)
    {
        if (mArrPokerPlayer == null)
        {
            return null;
        }
        foreach (PokerPlayer bp in mArrPokerPlayer)
        {
            if (srvPos == bp.serverPos)
            {
                return bp;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns null for a seat nobody occupies; the list must already be set.
    /// </summary>
    public string GetPlayerUsername(int srvPos)
    {
        foreach (PokerPlayer bp in mArrPokerPlayer)
        {
            if (bp.serverPos == srvPos)
            {
                return bp.username;
            }
        }
        return null;
    }

    /// <summary>
    /// Loops over nine names, but initLayouAvatar creates only five, so names 5 to 8 are not found
    /// and the null check skips them. The loops below work the same way.
    /// </summary>
    protected void HideAllAvatar()
    {
        Debug.Log("--------hide all avatar");
        for (int i = 0; i < 9; i++)
        {
            GameObject avatar = GameObject.Find(PREFIX_AVATAR + i);
            if (avatar != null)
            {
                AvatarPokerScript script = avatar.GetComponent<AvatarPokerScript>();
                script.setStatus(AvatarPokerScript.STATUS_HIDDEN);
            }
        }
    }

    protected void SetAllAvatarOnSit()
    {
        Debug.Log("--------hide all avatar");
        for (int i = 0; i < 9; i++)
        {
            GameObject avatar = GameObject.Find(PREFIX_AVATAR + i);
            if (avatar != null)
            {
                AvatarPokerScript script = avatar.GetComponent<AvatarPokerScript>();

                script.setStatus(AvatarPokerScript.STATUS_SITTING);

            }
        }
    }

    protected void SetAvatarRunTime(float time)
    {
        for (int i = 0; i < 9; i++)
        {
            GameObject avatar = GameObject.Find(PREFIX_AVATAR + i);
            if (avatar != null)
            {
                AvatarPokerScript script = avatar.GetComponent<AvatarPokerScript>();
                script.SetTotalTimeRun(time);
            }
        }
    }

    /// <summary>
    /// Stops the timers on every seat avatar and on the local user's separate avatar; goMyAVatar
    /// must be assigned.
    /// </summary>
    protected void StopAllAvatarRunTime()
    {
        for (int i = 0; i < 9; i++)
        {
            GameObject avatar = GameObject.Find(PREFIX_AVATAR + i);
            if (avatar != null)
            {
                AvatarPokerScript script = avatar.GetComponent<AvatarPokerScript>();
                script.StopTimeCircle();
            }
        }
        AvatarScript script6H = goMyAVatar.GetComponent<AvatarScript>();
        script6H.StopTimeCircle();
    }
    // start time circle on avatar
    protected void StartAvatarRunTime(int srvPos)
    {
        GameObject avatar = GameObject.Find(PREFIX_AVATAR + srvPos);
        if (avatar != null)
        {
            AvatarPokerScript script = avatar.GetComponent<AvatarPokerScript>();
            if (script.srvPos == srvPos)
            {
                script.SetTotalTimeRun(TIME_TURN);
                script.RunTimeCicle();
            }
        }
        string username = GetPlayerUsername(srvPos);
        if (IsMe(username))
        {
            AvatarScript script6H = goMyAVatar.GetComponent<AvatarScript>();
            script6H.SetTotalTimeRun(TIME_TURN);
            script6H.RunTimeCicle();
        }
    }
    /// <summary>
    /// Returns the seat's AvatarPokerScript only when the object exists and its srvPos field
    /// matches. Otherwise it returns null, which is why callers test the result.
    /// </summary>
    protected AvatarPokerScript getAvatarScript(int srvPos){
        Debug.Log("------ avatar pos " + PREFIX_AVATAR + srvPos);
        GameObject avatar = GameObject.Find(PREFIX_AVATAR + srvPos);
        if (avatar != null)
        {
            AvatarPokerScript script = avatar.GetComponent<AvatarPokerScript>();
            if (script.srvPos == srvPos)
            {
               return script;

            }
        }
        Debug.Log("--------- srvPos null " + srvPos);
        return null;
    }
    /// <summary>
    /// Mirror of StartAvatarRunTime that stops the timer on the seat avatar and, for the local
    /// user's seat, on the separate avatar.
    /// </summary>
    protected void StopAvatarRunTime(int srvPos)
    {
        GameObject avatar = GameObject.Find(PREFIX_AVATAR + srvPos);
        if (avatar != null)
        {
            AvatarPokerScript script = avatar.GetComponent<AvatarPokerScript>();
            if (script.srvPos == srvPos)
            {
                script.StopTimeCircle();
            }
        }
        string username = GetPlayerUsername(srvPos);
        if (IsMe(username))
        {
            AvatarScript script6H = goMyAVatar.GetComponent<AvatarScript>();
            script6H.StopTimeCircle();
        }
    }

    /// <summary>
    /// While the user is in a running hand, leaving needs confirmation through ConfirmBoxClose;
    /// otherwise the table is left at once and the table-list scene loads.
    /// </summary>
    protected override void ProcessRequestLeaveTable()
    {
        if (mMePlaying == true)
        {
            ShowConfirmBox(BOX_CONFIRM_QUIT, new ConfirmBoxCallback(ConfirmBoxClose), "Bạn sẽ bị phạt nếu rời bàn lúc ván chơi chưa kết thúc?");
        }
        else
        {
            BemContext.GetInstance().session.LeaveTable();
            ShowLoadingBox();
            Application.LoadLevel("ScenePokerTables");
        }
    }

    /// <summary>
    /// Leaves only when the quit box's yes button was pressed.
    /// </summary>
    public void ConfirmBoxClose(int boxId, bool yesClick)
    {
        if (boxId == BOX_CONFIRM_QUIT && yesClick)
        {
            BemContext.GetInstance().session.LeaveTable();
            ShowLoadingBox();
            Application.LoadLevel("ScenePokerTables");
        }
    }
    /// <summary>
    /// For the local user, the seat avatar is pushed back with the depth-hidden status and the
    /// separate goMyAVatar shows the info. For others, the seat avatar is set to normal and filled
    /// in. The local branch uses the seat object without a null test.
    /// </summary>
    protected void ShowInfoOnAvatar(PokerPlayer bp)
    {
        Debug.Log("-----------join table = " + bp.serverPos);
        GameObject goAvatar = GameObject.Find(PREFIX_AVATAR + bp.serverPos);

        if (IsMe(bp.username))
        {
            avt6h = goAvatar;
            goMyAVatar.SetActive(true);
            AvatarPokerScript script = goAvatar.GetComponent<AvatarPokerScript>();
            script.setStatus(AvatarPokerScript.STATUS_DEPTH_HIDDEN);

            AvatarScript avatarScript = goMyAVatar.GetComponent<AvatarScript>();
            avatarScript.SetAvatarInfo(bp.serverPos, bp.screenName, bp.username, bp.avatarName, bp.pokerMoney, bp.vipLevel);
            avatarScript.CheckShowHostIcon("-");
        }
        else if (goAvatar != null)
        {
            AvatarPokerScript script = goAvatar.GetComponent<AvatarPokerScript>();
            script.setStatus(AvatarPokerScript.STATUS_NORMAL);
            script.SetAvatarInfo(bp.serverPos, bp.screenName, bp.username, bp.avatarName, bp.pokerMoney, bp.vipLevel);
        }

    }
    /// <summary>
    /// Host menu actions. Button 4 opens a choice of 2 to 4 players whose tag is the count, 3 opens
    /// a password prompt, and 5 toggles quick play. Other ids are ignored.
    /// </summary>
    protected virtual void ButtonActionHostClick(int btnId)
    {
        Debug.Log("----------- Button Action Host Gamb4 Click: " + btnId);
        switch (btnId)
        {
            case 4:
                {
                    GameObject goUIRoot = GameObject.Find("UI Root");
                    if (goUIRoot == null)
                    {
                        return;
                    }

                    List<ActionItem> arrActionItem = new List<ActionItem>();
                    for (int i = 2; i <= 4; i++)
                    {
                        // The item tag carries the player count as an int, which
                        // SelectionSetPlayerClick unboxes; choosing the 3-player item sends
                        // SetNumPlayer(3).
                        arrActionItem.Add(new ActionItem(-1, i + " người chơi", i));
                    }

                    UnityEngine.Object objectPrefab = (GameObject)Resources.Load("PanelSelection", typeof(GameObject));
                    GameObject objActionSelection = (GameObject)NGUITools.AddChild(goUIRoot, (GameObject)objectPrefab);
                    PanelSelection panelSelection = objActionSelection.GetComponent<PanelSelection>();
                    panelSelection.mSelectionItemClick = SelectionSetPlayerClick;
                    panelSelection.SetListActionItem("Số người chơi", arrActionItem);

                }
                break;
            case 3:
                {
                    GameObject goUIRoot = GameObject.Find("UI Root");
                    if (goUIRoot == null)
                    {
                        return;
                    }
                    UnityEngine.Object passwordInputPrefab = (GameObject)Resources.Load("PanelPassword", typeof(GameObject));
                    GameObject popupPassword = (GameObject)NGUITools.AddChild(goUIRoot, (GameObject)passwordInputPrefab);
                    PanelPassword pPassword = popupPassword.GetComponent<PanelPassword>();
                    pPassword.mPasswordInputDone = TablePasswordSet;
                    pPassword.SetTitle("Đặt mật khẩu");

                }
                break;
            case 5:
                mQuickPlay = !mQuickPlay;
                BemContext.GetInstance().session.SetQuickPlayMode(mQuickPlay);
                break;
            default:
                break;
        }
    }

    protected void ShowHostActionMenu()
    {
        GameObject goPopUp = GameObject.Find("PanelPopup/AnchorRight");
        if (goPopUp == null)
        {
            return;
        }
        UnityEngine.Object objectPrefab = (GameObject)Resources.Load("PanelHostMenu", typeof(GameObject));
        GameObject actionPopup = (GameObject)NGUITools.AddChild(goPopUp, (GameObject)objectPrefab);
        PanelHostMenu pHostMenu = actionPopup.GetComponent<PanelHostMenu>();
        pHostMenu.callback = ButtonActionHostClick;

    }

    /// <summary>
    /// Clears the departing player's seat avatar. If the local user is still in the list, the seat
    /// is hidden because the user already has a seat; otherwise it becomes a sit-down choice. The
    /// deck also drops any dealer marker at that seat.
    /// </summary>
    protected void PlayerLeaveTable(int srvPos)
    {
        Debug.Log("PlayerLeaveTable = "+srvPos);
        GameObject goAvatarAnchor = GameObject.Find(PREFIX_AVATAR + srvPos);
        if (goAvatarAnchor != null)
        {
            AvatarPokerScript script = goAvatarAnchor.GetComponent<AvatarPokerScript>();
            bool isMeExists = false;
            foreach (PokerPlayer bp in mArrPokerPlayer)
            {
                if (IsMe(bp.username))
                {
                    isMeExists = true;
                }
            }
            if (isMeExists)
            {
                script.setStatus(AvatarPokerScript.STATUS_HIDDEN);
            }
            else
            {
                script.setStatus(AvatarPokerScript.STATUS_SITTING);
            }

        }

        mDeck.RemoveDealerWhenPlayerLeave(srvPos);


    }
    protected void CheckShowInvite()
    {
        int[] inviteList = new int[] { 1, 2, 3, 4, 5, 6, 7, 8 };
    }
    protected bool AmIHost()
    {
        if (BemContext.GetInstance().username == mHostName)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Get player serverpostion by username
    /// </summary>
    /// <param name="username"> user name </param>
    /// <returns> Server postion </returns>
    public int GetServerPositionFromUsername(string username)
    {
        foreach (PokerPlayer player in mArrPokerPlayer)
        {
            if (player != null && player.username.Equals(username))
            {
                return player.serverPos;
            }
        }
        return -1;
    }
    /// <summary>
    /// Update player ready status
    /// </summary>        
    protected virtual void PlayerChangeReadyStatus(string username, bool ready)
    {
        if (mGamePlaying)
        {
            return;
        }

        int serverPosition = GetServerPositionFromUsername(username);
        GameObject avatar = (GameObject)mapClientPosToAvatar[serverPosition];
        AvatarPokerScript script = avatar.GetComponent<AvatarPokerScript>();
        script.SetReady(ready);
    }

    /// <summary>
    /// Set avatar name
    /// </summary>
    protected void SetNameOnAvatar(int srvPos)
    {
        GameObject goAvatar = GameObject.Find(PREFIX_AVATAR + srvPos);
        if (goAvatar == null)
        {
            return;
        }
        AvatarPokerScript script = goAvatar.GetComponent<AvatarPokerScript>();
        script.SetNameOnAvatar();
    }

    protected void SetStatusOnAvatar(int srvPos, string strStt)
    {
        GameObject goAvatar = GameObject.Find(PREFIX_AVATAR + srvPos);
        if (goAvatar == null)
        {
            return;
        }
        AvatarPokerScript script = goAvatar.GetComponent<AvatarPokerScript>();
        script.SetStatus(strStt);
    }

    /// <summary>
    /// Only the player record's currentBlind changes here; nothing is drawn.
    /// </summary>
    protected void UpdatePlayerCurrentBlind(int srvPos, long currentBlind)
    {
        PokerPlayer player = GetPlayer(srvPos);
        if (player != null)
        {
            player.currentBlind = currentBlind;
        }
    }

    /// <summary>
    /// Updates the seat's koin display and the player's pokerMoney. If the seat avatar cannot be
    /// found, it returns before the player record is touched.
    /// </summary>
    protected void UpdatePlayerPokerMoney(int srvPos, long pokerMoney)
    {
        GameObject goAvatar = GameObject.Find(PREFIX_AVATAR + srvPos);
        if (goAvatar == null)
        {
            return;
        }
        AvatarPokerScript script = goAvatar.GetComponent<AvatarPokerScript>();
        script.SetKoin(pokerMoney);
        PokerPlayer player = GetPlayer(srvPos);
        if (player != null)
        {
            player.pokerMoney = pokerMoney;
        }

    }

    /// <summary>
    /// Update balance of the play
    /// </summary>
    protected void UpdatePlayerBalance(int srvPos, long pokerMoney, long balance)
    {
        GameObject goAvatar = GameObject.Find(PREFIX_AVATAR + srvPos);
        if (goAvatar == null)
        {
            return;
        }
        AvatarPokerScript script = goAvatar.GetComponent<AvatarPokerScript>();
        script.SetKoin(pokerMoney);
        PokerPlayer player = GetPlayer(srvPos);
        if (player != null)
        {
            player.balance = balance;
            player.pokerMoney = pokerMoney;
        }
        if (player != null && IsMe(player.username))
        {
            BemContext.GetInstance().balance = balance;
        }

    }

    #region action command on tablelist

    /// <summary>
    /// Invite selection callback; the tag is the username placed in each item by the event 141
    /// handler.
    /// </summary>
    protected void SelectionInviteClick(System.Object tag)
    {
        string actionTag = (string)tag;
        Debug.Log("------------ Invite : " + actionTag);
        BemContext.GetInstance().session.InvitePlayer(actionTag);
    }

    protected void TablePasswordSet(string pwd)
    {
        BemContext.GetInstance().session.SetTablePwd(pwd);
    }

    protected void SelectionSetPlayerClick(System.Object tag)
    {
        int playerNumber = (int)tag;
        BemContext.GetInstance().session.SetNumPlayer(playerNumber);
    }

    protected void SelectionKickPlayerClick(System.Object tag)
    {
        string actionTag = (string)tag;
        BemContext.GetInstance().session.KickPlayer(actionTag);
    }

    /// <summary>
    /// Offers every other player for kicking, using screen names that fall back to usernames. No
    /// dialog opens when the list is empty or contains only the local user.
    /// </summary>
    protected void ShowKickDialog(ArrayList lstPlayer)
    {
        if (lstPlayer == null || lstPlayer.Count == 0)
        {
            return;
        }
        GameObject goUIRoot = GameObject.Find("UI Root");
        if (goUIRoot == null)
        {
            return;
        }
        List<ActionItem> arrActionItem = new List<ActionItem>();
        foreach (BasePlayer bp in lstPlayer)
        {
            string sn = bp.screenName;
            if (bp.username == BemContext.GetInstance().username)
            {
                continue;
            }
            if (sn == null || sn == string.Empty)
            {
                sn = bp.username;
            }
            ActionItem actionItem = new ActionItem(-1, sn, bp.username);
            arrActionItem.Add(actionItem);
        }
        if (arrActionItem.Count == 0)
        {
            return;
        }

        UnityEngine.Object objectPrefab = (GameObject)Resources.Load("PanelSelection", typeof(GameObject));
        GameObject objActionSelection = (GameObject)NGUITools.AddChild(goUIRoot, (GameObject)objectPrefab);
        PanelSelection panelSelection = objActionSelection.GetComponent<PanelSelection>();
        panelSelection.mSelectionItemClick = SelectionKickPlayerClick;
        panelSelection.SetListActionItem("Mời chơi", arrActionItem);
    }


    #endregion;

    #region Effect
    /// <summary>
    /// Shows the local user's own chat message above their seat; nothing is shown when the user is
    /// not in the player list.
    /// </summary>
    public override void Player6hChat(string msg)
    {
        PokerPlayer bpTmp = null;
        foreach (PokerPlayer bp in mArrPokerPlayer)
        {
            if (IsMe(bp.username))
            {
                bpTmp = bp;
            }
        }
        if (mEffect != null && bpTmp != null)
        {
            mEffect.AddChatToPos(srv6hPos, bpTmp.serverPos, msg);
        }
    }
    #endregion

    /// <summary>
    /// Balance updates sent to this override change nothing in this scene; balances are updated
    /// through UpdatePlayerBalance instead.
    /// </summary>
    protected override void UpdateBalanceFromServer(long newBalance)
    {

    }


    /// <summary>
    /// Handles a stand-up. For the local user, it clears the user's cards and dealer marker and
    /// removes the entry. The seat avatar goes back to avt6h's position, the separate avatar is
    /// hidden, and empty seats become sit-down choices. For another player, PlayerLeaveTable clears
    /// the seat and the entry is removed. Either way, the local user's buttons are switched off if
    /// they stood up.
    /// </summary>
    public void PokerPlayerStandUp(string username)
    {
        Debug.Log("PokerPlayerStandUp =" + username);
        if (IsMe(username))
        {
            for (int i = 0; i < mArrPokerPlayer.Count; i++)
            {
                PokerPlayer pp = (PokerPlayer)mArrPokerPlayer[i];
                if (pp.username.Equals(BemContext.GetInstance().username))
                {
                    mDeck.ClearCard(((PokerPlayer)mArrPokerPlayer[i]).serverPos);
                    mDeck.RemoveDealerWhenPlayerLeave(((PokerPlayer)mArrPokerPlayer[i]).serverPos);
                    mArrPokerPlayer.RemoveAt(i);
                    // move back avatar
                    GameObject go = GameObject.Find(PREFIX_AVATAR + pp.serverPos);
                    go.SetActive(true);
                    go.transform.localPosition = avt6h.transform.localPosition;

                    goMyAVatar.SetActive(false);

                    AvatarPokerScript apsClientPosMy = go.GetComponent<AvatarPokerScript>();
                    apsClientPosMy.srvPos = i;
                    apsClientPosMy.setStatus(AvatarPokerScript.STATUS_SITTING);
                    AvatarPokerScript apsServerPosMy = avt6h.GetComponent<AvatarPokerScript>();
                    apsServerPosMy.srvPos = i;
                    apsServerPosMy.setStatus(AvatarPokerScript.STATUS_SITTING);
                    // reset alpha
                    ChangeAlpha(avt6h, 1.0f);
                }
                
                ShowSittingChoice();
            }
        }
        else
        {
            for (int i = 0; i < mArrPokerPlayer.Count; i++)
            {
                PokerPlayer pp = (PokerPlayer)mArrPokerPlayer[i];
                if (pp.username.Equals(username))
                {
                    PlayerLeaveTable(pp.serverPos);
                    mDeck.ClearCard(pp.serverPos);
                    mDeck.RemoveDealerWhenPlayerLeave(pp.serverPos);
                    mArrPokerPlayer.Remove(pp);
                }
            }
        }
        if (IsMe(username))
        {
            // action supres
            mActionBtnGroup.SetActiveGroup(-1);
        }

    }
    /// <summary>
    /// Turns every one of seats 0 to 4 without a player into a sit-down choice, resetting its
    /// srvPos to the seat index.
    /// </summary>
    public void ShowSittingChoice()
    {
        int posLength = 5;
        for (int i = 0; i < posLength; i++)
        {
            bool hasPlayerOn = false;
            for (int j = 0; j < mArrPokerPlayer.Count; j++)
            {
                if (((PokerPlayer)mArrPokerPlayer[j]).serverPos == i)
                {
                    hasPlayerOn = true;
                }
            }
            if (!hasPlayerOn)// set stautus sitting when none 
            {
                GameObject go = GameObject.Find(PREFIX_AVATAR + i);
                if (go != null)
                {
                    AvatarPokerScript aps = go.GetComponent<AvatarPokerScript>();
                    aps.srvPos = i;
                    aps.setStatus(AvatarPokerScript.STATUS_SITTING);
                }

            }
        }
    }

    /// <summary>
    /// Rotates the five seat avatars so seat srvPosOf6h lands on screen slot 0. Each avatar keeps
    /// its name index j as srvPos and click target, and seats without a player are hidden. The deck
    /// is told through xoayUser to move that seat's cards. For example, own seat 2 maps seat 2 to
    /// slot 0, seat 4 to slot 2 and seat 0 to slot 3.
    /// </summary>
    public void layoutAvatar(int srvPosOf6h)
    {
        int posLength = 5;
        srv6hPos = srvPosOf6h;
        for (int j = 0; j < posLength; j++)
        {

            int pos = j - srvPosOf6h;
            // Adding 5 once handles negative offsets; the modulo wraps the unseated case (own seat -1).
            if (pos < 0)
                pos = pos + posLength;
            pos = pos % posLength;
            BasePlayer bp = GetPlayer(j);
            GameObject go = GameObject.Find(PREFIX_AVATAR + j);
            Debug.Log("-------- old pos:" + go.transform.localPosition.x);
            Vector2 newAvtPos = getPosOnScreenBySittingPos(pos);
            Debug.Log("-------- new pos:" + newAvtPos.x);
            AvatarPokerScript aps = go.GetComponent<AvatarPokerScript>();
            aps.SetCallBack(new AvatarPokerCallback(ClickOnAvatar));
            aps.srvPos = j;
            aps.MoveTo(newAvtPos);
            if (bp == null)
            {
                aps.setStatus(AvatarPokerScript.STATUS_HIDDEN);
            }
            Debug.Log("------move to =" + PREFIX_AVATAR + j + "---" + pos + "||" + newAvtPos.x + "|" + newAvtPos.y);
            mDeck.xoayUser(j, pos, newAvtPos, false);
            if (bp != null && IsMe(bp.username))
            {
                avt6h = go;
            }
        }
    }

    /// <summary>
    /// Adds a player who bought in. If it is the local user, srv6hPos is set and the table re-laid
    /// out before the player is added. During that layout the seat counts as empty, so
    /// ShowInfoOnAvatar afterwards sets its final state.
    /// </summary>
    public void PokerBuyIn(GambPlayer playerProto)
    {
        PokerPlayer bp = new PokerPlayer(playerProto.username, playerProto.screenName, playerProto.seatPosition, playerProto.balance,
            playerProto.isPlaying == 1, playerProto.isHost == 1, playerProto.gender,
            playerProto.imgAvatar, playerProto.quiter);

        bp.serverPos = playerProto.seatPosition;
        bp.pokerMoney = playerProto.pokerMoney;
        bp.currentBlind = playerProto.pokerPotMoney;
        bp.pokerStatus = playerProto.pokerStatus;
        bp.serverPos = playerProto.seatPosition;
        bp.desc = playerProto.desc;

        Debug.Log("--- Player :" + bp.username + "|" + playerProto.seatPosition);

        if (IsMe(bp.username))
        {
            srv6hPos = playerProto.seatPosition;
            layoutAvatar(srv6hPos);
            GameObject goClient = GameObject.Find(PREFIX_AVATAR + bp.serverPos);
            AvatarPokerScript apsClientPosMy = goClient.GetComponent<AvatarPokerScript>();
            apsClientPosMy.setStatus(AvatarPokerScript.STATUS_DEPTH_HIDDEN);
            goMyAVatar.SetActive(true);
        }
        mArrPokerPlayer.Add(bp);

        ShowInfoOnAvatar(bp);
       

    }

    /// <summary>
    /// Flies the small blind to the seat's pot, labels the seat and records the amount as
    /// currentBlind. The stack shown is reduced by the blind, so 50000 with a 500 blind shows
    /// 49500.
    /// </summary>
    public void PokerSmallBlind(int smallBlindPos, long smallBlind)
    {
        for (int i = 0; i < mArrPokerPlayer.Count; i++)
        {
            if (((PokerPlayer)mArrPokerPlayer[i]).serverPos == smallBlindPos)
            {
                StartCoroutine(mDeck.PlayerFlyChipToIndividualPot(srv6hPos, ((PokerPlayer)mArrPokerPlayer[i]).serverPos, 0.5f, smallBlind));
            }
        }
        SetStatusOnAvatar(smallBlindPos, TXT_SMALL_BLIND);
        UpdatePlayerCurrentBlind(smallBlindPos, smallBlind);

        PokerPlayer pkSmallblindPlayer = GetPlayer(smallBlindPos);
        if (pkSmallblindPlayer != null)
        {
            long pkMoney = pkSmallblindPlayer.pokerMoney;
            UpdatePlayerPokerMoney(smallBlindPos, pkMoney - smallBlind);

        }

    }

    /// <summary>
    /// Same steps as PokerSmallBlind for every seat listed in aBigBlindPos, each paying the same
    /// bigBlind.
    /// </summary>
    public void PokerBigBlind(List<long> aBigBlindPos, long bigBlind)
    {
        this.bigBlind = bigBlind;
        for (int i = 0; i < mArrPokerPlayer.Count; i++)
        {
            for (int j = 0; j < aBigBlindPos.Count; j++)
            {
                if (((PokerPlayer)mArrPokerPlayer[i]).serverPos == aBigBlindPos[j])
                {
                    StartCoroutine(mDeck.PlayerFlyChipToIndividualPot(srv6hPos, ((PokerPlayer)mArrPokerPlayer[i]).serverPos, 0.5f, bigBlind));
                    SetStatusOnAvatar((int)aBigBlindPos[j], TXT_BIG_BLIND);
                    UpdatePlayerCurrentBlind((int)aBigBlindPos[j], bigBlind);

                    PokerPlayer pkBigblindPlayer = GetPlayer((int)aBigBlindPos[j]);
                    if (pkBigblindPlayer != null)
                    {
                        long pkMoney = pkBigblindPlayer.pokerMoney;
                        UpdatePlayerPokerMoney((int)aBigBlindPos[j], pkMoney - bigBlind);
                    }
                }
            }
        }
    }
    public IEnumerator PlayerFlip(int srvPos, List<int> aCards, float delay)
    {
        yield return new WaitForSeconds(delay);
        mDeck.PlayerFlipCards(srvPos, aCards);
    }
    /// <summary>
    /// The deck plays the fold for the seat, and a fold at the local seat ends mMePlaying.
    /// </summary>
    public void PlayerFold(int srvPos)
    {
        mDeck.PlayerFold(srv6hPos, srvPos);
        if (srvPos == srv6hPos)
        {
            mMePlaying = false;
        }
    }
    /// <summary>
    /// Ends the last player's turn and starts the next one. lastAction holds the action code and
    /// optionally an amount. nextAction is a flat list in which ACT_CALL and ACT_RAISE are each
    /// followed by an amount. For the local user, it relabels the buttons, fires any pre-selected
    /// auto action, or shows the play group. lastAction must hold at least one value whenever the
    /// last seat has a player.
    /// </summary>
    public void SetOnTurn(long nextPlayPos, long lastPlayPos, List<long> lastAction, List<long> nextAction, long newPokerMoney)
    {
        bool MyFold = false;
        StopAllAvatarRunTime();
        StartAvatarRunTime((int)nextPlayPos);
        PokerPlayer nextPokerPlayer = GetPlayer((int)nextPlayPos);
        PokerPlayer lastPokerPlayer = GetPlayer((int)lastPlayPos);
        long lastMoney = -1;
        long lastAct = -1;

        if (lastPokerPlayer != null)
        {
            lastAct = lastAction[0];
            if (lastAction.Count > 1)
            {
                lastMoney = lastAction[1];

                
                // A positive amount is the player's new total in front of them. Chips fly only for
                // the increase over currentBlind: 1000 before and 3000 now flies 2000. The action
                // label is shown only when the player still has money left, and pokerMoney is then
                // set from newPokerMoney.
                if (lastMoney > 0L)
                {
                    long diffMoney = lastMoney - lastPokerPlayer.currentBlind;
                    Debug.Log("diff money =" + diffMoney + "-pkLast.currentBlind" + lastPokerPlayer.currentBlind + "|money=" + lastMoney);
                    if (newPokerMoney > 0)
                    {
                        SetStatusOnAvatar((int)lastPlayPos, GetActionName((int)lastAct));
                        lastPokerPlayer.currentBlind = lastMoney;
                    }
                    else if (newPokerMoney <= 0)
                    {
                        lastPokerPlayer.currentBlind = lastMoney;
                    }
                    UpdatePlayerPokerMoney((int)lastPlayPos, newPokerMoney);


                    if (diffMoney > 0)
                    {
                        StartCoroutine(mDeck.PlayerFlyChipToIndividualPot(srv6hPos, (int)lastPlayPos,  lastMoney));

                    }

                }
                else if (lastAct != -1L)
                {
                    SetStatusOnAvatar((int)lastPlayPos, GetActionName((int)lastAct));
                }
            }
            if (lastAct == ACT_FOLD)
            {
                PlayerFold((int)lastPlayPos);
                SetStatusOnAvatar((int)lastPlayPos, TXT_ACTION_FOLD);
                if (IsMe(GetPlayerUsername((int)lastPlayPos)))
                {
                    MyFold = true;
                    mActionBtnGroup.SetActiveGroup(GROUP_NONE);
                }
            }
        }
        if (IsMe(GetPlayerUsername((int)nextPlayPos)))// if is 6h position
        {

            bool hasCheckAction = false;
            bool hasRaiseAction = false;
            // The index moves by the action's own width. For [3, 4, 2000, 6, 4000, 7], it reads
            // check at 0, call with 2000 at 1 to 2, raise with minimum 4000 at 3 to 4, and fold at
            // 5.
            for (int i = 0; i < nextAction.Count; )
            {
                int act = (int)nextAction[i];
                switch (act)
                {
                    case ACT_CHECK:
                        actionCallIsCheck = true;
                        mActionBtnGroup.ChangeActionLabel(GROUP_PLAY, ACTION_CHECK_OR_CALL, TXT_ACTION_CHECK);
                        i ++; break;
                    case ACT_CALL:
                        actionCallIsCheck = false;
                        {
                            i++;
                            long moneyCall = nextAction[i];
                            if (moneyCall > 0L)
                            {
                                if (nextPokerPlayer != null && moneyCall > 0L)
                                {
                                    // The call label shows the extra amount needed beyond the
                                    // player's currentBlind. A call of 2000 over 500 already in
                                    // shows 1500. If nothing is needed, the button becomes check
                                    // and hasCheckAction marks the call as free.
                                    int diff = (int)(moneyCall - nextPokerPlayer.currentBlind);
                                    if(diff > 0){
                                        mActionBtnGroup.ChangeActionLabel(GROUP_PLAY, ACTION_CHECK_OR_CALL, (diff > 0)? TXT_ACTION_CALL + " " + RallatorUtil.FormatCurrencyAndRoundUp(moneyCall - nextPokerPlayer.currentBlind): TXT_ACTION_CHECK);

                                    }else{
                                        mActionBtnGroup.ChangeActionLabel(GROUP_PLAY, ACTION_CHECK_OR_CALL, TXT_ACTION_CHECK);
                                        hasCheckAction = true;
                                    }

                                    
                                }else{
                                    mActionBtnGroup.ChangeActionLabel(GROUP_PLAY, ACTION_CHECK_OR_CALL, string.Empty);
                                    
                                }
                                
                            }
                            else
                            {
                                hasCheckAction = true;
                                mActionBtnGroup.ChangeActionLabel(GROUP_PLAY, ACTION_CHECK_OR_CALL, TXT_ACTION_CHECK);
                            }

                            i ++;

                        }
                        break;
                    case ACT_BET:
                        actionRaiseIsBet = true;
                        mActionBtnGroup.ChangeActionLabel(GROUP_PLAY, ACTION_RAISE_OR_BET, TXT_ACTION_BET);
                        i++;
                        hasRaiseAction = true;
                        break;
                    case ACT_RAISE:
                        actionRaiseIsBet = false;
                        mActionBtnGroup.ChangeActionLabel(GROUP_PLAY, ACTION_RAISE_OR_BET, TXT_ACTION_RAISE);
                        i++;
                        long MinRaise = nextAction[i];
                        if (MinRaise >= 0L)
                        {
                            minRaise = MinRaise;
                        }
                        onRaiseIsAllIn = false;
                        hasRaiseAction = true;

                        if(nextPokerPlayer!=null && minRaise >= nextPokerPlayer.pokerMoney){
                            onRaiseIsAllIn = true;
                        }
                        i++; break;
                    case ACT_FOLD:
                       i++; break;
                    default: i++; break;
                }

            }
            // Check-or-fold auto action: check if the list offers ACT_CHECK, else call when the
            // call costs nothing, else fold. The flag and its button image are reset afterwards.
            if (actionCheckOrFoldChecked)
            {
                bool checkAction = false;
                for (int i = 0; i < nextAction.Count; i++)
                {  
                    if(nextAction[i] == ACT_CHECK) {
                        checkAction = true;
                    }
                }
                if (!checkAction)
                {
                    if(hasCheckAction){
                        BemContext.GetInstance().session.PokerCall();
                    }else{
                        BemContext.GetInstance().session.PokerFold();
                    }

                }
                else
                {

                    BemContext.GetInstance().session.PokerCheck();
                }
                mActionBtnGroup.ChangeBgrButton(GROUP_WAITING, ACTION_CHECK_OR_FOLD, "btn_uncheck");
                actionCheckOrFoldChecked = false;
            }
            else if (actionCallAnyChecked)
            {
                bool checkAction = false;
                for (int i = 0; i < nextAction.Count; i++)
                {
                    if (nextAction[i] == ACT_CALL)
                    {
                        checkAction = true;
                    }
                }
                if (checkAction)
                {
                    BemContext.GetInstance().session.PokerCall();
                }
                else
                {
                    mActionBtnGroup.SetActiveGroup(GROUP_PLAY);
                }
                mActionBtnGroup.ChangeBgrButton(GROUP_WAITING, ACTION_CALL_ANY, "btn_uncheck");
                actionCallAnyChecked = false;
            }
            else
            {
                mActionBtnGroup.SetActiveGroup(GROUP_PLAY);
            }


        }
        else if (MyFold)
        {
            mActionBtnGroup.SetActiveGroup(GROUP_NONE);
        }
        Debug.Log("-----i have fold " + MyFold + "|" + mMePlaying + "|" + GetPlayerUsername((int)nextPlayPos));
        
    }
    /// <summary>
    /// Waits, then has the deck deal the given common cards.
    /// </summary>
    public IEnumerator MatchDeallCommonCards(List<int> aCard, float delay)
    {
        yield return new WaitForSeconds(delay);
        mDeck.MatchDealCommonCards(aCard);
    }
    /// <summary>
    /// vMoney is packed as [n, n pot amounts, then triples for each chip movement]. Zero-amount
    /// pots are left out of mPot; the triples start after all n amounts.
    /// </summary>
    public IEnumerator ChipToCommonPot(List<long> vMoney, float delay)
    {
        // For vMoney [2, 5000, 0, a, b, c, d, e, f], nPot is 2, mPot keeps only 5000, and (9 - 1 -
        // 2) / 3 = 2 chip movements are built from the two triples. Each movement starts 0.1 later
        // than the one before it. Any leftover values that do not fill a triple are ignored.
        yield return new WaitForSeconds(delay);
        Debug.Log("------------ChipToCommonPot");
        int nPot = (int)vMoney[0];
        List<long> mPot = new List<long>();
        for (int i = 0; i < nPot; i++)
        {
            if (vMoney[i + 1] > 0)
            {
                mPot.Add(vMoney[i + 1]);
            }
        }
        List<PokerPot> pots = new List<PokerPot>(); // số đơn vị tiền tương ứng với pot.
        for (int i = 0; i < (vMoney.Count - 1 - nPot) / 3; i++)
        {
            pots.Add(new PokerPot(vMoney[nPot + 1 + 3 * i], vMoney[nPot + 1 + 3 * i + 1], vMoney[nPot + 1 + 3 * i + 2]));
        }

        // Fly all pot
        float rate = 1.0f;
        for (int i = 0; i < pots.Count; i++)
        {
            StartCoroutine(mDeck.PlayerFlyChipToCommonPot(pots[i], srv6hPos, rate));
            rate += 0.1f;
        }

        // Once bets are moved to the common pot, every player's currentBlind goes back to 0, so
        // the next round's call amounts count from zero.
        foreach (PokerPlayer pp in mArrPokerPlayer)
        {
            pp.currentBlind = 0;
            Debug.Log("--player poker deal common = " + pp.username + "||" + pp.currentBlind);
        }
    }
    /// <summary>
    /// Reads six-value records of seat, hand type, two cards kept and two cards rejected. A
    /// 12-value list gives two players; each seat's status shows the types label for its hand type.
    /// </summary>
    public IEnumerator MatchDoShowDown(List<int> vCard, float delay)
    {
        yield return new WaitForSeconds(delay);
        int MAX = 6;
        for (int i = 0; i < vCard.Count / MAX; i++)
        {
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
            SetStatusOnAvatar(pos, types[cardType]);
        }
    }
    /// <summary>
    /// Pays each pot in turn, 1 s apart. Every winner gets a flight from the pot and the last
    /// winner's call passes true, so for winners [1, 3] seat 1 gets false and seat 3 gets true.
    /// </summary>
    public IEnumerator PlayerAddKoin(List<SmallPotProto> aPot, float delay)
    {
        yield return new WaitForSeconds(delay);
        foreach (SmallPotProto potResult in aPot)
        {
            int pot = (int)potResult.index;
            List<int> posGetMoney = potResult.aWinnerPosition;
            for (int i = 0; i < posGetMoney.Count; i++)
            {
                if (i == posGetMoney.Count - 1)
                {
                    StartCoroutine(mDeck.PlayerFlyingCommonPotToAvatar(srv6hPos, posGetMoney[i], pot, true, 0.1f));
                }
                else
                {
                    StartCoroutine(mDeck.PlayerFlyingCommonPotToAvatar(srv6hPos, posGetMoney[i], pot, false, 0.1f));
                }
            }
            yield return new WaitForSeconds(1f);
        }
    }
    /// <summary>
    /// vFinalMoney begins with the player count, followed by five values per player. Two players
    /// use values 1 to 10, and the fourth value of each record becomes a bool by comparison with 1.
    /// Each record updates money and balance, adds a win badge when isWin is set, and a koin effect
    /// when winmoney is positive.
    /// </summary>
    public IEnumerator PlayerGetResult(List<long> vFinalMoney, float delay)
    {
        yield return new WaitForSeconds(delay);
        SoundMng.GetInstance().PlaySoundWin();
        
        long userNumber = vFinalMoney[0];
        int MAX = 5;
        List<PokerEndgame> pes = new List<PokerEndgame>();
        for (int i = 0; i < userNumber; i++)
        {
            PokerEndgame pe = new PokerEndgame(vFinalMoney[1 + i * MAX], vFinalMoney[1 + i * MAX + 1], vFinalMoney[1 + i * MAX + 2], vFinalMoney[1 + i * MAX + 3] == 1, vFinalMoney[1 + i * MAX + 4]);
            pes.Add(pe);
        }
        for (int i = 0; i < userNumber; i++)
        {

            UpdatePlayerBalance((int)pes[i].index, pes[i].pokermoney, pes[i].balance);

            if(pes[i].isWin){
                mEffect.AddOnAvatarEffectToPos(srv6hPos, (int)pes[i].index, "stt_thang");
            }

            if (pes[i].winmoney > 0L)
            {
                mEffect.AddKoinEffectToPos(srv6hPos, (int)pes[i].index, pes[i].winmoney);
            }
        }
    }
    /// <summary>
    /// After the result has played out, it clears the deck and raise panel, redraws names, and
    /// pings the server to start the next hand. It shows the waiting message that fits the player
    /// count and clears both auto-action toggles.
    /// </summary>
    public IEnumerator MatchResetGame(float delay)
    {
        yield return new WaitForSeconds(delay);
        mDeck.ResetGame();
        HidePanelRaise();
        dealerPosition = -1;
        foreach (PokerPlayer pp in mArrPokerPlayer)
        {
            SetNameOnAvatar(pp.serverPos);
        }
        BemContext.GetInstance().session.PokerPingToStart();
        if (mArrPokerPlayer.Count > 1)
        {
            AddTopMessage(poker_wait_next_game);
        }
        else
        {
            AddTopMessage(poker_wait_player_to_play_next_game);
        }
        actionCallAnyChecked = false;
        mActionBtnGroup.ChangeBgrButton(GROUP_WAITING, ACTION_CALL_ANY, "btn_uncheck");
        actionCheckOrFoldChecked = false;
        mActionBtnGroup.ChangeBgrButton(GROUP_WAITING, ACTION_CHECK_OR_FOLD, "btn_uncheck");
    }
    /// <summary>
    /// Runs the end-of-hand steps one after another by adding delays: common cards, show-down,
    /// chips to pot, pot payouts, final money, then reset. With every part present and two pots,
    /// they start at 0, 2, 4, 6 and 9 s. Reset follows at 12 s and queued events replay from 10 s.
    /// Payouts get one second per pot plus one.
    /// </summary>
    public void MatchEndGame(List<int> vComCard, List<int> vCard, List<long> vMoney, List<SmallPotProto> vUser, List<long> vFinalMoney)
    {
        mActionBtnGroup.SetActiveGroup(GROUP_NONE);
        float delay = 0;
        if(vComCard != null && vComCard.Count > 0) {
            StartCoroutine(MatchDeallCommonCards(vComCard,delay));
            delay += 2f;
        }
        if (vCard != null && vCard.Count > 0)
        {
            StartCoroutine(MatchDoShowDown(vCard,delay));
            delay += 2f;
        }
        if (vMoney.Count > 0)
        {
            StartCoroutine(ChipToCommonPot(vMoney,delay));
            delay += 2f;
        }
        if (vUser.Count > 0)
        {
            StartCoroutine(PlayerAddKoin(vUser,delay));
            delay += vUser.Count + 1;
        }
        if (vFinalMoney.Count > 0)
        {
            StartCoroutine(PlayerGetResult(vFinalMoney,delay));
            delay += 2f;
        }
        mMePlaying = false;
        StartCoroutine(MatchResetGame(delay + 1.0f));
        StartCoroutine(DoActionQueue(delay - 1.0f));
    }

    public IEnumerator PokerPlayerReBuyIn(long pos, long buyin){
        countBuyIn ++;
        yield return new WaitForSeconds(3 + 2 * countBuyIn);
        foreach (PokerPlayer pp in mArrPokerPlayer)
        {
            if(pp.serverPos == pos) {
                AddTopMessage(pp.screenName + " tự động mua vào " + buyin + " koin");
                // rebuy
                pp.pokerMoney = buyin;
                // Show avatar
                GameObject goAvt = GameObject.Find(PREFIX_AVATAR + pos);
                if (goAvt != null)
                {
                    
                    AvatarPokerScript avtScript = goAvt.GetComponent<AvatarPokerScript>();
                    avtScript.setStatus(AvatarPokerScript.STATUS_NORMAL);
                    avtScript.SetAvatarInfo(pp.serverPos, pp.screenName, pp.username, pp.avatarName, pp.pokerMoney);
                }
                // Nếu là me thì zoom k cần restart
                if (IsMe(pp.username))
                {
                    ChangeAlpha(avt6h, 0f);
                    AvatarPokerScript avtScript = goAvt.GetComponent<AvatarPokerScript>();
                    avtScript.setStatus(AvatarPokerScript.STATUS_DEPTH_HIDDEN);
                    AvatarScript avtSc = goMyAVatar.GetComponent<AvatarScript>();
                    avtSc.SetAvatarInfo(pp.serverPos, pp.screenName, pp.username, pp.avatarName, pp.pokerMoney);
                }
            }
        }
    }
    /// <summary>
    /// Clears onQueue before replaying, so the replayed events reach their handlers instead of
    /// being queued again. Events are handled in arrival order, 0.2 s apart, each removed after it
    /// is dispatched.
    /// </summary>
    public IEnumerator DoActionQueue(float delay)
    {
        yield return new WaitForSeconds(delay);
        Debug.Log("-----------------Do Action QUEUE SIZE =" + eventsQueue.Count);
        onQueue = false;
        while (eventsQueue.Count > 0)
        {
            Debug.Log("Action Queue = " + eventsQueue[0].eventId);
            OnDispatch(eventsQueue[0]);
            eventsQueue.RemoveAt(0);
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// Tweens a GameObject's alpha to tAlpha over 0.3 s, starting from its current value. If no
    /// TweenAlpha exists yet, one is added starting at 1; a target of 1 then needs no tween and
    /// returns at once.
    /// </summary>
    public static void ChangeAlpha(GameObject go, float tAlpha)
    {
        TweenAlpha alpha = go.GetComponent<TweenAlpha>();
        if (!alpha)
        {
            alpha = go.AddComponent<TweenAlpha>();
            alpha.from = 1.0f;
            if (tAlpha == 1.0f)
            {
                return;
            }
        }
        alpha.from = alpha.value;
        alpha.to = tAlpha;
        alpha.duration = 0.3f;
        alpha.PlayForward();
    }

    

    /// <summary>
    /// Routes server events by id. While onQueue is set, every event except id 8 is saved for
    /// DoActionQueue, so a player leaving is still handled during the result animation.
    /// base.OnDispatch runs first for every event that is not queued.
    /// </summary>
    public override void OnDispatch(KEvent kEvent)
    {
        if (onQueue == true && kEvent.eventId != 8)
        {
            eventsQueue.Add(kEvent);
            return;
        }
        base.OnDispatch(kEvent);
        switch (kEvent.eventId)
        {
            case 0x166:
                    {
                        isUpdateState = true;
                        CommonVectorValue cm = (CommonVectorValue)kEvent.dataObject;
                        List<long> lstUpdate = cm.lstIntValue;
                        // The list holds -1-terminated groups, each a seat followed by that seat's
                        // card ids, stored at that seat's index. For [2, 10, 11, -1, 4, 30, -1],
                        // seat 2 is rebuilt with cards 10 and 11 and seat 4 with card 30. Seats
                        // must be 0 to 4, and values after the last -1 are dropped. Each rebuilt
                        // seat first gets a card with id -1, then the listed ones.
                        List<long>[] updateList = new List<long>[5];
                        for (int i = 0; i < 5; i++)
                        {
                            updateList[i] = new List<long>();
                        }
                        List<long> updateListTmp = new List<long>();
                        for (int i = 0; i < lstUpdate.Count; i++)
                        {
                            int posCard = (int)lstUpdate[i];
                            if (posCard == -1)
                            {
                                updateList[(int)updateListTmp[0]] = updateListTmp;
                                updateListTmp = new List<long>();
                            }
                            else
                            {
                                updateListTmp.Add(lstUpdate[i]);
                            }
                        }

                        foreach (List<long> lstC in updateList)
                        {
                            if (lstC.Count > 0)
                            {
                                int svPos = (int)lstC[0];
                                mDeck.ClearCard(svPos);
                                mDeck.PlayerInitCards(srv6hPos, svPos, false, -1);
                                for (int i = 1; i < lstC.Count; i++)
                                {
                                    mDeck.PlayerInitCards(srv6hPos, svPos, false, (int)lstC[i]);
                                }
                            }


                        }

                    }
                break;
            case 0x159:
                {
                    CommonString chi = (CommonString)kEvent.dataObject;
                    string help = chi.value;
                    Debug.Log("Help=" + help);
                    ShowGameHelpBox(help);
                }
                break;
            // The first value is the seat and the second the new stack; the rebuy message and
            // avatar refresh wait in PokerPlayerReBuyIn.
            case 274:
                {
                    CommonVectorValue cm = (CommonVectorValue)kEvent.dataObject;
                    List<long> lstBuyin = cm.lstIntValue;
                    long posBuyin = lstBuyin[0];
                    long poket = lstBuyin[1];
                    StartCoroutine(PokerPlayerReBuyIn(posBuyin, poket));
                }
                
                break;
            case 273://onget result
                {
                    // Sets onQueue before the end-game sequence, so events that arrive during it
                    // wait in eventsQueue until DoActionQueue.
                    onQueue = true;
                    ListSmallPotProto result = (ListSmallPotProto)kEvent.dataObject;
                    List<long> vMoney = result.aPotMoney;//pot1 | pot1koin | pot2 | 
                    List<long> vFinalMoney = result.aUserMoney;
                    List<SmallPotProto> vPot = result.aPots;//thong tin pot |--pos1--pos2|
                    List<int> aShowDown = result.aShowDown;
                    List<int> vCommonCard = result.communityCard;
                    StopAllAvatarRunTime();
                    MatchEndGame(vCommonCard, aShowDown, vMoney, vPot, vFinalMoney);
                } break;

            // Common cards and chip movements start at once, and a second later the local user's
            // best five cards are highlighted.
            case 271:
                {
                    CommonPokerProto result = (CommonPokerProto)kEvent.dataObject;
                    List<int> aCard = result.aCard;
                    List<long> aMoney = result.aMoney;
                    StartCoroutine(MatchDeallCommonCards(aCard, 0));
                    StartCoroutine(ChipToCommonPot(aMoney, 0));
                    StartCoroutine(GetCardTypeOnDealCommon(1.0f));
                    
                } break;
            case 270:
                {
                    // Values are next seat, action flag, minimum and maximum raise. If the minimum
                    // is above the maximum, both become the maximum, so 5000 and 3000 turn into
                    // 3000 and 3000. Only the local user gets the play buttons, labelled check
                    // when the flag is 0 and call otherwise.
                    CommonVectorValue pokerChangeTurn = (CommonVectorValue)kEvent.dataObject;
                    List<long> lstPlayTurn = pokerChangeTurn.lstIntValue;
                    int nextPlayPos = (int)lstPlayTurn[0];
                    int nextAction = (int)lstPlayTurn[1];
                    minTo = lstPlayTurn[2];
                    maxTo = lstPlayTurn[3];
                    if (minTo > maxTo)
                    {
                        minTo = maxTo;
                    }

                    StopAllAvatarRunTime();
                    StartAvatarRunTime(nextPlayPos);
                    if (IsMe(GetPlayerUsername(nextPlayPos)))
                    {
                        iMyAction = nextAction;
                        if (iMyAction == 0)
                        {
                            mActionBtnGroup.ChangeActionLabel(GROUP_PLAY, ACTION_CHECK_OR_CALL, TXT_ACTION_CHECK);
                        }
                        else
                        {
                            mActionBtnGroup.ChangeActionLabel(GROUP_PLAY, ACTION_CHECK_OR_CALL, TXT_ACTION_CALL);
                        }
                        mActionBtnGroup.SetActiveGroup(GROUP_PLAY);
                    }
                    else
                    {
                        mActionBtnGroup.SetActiveGroup(GROUP_NONE);
                    }
                } break;
            case 269:
                {

                    Debug.Log("EVENT_POKER_DEAL");
                    xitoType.SetActive(false);
                    // Starts a hand: it clears all cards and opens the choose-card popup with the
                    // user's dealt cards. It applies blind and stack updates, shows the common
                    // pot, and sets mMePlaying if the user is dealt in. Every player is then
                    // marked playing, made fully visible and given a TIME_CHOOSE_CARD timer.
                    DealHoleCards hcProto = (DealHoleCards)kEvent.dataObject;
                    long smallBlind = hcProto.smallBlind;
                    long bigBlind = hcProto.bigBlind;
                    int dealerPos = hcProto.dealerPosition;
                    int smallBlindPos = (int)hcProto.smallBlindPos;
                    List<long> bigBlindPos = hcProto.bigBlindPos;
                    List<int> cards = hcProto.cards;
                    List<int> listUser = hcProto.listUser;

                    arrCardChoose = cards;
                    Debug.Log("---------------- card 1 : " + cards[0] + "----------------- card2 " + cards[1]);
                    mDeck.ClearCard();
                    GameObject goUiRoot = GameObject.Find("UI Root");
                    if (goUiRoot == null)
                        return;
                    UnityEngine.Object popupChooseCardPrefab = (GameObject)Resources.Load("PanelChooseCard", typeof(GameObject));
                    GameObject popupChooseCard = (GameObject)NGUITools.AddChild(goUiRoot, (GameObject)popupChooseCardPrefab);
                    scriptPnlChooseCard = popupChooseCard.GetComponent<PanelChooseCard>();
                    scriptPnlChooseCard.setCard(cards);
                    scriptPnlChooseCard.mScence = this;

                    // blind update
                    for(int i=0; i < bigBlindPos.Count - 1; i += 3){
                        int svPos = (int)bigBlindPos[i];
                        long blind = bigBlindPos[i + 1];
                        long money = bigBlindPos[i + 2];

                        PokerPlayer player = GetPlayer(svPos);
                        player.pokerMoney = money;
                        // update ui
                        if (IsMe(player.username))
                        {
                            AvatarScript avtSc = goMyAVatar.GetComponent<AvatarScript>();
                            avtSc.SetKoin(money);
                            avtSc.SetNameOnAvatar();
                        }
                        else
                        {
                            AvatarPokerScript avtSc = getAvatarScript(svPos);
                            if (avtSc)
                            {
                                avtSc.SetKoin(money);
                                avtSc.SetNameOnAvatar(true);
                            }
                        }

                    }
                    // update common pot koid
                    mDeck.xitoPot.SetActive(true);
                    long commonKoin = bigBlindPos[bigBlindPos.Count - 1];
                    mDeck.setBoardKoin(commonKoin);
                    
                    for(int i=0 ;i < listUser.Count; i++){
                       
                        for (int j = 0; j < mArrPokerPlayer.Count; j++)
                        {
                            if (((PokerPlayer)mArrPokerPlayer[j]).serverPos == listUser[i])
                            {
                                if (IsMe(((PokerPlayer)mArrPokerPlayer[j]).username))
                                {
                                    mMePlaying = true;
                                }
                            }
                        }
                    }
                    // Register-to-leave is turned on for the hand; event 14 turns it off again.
                    mNeedToRegisterLeaveTable = true;

                    // match avatar 
                    foreach(PokerPlayer pp in mArrPokerPlayer){
                        pp.isPlaying = true;
                        int svPos = pp.serverPos;

                        string username = GetPlayerUsername(svPos);
                        if (!IsMe(username))
                        {
                            GameObject goAvatar = GameObject.Find(PREFIX_AVATAR + svPos);
                            ChangeAlpha(goAvatar, 1.0f);
                            AvatarPokerScript avatarScript = getAvatarScript(svPos);
                            if (avatarScript)
                            {
                                avatarScript.SetTotalTimeRun(TIME_CHOOSE_CARD);
                                avatarScript.RunTimeCicle();
                            }
                        }
                        else
                        {
                            AvatarScript avatarScript = goMyAVatar.GetComponent<AvatarScript>();
                            avatarScript.SetTotalTimeRun(TIME_CHOOSE_CARD);
                            avatarScript.RunTimeCicle();
                            ChangeAlpha(goMyAVatar, 1.0f);
                        }


                    }

                } break;
            case 141:
                {
                    CommonVectorValue cm = (CommonVectorValue)kEvent.dataObject;
                    List<string> arrUsername = cm.lstStringValue;
                    List<long> arrKoin = cm.lstIntValue;
                    List<ActionItem> arrActionItem = new List<ActionItem>();

                    // Usernames come in pairs of username and screen name, with arrKoin running
                    // parallel by player. The list stops after 10 players, or earlier if a name
                    // pair runs out.
                    int maxInviteNumber = 10;
                    for (int i = 0; i < arrKoin.Count; i++)
                    {
                        if (i * 2 >= arrUsername.Count)
                        {
                            break;
                        }
                        string username = arrUsername[i * 2];
                        string screenName = arrUsername[i * 2 + 1];
                        if (screenName == null || screenName == string.Empty)
                        {
                            screenName = username;
                        }
                        long balance = arrKoin[i];
                        string text = string.Format("{0} - Koin: {1}", screenName, RallatorUtil.FormatCurrencyAndRoundUp(balance));
                        ActionItem actionItem = new ActionItem(-1, text, username);
                        arrActionItem.Add(actionItem);
                        if (i >= maxInviteNumber - 1)
                        {
                            break;
                        }

                    }
                    if (arrActionItem.Count > 0)
                    {
                        GameObject goUIRoot = GameObject.Find("UI Root");
                        if (goUIRoot == null)
                        {
                            return;
                        }


                        UnityEngine.Object objectPrefab = (GameObject)Resources.Load("PanelSelection", typeof(GameObject));
                        GameObject objActionSelection = (GameObject)NGUITools.AddChild(goUIRoot, (GameObject)objectPrefab);

                        PanelSelection panelSelection = objActionSelection.GetComponent<PanelSelection>();
                        panelSelection.mSelectionItemClick = SelectionInviteClick;
                        panelSelection.SetListActionItem("Mời chơi", arrActionItem);
                    }
                    else
                    {
                        ShowToastMessage("Không có người chơi rảnh");
                    }

                }
                break;
            case 268:
                PokerBuyIn((GambPlayer)kEvent.dataObject);
                break;

            case 267:
                {
                    Debug.Log("SERVICE_POKER_STAND_UP onscene 9");
                    CommonVectorValue standUpRsp = (CommonVectorValue)kEvent.dataObject;
                    List<string> lstStr = standUpRsp.lstStringValue;
                    string Uname = lstStr[0];
                    PokerPlayerStandUp(Uname);
                    if (IsMe(Uname))
                    {
                        mMePlaying = false;
                    }

                } break;

            case 16:
                {
                    CommonVectorValue chatmsg = (CommonVectorValue)kEvent.dataObject;
                    List<string> top = chatmsg.lstStringValue;
                    string un = top[0];
                    string msg = top[1];
                    int svPos = GetServerPositionFromUsername(un);
                    Debug.Log("-------srv 6h pos = " + srv6hPos + "|" + svPos);
                    // Chat from someone not seated (server position -1) is dropped.
                    if (mEffect != null && svPos != -1)
                    {
                        mEffect.AddChatToPos(srv6hPos, svPos, msg);
                    }
                }
                break;

            case 7:
                {
                    JoinTableResponse joinTableRsp = (JoinTableResponse)kEvent.dataObject;
                    ArrayList arrPlayers = TablesPokerScene.ParseListPlayer(joinTableRsp);
                    // mGamePlaying is recomputed from the players already present before the
                    // newcomer is added. If a hand is running, the newcomer's seat is marked as
                    // waiting and shown at half alpha.
                    foreach (BasePlayer bp in mArrPokerPlayer)
                    {
                        if (bp.isPlaying)
                        {
                            mGamePlaying = true;
                        }
                    }
                    if (arrPlayers.Count > 0)
                    {
                        PokerPlayer bp = (PokerPlayer)arrPlayers[0];
                        GameObject goAvatar = GameObject.Find(PREFIX_AVATAR + bp.serverPos);
                        PlayerJoin(bp);
                        if (mGamePlaying)
                        {
                            AvatarPokerScript aps = getAvatarScript(bp.serverPos);
                            if (aps != null)
                            {
                                aps.SetStatus("Đang chờ");
                            }
                            ChangeAlpha(goAvatar, 0.5f);
                            Debug.Log("Change alpha di ma ======================");
                        }


                    }
                    break;
                }
            
            case 8: // member exit table.
                {
                    CommonVectorValue quitTableRsp = (CommonVectorValue)kEvent.dataObject;
                    List<string> lstStr = quitTableRsp.lstStringValue;
                    List<long> lstInt = quitTableRsp.lstIntValue;
                    string quitUsername = lstStr[0];
                    
                    if (IsMe(quitUsername))
                    {
                        Application.LoadLevel("ScenePokerTables");
                    }
                    else
                    {
                        // Only the first matching player is removed, and the loop stops right
                        // away, since removing from the list while a foreach runs over it would
                        // break the enumeration.
                        foreach (PokerPlayer player in mArrPokerPlayer)
                        {
                            if (player.username == quitUsername)
                            {
                                PlayerLeaveTable(player.serverPos);
                                mDeck.ClearCard(player.serverPos);
                                mArrPokerPlayer.Remove(player);
                                break;
                            }
                        }
                    }
                   
                    break;
                }
            case 277:
                {
                    // The single value is the seat that checked; it gets the check label and its
                    // timer stops, and the local user's buttons go away.
                    CommonVectorValue cm = (CommonVectorValue)kEvent.dataObject;
                    List<long> lstN = cm.lstIntValue;
                    int sPos = (int)lstN[0];

                    PokerPlayer player = GetPlayer(sPos);
                    AvatarPokerScript avatarScript = getAvatarScript(sPos);
                    if (avatarScript != null)
                    {
                        avatarScript.SetStatus(TXT_ACTION_CHECK);
                    }
                    StopAvatarRunTime(sPos);

                    String u = GetPlayerUsername(sPos);
                    if (IsMe(u))
                    {
                        mActionBtnGroup.SetActiveGroup(GROUP_NONE);
                    }

                    break;
                }
            case 278:
                {
                    // Values are seat, new stack, new board total and the seat's bet. The bet is
                    // shown in the status and flown to the seat's pot, the stack on the avatar,
                    // and the total on the board.
                    CommonVectorValue cm = (CommonVectorValue)kEvent.dataObject;
                    List<long> lstN = cm.lstIntValue;
                    int sPos = (int)lstN[0];
                    long newPocket = lstN[1];
                    long newPot = lstN[2];
                    long newBl = lstN[3];
                    PokerPlayer player = GetPlayer(sPos);
                    if (IsMe(player.username))
                    {
                        AvatarScript avatarScript = goMyAVatar.GetComponent<AvatarScript>();
                        if (avatarScript)
                        {
                            avatarScript.SetStatus("Tố " + RallatorUtil.FormatCurrencyAndRoundUp(newBl,1000));
                            avatarScript.SetKoin(newPocket);
                        }
                    }
                    else
                    {
                        AvatarPokerScript avatarScript = getAvatarScript(sPos);
                        if (avatarScript)
                        {
                            avatarScript.SetStatus("Tố " + RallatorUtil.FormatCurrencyAndRoundUp(newBl, 1000));
                            avatarScript.SetKoin(newPocket);
                        }
                    }

                    StopAvatarRunTime(sPos);
                    String u = GetPlayerUsername(sPos);
                    StartCoroutine(mDeck.PlayerFlyChipToIndividualPot(srv6hPos, sPos, newBl));
                    mDeck.setBoardKoin(newPot);
                    if (IsMe(u))
                    {
                        // update button
                        mActionBtnGroup.SetActiveGroup(GROUP_NONE);
                    }
                        break;
                }
            case 275:
                 {
                    CommonVectorValue cm = (CommonVectorValue)kEvent.dataObject;
                    // Values are read in a different order than in event 278. lstN[1] goes to the
                    // avatar's koin, lstN[3] to the status and chip flight, and lstN[2] to the
                    // board total.
                    List<long> lstN = cm.lstIntValue;
                    int sPos = (int)lstN[0];
                    long newBl = lstN[1];
                    long newPocket = lstN[2];
                    long newPot = lstN[3];
                     PokerPlayer player = GetPlayer(sPos);
                     if (IsMe(player.username))
                     {
                         AvatarScript avatarScript = goMyAVatar.GetComponent<AvatarScript>();
                         if (avatarScript)
                         {
                             avatarScript.SetStatus("Theo " + RallatorUtil.FormatCurrencyAndRoundUp(newPot, 1000));
                             avatarScript.SetKoin(newBl);
                         }
                     }
                     else
                     {
                         AvatarPokerScript avatarScript = getAvatarScript(sPos);
                         if (avatarScript)
                         {
                             avatarScript.SetStatus("Theo " + RallatorUtil.FormatCurrencyAndRoundUp(newPot, 1000));
                             avatarScript.SetKoin(newBl);
                         }
                     }
                   
                    StartCoroutine(mDeck.PlayerFlyChipToIndividualPot(srv6hPos, sPos, newPot));
                    mDeck.setBoardKoin(newPocket);
                    String u = GetPlayerUsername(sPos);
                    if (IsMe(u))
                    {
                        // update button
                        mActionBtnGroup.SetActiveGroup(GROUP_NONE);
                    }
                        break;
                }
            case 353:
                {
                    if((bool)scriptPnlChooseCard){
                         scriptPnlChooseCard.ButtonCloseClick();   
                    }
                    // Values are seat and chosen card. With dealt cards [12, 40] and a choice of
                    // 40, cardIdHide becomes 12. The local seat gets that card placed with the
                    // flag true, other seats get a card with id -1, and then the chosen card is
                    // added.
                    CommonVectorValue cm = (CommonVectorValue)kEvent.dataObject;
                    List<long> lstU = cm.lstIntValue;
                    int pos = (int)lstU[0];
                    int value = (int)lstU[1];
                    string user = GetPlayerUsername(pos);
                    if (IsMe(user))
                    {
                         AvatarScript avatarScript = goMyAVatar.GetComponent<AvatarScript>();
                         avatarScript.StopTimeCircle();
                    }
                    else
                    {
                        GameObject goAvatar = GameObject.Find(PREFIX_AVATAR + pos);
                        if (null != goAvatar)
                        {
                            AvatarPokerScript avtScript = goAvatar.GetComponent<AvatarPokerScript>();
                            if (avtScript)
                            {
                                avtScript.StopTimeCircle();
                            }
                        }

                    }
                    foreach(int c in arrCardChoose){
                        if(c != value ){
                            cardIdHide = c;
                        }
                    }

                    if(IsMe(user)){
                        mDeck.PlayerInitCards(srv6hPos , pos, true, cardIdHide);
                    }else{
                        mDeck.PlayerInitCards(srv6hPos, pos, false, -1);
                    }
                    mDeck.PlayerInitCards(srv6hPos , pos, false, value);
                break;
                }
            case 276:
                {
                    // Values are seat and remaining koin. A folded seat is dimmed to half alpha
                    // and labelled; for the local user only the separate avatar is dimmed and
                    // labelled.
                    CommonVectorValue cm = (CommonVectorValue)kEvent.dataObject;
                    List<long> lstU = cm.lstIntValue;
                    int pos = (int)lstU[0];
                    long koin = lstU[1];

                    PokerPlayer player = GetPlayer(pos);
                    if (!IsMe(player.username))
                    {
                        GameObject goAvatar = GameObject.Find(PREFIX_AVATAR + pos);
                        ChangeAlpha(goAvatar, 0.5f);
                        AvatarPokerScript avatarScript = getAvatarScript(pos);
                        if (avatarScript)
                        {
                            avatarScript.SetStatus("Úp bài");
                            avatarScript.SetKoin(koin);
                        }
                    }
                    else
                    {
                        ChangeAlpha(goMyAVatar, 0.5f);
                        AvatarScript avatarScript = goMyAVatar.GetComponent<AvatarScript>();
                        avatarScript.SetStatus("Úp bài");
                    }

                    break;
                }
             case 0x13:
                {

                    // Names are redrawn on the avatars of players still in the hand, on the
                    // separate avatar for the local user.
                    foreach (PokerPlayer player in mArrPokerPlayer)
                    {
                        if (IsMe(player.username))
                        {
                            AvatarScript script = goMyAVatar.GetComponent<AvatarScript>();
                            if (player.isPlaying)
                            {
                                script.SetNameOnAvatar();
                            }
                        }
                        else
                        {
                            AvatarPokerScript script = getAvatarScript(player.serverPos);
                            if (player.isPlaying && script)
                            {
                                script.SetNameOnAvatar();
                            }
                        }
                    }


                    CommonVectorValue cm = (CommonVectorValue)kEvent.dataObject;
                    List<long> lstN = cm.lstIntValue;
                    // Lam lai cac quan bai theo tung sever pos
                    for (int i = 0; i < lstN.Count; i += 2)
                    {
                        int svPos = (int)lstN[i];
                        int cardValue = (int)lstN[i + 1];
                        mDeck.PlayerInitCards(srv6hPos, svPos, false, cardValue);

                        List<int> lstIdx = new List<int>();
                        List<GameObject> lstGoCards = (List<GameObject>)mDeck.htbListCard[(int)svPos];
                        foreach (GameObject goC in lstGoCards)
                        {
                            CardScript cs = goC.GetComponent<CardScript>();
                            lstIdx.Add(cs.cardId);
                        }

                    }
                    break;
                }




            case 14:
                {
                    // Final result: clears rebuy counting, the choose-card popup, the playing
                    // flags, leave registration and timers, then runs ShowGameResult.
                    countBuyIn = 0;
                     if((bool)scriptPnlChooseCard){
                         scriptPnlChooseCard.ButtonCloseClick();   
                    }
                    mGamePlaying = false;
                    mMePlaying = false;
                    mNeedToRegisterLeaveTable = false;
                    StopAllAvatarRunTime();
                    GambResultResponse resultRsp = (GambResultResponse)kEvent.dataObject;
                    List<GambPlayerResult> lstPlayerResult = resultRsp.lstResult;
                    StartCoroutine(ShowGameResult(lstPlayerResult));
                    
                    break;
                }
        }
    }

    /// <summary>
    /// Positions are in a 640-unit-high space whose width scales with the camera aspect, with slot
    /// 0 at the bottom, 1 left, 2 and 3 top, and 4 right. At 16:9 the width is about 1137.8 and the
    /// padding about 139.3. Slot 0 is at y -170, slot 1 at x about -488.9, slots 2 and 3 at x about
    /// ±208.9 with y 220, and slot 4 at x about 468.9. Any other slot gives (0, 0).
    /// </summary>
    public Vector2 getPosOnScreenBySittingPos(int sittingPos)
    {

        float screenHeight = 640f;

        float screenWith = 640f * UICamera.mainCamera.aspect;

        float avatarHeight = 160f;

        float avatarWidth = 120f;

        float avatarPadding = (screenWith - 240f - avatarWidth * 4) / 3f;

        int posTableY = 70;

        Vector2 pos = new Vector2(0, 0);
        if (sittingPos == 0)
        {
            pos.x = 0; // center

            pos.y = -(screenHeight - posTableY - screenHeight / 2f - avatarHeight / 2f);// bottom
        }
        else if (sittingPos == 1)
        {
            pos.x = -(screenWith - PADDING_TOP - screenWith / 2f - avatarWidth / 2f); // left
            pos.y = 0;
        }
        else if (sittingPos == 2)
        {
            pos.x = -avatarPadding / 2f - avatarPadding;

            pos.y = screenHeight - PADDING_TOP - screenHeight / 2f - avatarHeight / 2f;// top

        }
        else if (sittingPos == 3)
        {
            pos.x = avatarPadding / 2f + avatarPadding;

            pos.y = screenHeight - PADDING_TOP - screenHeight / 2f - avatarHeight / 2f;// top

        }
        else if (sittingPos == 4)
        {
            pos.x = screenWith - PADDING_TOP - screenWith / 2f - avatarWidth / 2f -20;

            pos.y = 0;// right

        }

        return pos;
    }
    /// <summary>
    /// Unknown codes, including the blind codes, give an empty label.
    /// </summary>
    public string GetActionName(int action)
    {
        switch (action)
        {
            case ACT_CHECK: return TXT_ACTION_CHECK;
            case ACT_CALL: return TXT_ACTION_CALL;
            case ACT_BET: return TXT_ACTION_BET;
            case ACT_RAISE: return TXT_ACTION_RAISE;
            case ACT_FOLD: return TXT_ACTION_FOLD;
        }
        return string.Empty;
    }
    /// <summary>
    /// Once the local user holds at least five cards, PokerData.findMaxType returns the hand type
    /// first, followed by the cards that make it. The list without its first value goes to
    /// SetMyCardSelected, so [4, 10, 11, 12, 13, 14] marks five cards.
    /// </summary>
    public IEnumerator GetCardTypeOnDealCommon(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (srv6hPos != -1)
        {
            List<int> lstCards = mDeck.GetLstMyCard(srv6hPos);
            foreach(int i in lstCards){
                Debug.Log("my card =" + i);
            }
            bool get = true;
            if (lstCards.Count >= 5 && get)
            {
                List<int> mResult = PokerData.findMaxType(lstCards);
                
                List<int> mCards = mResult.GetRange(1, mResult.Count - 1);
                Debug.Log("resuld count =" + mResult.Count +" - type= "+ mResult[0]);
                

                mDeck.SetMyCardSelected(srv6hPos, mCards);
            }
        }
    }

    /// <summary>
    /// Sends the picked card id to the server through the session.
    /// </summary>
    public void chooseCard (int cardId){
        BemContext.GetInstance().session.xitoChooseCard(cardId);
    }
    /// <summary>
    /// Adds the player to the shared list and draws them on their seat avatar.
    /// </summary>
    private void PlayerJoin(PokerPlayer bp)
    {
        mArrPokerPlayer.Add(bp);

        ShowInfoOnAvatar(bp);
    }

}
