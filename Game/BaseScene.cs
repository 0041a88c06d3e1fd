using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using bem.proto;
using Facebook.Unity;

/// <summary>
/// Root script of every scene: it takes the server events and hands them to OnDispatch on the main
/// thread, keeps the connection up, opens the common boxes and does the logins.
/// </summary>
public class BaseScene : MonoBehaviour
{
	private const float TIME_RETRY_CONNECT = 3f;
	private const float TIME_DELAY_LOADING = 0.5f;
	private const string SCENE_LOGIN = "SceneLogin";
	protected const string KEY_FB_ACCESS_TOKEN = "key_fb_access_token";

	/// <summary>
	/// Events from the socket threads in arrival order; the current scene takes them in Update, so
	/// those that come while the scene changes go to the next one.
	/// </summary>
	private static readonly List<KEvent> sEventQueue = new List<KEvent>();

	/// <summary>
	/// The login in flight (type and the typed account), saved when its answer comes.
	/// </summary>
	protected static int mTmpLoginType = -1;
	private static string sTmpUsername = string.Empty;
	private static string sTmpPassword = string.Empty;

	[HideInInspector]
	public bool mRunCheckConnection = true;
	[HideInInspector]
	public bool mShouldShowLoadingWhenReconnect = true;
	[HideInInspector]
	public bool mShowPanelIconTxMini = true;
	[HideInInspector]
	public bool mOnChangeScene;
	[HideInInspector]
	public GameObject mGoPanelIconTaiXiu;

	private volatile bool mConnectSuccess;
	private float mTimeNextConnect;
	private bool mLoginFbToServer;

	public virtual void Awake()
	{
	}

	public virtual void OnEnable()
	{
	}

	public virtual void OnDisable()
	{
	}

	/// <summary>
	/// Becomes the current scene, then replays the events an earlier scene left for it.
	/// </summary>
	public virtual void Start()
	{
		MakeCurrent();
		lock (sEventQueue)
		{
			sEventQueue.InsertRange(0, StaticData.listUnprocessedEvent);
		}
		StaticData.listUnprocessedEvent.Clear();

		if (mShowPanelIconTxMini)
		{
			mGoPanelIconTaiXiu = AddBox<PanelIconTaiXiuMini>("PanelIconTaiXiuMini").gameObject;
			mGoPanelIconTaiXiu.SetActive(CommonPreference.GetInstance().GetShowTxMiniSetting());
		}
	}

	public virtual void Update()
	{
		BemContext ctx = BemContext.GetInstance();
		// A disabled scene script (poker and xi to share a scene) gives way to the enabled one.
		if (ctx.mCurrentScence == null || !ctx.mCurrentScence.enabled)
		{
			MakeCurrent();
		}
		if (ctx.mCurrentScence != this)
		{
			return;
		}

		if (mConnectSuccess)
		{
			mConnectSuccess = false;
			OnConnectSuccess();
		}
		if (mRunCheckConnection && !ctx.IsSocketConnected() && Time.time >= mTimeNextConnect)
		{
			mTimeNextConnect = Time.time + TIME_RETRY_CONNECT;
			if (mShouldShowLoadingWhenReconnect)
			{
				ShowLoadingBox();
			}
			ctx.ConnectSocket();
		}

		while (!mOnChangeScene && ctx.mCurrentScence == this)
		{
			KEvent kEvent;
			lock (sEventQueue)
			{
				if (sEventQueue.Count == 0)
				{
					break;
				}
				kEvent = sEventQueue[0];
				sEventQueue.RemoveAt(0);
			}
			OnDispatch(kEvent);
		}

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			OnKeyBack();
		}
	}

	private void MakeCurrent()
	{
		BemContext.GetInstance().mCurrentScence = this;
		BemContext.GetInstance().SetNetEventCallback(new NetEventCallback(QueueEvent));
	}

	/// <summary>
	/// Runs on the socket's thread.
	/// </summary>
	private static void QueueEvent(KEvent kEvent)
	{
		lock (sEventQueue)
		{
			sEventQueue.Add(kEvent);
		}
	}

	/// <summary>
	/// Called by the socket's thread; OnConnectSuccess follows in the next Update.
	/// </summary>
	public void MarkConnectSuccess()
	{
		mConnectSuccess = true;
	}

	/// <summary>
	/// A reconnect that the scene doesn't handle: log in again from the login scene.
	/// </summary>
	public virtual void OnConnectSuccess()
	{
		StaticData.ReLoginBecauseOfLostConnection = true;
		Application.LoadLevel(SCENE_LOGIN);
	}

	protected virtual void OnKeyBack()
	{
	}

	/// <summary>
	/// The events no scene handles itself; then the tai xiu mini panel, when open, gets its own.
	/// </summary>
	public virtual void OnDispatch(KEvent kEvent)
	{
		switch (kEvent.eventId)
		{
		case BemConstants.EVENT_ERROR_64K:
			ClearAllLoadingBox();
			ShowToastMessage(((CommonString)kEvent.dataObject).value);
			break;
		case BemConstants.EVENT_DISPLAY_TOAST_MESSAGE:
			ShowToastMessage(((CommonString)kEvent.dataObject).value);
			break;
		case BemConstants.EVENT_MESSAGE_SLIDER:
			ShowPanelMarqueeText(((CommonString)kEvent.dataObject).value);
			break;
		case BemConstants.EVENT_MESSAGE_POPUP:
			ShowMessageBox(((CommonString)kEvent.dataObject).value);
			break;
		case BemConstants.EVENT_DUPLICATE_LOGIN:
			// Signed in elsewhere: back to the login scene, which shows the server's message.
			if (Application.loadedLevelName == SCENE_LOGIN)
			{
				ShowToastMessage(((CommonString)kEvent.dataObject).value);
			}
			else
			{
				StaticData.listUnprocessedEvent.Add(new KEvent(BemConstants.EVENT_DISPLAY_TOAST_MESSAGE, kEvent.dataObject, -1));
				Application.LoadLevel(SCENE_LOGIN);
			}
			break;
		case BemConstants.EVENT_CHANGE_PWD_DONE:
			// The password PanelChangePwd sent, kept for the next start's login and ReLogin.
			CommonPreference.GetInstance().SavePassword(BemContext.GetInstance().password);
			break;
		case BemConstants.EVENT_LOGOUT_OK:
			if (Application.loadedLevelName != SCENE_LOGIN)
			{
				Application.LoadLevel(SCENE_LOGIN);
			}
			break;
		}

		PanelTaiXiuMini panelTxMini = GetComponentInChildren<PanelTaiXiuMini>();
		if (panelTxMini != null)
		{
			panelTxMini.OnPanelDispatch(kEvent);
		}
	}

	// ---------- Boxes ----------

	private T AddBox<T>(string prefabName) where T : Component
	{
		Object prefab = Resources.Load(prefabName, typeof(Object));
		return NGUITools.AddChild(gameObject, (GameObject)prefab).GetComponent<T>();
	}

	public void ShowToastMessage(string msg)
	{
		AddBox<ToastBoxScript>("PanelToast").SetMessage(msg);
	}

	public void ShowToastMessage(string msg, float delay)
	{
		StartCoroutine(DelayToastMessage(msg, delay));
	}

	private IEnumerator DelayToastMessage(string msg, float delay)
	{
		yield return new WaitForSeconds(delay);
		ShowToastMessage(msg);
	}

	public void ShowMessageBox(string msg)
	{
		AddBox<ConfirmBoxScript>("PanelMessageBox").SetBoxContent(null, msg);
	}

	public void ShowGameHelpBox(string help)
	{
		AddBox<ConfirmBoxScript>("PanelGameHelpBox").SetBoxContent(-1, null, help, "Hướng dẫn");
	}

	public void ShowConfirmBox(int boxId, ConfirmBoxCallback callback, string content)
	{
		AddBox<ConfirmBoxScript>("PanelConfirmBox").SetBoxContent(boxId, callback, content);
	}

	public void ShowConfirmBox(int boxId, ConfirmBoxCallback callback, string content, string title)
	{
		AddBox<ConfirmBoxScript>("PanelConfirmBox").SetBoxContent(boxId, callback, content, title);
	}

	public void ShowConfirmInviteBox(int boxId, ConfirmBoxCallback callback, string content, string title)
	{
		AddBox<ConfirmInviteBoxScript>("PanelConfirmInviteBox").SetBoxContent(boxId, callback, content, title);
	}

	public void ShowLoadingBox()
	{
		AddBox<LoadingBoxScript>("PanelLoadingBox");
	}

	public void ShowLoadingBox(string msg)
	{
		AddBox<LoadingBoxScript>("PanelLoadingBox").SetMessage(msg);
	}

	/// <summary>
	/// A loading box that stays blank for a moment, so a quick answer shows none.
	/// </summary>
	public void ShowDelayLoadingBox()
	{
		AddBox<LoadingBoxScript>("PanelLoadingBox").StartDelayShowLoading(TIME_DELAY_LOADING);
	}

	public void ClearAllLoadingBox()
	{
		foreach (LoadingBoxScript box in GetComponentsInChildren<LoadingBoxScript>(true))
		{
			box.CloseLoadingBox();
		}
	}

	public void ShowPanelMarqueeText(string text)
	{
		AddBox<PanelMarqueeText>("PanelMarqueeText").SetText(text);
	}

	protected void AddTopMessage(string msg)
	{
		ShowToastMessage(msg);
	}

	public void ShowSetting()
	{
		AddBox<PanelSetting>("PanelSetting");
	}

	/// <summary>
	/// Tells the server the saved "messages from friends only" setting.
	/// </summary>
	protected void CheckReceiveMsg()
	{
		BemContext.GetInstance().session.BlockMsg(CommonPreference.GetInstance().GetOnlyFriendMessage() ? 1 : 0);
	}

	// ---------- Login ----------

	public void DoLoginNormal(string username, string password)
	{
		mTmpLoginType = BemConstants.LOGIN_NORMAL;
		sTmpUsername = username;
		sTmpPassword = password;
		BemContext.GetInstance().password = password;
		BemContext.GetInstance().session.LoginNormal(username, password);
	}

	public void DoLoginQuick(string deviceId)
	{
		mTmpLoginType = BemConstants.LOGIN_QUICK;
		BemContext.GetInstance().session.LoginQuick(deviceId);
	}

	/// <summary>
	/// Signs in to Facebook, then (loginToServer) logs in to the game server with that account.
	/// </summary>
	public void DoLoginViaFb(bool loginToServer)
	{
		if (loginToServer)
		{
			mTmpLoginType = BemConstants.LOGIN_FACEBOOK;
		}
		mLoginFbToServer = loginToServer;
		if (FB.IsInitialized)
		{
			FbInitDone();
		}
		else
		{
			FB.Init(FbInitDone);
		}
	}

	private void FbInitDone()
	{
		if (FB.IsLoggedIn)
		{
			FbLoggedIn();
		}
		else
		{
			FB.LogInWithReadPermissions(new List<string> { "public_profile", "email", "user_friends" }, FbLoginDone);
		}
	}

	private void FbLoginDone(ILoginResult result)
	{
		if (FB.IsLoggedIn)
		{
			FbLoggedIn();
			return;
		}
		ClearAllLoadingBox();
		ShowToastMessage(string.IsNullOrEmpty(result.Error) ? "Đăng nhập Facebook không thành công" : result.Error);
		OnDispatch(new KEvent(BemConstants.EVENT_LOGIN_FB_RESPONSE, -1));
	}

	private void FbLoggedIn()
	{
		AccessToken token = AccessToken.CurrentAccessToken;
		BemContext.GetInstance().fbId = token.UserId;
		BemContext.GetInstance().fbTokenAccess = token.TokenString;
		PlayerPrefs.SetString(KEY_FB_ACCESS_TOKEN, token.TokenString);
		LoggedFacebook(token.UserId, token.TokenString);
	}

	/// <summary>
	/// Facebook signed in (appid: the app-scoped user id).
	/// </summary>
	public virtual void LoggedFacebook(string appid, string accesstoken)
	{
		if (mLoginFbToServer)
		{
			BemContext.GetInstance().session.LoginFacebook(appid, accesstoken);
		}
	}

	/// <summary>
	/// Test button: signs in to Facebook only.
	/// </summary>
	public void TestFacebook()
	{
		DoLoginViaFb(false);
	}

	/// <summary>
	/// Logs in again the way the player last did, once connected and after delay seconds.
	/// </summary>
	public void ReLogin(float delay)
	{
		StartCoroutine(DoReLogin(delay));
	}

	private IEnumerator DoReLogin(float delay)
	{
		yield return new WaitForSeconds(delay);
		while (!BemContext.GetInstance().IsSocketConnected())
		{
			yield return null;
		}
		CommonPreference pref = CommonPreference.GetInstance();
		int loginType = BemContext.GetInstance().mLastLoginType;
		if (loginType == -1)
		{
			loginType = pref.GetLoginType();
		}
		if (loginType == BemConstants.LOGIN_NORMAL)
		{
			DoLoginNormal(pref.GetUsername(), pref.GetPassword());
		}
		else if (loginType == BemConstants.LOGIN_QUICK)
		{
			DoLoginQuick(pref.GetDeviceId());
		}
		else if (loginType == BemConstants.LOGIN_FACEBOOK)
		{
			DoLoginViaFb(true);
		}
	}

	/// <summary>
	/// Takes the player's data, saves the account for the next start, asks for the data the lobby
	/// needs and goes on to the lobby (or to the update panel when the server has a newer version).
	/// </summary>
	public void ProcessLoginResponse(LoginResponse response)
	{
		BemContext ctx = BemContext.GetInstance();
		User user = response.user;
		ctx.username = user.username;
		ctx.screenname = user.screenName;
		ctx.balance = user.balance;
		ctx.gender = user.gender;
		ctx.imageAvatarName = user.imgAvatar;
		ctx.vipLevel = user.god;
		ctx.numberUnreadMsg = response.unreadMsg;
		ctx.isKoinOnSale = response.hasKM;
		ctx.mLastLoginType = mTmpLoginType;

		CommonPreference pref = CommonPreference.GetInstance();
		if (mTmpLoginType == BemConstants.LOGIN_NORMAL)
		{
			pref.SaveUsername(sTmpUsername);
			pref.SavePassword(sTmpPassword);
		}
		else if (mTmpLoginType == BemConstants.LOGIN_QUICK)
		{
			pref.SaveUserIdQuick(user.username);
		}
		else if (mTmpLoginType == BemConstants.LOGIN_FACEBOOK)
		{
			pref.SaveUserIdFb(user.username);
		}
		pref.SaveScreenName(user.screenName);
		pref.SaveImageAvatarName(user.imgAvatar);

		ctx.session.getTygia();
		ctx.session.getIAP();

		VersionUpdate update = GetVersionUpdate(response.version);
		if (update.action == VersionUpdate.ACT_NONE)
		{
			ctx.session.GetLstBlind();
			ctx.session.GetBitInfo();
			RallatorUtil.LoadScene("SceneGames");
		}
		else
		{
			AddBox<PanelUpdate>("PanelUpdate").initData(update.message, update.wap, update.action == VersionUpdate.ACT_FORCE_UPDATE);
		}
	}

	private static VersionUpdate GetVersionUpdate(Version version)
	{
		VersionUpdate update = new VersionUpdate();
		if (version == null)
		{
			return update;
		}
		if (IsNewerVersion(version.versionForceUpdate))
		{
			update.action = VersionUpdate.ACT_FORCE_UPDATE;
			update.message = version.msgForceUpdate;
		}
		else if (IsNewerVersion(version.versionRcmUpdate))
		{
			update.action = VersionUpdate.ACT_RECOMMEND_UPDATE;
			update.message = version.msgRcmUpdate;
		}
		update.wap = version.wap;
		return update;
	}

	private static bool IsNewerVersion(string version)
	{
		System.Version server;
		return System.Version.TryParse(version, out server) && server > System.Version.Parse(BemConstants.BEM_VERSION);
	}
}
