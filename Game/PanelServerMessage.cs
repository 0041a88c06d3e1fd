/*
 * Builds a list of message cells from a list of ServerMessage and shows one message's content in a
 * separate label. SetListServerMessage makes one "CellServerMessage" prefab per entry, stacks the
 * cells downward and records them in lstGo. It focuses the first cell and shows the first
 * message's content. Each cell's button keeps its ServerMessage in mTag. ItemClick reads it back,
 * shows that content, resets the content scroll and moves the focus to the clicked cell.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class PanelServerMessage : MonoBehaviour
{
	public const float CELL_HEIGHT = 120f;
	private List<GameObject> lstGo = new List<GameObject>();
	public void ButtonCloseClick()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
	public void SetListServerMessage(string title, List<ServerMessage> lstServerMessage)
	{
		UILabel component = base.transform.Find("LabelDlgTitle").GetComponent<UILabel>();
		component.text = title;
		float num = 390f;
		float num2 = -30f;
		float num3 = -240f;
		float x = num3;
		// Y of the first cell: 390/2 - 60 + (-30) - 10 = 95. Later cells sit at -25, -145 and so
		// on, all at x = -240.
		float num4 = num / 2f - 60f + num2 - 10f;
		GameObject gameObject = base.transform.Find("Scroll View").gameObject;
		int num5 = 0;
		foreach (ServerMessage current in lstServerMessage)
		{
			UnityEngine.Object original = Resources.Load("CellServerMessage", typeof(UnityEngine.Object));
			GameObject gameObject2 = null;
			ButtonBaseScript buttonBaseScript = null;
			gameObject2 = NGUITools.AddChild(gameObject, (GameObject)original);
			buttonBaseScript = gameObject2.GetComponent<ButtonBaseScript>();
			buttonBaseScript.callback = new ButtonBaseCallback(ItemClick);
			buttonBaseScript.SetPostion(new Vector2(x, num4));
			buttonBaseScript.mTag = current;
			CellServerMessageScript component2 = gameObject2.GetComponent<CellServerMessageScript>();
			// Only the first cell starts focused, which matches the content shown for index 0
			// below.
			if (num5 == 0)
			{
				component2.SetFocus(true);
			}
			else
			{
				component2.SetFocus(false);
			}
			component2.id = num5;
			GameObject gameObject3 = gameObject2.transform.Find("LabelTitle").gameObject;
			gameObject3.GetComponent<UILabel>().text = current.title;
			// The literal 120 is the same step as CELL_HEIGHT.
			num4 -= 120f;
			num5++;
			this.lstGo.Add(gameObject2);
		}
		// On an empty list no cell is made and the content label keeps its text.
		if (lstServerMessage.Count > 0)
		{
			GameObject gameObject4 = base.transform.Find("Scroll View Content/LabelMsgContent").gameObject;
			gameObject4.GetComponent<UILabel>().text = lstServerMessage[0].content;
		}
	}
	public void ItemClick(GameObject go)
	{
		ButtonBaseScript component = go.GetComponent<ButtonBaseScript>();
		if (component == null)
		{
			return;
		}
		// Cells built by SetListServerMessage hold a ServerMessage in mTag, so this cast expects
		// that setup.
		ServerMessage serverMessage = (ServerMessage)component.mTag;
		GameObject gameObject = base.transform.Find("Scroll View Content/LabelMsgContent").gameObject;
		GameObject gameObject2 = base.transform.Find("Scroll View Content").gameObject;
		gameObject.GetComponent<UILabel>().text = serverMessage.content;
		// The scroll is reset after the text changes, so a longer message starts at its top.
		gameObject2.GetComponent<UIScrollView>().ResetPosition();
		// Every cell loses focus first, so only the clicked cell ends up focused.
		foreach (GameObject current in this.lstGo)
		{
			CellServerMessageScript component2 = current.GetComponent<CellServerMessageScript>();
			component2.SetFocus(false);
		}
		CellServerMessageScript component3 = go.GetComponent<CellServerMessageScript>();
		component3.SetFocus(true);
	}
}
