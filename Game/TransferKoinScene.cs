/*
 * Runs a scene for sending Koin to another player and for browsing send and receive logs. Start
 * wires three tabs to ButtonTabClick, hooks the scroll callbacks and asks the session for transfer
 * status. OnDispatch handles that status reply: it stores the min and max amounts, the help text
 * and whether a second password exists, then opens a tab. Opening a log tab clears the scroll view
 * and requests a log, whose reply ShowLog draws as fixed-height cells; ScrollUpdate toggles their
 * visibility and ScrollStop loads their avatars. The slider maps onto the min–max range and fills
 * the amount field, which ButtonTransferClick parses and checks before calling the session.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using bem.proto;
public class TransferKoinScene:BaseScene{
	public const int TAB_TRANSFER = 1;
	public const int TAB_LOG_RECEIVE = 2;
	public const int TAB_LOG_SEND = 3;
	public GameObject mGoMsgEmptyLog;
	public GameObject mGoScrollView;
	public GameObject mLayoutTransfer;
	public GameObject mLayoutLog;
	public GameObject mGoTabSend;
	public GameObject mGoTabReceive;
	public GameObject mGoTabTransfer;
	public UILabel mLblBtnChangePwd;
	public GameObject mGoBtnTransfer;
	public GameObject mGoSlider;
	public UIInput mInputKoin;
	public UIInput mInputPlayerId;
	public UIInput mInput2ndPwd;
	private bool mHas2ndPass = false;
	private List<GameObject> mLstGoTab = new List<GameObject>();
	private List<bem.proto.Message> mLstLog = new List<Message>();
	private List<GameObject> mLstGoCellLog = new List<GameObject>();
	/// <summary>
	/// ShowLog spaces cells by this height and ScrollUpdate uses it to place each cell, so both
	/// must agree.
	/// </summary>
	private const float HEIGHT_CELL = 130f;
	// Log requests still waiting for their reply; only the last one's reply is drawn.
	private int mLogPending = 0;
	private bool mEnableTransfer = true;
	/// <summary>
	/// Bounds come from the status reply; the slider maps onto them and ButtonTransferClick rejects
	/// amounts below the minimum.
	/// </summary>
	private long mKoinMin = 0;
	private long mKoinMax = 1;
	private long mKoinValue = 0;
	public UISlider mUiSlider;
	private string mStrHelp = string.Empty;
	/// <summary>
	/// Static, so it keeps its value across scene loads; Start copies it into the recipient field.
	/// </summary>
	public static string mUsernameTransfer = string.Empty;
	
	//current tab
	private int mCurrentTab = -1;
	
	private string mStringDisable = "Bạn chưa đạt đủ cấp độ VIP để sử dụng chức năng này";
	/// <summary>
	/// ButtonBackClick reads this; any value other than SCENE_GAMES leads to SceneFriend.
	/// </summary>
	public static int mPrevScene = SCENE_GAMES;
	public const int SCENE_GAMES = 1;
	public const int SCENE_FRIEND = 2;
	
	public override void Start()
	{
		base.Start();
		mRunCheckConnection = false;
		BemContext.GetInstance().numberNotifyTransfer = 0;
		BemContext.GetInstance().session.GetStatusTransferKoin();
		
		mLstGoTab.Add(mGoTabTransfer);
		TabTopupScript scriptTabTransfer = mGoTabTransfer.GetComponent<TabTopupScript>();
		scriptTabTransfer.SetTitle("Chuyển Koin");
		scriptTabTransfer.SetSprite("tab_on",
	    	"tab_off",
	    	new ButtonToggle.ButtonToggleClickDelegate(ButtonTabClick),
	    	TAB_TRANSFER);
		
		
		//tab send
		mLstGoTab.Add(mGoTabSend);
		TabTopupScript scriptTabSend = mGoTabSend.GetComponent<TabTopupScript>();
		scriptTabSend.SetTitle("Lịch sử gửi");
		scriptTabSend.SetSprite("tab_on",
	    	"tab_off",
	    	new ButtonToggle.ButtonToggleClickDelegate(ButtonTabClick),
	    	TAB_LOG_SEND);
		
		//tab receive
		mLstGoTab.Add(mGoTabReceive);
		TabTopupScript scriptTabReceive = mGoTabReceive.GetComponent<TabTopupScript>();
		scriptTabReceive.SetTitle("Lịch sử nhận");
		scriptTabReceive.SetSprite("tab_on",
	    	"tab_off",
	    	new ButtonToggle.ButtonToggleClickDelegate(ButtonTabClick),
	    	TAB_LOG_RECEIVE);
		
		UIScrollView scrView = mGoScrollView.GetComponent<UIScrollView>();
		scrView.mUpdateScrollCallback = new UIScrollView.UpdateScrollDelegate(ScrollUpdate);
		scrView.mScrollStopCallback = new EventDelegate.Callback(ScrollStop);
		ShowDelayLoadingBox();
		
		// Both layouts stay hidden until the status reply in OnDispatch picks a tab.
		SetAllTabContentInActive();
		mInputPlayerId.value = mUsernameTransfer;
	}
	
	public void ScrollStop()
	{
		// Only cells that ScrollUpdate left active get avatars, and cells already loaded are
		// skipped, so repeated stops don't reload images.
		foreach(GameObject go in mLstGoCellLog)
		{
			if(go.activeSelf)
			{
				CellLogTransfer scriptCell = go.GetComponent<CellLogTransfer>();
				if(!scriptCell.mIsLoadAvtImage)
				{
					scriptCell.LoadAvatarImage();
				}
			}
		}
	}
	
	public void ScrollUpdate(float xScroll,float yScroll)
	{
		// Uses a fixed 640-unit visible height rather than the panel's size; cell i spans i*130 to
		// i*130+130, minus the scroll offset.
		float panelVisibleSize = 640f;
		float cellSize = HEIGHT_CELL;
		float itemY = 0f;
		int index = 0;
#region update active
		
		float offset = 0;
		offset = yScroll;
		float iy1,iy2;
		foreach(GameObject go in mLstGoCellLog)
		{
			// The first and last cells are never toggled, so they stay active wherever they are.
			if(index != 0 && index != mLstGoCellLog.Count - 1)
			{
				iy1 = itemY + cellSize - offset;
				iy2 = itemY - offset;
				// Example with yScroll 1000: cell 3 gives iy1 = 390+130-1000 = -480 and is hidden;
				// cell 9 gives 300 and 170 and stays active; cell 13 gives iy2 = 690 > 640 and is
				// hidden.
				if(iy1 < -100 || iy2 > panelVisibleSize)
				{
					go.SetActive(false);
				}
				else
				{
					go.SetActive(true);
				}
			}
			
			itemY += cellSize;
			index ++;
		}
#endregion
	}
	
	private void SetAllTabContentInActive()
	{
		mLayoutTransfer.SetActive(false);
		mLayoutLog.SetActive(false);
	}
	
	public void ButtonTabClick(object tag)
	{
		// The tag is the TAB_ constant given to SetSprite in Start.
		int tabSelected = (int)tag;
		// ShowLog reads this to choose between send and receive cell types.
		mCurrentTab = tabSelected;
		if(!mEnableTransfer && tabSelected == TAB_TRANSFER)
		{
			ShowToastMessage(mStringDisable);
			return;
		}
		// Only the tab whose tag matches is switched on.
		foreach(GameObject go in mLstGoTab)
		{
			TabTopupScript script = go.GetComponent<TabTopupScript>();
			if((int)script.mTag == tabSelected)
			{
				script.SetOn();
			}
			else
			{
				script.SetOff();
			}
		}
		SetAllTabContentInActive();
		switch(tabSelected)
		{
		case TAB_LOG_SEND:
			mGoMsgEmptyLog.SetActive(false);
			mLayoutLog.SetActive(true); 
			// Counted before the request so OnDispatch can tell whether a reply belongs to the
			// latest log request.
			mLogPending++;
			BemContext.GetInstance().session.RequestLogTransferKoin();
			// Old cells are destroyed and the list emptied so the reply's cells start from the
			// top; the scroll callbacks walk mLstGoCellLog.
			foreach(Transform t in mGoScrollView.transform)
			{
				Destroy(t.gameObject);
			}
			mLstGoCellLog.Clear();
			break;
		case TAB_TRANSFER:
			mLayoutTransfer.SetActive(true);
			break;
		case TAB_LOG_RECEIVE:
			mGoMsgEmptyLog.SetActive(false);
			mLayoutLog.SetActive(true);
			mLogPending++;
			BemContext.GetInstance().session.RequestLogReceiveKoin();
			foreach(Transform t in mGoScrollView.transform)
			{
				Destroy(t.gameObject);
			}
			mLstGoCellLog.Clear();
			break;
		}
	}
	
	protected override void OnKeyBack ()
	{
		ButtonBackClick();
	}
	
	public void ButtonBackClick()
	{
		if(mPrevScene == SCENE_GAMES)
		{
			Application.LoadLevel("SceneGames");
		}
		else
		{
			Application.LoadLevel("SceneFriend");
		}
	}
	
	public void ButtonCongClick()
	{
		// Each press moves the slider by 0.1, clamped to its 0 to 1 range.
		float newValue = mUiSlider.value;
		newValue += 0.1f;
		if(newValue > 1.0f)
		{
			newValue = 1.0f;
		}
		mUiSlider.value = newValue;
	}
	
	public void ButtonTruClick()
	{
		float newValue = mUiSlider.value;
		newValue -= 0.1f;
		if(newValue < 0f)
		{
			newValue = 0f;
		}
		mUiSlider.value = newValue;
	}
	
	public void ButtonChange2ndPwdClick()
	{
		// mHas2ndPass comes from the status reply or from Set2ndPasswordDone.
		if(mHas2ndPass)
		{
			ShowChangePwdKet();
		}
		else
		{
			ShowSetPwdKet();
		}
	}
	
	public void ButtonTransferClick()
	{
		// Holds the trimmed text of the recipient field.
		string playerSender = mInputPlayerId.value.Trim();
		string pwd = mInput2ndPwd.value.Trim();
		
		string koinValue = mInputKoin.value;
		if(playerSender.Equals(string.Empty))
		{
			ShowToastMessage("Hãy nhập người nhận");
			return;
		}
		
		if(pwd.Equals(string.Empty))
		{
			ShowToastMessage("Hãy nhập mật khẩu cấp 2");
			return;
		}
		
		// Dots are stripped so text with separators such as 1.500.000 parses as 1500000.
		string strPureValue = koinValue.Trim().Replace(".",string.Empty);
		if(strPureValue.Trim().Equals(string.Empty))
		{
			ShowToastMessage("Số Koin không hợp lệ");
			return;
		}
		long number = 0;
		bool resultConvert = long.TryParse(strPureValue,out number);
		
		// A failed parse, zero or a negative amount gets the same message.
		if(resultConvert == false || number <= 0)
		{
			ShowToastMessage("Số Koin không hợp lệ");
			return;
		}
		if(number < mKoinMin)
		{
			ShowToastMessage("Không đủ số Koin tối thiểu:" + mKoinMin);
			return;
		}
		Debug.Log(playerSender + " , " + number);
		// The password is sent with a fixed prefix in front.
		BemContext.GetInstance().session.TransferKoin(playerSender,number,"sPass"+pwd);
	}
	
	public void ButtonHelpClick()
	{
		ShowMessageBox(mStrHelp);
	}
	
	public void ValueSliderChanged()
	{
		// Maps the slider onto min + value*(max-min), rounded down to a multiple of 1000 but not
		// below min. Example: min 10000, max 1000000 and value 0.25 give 257500, shown as 257000.
		float vMax = mKoinMax;
		float vMin = mKoinMin;
		// With max below min, min collapses to max, so the range is zero and every position gives
		// max.
		if(vMax < vMin)
		{
			vMin = vMax;
		}
		float range = mUiSlider.value;
		float deltalRange = vMax - vMin;
		float temp = vMin + (range * deltalRange);
		float tempValue = 0;
		tempValue = (long)temp/1000 * 1000;
		if(tempValue < vMin)
		{
			tempValue = vMin;
		}
		// The ends are set exactly because rounding would pull them off; max 1234567 would
		// otherwise show as 1234000.
		if(range == 0)
		{
			tempValue = vMin;
		}
		else if(range == 1)
		{
			tempValue = vMax;
		}
		mKoinValue = (long)tempValue;
		mInputKoin.value = RallatorUtil.FormatCurrency(mKoinValue);
	}
	
	public override void OnDispatch (KEvent kEvent)
	{
		base.OnDispatch (kEvent);
		switch(kEvent.eventId)
		{
		case 37:
			// Status reply: the ints are min, max and status; the strings are the help text and an
			// optional message shown when transfer is disabled.
			bem.proto.CommonVectorValue responseStatus = (bem.proto.CommonVectorValue)kEvent.dataObject;
	        List<long> lstValueInt = responseStatus.lstIntValue;
			List<string> lstValueString = responseStatus.lstStringValue;
			
	        long koinMin = lstValueInt[0];
	        long koinMax = lstValueInt[1];
	        int status = (int)lstValueInt[2];
			mStrHelp = lstValueString[0];
			string strDisableMessage = lstValueString[1];
			if(strDisableMessage != null && strDisableMessage.Equals(string.Empty) == false)
			{
				mStringDisable = strDisableMessage;
			}
			Debug.Log("------- status:"+status);
			// Status 0 means no second password, 1 means one is set, 2 disables transfer; any
			// other value leaves these flags unchanged.
			if(status == 0)
			{
				mHas2ndPass = false;
				mLblBtnChangePwd.text = "Đặt MK cấp 2" ;
				mEnableTransfer = true;
			}
			else if(status == 1)
			{
				mHas2ndPass = true;
				mLblBtnChangePwd.text = "Đổi MK cấp 2" ;
				mEnableTransfer = true;
			}
			else if(status == 2)
			{
				mEnableTransfer = false;
			}
			
			mKoinMin = koinMin;
			mKoinMax = koinMax;
			
			Debug.Log("----- Koin min, max :"+mKoinMin + " , " + mKoinMax);
			if(koinMin > koinMax)
			{
				
			}
			else
			{
				mUiSlider.value = 0;
			}
			// When transfer is disabled, the button is hidden and the receive log opens instead.
			if(!mEnableTransfer)
			{
				mGoBtnTransfer.SetActive(false);
				ButtonTabClick(TAB_LOG_RECEIVE);
				ShowToastMessage(mStringDisable);
			}
			else
			{
				mGoBtnTransfer.SetActive(true);
				mGoTabTransfer.SetActive(true);
				ButtonTabClick(TAB_TRANSFER);
			}
	        break;
		case 371:
			// A reply to a tab left before it came is not drawn.
			if (--mLogPending > 0)
			{
				break;
			}
			bem.proto.ListMessageResponse trResponse = (bem.proto.ListMessageResponse)kEvent.dataObject;
			ShowLog(trResponse.lstMessage);
			StartCoroutine(DelayFirstLoadAvatar());
			break;
		}
	}
	
	private void ShowLog(List<bem.proto.Message> lstLog)
	{
		// The scroll view was already cleared on tab click, so an empty log shows only the
		// message.
		if(lstLog.Count == 0)
		{
			mGoMsgEmptyLog.SetActive(true);
			return;
		}
		UIPanel panel = mGoScrollView.GetComponent<UIPanel>();
		float visibleContainerSize = panel.GetViewSize().y;
		// Example: a 640-high view gives startY = 320 - 65 = 255 for the first cell, and each next
		// cell sits 130 lower.
		float startY = visibleContainerSize/2 - HEIGHT_CELL/2;
		float startX = 0;
		Object cellLogPrefab = Resources.Load("CellLogTransfer",typeof(Object));
		
		foreach(bem.proto.Message proto in lstLog)
		{
			GameObject cell = null;
			cell = NGUITools.AddChild(mGoScrollView,(GameObject)cellLogPrefab);
			CellLogTransfer scriptCell = cell.GetComponent<CellLogTransfer>();
			// Status 0 picks the not-yet variant for the current tab, and any other status picks
			// the done variant.
			int type = CellLogTransfer.LOG_SEND_ALREADY_RECEIVE;
			Debug.Log("-------- Status log:" + proto.status);
			if(mCurrentTab == TAB_LOG_SEND)
			{
				if(proto.status == 0) //that bai
				{
					type = CellLogTransfer.LOG_SEND_NOT_RECEIVE_YET;
				}
				else
				{
					type = CellLogTransfer.LOG_SEND_ALREADY_RECEIVE;
				}
			}
			else
			{
				if(proto.status == 0) //that bai
				{
					type = CellLogTransfer.LOG_RECEIVE_NOT_YET;
				}
				else
				{
					type = CellLogTransfer.LOG_RECEIVE_DONE;
				}
			}
			scriptCell.SetData(proto,type);
			scriptCell.SetPosition(new Vector2(startX,startY));
			// A cell calls this to ask the session to receive the transfer it shows.
			scriptCell.ReceiveTransferCallBack = ReceiveTranserKoin;
			startY -= HEIGHT_CELL;
			mLstGoCellLog.Add(cell);
		}
	}
	
	public void ReceiveTranserKoin(bem.proto.Message proto)
	{
		long id = 0;
		// If the title is not a number, id stays 0 and is still sent.
		long.TryParse(proto.title,out id);
		BemContext.GetInstance().session.RecevieTransferKoin(proto.id,id);
	}
	
	public void ShowSetPwdKet()
	{
		Object prefabObject = Resources.Load("PanelDatMKKet",typeof(Object));
		GameObject rootUI = GameObject.Find("UI Root");
		if(rootUI == null)
		{
			return;
		}
		GameObject goPanel = NGUITools.AddChild(rootUI,(GameObject)prefabObject);
		PanelSetPwdKet script = goPanel.GetComponent<PanelSetPwdKet>();
		// Once the panel reports success, the label and flag switch to the change-password state.
		script.Set2ndPwdCallback = Set2ndPasswordDone;
	}
	
	void Set2ndPasswordDone ()
	{
		Debug.Log("------ Set 2nd pwd done");
		mHas2ndPass = true;
		mLblBtnChangePwd.text = "Đổi MK cấp 2";
		mGoBtnTransfer.SetActive(true);
	}
	
	public void ShowChangePwdKet()
	{
		Object prefabObject = Resources.Load("PanelDoiMKKet",typeof(Object));
		GameObject rootUI = GameObject.Find("UI Root");
		if(rootUI == null)
		{
			return;
		}
		GameObject goPanel = NGUITools.AddChild(rootUI,(GameObject)prefabObject);
	}
	
	IEnumerator DelayFirstLoadAvatar()
	{
		// Half a second after a log is drawn, avatars of active cells load without waiting for a
		// scroll to stop.
		yield return new WaitForSeconds(0.5f);
		ScrollStop();
	}
}
