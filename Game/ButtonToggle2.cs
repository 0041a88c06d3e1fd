/*
 * One tab button that shows either its normal child object or its highlight child object, and
 * reports its mId to a TabManager when clicked.
 */
using UnityEngine;

public class ButtonToggle2 : MonoBehaviour {

	public GameObject mGoNormal;
	public GameObject mGoHighlight;
	[HideInInspector]
	public bool mHighlight;
	public int mId = -1;
	[HideInInspector]
	public TabManager mTabManager;

	/// <summary>
	/// Forces the normal look at startup unless SetHighLight(true) already ran, so a preselected
	/// tab keeps its highlight.
	/// </summary>
	void Start () {
		if (!mHighlight) {
			SetHighLight (false);
		}
	}

	public void SetHighLight(bool hi) {
		this.mHighlight = hi;
		if (!hi) {
			mGoNormal.SetActive(true);
			mGoHighlight.SetActive (false);
		} else {
			mGoNormal.SetActive(false);
			mGoHighlight.SetActive (true);
		}
	}

	public void ButtonClick() {
		if (mTabManager != null) {
			mTabManager.ButtonTabClick(mId);
		}
	}
	
	void Update () {
	
	}
}
