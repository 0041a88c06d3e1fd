/*
 * Shows one face of a result piece by picking a sprite on the child "SpriteVi" from a code between
 * 1 and 6, and positions and measures itself from that child's width. ScaleDone runs both halves
 * of a scale animation on the same TweenScale: it plays the grow tween at once and starts the
 * coroutine that shrinks the piece back four seconds later.
 */
using System.Collections;
using UnityEngine;

public class BauCuaViScript : MonoBehaviour
{
	private const int ACTION_HUOU = 1;

	private const int ACTION_BAU = 2;

	private const int ACTION_GA = 3;

	private const int ACTION_CA = 4;

	private const int ACTION_CUA = 5;

	private const int ACTION_TOM = 6;

	public long mKoin;

	public int type;

	public float mCurrentScale = 1f;

	/// <summary>
	/// Codes 1 to 6 each pick one of six sprites; any other value leaves the current sprite as it
	/// was.
	/// </summary>
	public void setTypeVi(int type)
	{
		UISprite component = base.transform.Find("SpriteVi").GetComponent<UISprite>();
		switch (type)
		{
		case 1:
			component.spriteName = "x_huou";
			break;
		case 2:
			component.spriteName = "x_bau";
			break;
		case 3:
			component.spriteName = "x_ga";
			break;
		case 4:
			component.spriteName = "x_ca";
			break;
		case 5:
			component.spriteName = "x_cua";
			break;
		case 6:
			component.spriteName = "x_tom";
			break;
		}
	}

	/// <summary>
	/// Shifts x right by a quarter of the child sprite's width; e.g. a width of 80 moves pos.x by
	/// 20.
	/// </summary>
	public void SetPostion(Vector2 pos)
	{
		float width = base.transform.Find("SpriteVi").GetComponent<UISprite>().width;
		base.transform.localPosition = new Vector2(pos.x + width / 4f, pos.y);
	}

	/// <summary>
	/// Width is this sprite's width plus half the child's width; height is this sprite's height
	/// alone.
	/// </summary>
	public Vector2 GetSize()
	{
		float width = base.transform.Find("SpriteVi").GetComponent<UISprite>().width;
		float x = base.GetComponent<UISprite>().width + width / 2f;
		float height = base.GetComponent<UISprite>().height;
		return new Vector2(x, height);
	}

	public void ScaleDone()
	{
		ScaleDone1();
		TweenScale component = base.GetComponent<TweenScale>();
		component.RemoveOnFinished(new EventDelegate(ScaleDone));
		component.ResetToBeginning();
		base.gameObject.transform.localScale = new Vector3(300f, 300f, mCurrentScale);
		component.duration = 1f;
		component.from = new Vector3(0.2f, 0.2f, mCurrentScale);
		component.to = new Vector3(mCurrentScale, mCurrentScale, mCurrentScale);
		component.PlayForward();
	}

	public IEnumerator ScaleDoneIE()
	{
		yield return new WaitForSeconds(4f);
		TweenScale tweenScale = base.GetComponent<TweenScale>();
		tweenScale.RemoveOnFinished(new EventDelegate(ScaleDone));
		tweenScale.ResetToBeginning();
		base.gameObject.transform.localScale = new Vector3(30f, 30f, mCurrentScale);
		tweenScale.duration = 1f;
		tweenScale.from = new Vector3(mCurrentScale, mCurrentScale, mCurrentScale);
		tweenScale.to = new Vector3(0.2f, 0.2f, mCurrentScale);
		tweenScale.PlayForward();
	}

	public void ScaleDone1()
	{
		StartCoroutine(ScaleDoneIE());
	}
}
