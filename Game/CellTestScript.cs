/*
 * List cell view that copies a TestItem's title and description into its two labels.
 */
using UnityEngine;

public class CellTestScript : MonoBehaviour {

	public UILabel lblTitle;
	public UILabel lblDesc;

	void Start () {
	
	}

	public void ShowData(TestItem item) {
		this.lblTitle.text = item.mTitle;
		this.lblDesc.text = item.mDesc;
	}
	
	void Update () {
	
	}
}
