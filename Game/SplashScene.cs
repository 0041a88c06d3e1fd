/*
 * Runs the startup screen: it settles the device id and a CP code, starts loading the server
 * config, and shows the last signed-in account and avatar while waiting. Update handles the config
 * result, falling back to defaults after an error once 15 seconds have passed, then either offers
 * a server list or turns on the connection check. After a connection, OnConnectSuccess asks for
 * init config. The EVENT_INIT_INFO_COME case in OnDispatch replays the saved login type and starts
 * a 15-second countdown that opens the login scene if EVENT_LOGIN_OK does not arrive in time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using bem.proto;

public class SplashScene : BaseScene
{
	/// <summary>
	/// One limit, in seconds, shared by the config-error fallback and the auto-login wait.
	/// </summary>
	private const float TIME_WAIT_LOGIN = 15f;
	
	public GameObject mGoAvatar;
	public GameObject mGoLogo;
	
	public UILabel mLblPlayerName;
	
	private bool mOnCountDownLogin;
	private float mTimeCountDownLogin;
	
	/// <summary>
	/// Counts from Start, not from when the error was flagged, so an error seen at 3 s still waits
	/// until 15 s have passed in total.
	/// </summary>
	private float mTimeLoadConfig = 0;
	/// <summary>
	/// Makes the config-loaded branch in Update run only once.
	/// </summary>
	private bool mProcessLoadingConfigDone = false;
	
	public override void Awake () {
		mShowPanelIconTxMini = false;
	}

    public override void Start ()
    {
        Debug.Log("Set resolution");

        BemContext.GetInstance().mIgnoreAllInvitePlay = false;
        GamesScene.mHasParseNumberNotification = false;
        // Lay tên nhà mạng luôn khi vào trang splash
        BemContext.GetInstance().operatorName = RallatorUtil.GetNetworkOperatorName();
        // Kept off until Update has handled the loaded config, so no connection check runs before
        // a server is chosen or the config is in place.
        mRunCheckConnection = false;
		base.Start ();
		CheckOkToLoginQuick();
		
		string deviceId =CommonPreference.GetInstance().GetDeviceId();
		
		// A saved id comes first, and RallatorUtil is asked only when none is saved. A non-empty
		// result is saved for next time, and null becomes empty.
		if (deviceId.Equals(string.Empty))
		{
			deviceId = RallatorUtil.GetDeviceId();
		}
		
		if (deviceId == null || deviceId.Equals(string.Empty))
		{
			deviceId = string.Empty;
		}
		else
		{
			CommonPreference.GetInstance().SaveDeviceId(deviceId);	
		}
		
		Debug.Log ("---------- Device id at splash: " + deviceId);
		
		BemContext.GetInstance().deviceId = deviceId;
		
        try {
            Debug.Log("---- LOAD CP COI:");
            var fileCpInfo = System.IO.Path.Combine(Application.streamingAssetsPath, "cp_info.txt");

            Debug.Log("---- file cp info:" + fileCpInfo);
            // A path with a scheme, such as the jar URL that Unity uses for streaming assets on
            // Android, cannot be read with File, so the coroutine fetches it through WWW instead.
            string cpInfo = fileCpInfo.Contains("://") ? null : File.ReadAllText(fileCpInfo);
            if (cpInfo == null)
            {
                StartCoroutine(LoadCpInfo());
            }

            if (cpInfo != null && cpInfo.Length > 0)
            {
                Debug.Log("info data:" + cpInfo);
                // This path takes the whole file, while LoadCpInfo keeps only the first line: for
                // "ABC\r\nXYZ" this sets the full text and the coroutine sets "ABC".
                BemConstants.CP_CODE = cpInfo;
            }
        } catch (System.Exception ex) {
            Debug.Log("error reading file cp info:" + ex.ToString());
        }



		Debug.Log ("---------- LOAD CONFIG ---------");
		
		mTimeLoadConfig = 0;

		ServerManager.GetInstance().LoadConfig(this);
		
		UILabel lblPhones = GameObject.Find("AnchorTopLeft/LabelPhones").GetComponent<UILabel>();
		string sp = CommonPreference.GetInstance().GetSupportPhones();
		if (sp == string.Empty)
		{
			sp = "0900000000";
		}
		lblPhones.text = sp;
		
		UILabel lblVersion = GameObject.Find("AnchorTopLeft/LabelVersion").GetComponent<UILabel>();
		lblVersion.text = "Phiên bản 3.9.9";
		
		mShouldShowLoadingWhenReconnect = false;
	}

    public IEnumerator LoadCpInfo()
    {
        yield return null;
        var fileCpInfo = System.IO.Path.Combine(Application.streamingAssetsPath, "cp_info.txt");

        Debug.Log("---- file cp info:" + fileCpInfo);

        WWW cpInfoReq = new WWW(fileCpInfo);
        yield return cpInfoReq;
        // A failed request counts as empty content, which leaves CP_CODE unchanged.
        string cpInfo = cpInfoReq.error == null ? cpInfoReq.text : string.Empty;
        Debug.Log("------------ Content file cp info:" + cpInfo );
        if (cpInfo == null)
        {
            cpInfo = string.Empty;
        }

        string seperator = "\r\n";
        string[] arrInfo = cpInfo.Split(new string[] { seperator }, System.StringSplitOptions.None);
        if (arrInfo != null)
        {
            if (arrInfo.Length > 0)
            {
                string tmp = arrInfo[0];
                // A blank or whitespace-only first line is ignored; a non-blank one is stored
                // untrimmed.
                if (!tmp.Trim().Equals(string.Empty))
                {
                    BemConstants.CP_CODE =  tmp;
                    Debug.Log("------ CP read from config: " + tmp);
                }
            }
        }
    }
    protected override void OnKeyBack()
	{
		Application.Quit();
	}

    public override void OnConnectSuccess()
    {
        // Init config is requested only once a connection exists; the EVENT_INIT_INFO_COME case
        // below is where automatic login starts.
        BemContext.GetInstance().session.RequestInitConfig();
    }
	
	/// <summary>
	/// Only displays the saved account, since the login itself waits for init info. A normal login
	/// needs a saved username, a quick login needs a saved device id, and a Facebook login always
	/// counts. Quick and Facebook logins show the screen name, or the username when the screen name
	/// is empty. Without a usable login, the avatar is hidden and the logo is moved to the center.
	/// </summary>
	private void CheckOkToLoginQuick()
	{
		int prevLoginType = CommonPreference.GetInstance().GetLoginType();
		string showLoginAccount = string.Empty;
		
		bool loginOk = false;
		
		if (prevLoginType == BemConstants.LOGIN_NORMAL)
		{
			string username = CommonPreference.GetInstance().GetUsername();
			if (username != null && !username.Equals(string.Empty))
			{
				showLoginAccount = username;
				loginOk = true;
			}
		}
		else if (prevLoginType == BemConstants.LOGIN_QUICK)
		{
			string deviceId = CommonPreference.GetInstance().GetDeviceId();
			if (deviceId != null && !deviceId.Equals(string.Empty))
			{
				string serName = CommonPreference.GetInstance().GetScreenName();
				
				string username = CommonPreference.GetInstance().GetUsername();
				
				if (serName != null && !serName.Equals(string.Empty))
				{
					showLoginAccount = serName;
				}
				else
				{
					showLoginAccount = username;
				}
				
				loginOk = true;
			}
		}
		else if (prevLoginType == BemConstants.LOGIN_FACEBOOK)
		{
			string serName = CommonPreference.GetInstance().GetScreenName();
			string username = CommonPreference.GetInstance().GetUsername();
			
			if (serName != null && !serName.Equals(string.Empty))
			{
				showLoginAccount = serName;
			}
			else
			{
				showLoginAccount = username;
			}
			
			loginOk = true;
		}
		
		if (loginOk)
		{
			mLblPlayerName.text = showLoginAccount;
			
			string avatarName = CommonPreference.GetInstance().GetImageAvatarName();
			if (avatarName != null && avatarName != string.Empty)
			{
				// The avatar is requested and shown at 132 by 132 pixels.
				string urlAvt = RallatorUtil.GenAvatarImageUrl(avatarName, 132, 132);
				
				Debug.Log ("-------- Url avatar : " + urlAvt);
				StartCoroutine(DownloadAndShowAvatar(urlAvt, 132, 132));
			}
		}
		else
		{
			mGoAvatar.SetActive(false);
			mGoLogo.transform.localPosition = Vector2.zero;
		}
	}
	
	private IEnumerator DownloadAndShowAvatar(string urlAvt, int width, int height)
	{
		WWW loadImageReq = new WWW(urlAvt);
		yield return loadImageReq;
		
		byte[] imageBytes = loadImageReq.bytes;
		Debug.Log ("------ Load avatar ok - size:" + imageBytes.Length);
		
		if (imageBytes != null && imageBytes.Length > 0)
		{
			// LoadImage replaces the texture's starting size with the decoded image's own size.
			Texture2D m_ScreenShotTexture = new Texture2D(width, height);
			m_ScreenShotTexture.LoadImage(imageBytes);

			GameObject goTextuteAvt = GameObject.Find("Avatar/Texture");
			UITexture showTexture = goTextuteAvt.GetComponent<UITexture>();
			showTexture.mainTexture = RallatorUtil.CalculateTexture(width, height, width/2, width/2, height/2, m_ScreenShotTexture);

				
			RallatorUtil.AddAlphaEffectToObject(goTextuteAvt, 0.6f);
		}
	}
	
	public override void OnDispatch(KEvent kEvent)
	{
		base.OnDispatch(kEvent);
		
		switch (kEvent.eventId)
		{
		case BemConstants.EVENT_CHANGE_SERVER:
			// Queued in the static list instead of being handled on this screen.
			StaticData.listUnprocessedEvent.Add(kEvent);
			break;

		case BemConstants.EVENT_LOGIN_FB_RESPONSE:
			Application.LoadLevel("SceneLogin");
			break;
		case BemConstants.EVENT_LOGIN_OK:
			mOnCountDownLogin = false;
			// mTmpLoginType is an inherited field; it is saved only after the server confirms the
			// login.
			CommonPreference.GetInstance().SaveLoginType(mTmpLoginType);
			LoginResponse response = (LoginResponse) kEvent.dataObject;
			ProcessLoginResponse(response);
			break;
		case BemConstants.EVENT_EVENTS_RECEIVED:
				
			CommonVectorValue vectorValue1 = (CommonVectorValue) kEvent.dataObject;
			List<ServerMessage> lstMsg = LoginScene.lstServerMsg; 
			List<string> lstParam = vectorValue1.lstStringValue;
			
			// The strings come as a flat list of pairs, and an odd trailing entry is dropped: 5
			// strings give 2 messages, built from indexes 0-1 and 2-3.
			int len = lstParam.Count/2;
			// Only the BemContext list is cleared; LoginScene.lstServerMsg is appended to, so
			// repeated events add to whatever it already holds.
			BemContext.GetInstance().lstServerMsg.Clear();
			for (int i = 0; i < len; i++) 
			{
				string col1 = lstParam[i*2];
				string col2 = lstParam[i*2 + 1];
				lstMsg.Add(new ServerMessage(col1, col2));
				BemContext.GetInstance().lstServerMsg.Add(new ServerMessage(col1, col2));
			}
			break;
			case BemConstants.EVENT_JOIN_TABLE_DONE:

			Debug.Log ("------- Join table done");

			JoinTableResponse joinTableResponse = (JoinTableResponse) kEvent.dataObject;
			BemContext.GetInstance().currentGameCode = joinTableResponse.turn;
			TablesScene.DoJoinTable(joinTableResponse, true);

			// For Facebook and quick logins, the stored per-type user id replaces the username;
			// for a normal login it is left as it was.
			if (BemContext.GetInstance().mLastLoginType == BemConstants.LOGIN_FACEBOOK)
			{
				BemContext.GetInstance().username = CommonPreference.GetInstance().GetUserIdFb();
			}
			else if  (BemContext.GetInstance().mLastLoginType == BemConstants.LOGIN_QUICK)
			{
				BemContext.GetInstance().username = CommonPreference.GetInstance().GetUserIdQuick();
				
				
			}

			BemContext.GetInstance().session.RequestKmMessage();
			BemContext.GetInstance().session.RequestResumeInfo();
			// Lay setting default
			BemContext.GetInstance().session.GetLstBlind();
			BemContext.GetInstance().session.getTygia();
			BemContext.GetInstance().session.getIAP();
				
			BemContext.GetInstance().session.GetBitInfo();

			break;
			
		case BemConstants.EVENT_INIT_INFO_COME:
			InitInfoResponse initInfoResponse = (InitInfoResponse) kEvent.dataObject;
			BemContext.GetInstance().mSyntaxRecoverPwd = initInfoResponse.smsRecoverPwd;
			
			bool ignoreAutoLogin = false;
			
			// Uses the same tests on the saved login type as CheckOkToLoginQuick, but here it
			// sends the login and starts the countdown.
			int prevLoginType = CommonPreference.GetInstance().GetLoginType();
			
			if (prevLoginType == BemConstants.LOGIN_NORMAL)
			{
				string username = CommonPreference.GetInstance().GetUsername();
				string pwd = CommonPreference.GetInstance().GetPassword();
				
				if (username != null && !username.Equals(string.Empty))
				{
					DoLoginNormal(username, pwd );	
					
					ignoreAutoLogin = true;
					StartLoginCountDown();
				}
			}
			else if (prevLoginType == BemConstants.LOGIN_QUICK)
			{
				string deviceId = CommonPreference.GetInstance().GetDeviceId();
				if (deviceId != null && !deviceId.Equals(string.Empty))
				{
					DoLoginQuick(deviceId);
					ignoreAutoLogin = true;	
					StartLoginCountDown();
				}
			}
			else if (prevLoginType == BemConstants.LOGIN_FACEBOOK)
			{
				DoLoginViaFb(true);
				ignoreAutoLogin = true;	
				StartLoginCountDown();
			}
			
			// When nothing saved can be used, the login scene opens at once.
			if (!ignoreAutoLogin)
			{
				Application.LoadLevel("SceneLogin");
			}
			break;
		}
	}
	
	private void StartLoginCountDown()
	{
		mTimeCountDownLogin = 0;
		mOnCountDownLogin = true;
	}
	
	public override void Update()
	{
		base.Update();
		
		mTimeLoadConfig += Time.deltaTime;
		// The error flag alone does not trigger the fallback before the 15 s mark. Clearing the
		// flag and the timer keeps the fallback from repeating every frame.
		if (ServerManager.GetInstance().mErrorLoadingConfig && mTimeLoadConfig > TIME_WAIT_LOGIN)
	    {	
			ServerManager.GetInstance().mErrorLoadingConfig = false;
			mTimeLoadConfig = 0;
			Debug.Log ("--- Unable to load config. Set DEFAULT config");
			ShowToastMessage("Lỗi tải cấu hình. Sử dụng thiết lập mặc định");
			ServerManager.GetInstance().SetDefaultConfig();
	    }
		
		if (!mProcessLoadingConfigDone && ServerManager.GetInstance().mConfigLoaded)
		{
			// When server selection is allowed, the connection check stays off until
			// SelectionServerClick turns it on.
			if (ServerManager.GetInstance().mAllowSelectServer)
			{
				ShowPanelServerSelection();
			}
			else
			{
				mRunCheckConnection = true;
			}
			
			mProcessLoadingConfigDone = true;
		}

		if (mOnCountDownLogin)
		{
			mTimeCountDownLogin += Time.deltaTime;
			// Only EVENT_LOGIN_OK in OnDispatch clears mOnCountDownLogin, so a successful login
			// stops this timeout.
			if (mTimeCountDownLogin > TIME_WAIT_LOGIN)
			{
				Application.LoadLevel("SceneLogin");
			}
		}
	}
	
	public void ShowPanelServerSelection()
	{
		GameObject goRoot = GameObject.Find ("UI Root");
		if (goRoot == null)
		{
			return;
		}
		
		List<ActionItem> lstAction = new List<ActionItem>();
		
		List<ServerInfo> lstServer = ServerManager.GetInstance().GetListServerInfo();
		
		if (lstServer != null)
		{
			for (int i = 0; i < lstServer.Count; i++)
			{
				// The list index is stored as the item tag, and SelectionServerClick casts it back
				// to int to pick the server.
				lstAction.Add(new ActionItem(lstServer[i].mServerId, lstServer[i].mServerName, i));
			}
		}
		
		Object toLoad = Resources.Load("PanelSelection", typeof(Object));
		
		GameObject panel = NGUITools.AddChild(goRoot, (GameObject)toLoad);
		PanelSelection panelSelection = panel.GetComponent<PanelSelection>();
		panelSelection.mSelectionItemClick = new PanelSelection.SelectionItemClickDelegate(SelectionServerClick);
		panelSelection.SetListActionItem ("Chọn máy chủ", lstAction);
		// Closing is disabled, so the user has to pick a server.
		panelSelection.DisableButtonClose ();
	}
	
	protected void SelectionServerClick(object tag)
	{
		int selectedIndex = (int) tag;
		ServerManager.GetInstance().SelectServer(selectedIndex);
		mRunCheckConnection = true;
	}
	
	public void ConfirmErrorConnectionCallback(int boxId, bool yesClick)
	{
		// Quits whichever button was pressed.
		Application.Quit();
	}
}
