/*
 * A dialog that collects a password and passes the trimmed text to mPasswordInputDone when Done is
 * pressed; both Close and Done destroy the dialog.
 */
using UnityEngine;

public class PanelPassword : MonoBehaviour {

	public delegate void PasswordInputDoneDelegate(string pwd);
	
	public PasswordInputDoneDelegate mPasswordInputDone;
	
	
	public void SetTitle(string title) {
		UILabel labelTitle = transform.Find("Content/LabelDlgTitle").GetComponent<UILabel>();
		labelTitle.text = title;		
	}

	public void ButtonCloseClick() {
		Destroy(gameObject);
	}
	
	public void ButtonDoneClick() {
		if(mPasswordInputDone != null) {
		    UILabel pwdLabel = transform.Find("Content/TextPwd/Label").GetComponent<UILabel>();
		    string password = pwdLabel.text.Trim();
			mPasswordInputDone(password);
		}
		
		// The dialog closes whether or not a callback was assigned.
		Destroy(gameObject);
	}		
    
}
