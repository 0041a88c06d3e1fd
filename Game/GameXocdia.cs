/*
 * Runs the client side of a table betting game in a Unity/NGUI scene. It reads seating, timing and
 * the blind from StaticData, turns server events received in OnDispatch into label updates, chip
 * animations and host changes, and sends the player's bets and host actions through the session.
 * Chips are GameObjects tracked per bet area and per client seat in six nine-slot list arrays.
 * FlyKoin fills these lists, and the cancel, host-sell, leave and settlement paths empty them. A
 * round runs from GAME_STARTED through bet events and scoring to three chained coroutines that pay
 * out, fly chips to winners and destroy them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using bem.proto;
using UnityEngine;

public class GameXocdia : Gamb9Scene
{
    /// <summary>
    /// Area codes 0–5 sent with setXocdiaDeposit. FlyKoin's type switch and the settlement code use
    /// the same numbering for betChan, betLe, bet4Chan, bet4Le, bet1Le3Chan and bet3Le1Chan, in
    /// that order, which is why TYPE_4DO is 3 and TYPE_3TRANG is 4.
    /// </summary>
    public const int TYPE_CHAN_SRV = 0;
    public const int TYPE_LE_SRV = 1;
    public const int TYPE_4TRANG = 2;
    public const int TYPE_3TRANG = 4;
    public const int TYPE_3DO = 5;
    public const int TYPE_4DO = 3;
	private const int DEPTH_CARD_6h=10;
	/// <summary>
	/// DEPTH_EFFECT is the depth of the effect panel built in SetupLayoutXocdia. The value 14 of
	/// DEPTH_DECK is also used by Bet as the list index of the bet amount.
	/// </summary>
	private const int DEPTH_EFFECT=11;
	private const int DEPTH_DECK=14;
	/// <summary>
	/// Ids passed to mActionBtnGroup.SetActiveGroup: the bet-control buttons shown to players and
	/// the three buttons shown to the host.
	/// </summary>
	private const int GROUP_PLAY=0;
	private const int GROUP_HOST=1;
    /// <summary>
    /// Button ids handled by ButtonActionClick. ACTION_BAN_LE (12) and ACTION_CAI_CAN (13) also
    /// serve as the list indices of the seat and the balance in CancelBet, DoubleBet and Bet.
    /// ACTION_CAI_CAN is also the base index of the seat balances in the host-sell event.
    /// </summary>
    private const int ACTION_NONE=0;
    private const int ACTION_CANCEL_BET=1;
    private const int ACTION_RETRY_BET=2;
    private const int ACTION_DOUBLE_BET=3;
    private const int ACTION_BAN_CHAN=11;
    private const int ACTION_BAN_LE=12;
    private const int ACTION_CAI_CAN=13;

    /// <summary>
    /// Chip multipliers of the table blind. mCurrentDefaultKoin holds one of them, and the bet
    /// buttons send mTableBlind times that value.
    /// </summary>
    private const int DEFAULT_X1=1;
    private const int DEFAULT_X5=5;
    private const int DEFAULT_X10=10;
    private const int DEFAULT_X50=50;

    private const int TYPE_4RED=0;
    private const int TYPE_3RED=1;
    private const int TYPE_0RED=2;
    private const int TYPE_1RED=3;
    private const int TYPE_2RED=4;
    private const int TYPE_CHAN=5;
    private const int TYPE_LE=6;

	protected bool mEndRound=true;

    public GameObject lblCoundChan;
    public GameObject lblCountLe;
    public GameObject imgHist;
    /// <summary>
    /// Players at the table, assigned from StaticData.listPlayer in SetupLayoutXocdia. PlayerJoin
    /// adds to it and the leave handler removes from it. Several loops cast each entry to
    /// XocdiaPlayer, so every entry must be one.
    /// </summary>
    protected ArrayList mArrXdPlayer;
    protected long mTableBlind;
    protected bool mTestGame;
    bool imHost;

    /// <summary>
    /// Phase lengths. SetupLayoutXocdia overwrites all three from the packed StaticData.time value
    /// before any timer or effect reads them.
    /// </summary>
    private int TIME_BET=28000;
    private int TIME_PLAY=15000;
    private int TIME_CAIHO=8000;
    /// <summary>
    /// Seat value that stands for the host side. FlyKoin starts such chips at the host avatar and
    /// keeps them out of every per-seat list.
    /// </summary>
    private int POS_NHACAI=-1;
    /// <summary>
    /// Current chip multiplier. It starts at DEFAULT_X1, so a bet sends one table blind until the
    /// player picks another chip.
    /// </summary>
    private int mCurrentDefaultKoin=1;
    private List <KoinBet> PlayerBetKoin=new List<KoinBet>();
    public GameObject mPotX1;
    public GameObject mPotX5;
    public GameObject mPotX10;
    public GameObject mPotX50;
    /// <summary>
    /// Bet area objects. Each has SumMoney and MyMoney child labels and a UISprite whose sprite
    /// switches between focus_bet and normal_bet.
    /// </summary>
    public GameObject betChan, betLe, bet4Chan, bet4Le, bet1Le3Chan, bet3Le1Chan;
    GameObject avatarHost;
    GameObject mBoardKoin;
    /// <summary>
    /// Round history. Entries 0 and 1 are the counts shown in lblCoundChan and lblCountLe, and
    /// every later entry is one cell of the grid drawn by updateHistory.
    /// </summary>
    private List <long> arrHistory= new List<long>();
    public GameObject gameplay;
    public GameObject bat;
    public GameObject btnLamCai;
    public GameObject imgNhaCai;
    /// <summary>
    /// Time.time of the last cancel or retry request that was sent, used for the 5 s throttle in
    /// ButtonActionClick. A value of 0 means no request has been sent yet.
    /// </summary>
    private float mLastRetryTime;
    private float mLastCancelTime;
    /// <summary>
    /// Groups chip objects under one seat position. PlayerBetKoin is reset to an empty list of
    /// these at each round start.
    /// </summary>
    public class KoinBet
    {
        public int pos;
        public List<GameObject> money=new List<GameObject>();
        public KoinBet(int pos)
        {
            this.pos=pos;
        }
        public void AddKoin(GameObject go )
        {
            money.Add(go);
        }

    }
    /// <summary>
    /// Chip objects per client seat 0–8. arrBoardBlind collects every seat chip that FlyKoin
    /// creates, across all areas, and is destroyed at round start. Each of the other six holds the
    /// chips lying on one bet area, which are moved, emptied or destroyed as bets are cancelled,
    /// sold, paid or cleared.
    /// </summary>
    private List<GameObject>[] arrBoardBlind = new List<GameObject>[9];
    private List<GameObject>[] arrChan = new List<GameObject>[9];
    private List<GameObject>[] arrLe = new List<GameObject>[9];
    private List<GameObject>[] arr4Trang = new List<GameObject>[9];
    private List<GameObject>[] arr4Do = new List<GameObject>[9];
    private List<GameObject>[] arr3Trang = new List<GameObject>[9];
    private List<GameObject>[] arr3Do = new List<GameObject>[9];
    /// <summary>
    /// SCREEN_WIDTH is 640 × camera aspect, about 1137.8 at 16:9. Adding half of it to the local x
    /// of mBoardKoin gives the point chips fly to or from for the local player. BOX_WIDTH and
    /// BOX_HEIGHT bound the random scatter of chips on a bet area.
    /// </summary>
    private float SCREEN_WIDTH;
    private float BOX_WIDTH;
    private float BOX_HEIGHT;
	/// <summary>
	/// Sprite names for a highlighted winning area and for a normal one, switched by KetQuaChanLe
	/// and Reset.
	/// </summary>
	string focus_bet="bg_game_xocdia_slot_border_img";
	string normal_bet="bg_game_xocdia_bet_slot_img";
    /// <summary>
    /// Adds the help button, sizes the layout, builds the table from StaticData and then allocates
    /// the nine per-seat chip lists. Those lists are allocated only here, so every handler that
    /// touches arrChan and the matching arrays relies on Start having run.
    /// </summary>
    public override void Start()
    {
        base.Start();

        //--------------- Add help button -------------------------------------------------
        GameObject btnMenu = GameObject.Find("AnchorTopLeft/ButtonMenu");
        // The help button is created from the ButtonHelp resource under the top-left anchor, the
        // same parent as the menu button, so both positions share one space.
        GameObject topLeft = GameObject.Find("AnchorTopLeft");
        UnityEngine.Object btnHelp_prefab = Resources.Load("ButtonHelp", typeof(UnityEngine.Object));
        var btnHelp = NGUITools.AddChild(topLeft, (GameObject)btnHelp_prefab);
        ButtonBaseScript btnHelp_script = btnHelp.GetComponent<ButtonBaseScript>();
        Vector2 v = (Vector2)(btnMenu.transform.localPosition);
        // Places help 80 units below the menu button. A menu button at (40, -40) puts help at (40,
        // -120).
        btnHelp_script.SetPostion(new Vector2(v.x, v.y - 80));
        btnHelp_script.callback = new ButtonBaseCallback(ButtonHelpClick);


        SCREEN_WIDTH = 640f * UICamera.mainCamera.aspect;
        BOX_WIDTH = 120;
        BOX_HEIGHT = 100;
        SetupLayoutXocdia();
        // Every seat gets empty lists for all seven arrays, so later code can index any seat 0–8
        // without a null check.
        for (int i = 0; i < 9; i++) {
            arrBoardBlind[i] = new List<GameObject>();
            arrChan[i] = new List<GameObject>();
            arrLe[i] = new List<GameObject>();
            arr4Do[i] = new List<GameObject>();
            arr4Trang[i] = new List<GameObject>();
            arr3Do[i] = new List<GameObject>();
            arr3Trang[i] = new List<GameObject>();
        }
    }



    #region Button help

    /// <summary>
    /// Opens the guide panel under UI Root with four guide pages. It returns without doing anything
    /// if the popup anchor or UI Root is missing from the scene.
    /// </summary>
    public void ButtonHelpClick(GameObject go)
    {
        GameObject panelPopup = GameObject.Find("PanelPopup/AnchorCenter");
        if (panelPopup == null) return;

        GameObject uiRoot = GameObject.Find("UI Root");
        if (uiRoot == null) return;

        UnityEngine.Object prefab = Resources.Load("PanelGuide", typeof(UnityEngine.Object));
        var helpGO = NGUITools.AddChild(uiRoot, (GameObject)prefab);
        PanelGuide helpScript = helpGO.GetComponent<PanelGuide>();

        helpScript.AddGuide("Guide/Guide2");

        //nen them 3 cai nua
        helpScript.AddGuide("Guide/Guide5");
        helpScript.AddGuide("Guide/Guide6");
        helpScript.AddGuide("Guide/Guide7");

    }


    #endregion

    
    //Setup avatar and koin mPot - x1x5x10x50
    private void SetupLayoutXocdia()
    {
      // Hides the host avatar until a host is known. The branch after the player loop turns it
      // back on when mHostName has been set.
      avatarHost=GameObject.Find("Avatar0");
      mBoardKoin = GameObject.Find("BoardMyKoin");
      avatarHost.SetActive(false);
      mArrXdPlayer = StaticData.listPlayer;
		
      // StaticData.time packs three numbers in decimal digits: time / 10000 is the play time, the
      // hundreds pair is the bet time and the last two digits are the host time. For 152808 this
      // gives TIME_PLAY = 15, TIME_BET = 28 and TIME_CAIHO = 8.
      long time = StaticData.time;
      TIME_CAIHO = (int)(time % 100);
      TIME_PLAY = (int)(time / 10000);
      TIME_BET = (int)((time / 100) % 100);
      mTestGame = false;
      // mTestGame was just set to false, so with no player list the rest of the setup is skipped,
      // including the effect panel, the chip labels and the action groups.
      if (mArrXdPlayer == null && !mTestGame) return;
      mGamePlaying = false;
      HideAllAvatar();
      //Tạm thời để test cho dễ
      int clientPosCurrentPlayer = 0;
      // Finds the server seat of the local player by username; it stays 0 if that player is not in
      // the list. The second loop repeats the search with XocdiaPlayer casts, so every entry must
      // be a XocdiaPlayer.
      if (mArrXdPlayer != null)
      {
          foreach (BasePlayer bp in mArrXdPlayer)
          {
              if (bp.username == BemContext.GetInstance().username)
              {
                  clientPosCurrentPlayer = bp.serverPos;
              }
          }
      }
      if (mArrXdPlayer != null)
      {
          foreach (XocdiaPlayer bp in mArrXdPlayer)
          {
              if (bp.username == BemContext.GetInstance().username) {
                clientPosCurrentPlayer=bp.serverPos;
              }
          }
      }
      // Called with the local player's server seat before the loop below reads
      // mapServerPosToClientPos for each player.
      CalculateGamePostionMapping(clientPosCurrentPlayer);

      mGamePlaying = false;
      HideAllAvatar();
      // Marks the table as playing if any seated player is in a round, stores each player's client
      // seat, draws the avatars, puts the local balance on the board and records the host's
      // username.
      if (mArrXdPlayer != null)
      {
          foreach (XocdiaPlayer bp in mArrXdPlayer)
          {
              if (bp.isPlaying) mGamePlaying = true;
              int clientPos = (int)mapServerPosToClientPos[bp.serverPos];
              bp.clientPos = clientPos;
              ShowInfoOnAvatar(bp);
              if (IsMe(bp.username))
              {
                  SetMoneyForPlayer(bp.serverPos, bp.balance);
              }
              if (bp.isHost)
              {
                  this.mHostName = bp.username;
              }
          }

      }
      // An empty mHostName means there is no host, and imgNhaCai is shown in place of the host
      // avatar. Equals needs mHostName to be non-null here.
      if (this.mHostName.Equals(string.Empty))
      {
          avatarHost.SetActive(false);
          imgNhaCai.SetActive(true);
      }
      else
      {
          avatarHost.SetActive(true);
          imgNhaCai.SetActive(false);
      }
      CreateActionGroup();

   


      CheckShowInvite();

      //Add Panel Effect render
      GameObject uiRoot = GameObject.Find ("UI Root");
      GameObject effectGO = NGUITools.AddChild(uiRoot);
      effectGO.name = "PanelEffect";
      UIPanel panelEffect = effectGO.AddComponent<UIPanel>();
      panelEffect.depth = DEPTH_EFFECT;
      mEffect = effectGO.AddComponent<EffectPanel>();
      mEffect.getAvatarScreenPointFromClientPos = GetAvatarScreenPosition;
      // mTableBlind is the unit for every bet and chip value: the bet buttons multiply it and Bet
      // divides by it.
      mTableBlind = StaticData.tableBlind;
      // Chip buttons show the amount each one bets; a blind of 1000 labels them 1000, 5000, 10000
      // and 50000 before formatting.
      GameObject.Find("BtnX1/Label").GetComponent<UILabel>().text =RallatorUtil.FormatCurrencyAndRoundUp(mTableBlind);
      GameObject.Find("BtnX5/Label").GetComponent<UILabel>().text =RallatorUtil.FormatCurrencyAndRoundUp(mTableBlind * 5);
      GameObject.Find("BtnX10/Label").GetComponent<UILabel>().text =RallatorUtil.FormatCurrencyAndRoundUp(mTableBlind * 10);
      GameObject.Find("BtnX50/Label").GetComponent<UILabel>().text =RallatorUtil.FormatCurrencyAndRoundUp(mTableBlind * 50);
      UpdateTableInfo();
      // When a round is already running, a wait message is shown unless the scene was opened by a
      // resume. Otherwise the xd_chovanmoi effect plays.
      if (mGamePlaying) {
          if(!StaticData.isResume)
          AddTopMessage("Bàn đang chơi. Hãy chờ ít phút.");
      }
      else {
      	mEffect.AddOnEffectState("xd_chovanmoi");
      }
      // The resume flag is cleared before the session is asked to resume, so a later load of this
      // scene does not resume again.
      if(StaticData.isResume) {
        StaticData.isResume = false;
        BemContext.GetInstance().session.ResumeGame();
      }
    }

    private void TestGame()
    {

    }

    /// <summary>
    /// Shows the short game title, the table name and the formatted blind in the table info label.
    /// </summary>
    private void UpdateTableInfo()
    {
        string info = string.Format("{0}. Bàn:{1} - Cược:{2}", RallatorUtil.GetShortGameTitleFromCode(BemContext.GetInstance().currentGameCode),
            StaticData.tableName, RallatorUtil.FormatCurrency(mTableBlind));

        SetTableInfo(info);
    }

    /// <summary>
    /// Registers both button groups with one callback. Each item's buttonId is the ACTION_* value
    /// that ButtonActionClick switches on. Players start on GROUP_PLAY, and host events switch the
    /// group to GROUP_HOST.
    /// </summary>
    public virtual void CreateActionGroup()
    {
        ButtonBaseCallback cb = new ButtonBaseCallback (ButtonActionClick);
        List<ActionItem> cancelGroup = new List<ActionItem> ();
        cancelGroup.Add (new ActionItem (ACTION_CANCEL_BET, "Hủy cược"));
        cancelGroup.Add (new ActionItem (ACTION_RETRY_BET, "Đặt lại"));
        cancelGroup.Add (new ActionItem (ACTION_DOUBLE_BET, "Đặt gấp đôi"));
        mActionBtnGroup.AddActionGroup (GROUP_PLAY, cancelGroup, cb);
        List<ActionItem> hostGroup = new List<ActionItem> ();
        hostGroup.Add (new ActionItem (ACTION_BAN_CHAN, "Bán chẵn"));
        hostGroup.Add (new ActionItem (ACTION_BAN_LE, "Bán lẻ"));
        hostGroup.Add (new ActionItem (ACTION_CAI_CAN, "Cân hết"));
        mActionBtnGroup.AddActionGroup (GROUP_HOST, hostGroup, cb);
        mActionBtnGroup.SetActiveGroup (GROUP_PLAY);
    }

    /// <summary>
    /// Linear search by username that returns -1 when no seated player matches. The GetPlayer
    /// overloads below search the same way and return null instead.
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

    protected BasePlayer GetPlayer(string username)
    {
        foreach (BasePlayer bp in mArrXdPlayer)
        {
            if (username == bp.username)
            {
                return bp;
            }
        }
        return null;
    }

    /// <summary>
    /// Looks up by client seat. The host-sell handler calls this for seats 0–8, and null marks an
    /// empty seat.
    /// </summary>
    protected override BasePlayer GetPlayer(int clientPos)
    {
        foreach (BasePlayer bp in mArrXdPlayer)
        {
            if (clientPos == bp.clientPos)
            {
                return bp;
            }
        }
        return null;
    }

    /// <summary>
    /// Seats a newly joined player. The server seat must already be a key of
    /// mapServerPosToClientPos, because the lookup result is cast to int directly.
    /// </summary>
    private void PlayerJoin(XocdiaPlayer bp)
    {

        int clientPos = (int)mapServerPosToClientPos[bp.serverPos];
        bp.clientPos = clientPos;
        mArrXdPlayer.Add(bp);

        ShowInfoOnAvatar(bp);
        CheckShowInvite();
    }


    /// <summary>
    /// Handles both action groups. Cancel and retry each allow one request per 5 s of Time.time,
    /// with separate timers, and the &gt; 0 test lets the first press through. For example, a
    /// cancel at 10.0 s followed by another at 13.0 s gets the wait toast, while one at 15.1 s is
    /// sent and restarts the timer. Double bet has no throttle.
    /// </summary>
    protected virtual void ButtonActionClick(GameObject goBtn)
    {
        ButtonBaseScript bbs = goBtn.GetComponent<ButtonBaseScript>();
        switch (bbs.buttonId)
        {
            case ACTION_CANCEL_BET:
                float time1 = 5; // 5s
                if (mLastCancelTime > 0 && Time.time - mLastCancelTime < time1)
                {
                    {
                        if (BemContext.GetInstance().mCurrentScence != null)
                        {
                            // The toast goes through BemContext's current scene and is skipped
                            // when that scene is null; the request is refused either way.
                            BemContext.GetInstance().mCurrentScence.ShowToastMessage("Bạn phải đợi 5s để thực hiện tiếp thao tác này");
                        }
                        return;
                    }
                }
                mLastCancelTime = Time.time;
                BemContext.GetInstance().session.huycuoc();
                break;
            case ACTION_RETRY_BET:
                float time2 = 5; // 5s
                if (mLastRetryTime > 0 && Time.time - mLastRetryTime < time2)
                {
                    {
                        if (BemContext.GetInstance().mCurrentScence != null)
                        {
                            BemContext.GetInstance().mCurrentScence.ShowToastMessage("Bạn phải đợi 5s để thực hiện tiếp thao tác này");
                        }
                        return;
                    }
                }
                mLastRetryTime = Time.time;
                BemContext.GetInstance().session.datlai();
                break;
            case ACTION_DOUBLE_BET:
                BemContext.GetInstance().session.gapdoi();
                break;
            // Host choices send setCaiHo codes 2, 3 and 1. The same codes come back as ketQua[22]
            // in EVENT_XOCDIA_CAIHO, where they choose the effect and which area's chips go back
            // to their seats.
            case ACTION_BAN_CHAN:
                BemContext.GetInstance().session.setCaiHo(2);
                break;
            case ACTION_BAN_LE:
                BemContext.GetInstance().session.setCaiHo(3);
                break;
            case ACTION_CAI_CAN:
                BemContext.GetInstance().session.setCaiHo(1);
                break;
            default:
                break;	
        }
    }
		
    private void KoinBlindSet(long koin)
    {
        BemContext.GetInstance().session.SetBlind(koin);
    }

    /// <summary>
    /// Starts the Dia countdown with the bet time. The host-decision event reuses the same view
    /// with TIME_CAIHO instead.
    /// </summary>
    private void RunTime()
    {
        GameObject dia = GameObject.Find("Dia");
        DiaView diaView = dia.GetComponent<DiaView>();
        diaView.SetTotalTimeRun(TIME_BET);
        diaView.RunTimeCicle();

    }

    private void StopRunTime() {
        GameObject dia = GameObject.Find("Dia");
        DiaView diaView = dia.GetComponent<DiaView>();
        diaView.StopTimeCircle();
    }

    /// <summary>
    /// The bowl helpers look up the Bat object on every call and drive its XocdiaVIew; Open also
    /// sets its nextTo to the origin first.
    /// </summary>
    private void ShakeBat()
    {
        GameObject goBat = GameObject.Find("Bat");
        XocdiaVIew xocdiaVIew = goBat.GetComponent<XocdiaVIew>();
        xocdiaVIew.mOnMove = false;
        xocdiaVIew.Shake();
    }

    private void OpenBat()
    {
        GameObject goBat = GameObject.Find("Bat");
        XocdiaVIew xocdiaVIew = goBat.GetComponent<XocdiaVIew>();
        xocdiaVIew.mOnMove = false;
        xocdiaVIew.nextTo =new Vector2(0, 0);
        xocdiaVIew.Open();
    }

    private void CloseBat()
    {
        GameObject goBat = GameObject.Find("Bat");
        XocdiaVIew xocdiaVIew = goBat.GetComponent<XocdiaVIew>();
        xocdiaVIew.Close();
    }

    /// <summary>
    /// Applies a cancelled bet. Indices 0–5 fill the SumMoney labels, 6–11 the MyMoney labels, 12
    /// is the cancelling player's server seat and 13 that player's new balance. The seat's chips on
    /// all six areas fly back to the player, and the six lists are replaced.
    /// </summary>
    protected void CancelBet(CommonVectorValue cvv){
        List<long> commonValues = cvv.lstIntValue;

        betChan.transform.Find("SumMoney").GetComponent<UILabel>().text= RallatorUtil.FormatCurrency(commonValues[0]);
        betLe.transform.Find("SumMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(commonValues[1]);
        bet4Chan.transform.Find("SumMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(commonValues[2]);
        bet4Le.transform.Find("SumMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(commonValues[3]);
        bet1Le3Chan.transform.Find("SumMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(commonValues[4]);
        bet3Le1Chan.transform.Find("SumMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(commonValues[5]);

        betChan.transform.Find("MyMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(commonValues[6]);
        betLe.transform.Find("MyMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(commonValues[7]);
        bet4Chan.transform.Find("MyMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(commonValues[8]);
        bet4Le.transform.Find("MyMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(commonValues[9]);
        bet1Le3Chan.transform.Find("MyMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(commonValues[10]);
        bet3Le1Chan.transform.Find("MyMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(commonValues[11]);


        // Index 12 is a server seat. It goes through mapServerPosToClientPos to find the list
        // slot, and IsMe(int) compares it by server seat.
        long clientPos=commonValues[ACTION_BAN_LE];
        long balance=commonValues[ACTION_CAI_CAN];
        int clientPos_=(int)mapServerPosToClientPos[(int)clientPos];

        // The local player's balance goes to the board label and to BemContext; anyone else's
        // balance goes to their avatar.
        if(IsMe((int)clientPos)) {
          mBoardKoin.transform.Find("Label").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(balance);
            BemContext.GetInstance().balance = balance;
        }
        else {
            UpdatePlayerBalance(clientPos_, balance);
        }

        Vector2 to=Vector2.zero;
        // Chips return to the board point (the x of mBoardKoin shifted by half the screen width)
        // for the local player, and otherwise to the avatar of that client seat.
        if(IsMe((int)clientPos)) {
            to=new Vector2(mBoardKoin.transform.localPosition.x+SCREEN_WIDTH/2,mBoardKoin.transform.localPosition.y);
        }
        else {
            to=GetAvatarScreenPosition(clientPos_);
        }

        // Each chip moves in 0.5 s with the extra true flag. Unity's null check also skips chips
        // that were already destroyed.
        foreach(GameObject go in arrChan[clientPos_]) {
            if(go!=null) {
                KoinFly kf=go.GetComponent<KoinFly>();
                kf.Move(to,0.5f,true);
            }
        }
        foreach(GameObject go in  arrLe[clientPos_]) {
            if(go!=null) {
                KoinFly kf=go.GetComponent<KoinFly>();
                kf.Move(to,0.5f,true);
            }
        }
        foreach(GameObject go in arr4Trang[clientPos_]) {
            if(go!=null) {
                KoinFly kf=go.GetComponent<KoinFly>();
                kf.Move(to,0.5f,true);
            }
        }
        foreach(GameObject go in arr4Do[clientPos_]) {
            if(go!=null) {
                KoinFly kf=go.GetComponent<KoinFly>();
                kf.Move(to,0.5f,true);
            }
        }
        foreach(GameObject go in arr3Trang[clientPos_]) {
            if(go!=null) {
                KoinFly kf=go.GetComponent<KoinFly>();
                kf.Move(to,0.5f,true);
            }
        }
        foreach(GameObject go in arr3Do[clientPos_]) {
            if(go!=null) {
                KoinFly kf=go.GetComponent<KoinFly>();
                kf.Move(to,0.5f,true);
            }
        }

        // The lists are replaced rather than cleared, so the returning chips are no longer
        // reachable from any area list. Their references stay in arrBoardBlind until the next
        // round start destroys them.
        arrChan[clientPos_]=new List<GameObject>();
        arrLe[clientPos_]=new List<GameObject>();
        arr4Trang[clientPos_]=new List<GameObject>();
        arr4Do[clientPos_]=new List<GameObject>();
        arr3Trang[clientPos_]=new List<GameObject>();
        arr3Do[clientPos_]=new List<GameObject>();


    }

    /// <summary>
    /// Uses the same list layout as CancelBet. Only the labels are updated, plus the board balance
    /// when index 12 is the local player's seat. No chips are created or moved here.
    /// </summary>
    protected void DoubleBet(CommonVectorValue cvv){

        List<long> commonValues = cvv.lstIntValue;

        betChan.transform.Find("SumMoney").GetComponent<UILabel>().text= RallatorUtil.FormatCurrency(commonValues[0]);
        betLe.transform.Find("SumMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(commonValues[1]);
        bet4Chan.transform.Find("SumMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(commonValues[2]);
        bet4Le.transform.Find("SumMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(commonValues[3]);
        bet1Le3Chan.transform.Find("SumMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(commonValues[4]);
        bet3Le1Chan.transform.Find("SumMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(commonValues[5]);

        betChan.transform.Find("MyMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(commonValues[6]);
        betLe.transform.Find("MyMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(commonValues[7]);
        bet4Chan.transform.Find("MyMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(commonValues[8]);
        bet4Le.transform.Find("MyMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(commonValues[9]);
        bet1Le3Chan.transform.Find("MyMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(commonValues[10]);
        bet3Le1Chan.transform.Find("MyMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(commonValues[11]);

        long clientPos=commonValues[ACTION_BAN_LE];
        long balance=commonValues[ACTION_CAI_CAN];
        if(IsMe((int)clientPos)) {
            mBoardKoin.transform.Find("Label").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(balance);
        }
    }

    /// <summary>
    /// Redraws the history panel from arrHistory. Every active object named imgHist is destroyed
    /// first, which removes the clones from the previous draw because each clone is renamed
    /// imgHist. The counts come from entries 0 and 1, so the list needs at least two entries.
    /// </summary>
    public void updateHistory(){
        foreach (GameObject go in (GameObject[])FindObjectsOfType(typeof(GameObject)))
        {
                if(go.name=="imgHist"){
                    Destroy(go);
                }
        }
        int chanCount=(int)arrHistory[0];
        int leCount=(int)arrHistory[1];
        UILabel revertLbl=lblCoundChan.GetComponent<UILabel>();
        UILabel guestLbl=lblCountLe.GetComponent<UILabel>();
        revertLbl.text=string.Empty+chanCount;
        guestLbl.text=string.Empty+leCount;

        // Cells fill an 8-wide grid from the template's position, 29 units per column and 28 per
        // row. Entry 2 + k lands at column k % 8, row k / 8. For example, k = 10 lands at column
        // 2, row 1, offset (58, -28).
        int row=0;
        int column=0;
        for(int i=2;i<arrHistory.Count;i++){
            int item=(int)arrHistory[i];
            // The cells are parented under the TblThongke table, which is looked up again for
            // every cell.
            GameObject bDuTheShow =GameObject.Find("UI Root/GamePlay/AnchorLeft/TblThongke");
            var dl = NGUITools.AddChild(bDuTheShow,imgHist);
            dl.name="imgHist";
            // A value of 0 uses the xd_white sprite and 1 uses xd_red, both at 0.6 scale. Any
            // other value, such as the -1 added at round start, uses xd_history at the template's
            // scale.
            if(item==0){
                UISprite uiItem = dl.GetComponent<UISprite>();
                uiItem.spriteName="xd_white";
                uiItem.transform.localScale=new Vector3(0.6f,0.6f);
            }else if(item==1){
                UISprite uiItem = dl.GetComponent<UISprite>();
                uiItem.spriteName="xd_red";
                uiItem.transform.localScale=new Vector3(0.6f,0.6f);
            }else{
                UISprite uiItem = dl.GetComponent<UISprite>();
                uiItem.spriteName="xd_history";
            }
            Vector2 pos=(Vector2)imgHist.transform.localPosition;
            pos.x+=29*column;
            pos.y-=28*row;
            dl.transform.localPosition=(Vector3)pos;
            column++;
            // After each reset the column only counts up to 8, so this is true exactly when the
            // eighth cell of a row has just been placed.
            if(column>=8 && column%8==0){
                column=0;
                row++;
            }
            dl.SetActive(true);
        }
    }

    /// <summary>
    /// Routes server events after the base class has handled them. Each case casts dataObject to
    /// the type that event carries, so a payload of another type throws.
    /// </summary>
    public override void OnDispatch(KEvent kEvent)
    {
        base.OnDispatch (kEvent);
        switch (kEvent.eventId) {
           case BemConstants.EVENT_XOCDIA_GAPDOI:
              CommonVectorValue dbcp=(CommonVectorValue)kEvent.dataObject;
              DoubleBet(dbcp);
              break;
          case BemConstants.EVENT_XOCDIA_HUYCUOC:
              CommonVectorValue cccp=(CommonVectorValue)kEvent.dataObject;
              CancelBet(cccp);
              break;
          // Round start clears the labels and highlights, shakes the bowl, starts the bet timer
          // and resets the chip bookkeeping, in that order.
          case BemConstants.EVENT_GAME_STARTED:
              mNeedToRegisterLeaveTable=true;
              btnLamCai.SetActive(false);
              Reset();
              bat.GetComponent<XocdiaVIew>().Shake();
              RunTime();
              PlayerBetKoin= new List <KoinBet>();
              // A fresh history gets two zero counts so updateHistory can read entries 0 and 1.
              // The -1 then adds a pending cell for the round that is starting.
              if(arrHistory.Count==0){
                arrHistory.Add(0);
                arrHistory.Add(0);
              }
              arrHistory.Add(-1);
              updateHistory();
              mMePlaying = true;
              mGamePlaying = true;
              // Every seat chip from the last round is destroyed through arrBoardBlind, which
              // collects chips from all six areas, before the area lists are replaced.
              for (int i = 0; i < 9; i++) {
                  foreach (GameObject go in arrBoardBlind[i]) {
                      Destroy (go);
                  }
                  arrBoardBlind[i] = new List<GameObject>();
                  arrChan [i] = new List<GameObject> ();
                  arrLe [i] = new List<GameObject> ();
                  arr4Do [i] = new List<GameObject> ();
                  arr4Trang [i] = new List<GameObject> ();
                  arr3Do [i] = new List<GameObject> ();
                  arr3Trang [i] = new List<GameObject> ();
              }
              // The effect length is a third of the bet time using integer division; a bet time of
              // 28 gives 9.
              mEffect.AddOnEffectState("xd_choncua",TIME_BET/3);
              break;
          case BemConstants.EVENT_XOCDIA_DAT_CUA:
              CommonVectorValue proto=(CommonVectorValue)kEvent.dataObject;
              Bet(proto);
              break;
          // The server sends the whole history in the same layout, two counts followed by cells,
          // and it replaces the local list. The next round start appends its -1 to this list.
          case BemConstants.EVENT_XOCDIA_KETQUA:
              CommonVectorValue roomVar=(CommonVectorValue)kEvent.dataObject;
              arrHistory=roomVar.lstIntValue;
              updateHistory();
              break;
          case BemConstants.EVENT_JOIN_TABLE_DONE:
              Debug.Log("EVENT_JOIN_TABLE_DONE");
              JoinTableResponse po = (JoinTableResponse)kEvent.dataObject;
              ArrayList arrPlayer =  TablesScene.ParseListPlayer(po);
              if (arrPlayer.Count > 0)
              {
                  // Only the first parsed player is seated; an empty list changes nothing.
                  XocdiaPlayer bp = (XocdiaPlayer)arrPlayer[0];
                  PlayerJoin(bp);
              }
              break;
          // Leave payload: entry 0 turns on the kick toast when it is 1, entry 1 is the leaving
          // player's server seat, and entry 2 is the host's server seat, or -1 when there is no
          // host.
          case BemConstants.EVENT_LEAVE_TABLE_DONE:
              CommonVectorValue cvv=(CommonVectorValue)kEvent.dataObject;
              List<long> commonValues = cvv.lstIntValue;
              List<string> commonStrings = cvv.lstStringValue;
              long isSelf = commonValues[0];
              int serverPosSet = (int)commonValues[1];
              int nhaCaiServerPos= (int)commonValues[2];
              // When a host remains, their details go on the host avatar, their normal seat avatar
              // is hidden and an invite slot is shown in its place. If the host is the local
              // player, that player gets the host buttons instead.
              if(nhaCaiServerPos!=-1){
                  BasePlayer host = GetPlayer(
                      getClientPosFromSvPos(nhaCaiServerPos));
                  this.mHostName = host.username;

                  avatarHost.SetActive (true);
                  imgNhaCai.SetActive (false);
                  btnLamCai.SetActive(false);

                  AvatarScript script =
                      avatarHost.GetComponent<AvatarScript> ();
                  script.SetAvatarInfo(host.clientPos, 
                      host.screenName, 
                      host.username, 
                      host.avatarName, 
                      host.balance, 
                      host.vipLevel);
                  script.CheckShowHostIcon(host.username);
                  if (!IsMe (host.username)) {
                      GameObject goOldAvatar =
                          GameObject.Find ("Avatar" + host.clientPos);
                      if (goOldAvatar != null) {
                          goOldAvatar.SetActive (false);
                      }
                      GameObject goInvite =
                          GameObject.Find ("Invite" + host.clientPos);
                      if (goInvite != null) {
                          goInvite.SetActive (true);
                      }
                  }
                  else{
                      mActionBtnGroup.SetActiveGroup(GROUP_HOST);
                  }
              }
              else{
                  this.mHostName = string.Empty;

                  // With no host the placeholder returns, the take-host button appears only
                  // between rounds, and the player buttons are restored.
                  avatarHost.SetActive(false);
                  imgNhaCai.SetActive(true);
                  if(!mGamePlaying){
                      btnLamCai.SetActive(true);
                  }
                  mActionBtnGroup.SetActiveGroup(GROUP_PLAY);
              }
              bool typeSelf = (isSelf == 1);
              // The leaving seat must still be in mArrXdPlayer here, or GetPlayer returns null and
              // reading its username throws.
              BasePlayer removedPlayer =
                  GetPlayer (getClientPosFromSvPos (serverPosSet));
              string username = removedPlayer.username;

              // The leaver's chips on all six areas are destroyed and the lists emptied. Their
              // references in arrBoardBlind are left for the next round start.
              foreach (GameObject go in arrChan[removedPlayer.clientPos]) {
                  Destroy(go);
              }
              foreach (GameObject go in arrLe[removedPlayer.clientPos]) {
                  Destroy(go);
              }
              foreach (GameObject go in arr4Trang[removedPlayer.clientPos]) {
                  Destroy(go);
              }
              foreach (GameObject go in arr4Do[removedPlayer.clientPos]) {
                  Destroy(go);
              }
              foreach (GameObject go in arr3Trang[removedPlayer.clientPos]) {
                  Destroy(go);
              }
              foreach (GameObject go in arr3Do[removedPlayer.clientPos]) {
                  Destroy(go);
              }
              arrChan[removedPlayer.clientPos].Clear();
              arrLe[removedPlayer.clientPos].Clear();
              arr4Trang[removedPlayer.clientPos].Clear();
              arr4Do[removedPlayer.clientPos].Clear();
              arr3Trang[removedPlayer.clientPos].Clear();
              arr3Do[removedPlayer.clientPos].Clear();

              // If the local player is the one removed, the kicked flag is set and the tables
              // scene loads. Otherwise the kick toast appears only when entry 0 was 1.
              if (IsMe (username)) {
                  StaticData.isKicked=true;
                  Application.LoadLevel ("SceneTables");
              }
              else if (typeSelf) {
                  string kickMessage =
                      string.Format ("{0} đã bị kick", removedPlayer.screenName);
                  ShowToastMessage (kickMessage);
              }
              // The loop breaks right after Remove, because enumerating an ArrayList further after
              // it has been modified would throw.
              foreach (BasePlayer bp in mArrXdPlayer) {
                  if (bp.username == username) {
                      PlayerLeaveTable (bp.clientPos);
                      mArrXdPlayer.Remove (bp);
                      break;
                  }
              }

              CheckShowInvite ();
              int bpClientPos = GetClientPositionFromUsername (username);
              break;
          case BemConstants.EVENT_TINH_DIEM:
              // Scoring ends the round. The flags are cleared first, and the take-host button
              // returns when there is no host, before the settlement animations start.
              mNeedToRegisterLeaveTable=false;
              mMePlaying =false;
              mGamePlaying = false;
              if(mHostName==string.Empty){
                  btnLamCai.SetActive(true);
              }
              XocdiaTinhdiem((GambResultResponse)kEvent.dataObject);
              break;
          // Host decision phase. Everyone sees the xd_caiho effect for TIME_CAIHO, but only the
          // host gets the host buttons and a countdown on the Dia view.
          case BemConstants.EVENT_XOCDIA_REQ_CAIHO:
              mEffect.AddOnEffectState("xd_caiho",TIME_CAIHO);
              if(IsMe(mHostName)){
                  mActionBtnGroup.SetActiveGroup(GROUP_HOST);
                  GameObject dia = GameObject.Find("Dia");
                  DiaView diaView = dia.GetComponent<DiaView>();
                  diaView.SetTotalTimeRun(TIME_CAIHO);
                  diaView.RunTimeCicle();
              }
              break;
          case BemConstants.EVENT_XOCDIA_CAIHO:
                // Host sell result. ketQua[0–5] fill the SumMoney labels and ketQua[6–11] the
                // MyMoney labels. ketQua[13 + s] is the new balance of client seat s for s = 0–8
                // (indices 13–21), and ketQua[22] is the host's choice code.
                CommonVectorValue prt=(CommonVectorValue)kEvent.dataObject;
              List<long> ketQua= prt.lstIntValue;
              List <long> PlayerBalance= new List<long>();
              List <long> meBalance= new List<long>();
              for(int ii=0;ii<=5;ii++){
                  meBalance.Add(ketQua[ii]);
              }
              for(int jj=6;jj<=11;jj++){
                  PlayerBalance.Add(ketQua[jj]);
              }
              betChan.transform.Find("SumMoney").GetComponent<UILabel>().text= RallatorUtil.FormatCurrency(meBalance[0]);
              betLe.transform.Find("SumMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(meBalance[1]);
              bet4Chan.transform.Find("SumMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(meBalance[2]);
              bet4Le.transform.Find("SumMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(meBalance[3]);
              bet1Le3Chan.transform.Find("SumMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(meBalance[4]);
              bet3Le1Chan.transform.Find("SumMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(meBalance[5]);

              betChan.transform.Find("MyMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(PlayerBalance[0]);
              betLe.transform.Find("MyMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(PlayerBalance[1]);
              bet4Chan.transform.Find("MyMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(PlayerBalance[2]);
              bet4Le.transform.Find("MyMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(PlayerBalance[3]);
              bet1Le3Chan.transform.Find("MyMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(PlayerBalance[4]);
              bet3Le1Chan.transform.Find("MyMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(PlayerBalance[5]);

              int isBan=(int)ketQua[22];

              // GetPlayer(int) is the client-seat overload. An empty seat still gets
              // UpdatePlayerBalance, and only the local player's seat also updates the board and
              // BemContext. Seat 3, for example, reads ketQua[16].
              for(int seatposition=0;seatposition<9;seatposition++){
                int index=ACTION_CAI_CAN+seatposition;
                BasePlayer bp=GetPlayer(seatposition);
                long playerBalance=ketQua[index];
                UpdatePlayerBalance(seatposition, playerBalance);
                if(bp!=null && IsMe(bp.username)){
                    mBoardKoin.transform.Find("Label").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(playerBalance);
                    BemContext.GetInstance().balance = playerBalance;
                }
              }
              // Code 1 only plays an effect. Codes 2 and 3 send every chip on betChan or betLe
              // back to its seat's avatar and empty that list, so those chips take no part in
              // settlement.
              if (isBan == 1)
              {
                  mEffect.AddOnEffectState("xd_caican");
              }
              else if (isBan == 2)
              {
                  mEffect.AddOnEffectState("xd_banchan");
                  for(int i=0;i<9;i++){
                      foreach (GameObject go in arrChan[i])
                      {
                          Vector2 to=GetAvatarScreenPosition(i);
                          if (go != null)
                          {
                              KoinFly kf = go.GetComponent<KoinFly>();
                              kf.Move(to, 0.5f, true);
                          }
                      }
                      arrChan[i].Clear();
                  }
              }
              else if (isBan == 3)
              {
                  mEffect.AddOnEffectState("xd_le");
                  for (int i = 0; i < 9; i++) {
                      foreach (GameObject go in arrLe[i]) {
                          Vector2 to = GetAvatarScreenPosition (i);
                          if (go != null) {
                              KoinFly kf = go.GetComponent<KoinFly> ();
                              kf.Move (to, 0.5f, true);
                          }
                      }
                      arrLe [i].Clear ();
                  }
              }

              break;
          case BemConstants.EVENT_XOCDIA_LAMCAI:
              // Entry 0 is the new host's server seat. newHostClientPos holds that server seat and
              // newHostServerPos holds the client seat it maps to, which is what GetPlayer and the
              // Avatar and Invite names need.
              CommonVectorValue newHost=(CommonVectorValue)kEvent.dataObject;
              List<long> newHostInfo = newHost.lstIntValue;
              int newHostClientPos= (int)newHostInfo[0];
              int newHostServerPos=getClientPosFromSvPos(newHostClientPos);
              BasePlayer newhost = GetPlayer(newHostServerPos);
              string newhostUserName=string.Empty;
              // The toast names the local player with a fixed word and everyone else by screen
              // name. newhost must be found, or reading its username throws.
              if(IsMe(newhost.username)){
                  newhostUserName="Bạn";
              }else{
                  newhostUserName=newhost.screenName;
              }
              ShowToastMessage(newhostUserName + "đã cầm cái");
              avatarHost.SetActive (true);
              imgNhaCai.SetActive (false);
              btnLamCai.SetActive(false);

              AvatarScript scriptNewHost =
                  avatarHost.GetComponent<AvatarScript> ();
              scriptNewHost.SetAvatarInfo(newhost.clientPos, 
                  newhost.screenName, 
                  newhost.username, 
                  newhost.avatarName, 
                  newhost.balance,
                  newhost.vipLevel);
              scriptNewHost.CheckShowHostIcon(newhost.username);

              if (!IsMe (newhost.username)) {
                  // As in the leave handler, the host's regular seat avatar is hidden and its
                  // invite slot shown, or the host buttons are shown when the local player is the
                  // host.
                  GameObject goOldAvatar =
                      GameObject.Find ("Avatar" + newHostServerPos);
                  if (goOldAvatar != null) {
                      goOldAvatar.SetActive (false);
                  }
                  GameObject goInvite =
                      GameObject.Find ("Invite" + newHostServerPos);
                  if (goInvite != null) {
                      goInvite.SetActive (true);
                  }
              }
              else{
                  mActionBtnGroup.SetActiveGroup(GROUP_HOST);
              }
              // The host-decision event checks IsMe(mHostName), so which client gets the host
              // buttons depends on this value.
              mHostName=newhost.username;
              break;
        }
    }
		
	/// <summary>
	/// Started alongside XocdiaKetquaMoney. Its 3 s wait matches clearBoard, which fires at 0.5 +
	/// 1.5 + 1 = 3 s. Each result sets the player's balance by server seat and floats their win or
	/// loss at their client seat, and a result whose username is no longer seated gets no label.
	/// The next-round effect then plays, and a queued leave is processed.
	/// </summary>
	public IEnumerator ShowGameResult(List<GambPlayerResult> arrResult){
		yield return new WaitForSeconds(3f);
		SoundMng.GetInstance().PlaySoundWin();
		//register move money effect
		foreach(GambPlayerResult result in arrResult){
			string usn=result.username;
            long blc=result.balance;
			long diff=result.money;
			int serverPos=GetServerPosByUsername(usn);
			SetMoneyForPlayer(serverPos,result.balance);
			
			int clientPos=GetClientPosByUsername(usn);
			if(clientPos!=-1){
				AddKoinEffectToPos(clientPos,diff,0);
			}
		}
		mEffect.AddOnEffectState("xd_chovanmoi");
        if (mRegToLeaveTable)
        {
            ProcessRequestLeaveTable();
        }
	}
	
	/// <summary>
	/// Both lookups cast each entry to XocdiaPlayer and return -1 when the username is not present.
	/// </summary>
	protected int GetServerPosByUsername(string username)
	{
		foreach(XocdiaPlayer bp in mArrXdPlayer)
		{
			if(bp.username.Equals(username))
			{
				return bp.serverPos;
			}
		}
		return -1;
	}
	
	protected int GetClientPosByUsername(string username)
	{
		foreach(XocdiaPlayer bp in mArrXdPlayer)
		{
			if(bp.username.Equals(username))
			{
				return bp.clientPos;
			}
		}
		return -1;
	}

	/// <summary>
	/// Registers avatars 1–8 and host avatar 0 with the click callback, registers invites 1–8, and
	/// creates the action panel at depth 20 that CreateActionGroup fills. Every Avatar and Invite
	/// object must exist, because the result of Find is used without a check. A stored time-play
	/// event is replayed through OnDispatch last, once these maps exist.
	/// </summary>
	protected override void SetupLayout() {

		for (int i = 1; i <= 8; i++) {
			GameObject goAvatar = GameObject.Find ("Avatar" + i);
			goAvatar.GetComponent<AvatarScript> ()
                .SetCallBack(new AvatarCallback(ClickOnAvatar));
			mapClientPosToAvatar.Add (i, goAvatar);
		}
        
        GameObject HostAvatar = GameObject.Find("Avatar" + 0);
        HostAvatar.GetComponent<AvatarScript>()
            .SetCallBack(new AvatarCallback(ClickOnAvatar));
        mapClientPosToAvatar.Add(0, HostAvatar);
  
        for (int i = 1; i <= 8; i++) {
			GameObject goInvite = GameObject.Find ("Invite" + i);
			mapClientPosToInvite.Add (i, goInvite);
		}
		GameObject uiRoot = GameObject.Find ("UI Root");
		GameObject panelGroupGO = NGUITools.AddChild (uiRoot);
		panelGroupGO.name = "PanelGameAction";
		UIPanel panel = panelGroupGO.AddComponent<UIPanel> ();
		panel.depth = 20;
		mActionBtnGroup = panelGroupGO.AddComponent<ActionButtonGroup> ();
        float actionGroupOffsetY = 15;
        if (BemContext.GetInstance().currentGameCode.Equals("lieng9p"))
        {
            actionGroupOffsetY = 20;
        }

		if (StaticData.kEventTimePlay != null) {
			OnDispatch (StaticData.kEventTimePlay);
		}
    }

	/// <summary>
	/// For seats 1–8, the invite slot is shown exactly when the avatar is inactive. Seat 0, the
	/// host avatar, has no invite.
	/// </summary>
	protected override void CheckShowInvite ()
	{
		int[] posList = {1,2,3,4,5,6,7,8};
		for (int i=0;i<posList.Length;i++) {
			int clientPos = posList [i];
			GameObject avatar = (GameObject)mapClientPosToAvatar [clientPos];
			GameObject invite = (GameObject)mapClientPosToInvite [clientPos];
			if (!avatar.activeSelf) {
				invite.SetActive (true);
			} else {
				invite.SetActive (false);
			}
		}
	}
	
	/// <summary>
	/// Calls the base version and then hides the host avatar as well.
	/// </summary>
	protected virtual void HideAllAvatar() {
		base.HideAllAvatar ();
        avatarHost.SetActive(false);
	}
    /// <summary>
    /// Bet buttons send the area code with mTableBlind × mCurrentDefaultKoin; blind 1000 with the
    /// X10 chip sends 10000. These buttons do nothing while mGamePlaying is false, except
    /// Button3Le1ChanClick, which checks mMePlaying.
    /// </summary>
    public void ButtonChanClick()
    {
        Debug.Log("Chan Click");
        if (!mGamePlaying) { return; }
        BemContext.GetInstance().session.setXocdiaDeposit(TYPE_CHAN_SRV, mTableBlind*mCurrentDefaultKoin);
    }
    public void ButtonLeClick()
    {
        Debug.Log("Le Click");
        if (!mGamePlaying) { return; }
        BemContext.GetInstance().session.setXocdiaDeposit(TYPE_LE_SRV, mTableBlind * mCurrentDefaultKoin);
    }
    public void Button4ChanClick()
    {
        Debug.Log("4 Chan Click");
        if (!mGamePlaying) { return; }
        BemContext.GetInstance().session.setXocdiaDeposit(TYPE_4TRANG, mTableBlind * mCurrentDefaultKoin);
    }
    public void Button4LeClick()
    {
        Debug.Log("4 Le Click");
        if (!mGamePlaying) { return; }
        BemContext.GetInstance().session.setXocdiaDeposit(TYPE_4DO, mTableBlind * mCurrentDefaultKoin);
    }
    public void Button1Le3ChanClick()
    {
        Debug.Log("1Le3Chan Click");
        if (!mGamePlaying) return;
        BemContext.GetInstance().session.setXocdiaDeposit(TYPE_3TRANG, mTableBlind * mCurrentDefaultKoin);
    }
    /// <summary>
    /// Sends the take-host request. The handlers show this button only when there is no host and no
    /// round is running.
    /// </summary>
    public void ButtonLamCaiClick() {
      BemContext.GetInstance().session.lamcai();
    }
    public void Button3Le1ChanClick()
    {
        Debug.Log("3Le1Chan Click");
        if (!mMePlaying) return;
        BemContext.GetInstance().session.setXocdiaDeposit(TYPE_3DO, mTableBlind * mCurrentDefaultKoin);
    }

    protected void XocdiaKetqua(CommonVectorValue proto)
    {
        List<int> arrKetQua = new List<int>();
        List<long> commonValues = proto.lstIntValue;
        int type=0;
        int point=0;
        for(int i=2;i<commonValues.Count;i++){
             long pointpro = commonValues[0];
             long pro = commonValues[1];
             point=(int)pointpro;
             type=(int)pro;
            arrKetQua.Add((int)commonValues[i]);
        }
    }

    /// <summary>
    /// Reads the result point from the first entry, so lstResult must not be empty. The highlights
    /// are applied at once, then the chip payout and the balance display run as parallel
    /// coroutines.
    /// </summary>
    protected void XocdiaTinhdiem(GambResultResponse proto)
    {
        List<GambPlayerResult> readResult = proto.lstResult;
        int point = readResult[0].point;
        int tlt = readResult[0].tlThoi;
        KetQuaChanLe(point);
        StartCoroutine(XocdiaKetquaMoney(point));
        StartCoroutine(ShowGameResult(proto.lstResult));
    }

    protected IEnumerator XocdiaKetquaFinalMoney(int point)
    {
        yield return new WaitForSeconds(2.5f);
        Reset();
        List <int> win=new List<int>();
        switch(point){
            case 0:
                win.Add(TYPE_3DO);
                win.Add(TYPE_CHAN_SRV);
                break;
            case 1:
                win.Add(TYPE_LE_SRV);
                win.Add(TYPE_3DO);
                break;
            case 2:
                win.Add(TYPE_CHAN_SRV);
                win.Add(TYPE_4TRANG);
                break;
            case 3:
                win.Add(TYPE_LE_SRV);
                win.Add(TYPE_3TRANG);
                break;
            case 4:
                win.Add(TYPE_CHAN_SRV);
                break;
        }
    }
    /// <summary>
    /// Public wrapper over FlyKoin with the same arguments. With svPos -1, the chip starts at the
    /// host avatar.
    /// </summary>
    public void flyKoinFromHost(int type,int koinType,int svPos){
      FlyKoin(type,koinType,svPos);
    }
    /// <summary>
    /// Settles the chips on the table after 0.5 s. The winning areas per point match KetQuaChanLe:
    /// 0 is betChan and bet4Le, 1 is betLe and bet3Le1Chan, 2 is betChan and bet4Chan, 3 is betLe
    /// and bet1Le3Chan, and 4 is betChan only. For every winning chip, a chip of the same value is
    /// flown from the host and appended to that seat's list, so each winner holds the stake plus a
    /// match.
    /// </summary>
    protected IEnumerator XocdiaKetquaMoney(int point)
    {
        yield return new WaitForSeconds(0.5f);
        List <int> win=new List<int>();
        // Losing chips fly to the local position of avatarHost.
        Vector2 to=(Vector2)avatarHost.transform.localPosition;
        // The temp arrays collect the host's matching chips so they are added only after each list
        // has been enumerated. Adding to arrChan[i] inside its own foreach would throw.
        List<GameObject>[] arrChan_Temp = new List<GameObject>[9];
        List<GameObject>[] arrLe_Temp = new List<GameObject>[9];
        List<GameObject>[] arr4Trang_Temp = new List<GameObject>[9];
        List<GameObject>[] arr4Do_Temp = new List<GameObject>[9];
        List<GameObject>[] arr3Trang_Temp = new List<GameObject>[9];
        List<GameObject>[] arr3Do_Temp = new List<GameObject>[9];
        switch(point){
            case 0:
               win.Add(TYPE_CHAN_SRV);
               win.Add(TYPE_4DO);
               for (int i = 0; i < 9; i++) {

                    //Change arrays
                    arrChan_Temp[i]=new List<GameObject>();
                    arrLe_Temp[i]=new List<GameObject>();
                    arr4Trang_Temp[i]=new List<GameObject> ();
                    arr4Do_Temp[i]=new List<GameObject> ();
                    arr3Trang_Temp[i]=new List<GameObject> ();
                    arr3Do_Temp[i]=new List<GameObject> ();

                    foreach (GameObject go in arrChan[i])
                    {
                        if (go != null)
                        {
                            KoinFly kf = go.GetComponent<KoinFly>();
                            // Area 0 with seat -1 creates a host chip over betChan carrying this
                            // chip's value. FlyKoin does not list host chips itself, so the
                            // returned chip is kept in the temp list.
                            GameObject goTemp = FlyKoin(0, kf.mKoinType, -1);
                            arrChan_Temp[i].Add(goTemp);
                        }
                    }
                    foreach (GameObject go in arrLe[i])
                    {
                        if (go != null)
                        {
                            KoinFly kf = go.GetComponent<KoinFly>();
                            kf.Move(to, 0.5f);
                        }
                    }
                    foreach (GameObject go in arr4Trang[i])
                    {
                        if (go != null)
                        {
                            KoinFly kf = go.GetComponent<KoinFly>();
                            kf.Move(to, 0.5f);
                        }
                    }
                    foreach (GameObject go in arr4Do[i])
                    {
                        if (go != null)
                        {
                            KoinFly kf = go.GetComponent<KoinFly>();
                            GameObject goTemp = FlyKoin(3, kf.mKoinType, -1);
                            arr4Do_Temp[i].Add(goTemp);
                        }
                    }
                    foreach (GameObject go in arr3Trang[i])
                    {
                        if (go != null)
                        {
                            KoinFly kf = go.GetComponent<KoinFly>();
                            kf.Move(to, 0.5f);
                        }
                    }
                    foreach (GameObject go in arr3Do[i])
                    {
                        if (go != null)
                        {
                            KoinFly kf = go.GetComponent<KoinFly>();
                            kf.Move(to, 0.5f);
                        }
                    }
                    // Winning lists grow by the host's chips. Losing lists are emptied while their
                    // chips are still flying to the host.
                    arrChan[i].AddRange(arrChan_Temp[i]);
                    arrLe[i].Clear();
                    arr4Trang[i].Clear();
                    arr4Do[i].AddRange(arr4Do_Temp[i]);
                    arr3Do[i].Clear();
                    arr3Trang[i].Clear();
                }
                break;
            case 1:
                win.Add(TYPE_LE_SRV);
                win.Add(TYPE_3DO);
                for (int i = 0; i < 9; i++) {
                    //Change arrays
                    arrChan_Temp[i]=new List<GameObject>();
                    arrLe_Temp[i]=new List<GameObject>();
                    arr4Trang_Temp[i]=new List<GameObject> ();
                    arr4Do_Temp[i]=new List<GameObject> ();
                    arr3Trang_Temp[i]=new List<GameObject> ();
                    arr3Do_Temp[i]=new List<GameObject> ();

                    foreach (GameObject go in arrChan[i])
                    {
                        if (go != null)
                        {
                            KoinFly kf = go.GetComponent<KoinFly>();
                            kf.Move(to, 0.5f);
                        }
                    }
                    foreach (GameObject go in arrLe[i])
                    {
                        if (go != null)
                        {
                            KoinFly kf = go.GetComponent<KoinFly>();
                            GameObject goTemp = FlyKoin(1, kf.mKoinType, -1);
                            arrLe_Temp[i].Add(goTemp);
                        }
                    }
                    foreach (GameObject go in arr4Trang[i])
                    {
                        if (go != null)
                        {
                            KoinFly kf = go.GetComponent<KoinFly>();
                            kf.Move(to, 0.5f);
                        }
                    }
                    foreach (GameObject go in arr4Do[i])
                    {
                        if (go != null)
                        {
                            KoinFly kf = go.GetComponent<KoinFly>();
                            kf.Move(to, 0.5f);
                        }
                    }
                    foreach (GameObject go in arr3Trang[i])
                    {
                        if (go != null)
                        {
                            KoinFly kf = go.GetComponent<KoinFly>();
                            kf.Move(to, 0.5f);
                        }
                    }
                    foreach (GameObject go in arr3Do[i])
                    {
                        if (go != null)
                        {
                            KoinFly kf = go.GetComponent<KoinFly>();
                            GameObject goTemp = FlyKoin(5, kf.mKoinType, -1);
                            arr3Do_Temp[i].Add(goTemp);
                        }
                    }
                    arrChan[i].Clear();
                    arrLe[i].AddRange(arrLe_Temp[i]);
                    arr4Trang[i].Clear();
                    arr4Do[i].Clear();
                    arr3Do[i].AddRange(arr3Do_Temp[i]);
                    arr3Trang[i].Clear();
                }
                break;
            case 2:
                win.Add(TYPE_CHAN_SRV);
                win.Add(TYPE_4TRANG);
                for (int i = 0; i < 9; i++) {
                    //Change arrays
                    arrChan_Temp[i]=new List<GameObject>();
                    arrLe_Temp[i]=new List<GameObject>();
                    arr4Trang_Temp[i]=new List<GameObject> ();
                    arr4Do_Temp[i]=new List<GameObject> ();
                    arr3Trang_Temp[i]=new List<GameObject> ();
                    arr3Do_Temp[i]=new List<GameObject> ();

                    foreach (GameObject go in arrChan[i])
                    {
                        if (go != null)
                        {
                            KoinFly kf = go.GetComponent<KoinFly>();
                            GameObject goTemp = FlyKoin(0, kf.mKoinType, -1);
                            arrChan_Temp[i].Add(goTemp);
                        }
                    }
                    foreach (GameObject go in arrLe[i])
                    {
                        if (go != null)
                        {
                            KoinFly kf = go.GetComponent<KoinFly>();
                            kf.Move(to, 0.5f);
                        }
                    }
                    foreach (GameObject go in arr4Trang[i])
                    {
                        if (go != null)
                        {
                            KoinFly kf = go.GetComponent<KoinFly>();
                            GameObject goTemp = FlyKoin(2, kf.mKoinType, -1);
                            arr4Trang_Temp[i].Add(goTemp);
                        }
                    }
                    foreach (GameObject go in arr4Do[i])
                    {
                        if (go != null)
                        {
                            KoinFly kf = go.GetComponent<KoinFly>();
                            kf.Move(to, 0.5f);
                        }
                    }
                    foreach (GameObject go in arr3Trang[i])
                    {
                        if (go != null)
                        {
                            KoinFly kf = go.GetComponent<KoinFly>();
                            kf.Move(to, 0.5f);
                        }
                    }
                    foreach (GameObject go in arr3Do[i])
                    {
                        if (go != null)
                        {
                            KoinFly kf = go.GetComponent<KoinFly>();
                            kf.Move(to, 0.5f);
                        }
                    }
                    arrChan[i].AddRange(arrChan_Temp[i]);
                    arrLe[i].Clear();
                    arr3Do[i].Clear();
                    arr4Do[i].Clear();
                    arr3Trang[i].Clear();
                    arr4Trang[i].AddRange(arr4Trang_Temp[i]);
                }
                break;
            case 3:
                win.Add(TYPE_LE_SRV);
                win.Add(TYPE_3TRANG);
                for (int i = 0; i < 9; i++) {
                    //Change arrays
                    arrChan_Temp[i]=new List<GameObject>();
                    arrLe_Temp[i]=new List<GameObject>();
                    arr4Trang_Temp[i]=new List<GameObject> ();
                    arr4Do_Temp[i]=new List<GameObject> ();
                    arr3Trang_Temp[i]=new List<GameObject> ();
                    arr3Do_Temp[i]=new List<GameObject> ();

                    foreach (GameObject go in arrChan[i])
                    {
                        if (go != null)
                        {
                            KoinFly kf = go.GetComponent<KoinFly>();
                            kf.Move(to, 0.5f);
                        }
                    }
                    foreach (GameObject go in arrLe[i])
                    {
                        if (go != null)
                        {
                            KoinFly kf = go.GetComponent<KoinFly>();
                            GameObject goTemp = FlyKoin(1, kf.mKoinType, -1);
                            arrLe_Temp[i].Add(goTemp);
                        }
                    }
                    foreach (GameObject go in arr4Trang[i])
                    {
                        if (go != null)
                        {
                            KoinFly kf = go.GetComponent<KoinFly>();
                            kf.Move(to, 0.5f);
                        }
                    }
                    foreach (GameObject go in arr4Do[i])
                    {
                        if (go != null)
                        {
                            KoinFly kf = go.GetComponent<KoinFly>();
                            kf.Move(to, 0.5f);
                        }
                    }
                    foreach (GameObject go in arr3Trang[i])
                    {
                        if (go != null)
                        {
                            KoinFly kf = go.GetComponent<KoinFly>();
                            GameObject goTemp = FlyKoin(4, kf.mKoinType, -1);
                            arr3Trang_Temp[i].Add(goTemp);
                        }
                    }
                    foreach (GameObject go in arr3Do[i])
                    {
                        if (go != null)
                        {
                            KoinFly kf = go.GetComponent<KoinFly>();
                            kf.Move(to, 0.5f);
                        }
                    }

                    arrChan[i].Clear();
                    arrLe[i].AddRange(arrLe_Temp[i]);
                    arr3Do[i].Clear();
                    arr4Do[i].Clear();
                    arr4Trang[i].Clear();
                    arr3Trang[i].AddRange(arr3Trang_Temp[i]);
                }
                break;
            case 4:
                win.Add(TYPE_CHAN_SRV);
                for (int i = 0; i < 9; i++) {
                    //Change arrays
                    arrChan_Temp[i]=new List<GameObject>();
                    arrLe_Temp[i]=new List<GameObject>();
                    arr4Trang_Temp[i]=new List<GameObject> ();
                    arr4Do_Temp[i]=new List<GameObject> ();
                    arr3Trang_Temp[i]=new List<GameObject> ();
                    arr3Do_Temp[i]=new List<GameObject> ();
                    foreach (GameObject go in arrChan[i])
                    {
                        if (go != null)
                        {
                            KoinFly kf = go.GetComponent<KoinFly>();
                            GameObject goTemp = FlyKoin(0, kf.mKoinType, -1);
                            arrChan_Temp[i].Add(goTemp);
                        }
                    }
                    foreach (GameObject go in arrLe[i])
                    {
                        if (go != null)
                        {
                            KoinFly kf = go.GetComponent<KoinFly>();
                            kf.Move(to, 0.5f);
                        }
                    }
                    foreach (GameObject go in arr4Trang[i])
                    {
                        if (go != null)
                        {
                            KoinFly kf = go.GetComponent<KoinFly>();
                            kf.Move(to, 0.5f);
                        }
                    }
                    foreach (GameObject go in arr4Do[i])
                    {
                        if (go != null)
                        {
                            KoinFly kf = go.GetComponent<KoinFly>();
                            kf.Move(to, 0.5f);
                        }
                    }
                    foreach (GameObject go in arr3Trang[i])
                    {
                        if (go != null)
                        {
                            KoinFly kf = go.GetComponent<KoinFly>();
                            kf.Move(to, 0.5f);
                        }
                    }
                    foreach (GameObject go in arr3Do[i])
                    {
                        if (go != null)
                        {
                            KoinFly kf = go.GetComponent<KoinFly>();
                            kf.Move(to, 0.5f);
                        }
                    }
                    arrChan[i].AddRange(arrChan_Temp[i]);
                    arrLe[i].Clear();
                    arr3Do[i].Clear();
                    arr4Do[i].Clear();
                    arr4Trang[i].Clear();
                    arr3Trang[i].Clear();
                }
                break;
        }
        // The steps run in a chain, not in parallel: flyKoinToWinner starts only after this pass
        // has finished.
        StartCoroutine(flyKoinToWinner());
    }
    /// <summary>
    /// After 1.5 s, every chip still listed, stake and host match alike, flies to its seat's
    /// position. Seat 0 resolves to the own-balance board through GetAvatarScreenPosition.
    /// </summary>
    protected IEnumerator flyKoinToWinner(){
        yield return new WaitForSeconds(1.5f);
        for (int i = 0; i < 9; i++) {
            Vector2 to = GetAvatarScreenPosition(i);
            foreach (GameObject go in arrChan[i])
            {
                if (go != null)
                {
                    KoinFly kf = go.GetComponent<KoinFly>();
                    kf.Move(to, 0.5f);
                }
            }
            foreach (GameObject go in arrLe[i])
            {
                if (go != null)
                {
                    KoinFly kf = go.GetComponent<KoinFly>();
                    kf.Move(to, 0.5f);
                }
            }
            foreach (GameObject go in arr4Trang[i])
            {
                if (go != null)
                {
                    KoinFly kf = go.GetComponent<KoinFly>();
                    kf.Move(to, 0.5f);
                }
            }
            foreach (GameObject go in arr4Do[i])
            {
                if (go != null)
                {
                    KoinFly kf = go.GetComponent<KoinFly>();
                    kf.Move(to, 0.5f);
                }
            }
            foreach (GameObject go in arr3Trang[i])
            {
                if (go != null)
                {
                    KoinFly kf = go.GetComponent<KoinFly>();
                    kf.Move(to, 0.5f);
                }
            }
            foreach (GameObject go in arr3Do[i])
            {
                if (go != null)
                {
                    KoinFly kf = go.GetComponent<KoinFly>();
                    kf.Move(to, 0.5f);
                }
            }
        }
        StartCoroutine(clearBoard());
    }
    /// <summary>
    /// One second after the winner flight, destroys all listed chips and empties the six area
    /// lists. arrBoardBlind keeps its references until the next round start.
    /// </summary>
    protected IEnumerator clearBoard(){
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < 9; i++)
        {
            foreach (GameObject go in arrChan[i])
            {
                Destroy(go);
            }
            foreach (GameObject go in arrLe[i])
            {
                Destroy(go);
            }
            foreach (GameObject go in arr4Trang[i])
            {
                Destroy(go);
            }
            foreach (GameObject go in arr4Do[i])
            {
                Destroy(go);
            }
            foreach (GameObject go in arr3Trang[i])
            {
                Destroy(go);
            }
            foreach (GameObject go in arr3Do[i])
            {
                Destroy(go);
            }
            arrLe[i].Clear();
            arrChan[i].Clear();
            arr3Do[i].Clear();
            arr4Do[i].Clear();
            arr4Trang[i].Clear();
            arr3Trang[i].Clear();
        }
    }
    /// <summary>
    /// Shows the point on the bowl view, plays the matching effect 120 units up and switches the
    /// winning areas to focus_bet. Reset switches all six back. A point outside 0–4 only shows the
    /// bowl result.
    /// </summary>
    protected void KetQuaChanLe(int point){
        bat.GetComponent<XocdiaVIew>().ShowChanle(point);
        switch(point){
            case 0:
                mEffect.AddOnEffectStateWithY("xd_tutudenchan",120);
                bet4Le.GetComponent<UISprite>().spriteName=focus_bet;
                betChan.GetComponent<UISprite>().spriteName=focus_bet;
                break;
            case 1:
                mEffect.AddOnEffectStateWithY("xd_batham_le",120);
                bet3Le1Chan.GetComponent<UISprite>().spriteName=focus_bet;
                betLe.GetComponent<UISprite>().spriteName=focus_bet;
                break;
            case 2:
                mEffect.AddOnEffectStateWithY("xd_tututrangchan",120);
                bet4Chan.GetComponent<UISprite>().spriteName=focus_bet;
                betChan.GetComponent<UISprite>().spriteName=focus_bet;
                break;
            case 3:
                mEffect.AddOnEffectStateWithY("xd_batrang_le",120);
                bet1Le3Chan.GetComponent<UISprite>().spriteName=focus_bet;
                betLe.GetComponent<UISprite>().spriteName=focus_bet;
                break;
            case 4:
                mEffect.AddOnEffectStateWithY("xd_xapdoi_chan",120);
              betChan.GetComponent<UISprite>().spriteName=focus_bet;
                break;
        }
    }

    /// <summary>
    /// Sets both labels on all six areas to zero and restores normal_bet. Round start calls it
    /// before any bet arrives.
    /// </summary>
    protected void Reset()
    {
        betChan.transform.Find("SumMoney").GetComponent<UILabel>().text="0";
        betLe.transform.Find("SumMoney").GetComponent<UILabel>().text="0";
        bet4Chan.transform.Find("SumMoney").GetComponent<UILabel>().text="0";
        bet4Le.transform.Find("SumMoney").GetComponent<UILabel>().text="0";
        bet1Le3Chan.transform.Find("SumMoney").GetComponent<UILabel>().text="0";
        bet3Le1Chan.transform.Find("SumMoney").GetComponent<UILabel>().text="0";

        betChan.transform.Find("MyMoney").GetComponent<UILabel>().text="0";
        betLe.transform.Find("MyMoney").GetComponent<UILabel>().text="0";
        bet4Chan.transform.Find("MyMoney").GetComponent<UILabel>().text="0";
        bet4Le.transform.Find("MyMoney").GetComponent<UILabel>().text="0";
        bet1Le3Chan.transform.Find("MyMoney").GetComponent<UILabel>().text="0";
        bet3Le1Chan.transform.Find("MyMoney").GetComponent<UILabel>().text="0";


        bet4Le.GetComponent<UISprite>().spriteName=normal_bet;
        betChan.GetComponent<UISprite>().spriteName=normal_bet;
        bet3Le1Chan.GetComponent<UISprite>().spriteName=normal_bet;
        betLe.GetComponent<UISprite>().spriteName=normal_bet;
        bet4Chan.GetComponent<UISprite>().spriteName=normal_bet;
        bet1Le3Chan.GetComponent<UISprite>().spriteName=normal_bet;
    }
    /// <summary>
    /// Applies one bet event. Entries 0–5 and 6–11 fill the labels, 12 is the bettor's server seat,
    /// 13 (read into balance) is passed to FlyKoin as the area code, 14 is the amount bet and 15 is
    /// the bettor's new balance.
    /// </summary>
    protected void Bet(CommonVectorValue proto)
    {
        List<long> commonValues = proto.lstIntValue;
        List <long> PlayerBalance= new List<long>();
        List <long> meBalance= new List<long>();
        for(int i=0;i<=5;i++){
            meBalance.Add(commonValues[i]);
        }
        for(int i=6;i<=11;i++){
            PlayerBalance.Add(commonValues[i]);
        }
        betChan.transform.Find("SumMoney").GetComponent<UILabel>().text= RallatorUtil.FormatCurrency(meBalance[0]);
        betLe.transform.Find("SumMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(meBalance[1]);
        bet4Chan.transform.Find("SumMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(meBalance[2]);
        bet4Le.transform.Find("SumMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(meBalance[3]);
        bet1Le3Chan.transform.Find("SumMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(meBalance[4]);
        bet3Le1Chan.transform.Find("SumMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(meBalance[5]);

        betChan.transform.Find("MyMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(PlayerBalance[0]);
        betLe.transform.Find("MyMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(PlayerBalance[1]);
        bet4Chan.transform.Find("MyMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(PlayerBalance[2]);
        bet4Le.transform.Find("MyMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(PlayerBalance[3]);
        bet1Le3Chan.transform.Find("MyMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(PlayerBalance[4]);
        bet3Le1Chan.transform.Find("MyMoney").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(PlayerBalance[5]);
        long clientPos=commonValues[ACTION_BAN_LE];
        long balance=commonValues[ACTION_CAI_CAN];
        long bet_type=commonValues[DEPTH_DECK];
        long cuaminh=commonValues[15];
        // Entry 12 is used as a server seat both here and in FlyKoin.
        SetMoneyForPlayer((int)clientPos, cuaminh);

        long koinlon=0;
        long koin10 =0;
        long koin5 =0;
        long koin1 =0;
        // Splits the amount greedily into 50, 10, 5 and 1 blind chips, each flown separately. With
        // blind 1000 and 67000: 1×50, leaving 17000 for 1×10, then 7000 for 1×5, then 2000 for
        // 2×1. Any remainder below one blind draws no chip, and a zero mTableBlind makes the long
        // division throw.
        koinlon=bet_type/(50*mTableBlind);
        koin10=(bet_type-koinlon*50*mTableBlind)/(10*mTableBlind);
        koin5=(bet_type-koinlon*50*mTableBlind-koin10*10*mTableBlind)/(5*mTableBlind);
        koin1=(bet_type-koinlon*50*mTableBlind-koin10*10*mTableBlind-koin5*5*mTableBlind)/(1*mTableBlind);
        for(long i=0;i<koinlon;i++){
            FlyKoin((int)balance,50,(int)clientPos);
        }
        for(long i=0;i<koin10;i++){
            FlyKoin((int)balance,10,(int)clientPos);
        }
        for(long i=0;i<koin5;i++){
            FlyKoin((int)balance,5,(int)clientPos);
        }
        for(long i=0;i<koin1;i++){
            FlyKoin ((int)balance,1,(int)clientPos);
        }

    }

    /// <summary>
    /// Creates one chip under gameplay and places it at the bettor: the host avatar for POS_NHACAI,
    /// the board point for the local player, or the seat's avatar otherwise. It then moves in 0.5 s
    /// to its bet area plus a random offset. Seat chips are recorded in their area list and in
    /// arrBoardBlind for their client seat, while host chips are only returned.
    /// </summary>
    protected GameObject FlyKoin(int type, int koinType, int svPos)
    {
        Vector2 from=Vector2.zero;
        Vector2 to=Vector2.zero;
        UnityEngine.Object box_prefab = Resources.Load ("Koin", typeof(UnityEngine.Object));
        var box = NGUITools.AddChild (gameplay, (GameObject)box_prefab);
        UISprite uiSprite=box.GetComponent<UISprite>();
        // For POS_NHACAI this is -1 unless some player has server seat -1. It is used as a list
        // index only for seat chips.
        int clientPos = getClientPosFromSvPos(svPos);
        string koinSpriteName=string.Empty;
        // An area code outside 0–5 leaves the destination at the origin and records the chip only
        // in arrBoardBlind.
        switch (type)
        {
        case 0:
            from = (Vector2)betChan.transform.localPosition;
            if(svPos!=POS_NHACAI){
                arrChan[clientPos].Add(box);
            }
            break;
        case 1:
            from = (Vector2)betLe.transform.localPosition;
            if(svPos!=POS_NHACAI){
                arrLe[clientPos].Add(box);
            }
            break;
        case 2:
            from = (Vector2)bet4Chan.transform.localPosition;
            if(svPos!=POS_NHACAI){
            arr4Trang[clientPos].Add(box);
            }
            break;
        case 3:
            from = (Vector2)bet4Le.transform.localPosition;
            if(svPos!=POS_NHACAI){
                arr4Do[clientPos].Add(box);
            }
            break;
        case 4:
            from = (Vector2)bet1Le3Chan.transform.localPosition;
            if(svPos!=POS_NHACAI){
                arr3Trang[clientPos].Add(box);
            }
            break;
        case 5:
            from = (Vector2)bet3Le1Chan.transform.localPosition;
            if(svPos!=POS_NHACAI){
                arr3Do[clientPos].Add(box);
            }
            break;
        }
        // koinType picks the sprite: 1 is chip_5, 5 is chip_25, 10 is chip_50 and 50 is chip_100.
        // Any other value leaves the sprite name empty.
        switch(koinType){
            case 1:
              to=(Vector2)mPotX1.transform.localPosition;
            koinSpriteName="chip_5";
            break;
            case 5:
              to=(Vector2)mPotX5.transform.localPosition;
            koinSpriteName="chip_25";
             break;
            case 10:
              to=(Vector2)mPotX10.transform.localPosition;
              koinSpriteName="chip_50";
                break;
            case 50:
              to=(Vector2)mPotX50.transform.localPosition;
              koinSpriteName="chip_100";
                break;
        }
        if(svPos==POS_NHACAI){
            to=(Vector2)avatarHost.transform.localPosition;
        }else if(!IsMe(svPos)){
            // Another player's chip starts at their avatar, so their server seat must be a key of
            // mapServerPosToClientPos.
            int clientPos_=(int)mapServerPosToClientPos[svPos];
            to=GetAvatarScreenPosition(clientPos_);
        }else{
            to=new Vector2(mBoardKoin.transform.localPosition.x+SCREEN_WIDTH/2,mBoardKoin.transform.localPosition.y);
        }
        if(svPos!=POS_NHACAI){
            arrBoardBlind[clientPos].Add(box);
        }
        // The scatter is between -60 and 60 on x and between -30 and 30 on y at the current box
        // size, which keeps chips 20 units inside the top and bottom of the bet area.
        Vector2 randomArea=new Vector2 (UnityEngine.Random.Range (-BOX_WIDTH / 2, BOX_WIDTH / 2), 
            UnityEngine.Random.Range (-BOX_HEIGHT / 2 + 20, BOX_HEIGHT / 2 - 20));
        uiSprite.spriteName=koinSpriteName;
        box.transform.localPosition = (Vector3)to;
        KoinFly kf = box.GetComponent<KoinFly>();
        // The chip stores its seat, area and value. The settlement code reads mKoinType to fly a
        // matching host chip.
        kf.mFromPlayerIndex = svPos;
        kf.mXocdia = type;
        kf.mKoinType = koinType;

        kf.Move (from+randomArea, 0.5f);

        return box;
    }

    /// <summary>
    /// Choosing a chip sets the multiplier and shows that chip's _hv sprite, while the other three
    /// show their plain sprites. Choosing the current chip again does nothing.
    /// </summary>
    public void ButtonKoinX1Click()
    {
        if (mCurrentDefaultKoin == DEFAULT_X1) { return; }
        mCurrentDefaultKoin = DEFAULT_X1;
        mPotX1.GetComponent<UIButton>().normalSprite = "chip_5_hv";
        mPotX5.GetComponent<UIButton>().normalSprite = "chip_25";
        mPotX10.GetComponent<UIButton>().normalSprite = "chip_50";
        mPotX50.GetComponent<UIButton>().normalSprite = "chip_100";
    }

    public void ButtonKoinX5Click()
    {
        if (mCurrentDefaultKoin == DEFAULT_X5) { return; }
        mCurrentDefaultKoin = DEFAULT_X5;
        mPotX1.GetComponent<UIButton>().normalSprite = "chip_5";
        mPotX5.GetComponent<UIButton>().normalSprite = "chip_25_hv";
        mPotX10.GetComponent<UIButton>().normalSprite = "chip_50";
        mPotX50.GetComponent<UIButton>().normalSprite = "chip_100";
    }

    public void ButtonKoinX10Click()
    {
      if (mCurrentDefaultKoin == DEFAULT_X10) { return; }
      mCurrentDefaultKoin=DEFAULT_X10;
      mPotX1.GetComponent<UIButton>().normalSprite = "chip_5";
      mPotX5.GetComponent<UIButton>().normalSprite = "chip_25";
      mPotX10.GetComponent<UIButton>().normalSprite = "chip_50_hv";
      mPotX50.GetComponent<UIButton>().normalSprite = "chip_100";
    }

    public void ButtonKoinX50Click()
    {
      if (mCurrentDefaultKoin == DEFAULT_X50) { return; }
      mCurrentDefaultKoin=DEFAULT_X50;
      mPotX1.GetComponent<UIButton>().normalSprite = "chip_5";
      mPotX5.GetComponent<UIButton>().normalSprite = "chip_25";
      mPotX10.GetComponent<UIButton>().normalSprite = "chip_50";
      mPotX50.GetComponent<UIButton>().normalSprite = "chip_100_hv";
    }
    public void TestTime()
    {
        RunTime();
    }
    /// <summary>
    /// Matches by server seat. It returns true only when the seat is held by the player whose
    /// username BemContext holds.
    /// </summary>
    protected bool IsMe(int pos)
    {
        foreach (BasePlayer bp in mArrXdPlayer)
        {
            if (bp.username == BemContext.GetInstance().username && bp.serverPos == pos)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Turns a client seat into the point chips and labels use. Seats 3–6 use the avatar's local
    /// position directly, 1–2 add the AnchorRight offset, 7–8 add the AnchorLeft offset, and seat 0
    /// returns the own-balance board plus AnchorRight. Missing avatars and seats outside 0–8 give
    /// (0, 0).
    /// </summary>
    public Vector2 GetAvatarScreenPosition(int clientPos)
    {
        if (clientPos == 4 || clientPos == 5 || clientPos == 6 || clientPos == 3)
        {
            GameObject go = (GameObject)mapClientPosToAvatar[clientPos];
            if (go == null)
            {
                return new Vector2(0, 0);
            }
            return go.transform.localPosition;
        }
        else if (clientPos == 1 || clientPos == 2 )
        {
            UIAnchor anchor = transform.Find("PanelAvatar/AnchorRight").GetComponent<UIAnchor>();
            GameObject go = (GameObject)mapClientPosToAvatar[clientPos];
            if (go == null)
            {
                return new Vector2(0, 0);
            }
            return go.transform.localPosition + anchor.transform.localPosition;
        }
        else if (clientPos == 8 || clientPos == 7 )
        {
            UIAnchor anchor = transform.Find("PanelAvatar/AnchorLeft").GetComponent<UIAnchor>();
            GameObject go = (GameObject)mapClientPosToAvatar[clientPos];
            if (go == null)
            {
                return new Vector2(0, 0);
            }
            return go.transform.localPosition + anchor.transform.localPosition;
        } else if (clientPos == 0) {
			UIAnchor anchor = transform.Find ("PanelAvatar/AnchorRight").GetComponent<UIAnchor> ();
			return mBoardKoin.transform.localPosition + anchor.transform.localPosition;
		}
        return new Vector2(0,0);
    }
    /// <summary>
    /// Linear search that returns -1 when no seated player has that server seat.
    /// </summary>
    public int getClientPosFromSvPos(int svPos){
        foreach(BasePlayer bp in mArrXdPlayer){
            if(bp.serverPos==svPos){
                return bp.clientPos;
            }
        }
        return -1;
    }
    /// <summary>
    /// Shows a new balance for a server seat, on the board for the local player or on the seat's
    /// avatar otherwise. It then stores the balance on every player record with that server seat.
    /// </summary>
    public void SetMoneyForPlayer(int svPos,long money){
        if(IsMe(svPos)){
            mBoardKoin.transform.Find("Label").GetComponent<UILabel>().text=RallatorUtil.FormatCurrency(money);
        }else{
            int clientPos_=getClientPosFromSvPos(svPos);
            GameObject goAvatar =(GameObject)mapClientPosToAvatar[clientPos_];
            if(goAvatar!=null){
                AvatarScript script =goAvatar.GetComponent<AvatarScript> ();
                script.SetKoin(money);
            }
        }
        foreach (XocdiaPlayer bp in mArrXdPlayer)
        {
            if(bp.serverPos==svPos){
                bp.balance=money;
            }
        }
    }

    /// <summary>
    /// Floats a signed amount label from 80 below a seat's point to 80 above it. Zero draws
    /// nothing, and negative amounts use the grey prefab. The label is kept within the screen width
    /// of 640 × aspect and within ±320 vertically, each with 10 units of padding.
    /// </summary>
    public void AddKoinEffectToPos(int clientPos, long koin, float yOffset)
    {
        if(koin==0){
            return;
        }
        string prefabName = koin >= 0 ? "LabelKoinYellow" : "LabelKoinGrey";
        UnityEngine.Object prefab = Resources.Load(prefabName, typeof(UnityEngine.Object));
        GameObject goKoin = NGUITools.AddChild(gameObject, (GameObject)prefab);
        LabelKoinScript koinScript = goKoin.GetComponent<LabelKoinScript>();
        koinScript.SetKoin(koin);
        Vector2 avatarPos = GetAvatarScreenPosition(clientPos);
        float fromX = avatarPos.x;
        float toX = fromX;
        float fromY = avatarPos.y - 80;
        float toY = avatarPos.y + 80;
        float paddingX = 10;
        Vector2 labelSize = koinScript.GetLabelSize();
        float labelWidth = labelSize.x;
        float labelHeight = labelSize.y;
        float clientWidth = 640;
        float width = 640f * UICamera.mainCamera.aspect;
        // At 16:9 the half width is about 568.9, so a 100-wide label at x = 560 is moved to 568.9
        // − 50 − 10 ≈ 508.9, and toX follows it to keep the rise vertical.
        if (fromX - labelWidth / 2 - paddingX < -width / 2)
        {
            fromX = -width / 2 + labelWidth / 2 + paddingX;
            toX = fromX;
        }
        if (fromX + labelWidth / 2 + paddingX > width / 2)
        {
            fromX = width / 2 - labelWidth / 2 - paddingX;
            toX = fromX;
        }
        // The vertical limits use the 640 height held in clientWidth, which gives a half range of
        // ±320.
        if (fromY - labelHeight / 2 - paddingX < -clientWidth / 2)
        {
            fromY = -clientWidth / 2 + labelHeight / 2 + paddingX;
        }
        if (fromY + labelHeight / 2 + paddingX > clientWidth / 2)
        {
            fromY = clientWidth / 2 - labelHeight / 2 - paddingX;
        }
        if (toY - labelHeight / 2 - paddingX < -clientWidth / 2)
        {
            toY = -clientWidth / 2 + labelHeight / 2 + paddingX;
        }
        if (toY + labelHeight / 2 + paddingX > clientWidth / 2)
        {
            toY = clientWidth / 2 - labelHeight / 2 - paddingX;
        }
        // yOffset is added after the clamping, so a non-zero offset can move the label past these
        // limits.
        fromY = fromY + yOffset;
        toY=toY+yOffset;
        koinScript.Move(new Vector2(fromX, fromY), new Vector2(toX, toY));
    }
}
