/*
 * Shows one inbox message: the title with a fallback, the sender name shortened at "@", the date,
 * and an unread marker that is hidden once the status marks the message read.
 */
using System;
using UnityEngine;

public class CellMessage : MonoBehaviour {
	public bem.proto.Message protoMsg;
	public GameObject spriteUnreal;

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
		// Keeps the part before the first "@", so "abc@x" shows "abc". A null sender throws here.
		int atIndex = msg.sender.IndexOf("@");
		string sender = atIndex >= 0 ? msg.sender.Substring(0, atIndex) : msg.sender;
		transSender.GetComponent<UILabel>().text = "Người gửi: " + sender;
		transTime.GetComponent<UILabel>().text = "Thời gian: "+msg.date;
		Debug.Log("------ status message: " + msg.status);
		// Status 1 hides spriteUnreal; any other status leaves it as it was.
		if (msg.status == 1) {
			spriteUnreal.SetActive(false);
		}
	}
}
