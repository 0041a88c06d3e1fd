/*
 * Builds and switches rows of action buttons in a Unity scene. AddActionGroup creates one button
 * prefab per ActionItem, lays the buttons out along the bottom edge, hides them and stores them
 * under a group id. Later calls look up a group by id and change a button's label, background,
 * enabled state or focus by matching buttonId. SetActiveGroup shows one group at a time, hiding
 * the group recorded in mCurrentGroup first, so a group must be added before it is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ActionButtonGroup : MonoBehaviour {
	public const int WIDTH_BTN = 174;
	public const int WIDTH_CHECK_BTN = 225;
	
	public const int HEIGHT_BTN = 74;
	
	private const int BTN_SPACING = 10;
	private const int BTN_BOTTOM_PADDING = 5;
	
	// group nay quan ly nhieu group, cac group ko linh tinh lan nhau hic
	private Hashtable htbActionGroup = new Hashtable();
	
	/// <summary>
	/// Id of the group currently shown; -1 means none, and passing any negative id to
	/// SetActiveGroup hides every button.
	/// </summary>
	public int mCurrentGroup = -1;
	
	// Use this for initialization
	void Start () {
	
	}
	
	//Add group
	public void AddActionGroup(int groupId, List<ActionItem> lstAction, ButtonBaseCallback callback){
		// Width comes from the fixed design height times the camera aspect, so layout uses the
		// same units as STANDARD_HEIGHT.
		float heightScreen = (float)ContentParams.STANDARD_HEIGHT;
		float widthScreen = ((float)ContentParams.STANDARD_HEIGHT )* UICamera.mainCamera.aspect;
		
		int numOfAction = lstAction.Count;
		// Places the row 5 units above the bottom edge plus 37, which equals half of HEIGHT_BTN.
		float yPos = - (heightScreen / 2) + BTN_BOTTOM_PADDING + 37;
		
		// Starts 87 units right of half the width, then steps back by the full row width computed
		// below.
		float xPos = (widthScreen / 2) + 75 + 12;
		
		float totalw = 0;
		
		foreach(ActionItem item in lstAction){
			if (!item.isCheckedButton){
				// Each button reserves its width plus 10 spacing, e.g. two plain buttons and one
				// check button give 184+184+235 = 603.
				totalw += WIDTH_BTN + 10;
			} else {
				totalw += WIDTH_CHECK_BTN + 10;
			}
		}
		
		// Worked example: with two plain buttons totalw is 368, so the first button sits at w/2 -
		// 281 and the second, 184 further on, at w/2 - 97.
		xPos -= totalw;
		
		List<GameObject> lstActionInGroup = new List<GameObject>();
		float sweepPos = xPos;
		float btnWidth = WIDTH_BTN;
		foreach (ActionItem item in lstAction){
			
			Object objLoad;
			
			if (!item.isCheckedButton){
				// The prefab is chosen by isCheckedButton, and btnWidth follows it so the next
				// position advances by the right width.
				objLoad = Resources.Load("ButtonAction",typeof(Object));
				btnWidth = WIDTH_BTN;
			} else {
				objLoad = Resources.Load("ButtonCheckAction",typeof(Object));
				btnWidth = WIDTH_CHECK_BTN;
			}
			
			// NGUITools.AddChild parents the new button under this object; its script then
			// receives the action id, the label and the shared callback.
			GameObject btn = NGUITools.AddChild(gameObject,(GameObject)objLoad);
			ButtonBaseScript btnScript = btn.GetComponent<ButtonBaseScript>();
			
			btnScript.buttonId = item.actionId;
			btnScript.SetLabel(item.actionName);
			btnScript.callback = callback;
			
			btnScript.SetPostion(new Vector2(sweepPos,yPos));
			
			sweepPos += BTN_SPACING + btnWidth;		
			// New buttons start hidden and become visible only through SetActiveGroup.
			btn.SetActive(false);
			lstActionInGroup.Add(btn);
		}
		
		// Hashtable.Add throws if groupId is already present, so each group id can be registered
		// only once.
		htbActionGroup.Add(groupId,lstActionInGroup);
	}
	
	//Change label
	public void ChangeActionLabel (int groupId, int actionId, string value){
		// The Hashtable indexer returns null for an unknown id, so calls for an unregistered group
		// do nothing.
		List<GameObject> lstActions = (List<GameObject>) htbActionGroup[groupId];
		if (lstActions == null) return;
		
		foreach (GameObject btn in lstActions){
			ButtonBaseScript btnScript = btn.GetComponent<ButtonBaseScript>();
			// Every button with this id in the group is updated, not only the first.
			if (btnScript.buttonId == actionId){
				btnScript.SetLabel(value);	
			}
		}
	}
	
	//Change background
	public void ChangeBgrButton(int groupId, int actionId, string spriteName){
		List<GameObject> lstAction = (List<GameObject>) htbActionGroup[groupId];
		if (lstAction == null) return;
		
		foreach (GameObject btn in lstAction){
			ButtonBaseScript btnScript = btn.GetComponent<ButtonBaseScript>();
			if (btnScript.buttonId == actionId){
				btnScript.SetBackground(spriteName);
			}
		}
	}
	
	//Enable
	public void EnbaleButton (int groupId, int actionId , bool enable){
		List<GameObject> lstActions = (List<GameObject>) htbActionGroup[groupId];
		if (lstActions == null) return;
		
		foreach (GameObject btn in lstActions){
			ButtonBaseScript btnScript = btn.GetComponent<ButtonBaseScript>();
			if (btnScript.buttonId == actionId){
				btnScript.SetEnable(enable);	
			}
		}
	}
	
	public void FocusAction(int groupId,int actionId){
		List<GameObject> lstActions = (List<GameObject>) htbActionGroup[groupId];
		if (lstActions == null) return;
		
		foreach (GameObject btn in lstActions){
			ButtonBaseScript btnScript = btn.GetComponent<ButtonBaseScript>();
			if (btnScript.buttonId == actionId){
				btnScript.SetFocus(true);	
			}
		}
	}
	
	public void UnFocusAction(int groupId){
		List<GameObject> lstActions = (List<GameObject>) htbActionGroup[groupId];
		if (lstActions == null) return;
		
		foreach (GameObject btn in lstActions){
			ButtonBaseScript btnScript = btn.GetComponent<ButtonBaseScript>();
			// Clears focus on every button in the group, whatever its id.
			btnScript.SetFocus(false);
		}
	}
	
	//Set active Group
	public void SetActiveGroup(int groupId){
		
		// Selecting the group already shown returns early without touching visibility.
		if (groupId == mCurrentGroup) return;
		
		// Hides the previous group before showing the new one, so only one row is visible.
		if (mCurrentGroup >= 0){
			List<GameObject> lstActions = (List<GameObject>) htbActionGroup[mCurrentGroup];
			if (lstActions != null){
				foreach (GameObject action in lstActions){
					action.SetActive(false);
				}
			}
		}
		
		mCurrentGroup = groupId;
		if (mCurrentGroup >= 0){
			List<GameObject> lstActions = (List<GameObject>)htbActionGroup[mCurrentGroup];
			
			if (lstActions != null){
				foreach(GameObject action in lstActions){
					action.SetActive(true);
				}
			}
		}
	}
}

public class ActionItem {
	
	public int actionId = -1;
	public string actionName = string.Empty;
	
	public object mTag;
	
	public bool isCheckedButton;

	/// <summary>
	/// Passing null selects the object overload, so isCheckedButton stays false and mTag is null.
	/// </summary>
	public ActionItem(int actionId, string actionName):this(actionId,actionName,null)
	{
	}

	public ActionItem(int actionId, string actionName, bool isCheck)
	{
		this.actionId = actionId;
		this.actionName = actionName;
		this.isCheckedButton = isCheck;
		
		mTag = null;
	}

	public ActionItem(int actionId, string actionName, object tag)
	{
		// This overload leaves isCheckedButton false, so the button uses the plain prefab.
		this.actionId = actionId;
		this.actionName = actionName;
		
		mTag = tag;
	}
};
