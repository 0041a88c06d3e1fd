/*
 * Lets the player pick a coin amount with a slider, either mapped linearly from koinMin to koinMax
 * with rounding or snapped to entries of a fixed list. SetSliderMinMax or SetSliderFixedValue sets
 * the mode and data, resets the slider to 0 and calls ValueChanged, which computes mKoinValue and
 * writes it formatted into the "Label" child of TextInput. The plus and minus handlers step the
 * slider by a tenth or by one list entry and repeat the same calculation. ButtonOkClick parses the
 * amount back from that label text rather than from mKoinValue, hands it to koinSelectCallback and
 * destroys the panel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Coin amount picker that works either as a free min-to-max slider or by stepping through a fixed
/// list of values.
/// </summary>
public class PanelKoinSlider : MonoBehaviour
{
    //Mode fixed value (100-200-300-400-500-600)
    private const int MODE_FIXED_VALUE = 1;
    /// <summary>
    /// Default mode; mMode stays here until SetSliderFixedValue switches it to fixed mode.
    /// </summary>
    private const int MODE_SLIDER_VALUE = 2;
    
    /// <summary>
    /// Its "Label" child shows the formatted amount, and ButtonOkClick reads the final value back
    /// from that same child.
    /// </summary>
    public GameObject TextInput;
    //list fixed gia tri
    [HideInInspector]
    public List<long> lstFixedValue;
    //gia tri min
	[HideInInspector]
    public long koinMin = 1000;
    //gia tri max
    [HideInInspector]
    public long koinMax = 1000000;
    //Gia tri ket qua
    [HideInInspector]
    public long mKoinValue  = 0;
    
    //callback tra ve gia tri ket qua
    public KoinSelectDelegate koinSelectCallback;
    /// <summary>
    /// Receives the amount parsed from the label when OK is pressed.
    /// </summary>
    public delegate void KoinSelectDelegate(long koin);

    /// <summary>
    /// Count of fixed values and number of gaps between them, cached by the last fixed-mode
    /// ValueChanged and reused by the plus button's upper cap.
    /// </summary>
    private int numValue;
    private int numRange;
    /// <summary>
    /// Fields so the plus button can continue from the last slider position in fixed mode.
    /// </summary>
    private float rangeUnit;
    private int rangeIndex;

    //Message define
    //Mode thiet lap gia tri: default data fix = 1, value sieu nho - lon = 2
    private int mMode       = MODE_SLIDER_VALUE;
    //step gia tri silder
    private float sliderStep   = 1.0f;
    /// <summary>
    /// Slider reading from the last fixed-mode ValueChanged; the slider-mode branches declare a
    /// local of the same name that hides this field.
    /// </summary>
    private float value;
    /// <summary>
    /// Rounded amount, kept as a float until it is cast to long into mKoinValue.
    /// </summary>
    private float roundValue;

    //Label title
    public UILabel mLblTitle;
    //Ui panel
    public UIPanel mUiPanel;

    // Use this for initialization
    public void Start()
    {

    }

    public void SetTitle(string title)
    {
        mLblTitle.text = title;
    }

    /// <summary>
    /// A higher UIPanel depth draws this panel above panels with lower depth.
    /// </summary>
    public void SetDepthPanel(int depth)
    {
        mUiPanel.depth = depth;
    }
    
    /**
     * Event change value in slider
     */
    public void ValueChanged()
    {
        //Default value
        Transform sliderGo = gameObject.transform.Find("Content/ControlSlider");

        GameObject content = sliderGo.gameObject;
        UISlider slider = content.GetComponent<UISlider>();

        // If the found object has no UISlider, the stored amount and label stay as they were.
        if (slider == null) return;

        if (mMode == MODE_SLIDER_VALUE)
        {
            // NGUI slider value, from 0 at one end to 1 at the other.
            float v = slider.value;
            // Slider 0..1 maps linearly to koinMin..koinMax, because sliderStep holds the range
            // span.
            float value = koinMin + v * sliderStep;
            roundValue = 0;

            // Rounds down to tens below 1000 max, hundreds otherwise; 12345 gives 12300.
            if (koinMax < 1000)
            {
                // The cast applies before the division, so this is integer division: with koinMax
                // 500, a value of 237.6 becomes 237 / 10 = 23, then 230.
                roundValue = (int) value / 10;
                roundValue = roundValue * 10;
            }
            else {
                roundValue = (int) value / 100;
                roundValue = roundValue * 100;
            }

            // Rounding down can drop below a koinMin that is not a multiple of the step, e.g.
            // koinMin 1050 rounds to 1000 and is lifted back to 1050.
            if (roundValue < koinMin)
            {
                roundValue = koinMin;
            }
            
            // Slider ends are pinned exactly to the bounds so rounding never hides min or max.
            if (v == 0)
            {
                roundValue = koinMin;
            }
            else if (v == 1)
            {
                roundValue = koinMax;
            }

            mKoinValue = (long) roundValue;

            // The amount is already stored, so a missing input only skips the label update.
            if (TextInput == null) return;

            Transform labelGo = TextInput.transform.Find("Label");

            GameObject label = labelGo.gameObject;
            UILabel labelUI = label.GetComponent<UILabel>();
            if (labelUI != null)
                labelUI.text = RallatorUtil.FormatCurrency(mKoinValue);
        }
        else {

            // An empty list returns early and leaves mKoinValue unchanged.
            if (lstFixedValue.Count == 0) return;

            numValue = lstFixedValue.Count;
            numRange = numValue - 1;
			
            // With one value, using one range avoids dividing by zero; the index is then capped to
            // 0.
            if (numRange <= 0)
                numRange = 1;

            rangeUnit = 1f / numRange;
            value = slider.value;
            // Four values give 1/3 per range; slider 0.5 picks index 1.
            rangeIndex = (int)(value / rangeUnit);

            // Only reachable at slider 1 with a single value: numRange is forced to 1, so the
            // index computes to 1 and is capped back to 0.
            if (rangeIndex > numValue - 1)
            {
                rangeIndex = numValue - 1;
            }

            long sValue = lstFixedValue[rangeIndex];

            // Pins the exact ends to the first and last entries regardless of float division.
            if (value == 0)
            {
                sValue = (long)lstFixedValue[0];
            }
            else if (value == 1)
            {
                sValue = (long)lstFixedValue[lstFixedValue.Count - 1];
            }

            mKoinValue = sValue;

            if (TextInput == null) return;

            Transform labelGo = TextInput.transform.Find("Label");

            GameObject label = labelGo.gameObject;
            UILabel labelUI = label.GetComponent<UILabel>();
            if (labelUI != null)
                labelUI.text = RallatorUtil.FormatCurrency(mKoinValue);
        }
    }
    
    /// <summary>
    /// Plus button; steps toward the maximum in whichever mode is active.
    /// </summary>
    public void setCongClick(){
        if (mMode == MODE_SLIDER_VALUE)
        {
            Transform sliderGo = gameObject.transform.Find("Content/ControlSlider");

            GameObject content = sliderGo.gameObject;
            UISlider slider = content.GetComponent<UISlider>();
            float v = slider.value;
            // Each press moves the slider by a tenth of the range.
            v += 0.1f;

            // Clamped so repeated presses stop at the top end.
            if (v > 1) v = 1;

            slider.value = v;

            float value = koinMin + v * sliderStep;
            roundValue = 0;

            if (koinMax < 1000)
            {
                roundValue = (int) value / 10;
                roundValue = roundValue * 10;
            }
            else
            {
                roundValue = (int) value / 100;
                roundValue = roundValue * 100;
            }

            if (roundValue < koinMin)
            {
                roundValue = koinMin;
            }
            
            // Unlike ValueChanged, this handler also caps the amount at koinMax.
            if (roundValue > koinMax)
            {
                roundValue = koinMax;
            }
            
            if (v == 0)
            {
                roundValue = koinMin;
            }
            else if (v == 1)
            {
                roundValue = koinMax;
            }
            
            mKoinValue = (long) roundValue;
            
            if (TextInput == null) return;
            
            Transform labelGo    = TextInput.transform.Find("Label");
            
            GameObject label     = labelGo.gameObject;
            UILabel labelUI = label.GetComponent<UILabel>();
            if (labelUI != null)
                labelUI.text = RallatorUtil.FormatCurrency(mKoinValue);
        }
        else
        {
            // Fixed mode moves by one list entry instead of by a tenth of the slider.
            Transform sliderGo = gameObject.transform.Find("Content/ControlSlider");
            GameObject content = sliderGo.gameObject;
            UISlider slider = content.GetComponent<UISlider>();
            
            // This relies on rangeIndex and rangeUnit set by an earlier ValueChanged call in fixed
            // mode.
            rangeIndex = rangeIndex + 1;
            // Caps at the last entry, so a press on the last value leaves the index there.
            if (rangeIndex > numValue - 1)
            {
                rangeIndex = numValue - 1;
            }
            
            long sValue = lstFixedValue[rangeIndex];
            // The slider is moved to match the new index, e.g. index 2 of four values gives 2/3.
            slider.value = rangeIndex * rangeUnit;
            
            // value is the field written by the last ValueChanged, so these checks test that
            // earlier reading, not the new slider position.
            if (value == 0)
            {
                sValue = (long)lstFixedValue[0];
            }
            else if (value == 1)
            {
                sValue = (long)lstFixedValue[lstFixedValue.Count - 1];
            }
            
            mKoinValue = sValue;

            if (TextInput == null) return;

            Transform labelGo = TextInput.transform.Find("Label");

            GameObject label = labelGo.gameObject;
            UILabel labelUI = label.GetComponent<UILabel>();
            if (labelUI != null)
                labelUI.text = RallatorUtil.FormatCurrency(mKoinValue);
        }
    }
    
    /// <summary>
    /// Minus button; mirrors setCongClick but steps toward the minimum.
    /// </summary>
    public void setTruClick(){

        if (mMode == MODE_SLIDER_VALUE)
        {
            Transform sliderGo = gameObject.transform.Find("Content/ControlSlider");

            GameObject content = sliderGo.gameObject;
            UISlider slider    = content.GetComponent<UISlider>();
            float v = slider.value;
            // Clamped so repeated presses stop at the bottom end.
            v -= 0.1f; if (v < 0) v = 0;

            slider.value = v;

            float value = koinMin + v * sliderStep;
            roundValue = 0;
            
            if (koinMax < 1000)
            {
                roundValue = (int) value / 10;
                roundValue = roundValue * 10;
            }
            else {
                roundValue = (int) value / 100;
                roundValue = roundValue * 100;
            }

            if (roundValue < koinMin)
            {
                roundValue = koinMin;
            }
            
            if (roundValue > koinMax)
            {
                roundValue = koinMax;
            }
            
            if (v == 0)
            {
                roundValue = koinMin;
            }
            else if (v == 1)
            {
                roundValue = koinMax;
            }
            
            mKoinValue = (long) roundValue;
            
            if (TextInput == null) return;
            
            Transform labelGo    = TextInput.transform.Find("Label");
            
            GameObject label     = labelGo.gameObject;
            UILabel labelUI = label.GetComponent<UILabel>();
            if (labelUI != null)
                labelUI.text = RallatorUtil.FormatCurrency(mKoinValue);

        }
        else
        {
            Transform sliderGo = gameObject.transform.Find("Content/ControlSlider");
            GameObject content = sliderGo.gameObject;
            UISlider slider = content.GetComponent<UISlider>();

            rangeIndex = rangeIndex - 1;
            // Floors at the first entry; this branch has no end pinning based on the stored slider
            // reading.
            if (rangeIndex < 0)
            {
                rangeIndex = 0;
            }

            long sValue = lstFixedValue[rangeIndex];
            slider.value = rangeIndex * rangeUnit;

            mKoinValue = sValue;

            if (TextInput == null) return;

            Transform labelGo = TextInput.transform.Find("Label");

            GameObject label = labelGo.gameObject;
            UILabel labelUI = label.GetComponent<UILabel>();
            if (labelUI != null)
                labelUI.text = RallatorUtil.FormatCurrency(mKoinValue);
        }

    }

    /**
     * Set silder default option 1-2-3-4.Dinh dao tien
     */
    public void SetSliderFixedValue(string title, List<long> lstFixedValue, KoinSelectDelegate callback)
    {
        // Keeps the caller's list object, so later edits to that list are seen on the next
        // recalculation.
        this.lstFixedValue = lstFixedValue;
        koinSelectCallback = callback;

        // The title goes to the "Content/LabelTitle" child found by path, not through mLblTitle as
        // SetTitle does.
        GameObject labelTitleBtn = transform.Find("Content/LabelTitle").GetComponent<UILabel>().gameObject;
        labelTitleBtn.GetComponent<UILabel>().text = title;

        mMode = MODE_FIXED_VALUE;

        Transform sliderGo = gameObject.transform.Find("Content/ControlSlider");

        GameObject content = sliderGo.gameObject;
        UISlider slider = content.GetComponent<UISlider>();
        if (slider == null) return;

        // Resetting to 0 and recalculating starts the amount at the first list entry.
        slider.value = 0;
        ValueChanged();
    }

    
    /**
     * Set Silder gia tri min - max
     */
    public void SetSliderMinMax(string title, long koinMin, long koinMax, KoinSelectDelegate callback)
    {
        this.koinMin = koinMin;
        this.koinMax = koinMax;
        koinSelectCallback = callback;

        GameObject labelTitleBtn = transform.Find("Content/LabelTitle").GetComponent<UILabel>().gameObject;
        labelTitleBtn.GetComponent<UILabel>().text = title;
        
        // Stored so a full slider (1) adds exactly the span to koinMin.
        this.sliderStep = koinMax - koinMin;
        
        Transform sliderGo = gameObject.transform.Find("Content/ControlSlider");
        
        GameObject content = sliderGo.gameObject;
        UISlider slider    = content.GetComponent<UISlider>();
        if (slider == null) return;
        
        // Starts at koinMin, since ValueChanged pins a slider value of 0 to the minimum.
        slider.value       = 0;
        mMode              = MODE_SLIDER_VALUE;
        ValueChanged();
    }

    public void ButtonOkClick()
    {
        // The callback receives whatever the label shows, so the label and mKoinValue must agree
        // for the result to match the computed amount.
        UILabel value = TextInput.transform.Find("Label").GetComponent<UILabel>();
        string stringValue = value.text;
        // Removes dot separators so the formatted label text parses as a number; a parse failure
        // skips the callback but still closes the panel.
        stringValue = stringValue.Replace(".", string.Empty);

        try
        {
            long longValue = long.Parse(stringValue);
            if (koinSelectCallback != null)
                koinSelectCallback(longValue);
        }
        catch (System.Exception)
        {

        }

        // The panel is destroyed whether or not parsing succeeded or a callback was set.
        Destroy(gameObject);
    }

    public void ButtonCloseClick()
    {
        // Closes without calling koinSelectCallback.
        Destroy(gameObject);
    }
}
