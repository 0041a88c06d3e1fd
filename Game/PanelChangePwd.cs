/*
 * Validates a new password typed twice. If it passes, the code stores it in the context, asks the
 * session to change it and closes the dialog.
 */
using UnityEngine;

public class PanelChangePwd : MonoBehaviour {

	public void ButtonCloseClick(){
		Destroy (this.gameObject);
	}

	public void ButtonChangePwdClick() {
		UIInput textPwd1 = this.transform.Find("Content/TextPwd1").GetComponent<UIInput>();
		// Inputs are trimmed, so only spaces inside the password fail the space check below.
		string pwd1 = textPwd1.value.Trim();
		UIInput textPwd2 = this.transform.Find("Content/TextPwd2").GetComponent<UIInput>();
		string pwd2 = textPwd2.value.Trim();
		// Checks run in this order: empty, mismatch, space, shorter than 6. The first failure
		// shows a toast and the dialog stays open.
		if (pwd1 == string.Empty) {
			this.showToastMsg("Hãy nhập mật khẩu");
			return;
		}
		if (pwd1 != pwd2) {
			this.showToastMsg("Mật khẩu nhập lại không khớp");
			return;
		}
		if(pwd1.Contains(" ")) {
			this.showToastMsg("Có kí tự không hợp lệ");
			return;
		}
		if(pwd1.Length < 6) {
			this.showToastMsg("Mật khẩu phải dài ít nhất 6 kí tự");
			return;
		}

		BemContext.GetInstance().password = pwd1;
		BemContext.GetInstance().session.ChangePassword(pwd1);
		Destroy (this.gameObject);
	}


	private void showToastMsg(string msg) {
		if (BemContext.GetInstance().mCurrentScence != null) {
			BemContext.GetInstance().mCurrentScence.ShowToastMessage(msg);
		}
	}

}
