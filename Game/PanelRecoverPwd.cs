/*
 * Starts password recovery by opening the device SMS composer. The message body holds the recovery
 * service code and the entered username, and it is addressed to the configured service number.
 */
using UnityEngine;

public class PanelRecoverPwd : MonoBehaviour {

	public void ButtonCloseClick() {
		Destroy(gameObject);
	}	
	
	public void ButtonGoToClick() {
        UILabel usernameLabel = transform.Find("Content/TextUsername/Label").GetComponent<UILabel>();
        string username = usernameLabel.text.Trim();
		
		// A username that is empty after trimming shows a toast and leaves the panel open.
		if(username == string.Empty) {
			BemContext.GetInstance().mCurrentScence.ShowToastMessage("Hãy nhập tên đăng nhập");
			return;
		}
		
		bem.proto.SmsSyntax syntax = BemContext.GetInstance().mSyntaxRecoverPwd;
		
		// The body is the service code, a space, then the username; for example, code "X" and
		// username "bob" give "X bob".
		string body = string.Format("{0} {1}", syntax.serviceCode, username);
		
		Application.OpenURL("sms:" + syntax.serviceNumber + "?body=" + body);
		
		Destroy(gameObject);
	}
}
