/*
 * Shows help text, resizes the label's collider to its height, and moves the group below it down
 * by that height. Empty text hides the label and leaves the group where it is. OutsideClick closes
 * the panel.
 */
using UnityEngine;

public class PanelHelpMb : MonoBehaviour {

    public UILabel mLblHelp;
    public GameObject mGroupChi;

	// Use this for initialization
	void Start () {
	
	}

    public void SetTextHelp(string strHelp)
    {
        float h = 0;
        mLblHelp.text = strHelp;
        if (strHelp == string.Empty)
        {
            mLblHelp.gameObject.SetActive(false);
            h = 0;
        }
        else
        {
            // For a label 120 high, the collider becomes 120 tall and is centred at y -60.
            h = mLblHelp.height;
            BoxCollider collider = mLblHelp.gameObject.GetComponent<BoxCollider>();
            Vector3 size = collider.size;
            size.y = h;
            collider.size = size;

            Vector3 center = collider.center;
            center.y = -h / 2;
            collider.center = center;


        }


        Debug.Log ("---- H Text:" + h);
        Vector2 v = mGroupChi.transform.localPosition;
        // The shift is relative, so each call moves the group down again by the new height.
        v.y -= h;
        mGroupChi.transform.localPosition = v;
    }

    public void OutsideClick()
    {
        GameObject.Destroy(gameObject);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
