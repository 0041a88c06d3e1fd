/*
 * Host menu that handles a single choice. Each button handler reports one of the BUTTON_* ids
 * through the callback, if one is set, and then destroys the menu's own GameObject. A click
 * outside closes the menu without reporting anything. ChangeQuickPlayState finds the quick-play
 * button by name and swaps its sprite.
 */
using UnityEngine;

public class PanelHostMenu : MonoBehaviour {

    public delegate void HostMenuClickDelegate(int menuId);
    /// <summary>
    /// If this stays null, clicks still close the menu, but no one is notified.
    /// </summary>
    public HostMenuClickDelegate callback = null;
    public const int BUTTON_SET_BLIND = 1;
    public const int BUTTON_KICK = 2;
    public const int BUTTON_SET_PWD = 3;
    public const int BUTTON_SET_PLAYERS = 4;
    public const int BUTTON_TOGGLE_QUICK_PLAY = 5;
    public const int BUTTON_SET_TABLE_NAME = 6;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OutsideClick() {
		GameObject.Destroy(this.gameObject);
	}
	
	public void ButtonKickClick() {
		if(callback != null) callback(BUTTON_KICK);
		GameObject.Destroy(this.gameObject);
	}

	public void ButtonSetBlindClick() {
		if(callback != null) callback(BUTTON_SET_BLIND);
		GameObject.Destroy(this.gameObject);
	}
	
	public void ButtonSetPwdClick() {
		if(callback != null) callback(BUTTON_SET_PWD);
		GameObject.Destroy(this.gameObject);
	}
	
	public void ButtonSetNumPlayerClick() {
		if(callback != null) callback(BUTTON_SET_PLAYERS);
		GameObject.Destroy(this.gameObject);
	}

	public void ButtonToggleQuickPlayClick() {
		if(callback != null) callback(BUTTON_TOGGLE_QUICK_PLAY);
		GameObject.Destroy(this.gameObject);
	}

	public void ButtonSetTblNameClick(){
		if(callback!=null) callback(BUTTON_SET_TABLE_NAME);
		GameObject.Destroy(this.gameObject);
	}
	
	public void ChangeQuickPlayState(bool quick) {
		// GameObject.Find searches the whole scene rather than just this panel, and it skips
		// inactive objects. If nothing is found, the method returns without changing anything.
		GameObject go = GameObject.Find("ButtonToggleQuickPlay");
		
		Debug.Log("ChangeQuickPlayState =" + (go == null)+"|"+quick);
		
		if(go == null) {
			return;
		}
		
		// A true value shows the "menu_bo_choinhanh" sprite and a false value shows
		// "menu_choinhanh". Both names must exist for the UISprite to display them.
		if(quick)
		{
			go.GetComponent<UISprite>().spriteName = "menu_bo_choinhanh";

		} 
		else
		{
			go.GetComponent<UISprite>().spriteName = "menu_choinhanh";
		} 
	}
	
}
