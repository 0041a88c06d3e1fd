/*
 * Base scene for card and betting game tables. `Start` sizes the table sprite to the screen and
 * hides the jackpot button, then asks the server for jackpot status. The menu button and the back
 * key open an in-game menu prefab chosen by the current game code, and the menu reports presses
 * back to `ButtonInGameMenuClick` as numeric ids. Those ids either send session requests, open
 * popups or go through leave-table handling. `OnDispatch` unpacks server event payloads, mostly
 * `CommonVectorValue` lists read by fixed index, into popups and jackpot button state. Subclasses
 * supply chat sending, leaving the table and balance updates.
 */
using System.Collections.Generic;
using bem.proto;
using UnityEngine;

/* Tất cả mọi game đều kế thừa từ class này */

public abstract class GambCommon : BaseScene
{
    /// <summary>
    /// Quick-chat lines handed to `PanelChat`. `ShowChatInput` appends six defaults the first time,
    /// so a subclass may add its own lines before or after.
    /// </summary>
    protected List<string> mLstDefaultChat = new List<string>();
    [HideInInspector]
    public bool mRegToLeaveTable = false;
    [HideInInspector]
    public bool mNeedToRegisterLeaveTable = false;
    /// <summary>
    /// Set in `Start` by scene lookup and stays null if the scene has no `ButtonJackpot`. The
    /// jackpot status handler uses it without a null check.
    /// </summary>
    private GameObject mGoButtonJackpot;
    private GameObject mGoButtonStandUp;

    public override void Start()
    {
        // `base.Start` runs first so `BaseScene` setup is done before this scene's UI work. The
        // table name is cleared until `EVENT_TABLE_NAME_SET` supplies one.
        base.Start();
        SetTableName(string.Empty);

        // SET KICH THUOC BAN LA
        GameObject tableGo = GameObject.Find("SpriteTable");
        if (tableGo != null)
        {
            UISprite tableSprite = tableGo.GetComponent<UISprite>();
            float defaultTableWidth = 780; //Kich thuoc ban la mac dinh
            // Screen width in units of a 640-tall reference, compared with a 960 reference width.
            // For example, a 16:9 aspect gives 1137.8 and a factor of 1.185, clamped to 1.1, so
            // the table is 858 wide. At 4:3 the factor is 0.889, clamped to 0.9, giving 702. At
            // 3:2 it is exactly 1.0, so the width stays 780.
            float widthScreen = 640 * UICamera.mainCamera.aspect;
            float scaleFactor = widthScreen / 960.0f;

            if (scaleFactor > 1.1f)
                scaleFactor = 1.1f;
            if (scaleFactor < 0.9f)
                scaleFactor = 0.9f;

            float tableWidth = defaultTableWidth * scaleFactor;
            // The cast truncates toward zero, so 857.9 would become 857.
            tableSprite.width = (int)tableWidth;
        }

        int topupType = CommonPreference.GetInstance().GetTopupType();
        mGoButtonJackpot = GameObject.Find("ButtonJackpot");
        if (mGoButtonJackpot != null)
        {
            ButtonJackpot buttonJackpot = mGoButtonJackpot.GetComponent<ButtonJackpot>();
            // The button starts hidden. Only the jackpot status event below shows it again.
            buttonJackpot.Hide();
            // Kiểm tra có phiên Jackpot hiện đang chạy hay không, vì chỉ có nút Jackpot chỉ hiện trên bàn nên lệnh ở đây
            BemContext.GetInstance().session.JackpotGetStatus(BemContext.GetInstance().currentGameCode);
        }
        // Looked up by name and null when the scene has no such object.
        mGoButtonStandUp = GameObject.Find("ButtonStandUp");
    }

    public void SetStandUpVisibility(bool show)
    {
        mGoButtonStandUp.SetActive(false);
    }

    /// <summary>
    /// Opens the generic in-game menu under `PanelPopup/AnchorLeft` and does nothing when that
    /// anchor is missing. Each call adds a new instance. The callback receives the id of the
    /// pressed menu button, and the panel is told the current leave registration so its back button
    /// matches.
    /// </summary>
    public void ShowInGameMenu(PanelInGameMenu.MenuClickDelegate callback)
    {
        Debug.Log("------- Show in game menu common");
        GameObject anchorLeft = GameObject.Find("PanelPopup/AnchorLeft");
        if (anchorLeft == null)
        {
            return;
        }

        Object loadObj = Resources.Load("PanelInGameMenu", typeof(Object));
        GameObject goPanel = NGUITools.AddChild(anchorLeft, (GameObject)loadObj);
        PanelInGameMenu panelInGame = goPanel.GetComponent<PanelInGameMenu>();
        panelInGame.callback = callback;
        panelInGame.SetButtonBackOnRegToLeave(mRegToLeaveTable);
    }

    // poker xito
    public void ShowInGameXitoMenu(PanelInGamePokerMenu.MenuPokerClickDelegate callback, bool checkLeaveTable)
    {
        // Same flow as the generic menu but with the xito prefab. The leave registration state
        // comes from the caller rather than the field.
        Debug.Log("------- Show in game menu xito");
        GameObject anchorLeft = GameObject.Find("PanelPopup/AnchorLeft");
        if (anchorLeft == null)
        {
            return;
        }

        Object loadObj = Resources.Load("PanelInGameXitoMenu", typeof(Object));
        GameObject goPanel = NGUITools.AddChild(anchorLeft, (GameObject)loadObj);
        PanelInGamePokerMenu panelInGame = goPanel.GetComponent<PanelInGamePokerMenu>();
        panelInGame.callback = callback;
        panelInGame.SetButtonBackOnRegToLeaves(checkLeaveTable);
    }

    /// <summary>
    /// Poker menu under the same anchor. Unlike the other variants it is given no leave
    /// registration state.
    /// </summary>
    public void ShowInGamePokerMenu(PanelInGamePokerMenu.MenuPokerClickDelegate callback)
    {
        Debug.Log("------- Show in game menu poker");
        GameObject anchorLeft = GameObject.Find("PanelPopup/AnchorLeft");
        if (anchorLeft == null)
        {
            return;
        }

        Object loadObj = Resources.Load("PanelInGamePokerMenu", typeof(Object));
        GameObject goPanel = NGUITools.AddChild(anchorLeft, (GameObject)loadObj);
        PanelInGamePokerMenu panelInGame = goPanel.GetComponent<PanelInGamePokerMenu>();
        panelInGame.callback = callback;
    }

    /// <summary>
    /// Bau cua menu. The caller passes the leave registration state, as with xito.
    /// </summary>
    public void ShowInGameBaucuaMenu(PanelInGameBaucuaMenu.MenuBaucuaClickDelegate callback, bool checkLeaveTable)
    {
        Debug.Log("------- Show in game menu baucua");
        GameObject anchorLeft = GameObject.Find("PanelPopup/AnchorLeft");
        if (anchorLeft == null)
        {
            return;
        }

        Object loadObj = Resources.Load("PanelInGameBaucuaMenu", typeof(Object));
        GameObject goPanel = NGUITools.AddChild(anchorLeft, (GameObject)loadObj);
        PanelInGameBaucuaMenu panelInGame = goPanel.GetComponent<PanelInGameBaucuaMenu>();
        panelInGame.callback = callback;
        panelInGame.SetButtonBackOnRegToLeaves(checkLeaveTable);
    }

    /// <summary>
    /// Xoc dia menu, built the same way as the bau cua one.
    /// </summary>
    public void ShowInGameXocDiaMenu(PanelInGameXocDiaMenu.MenuXocdiaClickDelegate callback, bool checkLeaveTable)
    {
        Debug.Log("------- Show in game menu xocdia");
        GameObject anchorLeft = GameObject.Find("PanelPopup/AnchorLeft");
        if (anchorLeft == null)
        {
            return;
        }

        Object loadObj = Resources.Load("PanelInGameXocDiaMenu", typeof(Object));
        GameObject goPanel = NGUITools.AddChild(anchorLeft, (GameObject)loadObj);
        PanelInGameXocDiaMenu panelInGame = goPanel.GetComponent<PanelInGameXocDiaMenu>();
        panelInGame.callback = callback;
        panelInGame.SetButtonBackOnRegToLeaves(checkLeaveTable);
    }

    /// <summary>
    /// Finds the label by name on every call, so it works after scene reloads, and silently skips
    /// scenes without `LabelTableInfo`.
    /// </summary>
    protected void SetTableInfo(string tableInfo)
    {
        GameObject goLabelTableInfo = GameObject.Find("LabelTableInfo");
        if (goLabelTableInfo == null)
        {
            return;
        }

        UILabel labelTableInfo = goLabelTableInfo.GetComponent<UILabel>();
        labelTableInfo.text = tableInfo;
    }

    /// <summary>
    /// Same lookup pattern as `SetTableInfo`. `Start` calls it with an empty string and the table
    /// name event calls it with the server value.
    /// </summary>
    protected void SetTableName(string tableName)
    {
        GameObject goLabelTableName = GameObject.Find("LabelTableName");
        if (goLabelTableName == null)
        {
            return;
        }

        UILabel labelTableName = goLabelTableName.GetComponent<UILabel>();
        labelTableName.text = tableName;
    }

    /// <summary>
    /// Min/max overload with the default title. It only forwards to the titled version.
    /// </summary>
    protected void ShowPanelSetBlind(long min, long max, PanelKoinSlider.KoinSelectDelegate callback)
    {
        ShowPanelSetBlind("Đặt cược", min, max, callback);
    }

    /// <summary>
    /// Adds a `PanelSetBlind` instance under `UI Root`, configured as a min-to-max slider. The
    /// chosen amount reaches the caller through the callback, and nothing opens if `UI Root` is
    /// absent.
    /// </summary>
    protected void ShowPanelSetBlind(string strTitle, long min, long max, PanelKoinSlider.KoinSelectDelegate callback)
    {
        GameObject ui = GameObject.Find("UI Root");
        if (ui == null)
        {
            return;
        }

        Object loadObj = Resources.Load("PanelSetBlind", typeof(Object));
        GameObject goSetBlind = NGUITools.AddChild(ui, (GameObject)loadObj);
        PanelKoinSlider panel = goSetBlind.GetComponent<PanelKoinSlider>();
        panel.SetSliderMinMax(strTitle, min, max, callback);
    }

    /// <summary>
    /// Same panel as the min/max version, but the slider is limited to the given list of values.
    /// </summary>
    protected void ShowPanelSetBlind(string strTitle, List<long> lstFixedValue,
        PanelKoinSlider.KoinSelectDelegate callback)
    {
        GameObject ui = GameObject.Find("UI Root");
        if (ui == null)
        {
            return;
        }

        Object loadObj = Resources.Load("PanelSetBlind", typeof(Object));
        GameObject goSetBlind = NGUITools.AddChild(ui, (GameObject)loadObj);
        PanelKoinSlider panel = goSetBlind.GetComponent<PanelKoinSlider>();
        panel.SetSliderFixedValue(strTitle, lstFixedValue, callback);
    }

    /// <summary>
    /// Fixed-value overload with the default title.
    /// </summary>
    protected void ShowPanelSetBlind(List<long> lstFixedValue, PanelKoinSlider.KoinSelectDelegate callback)
    {
        ShowPanelSetBlind("Đặt cược", lstFixedValue, callback);
    }

    /// <summary>
    /// The six default lines are appended only when they are not already in mLstDefaultChat.
    /// </summary>
    public virtual void ShowChatInput()
    {
        if (!mLstDefaultChat.Contains("Chào mọi người!"))
        {
        mLstDefaultChat.Add("Chào mọi người!");
        mLstDefaultChat.Add("Kết bạn chơi cùng nhé!");
        mLstDefaultChat.Add("Tưởng thế nào!");
        mLstDefaultChat.Add("Nhanh đi đợi dài cả cổ!");
        mLstDefaultChat.Add("Được đấy!");
        mLstDefaultChat.Add("Cược to lên,sao phải xoắn!");
        }

        // The default lines are already added by this point, so they stay in the list even when no
        // `UI Root` exists and no popup opens.
        GameObject gameObject = GameObject.Find("UI Root");
        if (gameObject == null)
        {
            return;
        }

        Object objPopup = Resources.Load("PanelChat", typeof(Object));
        GameObject goPopup = NGUITools.AddChild(gameObject, (GameObject)objPopup);
        PanelChat popup = goPopup.GetComponent<PanelChat>();
        // The message picked in the popup goes to the subclass's `Player6hChat`, which decides how
        // it is sent.
        popup.callback = Player6hChat;
        popup.SetDefaultChatString(mLstDefaultChat);
    }

    /// <summary>
    /// Opens `PanelGuide` under `UI Root` with three guide pages added in order. The game code
    /// check picks the branch, and both branches add the same pages.
    /// </summary>
    public void ShowGuideBaucua()
    {
        GameObject gameObject = GameObject.Find("UI Root");
        if (gameObject == null)
        {
            return;
        }


        if (BemContext.GetInstance().currentGameCode.Equals("xocdia"))
        {
            if (gameObject == null)
            {
                return;
            }

            Object objPopup = Resources.Load("PanelGuide", typeof(Object));
            GameObject goPopup = NGUITools.AddChild(gameObject, (GameObject)objPopup);
            PanelGuide popup = goPopup.GetComponent<PanelGuide>();
            popup.AddGuide("Guide/Guide1");
            popup.AddGuide("Guide/Guide3");
            popup.AddGuide("Guide/Guide4");
        }
        else
        {
            if (gameObject == null)
            {
                return;
            }

            Object objPopup = Resources.Load("PanelGuide", typeof(Object));
            GameObject goPopup = NGUITools.AddChild(gameObject, (GameObject)objPopup);
            PanelGuide popup = goPopup.GetComponent<PanelGuide>();
            popup.AddGuide("Guide/Guide1");
            popup.AddGuide("Guide/Guide3");
            popup.AddGuide("Guide/Guide4");
        }
    }

    /// <summary>
    /// Only instantiates the top-up prefab. The panel configures itself and no callback is
    /// attached.
    /// </summary>
    public void ShowTopUpPanel()
    {
        GameObject gameObject = GameObject.Find("UI Root");
        if (gameObject == null)
        {
            return;
        }

        Object objPopup = Resources.Load("PanelTopUp", typeof(Object));
        NGUITools.AddChild(gameObject, (GameObject)objPopup);
    }

    /// <summary>
    /// Sends the invite list request only. Nothing is displayed by this method.
    /// </summary>
    public void LoadInviteList()
    {
        BemContext.GetInstance().session.RequestListInvite();
    }

    /// <summary>
    /// `StaticData.goHome` is reset here because menu id 3 sets it to true just before returning to
    /// `SceneGames`. The game code picks the menu prefab: xito, bau cua and xoc dia receive the
    /// leave registration flag, poker gets none, and every other code uses the generic menu.
    /// </summary>
    public virtual void ButtonMenuClick()
    {
        StaticData.goHome = false;

        if (BemContext.GetInstance().currentGameCode.Equals("poker"))
        {
            ShowInGamePokerMenu(ButtonInGameMenuClick);
        }

        else if (BemContext.GetInstance().currentGameCode.Equals("xito"))
        {
            ShowInGameXitoMenu(ButtonInGameMenuClick, mRegToLeaveTable);
        }

        else if (BemContext.GetInstance().currentGameCode.Equals("baucua"))
        {
            ShowInGameBaucuaMenu(ButtonInGameMenuClick, mRegToLeaveTable);
        }

        else if (BemContext.GetInstance().currentGameCode.Equals("xocdia"))
        {
            ShowInGameXocDiaMenu(ButtonInGameMenuClick, mRegToLeaveTable);
        }

        else
        {
            ShowInGameMenu(ButtonInGameMenuClick);
        }
    }

    /// <summary>
    /// Empty hook that subclasses override to handle the stand-up button.
    /// </summary>
    public virtual void ButtonStandUpClick()
    {
    }

    /// <summary>
    /// Handles ids reported by every menu variant, and ids with no case do nothing. Several actions
    /// share ids across variants, for example 11, 21, 31 and 41. Cases that need `UI Root` return
    /// from the method when it is missing.
    /// </summary>
    public void ButtonInGameMenuClick(int btnId)
    {
        Debug.Log("------- Button Game Menu Click:" + btnId);
        switch (btnId)
        {
            case 1:
                // Only these game codes support registering to leave. Every other game leaves
                // immediately through `ProcessRequestLeaveTable`.
                if (BemContext.GetInstance().currentGameCode.Equals("lieng9p") ||
                    BemContext.GetInstance().currentGameCode.Equals("baucua") ||
                    BemContext.GetInstance().currentGameCode.Equals("xito") ||
                    BemContext.GetInstance().currentGameCode.Equals("xocdia") ||
                    BemContext.GetInstance().currentGameCode.Equals("catte") ||
                    BemContext.GetInstance().currentGameCode.Equals("bacaychuong") ||
                    BemContext.GetInstance().currentGameCode.Equals("taixiu") ||
                    BemContext.GetInstance().currentGameCode.Equals("bingnew"))
                {
                    if (mNeedToRegisterLeaveTable)
                    {
                        // Pressing leave twice cancels the registration, and each press shows a
                        // toast for the new state. The next menu opened reflects the flag because
                        // the menu builders pass it in.
                        mRegToLeaveTable = !mRegToLeaveTable;
                        if (mRegToLeaveTable)
                        {
                            ShowToastMessage("Đăng ký rời bàn thành công.");
                        }
                        else
                        {
                            ShowToastMessage("Bỏ  đăng ký rời bàn thành công.");
                        }
                    }
                    else
                    {
                        ProcessRequestLeaveTable();
                    }
                }
                else
                {
                    ProcessRequestLeaveTable();
                }
                break;
            case 5:
                // Sends a stand-up request regardless of the current game code.
                ProcessRequestStandup();
                break;
            case 12:
                BemContext.GetInstance().session.GetHistoryDetail();
                break;
            case 2:
                ShowSetting();
                break;
            case 4:
                GameObject gameObject = GameObject.Find("UI Root");
                if (gameObject == null)
                {
                    return;
                }

                // The feedback prefab is only instantiated. It needs no further setup here.
                Object objPopup = Resources.Load("PanelFeedback", typeof(Object));
                GameObject goPopup = NGUITools.AddChild(gameObject, (GameObject)objPopup);
                break;
            case 3:
                // The loading box is shown and `goHome` is set before the scene load so the next
                // scene can read it. The leave-table request is sent after `LoadLevel` is called.
                ShowLoadingBox();
                StaticData.goHome = true;
                Application.LoadLevel("SceneGames");
                BemContext.GetInstance().session.LeaveTable();
                break;
            case 6:
                // Xoc dia opens a local help prefab, while every other game asks the server for
                // help text by game code.
                if (BemContext.GetInstance().currentGameCode.Equals("xocdia"))
                {
                    GameObject gamePobject = GameObject.Find("UI Root");
                    if (gamePobject == null)
                    {
                        return;
                    }

                    Object objPopup33 = Resources.Load("PanelGameHelpBaucua", typeof(Object));
                    GameObject goPopup33 = NGUITools.AddChild(gamePobject, (GameObject)objPopup33);
                }
                else
                {
                    BemContext.GetInstance().session.RequestHelp(BemContext.GetInstance().currentGameCode);
                }
                break;

            case 11:
            case 21:
            case 41:
            case 31:
                // All four ids request the same safe box update from the session.
                BemContext.GetInstance().session.UpdateSafeBox();
                break;

            case 10:
            case 20:
            case 40:
            case 30:
                // Also clears the local count of transfer notifications, since the log is being
                // opened.
                BemContext.GetInstance().session.RequestLogReceiveKoin();
                BemContext.GetInstance().numberNotifyTransfer = 0;
                break;
            case 22:
            case 42:
                // History for the tai xiu, xoc dia and bau cua style menus. Id 12 is the generic
                // history request.
                BemContext.GetInstance().session.TaiXiuXocDiaBauCuaGetHistoryDetail();
                break;
        }
    }

    /// <summary>
    /// Back key counterpart of `ButtonMenuClick`. Only poker, bau cua and xoc dia get dedicated
    /// menus here, every other code gets the generic one, and `StaticData.goHome` is left
    /// untouched.
    /// </summary>
    protected override void OnKeyBack()
    {
        if (BemContext.GetInstance().currentGameCode.Equals("poker"))
        {
            ShowInGamePokerMenu(ButtonInGameMenuClick);
        }

        else if (BemContext.GetInstance().currentGameCode.Equals("baucua"))
        {
            ShowInGameBaucuaMenu(ButtonInGameMenuClick, mRegToLeaveTable);
        }

        else if (BemContext.GetInstance().currentGameCode.Equals("xocdia"))
        {
            ShowInGameXocDiaMenu(ButtonInGameMenuClick, mRegToLeaveTable);
        }

        else
        {
            ShowInGameMenu(ButtonInGameMenuClick);
        }
    }

    /// <summary>
    /// Receives the text chosen in `PanelChat`. The subclass decides how to send or display it.
    /// </summary>
    public abstract void Player6hChat(string msg);

    /// <summary>
    /// Shared by menu id 5. It only issues the session's poker stand-up request.
    /// </summary>
    protected void ProcessRequestStandup()
    {
        Debug.Log("ProcessRequestStandup");
        BemContext.GetInstance().session.PokerStandUp();
    }

    /// <summary>
    /// Called from menu id 1 whenever leaving is immediate rather than registered.
    /// </summary>
    protected abstract void ProcessRequestLeaveTable();
    /// <summary>
    /// Called with the balance carried by `EVENT_UPDATE_BALANCE_DONE`.
    /// </summary>
    protected abstract void UpdateBalanceFromServer(long newBalance);

    /// <summary>
    /// Plain string equality with the logged-in username, which is case-sensitive. Two nulls
    /// compare equal.
    /// </summary>
    protected bool IsMe(string username)
    {
        return BemContext.GetInstance().username == username;
    }

    public override void OnDispatch(KEvent kEvent)
    {
        // `BaseScene` handles the event first, then the cases below cast `dataObject` to the
        // payload type each event is expected to carry. A different type throws an
        // `InvalidCastException`.
        base.OnDispatch(kEvent);

        switch (kEvent.eventId)
        {
            case BemConstants.EVENT_TABLE_NAME_SET:
                CommonVectorValue vectorSet = (CommonVectorValue)kEvent.dataObject;
                List<string> vectorStringValue = vectorSet.lstStringValue;

                // Only the first string is used, and an empty string list would throw.
                string tableName = vectorStringValue[0];

                SetTableName(tableName);
                break;
            case BemConstants.EVENT_UPDATE_BALANCE_DONE:
                CommonInt commonInt = (CommonInt)kEvent.dataObject;
                long newBalance = commonInt.value;
                Debug.Log("---------- BALANCE UPDATED: " + newBalance);
                UpdateBalanceFromServer(newBalance);
                break;
            case BemConstants.EVENT_SAFE_BOX_STATUS:
                CommonVectorValue vectorSet1 = (CommonVectorValue)kEvent.dataObject;
                List<long> vectorIntValue1 = vectorSet1.lstIntValue;
                List<string> vectorStringValue1 = vectorSet1.lstStringValue;

                // Reads ints 0, 1, 4 and 5, so the payload needs at least six ints. Ints 2 and 3
                // are not read.
                long totalKoin = vectorIntValue1[0];
                int numberCard = (int)vectorIntValue1[1];
                long minKoin = vectorIntValue1[4];
                long maxKoin = vectorIntValue1[5];

                if (totalKoin <= 0)
                {
                    ShowToastMessage("Không còn Koin trong két");
                    // This returns from `OnDispatch` rather than breaking, which has the same
                    // effect because nothing follows the switch.
                    return;
                }

                Object objPopup = Resources.Load("PanelRutKoin2", typeof(Object));
                GameObject gameObject1 = GameObject.Find("UI Root");
                // Unlike the menu builders, there is no `UI Root` null check here.
                GameObject goPopup = NGUITools.AddChild(gameObject1, (GameObject)objPopup);

                PanelRutKoinKet panel = goPopup.GetComponent<PanelRutKoinKet>();
                int numberInterval = 9;
                // Ten slider stops: minKoin, eight evenly spaced steps, then maxKoin. A per-step
                // gap of at least 1000 is rounded down to a whole thousand, so with min 0 and max
                // 9,000,000 the middle stops run 1,000,000 to 8,000,000.
                long delta = (maxKoin - minKoin) / numberInterval;
                // Gaps under 1000 are left unrounded, for example min 0 and max 5000 give a step
                // of 555.
                if (delta >= 1000) delta = delta / 1000 * 1000;
                List<long> lstFixedValue = new List<long>();
                lstFixedValue.Add(minKoin);
                for (int i = 1; i <= numberInterval - 1; i++)
                {
                    lstFixedValue.Add(minKoin + i * delta);
                }
                // The last stop is max itself rather than min plus nine steps, so it absorbs the
                // rounding. With min 0 and max 10,000,000 the step becomes 1,111,000, the eighth
                // stop is 8,888,000 and the last is 10,000,000.
                lstFixedValue.Add(maxKoin);

                panel.SetSliderFixedValue(lstFixedValue);

                break;
            case BemConstants.EVENT_LOG_TRANSFER_KOIN:
                ListMessageResponse message1 = (ListMessageResponse)kEvent.dataObject;

                GameObject gameObject2 = GameObject.Find("UI Root");
                Object objPopup2 = Resources.Load("PanelCollectTransferKoin", typeof(Object));
                GameObject goPopup2 = NGUITools.AddChild(gameObject2, (GameObject)objPopup2);
                PanelCollectTransferKoin panel2 = goPopup2.GetComponent<PanelCollectTransferKoin>();
                // Hands the received message list to the transfer log panel unchanged.
                panel2.ShowListData(message1.lstMessage);

                break;
            case BemConstants.EVENT_HISTORY_DETAIL_RECEIVED:
                CommonVectorValue vectorSet2 = (CommonVectorValue)kEvent.dataObject;
                List<long> vectorIntValue2 = vectorSet2.lstIntValue;
                List<string> vectorStringValue2 = vectorSet2.lstStringValue;

                // Each record spans six ints and two strings. Int 1 is the action id, int 2 the
                // timestamp and int 4 the amount; the first string is the comment. Integer
                // division drops any partial record, so 14 ints give 2 records, and the second
                // reads ints 7, 8 and 10 and string 2.
                int iMaxId = vectorIntValue2.Count / 6;
                var transHistoryh = new List<PanelHistoryGame.HistoryGame>();
                for (int i = 0; i <= iMaxId - 1; i++)
                {
                    string actionId = vectorIntValue2[i * 6 + 1] + "";
                    long datetime = vectorIntValue2[i * 6 + 2];
                    long tUsdAmount = vectorIntValue2[4 + i * 6];

                    var pDateTime = RallatorUtil.ConvertLongToDateTime(datetime);
                    // The `hh` format gives a 12-hour clock with no AM/PM marker.
                    var pTime = pDateTime.ToString("hh:mm");
                    string comment = vectorStringValue2[i * 2];

                    transHistoryh.Add(new PanelHistoryGame.HistoryGame("#" + actionId, pTime, comment, tUsdAmount));
                }

                GameObject ui = GameObject.Find("UI Root");
                Object loadObj = Resources.Load("PanelHistoryGame", typeof(Object));
                GameObject goPanel = NGUITools.AddChild(ui, (GameObject)loadObj);
                PanelHistoryGame popup = goPanel.GetComponent<PanelHistoryGame>();
                popup.ShowData(transHistoryh);
                break;

            case BemConstants.EVENT_TX_XD_BC_HISTORY_DETAIL_RECEIVED:
                CommonVectorValue vectorSet3 = (CommonVectorValue)kEvent.dataObject;
                List<long> vectorIntValue3 = vectorSet3.lstIntValue;
                List<string> vectorStringValue3 = vectorSet3.lstStringValue;

                // Uses the same six-int record layout as the generic history, but with three
                // strings per record, of which the first two are shown. Int 1 becomes the "Bàn"
                // table label, and the time renders on two lines with the date.
                int iMaxId1 = vectorIntValue3.Count / 6;
                var transHistoryh1 = new List<PanelHistoryTaiXiu.HistoryTaiXiu>();
                for (int i = 0; i <= iMaxId1 - 1; i++)
                {
                    long gameId = vectorIntValue3[i * 6 + 1];
                    long datetime = vectorIntValue3[i * 6 + 2];
                    long tUsdAmount = vectorIntValue3[i * 6 + 4];
                    string xTString = vectorStringValue3[i * 3];
                    string rTString = vectorStringValue3[i * 3 + 1];

                    var pDateTime = RallatorUtil.ConvertLongToDateTime(datetime);
                    var pTime = pDateTime.ToString("hh:mm \n yyyy/MM/dd");

                    transHistoryh1.Add(new PanelHistoryTaiXiu.HistoryTaiXiu("Bàn " + gameId, pTime, xTString, rTString,
                        tUsdAmount));
                }
                GameObject ui1 = GameObject.Find("UI Root");
                Object loadObj1 = Resources.Load("PrefabsTaiXiu/PanelHistoryTaiXiu", typeof(Object));
                GameObject goPanel1 = NGUITools.AddChild(ui1, (GameObject)loadObj1);
                PanelHistoryTaiXiu popup1 = goPanel1.GetComponent<PanelHistoryTaiXiu>();
                popup1.ShowData(transHistoryh1);
                break;

            case BemConstants.EVENT_JACKPOT_STATUS_RECEIVED:
                {
                    CommonVectorValue vectorSet4 = (CommonVectorValue)kEvent.dataObject;
                    List<string> vectorStringValue4 = vectorSet4.lstStringValue;
                    List<long> vectorIntValue4 = vectorSet4.lstIntValue;

                    // Payloads shorter than four strings or three ints are ignored without
                    // touching the button.
                    if (vectorStringValue4.Count < 4 || vectorIntValue4.Count < 3) return;

                    var prizes = new List<PanelJackpot.JackpotPrize>();
                    string firstPrize = vectorStringValue4[1];
                    string secondPrize = vectorStringValue4[2];
                    string thirdPrize = vectorStringValue4[3];

                    // String 0 is not read, and strings 1 to 3 are the top three prizes.
                    // Name/value pairs start at index 4, and a trailing unpaired string is
                    // dropped: 9 strings give (9 - 4) / 2 = 2 extra prizes from indexes 4/5 and
                    // 6/7, and index 8 is ignored.
                    int noOfExtraPrizes = (vectorStringValue4.Count - 4) / 2;
                    for (var i = 0; i < noOfExtraPrizes; i++)
                    {
                        var name = vectorStringValue4[4 + i * 2];
                        var value = vectorStringValue4[4 + i * 2 + 1];
                        prizes.Add(new PanelJackpot.JackpotPrize(name, value));
                    }

                    var sessionId = (int)vectorIntValue4[0];
                    var remainTime = vectorIntValue4[1];
                    var closingTime = vectorIntValue4[2];

                    // Requires the `ButtonJackpot` object found in `Start`.
                    var buttonJackpot = mGoButtonJackpot.GetComponent<ButtonJackpot>();
                    // A positive closing time puts the button in its closing state with the value
                    // divided by 1000. Otherwise the remaining time and prize list are shown.
                    if (closingTime > 0)
                    {
                        var closingTimeAbsolute = closingTime / 1000;
                        buttonJackpot.SetDataClosing(closingTimeAbsolute);
                    }
                    else
                    {
                        buttonJackpot.SetData(remainTime, firstPrize, secondPrize, thirdPrize, prizes);
                    }

                    // Repeated status events refresh data in place and call `Show` only while the
                    // button is inactive.
                    if (!mGoButtonJackpot.activeSelf)
                    {
                        buttonJackpot.Show();
                    }
                    break;
                }
            case BemConstants.EVENT_JACKPOT_LOG_WINNER_RECEIVED:
                {
                    CommonVectorValue vectorSet5 = (CommonVectorValue)kEvent.dataObject;
                    List<string> vectorStringValue5 = vectorSet5.lstStringValue;
                    List<long> vectorIntValue5 = vectorSet5.lstIntValue;

                    var winners = new List<PanelJackpotLog.JackpotWinner>();
                    // String 0 is skipped, and winner i takes its name from string i + 1 and its
                    // pot and time from ints 2i and 2i + 1. For example, 3 strings give 2 winners,
                    // reading ints 0 to 3.
                    int numberWinners = vectorStringValue5.Count - 1;
                    for (var i = 0; i < numberWinners; i++)
                    {
                        var userName = vectorStringValue5[1 + i];
                        var pot = vectorIntValue5[i * 2];
                        var time = vectorIntValue5[i * 2 + 1];
                        var dateTime = RallatorUtil.ConvertLongToDateTime(time);
                        var dateTimeString = dateTime.ToString("dd/MM hh:mm");
                        winners.Add(new PanelJackpotLog.JackpotWinner(userName, dateTimeString, pot));
                    }

                    // An empty winner list shows a toast instead of opening the log panel.
                    if (winners.Count > 0)
                    {
                        GameObject gameObject = GameObject.Find("UI Root");
                        if (gameObject == null)
                        {
                            return;
                        }

                        Object loadObj2 = Resources.Load("PanelJackpotLog", typeof(Object));
                        GameObject goPanel2 = NGUITools.AddChild(gameObject, (GameObject)loadObj2);
                        PanelJackpotLog popup2 = goPanel2.GetComponent<PanelJackpotLog>();
                        popup2.ShowData(winners);
                    }
                    else
                    {
                        ShowToastMessage("Chưa có người chơi nào ăn Jackpot");
                    }
                }
                break;
        }
    }
}
