/*
 * Shows recent round results as a row of buttons. Start fits as many 30-unit slots as the gap
 * between the start and end markers allows and creates that many hidden buttons. ShowHistory fills
 * them from left to right with the newest results and marks the last one.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaiXiuHistoryBox : MonoBehaviour {

    private const int GAP_BUTTON = 30;

    public GameObject mGoPointStart;
    public GameObject mGoPointEnd;

    private List<GameObject> mLstBtnHistory = new List<GameObject>();

    private int mNumButton = 10; // How meny button showed in history box

	// Use this for initialization
	void Start () {
	    // Calculate number of history button
        float widthContainer = mGoPointEnd.transform.localPosition.x - mGoPointStart.transform.localPosition.x;
        // For example, markers 290 units apart give floor(290/30) = 9 buttons.
        mNumButton = Mathf.FloorToInt(widthContainer / GAP_BUTTON);

        // Generate n button
        Object objPrefab = Resources.Load("BtnTaiXiuHistory", typeof(Object));
        for (int i = 0; i < mNumButton; i++) {
            GameObject goBtn = NGUITools.AddChild(gameObject, (GameObject)objPrefab);
            mLstBtnHistory.Add(goBtn);//Add to control

            goBtn.SetActive(false);
        }
	}

    public void ShowHistory(List<PanelTaiXiuMini.TaixiuResult> lstPhien) {

        List<PanelTaiXiuMini.TaixiuResult> lstPhienShowed = new List<PanelTaiXiuMini.TaixiuResult>();
        // Only the last mNumButton results are shown: 15 results with 9 buttons start at index 6
        // and show entries 6 to 14, with the oldest on the left.
        if (lstPhien.Count > mNumButton) {
            int startPhien = lstPhien.Count - mNumButton;
            for (int i = 0; i < mNumButton; i++) {
                lstPhienShowed.Add(lstPhien[startPhien+i]);
            }
        } else {
            lstPhienShowed = lstPhien;
        }

        foreach (GameObject btnHistory in mLstBtnHistory) {
            btnHistory.SetActive(false);
        }

        // Show all shown history
        Vector2 pointStart = mGoPointStart.transform.localPosition;
        for (int i = 0; i < lstPhienShowed.Count; i++) {
            PanelTaiXiuMini.TaixiuResult phienInfo = lstPhienShowed[i];
            
            Vector2 pointBtn = pointStart + new Vector2(i * GAP_BUTTON, 0);
            // Relies on Start having created the buttons; result i is placed 30*i units to the
            // right of the start marker.
            GameObject goBtnHistory = mLstBtnHistory[i];
            goBtnHistory.SetActive(true);
            BtnTxHistory script = goBtnHistory.GetComponent<BtnTxHistory>();
            script.mIdPhien = phienInfo.mIdRound;
            if (phienInfo.mIsTai) {
                // The flag is true only for the final entry, which is the most recent one.
                script.SetTai(i == lstPhienShowed.Count - 1);
            } else {
                script.SetXiu(i == lstPhienShowed.Count - 1);
            }
            goBtnHistory.transform.localPosition = pointBtn;
        }
    }

	
	// Update is called once per frame
	void Update () {
	
	}
}
