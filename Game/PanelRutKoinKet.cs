/*
 * A dialog for withdrawing an amount picked from a fixed list, using a slider and plus/minus
 * buttons, and sending it with a second-level password. The slider range 0..1 is split into
 * Count-1 equal steps. ValueSliderChanged maps the slider position to an index in the list, and
 * the buttons step that index and move the slider to match. The chosen amount is shown formatted
 * in mGoTextBlind's label, and ButtonRutKoinClick parses it back from that label.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelRutKoinKet : MonoBehaviour {
    public GameObject mGoTextBlind;
	private long mKoinValue;
	private GameObject goPopList;
	/// <summary>
	/// Default values used until SetSliderFixedValue replaces the list.
	/// </summary>
	private List<long> lstFixedValue = new List<long>() {
		1, 2, 3, 4, 5
	};
	
	// Use this for initialization
	private void Start () {
		// Start looks the object up by path, replacing any value set in the inspector.
		mGoTextBlind = transform.Find("Content/TextBlind").gameObject;
	}
	
	public void SetSliderFixedValue(List<long> lstFixedValue) {
		this.lstFixedValue = lstFixedValue;
		UISlider slider = gameObject.transform.Find("Content/ControlSlider").GetComponent<UISlider>();
		
		if(slider == null) {
			return;
		}

		// Resets the slider to the first value and recomputes the amount shown.
		slider.value = 0.0f;
		ValueSliderChanged();
	}
	
	public void ValueSliderChanged() {
		UISlider slider = gameObject.transform.Find("Content/ControlSlider").GetComponent<UISlider>();
		
		if(slider == null) {
			return;
		}
		
		if(lstFixedValue.Count == 0) {
			return;
		}
		
		numValue = lstFixedValue.Count;
		// Example: five values give 4 ranges and a unit of 0.25, so a slider at 0.6 gives index 2
		// (0.6/0.25 = 2.4). A single value forces numRange to 1, so the unit is 1 and the index is
		// clamped to 0.
		numRange = numValue - 1;
		
		if(numRange <= 0) {
			numRange = 1;
		}
		
		rangeUnit = 1.0f / numRange;
		value = slider.value;
		rangeIndex = (int)(value / rangeUnit);
		
		if(rangeIndex > numValue - 1) {
			rangeIndex = numValue - 1;
		}
		
		long koinValue = lstFixedValue[rangeIndex];
		
		// The two ends of the slider are pinned to the first and last values.
		if(value == 0.0f) {
			koinValue = lstFixedValue[0];
		} else if(value == 1.0f) {
			koinValue = lstFixedValue[lstFixedValue.Count - 1];
		}
		
		mKoinValue = koinValue;
		
		if(mGoTextBlind == null) {
			return;
		}
		
		UILabel lbVal = mGoTextBlind.transform.Find("Label").GetComponent<UILabel>();
		
		if(lbVal != null) {
		    lbVal.text = RallatorUtil.FormatCurrency(mKoinValue);
		}
		
	}
    
	/// <summary>
	/// These fields are shared between the slider handler and the plus/minus buttons, which need
	/// ValueSliderChanged to have run first to set numValue and rangeUnit.
	/// </summary>
	private int numValue;
	private int numRange;
	private float rangeUnit;
	private int rangeIndex;
	private float value;
	
    public void ButtonCongClick() {
		UISlider slider = transform.Find("Content/ControlSlider").GetComponent<UISlider>();
		// Example: with unit 0.25, index 2 becomes 3 and the slider moves to 0.75. The index is
		// clamped at the last entry.
		rangeIndex = rangeIndex + 1;
		
		if(rangeIndex > numValue - 1) {
			rangeIndex = numValue - 1;
		}
		
		long koinValue = lstFixedValue[rangeIndex];
		slider.value = rangeIndex * rangeUnit;
		
		// value is the slider reading stored by the last ValueSliderChanged, not the position just
		// set.
		if(value == 0.0f) {
			koinValue = lstFixedValue[0];
		} else if(value == 1.0f) {
			koinValue = lstFixedValue[lstFixedValue.Count - 1];
		}
		
		mKoinValue = koinValue;
		
		if(mGoTextBlind == null) {
			return;
		}
		
		UILabel lbVal = mGoTextBlind.transform.Find("Label").GetComponent<UILabel>();
		
		if(lbVal != null) {
		    lbVal.text = RallatorUtil.FormatCurrency(mKoinValue);
		}
	}
	
	public void ButtonTruClick() {
		UISlider slider = transform.Find("Content/ControlSlider").GetComponent<UISlider>();
		
		// At the far right end the index is first set to the last entry, so one step back lands on
		// the second-to-last value.
		if(slider.value == 1.0f) {
			rangeIndex = numValue - 1;
		}
		
		rangeIndex = rangeIndex - 1;
		
		if(rangeIndex < 0) {
			rangeIndex = 0;
		}
		
		long koinValue = lstFixedValue[rangeIndex];
		
		slider.value = rangeIndex * rangeUnit;

		if(value == 0.0f) {
			koinValue = lstFixedValue[0];
		} else if(value == 1.0f) {
			koinValue = lstFixedValue[lstFixedValue.Count - 1];
		}
                
		mKoinValue = koinValue;
		
		if(mGoTextBlind == null) {
			return;
		}
		
		UILabel lbVal = mGoTextBlind.transform.Find("Label").GetComponent<UILabel>();
		
		if(lbVal != null) {
		    lbVal.text = RallatorUtil.FormatCurrency(mKoinValue);
		}			
	}	
	
	public void ButtonCloseClick() {
		Destroy(gameObject);
	}
	
	public void ButtonRutKoinClick() {
		UIInput pwdInput2 = transform.Find("Content/TextPwd1").GetComponent<UIInput>();
		string pwd2 = pwdInput2.value.Trim();
		
        UILabel valueLabel = mGoTextBlind.transform.Find("Label").GetComponent<UILabel>();
		// Strips the dots from the formatted label before parsing the amount.
		string strVal = valueLabel.text.Replace(".",string.Empty);
        long koinValue = long.Parse(strVal);

		// An empty password shows a toast and keeps the dialog open; the amount has already been
		// parsed by this point.
		if(pwd2.Equals(string.Empty)) {
			ShowToastMessage("Hãy nhập mật khẩu cấp 2");
		} else {
	        BemContext.GetInstance().session.PutPullKoinSafeBox(pwd2, koinValue, 0);
			Destroy(gameObject);
		}
	}
	
	private void ShowToastMessage(string msg) {
		BaseScene scene = BemContext.GetInstance().mCurrentScence;
		
		if(scene != null) {
		    scene.ShowToastMessage(msg);
        }
	}
			
}
