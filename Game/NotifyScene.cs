/*
 * Lists server notifications and forum posts as clickable cells stacked vertically in a scroll
 * view, and starts mission actions. Start requests forum content, copies the context's server
 * messages and builds their cells. Forum pairs from the reply are then appended under those cells
 * using the same shared yPos. Clicking a cell either opens its content as a URL or shows a notify
 * box. Mission buttons map ids to loading a scene, reporting a store rating or opening the daily
 * panel.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Collections;
using bem.proto;

public class NotifyScene : BaseScene
{
    /// <summary>
    /// ButtonRateClick compares mission status with STATUS_DONE.
    /// </summary>
    private int STATUS_DONE = 1;
    private int STATUS_GONE = 2;
    private int STATUS_DO;
    /// <summary>
    /// These mission ids are matched in ButtonDoClick and ButtonRateClick.
    /// </summary>
    public const int MISSION_DAILY = 8;
    public const int MISSION_FACEBOOK = 6;
    public const int MISSION_RATE_STORE = 4;
    /// <summary>
    /// This is the position of the next cell. yPos drops by 148 per cell and is shared by Init and
    /// the forum event, so forum cells continue below the server messages.
    /// </summary>
    private float xPos = 0;
    private float yPos = 125;

    /// <summary>
    /// ButtonRateClick searches missions, and codedaily is passed to the daily mission panel.
    /// </summary>
    private List<Mission> missions = new List<Mission>();
    private List<GameObject> lstMissions = new List<GameObject>();
    private string codedaily = string.Empty;
    private CellMission.DoneClickDelegate calback;

    public List<ServerMessage> lstServerMsg = new List<ServerMessage>();
    private TableNotifyCellPool mCellPool = new TableNotifyCellPool();
    private int mNotifyId = -1;

    #region scene

    public override void Start()
    {
        base.Start();
        BemContext.GetInstance().session.getForum();
        // The list is taken from the context before Init turns it into cells; the forum reply is
        // handled later in OnDispatch.
        lstServerMsg = BemContext.GetInstance().lstServerMsg;
        Init();

        this.lstMissions = new List<GameObject>();
    }

    private void Init()
    {
        // If the scroll view is absent, no cells are created.
        GameObject goRoot = GameObject.Find("UI Root/AnchorCenter/Scroll View");

        if (goRoot == null)
        {
            return;
        }

        foreach (ServerMessage srvMsg in this.lstServerMsg)
        {
            UnityEngine.Object resObj = Resources.Load("CellNotify", typeof(UnityEngine.Object));

            // A failed load is only logged; the loop continues and still adds the child.
            if (resObj == null)
            {
                Debug.LogError("Null prefab");
            }

            GameObject goCellNotify = NGUITools.AddChild(goRoot, (GameObject)resObj);
            CellNotify cellNotifyScrip = goCellNotify.GetComponent<CellNotify>();

            cellNotifyScrip.SetMessage(srvMsg);
            cellNotifyScrip.SetPosition(new Vector2(xPos, yPos));

            yPos = yPos - 148;

            ButtonBaseScript script = goCellNotify.GetComponent<ButtonBaseScript>();
            // The callback receives the cell's GameObject, from which NotifyCellClick reads its
            // message.
            script.callback = new ButtonBaseCallback(NotifyCellClick);
        }
    }

    public void NotifyCellClick(GameObject goNotifyCell)
    {
        Debug.Log("------- Click on Notify");
        ServerMessage servMsg = goNotifyCell.GetComponent<CellNotify>().protoMsg;

        var title = servMsg.title;
        var content = servMsg.content;
        Debug.Log("================> title : " + title);
        // For forum entries, content holds a URL rather than text.
        if (servMsg.isShowForum)
        {
            Application.OpenURL(content);
        }
        else
        {
            this.ShowNotifyBox(servMsg.content, servMsg.title);
        }
    }

    protected override void OnKeyBack()
    {
        ShowLoadingBox();
        ButtonBackClick();
    }

    public void ButtonBackClick()
    {
        Application.LoadLevel("SceneGames");
    }

    #endregion

    #region event

    public override void OnDispatch(KEvent kEvent)
    {
        base.OnDispatch(kEvent);

        switch (kEvent.eventId)
        {
            case (BemConstants.EVENT_FORUM_CONTENT):
                var vt = (CommonVectorValue)kEvent.dataObject;
                var vl = vt.lstIntValue;
                var vs = vt.lstStringValue;
                // Strings come in title/content pairs, so 4 strings give 2 cells. The int list is
                // not read.
                for(var i= 0; i < vs.Count; i+=2)
                {
                    var title = vs[i];
                    var content = vs[i+1];
                    GameObject goRoot = GameObject.Find("UI Root/AnchorCenter/Scroll View");

                    if (goRoot == null)
                    {
                        // This returns from OnDispatch entirely, so any remaining pairs are
                        // dropped.
                        return;
                    }

                    UnityEngine.Object resObj = Resources.Load("CellNotify", typeof(UnityEngine.Object));

                    if (resObj == null)
                    {
                        Debug.LogError("Null prefab");
                    }
                    var goCellNotify = NGUITools.AddChild(goRoot, (GameObject)resObj);
                    CellNotify cellNotifyScrip = goCellNotify.GetComponent<CellNotify>();
                    cellNotifyScrip.SetMessage(new ServerMessage(title, content, true));
                    cellNotifyScrip.SetPosition(new Vector2(xPos, yPos));
                    cellNotifyScrip.setHideNew();
                    yPos = yPos - 148;

                    ButtonBaseScript script = goCellNotify.GetComponent<ButtonBaseScript>();
                    script.callback = new ButtonBaseCallback(NotifyCellClick);
                }
                break;
        }
    }

    #endregion

    #region implement local notification

    /// <summary>
    /// Nothing is created when UI Root is missing.
    /// </summary>
    protected void ShowNotifyBox(string message, string title)
    {
        UnityEngine.Object resObj = Resources.Load("PanelNotifyBox", typeof(UnityEngine.Object));
        GameObject goRoot = GameObject.Find("UI Root");

        if (goRoot == null)
        {
            return;
        }
        GameObject goNotifyBox = NGUITools.AddChild(goRoot, (GameObject)resObj);
        NotifyBoxScript notifyBoxScript = goNotifyBox.GetComponent<NotifyBoxScript>();

        notifyBoxScript.SetMessage(message);
        notifyBoxScript.SetTitle(title);
    }

    #endregion


    /// <summary>
    /// Ids other than the three mission constants are ignored.
    /// </summary>
    public void ButtonDoClick(int id)
    {
        switch (id)
        {
            case MISSION_FACEBOOK:
                Debug.Log("miss face");
                Application.LoadLevel("SceneFreeKoinFacebook");
                break;
            case MISSION_RATE_STORE:
                Debug.Log("miss rate");
                ButtonRateClick();
                break;
            case MISSION_DAILY:
                ShowPanelGetMission(this.codedaily);
                Debug.Log("miss daily");
                break;
        }
    }

    public void ButtonFacebookClick()
    {
        Application.LoadLevel("SceneFreeKoinFacebook");
    }

    public void ButtonKoinDailyClick()
    {
        ShowPanelGetMission(this.codedaily);
    }

    public void ButtonRateClick()
    {
        string url = string.Empty;
        // The URL comes from the rate-store mission. If that mission's status equals STATUS_DONE,
        // a toast is shown and nothing is sent to the server.
        foreach (Mission mis in missions)
        {
            if (mis.id == MISSION_RATE_STORE)
            {
                url = mis.action;
                if (mis.status == STATUS_DONE)
                {
                    // hoan thanh nv roi
                    ShowToastMessage("Nhiệm vụ đã được hoàn thành.");
                    return;
                }
            }
        }

        // Completion is reported first, then the link opens after the one-second delay in OpenUrl.
        // No link opens when no mission matched.
        BemContext.GetInstance().session.MissionCompleted(MISSION_RATE_STORE, string.Empty);

        if (!url.Equals(string.Empty))
        {
            StartCoroutine(OpenUrl(url));
        }
    }

    protected IEnumerator OpenUrl(string url)
    {
        yield return new WaitForSeconds(1);
        Application.OpenURL(url);
    }

    public void ShowPanelGetMission(string code)
    {
        // The panel's code is whatever string the caller passes; ButtonKoinDailyClick and
        // ButtonDoClick pass codedaily.
        UnityEngine.Object resObj = Resources.Load("PanelGetMission", typeof(UnityEngine.Object));
        GameObject goRoot = GameObject.Find("UI Root");

        if (goRoot == null)
        {
            return;
        }
        GameObject goPanelGetMission = NGUITools.AddChild(goRoot, (GameObject)resObj);
        PanelGetKoinDaily panelGetMissionScript = goPanelGetMission.GetComponent<PanelGetKoinDaily>();
        panelGetMissionScript.SetCode(code);
    }
}
