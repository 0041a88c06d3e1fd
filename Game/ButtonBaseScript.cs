/*
 * NGUI button behaviour that forwards clicks to a ButtonBaseCallback. It offers setters for
 * position, sprite, depth, background and the text of its Label and LabelKoin children. The enable
 * flag gates ButtonClick, and a SpriteFocus child, when present, is shown or hidden as a focus
 * marker.
 */
using UnityEngine;


public class ButtonBaseScript : MonoBehaviour { 
    public int buttonId = -1;
    public ButtonBaseCallback callback;

    public bool enable = true;

	public object mTag = null;
	
	// Use this for initialization
	void Start () {
		// Caches the optional SpriteFocus child and hides it. Until Start runs, SetFocus has no
		// effect because focus is still null.
		Transform obj = transform.Find("SpriteFocus");
		if(obj != null) 
		{
            focus = obj.gameObject;
			SetFocus(false);
        }
	}
	
	public void SetFocus(bool isFocus){
		if(focus != null)
		{
            if (isFocus)
            {
                focus.SetActive(true);
            }
            else
            {
                focus.SetActive(false);
			}
        }
    }
	
	// Update is called once per frame
	void Update () {
	}
	
	public void SetPostion(Vector2 vector)
	{
        gameObject.transform.localPosition = vector;
	}
	
	public void SetSprite(string strSprite)
	{
        UISprite temp = gameObject.GetComponent<UISprite>();
        if (temp != null)
        {
            temp.spriteName = strSprite;
        }
	}

    public void SetLabel(string strTitle)
    {
        GameObject tempLabel = transform.Find("Label").gameObject;
        if (tempLabel != null)
        {
            tempLabel.GetComponent<UILabel>().text = strTitle;
        }
    }

    public void SetKoin(string strTitle)
    {
        GameObject tempLabel = transform.Find("LabelKoin").gameObject;
        if (tempLabel != null)
        {
            tempLabel.GetComponent<UILabel>().text = strTitle;
        }
    }
	
	/// <summary>
	/// A disabled button ignores clicks; otherwise the callback receives this button's GameObject.
	/// </summary>
	public void ButtonClick()
	{
        if(!enable){
            return;
        }
        if (callback != null)
        {
            callback.callbackClick(gameObject);
		}
	}

    public void SetDepth(int depth)
    {
        UISprite temp = gameObject.GetComponent<UISprite>();
        if (temp != null)
        {
            temp.depth = depth;
        }
	}

    /// <summary>
    /// Besides gating ButtonClick, switches the sprite between two fixed sprite names.
    /// </summary>
    public void SetEnable(bool en)
    {
        enable = en;
        UISprite temp = gameObject.GetComponent<UISprite>();
        if (enable == true)
        {
            temp.spriteName = "btn_gamb_action";
        }
        else
        {
            temp.spriteName = "action_bgr_gray";
        }
    }

    public void SetBackground(string bgr)
    {
        UISprite temp = gameObject.GetComponent<UISprite>();
        temp.spriteName = bgr;
    }

	GameObject focus;
}
