/*
 * A single shared instance, created on first use, caches sprites loaded from the NewCards
 * resources folder by name, so each name loads once.
 */
using System.Collections;
using UnityEngine;

public class CardSpriteLoader {
	private static CardSpriteLoader mInstance;

	public Hashtable mHtbSprite = new Hashtable();

	public static CardSpriteLoader GetInstance()
	{
		if (mInstance == null) {
			mInstance = new CardSpriteLoader();
		}
		return mInstance;
	}

	public Sprite GetSprite(string imgName)
	{
		if (mHtbSprite.ContainsKey(imgName)) {
			Debug.Log("---------- Kekeke - load already: " + imgName);
			return (Sprite)mHtbSprite[imgName];
		}
		Sprite sprite = Resources.Load<Sprite>("NewCards/" + imgName);
		// A name that fails to load is cached as null.
		mHtbSprite.Add(imgName, sprite);
		return sprite;
	}
}
