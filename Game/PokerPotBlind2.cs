/*
 * Same coin label and chip layout as PokerPotBlind, but each move is one-shot. The object is set
 * to the target, tweened from the start point, and destroyed when the tween reports it has
 * finished.
 */
using UnityEngine;

public class PokerPotBlind2 : MonoBehaviour
{
	public long mKoin = 0;


	public void SetKoin(long koin){
		mKoin = koin;
		string strKoin = RallatorUtil.FormatCurrency(mKoin);
		transform.Find("LabelKoin").GetComponent<UILabel>().text = strKoin;
	}

	public void Move(Vector2 from, Vector2 to, float duration){
		TweenPosition tween = GetComponent<TweenPosition>();
		tween.from = from;
		tween.to = to;
		tween.duration = duration;
		// Adds OnDone to the tween's finish list, so a finished move destroys the whole GameObject
		// rather than leaving it in place.
		EventDelegate.Add(tween.onFinished, OnDone);

		// The target is written before playing; once the tween runs, it drives the position from
		// the start point.
		transform.localPosition = new Vector3(to.x, to.y, 0 );
		tween.PlayForward();
	}

	public void Move(Vector2 from, Vector2 to){
		float lenToMove = Vector2.Distance(from, to);
		// Every distance gets the same half second here.
		float duration = 0.5f;
		Move(from, to, duration);
	}

	public void MoveTo(Vector2 to){
		Move( transform.localPosition, to );
	}

	public void AddKoin(long koin){
		long koinNew = mKoin + koin;
		SetKoin( koinNew );
	}

	public void SetPostion(Vector2 pos){
		float width = transform.Find("SpriteChip").GetComponent<UISprite>().width;
		transform.localPosition = new Vector2(pos.x + width/4, pos.y);
	}

	public Vector2 GetSize(){
		float w1 = transform.Find("SpriteChip").GetComponent<UISprite>().width;
		float size1 = GetComponent<UISprite>().width + w1/2;
		float size2 = GetComponent<UISprite>().height;
		return new Vector2(size1, size2);
	}

	/// <summary>
	/// Writes raw text into the label without touching mKoin, so a later AddKoin still adds to the
	/// previous number.
	/// </summary>
	public void setString(string str){
		transform.Find("LabelKoin").GetComponent<UILabel>().text = str;
	}

	public void OnDone(){
		GameObject.Destroy( this.gameObject );
	}
	
}
