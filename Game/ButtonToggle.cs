/*
 * A two-state image button. SetSprite stores an on and an off sprite name, a click callback and a
 * tag. SetOn and SetOff swap the UIButton's normal sprite and keep mOn in step, and ButtonClick
 * passes the tag to the callback without changing the state itself.
 */
using UnityEngine;

public class ButtonToggle : MonoBehaviour {

	public delegate void ButtonToggleClickDelegate(object tag);
	public object mTag;
	private string strSpriteOn;
	private string strSpriteOff;
	[HideInInspector]
	public bool mOn;
	public ButtonToggleClickDelegate mButtonToggleClick;

	/// <summary>
	/// Assigning a Vector2 to localPosition sets z to 0.
	/// </summary>
	public void SetPostion (Vector2 vector) {
		this.gameObject.transform.localPosition = vector;
	}

	/// <summary>
	/// Shows the off sprite at once through UISprite, and keeps both names so later SetOn or SetOff
	/// calls can switch the button's sprite.
	/// </summary>
	public void SetSprite (string strSpriteOn, string strSpriteOff, ButtonToggleClickDelegate callback, object tag) {
		UISprite sprite = this.gameObject.GetComponent<UISprite> ();
		if (sprite != null) {
			sprite.spriteName = strSpriteOff;
		}
		this.strSpriteOn = strSpriteOn;
		this.strSpriteOff = strSpriteOff;
		this.mButtonToggleClick = callback;
		this.mTag = tag;
	}

	public void SetOn() {
		mOn = true;
		UIButton button = this.gameObject.GetComponent<UIButton>();
		if (button != null) {
			button.normalSprite = strSpriteOn;
		}
	}

	public void SetOff() {
		mOn = false;
		UIButton button = this.gameObject.GetComponent<UIButton>();
		if (button != null) {
			button.normalSprite = strSpriteOff;
		}
	}

	/// <summary>
	/// Only reports the click; the receiver decides whether to call SetOn or SetOff.
	/// </summary>
	public void ButtonClick() {
		if (mButtonToggleClick != null) {
			mButtonToggleClick(mTag);
		}
	}
}
