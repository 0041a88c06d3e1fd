/*
 * Collects username, password, repeated password and phone from the scene's input fields and
 * checks them locally. It then either links them to the current quick-play account or registers a
 * new account, as the static mLinkToQuickAccount flag decides. Plain registration needs a device
 * id: when BemContext has none, the inputs are held in fields and a permission request is made,
 * and RegisterWithPreInputInformation later sends them with the id it is given. Server replies
 * come through OnDispatch, and both success paths leave through BackToPrevScene, which the static
 * mNavigateFrom steers.
 */
using UnityEngine;
using bem.proto;

public class RegisterScene : BaseScene
{
	public UILabel mLblSceneTitle;
	
	[HideInInspector]
	public static string mRegisterMsg = string.Empty;

    public const int NAVIGATE_FROM_LOGIN = 1;
    public const int NAVIGATE_FROM_PLAYER_INFO = 2;
    public const int NAVIGATE_FROM_GAMES_SELECT = 3;

	[HideInInspector]
	public static int mNavigateFrom = NAVIGATE_FROM_LOGIN;
	
	[HideInInspector]
	public static bool mLinkToQuickAccount = true;
	
	/// <summary>
	/// Filled only when registration has to wait for a device id; RegisterWithPreInputInformation
	/// reads them, so calling it first passes nulls.
	/// </summary>
	private string mTmpUsn, mTmpPwd, mTmpPhone;
	
	// Use this for initialization
	public override void Awake () {
		mShowPanelIconTxMini = false;
		
		if (mLinkToQuickAccount)
		{
			mLblSceneTitle.text = "Liên kết tài khoản đăng ký";
		}
	}
	
	public override void Start()
	{
		mRunCheckConnection = true;
		base.Start();
	}
	
	public void ButtonRegisterClick()
	{
        //get the input field
        UIInput inputUsn = GameObject.Find("TextFieldUsername").GetComponent<UIInput>();
        UIInput inputPwd = GameObject.Find("TextFieldPassword").GetComponent<UIInput>();
        UIInput inputPwd2 = GameObject.Find("TextFieldPassword2").GetComponent<UIInput>();
        UIInput inputPhone = GameObject.Find("TextFieldPhone").GetComponent<UIInput>();

        //get current text
        string username = inputUsn.value;
        string pwd = inputPwd.value;
        string pwd2 = inputPwd2.value;
        string phone = inputPhone.value;
		
		// Validate
		if (username == string.Empty || pwd == string.Empty || pwd2 == string.Empty || phone == string.Empty)
		{
			ShowToastMessage("Hãy điền đầy đủ các thông tin");
			return;
		}
		
		// A length below 6 is rejected: "12345" fails and "123456" passes.
		if (pwd.Length < 6)
		{
			ShowToastMessage("Mật khẩu phải nhiều hơn 5 kí tự");
			return;
		}
		
		if (pwd != pwd2)
		{
			ShowToastMessage("Mật khẩu nhập lại không khớp");
			return;
		}
		
		// Only the length is checked, so any string of 8 or more characters passes, digits or not.
		if (phone.Length < 8)
		{
			ShowToastMessage("Số điện thoại không hợp lệ");
			return;
		}
		
		ShowDelayLoadingBox();
		
		if (mLinkToQuickAccount)
		{
			BemContext.GetInstance().session.LinkToRegisterAccount(username, pwd, phone);	
		}
		else
		{
			string deviceId = BemContext.GetInstance().deviceId;
			// Null and empty both count as no device id.
			if (deviceId == null || deviceId.Equals(string.Empty))
			{
				mTmpUsn = username; mTmpPwd = pwd; mTmpPhone = phone;
				
				Debug.Log ("------- Call request permission");
				BrarenixAndroidLib.RequestReadPhoneStatePermission();
			}
			else
			{
				BemContext.GetInstance().session.Register(username, pwd, string.Empty, phone, deviceId);	
			}
		}
	}
	
	public void RegisterWithPreInputInformation(string deviceId)
	{
		BemContext.GetInstance().session.Register(mTmpUsn, mTmpPwd, string.Empty, mTmpPhone, deviceId);
	}
	
	protected override void OnKeyBack()
	{
		ButtonBackClick();
	}
	
	public void ButtonBackClick()
	{
		BackToPrevScene();
	}
	
	private void BackToPrevScene()
	{
		if (mNavigateFrom == NAVIGATE_FROM_GAMES_SELECT)
        {
			Application.LoadLevel("SceneGames");
        }
		else if (mNavigateFrom == NAVIGATE_FROM_LOGIN)
        {
			Application.LoadLevel("SceneLogin");
        }
        else
        {
			Application.LoadLevel("ScenePlayerInfo");
        }
	}
	
	public override void OnDispatch(KEvent kEvent)
	{
		base.OnDispatch(kEvent);
		
		switch (kEvent.eventId)
		{
		case BemConstants.EVENT_LINK_ACCOUNT_SUCCESS:
            UIInput inputUsn = GameObject.Find("TextFieldUsername").GetComponent<UIInput>();
            UIInput inputPwd = GameObject.Find("TextFieldPassword").GetComponent<UIInput>();

            string username = inputUsn.value;
            string pwd = inputPwd.value;

            CommonPreference.GetInstance().SaveUsername(username);
            CommonPreference.GetInstance().SavePassword(pwd);

			CommonString displayValue = new CommonString();
			displayValue.value = "Liên kết thành công. Bạn có thể đăng nhập bằng tài khoản đăng ký hoặc chơi nhanh";
			
			KEvent tmpDisplayToast = new KEvent(BemConstants.EVENT_DISPLAY_TOAST_MESSAGE, displayValue, -1);
			// The toast is queued in the static event list instead of shown here, because
			// BackToPrevScene loads another scene right after, and the static list outlives that
			// load.
			StaticData.listUnprocessedEvent.Add(tmpDisplayToast);
			
			BackToPrevScene();
			
			break;
		case BemConstants.EVENT_REGISTER_DONE:
			CommonVectorValue vectorData = (CommonVectorValue) kEvent.dataObject;
			System.Collections.Generic.List<long> lstIntRegResponse = vectorData.lstIntValue;
			System.Collections.Generic.List<string> lstStrRegResponse = vectorData.lstStringValue;

			// Assumes the reply holds at least one int and one string; the first int is the result
			// code and the first string is the message shown or kept.
			int regResult = (int) lstIntRegResponse[0];
			string regMsg = lstStrRegResponse[0];

			if (regResult == BemConstants.REGISTER_FAILED)
			{
				ShowToastMessage(regMsg);
			}
			else
			{
                // The saved credentials are read again from the input fields when the reply
                // arrives, not taken from what was sent.
                UIInput inputRegUsn = GameObject.Find("TextFieldUsername").GetComponent<UIInput>();
                UIInput inputRegPwd = GameObject.Find("TextFieldPassword").GetComponent<UIInput>();

                string regUsername = inputRegUsn.value;
                string regPwd = inputRegPwd.value;

                CommonPreference.GetInstance().SaveUsername(regUsername);
                CommonPreference.GetInstance().SavePassword(regPwd);

				// Kept in a static field so the message can still be read after the scene changes.
				mRegisterMsg = regMsg;
				Debug.Log ("--- Register ok: " + mRegisterMsg);
				BackToPrevScene();
			}
			break;
		}
	}
}
