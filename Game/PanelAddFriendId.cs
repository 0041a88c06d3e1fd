/*
 * Dialog that takes a friend ID typed by the player, sends a friend request through the session
 * and then closes itself.
 */
using UnityEngine;

public class PanelAddFriendId: MonoBehaviour {

    private string mToUser = string.Empty;

	public void SetInfo(string title, string username) {
		UILabel textTitle = this.transform.Find("Content/LabelDlgTitle").GetComponent<UILabel>();
		textTitle.text = title;
		this.mToUser = username;
	}

	public void ButtonCloseClick(){
		Destroy (this.gameObject);
	}

	public void ButtonSendClick() {
		UIInput textfield = this.transform.Find("Content/TextIdFriend").GetComponent<UIInput>();
		string tId = textfield.value;
		// An empty ID shows a toast and leaves the dialog open so the player can try again.
		if (string.IsNullOrEmpty(tId)) {
			BaseScene currScene = BemContext.GetInstance().mCurrentScence;
			if (currScene != null) {
				currScene.ShowToastMessage("Điền ID bạn bè!");
			}
			return;
		}
		BemContext.GetInstance().session.MakeFriend(tId);
		Destroy (this.gameObject);
	}

}
