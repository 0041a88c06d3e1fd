/*
 * Shows a prompt that offers to link the account. SetContent fills in its four labels. Close
 * dismisses it, and if the toggle is ticked it first tells the session to reject linking. The OK
 * button sets static flags on RegisterScene and loads SceneRegister.
 */
using UnityEngine;

public class PanelLinkAccount : MonoBehaviour 
{ 
    public UILabel lblTitle;
    public UILabel lblMessage;
    public UILabel lblNote;
    public UILabel lblNotShowAgain;
    public UIToggle toggleCheck;

	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

    public void Close()
    {
        bool isChecked = toggleCheck.value;
        if(isChecked)
        {
            BemContext.GetInstance().session.RejectLinkAccount();
        }
        Destroy(gameObject);
    }

    public void SetContent(string title, string msg, string note, string notShowAgain)
    {
        lblTitle.text = title;
        lblMessage.text = msg;
        lblNote.text = note;
        lblNotShowAgain.text = notShowAgain;
    }

    public void ButtonOkToLinkClick()
    {
        // These static flags are set before the scene load so that SceneRegister can read them
        // once it starts.
        RegisterScene.mNavigateFrom = (int) RegisterScene.NAVIGATE_FROM_GAMES_SELECT;
        RegisterScene.mLinkToQuickAccount = true;

        Application.LoadLevel("SceneRegister");
    }
}
