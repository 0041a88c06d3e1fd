/*
 * Drives the lottery results screen: it shows one day's prize rows, moves between adjacent days,
 * and opens the top, history, bet and reward panels. Start fills the eight result rows and asks
 * for results with an empty date. Every server reply comes back through OnDispatch, which reads a
 * CommonVectorValue whose string and long lists use a fixed layout for each event. The result
 * event refreshes the dates, the bet limits and the win rates that the other handlers read later.
 * The top-list event writes into the panel that ButtonTopClick stored, so that panel has to be
 * opened first.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using bem.proto;

public class LotteryScene : BaseScene
{
    #region data

    /// <summary>
    /// These dates are set by each result event. The previous and next buttons request
    /// mStrYesterday and mStrTommorow, and the top panel gets mStrToday. An empty date hides the
    /// matching navigation button.
    /// </summary>
    private string mStrToday = string.Empty;
    private string mStrYesterday = string.Empty;
    private string mStrTommorow = string.Empty;

    /// <summary>
    /// Start appends the eight rows in prize order, so index 0 is the first row. The result parser
    /// fills rows by this same index.
    /// </summary>
    [HideInInspector]
    public List<GameObject> mLstGoResult;

    public UILabel mLblPrevDay;
    public UILabel mLblNextDay;
    public UILabel mLblToday;
    public GameObject mBtnGoNext;
    public GameObject mBtnGoPrev;
    public GameObject mBtnGetReward;
    public GameObject mBtnBet;
    public GameObject mGroupResults;
    public GameObject mGoLblNoResult;

    /// <summary>
    /// Both panels are created when their button is clicked. mGoPanelTop receives the top list
    /// later, and mGoPanelBet is destroyed once a bet is confirmed.
    /// </summary>
    private GameObject mGoPanelTop;
    private GameObject mGoPanelBet;

    /// <summary>
    /// There is one title per result row, in row order. Start reads index i-1 for CellLotteryResult
    /// i, so the list needs at least eight entries.
    /// </summary>
    private List<string> lstPrizeTitle = new List<string>()
                                  {
                                      "Giải đặc biệt",
                                      "Giải nhất",
                                      "Giải nhì",
                                      "Giải ba",
                                      "Giải bốn",
                                      "Giải năm",
                                      "Giải sáu",
                                      "Giải bảy",
                                  };

    // ===========extension
    private long koinStartLo = 1000;
    /// <summary>
    /// These defaults hold only until the first result event overwrites them with the server's
    /// numbers. ButtonBetClick passes the current values to the bet panel.
    /// </summary>
    private long koinStartDe = 2000;
    private float rateWinLo = 2;
    private float rateWinLoXien2 = 2;
    private float rateWinLoXien3 = 3;
    private float rateWinLoXien4 = 4;
    private float rateWinDe = 5;
    private float rateWin3Cang = 6;

    #endregion

    #region scene

    public override void Start()
    {
        base.Start();
        BemContext.GetInstance().currentGameCode = "xoso";

        // Rows are found by the names CellLotteryResult1 to CellLotteryResult8. Only the first row
        // gets true as the second argument to SetTitle.
        for (int i = 1; i <= 8; i++)
        {
            GameObject goRow = GameObject.Find("CellLotteryResult" + i);
            goRow.GetComponent<CellLotteryResult>().SetTitle(lstPrizeTitle[i - 1], i == 1);
            mLstGoResult.Add(goRow);
        }

        // Both display groups stay hidden until the result event decides which one to show. The
        // bet button appears only after the first result arrives.
        Clear();
        this.mGroupResults.SetActive(false);
        this.mGoLblNoResult.SetActive(false);
        this.mBtnBet.SetActive(false);

        // The reply to this request arrives in OnDispatch as EVENT_LOTTTERY_RESULT_RECEIVED.
        BemContext.GetInstance().session.LotteryGetResult(string.Empty);
    }

    public void Clear()
    {
        this.mLblPrevDay.text = string.Empty;
        this.mLblNextDay.text = string.Empty;
        this.mLblToday.text = string.Empty;
        // Rows without a CellLotteryResult component are skipped.
        foreach (GameObject goRow in this.mLstGoResult)
        {
            CellLotteryResult cellLotRow = goRow.GetComponent<CellLotteryResult>();
            if (cellLotRow != null)
            {
                cellLotRow.Clear();
            }
        }
    }

    public void ButtonGoNextClick()
    {
        BemContext.GetInstance().session.LotteryGetResult(this.mStrTommorow);
    }

    public void ButtonGoPrevClick()
    {
        BemContext.GetInstance().session.LotteryGetResult(this.mStrYesterday);
    }

    public void ButtonBackClick()
    {
        Application.LoadLevel("SceneGames");
    }

    public void ButtonGameHelpClick()
    {
        BemContext.GetInstance().session.RequestHelp("xoso");
    }

    public void ButtonTopClick()
    {
        GameObject goRoot = GameObject.Find("UI Root");
        UnityEngine.Object resObj = Resources.Load("Lottery/PanelTopLottery", typeof(UnityEngine.Object));

        // Each click adds a new panel under UI Root and replaces the stored reference. The top
        // list that arrives later goes to the most recently opened panel.
        mGoPanelTop = NGUITools.AddChild(goRoot, (GameObject)resObj);
        var panelTopLotScrip = mGoPanelTop.GetComponent<PanelTopLottery>();

        panelTopLotScrip.SetTopDate(this.mStrToday);
    }

    public void ButtonHistoryClick()
    {
        // The loading box stays up while the request is pending; the reply is handled as
        // EVENT_LOTTTERY_HISTORY_RECEIVED.
        this.ShowDelayLoadingBox();
        BemContext.GetInstance().session.LotteryGetHistory();
    }

    public void ButtonGetRewardClick()
    {
        this.ShowDelayLoadingBox();
        BemContext.GetInstance().session.LotteryGetReward();
    }

    public void ButtonBetClick()
    {
        GameObject goRoot = GameObject.Find("UI Root");
        UnityEngine.Object resObj = Resources.Load("Lottery/PanelBetLottery", typeof(UnityEngine.Object));

        this.mGoPanelBet = NGUITools.AddChild(goRoot, (GameObject)resObj);
        PanelBetLottery panelBetLotScrip = mGoPanelBet.GetComponent<PanelBetLottery>();

        panelBetLotScrip.SetStartKoinAndWinRate(koinStartLo, koinStartDe, rateWinLo, rateWinLoXien2, rateWinLoXien3,
                                                rateWinLoXien4, rateWinDe, rateWin3Cang);
    }

    #endregion

    #region event

    /// <summary>
    /// Each case casts dataObject and reads its lists by position, so a reply shorter than the
    /// expected layout throws an index error.
    /// </summary>
    public override void OnDispatch(KEvent kEvent)
    {
        base.OnDispatch(kEvent);
        switch (kEvent.eventId)
        {
        case (BemConstants.EVENT_LOTTTERY_HISTORY_RECEIVED):
            CommonVectorValue vt = (CommonVectorValue) kEvent.dataObject;
            List<string> mstr = vt.lstStringValue;
            List<long> mint = vt.lstIntValue;
            // Each history entry uses two longs (colour, prize) and two strings (game, message).
            // For example, 6 longs give 3 entries that read strings 0 to 5. An odd trailing long
            // is dropped by the integer division.
            int sizeNow = mint.Count/2;

            List<PanelHistoryLottery.HistoryLottery> lstHis =
                new List<PanelHistoryLottery.HistoryLottery>();

            for (int i = 0; i<sizeNow; i++)
            {
                long arisenColor = mint[i*2];
                long prize = mint[i*2 + 1];
                string game = mstr[i*2];
                string messageOutput = mstr[i*2 + 1];
                PanelHistoryLottery.HistoryLottery his =
                    new PanelHistoryLottery.HistoryLottery(game, messageOutput, arisenColor, prize);
                lstHis.Add(his);
            }

            // With no entries, a toast replaces the panel.
            if (sizeNow == 0)
            {
                this.ShowToastMessage("Bạn không có lịch sử đặt xổ số");
            }
            else
            {
                GameObject goRoot = GameObject.Find("UI Root");
                UnityEngine.Object resObj = Resources.Load("Lottery/PanelHistoryLottery", typeof(UnityEngine.Object));
                GameObject goPanelHist = NGUITools.AddChild(goRoot, (GameObject)resObj);
                PanelHistoryLottery panelHistScript = goPanelHist.GetComponent<PanelHistoryLottery>();
                panelHistScript.ShowData(lstHis);
            }
            break;

        // Bet reply: string 0 is the message and long 0 is the new balance, which is stored in the
        // shared context before the bet panel is closed.
        case (BemConstants.EVENT_LOTTTERY_BET_DONE):
                CommonVectorValue vt1 = (CommonVectorValue)kEvent.dataObject;
                List<string> mstr1 = vt1.lstStringValue;
                List<long> mint1 = vt1.lstIntValue;
                string strMessageSuccess1 = mstr1[0];
                long balance1 = mint1[0];
            BemContext.GetInstance().balance = balance1;
                this.ShowMessageBox(strMessageSuccess1);

                if (this.mGoPanelBet != null)
                {
                    UnityEngine.Object.Destroy(this.mGoPanelBet);
                    this.mGoPanelBet = null;
                }
            break;


        // Reward reply: string 0 is the message, long 0 the balance and long 1 the reward. The
        // reward button is hidden after one successful claim.
        case (BemConstants.EVENT_LOTTTERY_REWARD_RECEIVED):
            CommonVectorValue vt2= (CommonVectorValue)kEvent.dataObject;
            List<string> mstr2 = vt2.lstStringValue;
            List<long> mint2 = vt2.lstIntValue;
            string strMessageSuccess = mstr2[0];
            long balance = mint2[0];
            long reward = mint2[1];
            this.ShowMessageBox(strMessageSuccess);
            BemContext.GetInstance().balance = balance;
            this.mBtnGetReward.SetActive(false);
            break;

        case (BemConstants.EVENT_LOTTTERY_TOP_RECEIVED):
            CommonVectorValue topData = (CommonVectorValue) kEvent.dataObject;
            List<string> topStrings = topData.lstStringValue;
            List<long> topNumbers = topData.lstIntValue;
            // There is one long per top entry. Entry i reads its display name and user name from
            // strings 1+3i and 2+3i, so for 2 entries strings 1, 2, 4 and 5 are used. The rank
            // label is i+1 as text.
            int topSize = topNumbers.Count;
            List<PanelTopLottery.LogLottery> lstTopLogs = new List<PanelTopLottery.LogLottery>();
            for (int i = 0; i<topSize; i++)
            {
                long arisenNumber = topNumbers[i];
                string displayName = topStrings[1 + i*3];
                string userName = topStrings[1 + i*3 + 1];
                PanelTopLottery.LogLottery logTop = 
                    new PanelTopLottery.LogLottery((i + 1) + string.Empty, displayName, userName, arisenNumber);
                lstTopLogs.Add(logTop);
            }

            // This needs ButtonTopClick to have set mGoPanelTop beforehand.
            this.mGoPanelTop.GetComponent<PanelTopLottery>().LoadListTop(lstTopLogs);
            break;

        case (BemConstants.EVENT_LOTTTERY_RESULT_RECEIVED):
            // Clearing first stops rows from a previously shown day from remaining.
            Clear();

            CommonVectorValue resultData = (CommonVectorValue) kEvent.dataObject;
            List<string> resultStrings = resultData.lstStringValue;
            List<long> resultNumbers = resultData.lstIntValue;

            RallatorUtil.PrintListLong(resultNumbers);
            Debug.Log("----- size lst str: " + resultStrings.Count);
            RallatorUtil.PrintListString(resultStrings);

            // Long layout: 0 is the result flag, 1 and 2 are the starting koins, 3 divided by 4
            // gives the lo rate (7 and 2 give 3.5), and 5 to 9 are whole-number rates.
            bool hasResult = resultNumbers[0] == 1;
            this.mBtnBet.SetActive(true);

            koinStartLo = resultNumbers[1];
            koinStartDe = resultNumbers[2];
            rateWinLo = (resultNumbers[3]*1.0f)/(resultNumbers[4]);
            rateWinLoXien2 = resultNumbers[5];
            rateWinLoXien3 = resultNumbers[6];
            rateWinLoXien4 = resultNumbers[7];
            rateWinDe = resultNumbers[8];
            rateWin3Cang = resultNumbers[9];

            // 0-yesterday, 1-today, 2-tomorow
            this.mStrYesterday = resultStrings[0];
            this.mStrToday = resultStrings[1];
            this.mStrTommorow = resultStrings[2];
            this.mLblPrevDay.text = this.mStrYesterday;
            this.mLblToday.text = this.mStrToday;
            this.mLblNextDay.text = this.mStrTommorow;
            // A navigation button is shown only when the server supplied that date.
            this.mBtnGoPrev.SetActive(!mStrYesterday.Equals(string.Empty));
            this.mBtnGoNext.SetActive(!mStrTommorow.Equals(string.Empty));

            // Strings from index 3 onward are prize numbers, and "-1" ends a row.
            if (resultStrings.Count > 3)
            {
                int currentResultIndex = 0;
                string currStr = string.Empty;
                // Example: "12","34","-1","567","-1" builds "12 - 34 - " for row 0, trims it to
                // "12 - 34" at the marker, then gives row 1 "567". The last string also closes the
                // current row, whether or not it is "-1". A row with nothing accumulated stays
                // cleared but still uses up an index.
                for (int i = 3; i<resultStrings.Count; i++)
                {
                    string resultValue = resultStrings[i];
                    if (resultValue.Equals("-1") || i == resultStrings.Count - 1)
                    {
                        // row complete, show now
                        GameObject goRowNow = mLstGoResult[currentResultIndex];
                        CellLotteryResult cellLotRow = goRowNow.GetComponent<CellLotteryResult>();
                        if (cellLotRow != null && currStr.Length > 3)
                        {
                            currStr = currStr.Substring(0, currStr.Length - 3);
                            cellLotRow.SetResult(currStr);
                        }

                        //------ start new row
                        currentResultIndex++;
                        currStr = string.Empty;
                        // Once all eight rows are filled, any further groups are ignored.
                        if (currentResultIndex > mLstGoResult.Count - 1)
                        {
                            break;
                        }
                    }
                    else
                    {
                        currStr += resultValue + " - ";
                    }
                }
                // The results group is shown whenever any string follows the dates, even if no row
                // got a value.
                this.mGroupResults.SetActive(true);
                this.mGoLblNoResult.SetActive(false);
            }
            else
            {
                this.mGroupResults.SetActive(false);
                this.mGoLblNoResult.SetActive(true);
            }
            break;
        // The help reply carries plain text in CommonString rather than a vector.
        case BemConstants.EVENT_HELP_GAME:
            CommonString helpData = (CommonString) kEvent.dataObject;
            string helpText = helpData.value;
            Debug.Log("Help=" + helpText);
            this.ShowGameHelpBox(helpText);
            break;
        }
    }

    #endregion
}
