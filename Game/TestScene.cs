/*
 * Scene behaviour whose two public methods each spawn a sample panel under the object named "UI
 * Root". One adds a toast panel with a fixed message, and the other adds a marquee panel with a
 * fixed text. Start and Update are empty.
 */
using UnityEngine;
using bem.proto;
using System;

public class TestScene : MonoBehaviour
{
    TestListPool mPool;

    void Start ()
    {
    }

    public void rotateImage()
    {
        // The prefab is loaded on every call; if "UI Root" is missing, it is loaded but never
        // instantiated.
        GameObject dialogObj = (GameObject)Resources.Load("PanelToast", typeof(UnityEngine.Object));
        GameObject rootDialog = GameObject.Find("UI Root");
        if (rootDialog != null)
        {
            GameObject dialogOb = NGUITools.AddChild(rootDialog, dialogObj);
            ToastBoxScript dialogControll = dialogOb.GetComponent<ToastBoxScript>();
            dialogControll.SetMessage("There is no Internet connection");
        }
    }

    public void showMarqueeText()
    {
        GameObject dialogObj = (GameObject)Resources.Load("PanelMarqueeText", typeof(UnityEngine.Object));
        GameObject rootDialog = GameObject.Find("UI Root");
        if (rootDialog == null)
        {
            return;
        }
        GameObject dialogOb = NGUITools.AddChild(rootDialog, dialogObj);
        PanelMarqueeText dialogControll = dialogOb.GetComponent<PanelMarqueeText>();
        // The marquee text is one sentence joined to itself with a space between the copies.
        dialogControll.SetText("hôm nay a em yên ắng quá, nhớ vào dnt 33 cho em nhé" 
                               + " hôm nay a em yên ắng quá, nhớ vào dnt 33 cho em nhé");
    }
    void Update()
    {
    }

    /// <summary>
    /// Fixed layout for a scrolling list of TestItem rows: each row is 100 units tall at x 0, the
    /// first row sits at y 79, and rows are built from the CellTest prefab and filled through
    /// CellTestScript.ShowData.
    /// </summary>
    class TestListPool : BaseScrollListPool<TestItem>
    {
        public TestListPool()
        {
        }

        public override float GetItemHeight()
        {
            return 100.0f;
        }

        public override String GetPrefabName()
        {
            return "CellTest";
        }

        public override float GetItemX()
        {
            return 0.0f;
        }

        public override float GetFirstItemY()
        {
            return 79.0f;
        }

        public override void SetItemData(GameObject go, TestItem mItem)
        {
            CellTestScript scripy = go.GetComponent<CellTestScript>();
            scripy.ShowData(mItem);
        }

    }
}
