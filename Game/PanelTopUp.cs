/*
 * Top-up shop panel. Start reads the shared payment info to decide which methods are on (cards,
 * SMS, in-app purchase), sets each button's status badge, builds one SMS button per package and
 * one tab per available section, then opens a default tab. ButtonTabClick switches the highlighted
 * tab and the visible content. The in-app tab asks the PaymentListener for products, which come
 * back through DisplayIapProduct, and purchases go out through MakePayment. Card buttons open a
 * PanelTheCao dialog for the chosen issuer.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelTopUp : MonoBehaviour {
    /// <summary>
    /// Tab ids; they are also the tags given to the tab buttons and compared in ButtonTabClick.
    /// </summary>
    public const int TAB_SMS = 1;
    public const int TAB_CARD = 2;
    public const int TAB_IAP = 3;
    public const int TAB_EXCHANGE = 4;
    public const int TAB_LOG = 5;
    private bool smsOn    = false;
	private bool thecaoOn = false;
	private bool iapOn    = false;
    
    public GameObject mGoGroupTab;
	public GameObject layoutThecao;
	public GameObject layoutIAP;
    public GameObject layoutSms;
    public GameObject layoutText;
    public GameObject mGoTextArea;
    
    public List<GameObject> mLstGoIapItem = new List<GameObject>();
	private PaymentListener mPaymentListener;
	private bool mLoadIapDone = false;
    public List<GameObject> mLstGoTab = new List<GameObject>();
	private bool viettelOn = true;
    /// <summary>
    /// Copied from the shared context in Start; -1 hides the bit button.
    /// </summary>
    private int bitOn = -1;
	private bool vinaOn    = true;
	private bool mobiOn    = true;
	
	public void Start() {

        BemContext ctx = BemContext.GetInstance();
        ctx.session.getLognap();
        PaymentInfo paymentInfo = BemContext.GetInstance().mPaymentInfo;
		// The listener keeps a reference back to this panel, and it must exist before
		// ButtonTabClick below, which may call QueryProduct on it.
		mPaymentListener = new PaymentListener();
		mPaymentListener.mPanelShop = this;
		if (paymentInfo.mIapStatus == -1) {
			iapOn = false;
		} else {
			iapOn = true;
		}
		if (paymentInfo.mLstSmsInfo.Count > 0) {
			smsOn = true;
		} else {
			smsOn = false;
		}
		// Card top-up is on if at least one of the three issuers has a status other than -1.
		if (paymentInfo.mMobiStatus == -1 && paymentInfo.mVinaStatus == -1 && paymentInfo.mViettelStatus == -1) {
			thecaoOn = false;
		} else {
			thecaoOn = true;
		}
        Debug.Log("------ The cao on:" + thecaoOn);
        Debug.Log("------- Sms on: "+paymentInfo.mLstSmsInfo.Count);

        bitOn = BemContext.GetInstance().bitOn;

        //Set status
        GameObject gViettel = transform.Find("Content/TheCao/ButtonViettel").gameObject;
        GameObject gVina    = transform.Find("Content/TheCao/ButtonVina").gameObject;
        GameObject gMobi    = transform.Find("Content/TheCao/ButtonMobi").gameObject;
        GameObject gBit     = transform.Find("Content/TheCao/ButtonBit").gameObject;

        gViettel.GetComponent<PaymentStatusScript>().SetStatus(paymentInfo.mViettelStatus);
        gVina.GetComponent<PaymentStatusScript>().SetStatus(paymentInfo.mVinaStatus);
        gMobi.GetComponent<PaymentStatusScript>().SetStatus(paymentInfo.mMobiStatus);
        gBit.GetComponent<PaymentStatusScript>().SetStatus(bitOn);

        // Every child of the purchase scroll view that has a status script gets this one shared
        // in-app status.
        int iapStatus = paymentInfo.mIapStatus;
        
        Transform tIapScroll = layoutIAP.transform.Find("Scroll View");
        foreach (Transform tIap in tIapScroll.transform) {
            PaymentStatusScript scriptScript = tIap.GetComponent<PaymentStatusScript>();
            if (scriptScript != null) {
                scriptScript.SetStatus(iapStatus);
            }
        }
        if (bitOn == -1) {
            gBit.SetActive(false);
        }
        
        // LayoutTab has to run before ButtonTabClick, because ButtonTabClick highlights tabs by
        // walking the list that LayoutTab fills.
        LayoutSms();
		LayoutTab();
		
		// The default tab is cards if they are on, otherwise in-app purchase if that is on,
		// otherwise the exchange-rate text.
		if (thecaoOn) {
			ButtonTabClick(TAB_CARD);
		} else if (!thecaoOn && iapOn) {
			ButtonTabClick(TAB_IAP);
		} else {
            ButtonTabClick(TAB_EXCHANGE);
        }
	}

    /// <summary>
    /// Unhooks the purchase listener whenever the panel is disabled or destroyed.
    /// </summary>
    void OnDisable() {
        mPaymentListener.RemoveIapEventListener();
    }

    public void MakePayment(string productId)
	{
		mPaymentListener.PurchaseProduct(productId);
	}
	
	/// <summary>
	/// Matches each returned product to the prefilled button with the same product id, shows that
	/// button and binds the item to it.
	/// </summary>
	public void DisplayIapProduct(List<IapItem> lstIap)
	{
		// A null or empty answer leaves mLoadIapDone false, so the next time the in-app tab opens
		// the products are queried again.
		if (lstIap == null || lstIap.Count == 0)
		{
			return;
		}
        mLoadIapDone = true;

        List<IapLegend> lstIapLegend = BemContext.GetInstance().mLstIapLegend;
		foreach (IapItem item in lstIap)
		{
			string pId = item.mProductId;
            Debug.Log(pId);
			// count ends as the matched button's index in mLstGoIapItem. If the legend list is
			// long enough, the legend at that same index sets the item's title as a formatted
			// amount; for example, a match at index 2 needs at least three legends.
			int count = 0;
			foreach (GameObject go in mLstGoIapItem)
			{
				IapButton bIap = go.GetComponent<IapButton>();
				Debug.Log(pId +":"+bIap.mProductId.Replace("bmunt1","bigcard"));
				if (pId == bIap.mProductId)
				{
                    go.SetActive(true);
                    if (lstIapLegend.Count-1 >= count) {
                        IapLegend legend = lstIapLegend[count];
                        item.mTitle = RallatorUtil.FormatCurrency(legend.mKoinKm);
                    }
                    bIap.SetItem(item);
					bIap.mPanelTopUp = this;
					// Stops at the first matching button; a product that matches no button is
					// ignored.
					break;
				}
				count++;
			}
		}
	}

    /// <summary>
    /// Lays the SMS buttons out in one centred row, each 209 wide with 22 between. For 3 packages
    /// the row is 3*209+2*22 = 671 wide, so the first centre is -335.5+104.5 = -231 and the others
    /// follow at 0 and 231.
    /// </summary>
    private void LayoutSms() {
        int maxWidth    = 800;
        int scrollHeight = 330;
        int btnWidth         = 209;
        int btnHeight        = 155;
        int blindMargin      = 22;
        PaymentInfo paymentInfo = BemContext.GetInstance().mPaymentInfo;
        List<PaymentInfo.SmsInfo> lstSmsInfo = paymentInfo.mLstSmsInfo;
        int numBlind         = lstSmsInfo.Count;
        if (numBlind <= 0) {
            return;
        }
        int tableWidth = btnWidth * numBlind + (numBlind-1) * blindMargin;
        float xPos = -tableWidth / 2f + btnWidth / 2f;
        // A row wider than 800 starts at the left edge of an 800-wide area instead of being
        // centred. For 4 packages (902 wide) the first centre is -400+104.5 = -295.5, and the last
        // button reaches beyond 400 inside the scroll view.
        if (tableWidth > maxWidth) {
            xPos = -maxWidth / 2 + btnWidth / 2f;
        }

        GameObject goScroll = transform.Find("Content/LayoutSms/ScrollViewSms").gameObject;
        Object obj = Resources.Load("ButtonSms", typeof(GameObject));
        for (int i = 0; i < numBlind; i++) {
            GameObject goButtonSms = NGUITools.AddChild(goScroll, (GameObject)obj);
            
            PaymentInfo.SmsInfo smsInfo = lstSmsInfo[i];

            SmsButton script = goButtonSms.GetComponent<SmsButton>();
            script.SetData(smsInfo);
            // A click on this button calls ButtonSmsClick with that button's package data.
            script.SmsClickCallBack  = ButtonSmsClick;

            PaymentStatusScript paymentScript = goButtonSms.GetComponent<PaymentStatusScript>();
            paymentScript.SetStatus(smsInfo.status);

            goButtonSms.transform.localPosition = new Vector2(xPos, 0); 
            xPos += (btnWidth + blindMargin);

            Debug.Log("--------- Sms data:"+smsInfo.strPrice+ " - "+smsInfo.strKoin);
        }
    }

    /// <summary>
    /// Builds the tabs in display order: cards, SMS, in-app, exchange rate (only when cards are on)
    /// and history, which is always added.
    /// </summary>
    private void LayoutTab() {
        List<TabInfo> lstInfoTab = new List<TabInfo>();
        if (thecaoOn) {
            lstInfoTab.Add(new TabInfo("Thẻ cào", TAB_CARD));
        }
        if (smsOn) {
            lstInfoTab.Add(new TabInfo("SMS", TAB_SMS));
        }
        if (iapOn) {
            string title = string.Empty;
            // The in-app tab gets a different title depending on whether card top-up is also
            // offered.
            if (thecaoOn)
            {
                title = "Thẻ tín dụng"; 
            }
            else
            {
                title = "IAP"; 
            }
            lstInfoTab.Add(new TabInfo(title, TAB_IAP));
        }
        if (thecaoOn) {
            lstInfoTab.Add(new TabInfo("Tỷ giá", TAB_EXCHANGE));
        }
        lstInfoTab.Add(new TabInfo("Lịch sử nạp", TAB_LOG));

        int numTab = lstInfoTab.Count;
        // Tabs are 152 wide and overlap by 2. With integer arithmetic, 5 tabs make a group 752
        // wide with the first centre at -376+76 = -300, then steps of 150 up to 300.
        int tabWidth = 152, tabMargin = -2;
        int groupTabWidth = tabWidth * numTab + ((numTab-1) * tabMargin);
        float xPos = -groupTabWidth/2 + tabWidth / 2;
        
        GameObject tabPrefab = Resources.Load("TabTopup", typeof(GameObject)) as GameObject;
        for (int i = 0; i < numTab; i++) {
            GameObject goTab = NGUITools.AddChild(mGoGroupTab, tabPrefab);
            goTab.transform.localPosition = new Vector2(xPos, 0); 
            
            xPos += (tabWidth + tabMargin);
            
            TabInfo info = lstInfoTab[i];
            TabTopupScript script = goTab.GetComponent<TabTopupScript>();
            script.SetTitle(info.mTitle);
            // Each tab calls ButtonTabClick with its id as the tag.
            script.SetSprite("btn_mid2", "btn_mid1", ButtonTabClick, info.mId);

            mLstGoTab.Add(goTab);
        }
    }
	
	/// <summary>
	/// tag must be a boxed int, because it is unboxed with a cast and any other type throws.
	/// </summary>
	public void ButtonTabClick(object tag)
	{
        foreach(GameObject go in mLstGoTab) {
            TabTopupScript script = go.GetComponent<TabTopupScript>();
            if ((int)script.mTag == (int)tag) {
                script.SetOn();
            } else {
                script.SetOff();
            }
        }

		// Every content layout is hidden first so only the chosen one stays visible. The exchange
		// and history tabs share layoutText and differ only in the text loaded into it.
		SetAllTabContentInActive();
        switch ((int)tag)
		{
			case PanelTopUp.TAB_IAP:
				// Products are queried each time this tab opens until a non-empty list has arrived
				// through DisplayIapProduct.
				if (!mLoadIapDone)
				{
					mPaymentListener.QueryProduct();
				}
				layoutIAP.SetActive(true);
				break;
			case PanelTopUp.TAB_SMS:
				layoutSms.SetActive(true);
				break;
			case PanelTopUp.TAB_CARD:
				layoutThecao.SetActive(true);
				break;
			case PanelTopUp.TAB_EXCHANGE:
                ShowTyGia();
				break;
            case PanelTopUp.TAB_LOG:
                ShowLogNap();
				break;
		}
	}
	
	private void SetAllTabContentInActive()
	{
		layoutIAP.SetActive(false);
		layoutThecao.SetActive(false);
		layoutSms.SetActive(false);
        layoutText.SetActive(false);
	}
	
    public void ButtonCloseClick() {
        Destroy(this.gameObject);
    }

    public void ShowTyGia() {
	    layoutText.SetActive(true);
        if (mGoTextArea != null) {
            // The text comes from HTML held on the shared context; if mGoTextArea is unassigned
            // the content is left unchanged.
            mGoTextArea.GetComponent<TextAreaScript>().SetContent(BemContext.GetInstance().htmlTygia);
        }
    }

    public void ShowLogNap() {
	    layoutText.SetActive(true);
        if (mGoTextArea != null) {
            mGoTextArea.GetComponent<TextAreaScript>().SetContent(BemContext.GetInstance().htmlLognap);
        }
    }

    public void ButtonBitClick() {
        // Opens a help panel under the UI root; if there is no root object, nothing happens.
        GameObject goUIRoot = GameObject.Find("UI Root");
        if (goUIRoot == null) return;
        Object prefab = Resources.Load("PanelBitHelp", typeof(Object));
        GameObject goPanel = NGUITools.AddChild(goUIRoot, (GameObject)prefab); 
    }

    /// <summary>
    /// The three card buttons differ only in the issuer code and display name passed to the new
    /// PanelTheCao dialog.
    /// </summary>
    public void ButtonViettelClick() {
		if (!viettelOn) {
			ShowToastMsg("Hệ thống thẻ Viettel đang bảo trì");
			return;
		}
        GameObject goUIRoot = GameObject.Find("UI Root");
        if (goUIRoot == null) return;
        Object prefab = Resources.Load("PanelTheCao", typeof(Object));
        GameObject goPanel = NGUITools.AddChild(goUIRoot, (GameObject)prefab); 
        PanelTheCao scriptTheCao = goPanel.GetComponent<PanelTheCao>();
        scriptTheCao.SetIssuer("VTT", "Viettel");
    }

    public void ButtonMobiClick() {
		if (!mobiOn) {
			ShowToastMsg("Hệ thống thẻ MobiPhone đang bảo trì");
			return;
		}
        GameObject goUIRoot = GameObject.Find("UI Root");
        if (goUIRoot == null) return;
        Object prefab = Resources.Load("PanelTheCao", typeof(Object));
        GameObject goPanel = NGUITools.AddChild(goUIRoot, (GameObject)prefab); 
        PanelTheCao scriptTheCao = goPanel.GetComponent<PanelTheCao>();
        scriptTheCao.SetIssuer("MOBI", "MobiPhone");
    }

    public void ButtonVinaClick() {
		if (!vinaOn) {
			ShowToastMsg("Hệ thống thẻ VinaPhone đang bảo trì");
			return;
		}
        GameObject goUIRoot = GameObject.Find("UI Root");
        if (goUIRoot == null) return;
        Object prefab = Resources.Load("PanelTheCao", typeof(Object));
        GameObject goPanel = NGUITools.AddChild(goUIRoot, (GameObject)prefab); 
        PanelTheCao scriptTheCao = goPanel.GetComponent<PanelTheCao>();
        scriptTheCao.SetIssuer("Vina", "VinaPhone");
    }

    public void ButtonSmsClick(PaymentInfo.SmsInfo smsInfo) {
		// smsOn is true only when the payment info lists at least one SMS package.
		if (!smsOn) {
			ShowToastMsg("Hệ thống SMS đang bảo trì");
			return;
		}
        try {
            Debug.Log("------ run sms click");
            if (smsInfo != null) {
                int serviceNumber = smsInfo.serviceNumber;
                string serviceCode = smsInfo.serviceCode;
                // An sms: URI with the package number and code as the body, for example number
                // 1234 and code ABC give sms:1234?body=ABC, which Application.OpenURL hands to the
                // platform.
                string uriSmsLink = "sms" + ":" + serviceNumber + "?body=" + serviceCode;

                Application.OpenURL(uriSmsLink);
            }
        } catch (System.Exception e) {
            ShowToastMsg("Thiết bị này không thể gửi tin nhắn");
        }
    }

    /// <summary>
    /// Toasts go through the current scene; if there is no current scene the message is dropped.
    /// </summary>
    private void ShowToastMsg(string msg) {
        if (BemContext.GetInstance().mCurrentScence != null) {
            BemContext.GetInstance().mCurrentScence.ShowToastMessage(msg);
        }
    }

    /// <summary>
    /// Title and id of one tab, used only while LayoutTab builds the buttons.
    /// </summary>
    private class TabInfo {
        public string mTitle;
        public int mId;
        public TabInfo(string title, int id) { mTitle=title;mId = id; }
    }
}
