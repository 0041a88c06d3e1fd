/*
 * Shows a home menu popup with badge counts for events, coin transfers and news, and turns each
 * button press into an integer id passed to a delegate the caller supplies. The caller sets
 * callback before any click. The menu destroys itself after reporting, and OutsideClick closes it
 * without reporting anything. The three badge objects are public fields, and each must have a
 * child named Label for its count.
 */
using UnityEngine;

public class PanelHomeMenu : MonoBehaviour {

    /// <summary>
    /// menuId receives one of the BUTTON_ constants below.
    /// </summary>
    public delegate void HomeMenuClickDelegate(int menuId);

    public GameObject mGoNotifyTranfer;
    public GameObject mGoNotifyNews;
    public GameObject mGoNotifyEvent;
    
    /// <summary>
    /// Each id is sent by exactly one button handler, so changing a value changes what the callback
    /// receives for that button.
    /// </summary>
    public const int BUTTON_FORUM = 1;
    public const int BUTTON_HELP = 2;
    public const int BUTTON_FEEDBACK = 3;
    public const int BUTTON_MISSION = 4;
    public const int BUTTON_NOTIFY = 5;
    public const int BUTTON_KOIN_TRANSFER = 6;
    
    /// <summary>
    /// If this stays null, button clicks still close the menu but report nothing.
    /// </summary>
    public HomeMenuClickDelegate callback;

	/// <summary>
	/// Badge counts are read once when the menu opens; a zero count hides its badge and no later
	/// change updates it.
	/// </summary>
	void Start () {

        if (BemContext.GetInstance().numberNotifyEvent > 0)
        {
            // The count is written as plain text into the badge's Label child; for example, 3
            // pending events display as "3".
            UILabel lblNotifyEvent = mGoNotifyEvent.transform.Find("Label").GetComponent<UILabel>();
            lblNotifyEvent.text = "" + BemContext.GetInstance().numberNotifyEvent;
        }
        else
        {
            mGoNotifyEvent.SetActive(false);
        }

        if (BemContext.GetInstance().numberNotifyTransfer > 0)
        {
            UILabel lblNotifyTransfer = mGoNotifyTranfer.transform.Find("Label").GetComponent<UILabel>();
            lblNotifyTransfer.text = "" + BemContext.GetInstance().numberNotifyTransfer;
        }
        else
        {
            mGoNotifyTranfer.SetActive(false);
        }

        // The news badge counts stored server messages rather than a separate counter.
        int numNotifyNews  = BemContext.GetInstance().lstServerMsg.Count;
        if (numNotifyNews > 0)
        {
            UILabel lblNotifyNews = mGoNotifyNews.transform.Find("Label").GetComponent<UILabel>();
            lblNotifyNews.text = "" + numNotifyNews;
        }
        else
        {
            mGoNotifyNews.SetActive(false);
        }
	}
	
	void Update () {
	
	}

    /// <summary>
    /// Closes the menu without invoking the callback, so the caller is not told about a dismissal.
    /// </summary>
    public void OutsideClick()
    {
        GameObject.Destroy(gameObject);
    }
    /// <summary>
    /// Every menu button reports its id to the callback, if one is set, and then always closes the
    /// menu.
    /// </summary>
    public void ButtonHelpClick()
    {
        if (callback != null)
        {
            callback(BUTTON_HELP);
        }
        GameObject.Destroy(gameObject);
    }

    public void ButtonNotifyClick()
    {
        if (callback != null)
        {
            callback(BUTTON_NOTIFY);
        }
        GameObject.Destroy(gameObject);
    }

    public void ButtonForumClick()
    {
        if (callback != null)
        {
            callback(BUTTON_FORUM);
        }
        GameObject.Destroy(gameObject);
    }
    public void ButtonKoinTranserClick()
    {
        if (callback != null)
        {
            callback(BUTTON_KOIN_TRANSFER);
        }
        GameObject.Destroy(gameObject);
    }
    public void ButtonFeedbackClick()
    {
        if (callback != null)
        {
            callback(BUTTON_FEEDBACK);
        }
        GameObject.Destroy(gameObject);
    }
    public void ButtonMissionClick()
    {
        if (callback != null)
        {
            callback(BUTTON_MISSION);
        }
        GameObject.Destroy(gameObject);
    }

}
