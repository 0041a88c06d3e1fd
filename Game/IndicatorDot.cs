using UnityEngine;

/// <summary>
/// Two-state dot that starts off. Red means on and blue means off.
/// </summary>
public class IndicatorDot : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		SetOff();
	}

	public void SetOn()
	{
		UISprite sprite = this.GetComponent<UISprite>();
		sprite.spriteName = "red_dot";
	}

	public void SetOff()
	{
		UISprite sprite = this.GetComponent<UISprite>();
		sprite.spriteName = "blue_dot";
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
