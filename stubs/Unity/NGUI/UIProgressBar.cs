// Stand-in for NGUI's value controls: UIProgressBar and UISlider (with onChange), UIPopupList.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] float mValue = 1f;

	/// <summary>The value (0..1); a change runs onChange.</summary>
	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UISlider : UIProgressBar { }

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	/// <summary>The chosen item.</summary>
	public string value;
}
