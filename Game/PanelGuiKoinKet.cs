/*
 * Lets the user choose an amount from a fixed list of values with a slider or plus and minus
 * buttons, shows it formatted on a label, and on confirm sends it with a second-level password
 * through the session's safe-box call. The slider's 0 to 1 range is split into equal steps, one
 * per list entry. ValueSliderChanged stores the step count, step width and current index, and the
 * plus and minus handlers reuse those fields, so it must run before them. The amount sent is
 * parsed back from the label text.
 */
using UnityEngine;
using System.Collections.Generic;
public class PanelGuiKoinKet : MonoBehaviour {

    private long mKoinValue;
    /// <summary>
    /// The default steps are 1 to 5; SetSliderFixedValue replaces this list.
    /// </summary>
    private List<long> lstFixedValue = new List<long>{1, 2, 3, 4, 5};
    public GameObject mGoTextBlind;
    private GameObject goPopList;
	void Start () {
        // Start overwrites any inspector-assigned mGoTextBlind with the child found at
        // Content/TextBlind.
        mGoTextBlind = transform.Find("Content/TextBlind").gameObject;
	}

    public void SetSliderFixedValue(List<long> lstFixedValue)
    {
        this.lstFixedValue = lstFixedValue;
        
        UISlider slider = gameObject.transform.Find("Content/ControlSlider").GetComponent<UISlider>();
        if (slider == null)
        {
            return;
        }
        // Resetting the slider to 0 and recomputing at once shows the first value of the new list
        // and refreshes the stored step fields.
        slider.value = 0;
        ValueSliderChanged();
    }

    /// <summary>
    /// Step state shared with the plus and minus handlers: entry count, gap count, slider width per
    /// gap, current entry index, and the slider position last read by ValueSliderChanged.
    /// </summary>
    private int numValue;
    private int numRange;
    private float rangeUnit;
    private int rangeIndex;
    private float value;

    public void ValueSliderChanged()
    {
        UISlider slider = gameObject.transform.Find("Content/ControlSlider").GetComponent<UISlider>();
        if (slider == null)
        {
            return;
        }
        
        // An empty list leaves the stored amount and the label unchanged.
        if (lstFixedValue.Count == 0)
        {
            return;
        }
        numValue = lstFixedValue.Count;        
        numRange = numValue - 1;
        // A single entry has no gaps, so numRange is forced to 1 to avoid dividing by zero;
        // rangeUnit is then 1 and every position maps to index 0.
        if (numRange <= 0)
        {
            numRange = 1;
        }

        rangeUnit = 1.0f / numRange;
        
        value = slider.value;
        // The index truncates toward the lower step. With 5 values rangeUnit is 0.25, so a slider
        // value of 0.6 gives 2.4, which becomes index 2; only 1.0 reaches index 4, and the clamp
        // stops any overshoot past the last entry.
        rangeIndex = (int)(value / rangeUnit);
        if (rangeIndex > numValue - 1)
        {
            rangeIndex = numValue - 1;
        }
        long koin = lstFixedValue[rangeIndex];

        // The exact ends 0 and 1 are pinned to the first and last entries, whatever rounding the
        // division produced.
        if (value == 0)
        {
            koin = lstFixedValue[0];
        }
        else if (value == 1)
        {
            koin = lstFixedValue[lstFixedValue.Count - 1];
        }
        mKoinValue = koin;

        if (mGoTextBlind == null)
        {
            return;
        }
        UILabel blindLabel = mGoTextBlind.transform.Find("Label").GetComponent<UILabel>();
        if (blindLabel != null)
        {
            blindLabel.text = RallatorUtil.FormatCurrency(mKoinValue);
        }
    }

    public void ButtonCongClick()
    {

        UISlider slider = gameObject.transform.Find("Content/ControlSlider").GetComponent<UISlider>();
        
        // Steps one entry up, clamped at the last entry. The slider is moved to that step's
        // boundary; for example, index 3 of 5 gives 0.75.
        rangeIndex = rangeIndex + 1;
        if (rangeIndex > numValue - 1)
        {
            rangeIndex = numValue - 1;
        }
        long koin = lstFixedValue[rangeIndex];

        slider.value = rangeIndex * rangeUnit;

        // value is the field last written by ValueSliderChanged and is not updated in this method,
        // so these end checks use that earlier reading.
        if (value == 0)
        {
            koin = lstFixedValue[0];
        }
        else if (value == 1)
        {
            koin = lstFixedValue[lstFixedValue.Count - 1];
        }
        mKoinValue = koin;

        if (mGoTextBlind == null)
        {
            return;
        }
        UILabel blindLabel = mGoTextBlind.transform.Find("Label").GetComponent<UILabel>();
        if (blindLabel != null)
        {
            blindLabel.text = RallatorUtil.FormatCurrency(mKoinValue);
        }

    }

    public void ButtonTruClick()
    {
        UISlider slider = gameObject.transform.Find("Content/ControlSlider").GetComponent<UISlider>();

        // At the top end rangeIndex is first set to the last entry, so pressing minus from 1.0
        // always lands on the second-to-last entry.
        if (slider.value == 1.0f)
        {
            rangeIndex = numValue -1;
        }
        rangeIndex = rangeIndex - 1;
        if (rangeIndex < 0)
        {
            rangeIndex = 0;
        }
        long koin = lstFixedValue[rangeIndex];

        slider.value = rangeIndex * rangeUnit;

        if (value == 0)
        {
            koin = lstFixedValue[0];
        }
        else if (value == 1)
        {
            koin = lstFixedValue[lstFixedValue.Count - 1];
        }
        mKoinValue = koin;

        if (mGoTextBlind == null)
        {
            return;
        }
        UILabel blindLabel = mGoTextBlind.transform.Find("Label").GetComponent<UILabel>();
        if (blindLabel != null)
        {
            blindLabel.text =RallatorUtil.FormatCurrency(mKoinValue);
        }

    }

    public void ButtonCloseClick()
    {
        GameObject.Destroy(gameObject);
    }

    public void ButtonGuiKoinClick()
    {
        UIInput input = transform.Find("Content/TextPwd1").GetComponent<UIInput>();
        string strPass = input.value.Trim();

        UILabel blindLabel = mGoTextBlind.transform.Find("Label").GetComponent<UILabel>();
        // The amount comes from the displayed label with dots removed; for example 1.000.000
        // becomes 1000000. It is parsed before the password check.
        string numStr = blindLabel.text.Replace(".", string.Empty);
        long kundeValue = long.Parse(numStr);
        // An empty password shows a toast and keeps the panel open; otherwise the request is sent
        // and the panel closes.
        if (strPass.Equals(string.Empty))
        {
            ShowToastMessage("Hãy nhập mật khẩu cấp 2");
            return;
        }
        else
        {
            BemContext.GetInstance().session.PutPullKoinSafeBox(strPass, kundeValue, 1);
            GameObject.Destroy(gameObject);
        }
    }

    private void ShowToastMessage(string msg)
    {
        BaseScene scene = BemContext.GetInstance().mCurrentScence;
        if (scene != null)
        {
            scene.ShowToastMessage(msg);
        }
    }

}
