/*
 * Runs the login screen. Start clears the Facebook identity and server messages held in the
 * context, fills the input fields from CommonPreference, shows any pending one-time messages, and
 * starts ReLogin after a lost connection. Buttons lead to normal, quick (device id) or Facebook
 * login, or to the register scene and the password recovery panel. Server replies come through
 * OnDispatch: event 2 saves the login type and passes the response to ProcessLoginResponse, event
 * 7 joins a table and sends follow-up requests, event 139 refills the server message lists, and
 * event 1471 is queued. Back must be pressed twice within 1.5 s to quit.
 */
using UnityEngine;
using bem.proto;
using System.Security.Cryptography;
using System.Collections.Generic;

public class LoginScene : BaseScene
{	
	private const float INTERVAL_BACK_TO_QUIT = 1.5f;
	
	public GameObject mWebMessage;

	/// <summary>
	/// This list is static, so it outlives the scene. Start clears it and event 139 fills it.
	/// </summary>
	public static List<ServerMessage> lstServerMsg = new List<ServerMessage>();
	
	private bool mFbInit = false;

	/// <summary>
	/// Starts far in the past, so the first Back press is always treated as the first of two (for
	/// example, at Time.time 0 the gap is 100).
	/// </summary>
	private float mTimeQuit = -100;

	public override void Awake ()
	{
		mShowPanelIconTxMini = false;
	}	
	
	// Use this for initialization
	public override void Start ()
	{
		base.Start();

		// Clearing these stops a previous Facebook session from carrying into a new login.
		BemContext.GetInstance ().fbId = string.Empty;
		BemContext.GetInstance ().fbTokenAccess = string.Empty;
		BemContext.GetInstance ().lstServerMsg.Clear ();
		BemContext.GetInstance ().mIgnoreAllInvitePlay = false;	// default is false
		GamesScene.mHasParseNumberNotification = false;
		
		UILabel supportLable = GameObject.Find ("AnchorLeft/LabelPhones").GetComponent<UILabel> ();
		string strPhones = CommonPreference.GetInstance ().GetSupportPhones ();
		// default value
		if (strPhones == string.Empty) {
			strPhones = "0900000000";
		}
		supportLable.text = strPhones;
		
		UILabel versionLabel = GameObject.Find ("AnchorLeft/LabelVersion").GetComponent<UILabel> ();
		versionLabel.text = "Phiên bản 3.9.9";
		
		
		UIInput inputUsr = GameObject.Find ("TextFieldUsername").GetComponent<UIInput> ();
		UIInput inputPwd = GameObject.Find ("TextFieldPassword").GetComponent<UIInput> ();
		
		string usrName = CommonPreference.GetInstance ().GetUsername ();
		string pwd = CommonPreference.GetInstance ().GetPassword ();
		Debug.Log ("--------- Save user name:" + usrName);
		
		inputUsr.value = usrName;
		inputPwd.value = pwd;

		// Placeholder labels are set only when both saved values are empty.
		if (usrName == string.Empty && pwd == string.Empty) {
			GameObject.Find ("TextFieldUsername/Label").GetComponent<UILabel>().text = "Tên đăng nhập";
			GameObject.Find ("TextFieldPassword/Label").GetComponent<UILabel>().text = "Mật khẩu";
		}
		
		// Cleared after it is shown, so the message from RegisterScene appears only once.
		if (RegisterScene.mRegisterMsg != string.Empty) {
			ShowMessageBox (RegisterScene.mRegisterMsg);
			RegisterScene.mRegisterMsg = string.Empty;
		}
		
		lstServerMsg.Clear ();
		if (!StaticData.changeServerMsg.Equals (string.Empty)) {
			ShowToastMessage (StaticData.changeServerMsg);
			StaticData.changeServerMsg = string.Empty;
		}
		
		if (StaticData.ReLoginBecauseOfLostConnection) {
			// The flag is cleared before ReLogin, so coming back to this scene later does not log
			// in again.
			StaticData.ReLoginBecauseOfLostConnection = false;
			ReLogin (2f);
		}
	
	}

	private void InitFB ()
	{
		Debug.Log ("init facebook!");
		// OnInitComplete and OnHideUnity are passed as the Facebook SDK's init and hide callbacks.
		Facebook.Unity.FB.Init (OnInitComplete, OnHideUnity, null);
	}
	
	private void OnHideUnity (bool isGameShown)
	{
	}

	private void OnInitComplete ()
	{
		Debug.Log ("----- Init facebook completed");
	}
	
	private void FBInitDone ()
	{
		mFbInit = true;
		Debug.Log ("---------------- Init Facebook okie");
	}

	private void FBOnHideUnity (bool isGameShown)
	{
		Debug.Log ("---------------- FBOnHideUnity");
		if (!isGameShown) {
			// Pause the game - we will need to hide
			Time.timeScale = 0;
		} else {
			// Resume the game - we're getting focus again
			Time.timeScale = 1;
		}
	}
	
	public void ButtonLoginClick ()
	{
		var usrName = GameObject.Find ("TextFieldUsername").GetComponent<UIInput>();
		var pwd = GameObject.Find ("TextFieldPassword").GetComponent<UIInput>();
		
		string _usrName = usrName.value;
		string _pwd = pwd.value;
		Debug.Log ("---------- Login with usn: " + _usrName);
		
		if (_usrName == string.Empty || _pwd == string.Empty) {
			ShowToastMessage ("Hãy nhập tên tài khoản và mật khẩu");
			return;
		}

		// These three fixed credential pairs show the app code, operator or device id in a toast
		// and return without logging in.
		if (_usrName == "aa" && _pwd == "dd") {
			ShowToastMessage ("Mã ứng dụng: " + BemConstants.CP_CODE);
			return;
		} else if (_usrName == "aa" && _pwd == "cc") {
			ShowToastMessage ("Operator: " + BemContext.GetInstance ().operatorName);
			return;
		} else if (_usrName == "aa" && _pwd == "bb") {
			ShowToastMessage ("DeviceId: " + BemContext.GetInstance ().deviceId);
			return;
		}

		ShowDelayLoadingBox();
		DoLoginNormal (_usrName, _pwd);
	}

	public void ButtonRegisterClick ()
	{
		// These are static fields because this scene is unloaded when the register scene loads.
		RegisterScene.mLinkToQuickAccount = false;
		RegisterScene.mNavigateFrom = 1;
		Application.LoadLevel ("SceneRegister");
	}
	
	public void ButtonLoginQuickClick ()
	{
		ShowDelayLoadingBox();
		string deviceId = BemContext.GetInstance().deviceId;
		// Without a device id, a phone-state permission request is made instead of a login, and
		// the loading box is still shown.
		if(deviceId == null || deviceId.Equals(string.Empty))
		{
			Debug.Log("------- Call request permission");
			BrarenixAndroidLib.RequestReadPhoneStatePermission();
		}
		else
		{
			Debug.Log("------- Call login quick");
			DoLoginQuick(deviceId);
		}
	}
	
	public void ButtonForgetPwdClick ()
	{		
		GameObject uiRootGO = GameObject.Find ("UI Root");
		if (uiRootGO == null) {
			return;
		}
		
		Object forgPwdRes = (Object)Resources.Load ("PanelRecoverPwd", typeof(Object));
		// The recovery panel is added under UI Root, on top of the login screen.
		NGUITools.AddChild (uiRootGO, (GameObject)forgPwdRes);
	}
	
	public void ButtonErrorLoginFbClick ()
	{
		Application.OpenURL (CommonPreference.GetInstance ().GetUrlFbError ());
	}

	public void ButtonPrivacyClick ()
	{
		Application.OpenURL ("https://privacy.example/home");
	}

	void OnGUI() {
	}
	
	public void ButtonLoginFbClick ()
	{
		ShowToastMessage ("Đăng nhập qua Facebook ...");
		DoLoginViaFb (true);
	}
	
	public void btnTestClick ()
	{
		TestFacebook ();
	}
	
	protected override void OnKeyBack ()
	{
		// set the interval between Back down and Back up so that 
		// Back up will not interrupt it
		float curTimeQuit = Time.time;
		// For example, presses at 10 s and 11 s are 1.0 s apart, so the game quits. Presses at 10
		// s and 12 s only re-arm the timer and show the toast again.
		if (curTimeQuit - mTimeQuit > INTERVAL_BACK_TO_QUIT) {
			mTimeQuit = curTimeQuit;
			ShowToastMessage ("Ấn quay lại lần nữa để thoát");
		} else {
			Debug.Log ("-- QUIT BRARENIX");
			Application.Quit ();			
		}
	}

	public void ConfirmBoxTest (int boxId, bool yesClick)
	{
		print ("--------- YES CLICK : " + yesClick);
	}

	public override void OnConnectSuccess ()
	{
	}
	
	public override void OnDispatch (KEvent kEvent)
	{
		base.OnDispatch (kEvent);
		
		switch (kEvent.eventId) {
		case 1471:
			// This event is only queued here, not handled by this scene.
			StaticData.listUnprocessedEvent.Add(kEvent);
			break;
		case 2:
			// The login type is saved before the response is processed.
			CommonPreference.GetInstance ().SaveLoginType (mTmpLoginType);
			LoginResponse loginRes = (LoginResponse)kEvent.dataObject;
			ProcessLoginResponse (loginRes);	
			break;
		case 7:
			JoinTableResponse joinTableRes = (JoinTableResponse)kEvent.dataObject;
			
			BemContext.GetInstance ().currentGameCode = joinTableRes.turn;
			TablesScene.DoJoinTable (joinTableRes, true);
			// For login types 1 and 2, the username is replaced with the matching stored user id.
			if (BemContext.GetInstance ().mLastLoginType == 1) {
				BemContext.GetInstance ().username = CommonPreference.GetInstance ().GetUserIdFb ();
			} else if (BemContext.GetInstance ().mLastLoginType == 2) {
				BemContext.GetInstance ().username = CommonPreference.GetInstance ().GetUserIdQuick ();
			}
			// These follow-up requests are sent only after the table join has been handled.
			BemContext.GetInstance ().session.RequestKmMessage ();
			BemContext.GetInstance ().session.RequestResumeInfo ();
			BemContext.GetInstance ().session.GetLstBlind ();
			BemContext.GetInstance ().session.getTygia ();
			BemContext.GetInstance ().session.getIAP ();
			BemContext.GetInstance ().session.GetBitInfo();
			break;
		case 139:
			Debug.Log ("-------------------------------------------- PROCESSS EVENT RECEIVED LOGIN SCENE:" + mOnChangeScene);
			CommonVectorValue mess = (CommonVectorValue)kEvent.dataObject;
			List<string> lstMessText = mess.lstStringValue;
			// Strings are read as start/end pairs, so an odd last string is ignored; for example,
			// 5 strings give 2 pairs.
			int loop = lstMessText.Count / 2;
			// Only the context list is cleared here. The static list is cleared only in Start, so
			// it collects pairs from every 139 event while this scene runs.
			BemContext.GetInstance ().lstServerMsg.Clear ();
			for (int i = 0; i < loop; i++) {
				string start = lstMessText [i * 2];
				string end = lstMessText [i * 2 + 1];
				
				lstServerMsg.Add (new ServerMessage (start, end));
				BemContext.GetInstance ().lstServerMsg.Add (new ServerMessage (start, end));
			}
			break;
		default:
			break;
		}
	}
}
