/*
 * General in-game menu. Start shows or hides the transfer badge from the BemContext count, then
 * hides items at index 1 when RallatorUtil.IsHideKoinTransfer is true. Each button reports a
 * BUTTON_* id through the callback and then destroys the menu. This variant adds tutorial and log
 * buttons and puts its extra ids in the 10 block. SetButtonBackOnRegToLeave only acts when given
 * true.
 */
using UnityEngine;

public class PanelInGameMenu : MonoBehaviour {

    public delegate void MenuClickDelegate(int menuId);
    public MenuClickDelegate callback = null;
    public UILabel mLblNotifyTranfer;
    public GameObject mGoNotifyTransfer;

    public const int BUTTON_BACK = 1;
    public const int BUTTON_SETTTING = 2;
    public const int BUTTON_HOME = 3;
    public const int BUTTON_FEEDBACK = 4;
    public const int BUTTON_TUTORIAL = 6;
    /// <summary>
    /// Ids 10 to 12 keep this menu's extra buttons separate from the shared ids 1 to 6 and from the
    /// other menus' 20, 30 and 40 blocks.
    /// </summary>
    public const int BUTTON_NHAN_KOIN = 10;
    public const int BUTTON_RUT_KOIN = 11;
    public const int BUTTON_LOG = 12;

    // Use this for initialization
    void Start () {
        if (BemContext.GetInstance().numberNotifyTransfer <= 0)
        {
            // When the badge object is missing, the whole badge step is skipped. When it is
            // present, the label is written whenever the count is positive, so the label must be
            // assigned as well.
            if (mGoNotifyTransfer != null) mGoNotifyTransfer.SetActive(false);
        }
        else
        {
            if (mGoNotifyTransfer != null) {
            mGoNotifyTransfer.SetActive(true);
            mLblNotifyTranfer.text = BemContext.GetInstance().numberNotifyTransfer + "";
            }
        }

        // Unlike the poker and xoc dia menus, this one hides index 1 rather than 2, and it also
        // makes the call twice.
        MenuController _mc = GetComponent<MenuController>();
        if (RallatorUtil.IsHideKoinTransfer())
        {
            _mc.HideMenuItem(1);
            _mc.HideMenuItem(1);
        }
    }
	
	public void OutsideClick() {
		GameObject.Destroy(this.gameObject);
	}
	
	public void ButtonBackClick() {
		if(callback != null) callback(BUTTON_BACK);
		GameObject.Destroy(this.gameObject);
	}
	
	public void ButtonSettingClick() {
		if(callback != null) callback(BUTTON_SETTTING);
		GameObject.Destroy(this.gameObject);
	}
	
	public void ButtonHomeClick() {
		if(callback != null) callback(BUTTON_HOME);
		GameObject.Destroy(this.gameObject);
	}
	
	public void ButtonFeedbackClick() {
		if(callback != null) callback(BUTTON_FEEDBACK);
		GameObject.Destroy(this.gameObject);
	}
	
	public void ButtonTutorialClick() {
		if(callback != null) callback(BUTTON_TUTORIAL);
		GameObject.Destroy(this.gameObject);
	}

    public void ButtonNhanKoinClick()
    {
        if (callback != null) callback(BUTTON_NHAN_KOIN);
        GameObject.Destroy(this.gameObject);
    }

    public void ButtonLogClick()
    {
        if (callback != null) callback(BUTTON_LOG);
        GameObject.Destroy(this.gameObject);
    }

    public void ButtonRutKoinClick()
    {
        if (callback != null) callback(BUTTON_RUT_KOIN);
        GameObject.Destroy(this.gameObject);
    }

	/// <summary>
	/// Only a true value changes the sprite, to "menu_standdown". A false value leaves the back
	/// button's current sprite in place, so it does not restore an earlier look.
	/// </summary>
	public void SetButtonBackOnRegToLeave(bool reg){
		if(reg){
			GameObject btnBack = transform.Find("ScrollView/ButtonBack").gameObject;
			if(btnBack != null){
				btnBack.GetComponent<UISprite>().spriteName = "menu_standdown";
			}
		}
    }
}
