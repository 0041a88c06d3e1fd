// Stand-in for NGUI's drawn widgets: UIRect, UIWidget, UIBasicSprite, UISprite, UI2DSprite, UITexture (state only, nothing drawn).
using UnityEngine;

/// <summary>
/// Widgets only hold drawing state and draw nothing; a widget's alpha is its colour's alpha.
/// </summary>
public abstract class UIRect : MonoBehaviour
{
	public class AnchorPoint
	{
		public int absolute;
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();

	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	/// <summary>
	/// Only two pivots, numbered 0 and 1, unlike NGUI's nine, where BottomLeft is 6.
	/// </summary>
	public enum Pivot { TopLeft, BottomLeft }

	[SerializeField] Color mColor = Color.white;
	[SerializeField] int mWidth = 100, mHeight = 100, mDepth;

	public Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public int width { get { return mWidth; } set { mWidth = Mathf.Max(value, 2); } }
	public int height { get { return mHeight; } set { mHeight = Mathf.Max(value, 2); } }
	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	/// <summary>The art's own size isn't known here: the size stays as it is.</summary>
	public virtual void MakePixelPerfect() { }
}

public class UIBasicSprite : UIWidget
{
	[SerializeField] float mFillAmount = 1f;
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite
{
	[SerializeField] string mSpriteName = "";
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? ""; } }
}

public class UI2DSprite : UIBasicSprite
{
	public Sprite sprite2D { get; set; }
}

public class UITexture : UIBasicSprite
{
	public Texture mainTexture { get; set; }
}
