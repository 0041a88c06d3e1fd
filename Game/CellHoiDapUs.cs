/*
 * Shows one question-and-answer entry: the content text with a fallback title, a local time label
 * built from a millisecond timestamp string, and a width cap that makes long content wrap onto
 * more lines.
 */
using System;
using UnityEngine;
using bem.proto;

public class CellHoiDapUs : MonoBehaviour {
	public ServerMessage protoMsg;
	public HoidapAdmin protoHoidap;
	public GameObject label;
	public GameObject sprite;

	public void SetPosition(Vector2 vector) {
		this.gameObject.transform.localPosition = vector;
	}

	public void SetMessage(HoidapAdmin hoidap) {
		protoHoidap = hoidap;
		Transform transHoidap = this.transform.Find("LabelMsgContent");
		Transform transTimes = this.transform.Find("LabelTime");
		Transform transSprHoidap = this.transform.Find("SpriteHoidapAd");

		string title = "No title";
		if (hoidap.content != null && hoidap.content != string.Empty) {
			title = hoidap.content;
		}
		string timeLong = hoidap.time;
		// The time string is a count of milliseconds since the Unix epoch, divided by 1000 for
		// AddSeconds, so "90000" adds 90 seconds. double.Parse throws on a null or non-numeric
		// string.
		double milliseconds = double.Parse(timeLong) / 1000.0;
		DateTime date = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		date = date.AddSeconds(milliseconds).ToLocalTime();
		string temp = date.ToString("HH:mm dd MMMM, yyyy");
		transTimes.GetComponent<UILabel>().text= temp;

		transHoidap.GetComponent<UILabel>().text = title;
		UILabel lb1= transHoidap.GetComponent<UILabel>();
		GameObject img= transform.Find ("LabelMsgContent").gameObject;
		// A label wider than 500 is switched to ResizeHeight and held at width 500, so its text
		// wraps and the label grows downward.
		if( lb1.width > 500) {
			lb1.overflowMethod = UILabel.Overflow.ResizeHeight;
			lb1.width=500;
				
		}
	}
}
