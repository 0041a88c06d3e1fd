/*
 * Update prompt: initData sets the message and URL, accepting opens the URL, and closing an
 * optional update makes two session requests and loads the games scene.
 */
using UnityEngine;

public class PanelUpdate : MonoBehaviour {

    public string url;
    public bool isForce;
    public UILabel lmessage;

    public void initData(string message, string url, bool isForce) {
        this.url = url;
        this.isForce = isForce;
        lmessage.text = message;
    }

    public void aceptUpdate() {
        Application.OpenURL(url);
    }

    public void onClose() {
        Destroy(this.gameObject);
        // With a forced update, closing only removes the panel.
        if (!isForce) {
            BemContext.GetInstance().session.GetLstBlind();
            BemContext.GetInstance().session.GetBitInfo();

            Application.LoadLevel("SceneGames");
        }
    }

    void Start () {
    
    }

    void Update () {
    
    }
}
