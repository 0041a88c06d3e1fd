/*
 * Settings panel with four checkbox toggles, each tied to a CommonPreference value. Start gives
 * each toggle its sprites and ButtonToggleClick with tag 1 to 4, then shows the saved state.
 * ButtonToggleClick flips the toggle that matches the tag and saves its new state. The message
 * toggle also calls session.BlockMsg. The TxMini toggle also shows or hides the current scene's
 * mGoPanelIconTaiXiu.
 */
using System;
using UnityEngine;
public class PanelSetting : MonoBehaviour
{
	/// <summary>
	/// These tag values match the literals 1 to 4 that Start and ButtonToggleClick use.
	/// </summary>
	private const int TOGGLE_SOUND = 1;
	private const int TOGGLE_VIBRATION = 2;
	private const int TOGGLE_MESSAGE = 3;
	private const int TOGGLE_TX_MINI = 4;
	public GameObject mGoToggleSound;
	public GameObject mGoToggleVibration;
	public GameObject mGoToggleMessage;
	public GameObject mLblVibration;
	public GameObject mGoToggleTxMini;
	private GameObject goSound;
	private GameObject goVib;
	private GameObject goReceive;
	private void Start()
	{
		ButtonToggle component = this.mGoToggleSound.GetComponent<ButtonToggle>();
		// The tag 1 given here comes back, boxed, as the object argument of ButtonToggleClick.
		component.SetSprite("checkbox_on", "checkbox_off", new ButtonToggle.ButtonToggleClickDelegate(this.ButtonToggleClick), 1);
		bool soundSetting = CommonPreference.GetInstance().GetSoundSetting();
		if (soundSetting)
		{
			component.SetOn();
		}
		else
		{
			component.SetOff();
		}
		ButtonToggle component2 = this.mGoToggleVibration.GetComponent<ButtonToggle>();
		component2.SetSprite("checkbox_on", "checkbox_off", new ButtonToggle.ButtonToggleClickDelegate(this.ButtonToggleClick), 2);
		bool vibrationSetting = CommonPreference.GetInstance().GetVibrationSetting();
		if (vibrationSetting)
		{
			component2.SetOn();
		}
		else
		{
			component2.SetOff();
		}
		ButtonToggle component3 = this.mGoToggleMessage.GetComponent<ButtonToggle>();
		component3.SetSprite("checkbox_on", "checkbox_off", new ButtonToggle.ButtonToggleClickDelegate(this.ButtonToggleClick), 3);
		bool onlyFriendMessage = CommonPreference.GetInstance().GetOnlyFriendMessage();
		if (onlyFriendMessage)
		{
			component3.SetOn();
		}
		else
		{
			component3.SetOff();
		}
		ButtonToggle component4 = this.mGoToggleTxMini.GetComponent<ButtonToggle>();
		component4.SetSprite("checkbox_on", "checkbox_off", new ButtonToggle.ButtonToggleClickDelegate(this.ButtonToggleClick), 4);
		bool showTxMiniSetting = CommonPreference.GetInstance().GetShowTxMiniSetting();
		if (showTxMiniSetting)
		{
			component4.SetOn();
		}
		else
		{
			component4.SetOff();
		}
	}
	public void ButtonToggleClick(object tag)
	{
		Debug.Log("--------- Button toggle click");
		// Unboxes the tag, so it has to be a boxed int like the ones set in Start.
		int num = (int)tag;
		if (num == 1)
		{
			ButtonToggle component = this.mGoToggleSound.GetComponent<ButtonToggle>();
			if (component.mOn)
			{
				component.SetOff();
			}
			else
			{
				component.SetOn();
			}
			// The save runs after the flip, so mOn holds the new state.
			CommonPreference.GetInstance().SaveSoundSetting(component.mOn);
		}
		else if (num == 3)
		{
			ButtonToggle component2 = this.mGoToggleMessage.GetComponent<ButtonToggle>();
			if (component2.mOn)
			{
				component2.SetOff();
			}
			else
			{
				component2.SetOn();
			}
			CommonPreference.GetInstance().SaveOnlyFriendMessage(component2.mOn);
			// On sends 1 and off sends 0.
			BemContext.GetInstance().session.BlockMsg((!component2.mOn) ? 0 : 1);
		}
		else if (num == 2)
		{
			ButtonToggle component3 = this.mGoToggleVibration.GetComponent<ButtonToggle>();
			if (component3.mOn)
			{
				component3.SetOff();
			}
			else
			{
				component3.SetOn();
			}
			CommonPreference.GetInstance().SaveVibrationSetting(component3.mOn);
		}
		else if (num == 4)
		{
			ButtonToggle component4 = this.mGoToggleTxMini.GetComponent<ButtonToggle>();
			if (component4.mOn)
			{
				component4.SetOff();
			}
			else
			{
				component4.SetOn();
			}
			CommonPreference.GetInstance().SaveShowTxMiniSetting(component4.mOn);
			GameObject mGoPanelIconTaiXiu = BemContext.GetInstance().mCurrentScence.mGoPanelIconTaiXiu;
			// The icon panel is toggled only when the scene has one; the preference is saved
			// either way.
			if (mGoPanelIconTaiXiu != null)
			{
				if (component4.mOn)
				{
					mGoPanelIconTaiXiu.SetActive(true);
				}
				else
				{
					mGoPanelIconTaiXiu.SetActive(false);
				}
			}
		}
	}
	public void ButtonCloseClick()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
	/// <summary>
	/// Closes the panel the same way as the close button.
	/// </summary>
	public void clickOut()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
