/*
 * Chat panel that slides up from below and offers up to six preset message buttons and a free text
 * field. The chosen text goes to the optional callback and through the session, and then the panel
 * destroys itself. A static timestamp limits preset messages to one per 5 seconds across all panel
 * instances.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelChat : MonoBehaviour {

	public delegate void PanelChatDelegate(string msg);
	public PanelChatDelegate callback;
	public List<GameObject> mLstDfChatBtn;

	public void Start() {
		float height = 640f;
		// The panel starts 320 units below its rest position and tweens to zero over 0.3 s.
		Vector3 beginPos = new Vector3(0,-height/2,0);
		Vector3 endPos = Vector3.zero;

        TweenPosition twPos = this.GetComponent<TweenPosition>();
		this.gameObject.transform.localPosition = beginPos;
        if (twPos != null)
        {
            twPos.duration = 0.3f;
            twPos.from = beginPos;
            twPos.to = endPos;
            twPos.PlayForward();
        }
	}


	// message shout chat default
	private static float mLastUseDefaultChat = 0f;

	public void SetDefaultChatString(List<string> lstStrChat) {
		Debug.Log("chat count ====== " + (lstStrChat == null ? 0 : lstStrChat.Count));
		if (lstStrChat == null)
			return;
		
		this.mLstDfChatBtn = new List<GameObject>();
		for (int i=1; i<=6; i++) {
			string path = "AnchorDefaultChat/ButtonDefaultChat";
			path += i;
			GameObject goBtn = this.transform.Find(path).gameObject;
			if(goBtn == null)
				continue;
			ButtonBaseScript button = goBtn.GetComponent<ButtonBaseScript>();				
			button.callback = new ButtonBaseCallback(ButtonDefaultChatClick);
			this.mLstDfChatBtn.Add(goBtn);
		}
		// Only the first min(strings, buttons) buttons get new labels. Eight strings fill six
		// buttons, while three strings leave buttons 4 to 6 with their existing labels.
		int numberChildInTable = lstStrChat.Count;
		if (numberChildInTable > this.mLstDfChatBtn.Count)
			numberChildInTable = this.mLstDfChatBtn.Count;

		for (int i = 0; i < numberChildInTable; i++) {
			GameObject goBtn = this.mLstDfChatBtn[i];
			ButtonBaseScript button = goBtn.GetComponent<ButtonBaseScript>();	
			button.SetLabel(lstStrChat[i]);
		}
	}

	public void ButtonDefaultChatClick(GameObject goBtn) {
		float time = Time.time;
		// Time.time and the stored stamp both start at 0, so presets are refused for the first 5
		// s. A preset used at 12.0 s blocks the next one until 17.0 s.
		if (time - PanelChat.mLastUseDefaultChat < 5f) {
			BemContext.GetInstance().mCurrentScence.ShowToastMessage("Hãy đợi 5s để thực hiện tiếp chat mặc định");
			return;
		}
		PanelChat.mLastUseDefaultChat = time;
		
		string strMsg = goBtn.transform.Find("Label").GetComponent<UILabel>().text;
		if (this.callback != null) {
			this.callback(strMsg);
		}
		BemContext.GetInstance().session.SendChatMessage(strMsg);
		Destroy (this.gameObject);
	}
	
	public void BackgroundClick() {
		Destroy (this.gameObject);
	}

	public void ButtonSendClick() {
		// The label is found by a global name, not under this panel. Empty text sends nothing, but
		// the panel still closes.
		GameObject goLblMsg = GameObject.Find("TextChat/Label");
		UILabel lblMsg = goLblMsg.GetComponent<UILabel>();
		string strMsg = lblMsg.text;
		if (strMsg != string.Empty) {
			if (this.callback != null) {
				this.callback(strMsg);
			}
			BemContext.GetInstance().session.SendChatMessage(strMsg);
		}
		Destroy (this.gameObject);
	}
}
