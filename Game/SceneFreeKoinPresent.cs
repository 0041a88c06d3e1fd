/*
 * Shows a present screen whose content comes through three PlayerPrefs keys. Start reads a mission
 * id, a type id and an action string, lays out the panel through doSomething, then deletes the
 * keys so a later visit does not reuse them. The action is split into a title, a body and a code
 * line. The code line can be shared as plain text through an Android send intent, and the
 * exchange-card panel reports its result against the stored mission id.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class SceneFreeKoinPresent : BaseScene {

    public GameObject presentGo;
    public GameObject present_line;
    public UILabel present_headLbl;
    public UILabel present_bodyLbl;
    public UILabel present_attentionLbl;

    int idMission;
    string[] presentContent;
    /// <summary>
    /// Only id -12 does anything; other ids leave the panel as the scene built it. The action must
    /// hold at least three parts separated by "@@@", or the indexing throws.
    /// </summary>
    void doSomething(int id, string action) {
        switch (id)
        {
            case -12:
                presentContent = action.Split(new string[]{"@@@"}, StringSplitOptions.None);
                presentGo.SetActive(true);
                present_headLbl.text = presentContent[0];
                present_bodyLbl.text = presentContent[1];
                present_attentionLbl.text = presentContent[2];
                // Colliders are resized to the labels after their text is set and centered half a
                // height down, so each touch area follows its text size.
                present_bodyLbl.GetComponent<BoxCollider>().size = new Vector3(present_bodyLbl.width, present_bodyLbl.height);
                present_bodyLbl.GetComponent<BoxCollider>().center = new Vector3(0f, -present_bodyLbl.height / 2f);
                // The line sits 15 units below the body, and the attention label 15 below the
                // line: a body 100 high puts the line at y -115 and the attention label at y -130.
                present_line.transform.localPosition = new Vector3(0f, -present_bodyLbl.height - 15);
                present_attentionLbl.transform.localPosition = new Vector3(0f, present_line.transform.localPosition.y - 15);
                present_attentionLbl.GetComponent<BoxCollider>().size = new Vector3(present_attentionLbl.width, present_attentionLbl.height);
                present_attentionLbl.GetComponent<BoxCollider>().center = new Vector3(0f, -present_attentionLbl.height / 2f);
                break;

            default:
                break;
        }
    }
    public void backClick()
    {
        SceneManager.LoadScene("SceneFreeKoin");
    }

    public void presentExchangeCardClick()
    {
        showExchangeCard();
    }

    public void presentShareCode()
    {
        // presentContent stays null unless doSomething took the -12 branch, so this guard skips
        // sharing in that case.
        if (presentContent != null && presentContent.Length > 2)
        {
            shareText(presentContent[2]);
        }
    }
    void shareText(string msgNeedShare)
    {
        //Create intent for action send
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

        intentObject.Call<AndroidJavaObject>("setType", "text/plain");

        //put text and subject extra
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Weme");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"),
            msgNeedShare);

        //call createChooser method of activity class
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        // The intent is started directly, without wrapping it in a chooser.
        currentActivity.Call("startActivity", intentObject);
    }
    void showExchangeCard()
    {
        UnityEngine.Object toLoad = Resources.Load("PanelExchangeCardBox", typeof(UnityEngine.Object));
        if (toLoad == null)
        {
            Debug.LogError("Null prefab");
        }
        GameObject panel = NGUITools.AddChild(gameObject, (GameObject)toLoad);
        // The callback reports idMission, read in Start and 0 when the key was absent, together
        // with the panel's result as a string, then removes the panel.
        panel.GetComponent<PanelExchangeCard>().onComplete((data) =>
        {
            BemContext.GetInstance().session.MissionCompleted(idMission, data.ToString());
            Destroy(panel);
        });
    }
    // Use this for initialization
    public override void Start () {
        base.Start();

        idMission = PlayerPrefs.GetInt("SceneFreeKoinPresent#IdMission", 0);
        int id = PlayerPrefs.GetInt("SceneFreeKoinPresent#Id", 0);
        string action = PlayerPrefs.GetString("SceneFreeKoinPresent#Action", string.Empty);

        doSomething(id, action);

        PlayerPrefs.DeleteKey("SceneFreeKoinPresent#IdMission");
        PlayerPrefs.DeleteKey("SceneFreeKoinPresent#Id");
        PlayerPrefs.DeleteKey("SceneFreeKoinPresent#Action");
    }
}
