using UnityEngine;

/// <summary>
/// Help popup for the mini dice game; shows whatever text is passed in.
/// </summary>
public class PanelHelpTaiXiuMini : MonoBehaviour {
    public UILabel mLblHelp;
	// Use this for initialization
	void Start () {
        
	}

    public void SetTextHelp(string help)
    {
        mLblHelp.text = help;
    }
	// Update is called once per frame
	void Update () {
	
	}

    public void ButtonCloseClick()
    {
        GameObject.Destroy(gameObject);
    }
}
