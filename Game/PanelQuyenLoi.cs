/*
 * Shows the htmlQuyenloi text from BemContext in a TextAreaScript when the panel starts, and
 * destroys itself on close. SetMessage does nothing if mGoTextArea is not assigned.
 */
using UnityEngine;

public class PanelQuyenLoi : MonoBehaviour
{
    public GameObject mGoTextArea;

    // Use this for initialization
    void Start()
    {
        SetMessage(BemContext.GetInstance().htmlQuyenloi);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void CloseMessageBox()
    {
        Destroy(gameObject);
    }

    public void SetMessage(string content)
    {
        if (mGoTextArea != null)
        {
            mGoTextArea.GetComponent<TextAreaScript>().SetContent(content);
        }
    }

}
