/*
 * Shows one server notice title, falling back to "No title" when it is empty; setHideNew removes
 * the new-notice marker.
 */
using UnityEngine;
using bem.proto;

public class CellNotify : MonoBehaviour {
	public ServerMessage protoMsg;
	public GameObject spriteNewNotify;

	public void SetPosition(Vector2 vector) {
		this.gameObject.transform.localPosition = vector;
	}

	public void SetMessage(ServerMessage msg) {
		protoMsg = msg;
		Transform transTitle = this.transform.Find("LabelTitle");

		string title = "No title";
		if (msg.title != null && msg.title != string.Empty) {
			title = msg.title;
		}

		transTitle.GetComponent<UILabel>().text = title;
	}
	public void setHideNew() {
		Transform spriteNew = this.transform.Find("SpriteNewNotify");
		// Only the sprite name is cleared; the object itself stays active.
		spriteNew.GetComponent<UISprite>().spriteName=string.Empty;
	}
}
