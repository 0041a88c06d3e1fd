/*
 * Card top-up dialog: the opener calls SetIssuer to record the issuer code and set the title, then
 * the top-up button sends the typed code and serial with that issuer to the session and closes the
 * dialog.
 */
using UnityEngine;

public class PanelTheCao : MonoBehaviour {
    private string mIssuer = string.Empty;
    public void SetIssuer(string issuer, string issuerName)
    {
        mIssuer = issuer;
        UILabel labelTitle = transform.Find("Content/LabelDlgTitle").GetComponent<UILabel>();
        labelTitle.text = "Nạp thẻ "+ issuerName;
    }

    public void ButtonCloseClick() {
		Destroy(this.gameObject);
	}
	
	public void ButtonTopUpClick() {
        // Without a prior SetIssuer call the button does nothing and shows no message.
        if (mIssuer == string.Empty)
        {
            return;
        }
        UILabel labelCode = transform.Find("Content/TextCode/Label").GetComponent<UILabel>();
        string code = labelCode.text.Trim();

        UILabel labelSerial = transform.Find("Content/TextSerial/Label").GetComponent<UILabel>();
        string serial = labelSerial.text.Trim();

	    // Both fields are trimmed first, so input made only of whitespace counts as empty and
	    // keeps the dialog open.
	    if (code == string.Empty || serial == string.Empty) {
            ShowToastMsg("Hãy nhập mã thẻ và số serial");
            return;
        }

        BemContext ctx = BemContext.GetInstance();
        ctx.session.NapTheCao(mIssuer, code, serial);
	    Destroy(this.gameObject);
	}

    private void ShowToastMsg(string msg) 
    {
        if (BemContext.GetInstance().mCurrentScence != null) {
            BemContext.GetInstance().mCurrentScence.ShowToastMessage(msg);
        }
    }
}
