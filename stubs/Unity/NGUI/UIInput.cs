// Stand-in for NGUI's UIInput: a text field keeping its value.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public int characterLimit;
	[SerializeField] string mValue = "";

	/// <summary>The text, cut to characterLimit; its child "Label" shows it.</summary>
	public string value
	{
		get { return mValue; }
		set
		{
			string v = value ?? "";
			mValue = characterLimit > 0 && v.Length > characterLimit ? v.Substring(0, characterLimit) : v;
			transform.Find("Label").GetComponent<UILabel>().text = mValue;
		}
	}
	public string text { get { return value; } set { this.value = value; } }
}
