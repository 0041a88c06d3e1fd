/*
 * Xoc dia in-game menu. Start sets the transfer badge from the BemContext count and, when a
 * MenuController exists and koin transfer is to be hidden, hides index 2 twice. Each button passes
 * its BUTTON_* id to the callback, if set, and then destroys the menu. Extra ids use the 40 block,
 * including a LichSu button. SetButtonBackOnRegToLeaves swaps the back button sprite depending on
 * its flag.
 */
using UnityEngine;

public class PanelInGameXocDiaMenu : MonoBehaviour {

    public delegate void MenuXocdiaClickDelegate(int menuId);
    public MenuXocdiaClickDelegate callback = null;
	public const int BUTTON_BACK = 1;
	public const int BUTTON_SETTTING = 2;
	public const int BUTTON_HOME = 3;
	public const int BUTTON_FEEDBACK = 4;
	public const int BUTTON_TUTORIAL = 6;

    /// <summary>
    /// The 40 block keeps these ids apart from the shared ids 1 to 6 and from the other menus'
    /// blocks.
    /// </summary>
    public const int BUTTON_NHAN_KOIN = 40;
    public const int BUTTON_RUT_KOIN = 41;
    public const int BUTTON_LICHSU = 42;

    /// <summary>
    /// Start writes to both of these when the count is positive, so they need to be assigned before
    /// the panel starts.
    /// </summary>
    public UILabel mLblNotifyTranfer;
    public GameObject mGoNotifyTransfer;

	// Use this for initialization
	void Start () {
        // A count of zero or below hides the badge, and a positive count is shown as text, for
        // example 12 becomes "12".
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
        // If GetComponent finds no MenuController, the && stops evaluation before HideMenuItem is
        // reached.
        if (RallatorUtil.IsHideKoinTransfer() && _mc != null)
        {
            _mc.HideMenuItem(2);
            _mc.HideMenuItem(2);
        }
	}
	
	public void OutsideClick() {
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

    public void ButtonLichSuClick() {
        if(callback != null) callback(BUTTON_LICHSU);
        GameObject.Destroy(this.gameObject);
    }

	/// <summary>
	/// A true value sets "menu_standdown" and a false value sets "menu_back". Both branches search
	/// the same child path under this transform.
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
