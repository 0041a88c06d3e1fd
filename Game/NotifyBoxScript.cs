using UnityEngine;

/// <summary>
/// Box that shows a server notice, a title and its message, until its close button is pressed.
/// </summary>
public class NotifyBoxScript : MonoBehaviour {

	public void SetTitle(string title) {
		UILabel lbTitle = this.transform.Find("Content/SpriteTitle/LabelTitle").GetComponent<UILabel>();
		lbTitle.text = title;
	}

	public void SetMessage(string message) {
		UILabel lbContent = this.transform.Find("Content/LabelContent").GetComponent<UILabel>();
		lbContent.text = message;
	}

	public void ButtonCloseClick() {
		Destroy(this.gameObject);
	}
}
