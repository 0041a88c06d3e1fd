/*
 * Lays out an NGUI text panel inside four margins. Start pulls the sprite's anchors in by the
 * margins and the scroll panel 20 units further, converts the screen size to UIRoot units, then
 * sizes the label and places its top-left corner. The scroll view can be reset at once or, through
 * the coroutine, after 0.1 seconds.
 */
using UnityEngine;
using System.Collections;

public class FakeUniScript : MonoBehaviour {


	[SerializeField]public int top;
	[SerializeField]public int right;
	[SerializeField]public int bottom;
	[SerializeField]public int left;
	[SerializeField]public UIScrollView scroll;
	[SerializeField]private UIPanel scrollPanel;
	[SerializeField]public UILabel label;
	[SerializeField]private UI2DSprite sprite;

	public float w;
	public float h;
	void Start()
	{
		sprite.leftAnchor.absolute = left;
		sprite.rightAnchor.absolute = -right;
		sprite.bottomAnchor.absolute = bottom;
		sprite.topAnchor.absolute = -top;

		scrollPanel.leftAnchor.absolute = left + 20;
		scrollPanel.rightAnchor.absolute = -right - 20;
		scrollPanel.bottomAnchor.absolute = bottom + 20;
		scrollPanel.topAnchor.absolute = -top - 20;

		this.CalculateSize();
		// Both widths subtract the left and top margins twice; e.g. w 1280 and left 40 give 1280 -
		// 80 - 96 = 1104.
		float w1 = w - left * 2 - 96;
		float h1 = h - top * 2 - 96;
		Debug.Log(w1+" "+h1);

		label.width = (int)w1;
		label.transform.localPosition = new Vector2(-w1/2, h1/2);
	}



	public void CalculateSize()
	{
		UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
		// Maps pixels to UIRoot units: activeHeight 720 on a 1080-pixel screen gives about 0.667.
		float ratio = (float)root.activeHeight / Screen.height;
		w = Mathf.Ceil(Screen.width*ratio);
		h = Mathf.Ceil(Screen.height*ratio);
		Debug.Log(w+" "+h);
	}

	void initInfor()
	{
		
		float w1 = scrollPanel.clipRange.z; 
		float h1 = scrollPanel.clipRange.w;
		Debug.Log(w1+" "+h1);

		label.width = (int)(w1 - 20);
		label.transform.localPosition = new Vector2(-w1/2, label.transform.localPosition.y);
	}

	public void resetPosition()
	{
		scroll.ResetPosition();
	}

	public IEnumerator resetPosition1()
	{
		yield return new WaitForSeconds(0.1f);
		scroll.ResetPosition();
	}



	// Update is called once per frame
	void Update () 
	{
	}
}
