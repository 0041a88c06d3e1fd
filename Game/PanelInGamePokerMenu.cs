/*
 * Poker in-game menu. Start sets the transfer badge from the BemContext count. When a
 * MenuController is present and RallatorUtil.IsHideKoinTransfer is true, it hides index 2 twice.
 * Each button reports a BUTTON_* id through the callback and destroys the menu, and a click
 * outside only destroys it. The extra ids use the 30 block, and id 5 is taken by the stand-up
 * button. SetButtonBackOnRegToLeaves toggles the back button between two sprites.
 */
using UnityEngine;

public class PanelInGamePokerMenu : MonoBehaviour {

    public delegate void MenuPokerClickDelegate(int menuId);
    public MenuPokerClickDelegate callback = null;
    public UILabel mLblNotifyTranfer;
    public GameObject mGoNotifyTransfer;

    public const int BUTTON_BACK = 1;
    public const int BUTTON_SETTTING = 2;
    public const int BUTTON_HOME = 3;
    public const int BUTTON_FEEDBACK = 4;
    /// <summary>
    /// Id 5 goes unused by the other in-game menus shown here, so only this menu reports it.
    /// </summary>
    public const int BUTTON_STANDUP = 5;
    public const int BUTTON_TUTORIAL = 6;
    /// <summary>
    /// The 30 block keeps these ids distinct from those of the 10, 20 and 40 menus.
    /// </summary>
    public const int BUTTON_NHAN_KOIN = 30;
    public const int BUTTON_RUT_KOIN = 31;

    // Use this for initialization
    void Start()
    {
        // A count of zero or below hides the badge. A positive count, such as 7, is written as
        // "7". Both fields must be assigned because neither is checked before use.
        if (BemContext.GetInstance().numberNotifyTransfer <= 0)
        {
            mGoNotifyTransfer.SetActive(false);
        }
        else
        {
            mGoNotifyTransfer.SetActive(true);
            mLblNotifyTranfer.text = BemContext.GetInstance().numberNotifyTransfer + "";
        }

        MenuController _mc = GetComponent<MenuController>();
        // The && short-circuits, so a panel without a MenuController skips the hiding instead of
        // calling through null.
        if (RallatorUtil.IsHideKoinTransfer() && _mc != null)
        {
            _mc.HideMenuItem(2);
            _mc.HideMenuItem(2);
        }
    }

    public void OutsideClick()
    {
        GameObject.Destroy(this.gameObject);
    }

    public void ButtonNhanKoinClick()
    {
        if (callback != null) callback(BUTTON_NHAN_KOIN);
        GameObject.Destroy(this.gameObject);
    }

    public void ButtonRutKoinClick()
    {
        if (callback != null) callback(BUTTON_RUT_KOIN);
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
	
	public void ButtonStandupClick() {
		if(callback != null) callback(BUTTON_STANDUP);
		GameObject.Destroy(this.gameObject);
	}

	public void ButtonTutorialClick() {
		if(callback != null) callback(BUTTON_TUTORIAL);
		GameObject.Destroy(this.gameObject);
	}
	
	/// <summary>
	/// A true value sets "menu_standdown" and a false value sets "menu_back". Both branches rely on
	/// the child path ScrollView/ButtonBack under this panel.
	/// </summary>
	public void SetButtonBackOnRegToLeaves(bool reg){
		if(reg){
            GameObject btnBack = transform.Find("ScrollView/ButtonBack").gameObject;
			if(btnBack != null){
                btnBack.GetComponent<UISprite>().spriteName = "menu_standdown";
			}
		}
		else{
            GameObject btnBack = transform.Find("ScrollView/ButtonBack").gameObject;
			if(btnBack != null){
				btnBack.GetComponent<UISprite>().spriteName = "menu_back";
			}			
		}
    }
}
