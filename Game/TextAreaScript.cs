using UnityEngine;

public class TextAreaScript : MonoBehaviour
{
	
	public UIScrollView mScrollView;
	
	public UILabel mLabelContent;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	public void SetFontSize (int size)
	{
		mLabelContent.fontSize = size;
	}
	
	/// <summary>
	/// After new text the scroll view is moved back to the start, so a long text opens at its top.
	/// </summary>
	public void SetContent (string text)
	{
		mLabelContent.text = text;
		mScrollView.ResetPosition ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
