/*
 * Shows a player profile screen with three tabs (personal info, achievements, safe box) and lets
 * the player replace their avatar. A new avatar can come from a plugin camera or gallery callback,
 * an iOS file path, or a live webcam capture. Start wires the tab buttons and caches label
 * objects, then asks the session for user info and safe-box data. The replies arrive later through
 * OnDispatch, which caches the User in mUserProto and fills whichever tab is current. Safe-box
 * limits and password status cached from dispatch events decide whether the deposit, withdraw and
 * password buttons open a setup panel or a slider panel.
 */
using UnityEngine;
using bem.proto;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using com.weldarel.android.plugin;

public class PlayerInfoScene : BaseScene {
	/// <summary>
	/// Tab ids are passed as tags to each ButtonToggle, come back into ButtonTabClick, and are
	/// stored in mCurrentTab so OnDispatch and DownloadAvatar know which panel to refresh.
	/// </summary>
	private const int BUTTON_INFO = 1;
	private const int BUTTON_ACHI = 2;
	private const int BUTTON_SAFEBOX = 3;

	/// <summary>
	/// Avatar edge in pixels, used for the webcam request size, the avatar URL size and the texture
	/// created in DownloadAvatar.
	/// </summary>
	private const int AVT_SIZE = 200;
	/// <summary>
	/// Stays null until dispatch event 133 arrives, so any tab switch before then only toggles
	/// buttons and panels without filling them.
	/// </summary>
	private User mUserProto;
	private Texture2D mTextureAvt;
	private int mCurrentTab;
	/// <summary>
	/// Starts above the 1-second threshold so the first new webcam frame in Update is shown at once
	/// instead of after a one-second wait.
	/// </summary>
	private float timeUpdateCamera = 10f;

	private WebCamTexture mCamTexture;

	private GameObject goScreenName;
	private GameObject goId;
	private GameObject goBalance;
	private GameObject goRank;
	private GameObject goVipTitle;
	private GameObject goVip;
	private GameObject goPercent;
	private GameObject goProgress;
	private GameObject goNextVipTitle;
	private GameObject goNextVipDesc;
	private GameObject goNextVip;
	private GameObject goKoinNgoaiket;
	private GameObject goKoinTrongKet;
	private GameObject goHuongdan;
	private GameObject goCaiMatKhau;
	/// <summary>
	/// Pending avatar bytes: dispatch event 2 uploads them once and then sets the field back to
	/// null so the same bytes are not sent again.
	/// </summary>
	private byte[] mArrBytePicture;
	
	public override void Start() {
		base.Start ();
		// Routes image results from OpenAndroidCamera and OpenAndroidGallery to imageHandle.
		Koi.getInstance().imageDelegate = new com.weldarel.android.plugin.Koi.ImageDataReceived(imageHandle);
		// The safe tab is shown unless the disabled-games list names it.
		isShowKet = true;
		List<string> arr = BemContext.GetInstance().lstDisableGame;
		for (int i = 0; i < arr.Count; i++) {
			if (arr[i].Equals("safeBox")) {
				isShowKet = false;
			}
		}
		BemContext.GetInstance ().session.getQuyenloi ();

		GameObject btnInfo = transform.Find ("AnchorCenter/ButtonInfo").gameObject;
		GameObject btnAchi = transform.Find ("AnchorCenter/ButtonAchievement").gameObject;
		GameObject btnSafeBox = transform.Find ("AnchorCenter/ButtonSafeBox").gameObject;
		btnInfo.GetComponent<ButtonToggle> ().SetSprite ("btn_canhan_hover", "btn_canhan", ButtonTabClick, BUTTON_INFO);
		btnAchi.GetComponent<ButtonToggle> ().SetSprite ("btn_thanhtich_hover", "btn_thanhtich", ButtonTabClick, BUTTON_ACHI);
		btnSafeBox.GetComponent<ButtonToggle> ().SetSprite ("tab_safebox_selected", "tab_safebox", ButtonTabClick, BUTTON_SAFEBOX);
		// With the safe tab hidden, the other two buttons shift 210 units right so the row has no
		// gap.
		if (!isShowKet) {
			btnSafeBox.SetActive (false);
			btnInfo.transform.localPosition=new Vector2(btnInfo.transform.localPosition.x + 210,btnInfo.transform.localPosition.y);
			btnAchi.transform.localPosition=new Vector2(btnAchi.transform.localPosition.x + 210,btnAchi.transform.localPosition.y);
		}
		// This runs before any user data exists, so it only sets button and panel state; the info
		// panel is filled later when event 133 sets mUserProto.
		ButtonTabClick (BUTTON_INFO);

		ShowDelayLoadingBox ();
		BemContext.GetInstance ().session.RequestUserInfo (BemContext.GetInstance ().username);

		goScreenName = transform.Find ("AnchorCenter/PanelInfo/LabelScreenName").gameObject;
		goId = transform.Find ("AnchorCenter/PanelInfo/LabelId").gameObject;
		goBalance = transform.Find ("AnchorCenter/PanelInfo/LabelKoin").gameObject;
		goRank = transform.Find ("AnchorCenter/PanelInfo/LabelRank").gameObject;
		goVipTitle = transform.Find ("AnchorCenter/PanelInfo/LabelVipTitle").gameObject;
		goVip = transform.Find ("AnchorCenter/PanelInfo/SpriteCurrentVip").gameObject;
		goPercent = transform.Find ("AnchorCenter/PanelInfo/LabelPercent").gameObject;
		goProgress = transform.Find ("AnchorCenter/PanelInfo/ProgressLevel").gameObject;
		goNextVipTitle = transform.Find ("AnchorCenter/PanelInfo/LabelVipTitleNext").gameObject;
		goNextVipDesc = transform.Find ("AnchorCenter/PanelInfo/LabelVipDescNext").gameObject;
		goNextVip = transform.Find ("AnchorCenter/PanelInfo/SpriteNextVip").gameObject;
		goKoinNgoaiket = transform.Find ("AnchorCenter/PanelSafeBox/TextPwd1/Label").gameObject;
		goKoinTrongKet = transform.Find ("AnchorCenter/PanelSafeBox/TextPwd2/Label").gameObject;
		goHuongdan = transform.Find ("AnchorCenter/PanelSafeBox/Scroll View Content/LabelContentKet").gameObject;
		goCaiMatKhau = transform.Find ("AnchorCenter/PanelSafeBox/ButtonDoiMK/Label").gameObject;
		// The reply to this request is handled as event 35120 in OnDispatch, which writes into the
		// safe-box labels looked up just above.
		BemContext.GetInstance ().session.UpdateSafeBox ();
	}

	public override void OnEnable ()
	{
		base.OnEnable ();
	}
	/// <summary>
	/// The message is parsed as a JSON array whose first element carries width and height, which
	/// size the texture that data is loaded into. The preview is set immediately, and the raw bytes
	/// are uploaded unchanged, not re-encoded.
	/// </summary>
	private void imageHandle (string message, byte[] data)
	{
		JSONArray msgJson = (JSONArray)JSON.Parse(message);
		JSONNode jsonNode = msgJson [0];
		int width = jsonNode ["width"].AsInt;
		int height = jsonNode ["height"].AsInt;
		Texture2D texture1 = new Texture2D( width,  height, TextureFormat.BGRA32, false);
		texture1.LoadImage(data);
		Texture2D xx = texture1;
		GameObject goTextuteAvt = GameObject.Find ("PanelInfo/TextureAvt");
		UITexture ua = goTextuteAvt.GetComponent<UITexture>();
		ua.mainTexture = xx;
		ShowDelayLoadingBox ();
		BemContext.GetInstance ().session.UploadAvatarImage (data);
	}
	/// <summary>
	/// Waits one frame, then calls scaleImageAtPath with 0.1 before reading the file back. A
	/// rounded copy is shown as the preview, while the unrounded texture is encoded to PNG for
	/// upload.
	/// </summary>
	private IEnumerator ProcessAndroidPhotoImage(string imagePath) {
		yield return null;
		EtceteraAndroid.scaleImageAtPath(imagePath, 0.1f);
		Texture2D xx = EtceteraAndroid.textureFromFileAtPath2(imagePath);
		Texture2D roundXx = RallatorUtil.old_CalculateRoundTexture (xx);
		GameObject goTextuteAvt = GameObject.Find ("PanelInfo/TextureAvt");
		UITexture ua = goTextuteAvt.GetComponent<UITexture>();
		ua.mainTexture = roundXx;
		byte[] arrBytes = xx.EncodeToPNG ();
		ShowDelayLoadingBox ();
		BemContext.GetInstance ().session.UploadAvatarImage (arrBytes);
	}
	/// <summary>
	/// Only starts the coroutine, so the file work happens from the next frame on.
	/// </summary>
	public void AndroidImageLoaded(string imagePath) {
		Debug.Log ("------- Image edit path:" + imagePath);
		StartCoroutine(ProcessAndroidPhotoImage (imagePath));
	}

	public void IosImageLoaded(string imagePath) {
		StartCoroutine (ProcessIosPhotoImage (imagePath));
	}

	private IEnumerator ProcessIosPhotoImage(string imagePath) {
		yield return null;
		string filePath = "file://" + imagePath;
		using (WWW www = new WWW(filePath)) {
			yield return www;
			
			if (!string.IsNullOrEmpty (www.error)) {
				ShowToastMessage("Error loading photo");
			}
			
			Texture2D tex = www.texture;
			
			if (tex != null) {
				Texture2D roundTex = RallatorUtil.old_CalculateRoundTexture (tex);
				GameObject goTextuteAvt = GameObject.Find ("PanelInfo/TextureAvt");
				UITexture ua = goTextuteAvt.GetComponent<UITexture>();
				ua.mainTexture = roundTex;
				// The upload uses the square source texture; the rounded copy is for display only.
				byte[] arrBytes = tex.EncodeToPNG ();
				ShowDelayLoadingBox ();
				BemContext.GetInstance ().session.UploadAvatarImage (arrBytes);
			} else {
				ShowToastMessage("Error loading photo");
			}
		}
	}
	public override void OnDisable ()
	{
		base.OnDisable ();
	}

	/// <summary>
	/// The tag is unboxed to int, so it must be one of the three tab constants passed in Start.
	/// Each known tab turns exactly one button on and activates one panel. An unknown value changes
	/// nothing on screen but is still stored in mCurrentTab.
	/// </summary>
	public void ButtonTabClick(object tag) {
		GameObject btnInfo = transform.Find ("AnchorCenter/ButtonInfo").gameObject;
		GameObject btnAchi = transform.Find ("AnchorCenter/ButtonAchievement").gameObject;
		GameObject btnSafeBox = transform.Find ("AnchorCenter/ButtonSafeBox").gameObject;
		ButtonToggle btn1 = btnInfo.GetComponent<ButtonToggle> ();
		ButtonToggle btn2 = btnAchi.GetComponent<ButtonToggle> ();
		ButtonToggle btn3 = btnSafeBox.GetComponent<ButtonToggle> ();

		GameObject panelInfo = transform.Find ("AnchorCenter/PanelInfo").gameObject;
		GameObject panelAchievement = transform.Find ("AnchorCenter/PanelAchievement").gameObject;
		GameObject panelSafeBox = transform.Find ("AnchorCenter/PanelSafeBox").gameObject;
		int tab = (int)tag;
		switch (tab) {
		case BUTTON_INFO:
			btn1.SetOn();
			btn2.SetOff();
			btn3.SetOff();
			panelInfo.SetActive(true);
			panelAchievement.SetActive(false);
			panelSafeBox.SetActive(false);
			// Panels are filled only once data exists; ShowPersonalInfo and ShowArchiInfo also set
			// one-shot flags, so repeat clicks on a tab do not rebuild its content.
			if (mUserProto != null) {
				ShowPersonalInfo(mUserProto);
			}
			break;
		case BUTTON_ACHI:
			btn1.SetOff();
			btn2.SetOn();
			btn3.SetOff();
			panelInfo.SetActive(false);
			panelAchievement.SetActive(true);
			panelSafeBox.SetActive(false);
			if (mUserProto != null) {
				ShowArchiInfo(mUserProto);
			}
			break;
		case BUTTON_SAFEBOX:
			btn1.SetOff();
			btn2.SetOff();
			btn3.SetOn();
			panelInfo.SetActive(false);
			panelAchievement.SetActive(false);
			panelSafeBox.SetActive(true);
			if (mUserProto != null) {
				ShowSafeBoxInfo(mUserProto);
			}
			break;
		default:
			break;
		}
		mCurrentTab = tab;
	}

	protected override void OnKeyBack ()
	{
		ButtonBackClick ();
	}
	
	/// <summary>
	/// Instantiates the prefab under UI Root, and returns without doing anything when no UI Root is
	/// found.
	/// </summary>
	public void ButtonQuyenLoiClick() {
		GameObject goUIRoot = GameObject.Find ("UI Root");
		if (goUIRoot == null) {
			return;
		}
		Object res = Resources.Load ("PanelQuyenLoi");
		GameObject panel = NGUITools.AddChild (goUIRoot, (GameObject)res);
	}
	public void ButtonBackClick() {
		Application.LoadLevel ("SceneGames");
	}

	public void ButtonChangePwdClick() {
		GameObject goUIRoot = GameObject.Find ("UI Root");
		if (goUIRoot == null) {
			return;
		}
		Object res = Resources.Load ("PanelChangePwd");
		NGUITools.AddChild (goUIRoot, (GameObject)res);
	}

	public void ButtonLinkAccountClick() {
		// These static fields on RegisterScene are set before the level load so that the next
		// scene can read them.
		RegisterScene.mLinkToQuickAccount = true;
		RegisterScene.mNavigateFrom = 2;
		Application.LoadLevel ("SceneRegister");
	}

	public void OpenAndroidCamera() {
		Koi.getInstance().openCamera();
	}

	public void OpenAndroidGallery() {
		Koi.getInstance().openGallery();
	}

	/// <summary>
	/// The chooser panel gets the two plugin calls as callbacks; whatever image the plugin returns
	/// comes back through imageHandle.
	/// </summary>
	public void ButtonChangeAvtClick() {
		GameObject goUIRoot = GameObject.Find ("UI Root");
		if (goUIRoot == null) {
			return;
		}
		Object res = Resources.Load ("PanelChooseChangeAva");
		GameObject panel = NGUITools.AddChild (goUIRoot, (GameObject)res);
		PanelChooseChangeAva comp = panel.GetComponent<PanelChooseChangeAva>();
		comp.callbackChangeAva = OpenAndroidCamera;
		comp.callbackChooseAva = OpenAndroidGallery;
		StartCoroutine (CheckLoginLoop ());
	}

	private IEnumerator CheckLoginLoop() {
		yield return new WaitForSeconds(0.1f);
	}

	public override void OnConnectSuccess ()
	{
		Debug.Log ("----- PlayerInfo - Connect to server success");
		
		// re-login
		ReLogin (2f);
	}

	/// <summary>
	/// Works across presses. The first press requests WebCam and Microphone permission, creates a
	/// texture for the first listed device and starts it. A press while the camera is playing
	/// captures the current frame, shows it, uploads it as PNG and stops the camera. Any later
	/// press starts the camera again.
	/// </summary>
	public void ButtonChangeAvtClick2() {
		if(mCamTexture == null){
			Application.RequestUserAuthorization(UserAuthorization.WebCam | UserAuthorization.Microphone);
			
			if(Application.HasUserAuthorization(UserAuthorization.WebCam | UserAuthorization.Microphone)){
				WebCamDevice[] devices = WebCamTexture.devices;
				if(devices.Length > 0)
				{
					string deviceName = devices[0].name;
					// The 200x200 size and 6 fps rate are requests; the device may deliver other
					// values, which is why the snapshot uses mCamTexture.width and height.
					mCamTexture = new WebCamTexture(deviceName, AVT_SIZE, AVT_SIZE, 6);
				}else{
					ShowToastMessage ("Thiết bị không hỗ trợ");
				}
			}
			else{
				ShowToastMessage ("Not authorized");
			}
		}
		if(mCamTexture != null){
			if(mCamTexture.isPlaying){
				Texture2D tex = new Texture2D(mCamTexture.width,mCamTexture.height);
				tex.SetPixels(mCamTexture.GetPixels());
				tex.Apply();
				
				byte[] bytes = tex.EncodeToPNG();
				
				GameObject goTextuteAvt = GameObject.Find ("TextureAvt");
				UITexture ua = goTextuteAvt.GetComponent<UITexture>();
				ua.mainTexture = tex;
				
				BemContext.GetInstance().session.UploadAvatarImage(bytes);
				
				mCamTexture.Stop();
			}else{
				mCamTexture.Play();
			}
		}
	}
	/// <summary>
	/// Base handling runs first; then each known event id updates cached state or UI, and unknown
	/// ids are ignored.
	/// </summary>
	public override void OnDispatch (KEvent kEvent)
	{
		base.OnDispatch (kEvent);
		#region EventProcessor
		switch (kEvent.eventId) {
		// Reads the first long of lstIntValue. A value of 1 sets statusMK to 1. A null list or 0
		// shows the set-password label. Any other value, such as 2, shows the change label but
		// leaves statusMK as it was.
		case 35130:
			CommonVectorValue val = (CommonVectorValue)kEvent.dataObject;
			List<long> vL = val.lstIntValue;
			int isSetPwd = 0;
			if (vL != null) {
				isSetPwd = (int)vL [0];
			}
			if (isSetPwd == 1) {
				statusMK = 1;
			}
			if (isSetPwd == 0) {
				goCaiMatKhau.GetComponent<UILabel> ().text = "Đặt mật khẩu";
			} else {
				goCaiMatKhau.GetComponent<UILabel> ().text = "Đổi mật khẩu";
			}
			break;
		// Asks for a fresh safe-box state, which comes back as event 35120 and refreshes the
		// labels.
		case 35110:
			
			// lay thong tin so tien trong ket
			BemContext.GetInstance ().session.UpdateSafeBox ();

			break;
		// Expects at least six longs and two strings. lstIntValue[0] is the safe balance and [1]
		// the password status, and [2] through [5] are the deposit then withdraw min/max pairs.
		// lstStringValue[1] is the guide text. The amount outside the safe is taken from
		// BemContext rather than from this event.
		case 35120:
			CommonVectorValue val2 = (CommonVectorValue)kEvent.dataObject;
			List<long> vL2 = val2.lstIntValue;
			List<string> vp = val2.lstStringValue;
			string noidung = vp [1];
			long balancebox = vL2 [0];
			int status = (int)vL2 [1];
			minKoinGuivao = (int)vL2[2];
			maxKoinGuivao = (int)vL2[3];
			minKoinRutra = (int)vL2[4];
			maxKoinRutra = (int)vL2[5];
			moneyBox = balancebox;
			statusMK = status;
			long account = BemContext.GetInstance ().balance;
			
			goKoinNgoaiket.GetComponent<UILabel> ().text = RallatorUtil.FormatCurrency(account) + " Koin";
			goKoinTrongKet.GetComponent<UILabel> ().text = RallatorUtil.FormatCurrency(balancebox) + " Koin";
			goHuongdan.GetComponent<UILabel> ().text = noidung;
			if (status == 0) {
				goCaiMatKhau.GetComponent<UILabel> ().text = "Đặt mật khẩu";
			} else {
				goCaiMatKhau.GetComponent<UILabel> ().text = "Đổi mật khẩu";
			}
			break;

		// Re-sends pending avatar bytes, if any, and clears them so they go out once.
		case 2:

			if (mArrBytePicture != null) {
				ShowDelayLoadingBox ();
				BemContext.GetInstance ().session.UploadAvatarImage (mArrBytePicture);
				mArrBytePicture = null;
			}
			break;
		// Caches the User, starts an avatar download when imgAvatar is non-empty, and fills only
		// the tab currently shown.
		case 133:
			
			User userProto = (User)kEvent.dataObject;
			mUserProto = userProto;
			
			string imgAvt = userProto.imgAvatar;
			if (imgAvt != null && imgAvt != string.Empty) {
				// re-load avatar
				string urlAvt = RallatorUtil.GenAvatarImageUrl (imgAvt, AVT_SIZE, AVT_SIZE);
				StartCoroutine (DownloadAvatar (urlAvt));
			}
			
			if (mCurrentTab == BUTTON_INFO) {
				ShowPersonalInfo(mUserProto);
			} else if (mCurrentTab == BUTTON_ACHI) {
				ShowArchiInfo(mUserProto);
			} else if (mCurrentTab == BUTTON_SAFEBOX) {
				ShowSafeBoxInfo(mUserProto);
			}
			break;
		// Stores the new avatar name both in the session and in BemContext.
		case 1331:
			CommonString commonString = (CommonString)kEvent.dataObject;
			BemContext.GetInstance().session.SetAvatar (commonString.value);
			BemContext.GetInstance().imageAvatarName = commonString.value;
			break;
		}
		#endregion
	}

	/// <summary>
	/// One-shot guards: each panel is built at most once per scene, so later User updates do not
	/// refresh it.
	/// </summary>
	private bool isShowPersonalInfo = false;
	private int minKoinGuivao;
	private int maxKoinGuivao;

	private int minKoinRutra;
	private int maxKoinRutra;

	/// <summary>
	/// Both come from event 35120, and statusMK can also be raised by 35130. While statusMK is 0,
	/// all three safe-box buttons open the set-password panel instead.
	/// </summary>
	private long moneyBox;
	private int statusMK;
	private bool isShowKet;
	/// <summary>
	/// Button visibility depends on the login type and on relationship. When mLastLoginType is 1
	/// the avatar button is hidden. For relationship "0" no extra button is shown, "1" shows change
	/// password and "2" shows link account. Any other value shows change password.
	/// </summary>
	private void ShowPersonalInfo(User proto) {
		if (isShowPersonalInfo) {
			return;
		}
		isShowPersonalInfo = true;
		
		string relationship = proto.relationship;
		
		GameObject btnChangePwd = transform.Find ("AnchorCenter/PanelInfo/ButtonChangePwd").gameObject;
		GameObject btnChangeAva = transform.Find ("AnchorCenter/PanelInfo/ButtonChangeAvt").gameObject;
		GameObject btnLinkAcc = transform.Find ("AnchorCenter/PanelInfo/ButtonLinkAcc").gameObject;
		
		List<GameObject> arrBtn = new List<GameObject> ();
		
		if (BemContext.GetInstance ().mLastLoginType == 1) {
			btnChangeAva.SetActive (false);
		} else {
			arrBtn.Add (btnChangeAva);
		}
		
		string userDisplay = proto.username;

		if (relationship == "0") {
			btnChangePwd.SetActive (false);
			btnLinkAcc.SetActive (false);
		} else if (relationship == "1") {
			btnChangePwd.SetActive (true);
			btnLinkAcc.SetActive (false);
			arrBtn.Add (btnChangePwd);
		} else if (relationship == "2") {
			btnChangePwd.SetActive (false);
			btnLinkAcc.SetActive (true);
			arrBtn.Add (btnLinkAcc);
		} else {
			userDisplay = relationship;
			btnChangePwd.SetActive (true);
			btnLinkAcc.SetActive (false);
			arrBtn.Add (btnChangePwd);
		}
		
		// Visible buttons are restacked downward from the avatar button's y, 63 units apart. For
		// example, with the avatar button at y=0, change password goes to -63. If the avatar
		// button is hidden, the first listed button takes its y instead.
		float nXBtn = btnChangeAva.transform.localPosition.y;
		float dYBtn = 58 + 5;
		foreach (GameObject item in arrBtn) {
			Vector2 pos = item.transform.localPosition;
			pos.y = nXBtn;
			item.transform.localPosition = pos;
			nXBtn -= dYBtn;
		}
		
		string screenName = proto.username;
		if (proto.screenName != null && proto.screenName != string.Empty) {
			screenName = proto.screenName;
		}
		string session = proto.session;
		string balance = RallatorUtil.FormatCurrencyAndRoundUp (proto.balance, 10000000000L);
		int level = proto.god;
		string vipTittle = RallatorUtil.GetVipTittleFromLevel (level);
		string vipImageName = RallatorUtil.GetVipImageNameFromLevel (level);

		goScreenName.GetComponent<UILabel> ().text = screenName;
		goId.GetComponent<UILabel> ().text = "ID: " + proto.username;
		goBalance.GetComponent<UILabel> ().text = balance;
		goRank.GetComponent<UILabel> ().text = "Xếp hạng: " + session;
		goVipTitle.GetComponent<UILabel> ().text = vipTittle;
		if (!vipImageName.Equals (string.Empty)) {
			goVip.GetComponent<UISprite>().spriteName = vipImageName;
		}
		// Level 10 is treated as the top level: every next-level widget is hidden instead of
		// filled.
		if (level != 10) {
			int nextVipLevel = RallatorUtil.GetNextVipLevel (level);
			string nextVipImageName = RallatorUtil.GetVipImageNameFromLevel (nextVipLevel);
			
			// Falls back to 30 when experience does not parse as an int. For example, "45" gives
			// the label "45%" and a progress value of 0.45.
			int percent = 30;
			try {
				percent = int.Parse (proto.experience);
			} catch (System.Exception ) {
			}
			float valuePercent = percent * 1.0f / 100;
			string nextVipTittle = RallatorUtil.GetVipTittleFromLevel (nextVipLevel);
			goPercent.GetComponent<UILabel> ().text = percent + "%";
			goProgress.GetComponent<UIProgressBar> ().value = valuePercent;
			goNextVipTitle.GetComponent<UILabel> ().text = "Cấp độ tiếp:" + nextVipTittle;
			goNextVip.GetComponent<UISprite>().spriteName = nextVipImageName;
			goNextVipDesc.GetComponent<UILabel> ().text = proto.addtionInfor;
		} else {
			goPercent.SetActive (false);
			goProgress.SetActive (false);
			goNextVip.SetActive (false);
			goNextVipTitle.SetActive (false);
			goNextVipDesc.SetActive (false);
		}
	}
	private void ShowSafeBoxInfo(User proto) {
	
	}
	public void showGuiKoinKet()
	{
		// A deposit panel opens only when the current balance is at least minKoinGuivao.
		if (BemContext.GetInstance ().balance < minKoinGuivao) {
			ShowToastMessage("Không đủ tiền gửi vào két!");
		} else {
			Object res = Resources.Load ("PanelGuiKoin2");
			GameObject goUIRoot = GameObject.Find ("UI Root");
			if (goUIRoot == null) {
				return;
			}
			GameObject panel = NGUITools.AddChild (goUIRoot, (GameObject)res);
			PanelGuiKoinKet comp = panel.GetComponent<PanelGuiKoinKet>();
			Debug.Log (("=================> koin gui vao: "+minKoinGuivao)+" | "+maxKoinGuivao);
			long money = BemContext.GetInstance().balance;
			// If min exceeds max, max is raised to min, so all ten slider values come out equal.
			if(minKoinGuivao>maxKoinGuivao){
				maxKoinGuivao=minKoinGuivao;
			}
			// Ten slider stops run from min to max, with eight interior points computed by int
			// division. For example, min 1000 and max 10000 give a difference of 9000 and stops
			// 1000, 2000, …, 10000. A difference of 100 gives 1000, 1011, 1022, …, 1100.
			List<long> arrValues = new List<long>(new long[] {
				minKoinGuivao,
				minKoinGuivao+((maxKoinGuivao-minKoinGuivao)/9),
				minKoinGuivao+2*(maxKoinGuivao-minKoinGuivao)/9,
				minKoinGuivao+3*(maxKoinGuivao-minKoinGuivao)/9,
				minKoinGuivao+4*(maxKoinGuivao-minKoinGuivao)/9,
				minKoinGuivao+5*(maxKoinGuivao-minKoinGuivao)/9,
				minKoinGuivao+6*(maxKoinGuivao-minKoinGuivao)/9,
				minKoinGuivao+7*(maxKoinGuivao-minKoinGuivao)/9,
				minKoinGuivao+8*(maxKoinGuivao-minKoinGuivao)/9,
				maxKoinGuivao,
			});
			comp.SetSliderFixedValue(arrValues);
		}
	}

	public void showRutKoinKet()
	{
		// Withdrawal needs a positive safe balance. The slider uses the withdraw limits as
		// received, with no min/max adjustment here.
		if(moneyBox <= 0)
		{
			ShowToastMessage("Tiền trong két không đủ để rút!");
		}
		else {
			Object res = Resources.Load ("PanelRutKoin2");
			GameObject goUIRoot = GameObject.Find ("UI Root");
			if (goUIRoot == null) {				
				return;
			}
			GameObject panel = NGUITools.AddChild (goUIRoot, (GameObject)res);
			PanelRutKoinKet comp = panel.GetComponent<PanelRutKoinKet>();

			List<long> arrValues = new List<long>(new long[] {
				minKoinRutra,
				minKoinRutra+((maxKoinRutra-minKoinRutra)/9),
				minKoinRutra+2*(maxKoinRutra-minKoinRutra)/9,
				minKoinRutra+3*(maxKoinRutra-minKoinRutra)/9,
				minKoinRutra+4*(maxKoinRutra-minKoinRutra)/9,
				minKoinRutra+5*(maxKoinRutra-minKoinRutra)/9,
				minKoinRutra+6*(maxKoinRutra-minKoinRutra)/9,
				minKoinRutra+7*(maxKoinRutra-minKoinRutra)/9,
				minKoinRutra+8*(maxKoinRutra-minKoinRutra)/9,
				maxKoinRutra
			});
			comp.SetSliderFixedValue(arrValues);
		}
	}
	public void showSetPwdKet()
	{
		Object res = Resources.Load ("PanelDatMKKet");
		GameObject goUIRoot = GameObject.Find ("UI Root");
		if (goUIRoot == null) {
			return;
		}
		NGUITools.AddChild (goUIRoot, (GameObject)res);
	}

	public void showChangePwdKet()
	{
		Object res = Resources.Load ("PanelDoiMKKet");
		GameObject goUIRoot = GameObject.Find ("UI Root");
		if (goUIRoot == null) {
			return;
		}
		GameObject panel = NGUITools.AddChild (goUIRoot, (GameObject)res);
	}

	/// <summary>
	/// While no safe password exists (statusMK 0), the set-password panel opens in place of the
	/// requested action.
	/// </summary>
	public void RutKoinOnClick()
	{
		if (statusMK == 0) {
			showSetPwdKet();
		} else {
			showRutKoinKet();
		}
	}

	public void DoiMatKhauOnClick()
	{
		if (statusMK == 0) {
			showSetPwdKet();
		} else {
			showChangePwdKet();
		}
	}

	public void GuiKoinOnClick()
	{
		if (statusMK == 0) {
			showSetPwdKet();
		} else {
			showGuiKoinKet();
		}
	}

	private bool isShowAchiInfo = false;
	/// <summary>
	/// Adds one cell per ExperienceInfo, starting at vH/2 - 50 - 76 and stepping down 100 per cell.
	/// For example, a view height of 500 puts cells at y=124, 24 and -76.
	/// </summary>
	private void ShowArchiInfo(User proto) {
		if (isShowAchiInfo) {
			return;
		}
		isShowAchiInfo = true;
		
		GameObject goScrollView = GameObject.Find ("Scroll View");
		UIPanel ui = goScrollView.GetComponent<UIPanel>();
		float vH = ui.GetViewSize().y;
		float yTopTableViewPadding = -76;
		float hCeil = 100;
		float padding = (vH / 2) - (hCeil / 2) + yTopTableViewPadding;
		
		float yPos = padding;
		float xPos = 0;
		foreach(ExperienceInfo item in proto.exp) {
			Object res = Resources.Load ("CellPlayerGameInfo");
			GameObject goCell = NGUITools.AddChild (goScrollView, (GameObject)res);
			CellPlayerGameInfo cell = goCell.GetComponent<CellPlayerGameInfo>();
			cell.SetGameInfo (item);
			cell.SetPosition (new Vector2 (xPos, yPos));
			yPos -= hCeil;
		}
	}
	
	/// <summary>
	/// An empty or missing response leaves the avatar unchanged. The downloaded image is applied
	/// only while the info tab is current, so switching away discards this update.
	/// </summary>
	private IEnumerator DownloadAvatar(string urlAvt) {
		WWW www = new WWW (urlAvt);
		yield return www;
		
		byte[] arr = www.bytes;
		if (arr != null && arr.Length > 0) {
			mTextureAvt = new Texture2D (AVT_SIZE, AVT_SIZE);
			mTextureAvt.LoadImage (arr);
			
			if (mCurrentTab == BUTTON_INFO) {
				GameObject goTextuteAvt = GameObject.Find ("TextureAvt");
				UITexture ua = goTextuteAvt.GetComponent<UITexture>();
				ua.mainTexture = RallatorUtil.CalculateTexture (AVT_SIZE, AVT_SIZE, 100, 100, 100, mTextureAvt);
			}
		}
	}

	/// <summary>
	/// Time builds up every frame while a camera exists, but a preview is copied only on a frame
	/// with a new camera image and at most about once per second.
	/// </summary>
	public override void Update() {
		base.Update ();
		if (mCamTexture != null) {
			timeUpdateCamera += Time.deltaTime;
			if(mCamTexture.didUpdateThisFrame) {
				// Time is added on every frame; the preview is copied only on frames with a new camera image.
				if (timeUpdateCamera < 1.0f) {					
					return;
				}
				// Resetting here measures the next second from this copy, not from the last frame.
				timeUpdateCamera = 0;
				Texture2D tex = new Texture2D(mCamTexture.width, mCamTexture.height);
				tex.SetPixels(mCamTexture.GetPixels());
				tex.Apply();
				
				GameObject goTextuteAvt = GameObject.Find ("TextureAvt");
				UITexture ua = goTextuteAvt.GetComponent<UITexture>();
				ua.mainTexture = tex;
			}
		}
	}
}
