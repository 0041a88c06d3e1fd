/*
 * Composes a message to one user. SetInfo must run first to set the dialog title and the
 * recipient. The send button then reads title and content from their inputs, checks their length,
 * passes them to the session and closes the panel.
 */
using UnityEngine;

public class PanelSendMessage : MonoBehaviour {
	private string mToUser = string.Empty;
	
	public void SetInfo(string title, string username) {
		UILabel lblTitle = transform.Find("Content/LabelDlgTitle").GetComponent<UILabel>();
		lblTitle.text = title;
		
		// If SetInfo is never called, the recipient stays empty.
		mToUser = username;
	}

	public void ButtonCloseClick() {
		Destroy(gameObject);
	}
	
	public void ButtonSendClick() {
		UIInput inTitle = transform.Find("Content/TextTitle").GetComponent<UIInput>();
        string title = inTitle.value;

        UIInput inContent = transform.Find("Content/TextContent").GetComponent<UIInput>();
        string content = inContent.value;
		
		// Title and content must each be at least 5 characters; shorter input shows a toast and
		// keeps the panel open.
		if(title.Length < 5 || content.Length < 5) {
			BaseScene scence = BemContext.GetInstance().mCurrentScence;
			if(scence != null) {
			    scence.ShowToastMessage("Tiêu đề và nội dung phải dài hơn 5 kí tự");
		    }
			return;
		}
		
		// Title and content are sent untrimmed.
		BemContext.GetInstance().session.SendMessage(mToUser, title, content);
		
		Destroy(gameObject);
	}
}
