/*
 * Shows one maubinh result entry: a win or lose group with a count sprite and a coin label. It
 * reports the entry's size for layout, then slides into place and removes itself after 3.5 s.
 */
using UnityEngine;
using System.Collections;

public class MaubinhChiAtStatus : MonoBehaviour {

	public UISprite mSpriteNumLose;
	public UISprite mSpriteNumWin;
	public GameObject mGroupWin;
	public GameObject mGroupLose;

	public LabelKoinScript2 mLblKoin;

	// Use this for initialization
	void Start () {
	
	}

	public void SetInfo (int numChi, long koin)
	{
		// Positive numChi shows the win group. Zero or negative shows the lose group with the
		// absolute value in its grey "_2" sprite.
		if (numChi > 0) {
			mGroupWin.SetActive(true);
			mGroupLose.SetActive(false);
			mSpriteNumWin.spriteName = "char_" + numChi;
			mLblKoin.SetKoin(koin);
		} else {
			mGroupWin.SetActive(false);
			mGroupLose.SetActive(true);
			mSpriteNumLose.spriteName = "char_" + Mathf.Abs(numChi) + "_2";
			mLblKoin.SetKoin(koin);
		}
	}

	public Vector2 GetEffectSize ()
	{
		Vector2 koinPot = mLblKoin.GetLabelSize ();
		float characterWidth = 50;

		// The width is never below 256, and the height adds 55 for the count row above the coin
		// label.
		float w = Mathf.Max(koinPot.x, 256);
		float h = koinPot.y + characterWidth + 5;

		return new Vector2 (w, h);
	}

	public void Move (Vector2 pointFrom, Vector2 pointTo)
	{
		gameObject.transform.localPosition = pointFrom;
		// Moves over 0.8 s, and the object is destroyed 3.5 s after Move is called.
		iTweenHelper.MoveGameObject (gameObject, pointTo, 0.8f, iTween.EaseType.linear);
		StartCoroutine (DelayDestroy (3.5f));
	}

	IEnumerator DelayDestroy (float delay)
	{
		yield return new WaitForSeconds (delay);
		Destroy (gameObject);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
