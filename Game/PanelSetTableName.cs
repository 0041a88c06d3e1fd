/*
 * Done trims the text of mTxtName and passes it to session.SetTableName, then closes. If mTxtName
 * is unassigned it just closes.
 */
using System;
using UnityEngine;
public class PanelSetTableName : MonoBehaviour
{
	public UIInput mTxtName;
	public void ButtonCloseClick()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
	public void ButtonDoneClick()
	{
		if (this.mTxtName != null)
		{
			string name = this.mTxtName.value.Trim();
			BemContext.GetInstance().session.SetTableName(name);
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
