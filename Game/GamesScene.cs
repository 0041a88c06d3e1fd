/*
 * Runs the lobby screen: it builds a scrolling row of game buttons from the server's disable list,
 * fills in the player's name, balance, VIP badge and avatar, and shows notification badges and
 * server-message dialogs. Start does the setup in order, then asks the session for balance, top-up
 * type and top-rich data. Replies come back through OnDispatch, which updates labels, opens
 * dialogs or fills the tycoon avatars. Every game button routes to ButtonGameClick. That method
 * either opens a sub-game panel for grouped games through ShowSubGame, tracked in panelSubGame, or
 * stores the chosen game code in the shared BemContext and loads a tables scene. The disable list
 * in BemContext also carries notification counts, which are read once per run behind a static
 * flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Lobby scene built on BaseScene. Start, OnKeyBack, OnConnectSuccess and OnDispatch override its
/// hooks, and OnDispatch calls the base version before its own cases.
/// </summary>
public class GamesScene : BaseScene
{
	/// <summary>
	/// The *_FULL ids open a sub-game panel in ButtonGameClick. Their variants use the group id
	/// times ten plus an index, so 2 becomes 20, 21 and 22. Ids must stay unique because
	/// ButtonGameClick switches on them, and 99 is kept for the panel's close button.
	/// </summary>
	const int BUTTON_GAME_PHOM_FULL = 1;
	const int BUTTON_GAME_PHOM = 10;
	const int BUTTON_GAME_PHOM_SOLO = 11;
	const int BUTTON_GAME_TIENLEN_MN_FULL = 2;
	const int BUTTON_GAME_TIENLEN_MN = 20;
	const int BUTTON_GAME_TIENLEN_MN_SOLO = 21;
	const int BUTTON_GAME_TIENLEN_MN_NHAT_AN_TAT = 22;
	const int BUTTON_GAME_TIENLEN_MN_DC_FULL = 3;
	const int BUTTON_GAME_TIENLEN_MN_DC = 30;
	const int BUTTON_GAME_TIENLEN_MN_DC_SOLO = 31;
	const int BUTTON_GAME_BACAY = 4;
	const int BUTTON_GAME_LIENG_FULL = 5;
	const int BUTTON_GAME_LIENG_4P = 50;
	const int BUTTON_GAME_LIENG_9P = 51;
	const int BUTTON_GAME_SAM_FULL = 6;
	const int BUTTON_GAME_SAM = 60;
	const int BUTTON_GAME_SAM_SOLO = 61;
	const int BUTTON_GAME_MAUBINH_FULL = 7;
	const int BUTTON_GAME_MAUBINH = 70;
	const int BUTTON_GAME_MAUBINH_CHI_AT = 71;
	const int BUTTON_GAME_BACAY_CHUONG = 8;
	const int BUTTON_GAME_POKER = 9;
	const int BUTTON_GAME_XOCDIA = 100;
	const int BUTTON_GAME_XITO = 110;
	const int BUTTON_GAME_BAUCUA = 111;
	const int BUTTON_GAME_CATTE = 112;
	const int BUTTON_GAME_TAI_XIU = 13;
	const int BUTTON_GAME_LOTTERY = 14;
	/// <summary>
	/// Top-list buttons load their own scenes instead of setting a game code.
	/// </summary>
	const int BUTTON_TOP_VIP = 120;
	const int BUTTON_TOP_RICH = 121;
	const int BUTTON_TOP_LEVEL = 122;

	/// <summary>
	/// These sizes are used only by the vertical layout in AddGameButton2. CreateScrollGame steps
	/// by a literal 205 instead.
	/// </summary>
	const float HEIGHT_BUTTON = 186;
	const float WIDTH_BUTTON = 200;
	const float SPACING_BUTTON = 5;

	[HideInInspector]
	public List<GameObject> lstGameButton = new List<GameObject>();
	public GameObject mGoAdminChat;
	public GameObject mGoNotifyChat;
	public GameObject mGoNotifyMenu;
	public GameObject mGoNotifyMsg;

	bool chatNumber = false;

	/// <summary>
	/// Last horizontal scroll offset reported through ScrollUpdate. ButtonGameClick adds it to a
	/// button's x when it places the sub-game panel.
	/// </summary>
	float xScroll;
	[SerializeField]
	private GameObject goVip;
	[SerializeField]
	private TransformScript tsProfile;

	/// <summary>
	/// Non-null while a panel opened by ShowSubGame exists. The panel's id-99 button destroys it
	/// and resets this to null.
	/// </summary>
	GameObject panelSubGame;

	/// <summary>
	/// Avatar objects assigned outside this code. OnDispatch fills at most four of them with
	/// top-player data.
	/// </summary>
	public List<GameObject> mLstTycoon = new List<GameObject>();
	/// <summary>
	/// Users collected across top-player events until four are held. This class never clears the
	/// list, so later events are ignored.
	/// </summary>
	List<bem.proto.User> mLstTycoonUser = new List<bem.proto.User>();

	/// <summary>
	/// Static, so it survives scene reloads. The notification counts are parsed only on the first
	/// Start in a run and kept in BemContext afterwards.
	/// </summary>
	public static bool mHasParseNumberNotification = false;

	public override void Start ()
	{
		base.Start ();

		//save token
		Debug.Log ("save accesstoken roi ne");
		// Each lobby start stores the current P31FB Facebook access token under
		// KEY_FB_ACCESS_TOKEN.
		PlayerPrefs.SetString(KEY_FB_ACCESS_TOKEN, P31FB.Facebook.instance.accessToken);

		CreateScrollGame ();
		ShowPlayerInfo ();

		//Parse ket qua notification
		if (!mHasParseNumberNotification) {
			// Counts arrive as disable-list entries such as "notifyChat:5". GetNumberNotification
			// returns 0 when the prefix is absent.
			int numberChat = GetNumberNotification ("notifyChat:");
			int numberEvent = GetNumberNotification ("nhiemVu:");
			int numberTransferKoin = GetNumberNotification ("transferKoin:");

			Debug.Log ("----- num admin chat:" + numberChat);
			Debug.Log ("----- num event:" + numberEvent);
			Debug.Log ("----- num numberTransferKoin:" + numberTransferKoin);

			BemContext.GetInstance ().numberNotifyAdminChat = numberChat;
			BemContext.GetInstance ().numberNotifyEvent = numberEvent;
			BemContext.GetInstance ().numberNotifyTransfer = numberTransferKoin;
			mHasParseNumberNotification = true;
		}

		// Each badge shows its count in its Label child and is deactivated when the count is zero
		// or below.
		if (BemContext.GetInstance ().numberNotifyAdminChat > 0) {
			mGoNotifyChat.transform.Find("Label").GetComponent<UILabel>().text = "" + BemContext.GetInstance().numberNotifyAdminChat;
		}else{
			mGoNotifyChat.SetActive(false);
		}

		//NOTIFY MENU
		int numNotifyMenu = BemContext.GetInstance ().numberNotifyTransfer +
			BemContext.GetInstance ().numberNotifyEvent + BemContext.GetInstance().lstServerMsg.Count;
		
		// The menu badge adds the transfer count, the event count and the number of messages in
		// BemContext.lstServerMsg, so 1, 2 and 3 show as 6.
		if (numNotifyMenu > 0) {
			mGoNotifyMenu.transform.Find("Label").GetComponent<UILabel>().text = "" + numNotifyMenu;
		}else{
			mGoNotifyMenu.SetActive(false);
		}

		//SHOW NOTIFY INBOX MESSAGE
		int numberUnreadMsg = BemContext.GetInstance ().numberUnreadMsg;
		if (numberUnreadMsg > 0) {
			mGoNotifyMsg.transform.Find("Label").GetComponent<UILabel>().text = "" + numberUnreadMsg;
		}else{
			mGoNotifyMsg.SetActive(false);
		}

		// Despite the method name, an exact "vipChat" entry in the list turns the admin chat
		// button on. Without it, the button keeps whatever active state the scene gives it.
		bool showAdminChat = IsGameDisable("vipChat", false);
		Debug.Log("------- Show admin chat: " + showAdminChat);
		if (showAdminChat) {
			mGoAdminChat.SetActive(true);
		}

		// The top-up sprite changes only when the object exists and is active; isKoinOnSale picks
		// between the sale and normal sprite names.
		GameObject goBackground = GameObject.Find ("Button Koin/SpriteKm");
		if (goBackground != null && goBackground.activeSelf) {
			UISprite spriteBg = goBackground.GetComponent<UISprite> ();
			spriteBg.spriteName = BemContext.GetInstance().isKoinOnSale ? "napkoin_sale" : "napkoin";
		}

		ShowPanelServerMessage ();

		//--- CHON GIOI TINH
		if (BemContext.GetInstance().gender == 0) {
			// A gender of 0 opens the gender picker under UI Root.
			GameObject goUiroot = GameObject.Find("UI Root");
			if (goUiroot == null) {
				// Returning here skips the rest of Start: the balance and top-up requests, the
				// profile slide-in and the top-rich request.
				return;
			}

			Object prefab = Resources.Load("PanelSelectGender", typeof(Object));
			NGUITools.AddChild(goUiroot, (GameObject)prefab);
		}

		int currentTopUpType = CommonPreference.GetInstance().GetTopupType();
		
        //---- UPDATE BADLANCE AND TOP UP TYPE
		BemContext.GetInstance().session.UpdateBalance();
		// Together with UpdateBalance above, this asks the session for fresh data. The
		// EVENT_UPDATE_BALANCE_DONE case of OnDispatch rewrites the Koin label when a balance
		// arrives.
		BemContext.GetInstance().session.CheckTopUpType();

		CheckReceiveMsg();

		// Invoke calls the method by name after 0.1 seconds, so renaming showPanelProfile silently
		// stops tsProfile from being moved to (0, 0).
		Invoke ("showPanelProfile", 0.1f);
		BemContext.GetInstance ().session.RequestTopRich ();
	}

	public void showPanelProfile()
	{
		tsProfile.MoveTo (new Vector2 (0, 0), 0.2f);
	}
	
	/// <summary>
	/// Shows LoginScene.lstServerMsg in a PanelServerMessage dialog under UI Root, then clears the
	/// list so later calls show nothing until messages are added again. A null or empty list, or a
	/// missing UI Root, shows nothing and leaves the list untouched.
	/// </summary>
	public void ShowPanelServerMessage()
	{
		if (LoginScene.lstServerMsg != null && LoginScene.lstServerMsg.Count > 0) {
			GameObject goUiroot = GameObject.Find("UI Root");
			if (goUiroot == null) {
				return;
			}
			
			/*----- CREATE DIALOG */
			UnityEngine.Object prefab = Resources.Load("PanelServerMessage", typeof(UnityEngine.Object));
			GameObject go = NGUITools.AddChild(goUiroot, (GameObject)prefab);
			PanelServerMessage script = go.GetComponent<PanelServerMessage>();
			if(script != null) {
				script.SetListServerMessage("Thông báo", LoginScene.lstServerMsg);
			}
			LoginScene.lstServerMsg.Clear();
		}
	}

	/// <summary>
	/// Reads a count from the first disable-list entry that starts with prefix, so "nhiemVu:3"
	/// gives 3. A non-numeric tail such as "nhiemVu:x" gives 0 because TryParse sets num to 0 on
	/// failure, and no matching entry also gives 0. Later matching entries are ignored.
	/// </summary>
	int GetNumberNotification(string prefix){
		List<string> lstGameEvent = BemContext.GetInstance().lstDisableGame;
		for (int i = 0; i < lstGameEvent.Count; i++) {
			string gameEvent = lstGameEvent[i];
			
			if(gameEvent.StartsWith(prefix)){
				string numNotifyStr = gameEvent.Substring(prefix.Length);
				int num = 0;
				int.TryParse(numNotifyStr, out num);
				return num;
			}
		}

		return 0;
	}

	/// <summary>
	/// Returns true only when an entry equals game exactly, so "bacay" does not match
	/// "bacaychuong". A null list counts as nothing disabled, and debug only adds log lines.
	/// </summary>
	protected bool IsGameDisable(string game, bool debug=false){
		if (BemContext.GetInstance().lstDisableGame == null) {
			return false;
		}

		for(int i=0;i<BemContext.GetInstance().lstDisableGame.Count;i++){
			string gameCode = BemContext.GetInstance().lstDisableGame[i];
			if(debug){
				Debug.Log("----disable  game =" + gameCode + "keke" );
				Debug.Log ("----- is " + game + " = " + gameCode + " : " + gameCode.Equals (game));
			}

			if(gameCode.Equals(game)){
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Unlike IsGameDisable, this matches substrings, so "bacay" also hits "bacaychuong". It scans
	/// the whole list instead of stopping at the first hit, and a null or empty list gives false.
	/// </summary>
	protected bool IsContainInStupidList(string game, bool debug = false){
		List<string> lstDisableGame = BemContext.GetInstance().lstDisableGame;
		if (lstDisableGame == null || lstDisableGame.Count == 0) {
			if(debug){
				Debug.Log("----- Null lst disable game");
			}
			return false;
		}

		bool result = false;

		for(int i=0;i<lstDisableGame.Count;i++){
			string gameCode = lstDisableGame[i];
			if(debug){
				Debug.Log("---- DISABLE game =  __" + gameCode + "__" );
			}
			
			if(gameCode.Contains(game)){
				result = true;
			}
		}

		return result;
	}
	
	
	/// <summary>
	/// Lays out the game buttons in one row inside "Scroll View". The row width is 640 times the
	/// camera aspect; at 16/9 that is about 1137.8, so the first button sits near -468.9 and each
	/// later one 205 further right. A disabled game is skipped and leaves no gap, and the order of
	/// the checks below is the on-screen order.
	/// </summary>
	private void CreateScrollGame(){
		GameObject goScroll = GameObject.Find ("Scroll View");

		
		float widthScroll = 640 * UICamera.mainCamera.aspect;
		Debug.Log ("--- width scroll :" + widthScroll);

		float yBtn = -30f;
		float xBtn = -widthScroll/2 + 100f;

		UIScrollView scrollView = goScroll.GetComponent<UIScrollView>();
		// Hooks ScrollUpdate so that xScroll tracks the current scroll offset.
		scrollView.mUpdateScrollCallback = new UIScrollView.UpdateScrollDelegate (ScrollUpdate);
		
		
		// Clearing first means the list holds only the buttons from this build.
		lstGameButton.Clear();

		
		if (!IsGameDisable("xoso")) {
			AddGameButton ("game_lottery", BUTTON_GAME_LOTTERY, xBtn, yBtn);
			xBtn += 205;
		}
		
		
		if (!IsGameDisable("tienlenmndc")) {
			AddGameButton ("game_tldl_full", BUTTON_GAME_TIENLEN_MN_DC_FULL, xBtn, yBtn);
			xBtn += 205;
		}


		if (!IsGameDisable("xito")) {
			AddGameButton ("game_xito", BUTTON_GAME_XITO, xBtn, yBtn);
			xBtn += 205;
		}
	

		if (!IsGameDisable("tienlenmn")) {
			AddGameButton ("game_tlmn_full", BUTTON_GAME_TIENLEN_MN_FULL, xBtn, yBtn);
			xBtn += 205;
		}

		if (!IsGameDisable("phom")) {
			AddGameButton ("game_phom_full", BUTTON_GAME_PHOM_FULL, xBtn, yBtn);
			xBtn += 205;
		}
		
		
		if (!IsGameDisable("sam")) {
			AddGameButton ("game_xam_full", BUTTON_GAME_SAM_FULL, xBtn, yBtn);
			xBtn += 205;
		}
		

		if (!IsGameDisable("lieng")) {
			AddGameButton ("game_lieng", BUTTON_GAME_LIENG_FULL, xBtn, yBtn);
			xBtn += 205;
		}


		// The grouped button shows when at least one of the two variants is enabled. It is hidden
		// only when both "bing" and "bingnew" are disabled, and ButtonGameClick later offers just
		// the enabled ones.
		bool hasBing = IsGameDisable("bing");
		bool hasBingNew = IsGameDisable("bingnew");
		if (!hasBing || !hasBingNew) {
			AddGameButton ("game_maubinh_full", BUTTON_GAME_MAUBINH_FULL, xBtn, yBtn);
			xBtn += 205;
		}
		
		if (!IsGameDisable("bacay")) {
			AddGameButton ("game_3cay", BUTTON_GAME_BACAY, xBtn, yBtn);
			xBtn += 205;
		}
		
		
		
		
		if (!IsGameDisable("bacaychuong")) {
			AddGameButton ("game_3cay_chuong", BUTTON_GAME_BACAY_CHUONG, xBtn, yBtn);
			xBtn += 205;
		}
		
		if (!IsGameDisable("baucua")) {
			AddGameButton ("game_baucua", BUTTON_GAME_BAUCUA, xBtn, yBtn);
			xBtn += 205;
		}

		if (!IsGameDisable("xocdia")) {
			AddGameButton ("game_xocdia", BUTTON_GAME_XOCDIA, xBtn, yBtn);
			xBtn += 205;
		}
				

		
		if (!IsGameDisable("taixiu")) {
			AddGameButton ("game_taixiu", BUTTON_GAME_TAI_XIU, xBtn, yBtn);
			xBtn += 205;
		}
				
		
		// The three top-list buttons are always added, after all the games.
		AddGameButton ("icon_caothu", BUTTON_TOP_LEVEL, xBtn, yBtn);
		xBtn += 205;
		
		AddGameButton ("icon_daigia", BUTTON_TOP_RICH, xBtn, yBtn);
		xBtn += 205;
		
		
		AddGameButton ("icon_vip", BUTTON_TOP_VIP, xBtn, yBtn);
		xBtn += 205;

	}
	
	
	/// <summary>
	/// Callback from the scroll view; only the x offset is kept.
	/// </summary>
	public void ScrollUpdate(float xScroll, float yScroll)
	{
		this.xScroll = xScroll;
	}
	
	
	/// <summary>
	/// Fills the name and balance labels when they exist, starts the avatar download when an avatar
	/// name is set, and applies the VIP level.
	/// </summary>
	private void ShowPlayerInfo() {
		GameObject go = GameObject.Find("Button Info/Label");
        if (go != null)
        {
			UILabel ulbl = go.GetComponent<UILabel>();
			ulbl.text = RallatorUtil.FormatUsername(BemContext.GetInstance().screenname);
		}

        go = GameObject.Find("Button Koin/Label");
        if (go != null) {
			UILabel ulbl = go.GetComponent<UILabel>();
			ulbl.text = RallatorUtil.FormatCurrencyAndRoundUp(BemContext.GetInstance().balance);
		}

		string urlAvt = BemContext.GetInstance().imageAvatarName;
		// A null or empty avatar name means no download, so the avatar texture keeps whatever the
		// scene gives it.
		if (urlAvt != null && urlAvt != String.Empty) {
			String urlAvtResize = RallatorUtil.GenAvatarImageUrl(BemContext.GetInstance().imageAvatarName, 200, 200);
			StartCoroutine (DownloadAndShowAvatar(urlAvtResize));
		}

		int godTopUpType = BemContext.GetInstance ().vipLevel;
		SetVip (godTopUpType);
	}

	/// <summary>
	/// A level above 0 sets the VIP sprite through RallatorUtil. A level of 0 or below hides goVip,
	/// and nothing in this class turns it back on.
	/// </summary>
	public void SetVip(int god){
		Debug.Log ("------set vip =" + god);
		if (god > 0) {
			UISprite uiVIP = goVip.GetComponent<UISprite>();
			uiVIP.spriteName = RallatorUtil.GetVipImageNameFromLevel(god);
		} else {
			goVip.SetActive(false);
		}
	}

	/// <summary>
	/// Coroutine that uses AvatarMng's cached texture for the URL when there is one, and otherwise
	/// downloads, decodes and caches it. Only a texture that ends up non-null is shown on "Button
	/// Info/TextureAvt".
	/// </summary>
	private IEnumerator DownloadAndShowAvatar(string urlAvt){

		Texture2D textureAvt = null;
		
		textureAvt = AvatarMng.GetInstance().GetAvatarTexture(urlAvt);
		if (textureAvt == null) {
			Debug.Log ("-------- Url player avatar : " + urlAvt);
			WWW www = new WWW (urlAvt);
			yield return www;
			byte[] arr = www.bytes;
			Debug.Log ("------ Load avatar ok - size:" + arr.Length);
			// A download error or an empty body leaves textureAvt null, so no avatar is shown.
			if(string.IsNullOrEmpty (www.error) && arr != null && arr.Length > 0){
				// LoadImage replaces the 200×200 size with the image's own size when it succeeds.
				textureAvt = new Texture2D (200, 200);
				// Only a download that loads as an image is cached. A failed download leaves no
				// cache entry, so the next visit tries again.
				if (textureAvt.LoadImage (arr)) {
					AvatarMng.GetInstance().AddTexute(urlAvt, textureAvt);
				} else {
					textureAvt = null;
				}
			}
		}
	

		if (textureAvt != null) {
			
			GameObject goTextuteAvt = GameObject.Find ("Button Info/TextureAvt");
			UITexture t = goTextuteAvt.GetComponent<UITexture> ();

			t.mainTexture = RallatorUtil.CalculateTexture(200, 200, 100, 100, 100, textureAvt);
			RallatorUtil.AddAlphaEffectToObject(goTextuteAvt, 0.6f);
		}
	}
	
	/// <summary>
	/// Lays out a vertical column at a fixed xBtn, one ButtonGame per GameId in list order. The
	/// first y is (186 + 200/2) - 93 = 193, and each next button is 191 lower (186 height plus 5
	/// spacing), so three entries land at 193, 2 and -189.
	/// </summary>
	public void AddGameButton2(List<GameId> lstGameId, float xBtn)
	{
		float btnWidht = WIDTH_BUTTON;
		float spacing =  SPACING_BUTTON;
		GameObject goScroll = GameObject.Find ("Scroll View");
		
		float yBtn = (HEIGHT_BUTTON + btnWidht/2) - 93;
		
		int i = 0;
		foreach(GameId gameId in lstGameId){
			Object prefab = Resources.Load("ButtonGame", typeof(Object));
			GameObject go = null;
			ButtonBaseScript b = null;
			
			go = NGUITools.AddChild(goScroll, (GameObject)prefab);
			b = go.GetComponent<ButtonBaseScript>();
			b.SetSprite(gameId.mSpriteName);
			b.buttonId = gameId.mButtonId;
			b.callback = new ButtonBaseCallback(ButtonGameClick);
			b.SetPostion(new Vector2(xBtn, yBtn));
			
			lstGameButton.Add(go);
            
            i++;
			yBtn -= (HEIGHT_BUTTON + spacing);
		}
	}

	/// <summary>
	/// Adds one ButtonGame prefab to "Scroll View" at the given position, wires its click to
	/// ButtonGameClick with btnId, and records it in lstGameButton. "Scroll View" is looked up by
	/// name on every call.
	/// </summary>
	public void AddGameButton(string spriteName, int btnId, float xBtn, float yBtn)
	{
		
		Object prefab = Resources.Load("ButtonGame", typeof(Object));
		GameObject go = null;
		ButtonBaseScript b = null;

		GameObject goScroll = GameObject.Find ("Scroll View");
		go = NGUITools.AddChild(goScroll, (GameObject)prefab);
		b = go.GetComponent<ButtonBaseScript>();
		b.SetSprite(spriteName);
		b.buttonId = btnId;
		b.callback = new ButtonBaseCallback(ButtonGameClick);
		b.SetPostion(new Vector2(xBtn, yBtn));
		
		lstGameButton.Add(go);
	}

	
	/// <summary>
	/// Opens PanelHomeMenu under "AnchorTopRight" and routes its item clicks to
	/// ButtonHomeMenuClick. When RallatorUtil.IsHideKoinTransfer() returns true, menu item 0 is
	/// hidden.
	/// </summary>
	public void ButtonMenuClick(){
		GameObject goMenu = GameObject.Find("AnchorTopRight");
		
		if (goMenu == null) {
			return;
		}
		
		Object prefab = Resources.Load("PanelHomeMenu", typeof(Object));
		GameObject go = NGUITools.AddChild(goMenu, (GameObject)prefab);
		PanelHomeMenu script = go.GetComponent<PanelHomeMenu>();
		script.callback = new PanelHomeMenu.HomeMenuClickDelegate(ButtonHomeMenuClick);

		if (RallatorUtil.IsHideKoinTransfer ()) {
			MenuController controller = go.GetComponent<MenuController>();
			controller.HideMenuItem(0);
		}
	}


	public void ButtonHoidapClick()
	{
		Application.LoadLevel ("SceneHoiDapAM");
	}

	//Hoidap: 3
	//Huongdan: 2
	//DoiKoin: 6
	//NhanThuadc: 4

	private void ButtonHomeMenuClick(int btnId){
		// Besides the mapping listed above, id 5 opens SceneNotify, while id 1 and any unlisted id
		// do nothing.
		switch (btnId) {

		case 3:
			GameObject goUiroot = GameObject.Find("UI Root");
			if (goUiroot == null) {
				return;
			}
			
			Object prefab = Resources.Load("PanelFeedback", typeof(Object));
			NGUITools.AddChild(goUiroot, (GameObject)prefab);
		
			break;
		case 4:
			// Shows a loading box and then requests mission status. The
			// EVENT_MISSION_STATUS_RECEIVED case of OnDispatch turns such data into an event
			// dialog.
			ShowDelayLoadingBox();
			BemContext.GetInstance().session.RequestMissionStatus();
			break;
		case 2:
			Application.LoadLevel("SceneHelp");
			break;
		case 6:
			TransferKoinScene.mUsernameTransfer = string.Empty;
			TransferKoinScene.mPrevScene = 1;
			Application.LoadLevel("SceneKoinTransfer");
			break;

		case 1:
			break;

		case 5:
     		Application.LoadLevel("SceneNotify");
			break;
		default:
			break;
		}

    }
	
	
	/// <summary>
	/// The device back key acts like the back button: it logs out and returns to SceneLogin.
	/// </summary>
	protected override void OnKeyBack ()
	{
		ButtonBackClick ();
	}
	

	/// <summary>
	/// Logout is requested before the scene change.
	/// </summary>
	public void ButtonBackClick(){

		BemContext.GetInstance ().session.Logout ();
		Application.LoadLevel("SceneLogin");
	}
	

	public void ButtonSettingClick(){
		ShowSetting ();
	}


	
	public void ButtonFriendClick(){
		Application.LoadLevel ("SceneFriend");
	}
	

	/// <summary>
	/// Adds a new PanelTopUp under UI Root; if UI Root is missing, nothing happens.
	/// </summary>
	public void ButtonKoinClick(){
		GameObject goGameRoot = GameObject.Find("UI Root");
		
		if (goGameRoot == null) {
			return;
		}
		
		Object prefab = Resources.Load("PanelTopUp", typeof(Object));
		NGUITools.AddChild(goGameRoot, (GameObject)prefab);
	}

	
	public void ButtonInfoClick(){
		Application.LoadLevel ("ScenePlayerInfo");

	}
	
	
	/// <summary>
	/// Single click handler for every game, group, variant and top-list button, chosen by buttonId.
	/// Group ids open a sub-game panel, variant and single-game ids set a game code, and the
	/// lottery and top-list ids load their scene directly.
	/// </summary>
	public void ButtonGameClick(GameObject go){
		ButtonBaseScript script = go.GetComponent<ButtonBaseScript> ();

		if (script == null) {
			return;
		}
		
		// Id 99 is the copy of the group button that ShowSubGame puts in the panel, and clicking
		// it closes the panel. With no panel open, 99 matches no case below and nothing happens.
		if (script.buttonId == 99 && panelSubGame != null) {
			Destroy(panelSubGame);
			panelSubGame = null;
			return;
		}
		
		string gameCode = null;

		ArrayList sprites = new ArrayList ();
		ArrayList ids = new ArrayList ();

		switch (script.buttonId) {
		case BUTTON_GAME_BAUCUA:
			gameCode = "baucua";
			break;
			
		case BUTTON_GAME_XOCDIA:
			gameCode = "xocdia";
			break;
			
		case BUTTON_GAME_XITO:
			gameCode = "xito";
			break;
			
		case BUTTON_GAME_POKER:
			gameCode = "poker";
			break;

		case BUTTON_GAME_PHOM_FULL:
			sprites = new ArrayList();
			sprites.Add("game_phom");
			sprites.Add("game_phomsolo");

			ids = new ArrayList();
			ids.Add (BUTTON_GAME_PHOM);
			ids.Add (BUTTON_GAME_PHOM_SOLO);
			
			// The panel's copy is placed at the button's local x plus xScroll and at the button's
			// y. Its id of 99 makes it the close button.
			ShowSubGame("game_phom_full", 99, new Vector2(go.transform.localPosition.x + xScroll, go.transform.localPosition.y), sprites, ids);
			break;
		case BUTTON_GAME_PHOM:
			gameCode = "phom";
			break;
		case BUTTON_GAME_PHOM_SOLO:
			gameCode = "solophom";
			break;
			
		case BUTTON_GAME_TIENLEN_MN_FULL:
			sprites = new ArrayList();
			sprites.Add("game_tlmn");
			sprites.Add("game_tlmn_solo");
			sprites.Add("game_tlmn_nhat_antat");

			ids = new ArrayList();
			ids.Add (BUTTON_GAME_TIENLEN_MN);
			ids.Add (BUTTON_GAME_TIENLEN_MN_SOLO);
			ids.Add (BUTTON_GAME_TIENLEN_MN_NHAT_AN_TAT);
			
			ShowSubGame("game_tlmn_full", 99, new Vector2(go.transform.localPosition.x + xScroll, go.transform.localPosition.y), sprites, ids);
			break;
		case BUTTON_GAME_TIENLEN_MN:
			gameCode = "tienlenmn";
			break;
		case BUTTON_GAME_TIENLEN_MN_SOLO:
			gameCode = "solotienlenmn";
			break;
		case BUTTON_GAME_TIENLEN_MN_NHAT_AN_TAT:
			gameCode = "tienlenmnnhatantat";
			break;

		case BUTTON_GAME_TIENLEN_MN_DC_FULL:
			sprites = new ArrayList();
			sprites.Add("game_tldl");
			sprites.Add("game_tldl_solo");

			ids = new ArrayList();
			ids.Add (BUTTON_GAME_TIENLEN_MN_DC);
			ids.Add (BUTTON_GAME_TIENLEN_MN_DC_SOLO);
			
			ShowSubGame("game_tldl_full", 99, new Vector2(go.transform.localPosition.x + xScroll, go.transform.localPosition.y), sprites, ids);
			break;
		case BUTTON_GAME_TIENLEN_MN_DC:
			gameCode = "tienlenmndc";
			break;
		case BUTTON_GAME_TIENLEN_MN_DC_SOLO:
			gameCode = "solotienlenmndc";
			break;

		case BUTTON_GAME_LIENG_FULL:
			sprites = new ArrayList();
			sprites.Add("game_lieng_4p");
			sprites.Add("game_lieng_9p");

			ids = new ArrayList();
			ids.Add (BUTTON_GAME_LIENG_4P);
			ids.Add (BUTTON_GAME_LIENG_9P);
			
			ShowSubGame("game_lieng", 99, new Vector2(go.transform.localPosition.x + xScroll, go.transform.localPosition.y), sprites, ids);
			break;
		case BUTTON_GAME_LIENG_4P:
			gameCode = "lieng";
			break;
		case BUTTON_GAME_LIENG_9P:
			gameCode = "lieng9p";
			break;
			
		case BUTTON_GAME_BACAY:
			gameCode = "bacay";
			break;

		case BUTTON_GAME_SAM_FULL:
			sprites = new ArrayList();
			sprites.Add("game_xam");
			sprites.Add("game_xam_solo");

			ids = new ArrayList();
			ids.Add (BUTTON_GAME_SAM);
			ids.Add (BUTTON_GAME_SAM_SOLO);
			
			ShowSubGame("game_xam_full", 99, new Vector2(go.transform.localPosition.x + xScroll, go.transform.localPosition.y), sprites, ids);
			break;
		case BUTTON_GAME_SAM:
			gameCode = "sam";
			break;
		case BUTTON_GAME_SAM_SOLO:
			gameCode = "solosam";
			break;
			
		// Lists only the variants that are not disabled, so with one disabled the panel shows a
		// single choice.
		case BUTTON_GAME_MAUBINH_FULL:
			sprites = new ArrayList();
			ids = new ArrayList();

			if(!IsGameDisable("bing")){
				sprites.Add("game_maubinh");
				ids.Add (BUTTON_GAME_MAUBINH);
			}
						
			if(!IsGameDisable("bingnew")){
				sprites.Add("game_maubinh_chi_at");
				ids.Add (BUTTON_GAME_MAUBINH_CHI_AT);
			}		
			
			ShowSubGame("game_maubinh_full", 99, new Vector2(go.transform.localPosition.x + xScroll, go.transform.localPosition.y), sprites, ids);
			break;
		case BUTTON_GAME_MAUBINH:
			gameCode = "bing";
			break;
		case BUTTON_GAME_MAUBINH_CHI_AT:
			gameCode = "bingnew";
			break;
			
		case BUTTON_GAME_BACAY_CHUONG:
			gameCode = "bacaychuong";
			break;
			
		case BUTTON_GAME_CATTE:
			gameCode = "catte";
			break;
			
		case BUTTON_GAME_TAI_XIU:
			gameCode = "taixiu";
			break;
			
		// These cases load a scene and leave gameCode null, so the code after the switch does
		// nothing more.
		case BUTTON_GAME_LOTTERY:
			Application.LoadLevel("SceneGameLottery");
			break;
		case BUTTON_TOP_RICH:
			Application.LoadLevel("SceneTopRich");
			break;
		case BUTTON_TOP_LEVEL:
			Application.LoadLevel("SceneTopLevel");
			break;
		case BUTTON_TOP_VIP:
			Application.LoadLevel("SceneTopVip");
			break;
		
		}
		// The chosen game code is stored in BemContext.currentGameCode before loading. "poker" and
		// "xito" go to ScenePokerTables, and every other code goes to SceneTables.
		if (gameCode != null) {
			BemContext.GetInstance().currentGameCode = gameCode;
			Debug.Log("------------ gameCode " + gameCode);
			if(gameCode.Equals("poker") || gameCode.Equals("xito")){
				Application.LoadLevel("ScenePokerTables");
				Debug.Log("---load scene poker");
			}else{
				Application.LoadLevel("SceneTables");	
			}

		}
	}
	
	
	/// <summary>
	/// On a successful server connection, logs it and calls ReLogin with 2f.
	/// </summary>
	public override void OnConnectSuccess ()
	{
		Debug.Log ("----- GamesScene - Connect to server success");
		ReLogin (2f);
	}
	
	/// <summary>
	/// Pairs a sprite name with a button id for AddGameButton2.
	/// </summary>
	public class GameId
	{
		public string mSpriteName;
		public int mButtonId;
		
		public GameId(string spriteName, int buttonId){
			this.mSpriteName = spriteName;
			this.mButtonId = buttonId;
		}
	}
	
	/// <summary>
	/// Opens PanelSubGame under UI Root with a copy of the tapped group button at pos, carrying
	/// btnId. It moves "ArrowUp" to pos.x while keeping its y, and lays the variant buttons in a
	/// row under "SubGame" at local y 0. ids needs at least as many int entries as sprites, since
	/// the loop runs over sprites.Count. A missing UI Root returns before any panel is made and
	/// leaves panelSubGame unchanged.
	/// </summary>
	protected void ShowSubGame (string spriteName, int btnId, Vector2 pos, ArrayList sprites, ArrayList ids)
	{
		Object prefab = Resources.Load ("PanelSubGame", typeof(Object));
		GameObject goUiroot = GameObject.Find ("UI Root");

		if (goUiroot == null) {
			return;
		}
		
		// Stored so that ButtonGameClick can destroy the panel when its id-99 button is tapped.
		panelSubGame = NGUITools.AddChild (goUiroot, (GameObject)prefab);
		
		prefab = Resources.Load ("ButtonGame", typeof(Object));
		GameObject go = null;
		ButtonBaseScript b = null;
		
		
		go = NGUITools.AddChild (panelSubGame, (GameObject)prefab);
		b = go.GetComponent<ButtonBaseScript> ();
		b.SetSprite (spriteName);
		b.SetDepth (5);
		b.buttonId = btnId;
		b.callback = new ButtonBaseCallback (ButtonGameClick);
		b.SetPostion (pos);
		
		// GameObject.Find returns only active objects, so "ArrowUp" and "SubGame" must be active
		// in the scene once the panel exists.
		GameObject go1 = GameObject.Find ("ArrowUp");
		Vector2 newPos = new Vector2(pos.x, go1.transform.localPosition.y);
		go1.transform.localPosition = newPos;
		
		float screenWidth = 640 * UICamera.mainCamera.aspect;
		
		float gameWidth = 640;
		
		float btnWidth = 159;
		float btnHeight = 150;
		
		GameObject goSub = GameObject.Find ("SubGame");
		
		float spacing = 20;
		
		
		float yBtn = goSub.transform.localPosition.y;
		// With screenWidth 1137.8 and two sprites, (1137.8 - 318 - 39)/2 - 568.9 + 100 gives about
		// -78.5. The second button goes 179 further right, at about 100.5.
		float xBtn = (screenWidth - (sprites.Count)*btnWidth - (spacing*sprites.Count-1))/2 - (screenWidth/2) + 100;
		
		
		for (int i = 0; i < sprites.Count; i++) {
			prefab = Resources.Load ("ButtonSubGame", typeof(Object));
			go = null;
			b = null;
			
			go = NGUITools.AddChild (goSub, (GameObject)prefab);
			b = go.GetComponent<ButtonBaseScript> ();
			b.SetSprite ((string)sprites [i]);
			b.SetDepth (5);
			b.buttonId = (int)ids [i];
			b.callback = new ButtonBaseCallback (ButtonGameClick);
			
			Vector2 pos1 = new Vector2 (xBtn, 0);
			b.SetPostion (pos1);
			
			xBtn += (btnWidth + spacing);
			
		}
	}

	//---------- porcess network //
	
	
	public override void OnDispatch (KEvent kEvent)
	{
		// Base handling runs first for every event; the cases below react to lobby events, and any
		// other id does nothing here.
		base.OnDispatch (kEvent);

		switch (kEvent.eventId) {

		// Expects at least four strings, in the order first phone, first email, second phone,
		// second email. They fill a new PanelLinkAccount under UI Root.
		case BemConstants.EVENT_LINK_ACCOUNT:
            bem.proto.CommonVectorValue cvv = (bem.proto.CommonVectorValue)kEvent.dataObject;
            List<String> lstValueString = cvv.lstStringValue;
			string phoneFirst = lstValueString[0];
			string emailFirst = lstValueString[1];
			string phoneSecond = lstValueString[2];
			string emailSecond = lstValueString[3];

			GameObject emailBinding = GameObject.Find("UI Root");
			UnityEngine.Object pbPrefabE = Resources.Load("PanelLinkAccount", typeof(UnityEngine.Object));
			GameObject pbGoE = NGUITools.AddChild(emailBinding, (GameObject)pbPrefabE);
			PanelLinkAccount pbScriptE = pbGoE.GetComponent<PanelLinkAccount>();			
			pbScriptE.SetContent(phoneFirst, emailFirst, phoneSecond, emailSecond);
			break;

		case BemConstants.EVENT_UPDATE_GENDER_DONE:
			string msg = "Chọn giới tính thành công";
			ShowToastMessage(msg);
			break;
			
		case BemConstants.EVENT_UPDATE_BALANCE_DONE:
			bem.proto.CommonInt coin2 = (bem.proto.CommonInt)kEvent.dataObject;
			long money = coin2.value;
			// The balance is stored in BemContext before the Koin label is rewritten, so the label
			// and later reads of BemContext.balance agree.
			BemContext.GetInstance().balance = money;
			GameObject go = GameObject.Find("Button Koin/Label");
			if (go != null) {
				UILabel ulbl = go.GetComponent<UILabel>();
				ulbl.text = RallatorUtil.FormatCurrencyAndRoundUp(BemContext.GetInstance().balance);
			}
			
			break;
		case BemConstants.EVENT_MISSION_STATUS_RECEIVED:
			bem.proto.CommonVectorValue cc = (bem.proto.CommonVectorValue)kEvent.dataObject;
			List<String> lls = cc.lstStringValue;
			// Strings come in triples of sender, title and content. Integer division drops a
			// trailing partial triple, so 7 strings make 2 messages, and without a full triple no
			// dialog opens.
			int size = lls.Count / 3;
			if(size > 0){
				List<ServerMessage> lstServerMsg = new List<ServerMessage>();
				for(int i=0; i< size; i++){
					string from = lls[i*3];
					string title = lls[i*3+1];
					string content = lls[i*3+2];

					// A title "A" and content "B" give "- A \n\n- B".
					string msgContent = string.Format("- {0} \n\n- {1}", title, content);

					ServerMessage msg2 = new ServerMessage(from, msgContent);
					lstServerMsg.Add(msg2);
				}
				
				GameObject goUiroot = GameObject.Find("UI Root");
				if (goUiroot == null) {
					// This return leaves OnDispatch entirely, not just this case.
					return;
				}
				
				/*----- CREATE DIALOG */
				Object prefab = Resources.Load("PanelServerMessage", typeof(Object));
				GameObject go2 = NGUITools.AddChild(goUiroot, (GameObject)prefab);
				PanelServerMessage script = go2.GetComponent<PanelServerMessage>();
				if(script != null) {
					script.SetListServerMessage("Sự kiện", lstServerMsg);
				}
			}

			break;
		case BemConstants.EVENT_EVENTS_RECEIVED:
			bem.proto.CommonVectorValue cc1 = (bem.proto.CommonVectorValue)kEvent.dataObject;
			List<ServerMessage> lstServerMsg2 = LoginScene.lstServerMsg;
			List<String> lls1 = cc1.lstStringValue;
			// Strings come in pairs of sender and content, so 5 strings give 2 messages. Each pair
			// goes to LoginScene.lstServerMsg, which ShowPanelServerMessage then shows and clears.
			// Each pair also goes to BemContext.lstServerMsg, which is emptied first and so holds
			// only this batch; Start uses that list for the menu badge count.
			int size2 = lls1.Count/2;
			
			//add message
			BemContext.GetInstance().lstServerMsg.Clear();
			for(int i=0; i< size2; i++){
				string from = lls1[i*2];
				string content = lls1[i * 2 + 1];
				Debug.Log(from + "  :   " + content);
				lstServerMsg2.Add(new ServerMessage(from, content));
				BemContext.GetInstance().lstServerMsg.Add(new ServerMessage(from, content));
			}

			ShowPanelServerMessage();
			break;

		case BemConstants.EVENT_TOP_PLAYER_RECEIVED_2:
			int numAvatar = 4;
			// Users are collected across events until four are held, and only then are the first
			// min(4, mLstTycoon.Count) avatars filled, in arrival order. Extra users in the event
			// are ignored, and once four are held every later event returns at once. Until four
			// users have arrived in total, no avatar is filled.
			if(mLstTycoonUser.Count >= numAvatar){
				return;
			}

			//fill cac avata can thiet
			bem.proto.GameTopUser gameTopUser = (bem.proto.GameTopUser) kEvent.dataObject;

			foreach(bem.proto.User user in gameTopUser.lstUser){
				mLstTycoonUser.Add(user);
				if(mLstTycoonUser.Count >= numAvatar){
					
					int numDisplay = numAvatar;
					if(numDisplay > mLstTycoon.Count){
						numDisplay = mLstTycoon.Count;
					}

					Debug.Log("-------- NUM DISPLAY 2 = " + numDisplay);
					for(int j=0; j< numDisplay;j++){
						GameObject goAvt = mLstTycoon[j];
						TycoonAvatar scriptAvt = goAvt.GetComponent<TycoonAvatar>();
						scriptAvt.SetInfo(mLstTycoonUser[j]);
					}
					break;
				}
			}

			break;
		}
		

	}

	public void ButtonFreeKoinClick(){
		Application.LoadLevel ("SceneFreeKoin");
	}
}
