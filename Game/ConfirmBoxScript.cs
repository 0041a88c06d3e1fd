/*
 * Yes/no dialog. A ConfirmBoxCallback wraps the delegate to notify, and SetBoxContent fills the
 * labels and remembers a box id. Each button destroys the dialog and then reports the id, with
 * true for yes and false for no.
 */
using UnityEngine;

/// <summary>
/// Holds one of two delegate kinds depending on which constructor is used; the other field stays
/// null.
/// </summary>
public class ConfirmBoxCallback {
	public delegate void ConfirmBoxResultDelegate(int boxId, bool yesClick);
	public ConfirmBoxResultDelegate callbackConfirmResult;
	
	public delegate void ConfirmBoxInviteResultDelegate(int boxId, int index);
	public ConfirmBoxInviteResultDelegate callbackConfirmInviteResult;

	public ConfirmBoxCallback(ConfirmBoxResultDelegate callback) {
		this.callbackConfirmResult = callback;
	}

	public ConfirmBoxCallback(ConfirmBoxInviteResultDelegate callback1) {
		this.callbackConfirmInviteResult = callback1;
	}
}

public class ConfirmBoxScript : MonoBehaviour {

	private ConfirmBoxCallback callback;

	private int boxId = -1;

	void Start () {
	
	}

	void Update () {
	
	}
	
	/// <summary>
	/// Destroy takes effect at the end of the frame, so the callback below still runs. It needs a
	/// callback built with the ConfirmBoxResultDelegate constructor.
	/// </summary>
	public void ButtonNoClick() {
		Destroy(this.gameObject);
		if (this.callback != null) {
			this.callback.callbackConfirmResult(this.boxId, false);
		}
	}
	
	public void ButtonYesClick() {
		Destroy(this.gameObject);
		if (this.callback != null) {
			this.callback.callbackConfirmResult(this.boxId, true);
		}
	}

	public void SetBoxContent(ConfirmBoxCallback callback, string content) {
		SetBoxContent (-1, callback, content);
	}

	/// <summary>
	/// Expects a child at Content/LabelContent with a UILabel. The id lets one handler tell several
	/// boxes apart, and -1 is used when none is given.
	/// </summary>
	public void SetBoxContent(int boxId, ConfirmBoxCallback callback, string content) {
		this.boxId = boxId;
		this.callback = callback;
		UILabel lb = this.transform.Find ("Content/LabelContent").GetComponent("UILabel") as UILabel;
		lb.text = content;
	}
	
	public void SetBoxContent(int boxId, ConfirmBoxCallback callback, string content, string title) {
		this.boxId = boxId;
		this.callback = callback;
		UILabel lb = this.transform.Find ("Content/LabelContent").GetComponent("UILabel") as UILabel;
		lb.text = content;

		UILabel lbTitle = this.transform.Find ("Content/SpriteTitle/LabelTitle").GetComponent("UILabel") as UILabel;
		lbTitle.text = title;
	}

}
