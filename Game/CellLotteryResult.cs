/*
 * Shows one line of a lottery result as a title label and a content label, with an optional
 * enlarged yellow style for a special prize.
 */
using UnityEngine;

public class CellLotteryResult : MonoBehaviour {


	[HideInInspector]
	public bool specialPrize = false;
	public UILabel lblTitle;
	public UILabel lblContent;



	// Use this for initialization
	void Start () {

	}

	public void Clear(){
		this.lblContent.text = string.Empty;
	}

	/// <summary>
	/// The special style is only ever applied here and never undone.
	/// </summary>
	public void SetTitle(string title, bool special){
		this.specialPrize = special;
		if (specialPrize) {
			this.lblTitle.color = Color.yellow;
			this.lblContent.color = Color.yellow;
			this.lblTitle.fontSize = 28;
			this.lblContent.fontSize = 28;
		}
		this.lblTitle.text = title;
	}

	public void SetResult(string result){
		this.lblContent.text = result;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
