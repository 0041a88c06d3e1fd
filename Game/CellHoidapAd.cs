/*
 * Shows one question-and-answer entry: the content text or a fallback title, a local time from a
 * millisecond timestamp string, and a 500-unit width cap on the content label.
 */
using System;
using UnityEngine;
using bem.proto;

public class CellHoidapAd : MonoBehaviour {
	public ServerMessage protoMsg;
	public HoidapAdmin protoHoidap;

	public void SetPosition(Vector2 vector) {
		this.gameObject.transform.localPosition = vector;
	}

	public void SetMessage(HoidapAdmin hoidap) {
		protoHoidap = hoidap;
		Transform transHoidap= this.transform.Find ("LabelMsgContent");
		Transform transTimes= this.transform.Find ("LabelTime");
		Transform transSprHoidap = this.transform.Find ("SpriteHoidapAd");
		string title = "No title";
		if (hoidap.content != null && hoidap.content != string.Empty) {
			title = hoidap.content;
		}
		string timeLong = hoidap.time;
		// The value is treated as milliseconds since the Unix epoch, so "90000" becomes 90
		// seconds. A null or non-numeric string makes double.Parse throw.
		double milliseconds = double.Parse(timeLong) / 1000.0;
		DateTime date = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		date = date.AddSeconds(milliseconds).ToLocalTime();
		string temp = date.ToString("HH:mm dd MMMM, yyyy");
		transTimes.GetComponent<UILabel>().text= temp;

		transHoidap.GetComponent<UILabel>().text = title;
		UILabel lb1= transHoidap.GetComponent<UILabel>();
		// Only labels wider than 500 change: they wrap at 500 and grow in height.
		if( lb1.width > 500) {
			lb1.overflowMethod = UILabel.Overflow.ResizeHeight;
			lb1.width=500;
		}
	}
}
