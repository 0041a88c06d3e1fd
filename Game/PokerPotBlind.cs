/*
 * Shows a coin amount on its "LabelKoin" child and slides the object between local positions with
 * its TweenPosition. Move picks a duration from the distance and records the target.
 * OnTranslateDone rewinds the tween and snaps the object onto that recorded target.
 */
using UnityEngine;

public class PokerPotBlind : MonoBehaviour
{
	public long mKoin = 0;

	/// <summary>
	/// Target of the latest Move, kept so OnTranslateDone can place the object there after the
	/// tween is rewound.
	/// </summary>
	private Vector2 nextTo;

	public void SetKoin(long koin){
		mKoin = koin;
		string strKoin = RallatorUtil.FormatCurrency(mKoin);
		transform.Find("LabelKoin").GetComponent<UILabel>().text = strKoin;
	}

	public void AddKoin(long koin){
		long koinNew = mKoin + koin;
		SetKoin( koinNew );
	}

	public void SetPostion(Vector2 pos){
		float width = transform.Find("SpriteChip").GetComponent<UISprite>().width;
		// Shifts right by a quarter of the chip sprite width; e.g. a 40-wide chip asked for (100,
		// 50) lands at (110, 50).
		transform.localPosition = new Vector2(pos.x + width/4, pos.y);
	}

	public Vector2 GetSize(){
		float w1 = transform.Find("SpriteChip").GetComponent<UISprite>().width;
		float size1 = GetComponent<UISprite>().width + w1/2;
		float size2 = GetComponent<UISprite>().height;
		return new Vector2(size1, size2);
	}

	public void MoveTo(Vector2 to){
		Move( transform.localPosition, to );
	}

	public void Move(Vector2 from, Vector2 to){
		float lenToMove = Vector2.Distance(from, to);
		float duration = 0.5f;
		// Distance bands: under 120 takes 0.3 s, from 120 up to 320 takes 0.4 s, anything farther
		// keeps 0.5 s.
		if(lenToMove < 120){
			duration = 0.3f;
		}
		else if(lenToMove < 320){
			duration = 0.4f;
		}
		Move(from, to, duration);
	}

	public void Move(Vector2 from, Vector2 to, float duration){
		TweenPosition tween = GetComponent<TweenPosition>();
		tween.from = from;
		tween.to = to;
		tween.duration = duration;

		nextTo = to;

		tween.PlayForward();
	}

	public void OnTranslateDone(){
		TweenPosition tween = GetComponent<TweenPosition>();
		// Rewinding comes first so the explicit position set below is what the object ends on.
		tween.ResetToBeginning();

		transform.localPosition = new Vector3(nextTo.x, nextTo.y, 0 );

	}


}
