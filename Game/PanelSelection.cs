/*
 * A generic action-list dialog. SetListActionItem creates one CellSelection button per ActionItem
 * in the scroll view, stacked downward, and each button carries its item's id and tag. Clicking
 * any cell passes that cell's tag to mSelectionItemClick and closes the dialog.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelSelection : MonoBehaviour {
	public const float CELL_HEIGHT = 68.0f;

	public delegate void SelectionItemClickDelegate(object tag);
	
	[HideInInspector]public int mDialogId = -1;
	public SelectionItemClickDelegate mSelectionItemClick;
	
	public GameObject mGoBtnClose;
	
	public void ButtonCloseClick() {
		Destroy(gameObject);
	}
	
	public void DisableButtonClose() {
		if(mGoBtnClose != null) {
		    mGoBtnClose.SetActive(false);
		}
	}
	
	public void SetListActionItem(string title, List<ActionItem> lstActionItem) {
		GameObject goTitle = transform.Find("Content/LabelDlgTitle").gameObject;
		goTitle.GetComponent<UILabel>().text = title;
		
		float scrollWidth = 274;
		float baseX    = -47;
		
		float x = 0.0f;
		// The first cell's y is 274/2 - 34 - 47 = 56; the cells that follow sit at -12, -80 and so
		// on.
		float y = scrollWidth / 2 - CELL_HEIGHT / 2 + baseX;
		
		GameObject goScrollView = transform.Find("Content/Scroll View").gameObject;
		
		foreach(ActionItem ai in lstActionItem) {
			
		    Object objLoad = Resources.Load("CellSelection", typeof(GameObject));        
            GameObject go = null;
            ButtonBaseScript btnScript = null;
            go = NGUITools.AddChild(goScrollView, (GameObject)objLoad);
            btnScript = go.GetComponent<ButtonBaseScript>();
			
			btnScript.buttonId = ai.actionId;
			// Every cell reports to the same ItemClick handler, which tells the cells apart by the
			// tag stored on each one.
			btnScript.callback = new ButtonBaseCallback(ItemClick);
			btnScript.SetPostion(new Vector2(x, y));			
			btnScript.mTag = ai.mTag;			
			
			GameObject goBtnTitle = go.transform.Find("LabelTitle").gameObject;
			goBtnTitle.GetComponent<UILabel>().text = ai.actionName;
			
			y -= CELL_HEIGHT;
		}
		
	}
	
	public void ItemClick(GameObject go) {

		ButtonBaseScript btnScript = go.GetComponent<ButtonBaseScript>();
		
		// A clicked object without a ButtonBaseScript is ignored, and the dialog stays open.
		if(btnScript == null) {
			return;
		}
		
		if(mSelectionItemClick != null) {
		    mSelectionItemClick(btnScript.mTag);
        }
		
		// The dialog closes after a valid click even when no delegate is assigned.
		Destroy(gameObject);		
	}	
}
