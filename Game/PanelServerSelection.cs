/*
 * Shows a titled dialog with one "CellSelection" button per ActionItem. A click passes that item's
 * mTag to mSelectionItemClick, if it is set, and then destroys the dialog, so each dialog gives at
 * most one selection. A caller sets mSelectionItemClick before the user clicks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class PanelServerSelection : MonoBehaviour
{
	public delegate void SelectionItemClickDelegate(object tag);
	public const float CELL_HEIGHT = 68f;
	public PanelServerSelection.SelectionItemClickDelegate mSelectionItemClick;
	public int mDialogId = -1;
	public void ButtonCloseClick()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
	public void SetListActionItem(string title, List<ActionItem> lstActionItem)
	{
		GameObject gameObject = base.transform.Find("LabelDlgTitle").gameObject;
		gameObject.GetComponent<UILabel>().text = title;
		float num = 274f;
		float num2 = -27f;
		float x = 0f;
		// Y of the first cell: 274/2 - 34 + (-27) = 76. Each later cell is 68 lower (8, -60, ...),
		// all at x = 0.
		float num3 = num / 2f - 34f + num2;
		GameObject gameObject2 = base.transform.Find("Scroll View").gameObject;
		foreach (ActionItem current in lstActionItem)
		{
			UnityEngine.Object original = Resources.Load("CellSelection", typeof(UnityEngine.Object));
			GameObject gameObject3 = null;
			ButtonBaseScript buttonBaseScript = null;
			gameObject3 = NGUITools.AddChild(gameObject2, (GameObject)original);
			buttonBaseScript = gameObject3.GetComponent<ButtonBaseScript>();
			// buttonId gets the actionId, but ItemClick reports only mTag.
			buttonBaseScript.buttonId = current.actionId;
			buttonBaseScript.callback = new ButtonBaseCallback(ItemClick);
			buttonBaseScript.SetPostion(new Vector2(x, num3));
			buttonBaseScript.mTag = current.mTag;
			GameObject gameObject4 = gameObject3.transform.Find("LabelTitle").gameObject;
			gameObject4.GetComponent<UILabel>().text = current.actionName;
			num3 -= 68f;
		}
	}
	public void ItemClick(GameObject go)
	{
		ButtonBaseScript component = go.GetComponent<ButtonBaseScript>();
		if (component == null)
		{
			return;
		}
		if (this.mSelectionItemClick != null)
		{
			this.mSelectionItemClick(component.mTag);
		}
		// The dialog closes even when no callback is set.
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
