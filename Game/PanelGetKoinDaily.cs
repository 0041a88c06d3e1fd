/*
 * Shows a code and accepts a key typed by the user. ButtonDone reports mission 8 as completed with
 * the trimmed key, then requests the mission list again and closes the panel. SetCode only writes
 * the label text.
 */
using UnityEngine;

public class PanelGetKoinDaily : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
    public void ButtonDone()
    {
        GameObject go = transform.Find("Content/TextInput/Label").gameObject;
        string key = go.GetComponent<UILabel>().text.Trim();
        BemContext.GetInstance().session.MissionCompleted(8, key);
        BemContext.GetInstance().session.GetMissonNewStyle();
        GameObject.Destroy(gameObject);
    }

    public void SetCode(string code)
    {
        GameObject go = transform.Find("Content/Sprite/LabelCode").gameObject;
        if (go != null)
        {
            go.GetComponent<UILabel>().text = code;
        }
    }

    public void ButtonCloseClick()
    {
        GameObject.Destroy(gameObject);
    }
}
