/*
 * Dialog for creating a game table. Start fills the player-count popup according to the current
 * game code. The slider and the plus and minus buttons pick a blind from lstFixedValue and show it
 * formatted in the blind label. ButtonCreateClick reads the popup, password, blind label and name,
 * then asks the session to create the table. ValueSliderChanged is the only place that sets
 * numValue and rangeUnit, so it must run before the buttons are used.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelCreateTable : MonoBehaviour {

	public GameObject mGoTextBlind;
	public GameObject mGoTextName;
    /// <summary>
    /// These blind choices are used until SetSliderFixedValue replaces them. The list passed in is
    /// kept as it is, not copied.
    /// </summary>
    private List<long> lstFixedValue = new List<long>() { 1, 2, 3, 4, 5 };
	private GameObject goPopList;
	/// <summary>
	/// Player-count choices for games other than poker, xito, xocdia and taixiu. ButtonCreateClick
	/// maps entry index i to i + 2 players.
	/// </summary>
	private static List<string> lstItems = new List<string>(){
		"2 người chơi", 
		"3 người chơi", 
		"4 người chơi"
	};

	private static List<string> lstItemsForPoker = new List<string>(){
		"5 người chơi", 
		"9 người chơi" 
	};

	private static List<string> lstItemsForXiTo = new List<string>(){
		"5 người chơi" 
	};

	private static List<string> lstItemsForXocdia = new List<string>(){
		"9 người chơi" 
	};

	private long mKoinValue;

	// Use this for initialization
	void Start () {
		goPopList = this.transform.Find("Content/ControlPopupList").gameObject;
		UIPopupList popupList = goPopList.GetComponent<UIPopupList>();
		if(goPopList != null){
			string currCode = BemContext.GetInstance().currentGameCode;
			// Each game gets its own choices, and the last entry, the largest count, is selected
			// by default.
			if(currCode.Equals("xocdia") || currCode.Equals("taixiu")){
				popupList.items = lstItemsForXocdia;
				popupList.value = lstItemsForXocdia[lstItemsForXocdia.Count - 1];
			} else if(currCode.Equals("xito")){
				popupList.items = lstItemsForXiTo;
				popupList.value = lstItemsForXiTo[lstItemsForXiTo.Count - 1];
			} else if(currCode.Equals("poker")){
				popupList.items = lstItemsForPoker;
				popupList.value = lstItemsForPoker[lstItemsForPoker.Count - 1];
			} else {
				popupList.items = lstItems;
				popupList.value = lstItems[lstItems.Count - 1];
			}
		}
		this.mGoTextBlind = this.transform.Find("Content/TextBlind").gameObject;
	}

    public void SetSliderFixedValue(List<long> lstFixedValue)
    {
        this.lstFixedValue = lstFixedValue;
        UISlider controlSlider = this.gameObject.transform.Find("Content/ControlSlider").GetComponent<UISlider>();
        if (controlSlider == null)
        {
            return;
        }
        // Resetting the slider to 0 selects the first blind of the new list.
        controlSlider.value = 0f;
        ValueSliderChanged();
    }

    public void ValueSliderChanged()
    {
        UISlider controlSlider = this.gameObject.transform.Find("Content/ControlSlider").GetComponent<UISlider>();
        if (controlSlider == null)
        {
            return;
        }
        if (this.lstFixedValue.Count == 0)
        {
            return;
        }
        // With 5 values, numRange is 4 and rangeUnit is 0.25. A slider at 0.6 gives 0.6 / 0.25 =
        // 2.4, so index 2 and blind lstFixedValue[2]. A single value keeps numRange at 1, so a
        // slider at 1 gives index 1, which the clamp turns into 0.
        numValue = lstFixedValue.Count;
        numRange = numValue - 1;
        if (numRange <= 0)
        {
            numRange = 1;
        }
        rangeUnit = 1f / numRange;

        this.value = controlSlider.value;
        rangeIndex = (int)(value / rangeUnit);
        if (rangeIndex > (numValue - 1))
        {
            rangeIndex = numValue - 1;
        }
        long num = lstFixedValue[rangeIndex];

        // The slider ends are pinned to the first and last values whatever index was computed.
        if (this.value == 0f)
        {
            num = lstFixedValue[0];
        }
        else if (this.value == 1f)
        {
            num = (lstFixedValue[lstFixedValue.Count - 1]);
        }
        this.mKoinValue = num;
        if (this.mGoTextBlind == null)
        {
            return;
        }
        UILabel textBlind = this.mGoTextBlind.transform.Find("Label").GetComponent<UILabel>();
        if (textBlind != null)
        {
            textBlind.text = RallatorUtil.FormatCurrency(this.mKoinValue);
        }
    }
    /// <summary>
    /// Shared slider state. ValueSliderChanged sets it, and ButtonCongClick and ButtonTruClick move
    /// rangeIndex one step at a time.
    /// </summary>
    private int numValue;
    private int numRange;
    private float rangeUnit;
    private int rangeIndex;
    private float value;
    public void ButtonCongClick()
    {
        UISlider controlSlider = this.gameObject.transform.Find("Content/ControlSlider").GetComponent<UISlider>();
        long num = 0L;
        // Steps one value up and moves the slider to match. From index 3 of 5 values this gives
        // index 4 and slider 1.
        rangeIndex = rangeIndex + 1;
        if (rangeIndex > (numValue - 1))
        {
            rangeIndex = numValue - 1;
        }
        num = lstFixedValue[rangeIndex];
        controlSlider.value = rangeIndex * rangeUnit;

        // value is the position last stored by ValueSliderChanged, not the slider position just
        // set here.
        if (this.value == 0f)
        {
            num = lstFixedValue[0];
        }
        else if (this.value == 1f)
        {
            num = (lstFixedValue[lstFixedValue.Count - 1]);
        }

        this.mKoinValue = num;
        if (this.mGoTextBlind == null)
        {
            return;
        }
        UILabel textBlind = this.mGoTextBlind.transform.Find("Label").GetComponent<UILabel>();
        if (textBlind != null)
        {
            textBlind.text = RallatorUtil.FormatCurrency(this.mKoinValue);
        }
    }

    public void ButtonTruClick()
    {
        UISlider controlSlider = this.gameObject.transform.Find("Content/ControlSlider").GetComponent<UISlider>();
        long num = 0L;
        // At the right end the index is first reset to the last one. So one step down from slider
        // 1 with 5 values lands on index 3 and slider 0.75.
        if (controlSlider.value == 1f)
        {
            rangeIndex = numValue - 1;
        }
        rangeIndex = rangeIndex - 1;
        if (rangeIndex < 0)
        {
            rangeIndex = 0;
        }
        num = lstFixedValue[rangeIndex];
        controlSlider.value = rangeIndex * rangeUnit;

        if (this.value == 0f)
        {
            num = lstFixedValue[0];
        }
        else if (this.value == 1f)
        {
            num = (lstFixedValue[lstFixedValue.Count - 1]);
        }

        this.mKoinValue = num;
        if (this.mGoTextBlind == null)
        {
            return;
        }
        UILabel textBlind = this.mGoTextBlind.transform.Find("Label").GetComponent<UILabel>();
        if (textBlind != null)
        {
            textBlind.text = RallatorUtil.FormatCurrency(this.mKoinValue);
        }
    }
	
	public void ButtonCloseClick(){
		Destroy (this.gameObject);
	}

	public void ButtonCreateClick() {
		this.goPopList = this.transform.Find("Content/ControlPopupList").gameObject;
		UIPopupList popupList = this.goPopList.GetComponent<UIPopupList>();
		string selectedItem = popupList.value;
		// 4 stays when no branch matches, for example a game using the default list whose popup
		// value matches none of lstItems.
		int currMaxPlayer = 4;
		if (this.goPopList != null) {
			if(BemContext.GetInstance().currentGameCode.Equals("xocdia") || BemContext.GetInstance().currentGameCode.Equals("taixiu")){
				currMaxPlayer = 9;
			} else if(BemContext.GetInstance().currentGameCode.Equals("xito")){
				currMaxPlayer = 5;
			} else if(BemContext.GetInstance().currentGameCode.Equals("poker")){
				currMaxPlayer = 9;
				// Poker maps the first entry to 5 players and any other match to 9. No match keeps
				// 9.
				for (int i = 0; i < lstItemsForPoker.Count; i++) {
					if(selectedItem == lstItemsForPoker[i]) {
						if(i == 0)
							currMaxPlayer = 5;
						else
							currMaxPlayer = 9;
					}
				}
			} else {
				for (int i = 0; i < lstItems.Count; i++) {
					if(selectedItem == lstItems[i]) {
						currMaxPlayer = i+2;
						break;
					}
				}
			}
		}
		UILabel password = this.transform.Find("Content/TextPassword/Label").GetComponent<UILabel>();
		string pwd = password.text;
		UILabel blind = this.mGoTextBlind.transform.Find("Label").GetComponent<UILabel>();
		string blindStr = blind.text;
		// The blind is taken from the label text with dots removed, so text like 1.000 parses as
		// 1000.
		blindStr = blindStr.Replace(".",string.Empty);
		string tTableName = string.Empty;
		if(mGoTextName != null) {
			tTableName = mGoTextName.GetComponent<UIInput>().value;
			tTableName = tTableName.Trim();
		}
		// If the blind does not parse, the exception is swallowed and no table request is sent,
		// but the dialog still closes.
		try {
			long blindNum = long.Parse(blindStr);
			BemContext.GetInstance().session.CreateGambTable(currMaxPlayer, blindNum,
			                                                 BemContext.GetInstance().currentGameCode, pwd,
			                                                 tTableName);
		} catch (System.Exception) {
		}
		
		Destroy (this.gameObject);
	}
}
