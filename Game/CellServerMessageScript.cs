/*
 * Shows one server message row and toggles its highlight. SetMessage fills the title, with a
 * fallback, plus the full sender, which is not cut at "@", and the date. SetFocus swaps the Bgr
 * sprite between its hover and normal names.
 */
using UnityEngine;
using bem.proto;

public class CellServerMessageScript : MonoBehaviour {
	public bem.proto.Message protoMsg;
	public int id;

	public void SetPosition(Vector2 vector) {
		this.gameObject.transform.localPosition = vector;
	}

	public void SetMessage(bem.proto.Message msg) {
		protoMsg = msg;
		Transform transTitle = this.transform.Find("LabelTitle");
		Transform transSender = this.transform.Find("LabelSender");
		Transform transTime = this.transform.Find("LabelTime");

		string title = "No title";
		if (msg.title != null && msg.title != string.Empty) {
			title = msg.title;
		}

		transTitle.GetComponent<UILabel>().text = title;
		// The sender is shown unchanged, so an "@" part remains visible.
		transSender.GetComponent<UILabel>().text = "Người gửi: " + msg.sender;
		transTime.GetComponent<UILabel>().text = "Thời gian: " + msg.date;
	}
	public void SetFocus(bool focus) {
		Transform spBgr = transform.Find ("Bgr");
		if (focus) {
			// Focus selects the hover sprite, and no focus selects the plain tab sprite.
			spBgr.GetComponent<UISprite> ().spriteName = "event_tab_hover";
		} else {			
			spBgr.GetComponent<UISprite> ().spriteName = "event_tab";
		}
	}
}
