/*
 * Shows the top-rich ranking as a vertical scroll list of player cells. Start hooks the scroll
 * callbacks and requests the ranking. OnDispatch appends one cell per received user below those
 * already shown and loads avatars half a second later. ScrollUpdate hides cells outside a window
 * around the scroll position, ScrollStop loads avatars for active cells, and tapping a cell opens
 * a player info panel.
 */
using UnityEngine;
using bem.proto;

using System;
using System.Collections;
using System.Collections.Generic;

public class TopRichScene : BaseScene
{
    const float H_CELL = 100.0f;
    GameObject goScroll;
    UIScrollView uiScroll;
    private List<User> mListUser = new List<User>();
    public List<GameObject> lstGoUser = new List<GameObject>();
    public override void Start()
    {
        base.Start();
        goScroll = GameObject.Find("Scroll View");
        uiScroll = goScroll.GetComponent<UIScrollView>();
        uiScroll.mUpdateScrollCallback = ScrollUpdate;
        uiScroll.mScrollStopCallback = ScrollStop;
        // Must follow the callback setup, so that cells built from the reply are already tracked
        // by the scroll handlers.
        ReloadListTopRichUser();
    }

    /// <summary>
    /// Loads each active cell's avatar once; hidden cells are skipped until a later stop finds them
    /// active.
    /// </summary>
    public void ScrollStop()
    {
        foreach (GameObject goTable in lstGoUser)
        {
            if (goTable.activeSelf)
            {
                CellTopRich tableCell = goTable.GetComponent<CellTopRich>();
                if (!tableCell.mIsLoadAvtImage)
                {
                    tableCell.LoadAvatarImage();
                }
            }
        }
    }

    /// <summary>
    /// Same test with 100-unit rows: cell i spans i*100 - yScroll to that plus 100. With yScroll
    /// 250, cell 2 spans -50 to 50 and stays active, while cell 9 starts at 650, beyond 640, and is
    /// hidden.
    /// </summary>
    public void ScrollUpdate(float xScroll, float yScroll)
    {
        float height_screen = 640;
        float height_cell = H_CELL;
        float height_item = 0;
        int index = 0;
        float delta_height = yScroll;
        float toY;
        float fromY;
        foreach(GameObject go in lstGoUser)
        {
            // The first and last cells are left untouched.
            if (index != 0 && index < (lstGoUser.Count - 1))
            {
                toY = height_item + height_cell - delta_height;
                fromY = height_item - delta_height;
                // check item still outside screen or not
                if (toY < -100 || fromY > height_screen)
                {
                    go.SetActive(false);
                }
                else
                {
                    go.SetActive(true);
                }
            }
            height_item += height_cell;
            index++;
        }
    }

    /// <summary>
    /// Only the two lists are cleared here; cells already under Scroll View are not destroyed.
    /// </summary>
    public void ReloadListTopRichUser()
    {
        mListUser.Clear();
        lstGoUser.Clear();
        BemContext.GetInstance().session.RequestTopRich();
    }

    protected override void OnKeyBack()
    {
        ButtonBackClick();
    }

    public void ButtonBackClick()
    {
        Application.LoadLevel("SceneGames");
    }

    public override void OnDispatch(KEvent kEvent)
    {
        base.OnDispatch(kEvent);
        switch (kEvent.eventId)
        {
            // A finished table join goes to the poker tables scene for poker and to the general
            // tables scene otherwise.
            case (char)BemConstants.EVENT_JOIN_TABLE_DONE:
            {
                JoinTableResponse response = (JoinTableResponse)kEvent.dataObject;
                if (BemContext.GetInstance().currentGameCode.Equals("poker"))
                {
                    TablesPokerScene.DoJoinTable(response);
                }
                else
                {
                    TablesScene.DoJoinTable(response);
                }
                break;
            }
            case (char)BemConstants.EVENT_TOP_PLAYER_RECEIVED_2:
            {
                GameTopUser ugFrame = (GameTopUser)kEvent.dataObject;

                GameObject goScrollView = GameObject.Find("Scroll View");
                UIPanel uiPanel = goScrollView.GetComponent<UIPanel>();
                float heightPanel = uiPanel.GetViewSize().y;
                float FIX_POSTION = -68;
                // With a view 500 high: 250 - 50 - 68 = 132 is the first row's y.
                float topPanel = heightPanel / 2 - H_CELL / 2 + FIX_POSTION;
                // Appends below existing rows; with 5 users shown, the page starts at 132 - 500 =
                // -368.
                float yPlayer = topPanel - mListUser.Count * H_CELL;
                float xPlayer = 0;
                foreach (User user in ugFrame.lstUser)
                {
                    UnityEngine.Object prefabTableCell = Resources.Load("CellPlayerTopRich", typeof(UnityEngine.Object));
                    GameObject goTableCell = null;
                    goTableCell = NGUITools.AddChild(goScrollView, (GameObject)prefabTableCell);
                    CellTopRich topRichCell = goTableCell.GetComponent<CellTopRich>();
                    int cur_index = lstGoUser.Count;
                    topRichCell.SetUserGameInfo(user, cur_index);
                    topRichCell.SetPosition(new Vector2(xPlayer, yPlayer));
                    ButtonBaseScript btnBase = goTableCell.GetComponent<ButtonBaseScript>();
                    btnBase.callback = new ButtonBaseCallback(TableCellPlayerClick);
                    yPlayer = yPlayer - H_CELL;
                    lstGoUser.Add(goTableCell);
                }
                mListUser.AddRange(ugFrame.lstUser);
                // Starts the first avatar load half a second after the cells are built.
                StartCoroutine(DelayFirstLoadAvatar());
                break;
            }
            default:
                break;
        }
    }

    IEnumerator DelayFirstLoadAvatar()
    {
        yield return new WaitForSeconds(0.5f);
        ScrollStop();
    }

    /// <summary>
    /// Opens the info panel for the tapped cell's user, passing the cell's avatar texture and true;
    /// it returns early without a UI Root.
    /// </summary>
    public void TableCellPlayerClick(GameObject go)
    {
        CellTopRich cellTopRich = go.GetComponent<CellTopRich>();
        User protoUser = cellTopRich.protoUser;
        GameObject rootDialog = GameObject.Find("UI Root");
        if (rootDialog == null)
        {
            return;
        }
        UnityEngine.Object dialogPlayer = Resources.Load("PanelPlayerInfo", typeof(UnityEngine.Object));
        GameObject goDialogPlayer = NGUITools.AddChild(rootDialog, (GameObject)dialogPlayer);
        PanelPlayerInfo uiDialogPlayer = goDialogPlayer.GetComponent<PanelPlayerInfo>();
        uiDialogPlayer.SetPlayerInfo(protoUser, cellTopRich.mTextureAvt,true);
    }
}
