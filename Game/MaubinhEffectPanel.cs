/*
 * Adds Mau binh effects to EffectPanel. The sap ba chi effect marks the losing player's avatar and
 * shows opposite koin amounts for the two players. The chi result popup is loaded from a prefab,
 * kept inside the screen edges, and slid upward past the avatar. MaubinhSap3ChiStatus is a koin
 * label that moves between two points and destroys itself after 1.7 s.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MaubinhEffectPanel : EffectPanel
{
    public MaubinhEffectPanel()
        : base()
    {
    }

    public void AddSapBaChiEffect(int clientPosWin, int clientPosSap, long koin)
    {
        // The same amount is shown as a loss at clientPosSap and a gain at clientPosWin; for
        // example, koin 100 shows −100 and +100.
        this.AddOnAvatarEffectToPos(clientPosSap, "mb_sapbachi");
        this.AddKoinEffectToPos(clientPosSap, -koin);
        this.AddKoinEffectToPos(clientPosWin, koin);
    }

    public void AddChiAtEffect(int clientPos, int sochiThangThua, long koin)
    {
        UnityEngine.Object obj = Resources.Load("MbChiAtStatus", typeof(UnityEngine.Object));
        GameObject goEffect = NGUITools.AddChild(base.gameObject, obj as GameObject);
        MaubinhChiAtStatus effectScript = goEffect.GetComponent<MaubinhChiAtStatus>();
        effectScript.SetInfo(sochiThangThua, koin);

        Vector2 avtPoint = this.getAvatarScreenPointFromClientPos(clientPos);
        float x = avtPoint.x;
        float x2 = x;
        // The popup starts 80 units below the avatar and ends 96 units above it, at the same x.
        float y2 = avtPoint.y - 80;
        float y3 = avtPoint.y + 80 + 16; 
        float padding = 10;

        Vector2 effSize = effectScript.GetEffectSize();
        float effectW = effSize.x;
        float effectH= effSize.y;

        float w = 640;
        // h is the horizontal extent (640 × aspect) and w the vertical one. With aspect 1.5, a
        // 200-wide popup at x = −450 gives −450 − 100 − 10 = −560, which is below −480, so x
        // becomes −480 + 100 + 10 = −370.
        float h = 640 * UICamera.mainCamera.aspect;
        if (x - effectW / 2 - padding < -h / 2)
        {
            x = -h / 2 + effectW / 2 + padding;
            x2 = x;
        }
        if (x + effectW / 2 + padding > h / 2)
        {
            x = h / 2 - effectW / 2 - padding;
            x2 = x;
        }

        if (y2 - effectH / 2 - padding < -w / 2)
        {
            y2 = -w / 2 + effectH / 2 + padding;
        }                                    
        if ((y2 + effectH / 2) + padding > w / 2)
        {
            y2 = w / 2 - effectH / 2 - padding;
        }


        // The end point is clamped separately, so both ends of the slide stay at least 10 units
        // inside the screen.
        if (y3 - effectH / 2 - padding < -w / 2)
        {
            y3 = -w / 2 + effectH / 2 + padding;
        }
        if ((y3 + effectH / 2) + padding > w / 2)
        {
            y3 = w / 2 - effectH / 2 - padding;
        }

        effectScript.Move(new Vector2(x, y2), new Vector2(x2, y3));
    }
}

public class MaubinhSap3ChiStatus : MonoBehaviour
{
    public UILabel mLblSap;
    public UILabel mLblKoin;

    public MaubinhSap3ChiStatus()
    {
    }

    void Start()
    {
    }

    public void SetInfo( long koin)
    {
        // The sap label is hidden, but GetEffectSize still counts its width and height.
        this.mLblSap.gameObject.SetActive(false);

        this.mLblKoin.text = RallatorUtil.FormatCurrency(koin);
    }

    public Vector2 GetEffectSize()
    {
        float w = Mathf.Max(this.mLblKoin.width, this.mLblSap.width);
        float h = this.mLblKoin.height + this.mLblSap.height + 5;

        return new Vector2(w, h);
    }

    public void Move(Vector2 pointFrom, Vector2 pointTo)
    {
        this.gameObject.transform.localPosition = pointFrom;
        iTweenHelper.MoveGameObject(this.gameObject, pointTo, 0.8f, iTween.EaseType.linear);
        StartCoroutine(DelayDestroy(1.7f));
    }

    IEnumerator DelayDestroy(float delay)
    {
        yield return new WaitForSeconds(delay);
        UnityEngine.Object.Destroy(this.gameObject);
    }


    void Update()
    {
    }
}
