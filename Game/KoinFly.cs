/*
 * A flying coin that tweens its local position with TweenPosition, optionally destroying itself on
 * arrival or after a delay. onTranslateDone snaps the coin to the last target and, if mDestroy is
 * set, removes it.
 */
using UnityEngine;
using System.Collections;

public class KoinFly : MonoBehaviour {

	public bool mDestroy;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Only this overload changes mDestroy; the others keep whatever value it already has.
	/// </summary>
	public void Move (Vector2 to, float duration, bool destroy)
	{
		mDestroy = destroy;
		Move (to, duration);
	}

	public void Move (Vector2 to, float duration) {
		Vector2 pos = (Vector2)gameObject.transform.localPosition;
		Vector2 from = new Vector2 (pos.x, pos.y);
		Move (from, to, duration);
	}

	public void Move (Vector2 from, Vector2 to, float duration)
	{
		TweenPosition tw = GetComponent<TweenPosition>();
		tw.from = from;
		tw.to = to;
		tw.duration = duration;
		// Stored so onTranslateDone can place the coin at the target after the tween is reset.
		nextTo = to;
		tw.PlayForward(); 
	}

	public void DestroyDelay (float delay)
	{
		StartCoroutine (DestroyDelayTime (delay));
	}

	public IEnumerator DestroyDelayTime (float delay)
	{
		yield return new WaitForSeconds (delay);
		Destroy (gameObject);
	}

	Vector2 nextTo;
	public void onTranslateDone ()
	{   
		TweenPosition tw = GetComponent<TweenPosition> ();

		// The tween is rewound first, then the coin is snapped to nextTo so it rests at the
		// destination.
		tw.ResetToBeginning();

		transform.localPosition = new Vector3 (nextTo.x, nextTo.y, 0);

		if (mDestroy) {
			Destroy (gameObject);
		}
	}
	
	public int mFromPlayerIndex = -1;
	public int mXocdia = -1;
	public int mKoinType = -1;
}
