/*
 * Reads a table number and a password from two labels and asks the session to join that table. An
 * empty number shows a toast, when a scene is set, and keeps the panel open; in every other case
 * the panel closes.
 */
using UnityEngine;

public class PanelGoTable : MonoBehaviour {

    public BaseScene mScene;

    public void ButtonCloseClick()
    {
        GameObject.Destroy(gameObject);
    }

    public void ButtonGoToClick()
    {
        UILabel temp = transform.Find("Content/TextTblId/Label").GetComponent<UILabel>();
        string tableId = temp.text.Trim();

        temp = transform.Find("Content/TextPwd/Label").GetComponent<UILabel>();
        string pwd = temp.text.Trim();

        if (tableId == string.Empty)
        {
            if (mScene != null)
            {
                mScene.ShowToastMessage("Hãy nhập số bàn");
            }
            return;
        }

        try
        {
            // The typed number is one-based, so 5 joins index 4. Text that does not parse as a
            // short is caught below, and nothing is joined.
            int tmpTableId = short.Parse(tableId);
            BemContext.GetInstance().session.JoinTable(tmpTableId - 1, pwd);
        }
        catch (System.Exception)
        { }

        GameObject.Destroy(gameObject);
    }
}
