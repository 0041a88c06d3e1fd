// Stand-in for NGUI's buttons and toggles: UIButton, UIToggle; a click is the OnClick message.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	[SerializeField] bool mIsEnabled = true;
	[SerializeField] string mNormalSprite = "";

	/// <summary>A disabled button (or a turned-off component) ignores clicks.</summary>
	public bool isEnabled { get { return enabled && mIsEnabled; } set { mIsEnabled = value; } }

	/// <summary>The sprite shown in the normal state: the object's UISprite shows it.</summary>
	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value ?? "";
			GetComponent<UISprite>().spriteName = mNormalSprite;
		}
	}

	/// <summary>The click message: runs onClick with current set to this button.</summary>
	protected virtual void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
	}
}

public class UIToggle : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] bool mValue;

	/// <summary>On or off; a change runs onChange.</summary>
	public bool value
	{
		get { return mValue; }
		set
		{
			if (mValue == value) return;
			mValue = value;
			EventDelegate.Execute(onChange);
		}
	}

	/// <summary>The click message: flips the value.</summary>
	void OnClick()
	{
		if (enabled) value = !value;
	}
}
