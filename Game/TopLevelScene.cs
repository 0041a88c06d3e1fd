/*
 * Builds the top-player screen: a row of game tabs above a vertical scroll list of player cells.
 * Choosing a tab destroys the current cells and asks the session for that game's ranking. The
 * reply arrives later through OnDispatch, which appends one cell per user and, half a second on,
 * loads avatars. During scrolling, ScrollPlayerUpdate hides cells far off screen, and
 * ScrollPlayerStop loads avatars only for the cells left active.
 */
using UnityEngine;
using bem.proto;
using System;
using System.Collections;
using System.Collections.Generic;

public class TopLevelScene : BaseScene
{
    /// <summary>
    /// Row height; cell placement in OnDispatch and the visibility test in ScrollPlayerUpdate both
    /// step by it.
    /// </summary>
    const float H_CELL = 106.0f;
    GameObject goScrollUser;
    UIScrollView uiScroll;
    private List<User> mListUser = new List<User>();
    private List<GameObject> mLstGoUser = new List<GameObject>();
    private List<GameObject> mLstBtnGame = new List<GameObject>();
    /// <summary>
    /// Millisecond time of the last accepted tab click; starting at 0 lets the first call, from
    /// InitScrollTab, pass the throttle.
    /// </summary>
    private long oldTimeTop = 0;
    public override void Start()
    {
        base.Start();
        goScrollUser = GameObject.Find("ScrollViewPlayer");
        UIScrollView scroll = goScrollUser.GetComponent<UIScrollView>();
        scroll.mUpdateScrollCallback = ScrollPlayerUpdate;
        scroll.mScrollStopCallback = ScrollPlayerStop;
        InitScrollTab();
    }

    public void InitScrollTab()
    {
        mLstBtnGame.Clear();
        GameObject goTabGame = GameObject.Find("ScrollViewGame");
        UIScrollView uiTabGame = goTabGame.GetComponent<UIScrollView>();
        float widthVie = uiTabGame.GetComponent<UIPanel>().width;
        // Fixed tab row height: 70 + 66 + 21 = 157.
        float yBtn = 70 + 66 + 21;
        Debug.Log("--- width scroll :" + widthVie);
        Debug.Log("--- y scroll :" + yBtn);
        // The first tab sits 52 units inside the panel's left edge, measured from the panel
        // centre. For a 1000-wide panel it lands at -448. Each enabled game moves the next tab 92
        // units right, so disabled games leave no gap.
        float xBtn = -widthVie / 2 + 40 + 12;
        if (!RallatorUtil.DisableGame("baucua"))
        {
            AddGameButton("tab_baucua", "tab_baucua_hv", xBtn, yBtn, "baucua");
            xBtn += 92;
        }
        if (!RallatorUtil.DisableGame("xito"))
        {
            AddGameButton("tab_xito", "tab_xito_hv", xBtn, yBtn, "xito");
            xBtn += 92;
        }
        if (!RallatorUtil.DisableGame("tienlenmn"))
        {
            AddGameButton("tab_tlmn", "tab_tlmn_2", xBtn, yBtn, "tienlenmn");
            xBtn += 92;
        }
        if (!RallatorUtil.DisableGame("tienlenmndc"))
        {
            AddGameButton("tab_tl_demla", "tab_tl_demla_2", xBtn, yBtn, "tienlenmndc");
            xBtn += 92;
        }
        if (!RallatorUtil.DisableGame("bacaychuong"))
        {
            AddGameButton("tab_bacay_9", "tab_bacay_9_2", xBtn, yBtn, "bacaychuong");
            xBtn += 92;
        }
        if (!RallatorUtil.DisableGame("phom"))
        {
            AddGameButton("tab_phom", "tab_phom_2", xBtn, yBtn, "phom");
            xBtn += 92;
        }
        if (!RallatorUtil.DisableGame("lieng"))
        {
            AddGameButton("tab_lieng", "tab_lieng_2", xBtn, yBtn, "lieng");
            xBtn += 92;
        }
        if (!RallatorUtil.DisableGame("bacay"))
        {
            AddGameButton("tab_bacay", "tab_bacay_2", xBtn, yBtn, "bacay");
            xBtn += 92;
        }
        if (!RallatorUtil.DisableGame("sam"))
        {
            AddGameButton("tab_sam", "tab_sam_2", xBtn, yBtn, "sam");
            xBtn += 92;
        }
        if (!RallatorUtil.DisableGame("bing"))
        {
            AddGameButton("tab_maubinh", "tab_maubinh_2", xBtn, yBtn, "bing");
            xBtn += 92;
        }
        if (!RallatorUtil.DisableGame("xocdia"))
        {
            AddGameButton("tab_xocdia", "tab_xocdia_2", xBtn, yBtn, "xocdia");
            xBtn += 92;
        }
        if (!RallatorUtil.DisableGame("poker"))
        {
            AddGameButton("tab_poker", "tab_poker_2", xBtn, yBtn, "poker");
            xBtn += 92;
        }
        if (!RallatorUtil.DisableGame("taixiu"))
        {
            AddGameButton("tab_taixiu", "tab_taixiu_2", xBtn, yBtn, "taixiu");
            xBtn += 92;
        }
        // Selects baucua and requests its ranking. If baucua is disabled, no button matches, so
        // every button is switched off and the baucua request is still sent.
        ButtonGameClick("baucua");
    }

    private void AddGameButton(String spriteOn, String spriteOff, float xBtn, float yBtn, String gameCode)
    {
        // Each button is parented to ScrollViewGame and kept in mLstBtnGame, so a click can switch
        // every tab on or off.
        UnityEngine.Object prefabButton = Resources.Load("ButtonToggle", typeof(UnityEngine.Object));
        GameObject goBtnGame = null;
        ButtonToggle uiBtnGame = null;
        GameObject gridTabGame = GameObject.Find("ScrollViewGame");
        goBtnGame = NGUITools.AddChild(gridTabGame, (GameObject)prefabButton);
        uiBtnGame = goBtnGame.GetComponent<ButtonToggle>();
        uiBtnGame.SetSprite(spriteOn, spriteOff, ButtonGameClick, gameCode);
        uiBtnGame.SetPostion(new Vector2(xBtn, yBtn));
        mLstBtnGame.Add(goBtnGame);
    }

    private void ButtonGameClick(object tag)
    {
        long now = System.DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
        // Clicks within 5000 ms of the last accepted one only show a toast. For example, after an
        // accepted click at 10,000 ms, a click at 14,000 is refused and one at 15,001 is accepted.
        if((now - oldTimeTop) > 5000)
        {
            String gameCode = (String)tag;
            Debug.Log("---- Click on: " + now);
            foreach (GameObject goGame in mLstBtnGame)
            {
                ButtonToggle btn = goGame.GetComponent<ButtonToggle>();
                String btnGame = (String)btn.mTag;
                if (gameCode == btnGame)
                {
                    btn.SetOn();
                }
                else
                {
                    btn.SetOff();
                }
            }
            RequestListTopLevel(gameCode);
            // Stamped only on acceptance, so refused clicks do not extend the wait.
            oldTimeTop = now;
        }else{
            ShowToastMessage("Chờ 5s để thao tác lại!");
        }

    }

    /// <summary>
    /// Loads avatars only for active cells that have not loaded one yet, so hidden cells request no
    /// images and no cell loads twice.
    /// </summary>
    public void ScrollPlayerStop()
    {
        foreach (GameObject goTable in mLstGoUser)
        {
            if (goTable.activeSelf)
            {
                CellTopLevel tableCell = goTable.GetComponent<CellTopLevel>();
                if (!tableCell.mIsLoadAvtImage)
                {
                    tableCell.LoadAvatarImage();
                }
            }
        }
    }

    /// <summary>
    /// Cell i spans fromY = i*106 - yScroll to toY = fromY + 106. It is hidden when toY is below
    /// -100 or fromY is above 640. With yScroll 300, cell 3 spans 18 to 124 and stays active, while
    /// cell 10 starts at 760 and is hidden.
    /// </summary>
    public void ScrollPlayerUpdate(float xScroll, float yScroll)
    {
        float height_screen = 640;
        float height_cell = H_CELL;
        float height_item = 0;
        int index = 0;
        float delta_height = yScroll;
        float toY;
        float fromY;
        foreach (GameObject go in mLstGoUser)
        {
            // The first and last cells are never toggled and keep their current state.
            if (index != 0 && index < (mLstGoUser.Count - 1))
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
            // Advances for every cell, including the skipped first and last, so each offset
            // matches the cell's index.
            height_item += height_cell;
            index++;
        }
    }

    public void RequestListTopLevel(String gameCode)
    {
        GameObject goScrollView = GameObject.Find("ScrollViewPlayer");
        foreach (Transform uiTransform in goScrollView.transform)
        {
            // Unity defers Destroy to the end of the frame, so removing children does not disturb
            // this loop.
            Destroy(uiTransform.gameObject);
        }
        mListUser.Clear();
        mLstGoUser.Clear();
        BemContext.GetInstance().session.RequestTopLevel(gameCode);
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
            // A finished table join goes to the poker tables scene when the current game is poker,
            // and to the general tables scene otherwise.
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
                
                GameObject goScrollView = GameObject.Find("ScrollViewPlayer");
                UIPanel uiPanel = goScrollView.GetComponent<UIPanel>();
                float heightPanel = uiPanel.GetViewSize().y;
                float FIX_POSTION = -109;
                // Top y of the first row is half the view height, minus half a row, minus 109. A
                // view 500 high gives 250 - 53 - 109 = 88.
                float topPanel = heightPanel / 2 - H_CELL / 2 + FIX_POSTION;
                // Starts below the rows already shown: with 10 users listed, the page begins at 88
                // - 1060 = -972, then drops 106 per user.
                float yPlayer = topPanel - mListUser.Count * H_CELL;
                float xPlayer = 0;
                foreach (User user in ugFrame.lstUser)
                {
                    UnityEngine.Object prefabTableCell = Resources.Load("CellPlayerTopLevel", typeof(UnityEngine.Object));
                    GameObject goTableCell = null;
                    goTableCell = NGUITools.AddChild(goScrollView, (GameObject)prefabTableCell);
                    CellTopLevel topRichCell = goTableCell.GetComponent<CellTopLevel>();
                    int cur_index = mLstGoUser.Count;
                    topRichCell.SetUserGameInfo(user, cur_index);
                    topRichCell.SetPosition(new Vector2(xPlayer, yPlayer));
                    ButtonBaseScript btnBase = goTableCell.GetComponent<ButtonBaseScript>();
                    btnBase.callback = new ButtonBaseCallback(TableCellPlayerClick);
                    yPlayer = yPlayer - H_CELL;
                    mLstGoUser.Add(goTableCell);
                }
                // Updated only after the loop, so the whole page is positioned from the count
                // taken before it.
                mListUser.AddRange(ugFrame.lstUser);
                // Gives new cells their first avatars without waiting for a scroll to stop.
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
        ScrollPlayerStop();
    }

    /// <summary>
    /// Opens the info panel under UI Root, reusing the avatar texture the cell already holds;
    /// nothing happens when UI Root is absent.
    /// </summary>
    public void TableCellPlayerClick(GameObject go)
    {
        CellTopLevel cellTopLevel = go.GetComponent<CellTopLevel>();
        User protoUser = cellTopLevel.protoUser;
        GameObject rootDialog = GameObject.Find("UI Root");
        if (rootDialog == null)
        {
            return;
        }
        UnityEngine.Object dialogPlayer = Resources.Load("PanelPlayerInfo", typeof(UnityEngine.Object));
        GameObject goDialogPlayer = NGUITools.AddChild(rootDialog, (GameObject)dialogPlayer);
        PanelPlayerInfo uiDialogPlayer = goDialogPlayer.GetComponent<PanelPlayerInfo>();
        uiDialogPlayer.SetPlayerInfo(protoUser, cellTopLevel.mTextureAvt,true);
    }
}
