/*
 * Shows one mission row with its title, description, icon and action button, and reports a tap on
 * the button through callback. SetMission first sets button and done-label visibility from the
 * status, then the icon and title layout from the id. The literal ids 4, 6, 7 and 8 equal the
 * MISSION_ constants with the same values. buttonDoneClick needs protoMission, which SetMission
 * sets. SetMessage fills message labels the same way CellMessage does. Start connects the cell's
 * UIDragScrollView to the scroll view above it.
 */
using System;
using UnityEngine;
using bem.proto;

public class CellMission : MonoBehaviour {
	public const int MISSION_CODE_PRESENT = 14;
	public const int MISSION_PRESENT = 12;
	public const int MISSION_VERIFY_PHONE = 10;
	public const int MISSION_DAILY = 8;
	public const int MISSION_FACEBOOK = 6;
	public const int MISSION_RATE_STORE = 4;
	public const int MISSION_LIKE_FANPAGE = 7;

	public bem.proto.Message protoMsg;
	public GameObject spriteUnreal;

	public GameObject lblTitlefb;
	
	public GameObject lblTitle;
	public GameObject lblDes;
	public GameObject lblButtonMission;

	public GameObject btnFreeKoin;
	public GameObject lblHoanthanh;
	public Mission protoMission;


	public GameObject spriteAva;
	public void SetPosition(Vector2 vector) {
		this.gameObject.transform.localPosition = vector;
	}

	public void SetMission(Mission mission) {
		protoMission = mission;
		Transform transTitle = this.transform.Find("LabelDailyTitle");
		Transform transTitlefb = this.transform.Find("LabelDailyTitleFB");
		Transform transDesc = this.transform.Find("LabelDailyDesc");

		string title = "No title";
		if (mission.title != null && mission.title != string.Empty) {
			title = mission.title;
		}

		transTitle.GetComponent<UILabel>().text = title;
		transTitlefb.GetComponent<UILabel>().text = title;
		string descon = "No Des";
		if (mission.msg != null && mission.msg != string.Empty) {
			descon = mission.msg;
		}
		transDesc.GetComponent<UILabel>().text = descon;

		// Status is compared with private fields: STATUS_DO is 0, STATUS_DONE is 1. Other statuses
		// leave this block's objects unchanged.
		if (mission.id != 6) { //Là nhiệm vụ Facebook
			if (mission.status == this.STATUS_DO) {
				lblButtonMission.GetComponent<UILabel>().text = "Thực hiện";
				btnFreeKoin.SetActive(true);
				lblHoanthanh.SetActive (false);
			} else if (mission.status == this.STATUS_DONE) {
				lblButtonMission.GetComponent<UILabel>().text = "Đã hoàn thành";
				btnFreeKoin.SetActive(false);
				lblHoanthanh.SetActive (true);
			}
		} else {
			lblHoanthanh.SetActive (false);
		}


		// This runs after the block above, so status 2 hides the button, its label and the done
		// text for any id.
		if (mission.status == this.STATUS_GONE) {
			btnFreeKoin.SetActive(false);
			lblButtonMission.SetActive(false);
			lblHoanthanh.SetActive (false);
		}
		// Id 7 swaps the button sprite and hides the button text, whatever the status.
		if (mission.id == 7) {
			btnFreeKoin.GetComponent<UISprite>().spriteName ="fb_liked";
			lblButtonMission.SetActive (false);
		}

		// Ids 4, 10, 12 and 14 share one icon and hide the Facebook title. Id 6 shows the Facebook
		// title in place of the normal title and description.
		if (mission.id == 4 || mission.id == MISSION_VERIFY_PHONE || mission.id == MISSION_PRESENT || mission.id == MISSION_CODE_PRESENT) {

			spriteAva.GetComponent<UISprite>().spriteName = "koin_free_rate";
			lblTitlefb.SetActive(false);


		} else if (mission.id == 8) {
			lblTitlefb.SetActive (false);
			spriteAva.GetComponent<UISprite>().spriteName = "freekoin_rate";
		} else if (mission.id == 6) {
			spriteAva.GetComponent<UISprite>().spriteName = "freekoin_fb";
			lblTitlefb.SetActive (true);
			lblTitle.SetActive (false);
			lblDes.SetActive (false);
				
		}
	}
	private int STATUS_DONE = 1;
	private int STATUS_GONE = 2;
	/// <summary>
	/// Has no initializer, so it holds 0, and a status of 0 means the mission can still be done.
	/// </summary>
	int STATUS_DO;
	public delegate void DoneClickDelegate(int menuId);
	public DoneClickDelegate callback;
	public void buttonDoneClick() {

		// Only status 0 fires the callback with the mission id; any other status does nothing.
		// Calling this before SetMission throws, because protoMission is null.
		if (protoMission.status == this.STATUS_DO) {
			if (callback != null) {
				callback(this.protoMission.id);
			}

		} else return;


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
		int atIndex = msg.sender.IndexOf("@");
		string sender = atIndex >= 0 ? msg.sender.Substring(0, atIndex) : msg.sender;
		transSender.GetComponent<UILabel>().text = "Người gửi: " + sender;
		transTime.GetComponent<UILabel>().text = "Thời gian: "+msg.date;
		Debug.Log("------ status message: " + msg.status);
		if (msg.status == 1) {
			spriteUnreal.SetActive(false);
		}
	}
	void Start() {
		// Searches up the hierarchy for a scroll view, so dragging the cell scrolls the list. This
		// needs a UIDragScrollView on this same object.
		UIScrollView sv= this.gameObject.GetComponentInParent<UIScrollView>();
		if (sv != null) {
				this.gameObject.GetComponent<UIDragScrollView> ().scrollView = sv;
		}
	}
}
