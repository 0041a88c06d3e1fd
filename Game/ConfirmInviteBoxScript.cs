/*
 * Three-button variant of the confirm dialog that reports a choice index through the invite
 * delegate: 2 for yes, 1 for no and 0 for no to all. Each button destroys the dialog before
 * reporting.
 */
using UnityEngine;

public class ConfirmInviteBoxScript : MonoBehaviour {

	private ConfirmBoxCallback callback;
	
	private int boxId = -1;

	void Start () {
		
	}
	
	void Update () {
		
	}

	/// <summary>
	/// Requires a ConfirmBoxCallback built with the ConfirmBoxInviteResultDelegate constructor,
	/// since callbackConfirmInviteResult is invoked without its own null check.
	/// </summary>
	public void ButtonNoClick() {
		Destroy(this.gameObject);
		if (this.callback != null) {
			this.callback.callbackConfirmInviteResult(this.boxId, 1);
		}
	}
	
	public void ButtonNoAllClick() {
		Destroy(this.gameObject);
		if (this.callback != null) {
			this.callback.callbackConfirmInviteResult(this.boxId, 0);
		}
	}

	public void ButtonYesClick() {
		Destroy(this.gameObject);
		if (this.callback != null) {
			this.callback.callbackConfirmInviteResult(this.boxId, 2);
		}
	}
	
	public void SetBoxContent(ConfirmBoxCallback callback, string content) {
		SetBoxContent (-1, callback, content);
	}
	
	public void SetBoxContent(int boxId, ConfirmBoxCallback callback, string content) {
		this.boxId = boxId;
		this.callback = callback;
		UILabel lb = this.transform.Find ("Content/LabelContent").GetComponent("UILabel") as UILabel;
		lb.text = content;
	}
	
	/// <summary>
	/// Also writes the title into the label at Content/SpriteTitle/LabelTitle, so both paths must
	/// exist in the prefab.
	/// </summary>
	public void SetBoxContent(int boxId, ConfirmBoxCallback callback, string content, string title) {
		this.boxId = boxId;
		this.callback = callback;
		UILabel lb = this.transform.Find ("Content/LabelContent").GetComponent("UILabel") as UILabel;
		lb.text = content;
		
		UILabel lbTitle = this.transform.Find ("Content/SpriteTitle/LabelTitle").GetComponent("UILabel") as UILabel;
		lbTitle.text = title;
	}
}
