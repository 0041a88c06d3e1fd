/*
 * Slides a history panel in from the left, fills its scroll view with one cell per sicbo point,
 * and slides the panel back out before destroying it. addPointSicbo puts a 0 entry first and then
 * the given points in reverse order, placing each cell 60 units below the previous one. Stand-up
 * also asks the session to stand the player up before closing, while the close and lobby buttons
 * only close the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PanelHistorySicbo : MonoBehaviour {

	// Use this for initialization

	void Start () {
        TransformScript dimScript = transform.Find("SpriteDimBgr").GetComponent<TransformScript>();
        dimScript.MakeAlpha2(0, 0.5f, 0.2f);
        TransformScript slideScript = transform.Find("PanelGroup").GetComponent<TransformScript>();
        GameObject goPosLeft = transform.Find("GoPosLeft").gameObject;
        GameObject goPosNormal = transform.Find("GoPosNormal").gameObject;
        GameObject goScroll = transform.Find("Scroll View").gameObject;

        // The panel group moves from the left marker to the normal marker over 0.2 s.
        slideScript.Move(goPosLeft.transform.localPosition, goPosNormal.transform.localPosition, 0.2f);

	}

    public void addPointSicbo(List<long> points)
    {
        // For input [7, 12, 9] the list becomes 0, 9, 12, 7; a null or empty input yields only the
        // 0 entry.
        List<long> reshistory = new List<long>();
        reshistory.Add(0);
        Debug.Log("points" + points);
        if (points != null && points.Count > 0)
        {
            for (int i = points.Count - 1; i >= 0; i--)
            {
                reshistory.Add(points[i]);
            }
        }

        int x = 150;
        int y = 340;
        int iter_count = 1;
        foreach(long point in reshistory)
        {
            // y drops by 60 before each cell, so cells sit at x 150 and y 280, 220, 160 and so on.
            y = y - 60;
            // The scroll view is looked up by name among this panel's children; if it is missing, no
            // cells are added.
            Transform scrollTf = transform.Find("Scroll View");
            GameObject dia2 = scrollTf != null ? scrollTf.gameObject : null;
            if (dia2 == null)
            {
                return;
            }
            Object prefabParent = Resources.Load("CellHistorySicbo", typeof(Object));
            GameObject hisCell = NGUITools.AddChild(dia2, (GameObject)prefabParent);
            CellHistoryScript cell = hisCell.GetComponent<CellHistoryScript>();
            // Each point is narrowed to int and passed with its 1-based position in the list.
            cell.setPointSicbo((int)point, iter_count);
            hisCell.transform.localPosition = new Vector3(x, y, 0);
            iter_count++;
        }

    }

    public void ButtonCloseClick()
    {
        DestroyPanel();
    }

    public void ButtonStandUpClick()
    {
        BemContext.GetInstance().session.PokerStandUp();
        DestroyPanel();
    }

    public void ButtonExitToLobbyClick()
    {
        DestroyPanel();
    }

    public void DestroyPanel()
    {
        StartCoroutine(DestroyPanelDelay());
    }

    IEnumerator DestroyPanelDelay()
    {
        TransformScript slideScript = transform.Find("PanelGroup").GetComponent<TransformScript>();
        GameObject goPosLeft = transform.Find("GoPosLeft").gameObject;
        slideScript.MoveTo(goPosLeft.transform.localPosition, 0.2f);
        // The object is destroyed 0.1 s after the 0.2 s slide-out is started.
        yield return new WaitForSeconds(0.1f);

        GameObject.Destroy(gameObject);

    }
}
