/*
 * Reads a password and its repeat, checks them, and passes the password to session.SetPwdKet.
 * After that it runs Set2ndPwdCallback, if set, and closes. Any failed check shows a toast and
 * keeps the dialog open.
 */
using System;
using UnityEngine;
public class PanelSetPwdKet : MonoBehaviour
{
	public delegate void DelegateSet2ndPasswordDone();
	public PanelSetPwdKet.DelegateSet2ndPasswordDone Set2ndPwdCallback;
	public void ButtonCloseClick()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
	public void ButtonSetPwdKetClick()
	{
		UIInput component = base.transform.Find("Content/TextPwd1").GetComponent<UIInput>();
		string text = component.value.Trim();
		UIInput component2 = base.transform.Find("Content/TextPwd2").GetComponent<UIInput>();
		string text2 = component2.value.Trim();
		// The checks run in this order: empty, mismatch, inner space, length under 6. Both values
		// are trimmed first, so only interior spaces fail the space check. For example, "abc" and
		// "abc" pass the first three checks and fail on length.
		if (text == string.Empty)
		{
			this.ShowToastMsg("Hãy nhập mật khẩu");
			return;
		}
		if (text != text2)
		{
			this.ShowToastMsg("Mật khẩu nhập lại không khớp");
			return;
		}
		if (text.Contains(" "))
		{
			this.ShowToastMsg("Có kí tự không hợp lệ");
			return;
		}
		if (text.Length < 6)
		{
			this.ShowToastMsg("Mật khẩu phải dài ít nhất 6 kí tự");
			return;
		}
		BemContext.GetInstance().session.SetPwdKet(text);
		if (this.Set2ndPwdCallback != null)
		{
			this.Set2ndPwdCallback();
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}
	private void ShowToastMsg(string msg)
	{
		// With no current scene the message is dropped and nothing is shown.
		if (BemContext.GetInstance().mCurrentScence != null)
		{
			BemContext.GetInstance().mCurrentScence.ShowToastMessage(msg);
		}
	}
}
