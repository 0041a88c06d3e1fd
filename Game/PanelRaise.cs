/*
 * Lets the player pick a koin amount with a slider, either across a range from koinMin to koinMax
 * or from a list of fixed values. A caller chooses the mode with SetSliderMinMax or
 * SetSliderFixedValue. Each of these resets the slider to 0 and runs ValueChanged, which maps the
 * slider position to mKoinValue and shows it formatted in the koin label. GetSliderValue returns
 * that value. WhiteSpaceCloseClick runs the hide callback and destroys the panel unless help mode
 * is on.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelRaise : MonoBehaviour
{
    //Mode fixed value (100-200-300-400-500-600)
    private const int MODE_FIXED_VALUE = 1;
    /// <summary>
    /// Range mode maps the slider linearly between koinMin and koinMax.
    /// </summary>
    private const int MODE_SLIDER_VALUE = 2;

    //Gia tri input
    public GameObject TextInput;
    //list fixed gia tri
    public List<long> lstFixedValue;
    //gia tri min
	public long koinMin = 1000;
    //gia tri max
	public long koinMax = 1000000;
    //Gia tri ket qua
    public long mKoinValue = 0;

    //callback tra ve gia tri ket qua
    public HidePanelCallBack hidePanelCallBack;
    public delegate void HidePanelCallBack();

    //Message define
    //Mode thiet lap gia tri: default data fix = 1, value sieu nho - lon = 2
    private int mMode = MODE_SLIDER_VALUE;
    //step gia tri silder
    private float sliderStep = 1.0f;
    /// <summary>
    /// In help mode the WidgetSpace child is hidden and closing keeps the panel alive.
    /// </summary>
    private bool onHelp = false;
    private GameObject widgetSpace;

    // Use this for initialization
    public void Start()
    {
        widgetSpace = transform.Find("WidgetSpace").gameObject;
        SetOnHelp(onHelp);
    }

    public void SetOnHelp(bool help)
    {
        onHelp = help;
        // The child is looked up again here because SetOnHelp can be called before Start.
        widgetSpace = transform.Find("WidgetSpace").gameObject;
        if (onHelp)
        {
            widgetSpace.SetActive(false);
        }
        else
        {
            widgetSpace.SetActive(true);
        }
    }
    
    /**
     * Event change value in slider
     */
    public void ValueChanged()
    {
        Debug.Log("value changed = " + mMode);
        //Default value
        UISlider slider = gameObject.transform.Find("VerSeekBar/ControlSlider").GetComponent<UISlider>();
        if (slider == null) return;

        if (mMode == MODE_SLIDER_VALUE)
        {
            float v = slider.value;
            // After SetSliderMinMax, sliderStep equals koinMax - koinMin. For example, with min
            // 1000, max 5000 and a slider value of 0.37, this gives 2480, which is rounded down to
            // 2400.
            float value = koinMin + v * sliderStep;
            float roundValue = 0;

            // Amounts round down to a step of 10 when the max is below 1000, and to a step of 100
            // otherwise.
            if (koinMax < 1000)
            {
                roundValue = (int) value / 10;
                roundValue = roundValue * 10;
            }
            else {
                roundValue = (int) value / 100;
                roundValue = roundValue * 100;
            }

            // Rounding down can fall below the minimum. For example, with min 1050 a value of 1080
            // becomes 1000, so it is raised back to 1050.
            if (roundValue < koinMin)
            {
                roundValue = koinMin;
            }
            
            // The slider ends are pinned to the exact limits, so a max that is not a step multiple
            // can still be reached.
            if (v == 0)
            {
                roundValue = koinMin;
            }
            else if (v == 1)
            {
                roundValue = koinMax;
            }

            mKoinValue = (long) roundValue;
            UILabel label = transform.Find("VerSeekBar/LabelKoin").GetComponent<UILabel>();
            if (label != null)
                label.text = RallatorUtil.FormatCurrency(mKoinValue);
        }
        else {

            if (lstFixedValue.Count == 0) return;

            int numValue = lstFixedValue.Count;
            // n values split the slider into n - 1 equal ranges. With a single value, numRange is
            // forced to 1 to keep rangeUnit finite.
            int numRange = numValue - 1;
			
            if (numRange <= 0)
                numRange = 1;

            float rangeUnit = 1f / numRange;
            
            float value = slider.value;
            // With 6 values rangeUnit is 0.2, so a slider value of 0.45 gives index 2.
            int rangeIndex = (int)(value / rangeUnit);

            // With a single value, a slider value of 1 would give index 1, so the index is clamped
            // to 0.
            if (rangeIndex > numValue - 1)
            {
                rangeIndex = numValue - 1;
            }

            long sValue = lstFixedValue[rangeIndex];

            if (value == 0)
            {
                sValue = (long)lstFixedValue[0];
            }
            else if (value == 1)
            {
                sValue = (long)lstFixedValue[lstFixedValue.Count - 1];
            }

            mKoinValue = sValue;

            UILabel label = TextInput.transform.Find("VerSeekBar/LabelKoin").GetComponent<UILabel>();
            if (label != null)
                label.text = RallatorUtil.FormatCurrency(mKoinValue);
        }
    }
    
    /// <summary>
    /// Fixed mode keeps a reference to the caller's list and resets the slider to 0, so the first
    /// value is shown.
    /// </summary>
    public void SetSliderFixedValue(string title, List<long> lstFixedValue, HidePanelCallBack callback)
    {
        this.lstFixedValue = lstFixedValue;
        hidePanelCallBack = callback;

        GameObject labelTitleBtn = transform.Find("LabelTitle").GetComponent<UILabel>().gameObject;
        labelTitleBtn.GetComponent<UILabel>().text = title;

        mMode = MODE_FIXED_VALUE;

        UISlider slider = gameObject.transform.Find("VerSeekBar/ControlSlider").GetComponent<UISlider>();
        if (slider == null) return;

        slider.value = 0;
        ValueChanged();
    }

    public void SetSliderMinMax(long koinMin, long koinMax, HidePanelCallBack callback)
    {
        this.koinMin = koinMin;
        this.koinMax = koinMax;
        hidePanelCallBack = callback;

        // This is the range width that ValueChanged multiplies the 0 to 1 slider value by.
        this.sliderStep = koinMax - koinMin;

        UISlider slider = gameObject.transform.Find("VerSeekBar/ControlSlider").GetComponent<UISlider>();
        if (slider == null) return;

        slider.value = 0;
        mMode = MODE_SLIDER_VALUE;
        ValueChanged();
    }

    /// <summary>
    /// Only moves the slider to its end. mKoinValue follows only when ValueChanged runs.
    /// </summary>
    public void SetMax()
    {
        UISlider slider = gameObject.transform.Find("VerSeekBar/ControlSlider").GetComponent<UISlider>();
        if (slider == null) return;

        slider.value = 1;
    }

    /// <summary>
    /// Writes the label directly and leaves mKoinValue unchanged.
    /// </summary>
    public void SetText(string txt)
    {
        UILabel label = gameObject.transform.Find("VerSeekBar/LabelKoin").GetComponent<UILabel>();
        if (label != null)
            label.text = txt;
    }

    public long GetSliderValue()
    {
        return mKoinValue;
    }

    /// <summary>
    /// The callback runs first. The panel is then destroyed only when it is not in help mode.
    /// </summary>
    public void WhiteSpaceCloseClick()
    {
        if (hidePanelCallBack != null) 
        {
            hidePanelCallBack();
        }

        if (!onHelp)
        {
            Destroy(gameObject);
        }
    }
}
