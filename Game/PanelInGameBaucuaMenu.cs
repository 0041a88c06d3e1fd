/*
 * In-game menu. On Start it sets a transfer badge from the count held in BemContext and may hide
 * menu items. After that, each button reports a BUTTON_* id through the callback and destroys the
 * menu. The shared ids 1 to 6 match those of the other in-game menus, while this menu's extra
 * buttons use the 20 block. The other menus use the 10, 30 and 40 blocks, so their ids do not
 * collide. SetButtonBackOnRegToLeaves switches the back button between two sprites.
 */
using UnityEngine;

public class PanelInGameBaucuaMenu : MonoBehaviour {

    public delegate void MenuBaucuaClickDelegate(int menuId);
    public MenuBaucuaClickDelegate callback = null;
    public const int BUTTON_BACK = 1;
    public const int BUTTON_SETTTING = 2;
    public const int BUTTON_HOME = 3;
    public const int BUTTON_FEEDBACK = 4;
    public const int BUTTON_TUTORIAL = 6;

    /// <summary>
    /// These ids sit in the 20 block so they stay distinct from the shared ids 1 to 6 and from
    /// other menus' extra ids.
    /// </summary>
    public const int BUTTON_NHAN_KOIN = 20;
    public const int BUTTON_RUT_KOIN = 21;
    public const int BUTTON_LICHSU = 22;

    /// <summary>
    /// Start writes to both of these when the count is positive, so both must be assigned before
    /// the panel starts.
    /// </summary>
    public UILabel mLblNotifyTranfer;
    public GameObject mGoNotifyTransfer;

    // Use this for initialization
    void Start () {
        // A count of zero or below hides the badge. A positive count is shown as plain text, so 3
        // becomes "3".
        if (BemContext.GetInstance().numberNotifyTransfer <= 0)
        {
            mGoNotifyTransfer.SetActive(false);
        }
        else
        {
            mGoNotifyTransfer.SetActive(true);
            mLblNotifyTranfer.text = BemContext.GetInstance().numberNotifyTransfer + "";
        }

        // HideMenuItem receives index 2 twice in a row. Keep both calls together if the menu items
        // are reordered, because the effect depends on how MenuController indexes its items.
        if (RallatorUtil.IsHideKoinTransfer())
        {
            MenuController _mc = GetComponent<MenuController>();
            _mc.HideMenuItem(2);
            _mc.HideMenuItem(2);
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

    public void ButtonLichSuClick()
    {
        if (callback != null) callback(BUTTON_LICHSU);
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

	/// <summary>
	/// A true value sets "menu_standdown" and a false value sets "menu_back". Both branches look up
	/// the same child path, so renaming ScrollView/ButtonBack changes this method's behavior.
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
