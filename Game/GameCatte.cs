/*
 * Runs a five-seat card table scene on top of GambCommon and keeps it in step with server events.
 * Start builds the avatars. SetupLayoutPoker then reads the player list and blind from StaticData,
 * finds the local seat (srv6hPos) and rotates each server seat into a client seat. It also creates
 * the action-button, deck (mDeck), hand (mCard6h) and effect (mEffect) panels and restores any
 * cards already on the table. After setup, OnDispatch turns each server event into changes to
 * mArrPlayer, the deck, the hand, the avatars and the active button group. ButtonActionClick only
 * sends requests through the session, and the screen changes when the matching event comes back.
 * While onQueue is set, events are held in eventsQueue until DoActionQueue replays them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Table scene for one game type: lays out five seats, mirrors server card and turn events onto the
/// deck, hand and avatars, and drives the action buttons from the local player's role and turn.
/// </summary>
public class GameCatte : GambCommon
{
    private const int DEPTH_CARD_6h = 10;
    /// <summary>
    /// Effects sit one layer above the hand panel (11 over 10), so effect animations draw over the
    /// local cards. The deck panel uses depth 1 and the action buttons 20, so the buttons stay
    /// above everything else.
    /// </summary>
    private const int DEPTH_EFFECT = DEPTH_CARD_6h + 1;
    /// <summary>
    /// Box id passed to ShowConfirmBox and checked again in ConfirmBoxClose, so only a "yes" on the
    /// leave-table box actually leaves.
    /// </summary>
    private const int BOX_CONFIRM_QUIT = 1;

    private const int DEPTH_ACTION_PANEL = 20;

    /// <summary>
    /// The local player's draggable hand. ButtonActionClick reads the selected card from it, and
    /// mDeck is given its card-position and destroy methods as delegates.
    /// </summary>
    protected CardDragDropScript mCard6h;
    /// <summary>
    /// True while a round runs on the table, whether or not the local player is in it. It chooses
    /// the start or ready buttons at setup and the new-host handling on leave events.
    /// </summary>
    protected bool mGamePlaying;
    /// <summary>
    /// True only while the local player is in a round: set on EVENT_GAME_STARTED and cleared on
    /// fold, end of game or result. ProcessRequestLeaveTable asks for confirmation only while it is
    /// set.
    /// </summary>
    protected bool mMePlaying;
    protected bool mQuickPlay = false;
    protected EffectPokerPanel mEffect;

    /// <summary>
    /// Button ids registered in CreateActionGroup and told apart by buttonId in ButtonActionClick.
    /// Each id must stay unique across all groups.
    /// </summary>
    private const int ACTION_START = 1;
    private const int ACTION_READY = 2;
    private const int ACTION_NOT_READY = 3;
    private const int ACTION_DONE_GAME = 4;
    private const int ACTION_DANH = 5;
    private const int ACTION_THIEP = 6;
    private const int ACTION_SETTING = 7;

    /// <summary>
    /// Group ids for mActionBtnGroup.SetActiveGroup. CreateActionGroup does not register
    /// GROUP_NONE; it is activated whenever the local player should have no move to make.
    /// </summary>
    private const int GROUP_NONE = -1;
    private const int GROUP_START = 111;
    private const int GROUP_READY = 1;
    private const int GROUP_NOT_READY = 2;
    private const int GROUP_END_GAME = 4;
    private const int GROUP_DROP = 5;
    protected ActionButtonGroup mActionBtnGroup;

    protected System.Collections.Hashtable mapServerPosToClientPos = new System.Collections.Hashtable();
    protected System.Collections.Hashtable mapClientPosToAvatar = new System.Collections.Hashtable();
    protected System.Collections.Hashtable mapClientPosToInvite = new System.Collections.Hashtable();
    protected string mHostName = string.Empty;

    //----
    protected System.Collections.ArrayList mArrPlayer;

    public bool actionRaiseIsBet = false;
    public bool actionRaiseOrBetIsOk = false;
    public bool actionCallIsCheck = false;

    public bool onRaiseIsAllIn = false;

    public long minRaise;
    public GameObject goMyAVatar;
    public GameObject xitoType;
    public bool actionCheckOrFoldChecked = false;
    public bool actionCallAnyChecked = false;
    /// <summary>
    /// Server seat of the local player, or -1 when only watching. Every seat rotation and every
    /// mEffect call passes it, so it must be set before avatars are laid out.
    /// </summary>
    public int srv6hPos = 0;
    /// <summary>
    /// Client seat of the local player after rotation; GetTblPs maps srv6hPos itself to 0.
    /// </summary>
    public const int POS_6H = 0;

    /// <summary>
    /// Subtracted in the top-seat and side-seat formulas of getPosOnScreenBySittingPos.
    /// </summary>
    public int PADDING_TOP = 20;//the top space
    public int PADDING_LEFT = 10;
    public int PADDING_RIGHT = 10;
    /// <summary>
    /// Avatar objects are named this prefix plus a seat index, and every lookup uses
    /// GameObject.Find with a server seat. Changing it here changes every lookup.
    /// </summary>
    public string PREFIX_AVATAR = "Avatar_";
    /// <summary>
    /// Seconds for a turn timer. Start replaces it from StaticData.timeTurn and
    /// EVENT_SET_QUICK_PLAY replaces it with the server's value.
    /// </summary>
    public float TIME_TURN = 30; //30 giây

    /// <summary>
    /// While onQueue is true, OnDispatch appends incoming events (except leave-table) to
    /// eventsQueue instead of handling them. DoActionQueue clears the flag and replays the list
    /// oldest first.
    /// </summary>
    public bool onQueue = false;
    public List<KEvent> eventsQueue = new List<KEvent>();

    /// <summary>
    /// Top-bar messages chosen in SetupLayoutPoker and MatchResetGame from the seat state and
    /// player count.
    /// </summary>
    public string poker_wait_next_game = "Ván bài sẽ bắt đầu trong giây lát."; //"Waiting Next Game"
    public string poker_wait_next_game_2 = "Bàn đang chơi. Hãy chờ ít phút."; //"Waiting Next Game 2"
    public string poker_wait_and_sit =  "Hãy chọn vị trí để ngồi xuống bàn chơi."; //"Wait And Sit"
    public string poker_wait_player_to_play_next_game = "Hãy mời người khác vào bàn để ván chơi bắt đầu";
    
    //-----ctrl start pos
    public int dealerPosition = -1;
    protected System.Collections.Hashtable startPosOfAvatar = new System.Collections.Hashtable();
    

    //test
    int iMyAction;
    private GameObject avt6h;
    private bool mTestGame;
    private long mMaxTo = 0;
    private long minNextTo = 0;
    /// <summary>
    /// Created in SetupLayoutPoker. It calls back into this class for avatar screen positions and
    /// into mCard6h for hand positions, so all three must exist before cards are placed.
    /// </summary>
    public CatteDeck mDeck;
    private PanelChooseCard scriptPnlChooseCard;

    private List<int> mLstCardIdToFlip;
    private long minTo;
    private long maxTo;
	/// <summary>
	/// Set in EVENT_XITO_CHOOSE_CARD to the last id in arrCardChoose that differs from the chosen
	/// card. It keeps its previous value when no such id exists.
	/// </summary>
	public int cardIdHide;

	private bool isRegOut =  false;
	private bool isUpdateState = false;

    /// <summary>
    /// Table bet. It starts from StaticData.tableBlind (at least 1000 after setup) and is replaced
    /// by EVENT_SET_BLIND_DONE. UpdateTableInfo shows it, and ClickOnAvatar multiplies it by 400.
    /// </summary>
    private long mBlind = 0;
    public bool isResume = false;
    private int countBuyIn;
    private List<int> arrCardChoose = new List<int>();
    /// <summary>
    /// Server seat the local player last tapped as a sit-down choice; -1 until one is tapped.
    /// </summary>
    private int lastPosition = -1;

    public override void Start()
    {
        // Order matters. initLayouAvatar must create Avatar_0..4 before SetupLayoutPoker, because
        // that method and layoutAvatar find the avatars by name and call GetComponent on them.
        base.Start();
        mHostName = string.Empty;

        initLayouAvatar();
        SetupLayoutPoker();

        //back button
        GameObject goAnchorTL = GameObject.Find("AnchorTopLeft/ButtonMenu");
        GameObject anchorTL = GameObject.Find("AnchorTopLeft");

        GameObject uiRoot = GameObject.Find("UI Root");
        // Without a "UI Root" the game code and turn time below are not set, although the layout
        // above has already run.
        if (uiRoot == null) return;

        BemContext.GetInstance().currentGameCode = "catte";

        // Turn length comes from the table data. Later timers use this value until a quick-play
        // event replaces it.
        TIME_TURN = StaticData.timeTurn;

        Debug.Log("START GAME XITO ");

    }
    public void initStartPosOfAvatar()
    {

    }
    public override void OnConnectSuccess()
    {

    }
    /// <summary>
    /// Creates five AvatarPoker prefabs named Avatar_0..Avatar_4 under PanelAvatar, with each index
    /// as a server seat. They are placed at slots equal to their index for now; layoutAvatar moves
    /// them once the local seat is known. It needs PanelAvatar and the AvatarPoker resource to
    /// exist, or the AddChild call throws.
    /// </summary>
    private void initLayouAvatar()
    {
        Debug.Log("------aspect=" + UICamera.mainCamera.aspect);
        int numPlayer = 5;
        Debug.Log("------aspect=" + numPlayer);
        //create player avatar prefab
        GameObject anchor = GameObject.Find("PanelAvatar");
        Debug.Log("-------- anchor"+anchor);
        UnityEngine.Object objAvt = Resources.Load("AvatarPoker", typeof(UnityEngine.Object));
        for (int i = 0; i < numPlayer; i++)
        {
            GameObject goAvt = null;
            goAvt = NGUITools.AddChild(anchor.gameObject, (GameObject)objAvt);
            goAvt.name = PREFIX_AVATAR + i;
            Vector2 posOnScreen = getPosOnScreenBySittingPos(i);
            AvatarPokerScript avt = goAvt.GetComponent<AvatarPokerScript>();
            avt.SetCallBack(new AvatarPokerCallback(ClickOnAvatar));
            avt.MoveTo(posOnScreen);
        }

    }
    /// <summary>
    /// Builds the whole table from StaticData. It resolves the local seat and host, creates the
    /// panels, wires the delegates between deck, hand and effects, restores cards and picks the
    /// opening message and buttons. layoutAvatar runs only after mDeck exists, because it calls
    /// mDeck.xoayUser.
    /// </summary>
    private void SetupLayoutPoker()
    {
        GameObject uiRoot = GameObject.Find("UI Root");

        GameObject goActionGroup = NGUITools.AddChild(uiRoot);
        goActionGroup.name = "PanelGameAction";
        UIPanel panelActionGroup = goActionGroup.AddComponent<UIPanel>();
        panelActionGroup.depth = DEPTH_ACTION_PANEL;
        // The button group must exist before CreateActionGroup registers groups and before the
        // SetActiveGroup calls at the end of this method.
        mActionBtnGroup = goActionGroup.AddComponent<ActionButtonGroup>();



        // mArrPlayer refers to the same ArrayList as StaticData.listPlayer, not a copy. PlayerJoin
        // and the leave handler therefore change StaticData's list too. Every element is later
        // cast to PokerPlayer, so each must be one.
        mArrPlayer = StaticData.listPlayer;
        mBlind = StaticData.tableBlind;
        // A blind of zero or below falls back to 1000.
        if (mBlind <= 0)
            mBlind = 1000;

        mMaxTo = StaticData.maxTo;

        // Everything below needs a player list. Without one, outside test mode, the deck, hand and
        // effect panels are not created.
        if (mArrPlayer == null && !mTestGame)
        {
            return;
        }
        //create player avatar
        srv6hPos = -1;
        // The local seat comes from the player whose username IsMe matches. The host comes from
        // isHost, and if several are flagged the last one in the list wins.
        if (mArrPlayer != null)
        {
            foreach (BasePlayer bp in mArrPlayer)
            {
                if (IsMe(bp.username))
                {
                    srv6hPos = bp.serverPos;
                }
                if (bp.isHost)
                {
                    mHostName = bp.username;
                }
            }

            if (srv6hPos != -1)
            {
                // Only a seated local player gets client seats. Example: local seat 2, player at
                // seat 0 gives 0 - 2 = -2, plus 5 = 3.
                foreach (BasePlayer bp in mArrPlayer)
                {
                    bp.clientPos = GetTblPs(srv6hPos, bp.serverPos);
                }
            }
        }
        // With no local seat, the player is only watching, so every seat offers sit-down.
        // Otherwise empty seats are hidden.
        if (srv6hPos == -1)
        {
            SetAllAvatarOnSit();
        }
        else
        {
            HideAllAvatar();
        }
        mGamePlaying = false;

        // Registers all button groups. It must run before any SetActiveGroup call, including the
        // ones at the end of this method.
        CreateActionGroup();

        GameObject goDeck = NGUITools.AddChild(uiRoot);
        goDeck.name = "PanelDeck";
        goDeck.AddComponent<UIPanel>();


        mDeck = goDeck.AddComponent<CatteDeck>();
        mDeck.SetupPot();

        // The deck asks this class for avatar screen positions so that cards fly to where
        // layoutAvatar put each avatar.
        mDeck.GetAvatarPokerScreenPos = GetAvatarPokerScreenPosition;

        goDeck.GetComponent<UIPanel>().depth = 1;

        //card 6
        GameObject goCard6h = NGUITools.AddChild(uiRoot);
        goCard6h.name = "PanelCard6h";
        UIPanel panelCard6h = goCard6h.AddComponent<UIPanel>();
        panelCard6h.depth = DEPTH_CARD_6h;
        mCard6h = goCard6h.AddComponent<CardDragDropScript>();
        mCard6h.SetModeCatte();

        // These delegates come from mCard6h, so mCard6h has to be created just above before they
        // are read.
        mDeck.Get6hCardPostion = mCard6h.GetCardPostion;
        mDeck.DestroyListCard6h = mCard6h.DestroyListCard;

        //effect panel

        GameObject goEffectPanel = NGUITools.AddChild(uiRoot);
        goEffectPanel.name = "PanelEffect";
        UIPanel panelEffect = goEffectPanel.AddComponent<UIPanel>();
        panelEffect.depth = DEPTH_EFFECT;

        mEffect = goEffectPanel.AddComponent<EffectPokerPanel>();
        mEffect.getAvatarPokerScreenPos = GetAvatarPokerScreenPosition;
        //add avatar
        layoutAvatar(srv6hPos);
        int topCardId = -1;
        if (mArrPlayer != null)
        {
            foreach (PokerPlayer bp in mArrPlayer)
            {
                // topCardId keeps the cardStack of the last player in the list, and that value is
                // the only one placed on the board below.
                topCardId = bp.cardStack;
                if (bp.isPlaying)
                {
                    mGamePlaying = true;
                }
                ShowInfoOnAvatar(bp);
                // Only other players' cards are placed on the deck here. The local player's own
                // cards are not restored in this loop.
                for (int i = 0; i < bp.arrCard.Count; i++)
                {
                    int cardId = bp.arrCard[i];
                    // Other players' card ids below 52 are shown face down (-1); ids of 52 or more
                    // are shown face up after subtracting 52. Example: 60 shows card 8.
                    if (!IsMe(bp.username))
                    {
                        if (cardId < 52)
                        {
                            cardId = -1;
                        }
                        else
                        {
                            cardId -= 52;
                        }
                        mDeck.PLayerOnCard(bp.clientPos, cardId, false, true);
                    }
                }
            }   
        }

        if (topCardId != -1)
        {
            mDeck.PLayerOnCard(-1, topCardId, false, true);
        }

        // Shows the table title, name and blind. It must come after mBlind is read above.
        UpdateTableInfo();
        Debug.Log("------- Call update table info");

        isResume = StaticData.isResume;
        // A seated player between rounds gets a message only when alone at the table. A seated
        // player mid-round sees the waiting text, or, when StaticData.isResume is set, a
        // ResumeGame request is sent instead. A watcher is told to pick a seat.
        if (srv6hPos != -1 && !mGamePlaying)
        {
            // A count of 1 means only the local player is listed.
            if (mArrPlayer.Count == 1)
            {
                AddTopMessage(poker_wait_player_to_play_next_game);
            }
        }
        else if (srv6hPos != -1 && mGamePlaying)
        {
            if (!isResume)
            {
                AddTopMessage(poker_wait_next_game_2);
            }
            else
            {
                BemContext.GetInstance().session.ResumeGame();
            }
        }
        else if (srv6hPos == -1)
        {
            AddTopMessage(poker_wait_and_sit);
        }

        //Neu game chua play -> 
        if (!mGamePlaying)
        {
            // Between rounds the host gets start and settings. Everyone else gets GROUP_NOT_READY,
            // which holds the ready button.
            if (AmIHost())
            {
                mActionBtnGroup.SetActiveGroup(GROUP_START);
            }
            else
            {
                mActionBtnGroup.SetActiveGroup(GROUP_NOT_READY);
            }

        }

    }
    private void TestGame()
    {
        GameObject uiRoot = GameObject.Find("UI Root");

        GameObject goDeck = NGUITools.AddChild(uiRoot);
        goDeck.name = "PanelDeck";
        goDeck.AddComponent<UIPanel>();


        mDeck = goDeck.AddComponent<CatteDeck>();
        mDeck.GetAvatarPokerScreenPos = GetAvatarPokerScreenPosition;

        goDeck.GetComponent<UIPanel>().depth = 1;

        mDeck.PlayerInitCards(1, 0, false, 9);
        mDeck.PlayerInitCards(1, 0, false, 19);
        mDeck.PlayerInitCards(1, 0, false, 29);

        List<int> arrCard = new List<int>();
        arrCard.Add(50);
        arrCard.Add(51);
        arrCard.Add(49);
        arrCard.Add(2);
        arrCard.Add(1);

        List<int> rs = PokerData.findMaxType(arrCard);
        foreach (int cs in rs)
        {
            Debug.Log("value = " + cs);
		}
	}
    

    /// <summary>
    /// Builds the title from the current game code, StaticData.tableName and mBlind formatted by
    /// RallatorUtil.FormatCurrencyAndRoundUp with 1000*1000 as its second argument. It runs at
    /// setup and after each blind change.
    /// </summary>
    private void UpdateTableInfo()
    {
        string tableInfoStr = string.Format("{0} - Bàn:{1} - Cược: {2}", RallatorUtil.GetShortGameTitleFromCode(BemContext.GetInstance().currentGameCode),
            StaticData.tableName, RallatorUtil.FormatCurrencyAndRoundUp(mBlind, 1000*1000)
            );
        SetTableInfo(tableInfoStr);
    }

    /// <summary>
    /// Registers five groups on one click handler. GROUP_START holds start and settings.
    /// GROUP_READY holds the cancel-ready button, shown once ready, and GROUP_NOT_READY holds the
    /// ready button. GROUP_END_GAME holds new round, and GROUP_DROP holds the two play actions.
    /// </summary>
    public void CreateActionGroup()
    {
        Debug.Log("-----mActionBtnGroup "+ mActionBtnGroup);

        //group start game button
        
        ButtonBaseCallback clickDele = new ButtonBaseCallback(ButtonActionClick);
        List<ActionItem> lstItem1 = new List<ActionItem>();
        lstItem1.Add(new ActionItem(ACTION_START, "Bắt đầu"));
        lstItem1.Add(new ActionItem(ACTION_SETTING, "Cài đặt"));
        mActionBtnGroup.AddActionGroup(GROUP_START, lstItem1, clickDele);

        //group ready
        List<ActionItem> lstItem2 = new List<ActionItem>();
        lstItem2.Add(new ActionItem(ACTION_NOT_READY, "Bỏ sẵn sàng"));
        mActionBtnGroup.AddActionGroup(GROUP_READY, lstItem2, clickDele);
        List<ActionItem> lstItem3 = new List<ActionItem>();
        lstItem3.Add(new ActionItem(ACTION_READY, "Sẵn sàng"));
        mActionBtnGroup.AddActionGroup(GROUP_NOT_READY, lstItem3, clickDele);

        //group reply
        List<ActionItem> lstItem7 = new List<ActionItem>();
        lstItem7.Add(new ActionItem(ACTION_DONE_GAME, "Ván mới"));
        mActionBtnGroup.AddActionGroup(GROUP_END_GAME, lstItem7, clickDele);
        //group action
        List<ActionItem> lstDropAct = new List<ActionItem>();
        lstDropAct.Add(new ActionItem(ACTION_DANH, "Đánh bài"));
        lstDropAct.Add(new ActionItem(ACTION_THIEP, "Thiệp bài"));
        mActionBtnGroup.AddActionGroup(GROUP_DROP, lstDropAct, clickDele);
    }
    //------help-------
    public void ButtonHelpClick(GameObject go)
    {
        //---------pop up help-------------------
        GameObject goPopUp = GameObject.Find("PanelPopup/AnchorLeft");
        // Nothing is shown when the popup anchor is missing from the scene.
        if (goPopUp == null)
            return;
        UnityEngine.Object objPopUpHelp = Resources.Load("PanelHelpMb", typeof(UnityEngine.Object));
        NGUITools.AddChild(goPopUp, (GameObject)objPopUpHelp);
    }

    void LiengToSelected(long koin)
    {
        //send to server
        BemContext.GetInstance().session.LiengTo(koin);
    }
    /// <summary>
    /// Each network action shows a delay loading box and sends one session request. The table
    /// changes only when the matching event reaches OnDispatch. The exception is ACTION_DONE_GAME,
    /// which also resets the table locally.
    /// </summary>
    protected virtual void ButtonActionClick (GameObject goBtn)
    {
        ButtonBaseScript btn = goBtn.GetComponent<ButtonBaseScript>();
        Debug.Log("------ button action click :"+ btn.buttonId);
        switch (btn.buttonId)
        {
            
            case ACTION_SETTING:
                ShowHostActionMenu();
                break;
            case ACTION_DANH:
                // Exactly one raised card is required. With none, or with two or more, only a
                // toast is shown and nothing is sent.
                List<int> selCrIds = mCard6h.GetSelectedCard();
                if (selCrIds.Count == 1)
                {
                    int crId = selCrIds[0];
                    ShowDelayLoadingBox();
                    BemContext.GetInstance().session.PhomDropCard(crId);
                }
                else
                {
                    ShowToastMessage("Hãy nhấc một quân bài lên");
                }
                break;
            case ACTION_START:
                // Only the host sees this button. The round begins when EVENT_GAME_STARTED
                // arrives.
                ShowDelayLoadingBox();
                BemContext.GetInstance().session.StartGame();
                break;            
            case ACTION_THIEP:
                ShowDelayLoadingBox();
                // Same one-card rule as ACTION_DANH, sent through catteThiep instead.
                selCrIds = mCard6h.GetSelectedCard();
                if (selCrIds.Count == 1)
                {
                    int crId = selCrIds[0];
                    ShowDelayLoadingBox();
                    BemContext.GetInstance().session.catteThiep(crId);
                }
                else
                {
                    ShowToastMessage("Hãy nhấc một quân bài lên");
                }
                break;
         
            case ACTION_READY:
            case ACTION_NOT_READY:
                // Both buttons send the same toggle. The server's answer comes as
                // EVENT_TOGGLE_READY_DONE, and PlayerChangeReadyStatus swaps the buttons.
                ShowDelayLoadingBox();
                BemContext.GetInstance().session.ToggleReady();
                break;
            case ACTION_DONE_GAME:
                // Clears the deck and hand so the next round starts empty, then shows the
                // pre-round buttons the same way setup does.
                mGamePlaying = false;
                mDeck.ClearCard();
                mCard6h.ClearCard();
                if (AmIHost())
                {
                    mActionBtnGroup.SetActiveGroup(GROUP_START);
                }
                else
                {
                    mActionBtnGroup.SetActiveGroup(GROUP_NOT_READY);
                }
                // A non-host starting a new round is sent straight back to ready, so they don't
                // have to press it again.
                if (!AmIHost())
                {
                    ShowDelayLoadingBox();
                    BemContext.GetInstance().session.ToggleReady();
                }

                break;
        }

    }

    void NewBlindSet(long koin)
	{
        BemContext.GetInstance().session.PokerBet(koin);
    }
    

    /// <summary>
    /// Coroutine started from EVENT_TINH_DIEM. After a 1 s pause it shows, for each result, its
    /// effects, revealed cards, new balance and koin change. It then offers the new-round button
    /// and carries out any leave requested during the round.
    /// </summary>
    public IEnumerator ShowGameResult(List<bem.proto.GambPlayerResult> arrResult)
    {
        yield return new WaitForSeconds(1.0f);
        // Clearing mMePlaying here means the ProcessRequestLeaveTable call at the end leaves
        // without a confirmation box.
        mGamePlaying = false;
        mNeedToRegisterLeaveTable = false;
        mMePlaying = false;
        SoundMng.GetInstance().PlaySoundWin();

        int count = 1;
        foreach (bem.proto.GambPlayerResult result in arrResult)
        {
            string username = result.username;
            // balance is the player's new total and money the change this round. A change of 0
            // shows no koin effect.
            long money = result.balance;
			long diff = 0;

			diff = result.money;

            int tlThoi = result.tlThoi;
			// tlThoi packs two counts as tens and ones digits, each stored plus one. Example: 23
			// gives aThoi = 1 and aThiep = 2.
			int aThoi = tlThoi / 10 - 1;
			int aThiep = tlThoi % 10 - 1;
			// Values 0 to 3 each pick one effect and any other value shows none. Only values above
			// 0 reveal the full hand below, so 0 shows its effect but flips a single card.
			int bigWinner = result.bigWinner;
            
            // Every result username must be in mArrPlayer, because bp is used at once.
            BasePlayer bp = GetPlayer(username);
            // Card placement on mDeck here uses the client seat (pos). Effects, balances and
            // avatars use the server seat (svPos).
            int pos = GetClientPosFromServerPos(bp.serverPos);
            int svPos = bp.serverPos;
            //hien thi tung & an
            if (bigWinner == 0) //thang tung
            {
				mEffect.AddEffectToPos(srv6hPos, svPos, "catte_thangtung");
            }
            else if (bigWinner == 1) //tu quy
            {
                mEffect.AddEffectToPos(srv6hPos, svPos, "catte_tuquy");
            }
            else if (bigWinner == 2) //cung chat
            {
                mEffect.AddEffectToPos(srv6hPos, svPos, "catte_cungchat");
            }
            else if (bigWinner == 3) //5 quan
            {
                mEffect.AddEffectToPos(srv6hPos, svPos, "catte_5quan");
            }
            // The tens and ones checks are independent, so one player can get a tung effect and a
            // thiep effect together. An aThoi outside 1..2 or an aThiep outside 1..3 adds nothing.
            if (aThoi == 1) //tung 1a
            {
				mEffect.AddEffectToPos(srv6hPos, svPos, "catte_tung1a");
            }
            if (aThoi == 2) //tung 2a
            {
				mEffect.AddEffectToPos(srv6hPos, svPos, "catte_tung2a");
            }
            if (aThiep == 1) //thiep 1a
            {
				mEffect.AddEffectToPos(srv6hPos, svPos, "catte_thiep1a");
            }
            if (aThiep == 2) //thiep 2a
            {
				mEffect.AddEffectToPos(srv6hPos, svPos, "catte_thiep2a");
            }
            if (aThiep == 3) //thiep 3a
            {
				mEffect.AddEffectToPos(srv6hPos, svPos, "catte_thiep3a");
            }

            List<int> arrCard = result.lstCardId;
            // Only a big-win result shows the other players' full hands. Otherwise only one card
            // is flipped: the second of two, or the first card in any other case. An empty list
            // would throw here.
            if (bigWinner > 0)
            {
                // The local player's own cards are skipped; only other players' hands are placed.
                foreach (int cardId in arrCard)
                {
                    if (!IsMe(username))
                    {
                        mDeck.PLayerOnCard(pos, cardId, false, true);
                    }
                }
            }

            else
            {
                int lastCardId = -1;
                // Example: a list [12, 40] flips 40, while [12, 40, 7] flips 12.
                if (arrCard.Count == 2)
                {
                    lastCardId = arrCard[1];
                }
                else
                {
                    lastCardId = arrCard[0];
                }

                if (lastCardId != -1)
                {
                    mDeck.PlayerFlipCard(pos, lastCardId);
                }

            }

            //update KOIN
            UpdatePlayerBalance(svPos, money);

            if (IsMe(username))
            {
                AvatarScript avtSc = goMyAVatar.GetComponent<AvatarScript>();
                if (avtSc)
                {
                    avtSc.SetKoin(money);
                }
            }
            else
            {
				AvatarPokerScript avtSc = getAvatarScript(svPos);
				if (avtSc) {
					avtSc.SetKoin(money);
				}

            }

            // The koin effect starts at the player's server seat, seen from the local seat.
            if (diff != 0)
            {
                mEffect.AddKoinEffectToPos(srv6hPos, svPos, diff);
            }

        }

        // Shown once all results are drawn; pressing it runs ACTION_DONE_GAME.
        mActionBtnGroup.SetActiveGroup(GROUP_END_GAME);

        if (mRegToLeaveTable)
        {
            // Carries out a leave requested during the round, now that mMePlaying is false.
            ProcessRequestLeaveTable();
        }

    }
    //-------vi tri cua avatar --------
    private int GetTblPs(int srv6hPos, int srvPos)
    {
        // Rotates a server seat so the local player is client seat 0 on a five-seat table.
        // Example: local seat 3, other seat 1 gives 1 - 3 = -2, plus 5 = 3.
        int realSitPos = 0;
        // Both seats are expected in 0..4. When srv6hPos is -1 the difference is seat + 1, so seat
        // 4 comes out as 5.
        realSitPos = srvPos - srv6hPos;
        if (realSitPos < 0)
        {
            realSitPos += 5;
        }
        return realSitPos;
    }
    private IEnumerator FlipCard(List<int> lstCardId, int point)
    {
        yield return new WaitForSeconds(1.0f);
    }

    private string GetLiengPointTitle(int point)
    {
        string pointTitle = string.Empty;
        switch (point)
        {
            case -1:
                pointTitle = "Úp bỏ";
                break;
            case 1000:
                pointTitle = "Ảnh";
                break;
            case 2000:
                pointTitle = "Liêng";
                break;
            case 3000:
                pointTitle = "Sáp";
                break;
            default:
                pointTitle = point + " điểm";
                break;
        }
        return pointTitle;
    }

    /// <summary>
    /// mDeck and mEffect get this method as their screen-position callback, so their animations
    /// follow the same slots as the avatars. Example on a 5-seat table: local seat 1 and seat 0
    /// give -1 + 5 = 4, the right-hand slot.
    /// </summary>
    public Vector2 GetAvatarPokerScreenPosition(int srv6hPos, int srvPos)
    {
        // Same rotation as GetTblPs, but it only wraps when maxPlayer is 5 or 9. Any other value
        // leaves a negative seat, and getPosOnScreenBySittingPos returns (0,0) for it.
        int realSitPos = 0;
        realSitPos = srvPos - srv6hPos;
        if (realSitPos < 0)
        {
            if (StaticData.maxPlayer == 9)
            {
                realSitPos += 9;
            }
            if (StaticData.maxPlayer == 5)
            {
                realSitPos += 5;
            }
        }
        // A watcher (seat -1) sees the last seat wrap to 0.
        if (realSitPos == StaticData.maxPlayer)
        {
            realSitPos = 0;
        }
        return getPosOnScreenBySittingPos(realSitPos);
    }

    /// <summary>
    /// Chat input opens only when the local player is in mArrPlayer, so watchers cannot chat.
    /// </summary>
    public void ButtonChatClick()
    {
        foreach (PokerPlayer bp in mArrPlayer)
        {
            if (IsMe(bp.username))
            {
                ShowChatInput();
                return;
            }
        }
    }
    public void LoadInviteList()
    {
        BemContext.GetInstance().session.RequestListInvite();
    }
    private float mLastInviteTime = 0;
    public void ButtonInviteClick()
    {
        float waitTime = 10f;
        // Invite list requests are limited to one per 10 s of game time; the first request always
        // goes through.
        if (mLastInviteTime != 0)
        {
            if (Time.time - mLastInviteTime < waitTime)
            {
                if (BemContext.GetInstance().mCurrentScence != null)
                {
                    BemContext.GetInstance().mCurrentScence.ShowToastMessage("Bạn phải đợi 10s để thực hiện tiếp thao tác này");
                }
                return;
            }
        }

        mLastInviteTime = Time.time;
        BemContext.GetInstance().session.RequestListInvite();
    }

    //--paramster la serverPos
    
    protected void ClickOnAvatar(bool isSitDown, int srvPos)
    {
        // Callback given to every avatar. isSitDown marks a tap on an empty seat; otherwise the
        // tap opens the info panel of the player at srvPos.
        Debug.Log("--------pos =" + isSitDown+"|"+srvPos);
        if (isSitDown)
        {
            if (srvPos == -1)
            {
                ButtonInviteClick();
            }
            else
            {
                // Only the seat and a buy-in floor are worked out here. Example: blind 1000 gives
                // 400000, cut down to the balance when the balance is lower.
                lastPosition = srvPos;
               
                // Buy-in floor is 400 blinds, capped at the current balance. It is computed but
                // not sent anywhere from here.
                long minMonneyBuyIn = mBlind * 400;
                if (minMonneyBuyIn > BemContext.GetInstance().balance) {
                    minMonneyBuyIn = BemContext.GetInstance().balance;
                }
            }
        }
        else
        {
            // A seat with no listed player opens nothing.
            BasePlayer bp = GetPlayer(srvPos);
            if (bp != null)
            {
                GameObject uiRoot = GameObject.Find("UI Root");
                if (uiRoot == null) return;
                //neu dang la nguoi choi
                bool haveMe = false;
                // Watchers, who are not in mArrPlayer, get the panel without the make-friend
                // button.
                for (int i = 0; i < mArrPlayer.Count; i++)
                {
                    if (IsMe(((BasePlayer)mArrPlayer[i]).username))
                        haveMe = true;

                }

                UnityEngine.Object objPanel = Resources.Load("PanelPlayerInfo", typeof(UnityEngine.Object));
                GameObject goPanel = NGUITools.AddChild(uiRoot, (GameObject)objPanel);
                // Avatars are found by server seat, the index used when they were named in
                // initLayouAvatar.
                GameObject goAvatar = GameObject.Find(PREFIX_AVATAR + srvPos);
                if (goAvatar != null)
                {
                    AvatarPokerScript avt = goAvatar.GetComponent<AvatarPokerScript>();
                    Texture2D avatarTexture = avt.textureAvt;
                    PanelPlayerInfo panPlayerSc = goPanel.GetComponent<PanelPlayerInfo>();
                    panPlayerSc.SetPlayerInfo(bp, false, avatarTexture);
                    if (!haveMe)
                        panPlayerSc.HideBtnMakeFriend();
                }
            }
        }
    }

    

    //--------------------lay player-------------------
    public PokerPlayer GetPlayer(string username)
    {
        // Linear search that returns the first player with this username, or null when the list is
        // missing or has no match.
        if (mArrPlayer == null)
            return null;
        foreach (PokerPlayer bp in mArrPlayer)
        {
            if (username == bp.username)
            {
                return bp;
            }
        }
        return null;
    }
    /// <summary>
    /// Same search keyed on server seat; it returns null for an empty seat.
    /// </summary>
    public PokerPlayer GetPlayer(int srvPos)
    {
        if (mArrPlayer == null)
            return null;
        foreach (PokerPlayer bp in mArrPlayer)
        {
            if (srvPos == bp.serverPos)
            {
                return bp;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns null when no player sits at srvPos, and callers pass that result straight to IsMe.
    /// </summary>
    public string GetPlayerUsername(int srvPos)
    {

        foreach (PokerPlayer bp in mArrPlayer)
        {
            if (bp.serverPos == srvPos)
                return bp.username;
        }
        return null;

    }
    /// <summary>
    /// Loops over nine names, but only Avatar_0..4 are created in initLayouAvatar; names that don't
    /// exist are skipped by the null check.
    /// </summary>
    protected void HideAllAvatar()
    {
        Debug.Log("--------hide all avatar");
        for (int i = 0; i < 9; i++)
        {
            GameObject goAvt = GameObject.Find(PREFIX_AVATAR + i);
            if (goAvt != null)
            {
                AvatarPokerScript avt = goAvt.GetComponent<AvatarPokerScript>();
                avt.setStatus(AvatarPokerScript.STATUS_HIDDEN);
            }
        }
    }

    /// <summary>
    /// Turns every existing avatar into a sit-down choice, which a watcher uses to pick a seat.
    /// </summary>
    protected void SetAllAvatarOnSit()
    {
        Debug.Log("--------hide all avatar");
        for (int i = 0; i < 9; i++)
        {
            GameObject goAvt = GameObject.Find(PREFIX_AVATAR + i);
            if (goAvt != null)
            {
                AvatarPokerScript avt = goAvt.GetComponent<AvatarPokerScript>();
                avt.setStatus(AvatarPokerScript.STATUS_SITTING);
            }
        }
    }

    /// <summary>
    /// Sets the timer length on each seat avatar and on goMyAVatar, which must carry an
    /// AvatarScript. Called after the quick-play turn length changes.
    /// </summary>
    protected void SetAvatarRunTime(float time)
    {
        for (int i = 0; i < 9; i++)
        {
            GameObject goAvt = GameObject.Find(PREFIX_AVATAR + i);
            if (goAvt != null)
            {
                AvatarPokerScript avt = goAvt.GetComponent<AvatarPokerScript>();
                avt.SetTotalTimeRun(time);
            }
        }
        AvatarScript avtSc = goMyAVatar.GetComponent<AvatarScript>();
        avtSc.SetTotalTimeRun(time);
    }
    /// <summary>
    /// Stops every timer, including the local one. Turn handlers call this before setOnTurn so that
    /// only the new player's timer runs.
    /// </summary>
    protected void StopAllAvatarRunTime()
    {
        for (int i = 0; i < 9; i++)
        {
            GameObject goAvt = GameObject.Find(PREFIX_AVATAR + i);
            if (goAvt != null)
            {
                AvatarPokerScript avt = goAvt.GetComponent<AvatarPokerScript>();
                avt.StopTimeCircle();
            }
        }
        AvatarScript avtSc = goMyAVatar.GetComponent<AvatarScript>();
        avtSc.StopTimeCircle();
    }
    /// <summary>
    /// Starts a full TIME_TURN countdown on the seat avatar, but only when its stored srvPos
    /// matches its name index. When the seat is the local player's, it also starts goMyAVatar's
    /// timer.
    /// </summary>
    protected void StartAvatarRunTime(int srvPos)
    {
        GameObject goAvt = GameObject.Find(PREFIX_AVATAR + srvPos);
        if (goAvt != null)
        {
            AvatarPokerScript avt = goAvt.GetComponent<AvatarPokerScript>();
            if (avt.srvPos == srvPos)
            {
                avt.SetTotalTimeRun(TIME_TURN);
                avt.RunTimeCicle();
            }
        }
        string username = GetPlayerUsername(srvPos);
        if (IsMe(username))
        {
            AvatarScript avt = goMyAVatar.GetComponent<AvatarScript>();
            avt.SetTotalTimeRun(TIME_TURN);
            avt.RunTimeCicle();
        }
    }
    /// <summary>
    /// Returns null when the avatar is missing or its srvPos no longer matches the seat, so callers
    /// that use the result must handle null.
    /// </summary>
    protected AvatarPokerScript getAvatarScript(int srvPos)
    {
        Debug.Log("------ avatar pos "+ PREFIX_AVATAR + srvPos);
        GameObject goAvt = GameObject.Find(PREFIX_AVATAR + srvPos);
        if (goAvt != null)
        {
            AvatarPokerScript avt = goAvt.GetComponent<AvatarPokerScript>();
            if (avt.srvPos == srvPos)
            {
                return avt;
            }
        }
        Debug.Log("--------- srvPos null " + srvPos);
        return null;
    }
    /// <summary>
    /// Mirrors StartAvatarRunTime: it stops the seat timer when the seat matches, and the local
    /// timer when the seat is the local player's.
    /// </summary>
    protected void StopAvatarRunTime(int srvPos)
    {
        GameObject goAvt = GameObject.Find(PREFIX_AVATAR + srvPos);
        if (goAvt != null)
        {
            AvatarPokerScript avt = goAvt.GetComponent<AvatarPokerScript>();
            if (avt.srvPos == srvPos)
            {
                avt.StopTimeCircle();
            }
        }
        string username = GetPlayerUsername(srvPos);
        if (IsMe(username))
        {
            AvatarScript avt = goMyAVatar.GetComponent<AvatarScript>();
            avt.StopTimeCircle();
        }
    }


    //------rời bàn
    protected override void ProcessRequestLeaveTable()
    {
        // Leaving during a round the local player is in asks for confirmation first, since the
        // message warns of a penalty.
        if (mMePlaying)
        {
            ShowConfirmBox(BOX_CONFIRM_QUIT,(new ConfirmBoxCallback(ConfirmBoxClose)), "Bạn sẽ bị phạt nếu rời bàn lúc ván chơi chưa kết thúc?");
        }
        else
        {
            // Leaves at once: it sends LeaveTable, shows the loading box and loads SceneTables
            // without waiting for an event.
            BemContext.GetInstance().session.LeaveTable();
            ShowLoadingBox();
            Application.LoadLevel("SceneTables");
        }
    }

    /// <summary>
    /// Any other box id, or a "no" answer, leaves the table state unchanged.
    /// </summary>
    public void ConfirmBoxClose(int boxId,bool yesClick)
    {
        if (boxId == BOX_CONFIRM_QUIT && yesClick)
        {
            BemContext.GetInstance().session.LeaveTable();
            ShowLoadingBox();
            Application.LoadLevel("SceneTables");
        }
    }
    /// <summary>
    /// Gives every listed avatar the current mHostName so each can decide whether to show the host
    /// icon. The local player's icon lives on goMyAVatar.
    /// </summary>
    protected void CheckHost() {
        foreach (BasePlayer bp in mArrPlayer)
        {
            if (IsMe(bp.username)) {
                AvatarScript avtSc = goMyAVatar.GetComponent<AvatarScript>();
                avtSc.CheckShowHostIcon(mHostName);
            }
            else {
                GameObject goAvt = GameObject.Find(PREFIX_AVATAR + bp.serverPos);
                if (goAvt != null)
                {
                    AvatarPokerScript avtSc = goAvt.GetComponent<AvatarPokerScript>();
                    avtSc.CheckShowHostIcon(mHostName);
                }
            }
        }
    }
    //------------
    protected void ShowInfoOnAvatar(PokerPlayer bp)
    {
        // The local player is drawn on goMyAVatar while their seat avatar is set to
        // STATUS_DEPTH_HIDDEN. Other players are drawn on their seat avatar with STATUS_NORMAL.
        Debug.Log("-----------join table = "+bp.serverPos);

        GameObject goAvt = GameObject.Find(PREFIX_AVATAR + bp.serverPos);
        if (IsMe(bp.username))
        {
            // avt6h keeps the local player's seat avatar for later alpha changes in
            // PokerPlayerReBuyIn.
            avt6h = goAvt;
            goMyAVatar.SetActive(true);
            AvatarPokerScript avtSc = goAvt.GetComponent<AvatarPokerScript>();
            avtSc.setStatus(AvatarPokerScript.STATUS_DEPTH_HIDDEN);
            AvatarScript avatarMeSc = goMyAVatar.GetComponent<AvatarScript>();
			avatarMeSc.SetAvatarInfo(bp.serverPos, bp.screenName, bp.username, bp.avatarName, bp.pokerMoney, bp.vipLevel);
			avatarMeSc.CheckShowHostIcon (mHostName);
        }
        else if (goAvt != null)
        {
            AvatarPokerScript avtSc = goAvt.GetComponent<AvatarPokerScript>();
            avtSc.setStatus(AvatarPokerScript.STATUS_NORMAL);
            avtSc.SetAvatarInfo(bp.serverPos, bp.screenName, bp.username, bp.avatarName, bp.pokerMoney, bp.vipLevel);
            avtSc.CheckShowHostIcon(mHostName);
        }

    }
    /// <summary>
    /// Callback for the blind panel. The new blind is shown only when EVENT_SET_BLIND_DONE returns.
    /// </summary>
    void KoinBlindSet(long koin)
	{
        BemContext.GetInstance().session.SetBlind(koin);
    }


    /// <summary>
    /// Host menu ids: 1 picks a blind, 2 kicks a player, 3 sets a password, 4 sets the player count
    /// and 5 toggles quick play. Any other id does nothing.
    /// </summary>
    protected virtual void ButtonActionHostClick (int btnId){
		Debug.Log("----------- Button Action Host Gamb4 Click: " + btnId);
        switch (btnId)
        {
            case 1:
                // The blind choices come from RallatorUtil.GetListBlind, and the pick is sent
                // through KoinBlindSet.
                List<long> arrBlinds = RallatorUtil.GetListBlind();
                ShowPanelSetBlind(arrBlinds,KoinBlindSet);
                break;
            case 2:
                // The kick list is built from the same list the table uses, minus the local user.
                ShowKickDialog(mArrPlayer);
                break;
            case 4:

                GameObject uiRoot = GameObject.Find("UI Root");
                if (uiRoot == null)
                    return;

                List<ActionItem> lstItem = new List<ActionItem>();
                // Only the five-player choice is offered.
                for (int i = 5; i <= 5; i++)
                {
                    // The tag is the int count, and SelectionSetPlayerClick casts it back to int,
                    // so the two types must match.
                    lstItem.Add(new ActionItem(-1, i + " người chơi", i));
                }


                UnityEngine.Object objPanel = Resources.Load("PanelSelection", typeof(UnityEngine.Object));
                GameObject goPanel = NGUITools.AddChild(uiRoot, (GameObject)objPanel);
                PanelSelection panSel = goPanel.GetComponent<PanelSelection>();
                panSel.mSelectionItemClick = SelectionSetPlayerClick;
                panSel.SetListActionItem("Số người chơi", lstItem);
                break;

            case 3:
                GameObject uiRootPass = GameObject.Find("UI Root");
                if (uiRootPass == null)
                    return;

                // The entered password goes to TablePasswordSet, and the server's reply arrives as
                // EVENT_SET_TBL_PWD_DONE.
                UnityEngine.Object objPanelPass = Resources.Load("PanelPassword", typeof(UnityEngine.Object));
                GameObject goPanelPass = NGUITools.AddChild(uiRootPass, (GameObject)objPanelPass);
                PanelPassword panPassSc = goPanelPass.GetComponent<PanelPassword>();
                panPassSc.mPasswordInputDone = TablePasswordSet;
                panPassSc.SetTitle("Đặt mật khẩu");
                break;
            case 5:
                // The flag flips locally before the server answers. EVENT_SET_QUICK_PLAY then sets
                // it again from the server's value.
                mQuickPlay = !mQuickPlay;
                BemContext.GetInstance().session.SetQuickPlayMode(mQuickPlay);
                break;
        }
    }
    /// <summary>
    /// The menu's quick-play indicator starts from mQuickPlay, and its clicks come back to
    /// ButtonActionHostClick.
    /// </summary>
    protected void ShowHostActionMenu()
    {
        GameObject uiRoot = GameObject.Find("PanelPopup/AnchorRight");
        if (uiRoot == null)
            return;
        UnityEngine.Object objPanel = Resources.Load("PanelHostMenu", typeof(UnityEngine.Object));
        GameObject goPanel = NGUITools.AddChild(uiRoot, (GameObject)objPanel);
        PanelHostMenu panelMenu = goPanel.GetComponent<PanelHostMenu>();
        panelMenu.ChangeQuickPlayState(mQuickPlay);
        panelMenu.callback = ButtonActionHostClick;
    }
    /// <summary>
    /// A seated local player sees the freed seat hidden; a watcher sees it offered as a sit-down
    /// choice. The deck also drops any dealer marker held by that seat.
    /// </summary>
    protected void PlayerLeaveTable(int srvPos)
    {
        Debug.Log("PlayerLeaveTable = "+srvPos);
        GameObject goAvt = GameObject.Find(PREFIX_AVATAR + srvPos);
        if (goAvt != null)
        {
            AvatarPokerScript avtSc = goAvt.GetComponent<AvatarPokerScript>();
            // haveMe tells whether the local player is seated, by checking mArrPlayer.
            bool haveMe = false;
            foreach (PokerPlayer bp in mArrPlayer)
            {
                if (IsMe(bp.username))
                {
                    haveMe = true;
                }
            }
            if (haveMe)
            {
                avtSc.setStatus(AvatarPokerScript.STATUS_HIDDEN);
            }
            else
            {
                avtSc.setStatus(AvatarPokerScript.STATUS_SITTING);
            }
        }
        // Runs even when the avatar object is missing.
        mDeck.RemoveDealerWhenPlayerLeave(srvPos);
    }
    protected void CheckShowInvite()
    {
        int[] invitePositions = new int[] { 1, 2, 3, 4, 5, 6, 7, 8 };
    }
    /// <summary>
    /// Host status depends only on mHostName, which changes at setup and on EVENT_LEAVE_TABLE_DONE.
    /// </summary>
    protected bool AmIHost()
    {
        if (BemContext.GetInstance().username == mHostName)
            return true;

        return false;
    }
    /// <summary>
    /// Returns -1 when the username is not listed. Null entries are skipped.
    /// </summary>
    public int GetServerPositionFromUsername(string username)
    {
        foreach (PokerPlayer p in mArrPlayer)
        {
            if (p != null && p.username.Equals(username))
            {
                return p.serverPos;
            }
        }
        return -1;
    }
    /// <summary>
    /// For the local non-host player the button swaps: ready shows GROUP_READY (cancel) and not
    /// ready shows GROUP_NOT_READY (ready). Other players only get the ready mark on their seat
    /// avatar.
    /// </summary>
    protected virtual void PlayerChangeReadyStatus(string username,bool ready)
    {
        Debug.Log("-------Gamb usrname " + username + " . Change ready status: " + ready);
        int serverPos = GetServerPositionFromUsername(username);
        if (IsMe(username))
        {
            // The host never shows ready state on its own avatar; it keeps the start group
            // instead.
            if (AmIHost())
            {
                return;
            }
            AvatarScript avtSc = goMyAVatar.GetComponent<AvatarScript>();
            avtSc.SetReady(ready);
            if (ready)
            {
                mActionBtnGroup.SetActiveGroup(GROUP_READY);
            }
            else
            {
                mActionBtnGroup.SetActiveGroup(GROUP_NOT_READY);
            }

        }
        else
        {
            // serverPos is -1 when the username is not listed.
            AvatarPokerScript avtSc = getAvatarScript(serverPos);
            avtSc.SetReady(ready);
        }
    }
    protected void SetNameOnAvatar(int srvPos)
    {
        BasePlayer bp = GetPlayer(srvPos);
        if (!IsMe(bp.username))
        {
            GameObject goAvatar = GameObject.Find(PREFIX_AVATAR + srvPos);
            if (goAvatar == null)
                return;
            AvatarPokerScript avatar = goAvatar.GetComponent<AvatarPokerScript>();
            avatar.SetNameOnAvatar();
        }
        else
        {
            AvatarScript avatarMy = goMyAVatar.GetComponent<AvatarScript>();
            avatarMy.SetNameOnAvatar();
        }
    }

    /// <summary>
    /// Only the seat avatar is written, never goMyAVatar, unlike SetNameOnAvatar.
    /// </summary>
    protected void SetStatusOnAvatar(int srvPos, string strStt)
    {
        GameObject goAvatar = GameObject.Find(PREFIX_AVATAR + srvPos);
        if (goAvatar == null)
            return;
        AvatarPokerScript avatar = goAvatar.GetComponent<AvatarPokerScript>();
        avatar.SetStatus(strStt);
    }

    protected void UpdatePlayerCurrentBlind(int srvPos,long currentBlind)
    {
        PokerPlayer player = GetPlayer(srvPos);
        if (player != null)
        {
            player.currentBlind = currentBlind;
        }
    }
    /// <summary>
    /// Returns before touching the player record when the avatar object is missing.
    /// </summary>
    protected void UpdatePlayerPokerMoney(int srvPos, long pokerMoney)
    {
        GameObject goAvatar = GameObject.Find(PREFIX_AVATAR + srvPos);
        if (goAvatar == null)
            return;
        AvatarPokerScript avatar = goAvatar.GetComponent<AvatarPokerScript>();
        avatar.SetKoin(pokerMoney);
        PokerPlayer player = GetPlayer(srvPos);
        if (player != null)
        {
            player.pokerMoney = pokerMoney;
        }
    }
    /// <summary>
    /// Like UpdatePlayerPokerMoney, it returns early when the avatar is missing. Otherwise both
    /// balance and pokerMoney take the new value.
    /// </summary>
    protected void UpdatePlayerBalance(int srvPos, long balance)
    {
        GameObject goAvatar = GameObject.Find(PREFIX_AVATAR + srvPos);
        if (goAvatar == null)
            return;
        AvatarPokerScript avatar = goAvatar.GetComponent<AvatarPokerScript>();
        avatar.SetKoin(balance);
        PokerPlayer player = GetPlayer(srvPos);
        if (player != null)
        {
            player.balance = balance;
            player.pokerMoney = balance;
        }
        if (player != null && IsMe(player.username))
        {
            AvatarScript avatarMe = goMyAVatar.GetComponent<AvatarScript>();
            avatarMe.SetKoin(balance);

            // Keeps BemContext.balance in step; ClickOnAvatar caps the buy-in floor with it.
            BemContext.GetInstance().balance = balance;
        }
    }
    protected void SelectionInviteClick(object tag)
    {
        // The tag holds the username placed by the invite list builder in OnDispatch.
        string username = (string)tag;
        Debug.Log("------------ Invite : " + username);
        BemContext.GetInstance().session.InvitePlayer(username);
    }
    protected void TablePasswordSet(string pwd)
    {
        BemContext.GetInstance().session.SetTablePwd(pwd);
    }
    protected void SelectionSetPlayerClick(object tag)
    {
        int numPlayer = (int)tag;
        BemContext.GetInstance().session.SetNumPlayer(numPlayer);
    }
    protected void SelectionKickPlayerClick(object tag)
    {
        string usernameKick = (string)tag;
        BemContext.GetInstance().session.KickPlayer(usernameKick);
    }
    /// <summary>
    /// Lists every player except the local user, showing the screen name or, when that is empty,
    /// the username. Nothing opens when the list is empty.
    /// </summary>
    protected void ShowKickDialog(ArrayList lstPlayer)
    {
        if (lstPlayer == null || lstPlayer.Count == 0)
            return;
        GameObject uiRoot = GameObject.Find("UI Root");
        if (uiRoot == null)
            return;

        List<ActionItem> lstItem = new List<ActionItem>();
        foreach (BasePlayer bp in lstPlayer)
        {
            string displayName = bp.screenName;
            // The local user is compared against BemContext's username, so the host never appears
            // in their own kick list.
            if (bp.username == BemContext.GetInstance().username)
            {
                continue;
            }
            if (displayName == null || displayName == string.Empty)
            {
                displayName = bp.username;
            }
            lstItem.Add(new ActionItem(-1, displayName, bp.username));
        }
        if (lstItem.Count == 0)
            return;
        UnityEngine.Object objPanel = Resources.Load("PanelSelection", typeof(UnityEngine.Object));
        GameObject goPanel = NGUITools.AddChild(uiRoot, (GameObject)objPanel);
        PanelSelection panSel = goPanel.GetComponent<PanelSelection>();
        panSel.mSelectionItemClick = SelectionKickPlayerClick;
        panSel.SetListActionItem("Mời chơi", lstItem);
    }

    /// <summary>
    /// Puts the local player's own chat bubble at their seat; nothing is shown when they are not
    /// seated.
    /// </summary>
    public override void Player6hChat(string msg)
    {
        PokerPlayer bpOwner = null;
        foreach (PokerPlayer bp in mArrPlayer)
        {
            if (IsMe(bp.username))
            {
                bpOwner = bp;
            }
        }
        if (mEffect != null && bpOwner != null)
        {
            mEffect.AddChatToPos(srv6hPos, bpOwner.serverPos, msg);
        }
    }
    protected override void UpdateBalanceFromServer(long newBalance)
    {
        
    }

    /// <summary>
    /// Each of seats 0..4 with no player in mArrPlayer gets its srvPos set and becomes a sit-down
    /// choice. Occupied seats are left as they are.
    /// </summary>
    public void ShowSittingChoice()
    {
        int numPlayer = 5;
        for (int sitPos = 0; sitPos < numPlayer; sitPos++)
        {
            bool haveP = false;
            for (int i = 0; i < mArrPlayer.Count; i++)
            {
                if (((PokerPlayer)mArrPlayer[i]).serverPos == sitPos)
                {
                    haveP = true;
                }
            }
            if (!haveP)
            {
                GameObject goAvt = GameObject.Find(PREFIX_AVATAR + sitPos);
                if (goAvt != null)
                {
                    AvatarPokerScript avtSc = goAvt.GetComponent<AvatarPokerScript>();
                    avtSc.srvPos = sitPos;
                    avtSc.setStatus(AvatarPokerScript.STATUS_SITTING);
                }
            }
        }
    }

    /// <summary>
    /// Moves each Avatar_i (server seat i) to its rotated screen slot, hooks its click callback
    /// again, hides empty seats and tells mDeck the seat's new slot. Needs mDeck and all five
    /// avatars to exist.
    /// </summary>
    public void layoutAvatar(int srvPosOf6h)
    {
        int numPlayer = 5;
        srv6hPos = srvPosOf6h;
        if (srv6hPos != -1)
        {
            foreach (BasePlayer bp in mArrPlayer)
            {
                bp.clientPos = GetTblPs(srv6hPos, bp.serverPos);
            }
        }

        for (int i = 0; i < numPlayer; i++)
        {
            // Seat i goes to screen slot (i - local seat) mod 5, so the local player always lands
            // in slot 0 at the bottom. When no seat is known (-1), slot equals i + 1 up to 4 and
            // seat 4 wraps to 0.
            int realSitPos = (i - srvPosOf6h) % numPlayer;
            // C# % keeps the sign of the left operand, so (0 - 2) % 5 is -2, and adding 5 gives
            // slot 3.
            if (realSitPos < 0)
            {
                realSitPos += numPlayer;
            }
            // GetPlayer returns null for an empty seat, which hides the avatar below.
            BasePlayer bp = GetPlayer(i);
            GameObject goAvt = GameObject.Find(PREFIX_AVATAR + i);
            Vector2 posOnScreen = getPosOnScreenBySittingPos(realSitPos);
            AvatarPokerScript avt = goAvt.GetComponent<AvatarPokerScript>();
            avt.SetCallBack(new AvatarPokerCallback(ClickOnAvatar));
            avt.srvPos = i;
            avt.MoveTo(posOnScreen);
            if (bp == null)
            {
                avt.setStatus(AvatarPokerScript.STATUS_HIDDEN);
            }
            Debug.Log("------move to =" + PREFIX_AVATAR + i + "---" + realSitPos+"||"+posOnScreen.x+"|"+ posOnScreen.y);

            // The deck learns which slot each server seat now uses, so its card positions match
            // the avatars.
            mDeck.xoayUser(i, realSitPos, posOnScreen, false);
            
            //----- my position
            if (bp != null && IsMe(bp.username))
            {
                // avt6h keeps the local player's seat avatar.
                avt6h = goAvt;
            }
        }
        
    }

    
	/// <summary>
	/// Waits the given delay, then flips the listed cards for that seat on the deck.
	/// </summary>
	public IEnumerator PlayerFlip(int srvPos,List<int> aCards,float delay)
{
		yield return new WaitForSeconds(delay);
		mDeck.PlayerFlipCards(srvPos, aCards);
	}

	public void PlayerFold(int srvPos)
	{
		// mDeck gets both the local seat and the folding seat.
		mDeck.PlayerFold(srv6hPos, srvPos);
		// Once the local player folds, leaving the table no longer asks for confirmation.
		if(srvPos == srv6hPos)
		{
			mMePlaying = false;
		}
	}

	/// <summary>
	/// Coroutine started by MatchEndGame. After the delay it resets the deck, clears
	/// dealerPosition, restores names, pings the server to start and shows a message based on how
	/// many players remain.
	/// </summary>
	public IEnumerator MatchResetGame(float delay)
	{
		yield return new WaitForSeconds(delay);
		mDeck.ResetGame();
		dealerPosition = -1;
		
		foreach(PokerPlayer pp in mArrPlayer)
		{
			SetNameOnAvatar(pp.serverPos);
		}

		// The start ping is sent whatever the player count; only the message below depends on it.
		BemContext.GetInstance().session.PokerPingToStart();

		if(mArrPlayer.Count > 1)
		{
			AddTopMessage(poker_wait_next_game);
		}
		else
		{
			AddTopMessage(poker_wait_player_to_play_next_game);
		}
		
	}
    /// <summary>
    /// Ends a round on the client. The reset runs after 1 s, or after 3 s when vFinalMoney is
    /// non-empty, and the event queue is replayed one second earlier.
    /// </summary>
    public void MatchEndGame(List<int> vComCard, List<int> vCard, List<long> vMoney, List<bem.proto.SmallPotProto> vUser, List<long> vFinalMoney)
    {
        // Buttons are hidden and mMePlaying cleared right away, so a leave request during the wait
        // does not ask for confirmation.
        mActionBtnGroup.SetActiveGroup(GROUP_NONE);

        float delayTime = 0;

        if(vFinalMoney.Count > 0)
        {
            delayTime +=2;
        }
        mMePlaying = false;
        StartCoroutine(MatchResetGame(delayTime + 1));
        // The replay starts one second before the reset. With final money present, delayTime is 2,
        // so the queue runs after 1 s and the reset after 3 s; without it the replay delay is -1,
        // which waits no time at all.
        StartCoroutine(DoActionQueue(delayTime - 1));
    }
    /// <summary>
    /// pos is a long, compared to each int serverPos by widening. The player's pokerMoney is set to
    /// the buy-in and their seat avatar restored to STATUS_NORMAL.
    /// </summary>
    public IEnumerator PokerPlayerReBuyIn(long pos,long buyin)
    {
        // Each rebuy notice waits 3 + 2×count seconds, so notices that arrive close together show
        // one after another: 5 s, 7 s, 9 s…
        countBuyIn++;
        yield return new WaitForSeconds(3+2*countBuyIn);
        
        // Every listed player with that seat is updated; normally there is one.
        foreach (PokerPlayer pp in mArrPlayer)
        {
            if (pp.serverPos == pos) {
                AddTopMessage(pp.screenName + " tự động mua vào " + buyin + " koin");
                pp.pokerMoney = buyin;

                GameObject goAvt = GameObject.Find(PREFIX_AVATAR + pos);
				if (goAvt != null)
				{
					AvatarPokerScript avtScript = goAvt.GetComponent<AvatarPokerScript> ();
					avtScript.setStatus (AvatarPokerScript.STATUS_NORMAL);
					avtScript.SetAvatarInfo (pp.serverPos, pp.screenName, pp.username, pp.avatarName, pp.pokerMoney);
				}

				if (IsMe (pp.username)) {
                    // For the local player the seat avatar is faded to 0 and depth-hidden again,
                    // because their info lives on goMyAVatar.
                    ChangeAlpha(avt6h, 0);
                    AvatarPokerScript avtScript = goAvt.GetComponent<AvatarPokerScript>();
                    avtScript.setStatus(AvatarPokerScript.STATUS_DEPTH_HIDDEN);
                    AvatarScript avtSc = goMyAVatar.GetComponent<AvatarScript>();
					avtSc.SetAvatarInfo(pp.serverPos, pp.screenName, pp.username, pp.avatarName, pp.pokerMoney);
				} 
            }
        }
    }

    /// <summary>
    /// Coroutine started by MatchEndGame after a delay that can be -1; a negative wait returns on
    /// the next frame.
    /// </summary>
    public IEnumerator DoActionQueue(float delay)
    {
        yield return new WaitForSeconds(delay);

        Debug.Log("-----------------Do Action QUEUE SIZE =" + eventsQueue.Count);
        onQueue = false;
        // Events are replayed oldest first with 0.2 s between them. The head is dispatched before
        // it is removed, so onQueue must already be false here or OnDispatch would append it
        // again.
        while (eventsQueue.Count > 0)
        {
            KEvent kEvent = eventsQueue[0];
            Debug.Log("Action Queue = "+ kEvent.eventId);
            OnDispatch(eventsQueue[0]);
            eventsQueue.RemoveAt(0);
            yield return new WaitForSeconds(0.2f);
        }
    }
    /// <summary>
    /// Fades a GameObject with an NGUI TweenAlpha, adding one on first use.
    /// </summary>
    public static void ChangeAlpha(GameObject go, float tAlpha)
    {
        TweenAlpha tween = go.GetComponent<TweenAlpha>();
        if (!tween)
        {
            tween = go.AddComponent<TweenAlpha>();
            // A freshly added tween starts from full opacity, and a request to go to 1 is then
            // skipped as there is no change to make.
            tween.from = 1;
            if (tAlpha == 1)
                return;

        }

        // Later calls tween from the current value. Example: a fold fades to 0.5, and a later call
        // with 0 fades from 0.5 down over 0.3 s.
        tween.from = tween.value;
        tween.to = tAlpha;
        tween.duration = 0.3f;
        tween.PlayForward();
    }
    /// <summary>
    /// Starts a full TIME_TURN timer and clears the ready mark, on goMyAVatar for the local player
    /// or on the seat avatar otherwise. It does not stop other timers; callers do that first when
    /// needed.
    /// </summary>
    public void setOnTurn(int svPos){
		string username = GetPlayerUsername (svPos);
		if (IsMe (username)) {
			AvatarScript avtSc = goMyAVatar.GetComponent<AvatarScript> ();
			avtSc.SetTotalTimeRun (TIME_TURN);
			// The ready mark from the lobby is cleared as soon as play reaches this seat.
			avtSc.SetReady (false);
			avtSc.RunTimeCicle ();
		} else {
			AvatarPokerScript avtSc = getAvatarScript (svPos);
			avtSc.SetTotalTimeRun (TIME_TURN);
			avtSc.SetReady (false);
			avtSc.RunTimeCicle ();
		}
	}

    /// <summary>
    /// Returns the rotated client seat for a server seat, or -1 when no listed player holds it. The
    /// loop stops at the match, so players after it in the list keep their old clientPos.
    /// </summary>
    public int GetClientPosFromServerPos(int svPos){
        foreach (BasePlayer bp in mArrPlayer) {
            // Refreshes every player's client seat while searching, so seats stay right after the
            // local seat changes.
            bp.clientPos = GetTblPs(srv6hPos, bp.serverPos);
            if (bp.serverPos == svPos)
            {
                return bp.clientPos;
            }
        }
        return -1;
	}



    /// <summary>
    /// Entry point for server events: the queue check runs first, then the base handler, then this
    /// table's cases.
    /// </summary>
    public override void OnDispatch(KEvent kEvent)
    {
        // While a queue flush is pending, every event except a player leaving is stored and
        // replayed later by DoActionQueue; leave events bypass the queue so the seat list stays
        // current.
        if (onQueue && kEvent.eventId != BemConstants.EVENT_LEAVE_TABLE_DONE)
        {
            eventsQueue.Add(kEvent);
            Debug.Log("---------Event =" + kEvent.eventId);
            return;
        }

        // The base class sees each event that is not queued, before this class's cases.
        base.OnDispatch(kEvent);

        switch (kEvent.eventId)
        {
            // Both events carry a single message string that is shown as a toast.
            case BemConstants.EVENT_SET_NUM_PLAYER_DONE:
            case BemConstants.EVENT_SET_TBL_PWD_DONE:
                bem.proto.CommonString chatComStr = (bem.proto.CommonString)kEvent.dataObject;
                ShowToastMessage(chatComStr.value);
                break;
            case BemConstants.EVENT_SET_QUICK_PLAY:
                // Payload is [mode, seconds per turn]. Mode 1 turns quick play on and any other
                // value turns it off.
                bem.proto.CommonVectorValue comVect = (bem.proto.CommonVectorValue)kEvent.dataObject;
                List<long> lcomV = comVect.lstIntValue;
                long qiuckplay_mode = lcomV[0];
                long time_pertrun = lcomV[1];
                if (qiuckplay_mode == 1)
                {
                    ShowPanelMarqueeText(string.Format("Bàn thiết lập ở chế độ chơi nhanh, thời gian chờ mỗi lượt là {0} giây", time_pertrun));
                    mQuickPlay = true;
                }
                else
                {
                    ShowPanelMarqueeText(string.Format("Bàn thiết lập ở chế độ chơi nhanh, thời gian chờ mỗi lượt là {0} giây", time_pertrun));
                    mQuickPlay = false;
                }
                // The server's turn length replaces TIME_TURN and the length of every avatar timer
                // at once.
                TIME_TURN = time_pertrun;
                SetAvatarRunTime(TIME_TURN);
                break;
            case BemConstants.EVENT_RESUME_GAME:
                // Example payload [3, 10, 22, 35, -1, 60, 70]: turn seat 3, hand 10, 22, 35, and
                // board cards 60 and 70 shown face up as 8 and 18.
                bem.proto.CommonVectorValue mbPkg999 = (bem.proto.CommonVectorValue)kEvent.dataObject;
                List<long> arr999 = mbPkg999.lstIntValue;
				int turnPos999 = (int)arr999[0];
				List<int> arrCard999 = new List<int> ();
				List<int> comCard999 = new List<int> ();
				int cntCard999 = 0;
				// The payload is the turn seat, then the player's own cards, a -1, then board
				// cards. Anything after a second -1 is dropped.
				for (int i = 1; i < arr999.Count; i++) {
					int cId = (int)arr999 [i];
					if (cId == -1) {
						cntCard999++;
						continue;
					}
					if (cntCard999 == 0) {
						arrCard999.Add (cId);
					}
					if (cntCard999 == 1) {
						comCard999.Add (cId);
					}
				}
				// The hand is rebuilt from the payload before the turn timer starts.
				mCard6h.InitCard(arrCard999);
				setOnTurn (turnPos999);
				foreach (int crId in comCard999) { 
					int crId2 = crId; 
					bool haimatSau = true;
					// Ids above 52 are face up once 52 is taken off. Exactly 52 stays face down
					// here, while the join path above treats 52 as face up.
					if (crId2 > 52) {
						crId2 -= 52;
						haimatSau = false;
					}
					// Board cards are all placed at POS_6H, the local client seat.
					mDeck.PLayerOnCard (POS_6H, crId2, false, haimatSau);
				}
				// The turn player must be listed. Their cardStack, when not -1, goes down through
				// PlayerDropCard at position POS_6H - 1.
				PokerPlayer b999 = GetPlayer (turnPos999);
				int topCard = -1;
				topCard = b999.cardStack;
				if (topCard != -1) {
					mDeck.PlayerDropCard (POS_6H - 1, topCard);
				}
				if (IsMe (b999.username)) {
					mActionBtnGroup.SetActiveGroup (GROUP_DROP);
				}
                break;
            
            case BemConstants.EVENT_CATTE_CHUNG:
                // Payload is [next turn seat, chungPos seat, card checCard, finsihCardId]. Only
                // the first three fields are used.
                bem.proto.CommonVectorValue vecO = (bem.proto.CommonVectorValue)kEvent.dataObject;
                List<long> arrValueO = vecO.lstIntValue;
                int pos556 = (int)arrValueO[0];
				int chungPos = (int)arrValueO [1];
				int checCard = (int)arrValueO [2];
                int finsihCardId = (int)arrValueO[3];
				int pos555 = GetClientPosFromServerPos (chungPos);
				BasePlayer bbp = GetPlayer (pos556);
				// Buttons are hidden first, so only the next player, when local, gets GROUP_DROP
				// back.
				mActionBtnGroup.SetActiveGroup (GROUP_NONE);
				if (IsMe (bbp.username)) {
					mActionBtnGroup.SetActiveGroup (GROUP_DROP);
				}

				setOnTurn (pos556);

				// The hand is read before DestroyAllCard below, so the other card's id can still
				// be looked up.
				List<GameObject> lstCard = mCard6h.GetListCard ();

				// checCard goes to the chungPos seat with flag 1, and a second card follows with
				// flag 0.
				mDeck.PlayerChungCard (pos555, checCard, 1);

				if (pos555 == POS_6H) {

					mCard6h.DestroyAllCard ();
					int hahaCard = -1;
					foreach (GameObject sp in lstCard) {
						CardScript cScript = sp.GetComponent<CardScript> ();
						// A second card can only be found when the local hand held exactly two
						// cards. In every other case -1 is passed, and the deck gets no known card
						// for this player.
						if (lstCard.Count == 2) {
							if (cScript.cardId != checCard) {
								hahaCard = cScript.cardId;
							}
						}
					}
					mDeck.PlayerChungCard (pos555, hahaCard, 0);
				} else {
					// Another player's second card is sent as -1, as its id is not known here.
					mDeck.PlayerChungCard (pos555, -1, 0);
				}

				// Clears the timer started above and any other running one, then starts the next
				// player's timer again.
				StopAllAvatarRunTime ();
				setOnTurn (pos556);

                break;

            case BemConstants.EVENT_CATTE_TUNG:
                // Each listed server seat gets the effect and the status label.
                bem.proto.CommonVectorValue beiOPkg = (bem.proto.CommonVectorValue)kEvent.dataObject;
                List<long> listBeiSap = beiOPkg.lstIntValue;
                foreach (long pos in listBeiSap)
                {
					int posC = (int)pos;
					mEffect.AddEffectToPos(srv6hPos,posC, "catte_chettung");
					SetStatusOnAvatar(posC,"Chết tùng");
                }
                break;
            case BemConstants.EVENT_SET_BLIND_DONE:
                // Payload [0] is the new blind, which replaces mBlind before the title is redrawn.
                bem.proto.CommonVectorValue vecA11 = (bem.proto.CommonVectorValue)kEvent.dataObject;
                List<long> arrPot11 = vecA11.lstIntValue;
                mBlind = arrPot11[0];
                UpdateTableInfo();
                SoundMng.GetInstance().PlaySoundBlindChange();
                string toastMsg = string.Format("Bàn thay đổi mức cược mới : {0}",mBlind);
                ShowToastMessage(toastMsg);
                Debug.Log(toastMsg);
                break;
            case BemConstants.EVENT_CHAN_DUOI_BAI:
                bem.proto.CommonVectorValue vecF10 = (bem.proto.CommonVectorValue)kEvent.dataObject;

                // Payload is [winner seat, card, third field].
                List<long> arrFin = vecF10.lstIntValue;
                int posWin = (int)arrFin[0];
                int cardWin = (int)arrFin[1];

                int nextCARD = (int)arrFin[2];

                // A value of 4 in the third field triggers the table-wide state effect.
                if (nextCARD == 4) {
                    mEffect.AddOnEffectState("catte_chung");
                }

                Debug.Log("------- posWin = "+posWin);
                // posWin of -1, or a winner no longer in the list, clears the card from the board
                // instead of giving it to anyone.
                if (posWin == -1)
                {
                    mDeck.ClearCardOnBoard(cardWin);
                }
                else
                {
                    BasePlayer winner = GetPlayer(posWin);
                    if (winner != null)
                    {
                        mDeck.PLayerOnCard(GetClientPosFromServerPos(posWin), cardWin,true,true);
                    }
                    else
                    {
                        mDeck.ClearCardOnBoard(cardWin);
                    }
                }
                
                // Names come back on each playing avatar after the trick is settled.
                foreach (BasePlayer p in mArrPlayer)
                {
                    if(p.isPlaying)
                        SetNameOnAvatar(p.serverPos);
                }
                break;

            
            case BemConstants.EVENT_PHOM_GUI_DONE:
				// Payload is [next turn seat, seat that played, card].
				bem.proto.CommonVectorValue vecThiep = (bem.proto.CommonVectorValue)kEvent.dataObject;
				List<long> arrValueThiep = vecThiep.lstIntValue;
				List<string> arrStrThiep = vecThiep.lstStringValue;



				int pos9999 = (int)arrValueThiep[0];
				int pos559 = (int)arrValueThiep[1];
                int cardID77 = (int)arrValueThiep[2];

				// Only the next player's timer is left running.
				StopAllAvatarRunTime ();
				BasePlayer b3333 = GetPlayer (pos9999);
				if (IsMe (b3333.username)) {
					mActionBtnGroup.SetActiveGroup (GROUP_DROP);
				} else {
					mActionBtnGroup.SetActiveGroup (GROUP_NONE);
				}
				StartAvatarRunTime (pos9999);

                // The card is placed at the playing seat's client position.
                mDeck.PLayerOnCard(GetClientPosFromServerPos(pos559), cardID77, false, false);
                SetStatusOnAvatar(pos559, "Thiệp bài");

                break;
            case BemConstants.EVENT_UPDATE_BALANCE_IN_GAME:
                // Payload is [seat, koin change, new total]. Seat -1 is ignored.
                bem.proto.CommonVectorValue vec3 = (bem.proto.CommonVectorValue)kEvent.dataObject;
                List<long> arrValue3 = vec3.lstIntValue;
                int pos033 = (int)arrValue3[0];
                long ejmoney = arrValue3[1];
                long totalPresent = arrValue3[2];
                if (pos033 != -1)
                {
                    UpdatePlayerBalance(pos033, totalPresent);

                    mEffect.AddKoinEffectToPos(srv6hPos, pos033, ejmoney);
                }
                break;
            case BemConstants.EVENT_DROP_CARD:
                SoundMng.GetInstance().PlaySoundDanhBai();

                // Payload is [current turn, previous turn, dropped card, draw seat, drawn card]. A
                // drawn card of -1 means no draw.
                bem.proto.CommonVectorValue vec6 = (bem.proto.CommonVectorValue)kEvent.dataObject;
                List<long> arrValue6 = vec6.lstIntValue;
                List<string> arrStr6 = vec6.lstStringValue;

                int curTurn = (int)arrValue6[0];

                int prevTurn = (int)arrValue6[1];
                int dropCardId = (int)arrValue6[2];
                int drawPos = (int)arrValue6[3];
                int drawCardId = (int)arrValue6[4];
                string myUsername = GetPlayerUsername(prevTurn);
                string curUsername = GetPlayerUsername(curTurn);
                string drawUsername = GetPlayerUsername(drawPos);

                SetStatusOnAvatar(prevTurn, "Đánh bài");

                // The local player loses the buttons after their own play. The check at the end
                // can give them back when the next turn is also theirs.
                if (IsMe(myUsername))
                {
					mActionBtnGroup.SetActiveGroup (GROUP_NONE);
                }
                // The draw is placed before the drop.
                if (drawCardId != -1)
                {
					BasePlayer getr = GetPlayer (drawPos);
                    mDeck.PLayerOnCard(GetClientPosFromServerPos(drawPos), drawCardId,true, false);
                }

                // The dropped card leaves from the previous player's client seat.
                mDeck.PlayerDropCard(GetClientPosFromServerPos(prevTurn), dropCardId);
                
                
                StopAllAvatarRunTime();
                setOnTurn(curTurn);

                // Checked last, so when the same local player plays twice in a row GROUP_DROP
                // wins.
                if (IsMe(curUsername))
                {
					mActionBtnGroup.SetActiveGroup (GROUP_DROP);
                }

                break;
            case BemConstants.EVENT_GAME_STARTED:
                // These flags are set before the payload is read. They drive the leave
                // confirmation and the button choices until the round ends.
                mGamePlaying = true;
                mMePlaying = true;
                mNeedToRegisterLeaveTable = true;
                bem.proto.CommonVectorValue mbPkg = (bem.proto.CommonVectorValue)kEvent.dataObject;
                // Payload is [turn seat, local hand ids...]. Every value after the first is a card
                // for the local hand.
                List<long> arr = mbPkg.lstIntValue;
                List<string> arrCardP = mbPkg.lstStringValue;
                int turnPos = (int)arr[0];

                List<int> arrCard = new List<int>();
                for (int i = 1; i < arr.Count; i++)
                    arrCard.Add((int)arr[i]);

                // Both the hand and the deck are cleared before the new cards are dealt, so
                // nothing from the previous round remains.
                mCard6h.ClearCard();

                mDeck.ClearCard();
                setOnTurn(turnPos);
                SoundMng.GetInstance().PlaySoundDeal10();
                mCard6h.InitCard(arrCard);
                string turnUsername = GetPlayerUsername(turnPos);
                
                // Each listed player is marked playing and their name is restored.
                foreach (BasePlayer p in mArrPlayer)
                {
                    p.isPlaying = true;
                    SetNameOnAvatar(p.serverPos);
                }

                if (IsMe(turnUsername))
                {
                    mActionBtnGroup.SetActiveGroup(GROUP_DROP);
                }
                else
                {
                    mActionBtnGroup.SetActiveGroup(GROUP_NONE);
                }
                break;

            case BemConstants.EVENT_HELP_GAME:
                bem.proto.CommonString helpCommStr = (bem.proto.CommonString)kEvent.dataObject;
                string gameHelp = helpCommStr.value;
                Debug.Log("Help=" + gameHelp);
                ShowGameHelpBox(gameHelp);
                break;

            case BemConstants.EVENT_LIST_INVIED_PLAYER_RECEIVED:
                bem.proto.CommonVectorValue vec5 = (bem.proto.CommonVectorValue)kEvent.dataObject;
                List<string> arrStr5 = vec5.lstStringValue;
                List<long> arrLong = vec5.lstIntValue;

                // Example: three koin values but four strings give two entries. A fifth and sixth
                // string would add the third.
                List<ActionItem> lstActionInvite = new List<ActionItem>();
                int maxItemCou = 10;
                for (int i = 0; i < arrLong.Count; i++)
                {
                    // Strings come in pairs (username, display name) for each koin value. Pairs
                    // stop when strings run out, and at most 10 entries are listed.
                    if (i * 2 >= arrStr5.Count)
                        break;
                    string u1 = arrStr5[i * 2];
                    // An empty display name falls back to the username.
                    string u2 = arrStr5[i * 2 + 1];
                    if (u2 == null || u2 == string.Empty)
                        u2 = u1;

                    long inviteKoin = arrLong[i];
                    string sDis = string.Format("{0} - Koin: {1}", u2, RallatorUtil.FormatCurrencyAndRoundUp(inviteKoin));
                    ActionItem ai = new ActionItem(-1, sDis, u1);
                    lstActionInvite.Add(ai);
                    if (i >= maxItemCou - 1)//gioi han so nguoi co the moi
                        break;
                }

                // Returns from OnDispatch, not just the case, when the UI Root is missing.
                if (lstActionInvite.Count > 0)
                {
                    GameObject uiRootI = GameObject.Find("UI Root");
                    if (uiRootI == null)
                        return;
                    UnityEngine.Object objPanelI = Resources.Load("PanelSelection", typeof(UnityEngine.Object));
                    GameObject goPanelI = NGUITools.AddChild(uiRootI, (GameObject)objPanelI);
                    PanelSelection panSelI = goPanelI.GetComponent<PanelSelection>();
                    panSelI.mSelectionItemClick = SelectionInviteClick;
                    panSelI.SetListActionItem("Mời chơi", lstActionInvite);
                }
                else
                {
                    ShowToastMessage("Không có người chơi rảnh");
                }

                break;

            case BemConstants.EVENT_GAME_CHAT:
                bem.proto.CommonVectorValue vec0 = (bem.proto.CommonVectorValue)kEvent.dataObject;
                List<string> arrStr0 = vec0.lstStringValue;
                string username = arrStr0[0];
                string aMsg = arrStr0[1];

                int atPos = GetServerPositionFromUsername(username);
                
                Debug.Log("-------srv 6h pos = "+srv6hPos+"|"+atPos);
                if (mEffect != null && atPos!=-1)
                {
                    mEffect.AddChatToPos(srv6hPos, atPos, aMsg);
                }
                break;

            case BemConstants.EVENT_TOGGLE_READY_DONE:
                // Parallel lists: arrStr[i] pairs with arrValue[i]. A value of 1 means ready and
                // anything else not ready.
                bem.proto.CommonVectorValue vec = (bem.proto.CommonVectorValue)kEvent.dataObject;
                List<string> arrStr = vec.lstStringValue;
                List<long> arrValue = vec.lstIntValue;
                long pCnt = arrValue.Count;
                for (int i = 0; i < pCnt; i++)
                {
                    string pUserName = arrStr[i];
                    int ready = (int)arrValue[i];
                    PlayerChangeReadyStatus(pUserName, ready == 1);
                }
                break;

            case BemConstants.EVENT_JOIN_TABLE_DONE:
                // Only the first parsed player is added and shown.
                bem.proto.JoinTableResponse joinTableResponse1 = (bem.proto.JoinTableResponse)kEvent.dataObject;
                ArrayList arrPlayer = TablesScene.ParseListPlayer(joinTableResponse1);
                // mGamePlaying is set if any player already listed is playing; it is not cleared
                // here.
                foreach (BasePlayer bpp in mArrPlayer)
                {
                    if (bpp.isPlaying)
                    {
                        mGamePlaying = true;
                    }
                }
                // The joining player's avatar is found and filled through PlayerJoin and
                // ShowInfoOnAvatar.
                if (arrPlayer.Count > 0)
                {
                    PokerPlayer pki = (PokerPlayer)arrPlayer[0];
                    GameObject panAvatar = GameObject.Find(PREFIX_AVATAR + pki.serverPos);
                    PlayerJoin(pki);
                }
                break;

            case BemConstants.EVENT_LEAVE_TABLE_DONE:
                // Strings are [user who left, new host, user whose turn it is]. All three are read
                // whoever left.
                bem.proto.CommonVectorValue vLt = (bem.proto.CommonVectorValue)kEvent.dataObject;
                List<string> lUsernameLt = vLt.lstStringValue;
                List<long> lIntValueLt = vLt.lstIntValue;
                string usernameLeft = lUsernameLt[0];
                string usernameChangeBanker = lUsernameLt[1];

                // When the local player leaves, the scene changes to the table list.
                if (IsMe(usernameLeft)) {
                    Application.LoadLevel("SceneTables");

                }
                else
                {
                    foreach (PokerPlayer bp in mArrPlayer)
                    {
                        if (bp.username == usernameLeft) {
                            PlayerLeaveTable(bp.serverPos);

                            //-----remove card lose ---
                            int p55 = GetClientPosFromServerPos(bp.serverPos);

                            // That seat's cards are cleared before the player is removed.
                            mDeck.ClearCard(p55, bp.serverPos);

                            // The break right after Remove matters, since an ArrayList enumerator
                            // throws if the list changes and iteration goes on.
                            mArrPlayer.Remove(bp);
                            break;
                        }
                    }
                }

                //----change turn 
                string userturn = lUsernameLt[2];
                // The turn passes to the named user only while a round runs and that user is still
                // listed.
                BasePlayer bpTurn = GetPlayer(userturn);
                if (mGamePlaying && bpTurn != null) {
					setOnTurn (bpTurn.serverPos);
                }

                // When the local player becomes host between rounds, their own ready flag is
                // cleared and the start buttons are shown.
                if (IsMe(usernameChangeBanker) && !mGamePlaying)
                {
                    PlayerChangeReadyStatus(usernameChangeBanker, false);
					mActionBtnGroup.SetActiveGroup (GROUP_START);
					mDeck.ClearCard ();
                }

                BasePlayer bpp2 = GetPlayer(usernameChangeBanker);
                string sName = bpp2.screenName;
                
                // The host toast and host icons only change when the new host differs from the
                // current one. bpp2 must exist: if the new host is missing from the list, this
                // throws.
                if (mHostName != usernameChangeBanker)
                {
                    if (IsMe(usernameChangeBanker))
                    {
                        ShowToastMessage("Bạn đã trở thành chủ bàn");
                    }
                    else
                    {
                        ShowToastMessage(bpp2.screenName + " đã trở thành chủ bàn");
                    }
                    mHostName = usernameChangeBanker;
                    CheckHost();
                }
                
                break;

            case BemConstants.EVENT_POKER_CHECK:
                // Payload [0] is the acting seat. Its timer stops, and the local player loses the
                // buttons when it was their seat.
                bem.proto.CommonVectorValue vecbet = (bem.proto.CommonVectorValue)kEvent.dataObject;
                List<long> arrbet = vecbet.lstIntValue;
                int srver = (int)arrbet[0];
				PokerPlayer bp666 = GetPlayer (srver);

                AvatarPokerScript avtBet = getAvatarScript(srver);

				if (avtBet != null) {
					avtBet.SetStatus("Bỏ tố");
				}
					

				StopAvatarRunTime (srver);

				string sU = GetPlayerUsername (srver);
				if (IsMe (sU)) {
					mActionBtnGroup.SetActiveGroup (GROUP_NONE);
				}
                break;

            case BemConstants.EVENT_POKER_BET:
                // Payload is [seat, koin to show, total, amount]. The koin goes on the avatar and
                // the amount into the status text.
                bem.proto.CommonVectorValue vecraise = (bem.proto.CommonVectorValue)kEvent.dataObject;
                List<long> arrraise = vecraise.lstIntValue;
                int poser = (int)arrraise[0];
                long dif = arrraise[1];
                long totalR = arrraise[2];
                long amount = arrraise[3];
                PokerPlayer raisePlayer = GetPlayer(poser);
                if (IsMe(raisePlayer.username))
                {
					AvatarScript vt7777 = goMyAVatar.GetComponent<AvatarScript>();
					if (vt7777) {
						vt7777.SetKoin (dif);
						vt7777.SetStatus ("Tố " + RallatorUtil.FormatCurrencyAndRoundUp (amount, 1000));
					}
                }
                else
                {
					AvatarPokerScript avt = getAvatarScript (poser);
					if (avt) {
						avt.SetKoin (dif);
						avt.SetStatus ("Tố " + RallatorUtil.FormatCurrencyAndRoundUp (amount, 1000));
					}
                }
                StopAvatarRunTime(poser);
                string sURaise = GetPlayerUsername(poser);
                if (IsMe(sURaise))
                {
					mActionBtnGroup.SetActiveGroup (GROUP_NONE);
                }

                break;

            case BemConstants.EVENT_POKER_CALL:
                // Payload is [seat, koin to show, added, total]. The total goes into the status
                // text.
                bem.proto.CommonVectorValue veccall = (bem.proto.CommonVectorValue)kEvent.dataObject;
                List<long> arrcall = veccall.lstIntValue;
                int pcall = (int)arrcall[0];
                long bm = arrcall[1];
                long added2 = arrcall[2];
                long total2 = arrcall[3];

                PokerPlayer bcall = GetPlayer(pcall);
                if (IsMe(bcall.username))
                {
					AvatarScript vt3333 = goMyAVatar.GetComponent<AvatarScript>();
					if (vt3333) {
						vt3333.SetKoin (bm);
						vt3333.SetStatus ("Theo " + RallatorUtil.FormatCurrencyAndRoundUp (total2, 1000));
					}
                }
                else
                {
					AvatarPokerScript avt = getAvatarScript (pcall);
					if (avt) {
						avt.SetKoin (bm);
						avt.SetStatus ("Theo " + RallatorUtil.FormatCurrencyAndRoundUp (total2, 1000));
					}
                }
                string sU555 = GetPlayerUsername(pcall);
                if (IsMe(sU555))
                {
					mActionBtnGroup.SetActiveGroup (GROUP_NONE);
                }

                break;
            
			case BemConstants.EVENT_XITO_CHOOSE_CARD:
				// Any open card-choice panel is closed before the pick is shown.
				if (scriptPnlChooseCard) {
					scriptPnlChooseCard.ButtonCloseClick ();
				}

				bem.proto.CommonVectorValue vecxito = (bem.proto.CommonVectorValue)kEvent.dataObject;
				List<long> arrxito = vecxito.lstIntValue;
				int srv777 = (int)arrxito [0];
				int cardId = (int)arrxito [1];

				string sU777 = GetPlayerUsername (srv777);
				if (IsMe (sU777)) {
					AvatarScript avt777 = goMyAVatar.GetComponent<AvatarScript> ();
					avt777.StopTimeCircle ();
				} else {
					GameObject goV7 = GameObject.Find (PREFIX_AVATAR + srv777);
					if (goV7 != null) {
						AvatarPokerScript avt777 = goV7.GetComponent<AvatarPokerScript> ();
						if (avt777) {
							avt777.StopTimeCircle ();
						}
					}
				}
				// Scans every id, so the last id that differs from cardId wins.
				foreach (int cs in arrCardChoose) {
					if (cs != cardId) {
						cardIdHide = cs;
					}
				}
				//open card
				if (IsMe (sU777)) {
					mDeck.PlayerInitCards (srv6hPos, srv777, true, cardIdHide);
				} else {
					mDeck.PlayerInitCards (srv6hPos, srv777, false, -1);
				}
				
				// The chosen card is dealt open to the picking seat after the first card above.
				mDeck.PlayerInitCards (srv6hPos, srv777, false, cardId);
				break;
                
			case BemConstants.EVENT_POKER_FOLD:
				// Payload is [seat, koin]. Other players fade to half alpha and show the status
				// and koin; the local player fades goMyAVatar and shows only the status.
				bem.proto.CommonVectorValue vecxiking = (bem.proto.CommonVectorValue)kEvent.dataObject;
				List<long> arrxiking = vecxiking.lstIntValue;
				int srv999 = (int)arrxiking [0];
				long srv999koin = arrxiking [1];
				BasePlayer bp999 = GetPlayer (srv999);

				// The fold seat must be listed, because bp999 is used without a check.
				if (!IsMe (bp999.username)) {


					GameObject goNgown999 = GameObject.Find (PREFIX_AVATAR + srv999);
					ChangeAlpha (goNgown999, 0.5f);

					AvatarPokerScript goV999 = getAvatarScript (srv999);
					if (goV999 != null) {
						goV999.SetStatus ("Úp bài");
						goV999.SetKoin (srv999koin);
					}
				}
				else{
                        ChangeAlpha(goMyAVatar, 0.5f);
                        AvatarScript avtMy = goMyAVatar.GetComponent<AvatarScript>();
						avtMy.SetStatus ("Úp bài");
				}
                break;
            
            
            case BemConstants.EVENT_PHOM_CARD_DRAWED:
                // Names come back on every playing avatar before the new cards are dealt.
                bem.proto.CommonVectorValue vecDeal = (bem.proto.CommonVectorValue)kEvent.dataObject;
                List<long> arrDeal = vecDeal.lstIntValue;
                foreach (PokerPlayer pp in mArrPlayer)
                {
                    if (IsMe(pp.username))
                    {
                        AvatarScript avtMeDeal = goMyAVatar.GetComponent<AvatarScript>();
                        if (pp.isPlaying)
                        {
                            avtMeDeal.SetNameOnAvatar();
                        }
                    }
                    else
                    {
                        AvatarPokerScript avtDeal = getAvatarScript(pp.serverPos);
                        if (pp.isPlaying && avtDeal)
                        {
                            avtDeal.SetNameOnAvatar();
                        }
                    }
                }
                // Payload holds [seat, card] pairs. Example: [1, 14, 3, 27] deals 14 to seat 1 and
                // 27 to seat 3.
                for (int i = 0; i < arrDeal.Count; i += 2)
                {
                    int dealPos = (int)arrDeal[i];
                    int dealCardId = (int)arrDeal[i + 1];
                    mDeck.PlayerInitCards(srv6hPos, dealPos, false, dealCardId);
                    BasePlayer dealPlayer = GetPlayer(dealPos);
                    List<int> lstDealCardId = new List<int>();
                    // htbListCard must hold a list for each dealt server seat, because it is read
                    // right after dealing.
                    List<GameObject> lstDealCard = (List<GameObject>)mDeck.htbListCard[dealPos];
                    foreach (GameObject goCard in lstDealCard)
                    {
                        CardScript cardSc = goCard.GetComponent<CardScript>();
                        lstDealCardId.Add(cardSc.cardId);
                    }
                }
                break;

            case BemConstants.EVENT_TINH_DIEM:
                // Timers and buttons stop before the result coroutine starts, and the coroutine
                // waits 1 s before drawing.
                StopAllAvatarRunTime();
                mActionBtnGroup.SetActiveGroup(GROUP_NONE);
				bem.proto.GambResultResponse raw8 = (bem.proto.GambResultResponse)kEvent.dataObject;
				List<bem.proto.GambPlayerResult> arr88 = raw8.lstResult;
                mGamePlaying = false;
                StartCoroutine(ShowGameResult(arr88));
                break;
        }
    }

    /// <summary>
    /// Returns the local screen offset of a client slot, with (0,0) at the centre.
    /// </summary>
    public Vector2 getPosOnScreenBySittingPos(int sittingPos)
    {
        // Layout assumes a 640-unit short side, with the long side scaled by the camera aspect.
        // Seats 1 and 4 sit on the sides, 2 and 3 on the top, and 0 at the bottom. Any slot
        // outside 0..4 returns (0,0).
        float vWidth = 640f;
        // vHeight is the long side, 640 × aspect: 960 for an aspect of 1.5.
        float vHeight = 640 * UICamera.mainCamera.aspect;

        float aHeight = 160f;
        float aWidth =120f;

        // Horizontal gap for the top seats: long side minus 240 and four avatar widths, shared by
        // 3. For an aspect of 1.5, (960 - 240 - 480) / 3 = 80.
        float botHGap = (vHeight - 240f - 4 * aWidth) / 3f;
        int botYGap = 70;
        Vector2 pos = new Vector2();

        // Slot 0 for any aspect: x = -60, y = -(640 - 70 - 320 - 80) = -170. For an aspect of 1.5,
        // slot 1 has x = -(960 - 20 - 480 - 60) = -400 and slot 4 has x = 960 - 20 - 480 - 60 - 20
        // = 380.
        if (sittingPos == 0)
        {
            pos.x = -aWidth / 2;
            pos.y =  - (vWidth - botYGap - vWidth / 2 - aHeight / 2);//ben duoi 6h
        }
        else if (sittingPos == 1)
        {
            pos.x = - (vHeight - PADDING_TOP - vHeight / 2 - aWidth/2);
            pos.y =0;
        }
        else if (sittingPos == 2)
        {
            // With the 1.5 aspect gap of 80, slot 2 gets x = -40 - 80 = -120 and y = 640 - 20 -
            // 320 - 80 = 220. Slot 3 mirrors it at x = 120.
            pos.x =-botHGap / 2-botHGap;
            pos.y = vWidth - PADDING_TOP -vWidth/2-aHeight/2;//ben tren
        } 
        else if (sittingPos == 3)
        {
            pos.x = botHGap / 2+botHGap;
            pos.y = vWidth - PADDING_TOP -vWidth/2-aHeight/2;//ben tren
        } 
        else if (sittingPos == 4)
        {
            pos.x =vHeight - PADDING_TOP -vHeight/2-aWidth/2-20;
            pos.y = 0;
        } 
        return pos;
    }

    /// <summary>
    /// After the delay, a seated player with five or more cards on the deck gets the best hand from
    /// PokerData.findMaxType highlighted.
    /// </summary>
    public IEnumerator GetCardTypeOnDealCommon(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (srv6hPos != -1)
        {
            List<int> ad = mDeck.GetLstMyCard(srv6hPos);
            foreach (int uu in ad)
            {
                Debug.Log("my card =" + uu);
            }

            bool get = true;

            // findMaxType is only asked when there are at least five cards.
            if (ad.Count >= 5 && get)
            {
                List<int> rs = PokerData.findMaxType(ad);

                // Entry 0 of findMaxType's result is the hand type; the rest are the card ids to
                // highlight.
                List<int> cSId = rs.GetRange(1, rs.Count - 1);
                Debug.Log("resuld count =" +rs.Count + " - type= " + rs[0]);
                mDeck.SetMyCardSelected(srv6hPos, cSId);
            }
        }
     
    }
    /// <summary>
    /// Sends the picked card id through the session.
    /// </summary>
    public void chooseCard(int cardId)
    {
        BemContext.GetInstance().session.xitoChooseCard(cardId);
    }

    /// <summary>
    /// Adds the player to mArrPlayer, and so to StaticData.listPlayer, and draws them on their
    /// avatar. clientPos is not set here; GetClientPosFromServerPos works it out when asked.
    /// </summary>
    private void PlayerJoin(PokerPlayer bp)
    {
        mArrPlayer.Add(bp);
        ShowInfoOnAvatar(bp);
    }

}
