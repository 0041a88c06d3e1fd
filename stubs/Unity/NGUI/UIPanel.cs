// Stand-in for NGUI's UIPanel: depth, alpha and the clipped area (the screen's size when not set).
using UnityEngine;

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	public int depth;
	public Vector2 clipOffset;
	/// <summary>Centre (x, y) and size (z, w) of the clipped area.</summary>
	public Vector4 clipRange = new Vector4(0, 0, Screen.width, Screen.height);

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	public float width { get { return clipRange.z; } }
	public float height { get { return clipRange.w; } }
	public Vector2 GetViewSize() { return new Vector2(clipRange.z, clipRange.w); }
}
