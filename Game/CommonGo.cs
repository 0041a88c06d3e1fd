/*
 * Slides the object with its TweenPosition, picking a duration from the distance when none is
 * given, and snaps it to the target when TranslateDone runs.
 */
using UnityEngine;

public class CommonGo : MonoBehaviour {

	private Vector2 nextTo;
	public void MoveTo(Vector2 to, float duration) {
		Move (this.transform.localPosition, to, duration);
	}
	
	public void MoveTo(Vector2 to) {
		Move (this.transform.localPosition, to);
	}
	
	/// <summary>
	/// Duration steps with distance: under 116 units takes 0.2s, under 232 takes 0.3s, and anything
	/// else takes 0.4s, so a 150-unit move takes 0.3s.
	/// </summary>
	public void Move(Vector2 from, Vector2 to) {
		float dis = Vector2.Distance (from, to);
		float duration = 0.4f;
		if (dis < 116) {
			duration = 0.2f;
		} else if (dis < 232) {
			duration = 0.3f;
		}
		Move (from, to, duration);
	}
	
	public void Move(Vector2 from, Vector2 to, float duration) {
		TweenPosition tw = this.GetComponent<TweenPosition> ();
		tw.from = from;
		tw.to = to;
		tw.duration = duration;
		this.nextTo = to;
		tw.PlayForward ();
	}

	/// <summary>
	/// Resets the tween and sets the exact target with z 0, using nextTo as saved by the last Move.
	/// </summary>
	public void TranslateDone() {
		TweenPosition tw = this.GetComponent<TweenPosition> ();
		tw.ResetToBeginning ();
		this.transform.localPosition = new Vector3 (this.nextTo.x,this.nextTo.y, 0);
	}
}
