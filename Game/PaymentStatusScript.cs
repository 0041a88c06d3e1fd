/*
 * Sets a payment option's status badge: -1 and 1 each pick a sprite and any other value clears it.
 * Without an assigned sprite, nothing happens.
 */
using UnityEngine;

public class PaymentStatusScript : MonoBehaviour {
	
	public UISprite mSpriteStatus;


	// Use this for initialization
	void Start () {
	
	}
		
	public void SetStatus(int status) {
		if (mSpriteStatus != null) {
			if (status == -1) {
				mSpriteStatus.spriteName = "btn_baotri";
			} else if (status == 1) {
				mSpriteStatus.spriteName = "btn_km";
			} else {
                mSpriteStatus.spriteName = string.Empty;
            }
		}
	}

	void Update () {
	
	}
}
