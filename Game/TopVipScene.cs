/*
 * Shows the VIP ranking in a vertical scroll list of player cells. Start hooks the scroll
 * callbacks, then ReloadListTopRichUser clears the lists and asks the session for the VIP ranking.
 * Each reply reaching OnDispatch appends one CellPlayerTopVip cell per user below those already
 * present. Cells are hidden by ScrollUpdate as they leave a window around the scroll offset.
 * ScrollStop, and a coroutine half a second after each page, loads avatars for the active cells.
 */
using UnityEngine;
using bem.proto;
using System;
using System.Collections;
using System.Collections.Generic;

public class TopVipScene : BaseScene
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
        // Requests the VIP ranking; the cells are built later, when OnDispatch receives the reply.
        ReloadListTopRichUser();
    }

    /// <summary>
    /// Active cells whose avatar is not yet loaded start loading it; the flag stops repeat loads.
    /// </summary>
    public void ScrollStop()
    {
        foreach (GameObject goTable in lstGoUser)
        {
            if (goTable.activeSelf)
            {
                CellTopVip tableCell = goTable.GetComponent<CellTopVip>();
                if (!tableCell.mIsLoadAvtImage)
                {
                    tableCell.LoadAvatarImage();
                }
            }
        }
    }

    /// <summary>
    /// Cell i is hidden when i*100 + 100 - yScroll is below -100 or i*100 - yScroll is above 640.
    /// With yScroll 0, cells 0 to 6 are active (cell 6 starts at 600) and cell 7 is hidden (starts
    /// at 700).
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
        foreach (GameObject go in lstGoUser)
        {
            // The first and last cells are skipped and never hidden or shown here.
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
    /// Clears both lists before the request, so the next reply lays out from the top row.
    /// </summary>
    public void ReloadListTopRichUser()
    {
        mListUser.Clear();
        lstGoUser.Clear();
        BemContext.GetInstance().session.RequestTopVip();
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
            // Routes a finished table join to the poker tables scene for poker and to the general
            // tables scene for any other game.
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
                // First row y = view height / 2 - 50 - 68; a view 640 high gives 320 - 118 = 202.
                float topPanel = heightPanel / 2 - H_CELL / 2 + FIX_POSTION;
                // Pages stack: with 20 users shown, the new page starts at 202 - 2000 = -1798.
                float yPlayer = topPanel - mListUser.Count * H_CELL;
                float xPlayer = 0;
                foreach (User user in ugFrame.lstUser)
                {
                    UnityEngine.Object prefabTableCell = Resources.Load("CellPlayerTopVip", typeof(UnityEngine.Object));
                    GameObject goTableCell = null;
                    goTableCell = NGUITools.AddChild(goScrollView, (GameObject)prefabTableCell);
                    CellTopVip topRichCell = goTableCell.GetComponent<CellTopVip>();
                    int cur_index = lstGoUser.Count;
                    topRichCell.SetUserGameInfo(user, cur_index);
                    topRichCell.SetPosition(new Vector2(xPlayer, yPlayer));
                    ButtonBaseScript btnBase = goTableCell.GetComponent<ButtonBaseScript>();
                    btnBase.callback = new ButtonBaseCallback(TableCellPlayerClick);
                    yPlayer = yPlayer - H_CELL;
                    // The cell's index passed above equals its position in this list, the order
                    // ScrollUpdate walks.
                    lstGoUser.Add(goTableCell);
                }
                mListUser.AddRange(ugFrame.lstUser);
                // Avatars for the new cells load half a second later, without a scroll stop.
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
    /// Opens the info panel for the tapped cell's user with the cell's avatar texture, passing
    /// false as the last argument; it does nothing without a UI Root.
    /// </summary>
    public void TableCellPlayerClick(GameObject go)
    {
        CellTopVip cellTopRich = go.GetComponent<CellTopVip>();
        User protoUser = cellTopRich.protoUser;
        GameObject rootDialog = GameObject.Find("UI Root");
        if (rootDialog == null)
        {
            return;
        }
        UnityEngine.Object dialogPlayer = Resources.Load("PanelPlayerInfo", typeof(UnityEngine.Object));
        GameObject goDialogPlayer = NGUITools.AddChild(rootDialog, (GameObject)dialogPlayer);
        PanelPlayerInfo uiDialogPlayer = goDialogPlayer.GetComponent<PanelPlayerInfo>();
        uiDialogPlayer.SetPlayerInfo(protoUser, cellTopRich.mTextureAvt, false);
    }
}
