/*
 * Shows a received message and offers Reply and Delete. SetInfo fills the labels and keeps the
 * short sender name and a delete callback. Reply opens a PanelSendMessage addressed to that name
 * and leaves this panel open. Delete runs the callback and then closes this panel.
 */
using UnityEngine;

public class PanelReadMessage : MonoBehaviour {

	private string mToUser = string.Empty;
	private EventDelegate mDelgMsgCb;
	
	public void SetInfo(string title, string content, string username, EventDelegate delMsgCallback) {
		UILabel lblTitleDlg = transform.Find("Content/LabelDlgTitle").GetComponent<UILabel>();
		// Shows the part of the username before the first '@'; a username without '@' is
		// shown whole.
		int atIndex = username.IndexOf("@");
		// IndexOf returns -1 when there is no '@'; for example, "abc@host" gives "abc".
		string shortName = atIndex >= 0 ? username.Substring(0, atIndex) : username;
		lblTitleDlg.text = shortName;

		UILabel lblTitle = transform.Find("Content/LabelTitle").GetComponent<UILabel>();
		lblTitle.text = title;
		
		UILabel lblContent = transform.Find("Content/LabelContent").GetComponent<UILabel>();
		lblContent.text = content;

		// Replies go to the short name, not to the full username.
		mToUser = shortName;
		mDelgMsgCb = delMsgCallback;
	}
	
    public void ButtonCloseClick() {
		Destroy(gameObject);
	}
	
	public void ButtonReplyClick() {
		GameObject uiRoot = GameObject.Find("UI Root");
		
		// Without a "UI Root" object the reply does nothing.
		if(uiRoot == null) {
			return;
		}
		
		Object objLoad = Resources.Load("PanelSendMessage", typeof(Object));        
        GameObject goSendMessagePanel = NGUITools.AddChild(uiRoot, (GameObject)objLoad);
		
		PanelSendMessage panelSendMsg = goSendMessagePanel.GetComponent<PanelSendMessage>();
		panelSendMsg.SetInfo("Trả lời:" + mToUser, mToUser);
	}

	public void ButtonDeleteMsgClick() {
		
		if(mDelgMsgCb != null) {
			// The callback runs before the panel is destroyed.
			mDelgMsgCb.Execute();
		}
		
		Destroy(gameObject);
	}
}
