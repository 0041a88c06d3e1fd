/*
 * Validates an old password and a new one typed twice, then asks the session to change it with
 * ChangePwdKet and closes the dialog.
 */
using UnityEngine;

public class PanelChangePwdKet : MonoBehaviour {

	public void ButtonCloseClick(){
		Destroy (this.gameObject);
	}

	public void ButtonChangePwdClick() {
		UIInput textPwdOld = this.transform.Find("Content/TextPwdOld").GetComponent<UIInput>();
		string pwdOld = textPwdOld.value.Trim();

		UIInput textPwd1 = this.transform.Find("Content/TextPwdNew1").GetComponent<UIInput>();
		string pwd1 = textPwd1.value.Trim();
		UIInput textPwd2 = this.transform.Find("Content/TextPwdNew2").GetComponent<UIInput>();
		string pwd2 = textPwd2.value.Trim();
		// All three fields are required. After that the new entries must match, the old one must
		// contain no space, and new entries shorter than 5 characters are rejected.
		if (pwdOld == string.Empty || pwd1 == string.Empty || pwd2 == string.Empty) {
			this.showToastMsg("Hãy nhập mật khẩu");
			return;
		}
		if (pwd1 != pwd2) {
			this.showToastMsg("Mật khẩu nhập lại không khớp");
			return;
		}
		if(pwdOld.Contains(" ")) {
			this.showToastMsg("Có kí tự không hợp lệ");
			return;
		}
		if(pwd1.Length < 5 || pwd2.Length < 5) {
			this.showToastMsg("Mật khẩu phải dài ít nhất 6 kí tự");
			return;
		}

		BemContext.GetInstance().session.ChangePwdKet(pwdOld, pwd1);
		Destroy (this.gameObject);
	}


	private void showToastMsg(string msg) {
		if (BemContext.GetInstance().mCurrentScence != null) {
			BemContext.GetInstance().mCurrentScence.ShowToastMessage(msg);
		}
	}

}
