/*
 * Animates a pop-up effect through chained NGUI tween callbacks. On the Move path, a 0.8 s
 * position tween triggers FinishedMove. FadeAway then waits 2 s and runs a 0.5 s alpha tween, and
 * FinishedAlpha destroys or hides the object. On the BigBoom path, a 0.5 s scale from 2 to 1
 * triggers DelayKill, which destroys the object after timeToKill seconds. If the matching tween
 * component is missing, the method returns and the chain never starts.
 */
using UnityEngine;
using System.Collections;

public class EffectBaseScript : MonoBehaviour {

	/// <summary>
	/// Seconds DelayKill waits after the scale tween. It stays 3 unless BigBoom(float) overrides
	/// it.
	/// </summary>
	private float timeToKill = 3f;
	[HideInInspector]
	public bool mDestroyAfterFinish = true;

	public void SetPostion(Vector2 pos) {
		this.transform.localPosition = pos;
	}

	public Vector2 GetPosition() {
		return this.transform.localPosition;
	}

	public void MoveTo(Vector2 to) {
		this.Move(this.transform.localPosition, to);
	}

	public void Move(Vector2 from, Vector2 to) {
		TweenPosition tpos = this.GetComponent<TweenPosition>();
		if(tpos == null) {
			return;
		}
		tpos.from = from;
		tpos.to = to;
		tpos.duration = 0.8f;
		tpos.onFinished.Add(new EventDelegate(this,"FinishedMove"));
		tpos.PlayForward();
	}

	public void BigBoom(float time) {
		TweenScale tscale = this.GetComponent<TweenScale>();
		if(tscale == null) {
			return;
		}
		tscale.ResetToBeginning();
		tscale.from = new Vector3(2f,2f,2f);
		tscale.to = new Vector3(1f,1f,1f);
		tscale.duration = 0.5f;
        tscale.onFinished.Add(new EventDelegate(this, "FinishedScale"));
		this.timeToKill = time;
		tscale.PlayForward();
	}

	public void BigBoom() {
		TweenScale tscale = this.GetComponent<TweenScale>();
		if(tscale == null) {
			return;
		}
		tscale.ResetToBeginning();
		tscale.from = new Vector3(2f,2f,2f);
		tscale.to = new Vector3(1f,1f,1f);
		tscale.duration = 0.5f;
		tscale.onFinished.Add(new EventDelegate(this,"FinishedScale"));
		tscale.PlayForward();
	}

	public IEnumerator FadeAway(float from, float to){
		yield return new WaitForSeconds(2);
		TweenAlpha talpha = this.GetComponent<TweenAlpha>();
		if(talpha != null) {
			talpha.from = from;
			talpha.to = to;
			talpha.duration = 0.5f;
			talpha.onFinished.Add(new EventDelegate(this, "FinishedAlpha"));
			talpha.PlayForward();
		}
	}

	public void FinishedMove() {
		StartCoroutine(this.FadeAway(1f,0.1f));
	}

	public void FinishedAlpha() {
		TweenPosition tpos = this.GetComponent<TweenPosition>();
		if(tpos != null) {
			// Rewinds the position tween so that a hidden, reusable object can move again from its
			// start.
			tpos.ResetToBeginning();
		}
		if(mDestroyAfterFinish) {
			Destroy(this.gameObject);
		}
		else {
			this.gameObject.SetActive(false);
		}
	}

	public void FinishedScale() {
		StartCoroutine(this.DelayKill());
	}

	public IEnumerator DelayKill(){
		yield return new WaitForSeconds(this.timeToKill);
		Destroy(this.gameObject);
	}
}
