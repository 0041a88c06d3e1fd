/*
 * Popup that reads a code from a label and passes it to the callback set through onComplete.
 * Sending does not close the popup; only closeClick does.
 */
using UnityEngine;
using bem.proto;

public class PanelCodePresent : MonoBehaviour {

    public delegate void CallBack(string data);

    public UILabel codeLbl;
    private string hint = "Nhập mã số";
    public CallBack mCallBack;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void agreeClick() {
        string id = codeLbl.text.Trim();
        // Text equal to hint is treated like empty text, so the code shows a toast instead of
        // calling back.
        if (string.IsNullOrEmpty(id) || id.Equals(hint))
        {
            ShowToastMsg("Hãy nhập mã giới thiệu!");
            return;
        }

        if (mCallBack != null) {
            mCallBack(id);
        }
    }

    public void closeClick()
    {
        Destroy(this.gameObject);
    }

    public void onComplete(CallBack callback) {
        mCallBack = callback;
    }

    void ShowToastMsg(string msg)
    {
        if (BemContext.GetInstance().mCurrentScence != null)
        {
            BemContext.GetInstance().mCurrentScence.ShowToastMessage(msg);
        }
    }
}
