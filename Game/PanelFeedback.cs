/*
 * Collects feedback text and sends it through the session after a minimum-length check, then shows
 * a confirmation toast and closes the panel.
 */
using UnityEngine;

public class PanelFeedback : MonoBehaviour {

    public void ButtonCloseClick()
    {
        GameObject.Destroy(gameObject);
    }

    public void ButtonSendClick()
    {
        UIInput temp = transform.Find("Content/TextFeedback").GetComponent<UIInput>();
        string msg = temp.value;
        // Null text or text under 10 characters shows a toast, when a current scene exists, and
        // keeps the panel open so the user can edit it.
        if (msg == null || msg.Length < 10)
        {
            BaseScene currentScene = BemContext.GetInstance().mCurrentScence;
            if (currentScene != null)
            {
                currentScene.ShowToastMessage("Nội dung góp ý quá ngắn. Bạn hãy nhập ít nhất 10 kí tự");
            }
            return;
        }

        // The tag is added after the length check, so it does not count toward the 10-character
        // minimum.
        msg = "[unity - 3.9.9] " + msg;

        BemContext.GetInstance().session.SendFeedback(msg);

        BaseScene scene = BemContext.GetInstance().mCurrentScence;
        if (scene != null)
        {
            scene.ShowToastMessage("Đã gửi tin nhắn góp ý");
        }
        GameObject.Destroy(gameObject);
    }

}
