// Stand-in for NGUI's UILabel: a text widget keeping its text.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ResizeHeight }

	[SerializeField] string mText = "";
	public int fontSize = 16;
	public int maxLineCount;
	public Overflow overflowMethod = Overflow.ShrinkContent;

	public string text { get { return mText; } set { mText = value ?? ""; } }
}
