/*
 * A tab button that also owns a title label. SetOn and SetOff switch the ButtonToggle on this
 * object and tint the label white or grey. SetTitle returns when no title object is set, but SetOn
 * and SetOff read mGoTitle without that check, so it must be assigned before they run.
 */
using UnityEngine;
using bem.proto;

public class TabTopupScript : ButtonToggle
{
	// label tab
	public GameObject
		mGoTitle;
	
	public void SetTitle (string title)
	{
		if (mGoTitle == null) {
			return;
		}
		UILabel label = mGoTitle.GetComponent<UILabel> ();
		label.text = title;
	}
	
	public void SetOn ()
	{
		ButtonToggle button = this.GetComponent<ButtonToggle> ();
		if (button != null) {
			button.SetOn ();
		}
		
		UILabel label = mGoTitle.GetComponent<UILabel> ();
		label.color = new Color (1f, 1f, 1f);
	}
	
	public void SetOff ()
	{
		ButtonToggle button = this.GetComponent<ButtonToggle> ();
		if (button != null) {
			button.SetOff ();
		}
		
		UILabel label = mGoTitle.GetComponent<UILabel> ();
		label.color = new Color (0.5f, 0.5f, 0.5f);
	}
}
