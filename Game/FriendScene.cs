/*
 * Drives the friend and message screen: Start wires the two tabs and scroll views, requests the
 * message and friend lists from the session, and OnDispatch routes each server event to a handler.
 * Incoming friends and messages become positioned cells at once if their tab is showing; otherwise
 * they wait in the pending lists until ButtonTabClick opens that tab. Clicking a friend cell fills
 * the info panel through ShowPlayerInfo and sets mCurrentFriendProto, which the send, delete,
 * transfer and play-together buttons all read. Cells are laid out top to bottom in list order, so
 * deleting one shifts every later cell up by one row height.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using bem.proto;

public class FriendScene : BaseScene {

	/// <summary>
	/// Tags the two tab toggles pass to ButtonTabClick. They are stored in mCurrentTab, which
	/// OnDispatch checks to decide whether an incoming list is drawn or queued.
	/// </summary>
	private const int BUTTON_FRIEND = 1;
	private const int BUTTON_MESSAGE = 2;
	
	/// <summary>
	/// Row heights in local units, used both to stack cells and to decide cell visibility in the
	/// scroll callbacks.
	/// </summary>
	private const float H_CELL_FRIEND = 112f;
	private const float H_CELL_MESSAGE = 130f;

	private int mCurrentTab;
	
	/// <summary>
	/// Friends whose cells are built, in the same order as mLstGoCellFriend. A search clears and
	/// refills it.
	/// </summary>
	private List<User> mLstFriend = new List<User>();
    private List<User> mLstFriendFake = new List<User>();
	/// <summary>
	/// Messages whose cells are built. Its count sets where the next batch of message cells starts.
	/// </summary>
	private List<Message> mLstMessage = new List<Message>();
	
	private GameObject goScreenName;
	private GameObject goOnlineStatus;
	private GameObject goGender;
	private GameObject goPlaying;
    private GameObject goBtnPlayTogether;
	/// <summary>
	/// Set once the first friend has been shown in the info panel, so later batches don't replace
	/// the selection.
	/// </summary>
	private bool isLoadInfo;
	private GameObject goTextureAvt;
	
	/// <summary>
	/// Friend shown in the info panel. Each friend action button returns early while it is null.
	/// </summary>
	private User mCurrentFriendProto;

	public GameObject noMessage;
	public GameObject btnDelAllMess;

    public GameObject mGoNotifyMessage;

	private List<User> mLstFriendSearch = new List<User>();
	/// <summary>
	/// Every friend received from the server. Unlike mLstFriend it survives searches, and it is the
	/// list getLstFriendSearch filters.
	/// </summary>
	private List<User> mLstFriendConst = new List<User>();
	private List<GameObject> mLstGoCellFriend = new List<GameObject>();
	private List<GameObject> mLstGoCellMessage = new List<GameObject>();

	/// <summary>
	/// Lists that arrived while the other tab was showing. They are drawn and emptied the next time
	/// their tab opens.
	/// </summary>
	List<User> mLstFriendPending = new List<User>();
	List<Message> mLstMessagePending = new List<Message>();

	private bool isShowUIPlayerInfo;
	/// <summary>
	/// Index in the server list of the friend's server. ButtonPlayTogether picks it, and the popup
	/// answer in OnDispatch uses it. It is -1 until then.
	/// </summary>
	private int indexOfServer = -1;
	/// <summary>
	/// Username and avatar of the friend in the info panel, kept so a game-info update for that
	/// user can redraw the panel with the same texture.
	/// </summary>
	private string currentUser = string.Empty;

	private Message mCurrentMsg;
	private Texture2D currentTextture;
	public FriendScene(){
	}
	public override void Start ()
	{
		base.Start();
		
		GameObject goFriend = transform.Find("AnchorCenter/ButtonFriend").gameObject;
		GameObject goMessage = transform.Find("AnchorCenter/ButtonMessage").gameObject;
        goBtnPlayTogether = GameObject.Find("BtnPlayTogether");
        goBtnPlayTogether.SetActive(false);
		// Each toggle calls ButtonTabClick with its tag constant when pressed.
		goFriend.GetComponent<ButtonToggle>().SetSprite("btn_banbe_hover", "btn_banbe", ButtonTabClick, BUTTON_FRIEND);
		goMessage.GetComponent<ButtonToggle>().SetSprite("btn_tinnhan_hover", "btn_tinnhan", ButtonTabClick, BUTTON_MESSAGE);
		
		goScreenName = transform.Find("AnchorCenter/PanelFriend/LabelScreenName").gameObject;
		goOnlineStatus = transform.Find("AnchorCenter/PanelFriend/LabelOnlineStt").gameObject;
		goGender = transform.Find("AnchorCenter/PanelFriend/SpriteGender").gameObject;
		goGender.SetActive(false);
		goPlaying = transform.Find("AnchorCenter/PanelFriend/LabelPlaying").gameObject;
		goTextureAvt = transform.Find("AnchorCenter/PanelFriend/TextureAvt").gameObject;
		
		GameObject goScrollListFriend = GameObject.Find("ScrollViewFriend");
		UIScrollView scrollView1 = goScrollListFriend.GetComponent<UIScrollView>();
		// The friend list gets a per-scroll visibility callback and a stop callback that loads
		// avatars. The message list only does the visibility pass.
		scrollView1.mUpdateScrollCallback = ScrollFriendUpdate;
		scrollView1.mScrollStopCallback = ScrollFriendStop;
		
		GameObject goScrollListMsg = GameObject.Find("ScrollViewMessage");
		UIScrollView scrollView2 = goScrollListMsg.GetComponent<UIScrollView>();
		scrollView2.mUpdateScrollCallback = ScrollMsgUpdate;
		scrollView2.mScrollStopCallback = null;
		
		//indicator number message
		if(mGoNotifyMessage != null){
			// The unread count is shown once and then zeroed in the shared context. A count of
			// zero hides the badge.
			int numMsg = BemContext.GetInstance().numberUnreadMsg;
			if(numMsg > 0){
				mGoNotifyMessage.transform.Find("Label").GetComponent<UILabel>().text = "" + numMsg;
			} else {
				mGoNotifyMessage.SetActive(false);
			}
			BemContext.GetInstance().numberUnreadMsg = 0;
		}
		
		// Action buttons stay hidden until a non-empty friend list arrives.
		HideUIPlayerInfo();
		ShowDelayLoadingBox();
		BemContext.GetInstance().session.RequestListMessage();
		BemContext.GetInstance().session.RequestListFriend2(BemContext.GetInstance().username);
		
		// Opening the friend tab sets mCurrentTab, which decides whether the list responses are
		// drawn or queued.
		ButtonTabClick(BUTTON_FRIEND);
	}
	
	/// <summary>
	/// Loads the avatar of each active friend cell that hasn't loaded one yet. Cells hidden by
	/// ScrollFriendUpdate load nothing until they are visible when scrolling stops.
	/// </summary>
	public void ScrollFriendStop(){
		foreach (GameObject goCell in mLstGoCellFriend) {
			if(goCell.activeSelf){
				CellFriend cell = goCell.GetComponent<CellFriend>();
				if(!cell.mIsLoadAvtImage){
					cell.LoadAvatarImage();
				}
			}
		}
	}
	
	/// <summary>
	/// Shows or hides each friend cell by where it lies relative to the scroll offset. Cell n
	/// starts at currentY = n*112. With yScroll 400, cell 1 gives higherBound -176 and is hidden,
	/// cell 5 gives 272 and 160 and is shown, and cell 10 gives lowerBound 720, past 640, and is
	/// hidden.
	/// </summary>
	public void ScrollFriendUpdate(float xScroll, float yScroll){
		float containerEdge = 640;
		float hItem = H_CELL_FRIEND;
		
		float currentY = 0;
		int indexItem = 0;
		float scrollY = yScroll;
		foreach (GameObject goCell in mLstGoCellFriend) {
            // The first and last cells are never switched here and keep whatever active state they
            // have.
            if (indexItem == 0 || indexItem == mLstGoCellFriend.Count - 1) {
                // is show filter
            } else {
    			float higherBound = currentY + hItem - scrollY;
    			float lowerBound = currentY - scrollY;
    			if(higherBound < -100 || lowerBound > containerEdge){
    				goCell.SetActive(false);
    			} else {
    				goCell.SetActive(true);
    			}
            }
			currentY += hItem;
			indexItem++;
		}
	}
	
	/// <summary>
	/// Same visibility pass with the 130 unit message row. For example, with yScroll 0, cell 6
	/// starts at 780, past 640, and is hidden.
	/// </summary>
	public void ScrollMsgUpdate(float xScroll, float yScroll){
		float containerEdge = 640;
		float hItem = H_CELL_MESSAGE;
		
		float currentY = 0;
		int indexItem = 0;
		float scrollY = yScroll;
		foreach (GameObject goCell in mLstGoCellMessage) {
            if (indexItem == 0 || indexItem == mLstGoCellMessage.Count - 1) {
                // is show filter
            } else {
    			float higherBound = currentY + hItem - scrollY;
    			float lowerBound = currentY - scrollY;
    			if(higherBound < -100 || lowerBound > containerEdge){
    				goCell.SetActive(false);
    			} else {
    				goCell.SetActive(true);
    			}
            }
			currentY += hItem;
			indexItem++;
		}
	}
	
	public void ButtonTabClick(object tag){
		GameObject tabFriend = transform.Find("AnchorCenter/ButtonFriend").gameObject;
		GameObject tabMessage = transform.Find("AnchorCenter/ButtonMessage").gameObject;
		ButtonToggle btFriend = tabFriend.GetComponent<ButtonToggle>();
		ButtonToggle btMsg = tabMessage.GetComponent<ButtonToggle>();
		
		GameObject goPanelFriend = transform.Find("AnchorCenter/PanelFriend").gameObject;
		GameObject goPanelMessage = transform.Find("AnchorCenter/PanelMessage").gameObject;
		
		// The tag arrives boxed. A value other than the two constants changes no panel but is
		// still stored in mCurrentTab.
		int intTag = (int) tag;
		
		if(intTag == BUTTON_FRIEND){ //friend button
			btFriend.SetOn();
			btMsg.SetOff();
			goPanelFriend.SetActive(true);
			goPanelMessage.SetActive(false);
			ShowFriend();
		} else if (intTag == BUTTON_MESSAGE){ //message button
			btFriend.SetOff();
			btMsg.SetOn();
			goPanelFriend.SetActive(false);
			goPanelMessage.SetActive(true);
			ShowMessage();
		}
		
		mCurrentTab = intTag;
	}
	
	/// <summary>
	/// Draws friends queued while the message tab was open, then empties the queue so reopening the
	/// tab adds no duplicates.
	/// </summary>
	private void ShowFriend(){
		if(mLstFriendPending.Count == 0) return;
		ShowMoreFriend(mLstFriendPending, false);
		mLstFriendPending.Clear();
	}
	
	private void ShowMessage(){
		// The empty notice shows only when no message cell exists and none is queued. In that case
		// the delete-all button is hidden too.
		if(mLstGoCellMessage.Count == 0 && mLstMessagePending.Count == 0) {
			noMessage.SetActive(true);
			btnDelAllMess.SetActive(false);
			return;
		} else {
			noMessage.SetActive(false);
		}

		Debug.Log("---- Show more msg: " + mLstMessagePending.Count);
		ShowMoreMessage(mLstMessagePending);
		mLstMessagePending.Clear();
	}
	
	override protected void OnKeyBack(){
		ButtonBackClick();
	}
	
	public void ButtonBackClick(){
		Application.LoadLevel("SceneGames");
	}
	
	/// <summary>
	/// Runs the base handler first, then acts on the event ids this screen uses. Any other id is
	/// ignored.
	/// </summary>
	public override void OnDispatch(KEvent kEvent) {
		base.OnDispatch(kEvent);
		
		switch (kEvent.eventId) {
		case 143:
			// Removes the friend in mCurrentFriendProto from the cells and from all three friend
			// lists.
			DeleteFriend();
			break;
		case 2:
			// Joins the selected friend's table. A level above zero is passed as the password
			// flag, so JoinTable asks for a password first.
			JoinTable(mCurrentFriendProto.tableId, mCurrentFriendProto.roomId, (mCurrentFriendProto.level > 0));
			break;
		case 348:
			long dialogPopupType = 0;
			CommonInt dialogPopupTypeEvt = (CommonInt) kEvent.dataObject;
			dialogPopupType = dialogPopupTypeEvt.value;
			// An answer of 1 switches to the server chosen by ButtonPlayTogether and drops the
			// socket. Any other answer does nothing.
			if(dialogPopupType == 1){
				ServerManager.GetInstance ().SelectServer(indexOfServer);
				BemContext.GetInstance().session.DisconnectSocket();
			}
			break;
		case 1311:
			ListUserResponse respFriend = (ListUserResponse) kEvent.dataObject;
			// Only a non-empty list reveals the action buttons. An empty one still falls through
			// to the drawing or queueing below.
			if(respFriend.lstUser.Count > 0)
			{
				if(!isShowUIPlayerInfo)
					ShowUIPlayerInfo();
			}
			// On the friend tab, the list is drawn now and also saved to mLstFriendConst, which
			// searches filter. On the other tab the friends are queued for drawing and also saved
			// to mLstFriendConst, so search still finds them.
			if (mCurrentTab == BUTTON_FRIEND){
				ShowMoreFriend(respFriend.lstUser, false);
				mLstFriendConst.AddRange(respFriend.lstUser);
				StartCoroutine(DelayFirstLoadAvatar());
			} else {
				mLstFriendPending.AddRange(respFriend.lstUser);
				mLstFriendConst.AddRange(respFriend.lstUser);
			}
			break;
		case 1322:
			ListMessageResponse respMessage = (ListMessageResponse) kEvent.dataObject;
			Debug.Log ("------ Num message : " + respMessage.lstMessage.Count);
			// Messages are drawn now on the message tab, otherwise queued for ShowMessage.
			if (mCurrentTab == BUTTON_MESSAGE){
				ShowMoreMessage(respMessage.lstMessage);
			} else {
				mLstMessagePending.AddRange(respMessage.lstMessage);
			}
			break;
		case 352:
			// Each string is "username|gameName", and the integer list holds four values per
			// string in the order balance, tableId, roomId, level. For string 2, index is 2, so
			// the values come from positions 8 to 11. Only friends currently in mLstFriend are
			// updated.
			CommonVectorValue lstInfo = (CommonVectorValue) kEvent.dataObject;
			List<string> lstGameInfo = lstInfo.lstStringValue;
			List<long> lstIntInfo = lstInfo.lstIntValue;
			int index = 0;
			for (int i = 0; i < lstGameInfo.Count; i++) {
				string str = lstGameInfo[i];
				string[] sp = str.Split('|');
				string psUserName = sp[0];
				
				string psGameName = string.Empty;
				// A string without "|" leaves the game name empty.
				if(sp.Length > 1){
					psGameName = sp[1];
				}
				for (int j = 0; j < mLstFriend.Count; j++) {
					if(mLstFriend[j].username.Equals(psUserName)){
						long balance = lstIntInfo[index*4+0];
						long tableId = lstIntInfo[index*4+1];
						long roomId = lstIntInfo[index*4+2];
						long level = lstIntInfo[index*4+3];
						mLstFriend[j].gameName = psGameName;
						mLstFriend[j].roomId = (int) roomId;
						mLstFriend[j].tableId = (int) tableId;
						mLstFriend[j].balance = balance;
						mLstFriend[j].level = (int) level;
                        
						//Update information for current display
						if(psUserName.Equals(currentUser)){
							ShowPlayerInfo(mLstFriend[j], currentTextture);
						}
					}
				}
				index++;
			}
			break;
		case 28:
			CommonString resp = (CommonString) kEvent.dataObject;
			ShowToastMessage(resp.value);
			break;
		case 7:
			JoinTableResponse joinTableResp0 = (JoinTableResponse) kEvent.dataObject;
			// The join response goes to the poker table scene or the general table scene,
			// depending on the game code set before joining.
			if(BemContext.GetInstance().currentGameCode.Equals("poker")){
				TablesPokerScene.DoJoinTable(joinTableResp0, false);
			} else {
				TablesScene.DoJoinTable(joinTableResp0, false);
			}
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Opens the password panel under "UI Root". Does nothing if that root is missing.
	/// </summary>
	public void ShowPanelInputPwd(){
		GameObject objUIRoot = GameObject.Find("UI Root");
		if(objUIRoot == null){
			return;
		}
		Object objIns = Resources.Load ("PanelPassword", typeof(Object));
		GameObject panelIns = NGUITools.AddChild (objUIRoot, (GameObject)objIns);
		PanelPassword pwdIns = panelIns.GetComponent<PanelPassword> ();
		pwdIns.mPasswordInputDone = TablePasswordInput;
		pwdIns.SetTitle("Nhập mật khẩu");
	}
	/// <summary>
	/// Callback from the password panel. It joins the selected friend's room and table with the
	/// entered password.
	/// </summary>
	protected void TablePasswordInput(string pwd){
		Debug.Log("---pwd entered");
		ShowDelayLoadingBox();
		BemContext.GetInstance().session.JoinTable(mCurrentFriendProto.roomId, mCurrentFriendProto.tableId, pwd);
	}
	
	/// <summary>
	/// Builds one cell per user below the cells already built and appends the users to mLstFriend.
	/// With isSearch, the panel scroll is reset so the new list starts at the top.
	/// </summary>
	private void ShowMoreFriend(List<User> lstFriend, bool isSearch){
		if (lstFriend != null){
			GameObject goBgList = GameObject.Find ("ScrollViewFriend");
			UIPanel panel = goBgList.GetComponent<UIPanel>();
			float hContainer = panel.GetViewSize().y;
			float wContainer = panel.GetViewSize().x;
			
			if(isSearch){
				//Reset scrollview
				Vector3 vPanel = panel.transform.localPosition;
				// -44 matches topMargin below, putting the panel back at its unscrolled place with
				// zero clip offset.
				vPanel.y = -44;
				panel.transform.localPosition = vPanel;
				Vector3 vClipAref = panel.clipOffset;
				vClipAref.y = 0;
				panel.clipOffset = vClipAref;
			}
			
			float topMargin = -44;
			// With a 600 unit view height, startY = 300 - 56 - 44 = 200. With 3 friends already
			// built, the first new cell goes at 200 - 3*112 = -136, and each next one 112 lower.
			float startY = hContainer/2 - 56 + topMargin;
			
			float posY = startY - mLstFriend.Count * H_CELL_FRIEND;
			
			float posX = 240;
			
			Object objMatch = Resources.Load ("CellFriend1", typeof(Object));
			
			foreach (User userProto in lstFriend) {
				// Null users get no cell, so no row space is used for them.
				if(userProto == null){
					continue;
				}
				GameObject goCell = null;
				goCell = NGUITools.AddChild (goBgList, (GameObject)objMatch);
				
				CellFriend cell = goCell.GetComponent<CellFriend>();
				cell.SetUserGameInfo(userProto);
				
				cell.SetPosition(new Vector2(posX, posY));
				ButtonBaseScript btSmall = goCell.GetComponent<ButtonBaseScript>();
				btSmall.callback = new ButtonBaseCallback(TableCellFriendClick);
				
				posY -= H_CELL_FRIEND;
				mLstGoCellFriend.Add(goCell);
			}
			mLstFriend.AddRange(lstFriend);
			
			//Show info for first element
			if(!isLoadInfo && mLstFriend.Count > 0) {
				isLoadInfo = true;
				ShowPlayerInfo(mLstFriend[0], null);
			}
		}
	}
	
	/// <summary>
	/// Waits half a second before the first avatar load, so the newly added cells are in place when
	/// ScrollFriendStop checks which are active.
	/// </summary>
	IEnumerator DelayFirstLoadAvatar(){
		yield return new WaitForSeconds(0.5f);
		ScrollFriendStop();
	}
	
	private void ShowMoreMessage(List<Message> lstMessage){
		
		GameObject goBgList = GameObject.Find ("ScrollViewMessage");
		UIPanel panel = goBgList.GetComponent<UIPanel>();
		float hContainer = panel.GetViewSize().y;
		
		float topMargin = -44;
		float startY = hContainer/2 - 65 + topMargin;
		
		float leftMargin = 0;
		float startX = leftMargin;
		
		// With a 600 unit view height, startY = 300 - 65 - 44 = 191. With 2 messages built, the
		// next cell goes at 191 - 260 = -69.
		float posY = startY - mLstMessage.Count * H_CELL_MESSAGE;
		float posX = startX;
		
		Object objMatch = Resources.Load ("CellMessage", typeof(Object));
		
		foreach (Message messageProto in lstMessage) {
			GameObject goCell = null;
			goCell = NGUITools.AddChild (goBgList, (GameObject)objMatch);
			
			CellMessage cell = goCell.GetComponent<CellMessage>();
			cell.SetMessage(messageProto);
			
			cell.SetPosition(new Vector2(posX, posY));
			ButtonBaseScript btSmall = goCell.GetComponent<ButtonBaseScript>();
			btSmall.callback = new ButtonBaseCallback(TableCellMessageClick);
			
			posY -= H_CELL_MESSAGE;
			mLstGoCellMessage.Add(goCell);
		}
		mLstMessage.AddRange(lstMessage);
	}

	/// <summary>
	/// Fills the info panel with the clicked friend and the avatar that cell has loaded, which may
	/// be null.
	/// </summary>
	public void TableCellFriendClick(GameObject go){
		Debug.Log ("------- Click on friend");
		
		CellFriend cell = go.GetComponent<CellFriend>();
		
		User userProto = cell.protoUser;
		Texture2D avtTexture = cell.textureAvt;
		
		ShowPlayerInfo(userProto, avtTexture);
	}
	/// <summary>
	/// Opens the read panel for the clicked message, gives it DeleteCurrentMessage as its delete
	/// action, and marks the message read on the server.
	/// </summary>
	public void TableCellMessageClick(GameObject go){
		Debug.Log ("------- Click on message");
		
		CellMessage cell = go.GetComponent<CellMessage>();
		Message msgProto = cell.protoMsg;
		// Remembered so the read panel's delete action knows which message to remove.
		mCurrentMsg = msgProto;
		
		GameObject objUIRoot = GameObject.Find("UI Root");
		if(objUIRoot == null){
			return;
		}
		Object objIns = Resources.Load ("PanelReadMessage", typeof(Object));
		GameObject panelIns = NGUITools.AddChild (objUIRoot, (GameObject)objIns);
		PanelReadMessage pReadMsg = panelIns.GetComponent<PanelReadMessage> ();
		EventDelegate ev = new EventDelegate(DeleteCurrentMessage);
		pReadMsg.SetInfo(msgProto.title, msgProto.message, msgProto.sender, ev);

		//mark read
		BemContext.GetInstance().session.readMessage(msgProto.id);
	}
	
	/// <summary>
	/// Asks the server to delete mCurrentMsg, then destroys its cell and moves every later cell up
	/// by 130 to close the gap. Only mLstGoCellMessage loses an entry.
	/// </summary>
	public void DeleteCurrentMessage(){
		if(mCurrentMsg != null){
			//Delete message
			BemContext.GetInstance().session.DeleteMessage(mCurrentMsg.id);
			
			//Delete on display
			GameObject goClickPrev = null;
			bool isDeleteItem = false;
			// The loop finds the matching id first. The flag then makes each following cell shift
			// up, and cells before it stay put.
			foreach (GameObject goCell in mLstGoCellMessage) {
				CellMessage cell = goCell.GetComponent<CellMessage>();
				if(isDeleteItem){
					Vector3 p = goCell.transform.localPosition;
					p.y += H_CELL_MESSAGE;
					cell.SetPosition(p);
				} else {
					Message proto = cell.protoMsg;
					if(mCurrentMsg.id == proto.id){
						isDeleteItem = true;
						goClickPrev = goCell;
					}
				}
			}
			if(goClickPrev != null){
				Destroy(goClickPrev);
				mLstGoCellMessage.Remove(goClickPrev);
			}
		}
		
	}
	
	
	/// <summary>
	/// Destroys all friend cells and rebuilds the list from mLstFriendConst filtered by the typed
	/// text. Clearing mLstFriend first makes the rebuilt list start at the top row.
	/// </summary>
	public void SearchFriendToId(){
		GameObject goTxtInput = GameObject.Find ("UI Root/AnchorCenter/PanelFriend/PanelSearchId/TextChat");
		if(goTxtInput == null){
			return;
		}
		
		UIInput textInput = goTxtInput.GetComponent<UIInput>();
		string searchId = textInput.value.Trim();
		GameObject goCellRemove = null;
		foreach (GameObject goCell in mLstGoCellFriend) {
			if(goCell != null){
				goCellRemove = goCell;
				Destroy(goCellRemove);
			}
		}
		mLstGoCellFriend.Clear();
		
		
		
		mLstFriendSearch = getLstFriendSearch(searchId);
		mLstFriend.Clear();
		ShowMoreFriend(mLstFriendSearch, true);
		StartCoroutine(DelayFirstLoadAvatar());
	}
	
	/// <summary>
	/// Case-insensitive substring match on username over mLstFriendConst. For example, "AN" matches
	/// "nhan". An empty search returns a copy of every friend.
	/// </summary>
	public List<User> getLstFriendSearch(string Id){
		List<User> lstSearch = new List<User>();
		if(mLstFriend != null){
			if(Id.Equals(string.Empty) && mLstFriendConst != null){
				lstSearch.AddRange(mLstFriendConst);
				return lstSearch;
			}
			for (int i = 0; i < mLstFriendConst.Count; i++) {
				if(mLstFriendConst[i].username.ToLower().Contains(Id.ToLower())){
					lstSearch.Add(mLstFriendConst[i]);
				}
			}
		}
		return lstSearch;
	}
	
	/// <summary>
	/// Destroys the selected friend's cell and moves the later cells up by 112. It then rebuilds
	/// mLstFriend, mLstFriendConst and mLstFriendPending without any user whose username or screen
	/// name equals the deleted username.
	/// </summary>
	public void DeleteFriend(){
		if(mCurrentFriendProto != null){
			string deleteUsername = mCurrentFriendProto.username;
			//delete on UI
			GameObject goFriendRemove = null;
			bool isDeleteItem = false;
			// As in DeleteCurrentMessage, cells after the matching one are shifted and the match
			// itself is destroyed after the loop.
			foreach (GameObject goCell in mLstGoCellFriend) {
				CellFriend cell = goCell.GetComponent<CellFriend>();
				if(isDeleteItem){
					Vector3 p = goCell.transform.localPosition;
					p.y += H_CELL_FRIEND;
					cell.SetPosition(p);
				} else {
					User proto = cell.protoUser;
					if(deleteUsername == proto.username){
						isDeleteItem = true;
						goFriendRemove = goCell;
					}
				}
			}
			if(goFriendRemove != null){
				Destroy(goFriendRemove);
				mLstGoCellFriend.Remove(goFriendRemove);
			}
			
			
			//List friend
			List<User> lstFriendtmp = new List<User>();
			foreach (User item in mLstFriend) {
				if(!item.username.Equals(deleteUsername) && !item.screenName.Equals(deleteUsername)){
					lstFriendtmp.Add(item);
				}
			}
			mLstFriend.Clear();
			mLstFriend.AddRange(lstFriendtmp);
			
			//List friend const
			List<User> lstFriendConsttmp = new List<User>();
			foreach (User item in mLstFriendConst) {
				if(!item.username.Equals(deleteUsername) && !item.screenName.Equals(deleteUsername)){
					lstFriendConsttmp.Add(item);
				}
			}
			mLstFriendConst.Clear();
			mLstFriendConst.AddRange(lstFriendConsttmp);
			
			//List friend pending
			List<User> lstFriendPendingtmp = new List<User>();
			foreach (User item in mLstFriendPending) {
				if(!item.username.Equals(deleteUsername) && !item.screenName.Equals(deleteUsername)){
					lstFriendPendingtmp.Add(item);
				}
			}
			mLstFriendPending.Clear();
			mLstFriendPending.AddRange(lstFriendPendingtmp);
		}
	}
	
	/// <summary>
	/// Destroys every message cell and sends one delete request per stored message, then clears the
	/// stored messages.
	/// </summary>
	public void ButtonDeleteAllMess(){
		if(mLstMessage == null){
			return;
		}
		
		foreach (GameObject goCell in mLstGoCellMessage) {
			if(goCell != null){
				Destroy(goCell);
			}
		}
		mLstGoCellMessage.Clear();
		
		foreach (Message mcM in mLstMessage) {
			if(mcM != null){
				BemContext.GetInstance().session.DeleteMessage(mcM.id);
			}
		}
		mLstMessage.Clear();
	}
	
	/// <summary>
	/// Opens the add-friend panel. It still requires a selected friend and an existing "UI Root".
	/// </summary>
	public void ButtonAddFriendClick(){
		if(mCurrentFriendProto == null){
			return;
		}
		GameObject objUIRoot = GameObject.Find("UI Root");
		if(objUIRoot == null){
			return;
		}
		Object objIns = Resources.Load ("PanelAddFriendId", typeof(Object));
		GameObject panelIns = NGUITools.AddChild (objUIRoot, (GameObject)objIns);
		PanelAddFriendId pDelFriend = panelIns.GetComponent<PanelAddFriendId> ();
	}
	
	/// <summary>
	/// Only sends the delete request. The on-screen removal happens in DeleteFriend when OnDispatch
	/// receives the matching event.
	/// </summary>
	public void ButtonDeleteFriendClick(){
		if(mCurrentFriendProto == null){
			return;
		}
		
		string usernameToDelete = mCurrentFriendProto.username;
		BemContext.GetInstance().session.DeleteFriend(usernameToDelete);
	}
	
	/// <summary>
	/// Hands the username and a previous-scene value to the transfer scene through its static
	/// fields before loading it.
	/// </summary>
	public void ButtonKoinTransferClick(){
		if(mCurrentFriendProto == null){
			return;
		}
		
		string usernameToSend = mCurrentFriendProto.username;
		TransferKoinScene.mUsernameTransfer = usernameToSend;
		TransferKoinScene.mPrevScene = 2;
		Application.LoadLevel("SceneKoinTransfer");
	}
	
	public void ButtonSendMsgClick(){
		if(mCurrentFriendProto == null){
			return;
		}
		
		GameObject objUIRoot = GameObject.Find("UI Root");
		if(objUIRoot == null){
			return;
		}
		Object objIns = Resources.Load ("PanelSendMessage", typeof(Object));
		GameObject panelIns = NGUITools.AddChild (objUIRoot, (GameObject)objIns);
		PanelSendMessage pSendMsg = panelIns.GetComponent<PanelSendMessage> ();
		// The panel title is the prefix followed by the username, and the username is also the
		// recipient.
		pSendMsg.SetInfo("Nhắn tin:" + mCurrentFriendProto.username, mCurrentFriendProto.username);
	}
	
	/// <summary>
	/// The friend's online field is compared with the current server id. If they are equal, the
	/// game code is set and the table joined directly. Otherwise the matching server is looked up
	/// and checked, and the switch itself happens only when the popup answer arrives in OnDispatch.
	/// </summary>
	public void ButtonPlayTogether(){
		// check current server and reconnect to other server if need
		Debug.Log("current user = " + mCurrentFriendProto.username + "|" + mCurrentFriendProto.online);
		int curServerId = ServerManager.GetInstance().GetServerInfo().mServerId;
		Debug.Log("current server id =" + curServerId);
		if(curServerId == mCurrentFriendProto.online){
			// join table cung server
			BemContext.GetInstance().currentGameCode = mCurrentFriendProto.gameName;
			JoinTable(mCurrentFriendProto.tableId, mCurrentFriendProto.roomId, (mCurrentFriendProto.level > 0));
		} else {
			//join other server
			BemContext.GetInstance().currentGameCode = mCurrentFriendProto.gameName;
			List<ServerInfo> listServerInfo = ServerManager.GetInstance().GetListServerInfo();
			if(listServerInfo == null || listServerInfo.Count == 0){
				return;
			}
			
			string hostTmp = string.Empty;	
			string portTmp = string.Empty;
			// If several entries share the id, the last match wins.
			for (int i = 0; i < listServerInfo.Count; i++) {
				if(listServerInfo[i].mServerId == mCurrentFriendProto.online){
					indexOfServer = i;
					hostTmp = listServerInfo[i].mHost;
					portTmp = listServerInfo[i].mPort.ToString();
				}
			}
			if(indexOfServer != -1){
				BemContext.GetInstance().session.checkServerInfor(hostTmp, portTmp);
			}
		}
	}
	
	/// <summary>
	/// Shows the password panel when one is needed. Otherwise it sends the join request straight
	/// away with room and table ids in that order.
	/// </summary>
	protected void JoinTable(int tblId, int roomId, bool hasPwd){
		if(hasPwd){
			ShowPanelInputPwd();
		} else {
			BemContext.GetInstance().session.JoinTable(roomId, tblId);
		}
	}
	
	/// <summary>
	/// Shows the loading box and logs in again using the last login type: 2 logs in with the device
	/// id, 3 with the stored username and password, and any other value sends no login.
	/// </summary>
	public override void OnConnectSuccess(){
		Debug.Log("OnConnectSuccess");
		ShowLoadingBox();
		if(BemContext.GetInstance().mLastLoginType == 2){
			string devId = BemContext.GetInstance().deviceId;
			BemContext.GetInstance().session.LoginQuick(devId);
		} else if(BemContext.GetInstance().mLastLoginType == 3){
			string userName = CommonPreference.GetInstance().GetUsername();
			string passWd = CommonPreference.GetInstance().GetPassword();
			BemContext.GetInstance().session.LoginNormal(userName, passWd);
		}
	}
	
	/// <summary>
	/// Hides the gender tag, the playing label and the three friend action buttons, and clears the
	/// flag that ShowUIPlayerInfo sets.
	/// </summary>
	private void HideUIPlayerInfo(){
		isShowUIPlayerInfo = false;
		goGender.SetActive(false);
		goPlaying.SetActive(false);
		GameObject goBtSendMsg = transform.Find("AnchorCenter/PanelFriend/ButtonSendMessage").gameObject;
		GameObject goBtDeleteFriend = transform.Find("AnchorCenter/PanelFriend/ButtonDeleteFriend").gameObject;
		GameObject goBtKoinTransfer = transform.Find("AnchorCenter/PanelFriend/ButtonKoinTransfer").gameObject;
		goBtSendMsg.SetActive(false);
		goBtDeleteFriend.SetActive(false);
		goBtKoinTransfer.SetActive(false);
	}
	
	private void ShowUIPlayerInfo(){
		isShowUIPlayerInfo = true;
		goPlaying.SetActive(true);
		goPlaying.GetComponent<UILabel>().text = string.Empty;
		GameObject goBtSendMsg = transform.Find("AnchorCenter/PanelFriend/ButtonSendMessage").gameObject;
		GameObject goBtDeleteFriend = transform.Find("AnchorCenter/PanelFriend/ButtonDeleteFriend").gameObject;
		GameObject goBtKoinTransfer = transform.Find("AnchorCenter/PanelFriend/ButtonKoinTransfer").gameObject;
		
		goBtSendMsg.SetActive(true);
		goBtDeleteFriend.SetActive(true);
		goBtKoinTransfer.SetActive(true);
	}
	
	/// <summary>
	/// Makes the given user the current friend and fills the panel: screen name falls back to
	/// username when empty, online 0 shows "Offline" and any other value "Online", and gender 1
	/// uses the boy tag while any other value uses the girl tag.
	/// </summary>
	private void ShowPlayerInfo(User userProto, Texture2D textureAvt){
		if(userProto == null){
			return;
		}
		currentUser = userProto.username;
        currentTextture = textureAvt;
		mCurrentFriendProto = userProto;
		
		string screenName = userProto.username;
		if(userProto.screenName != null && userProto.screenName != string.Empty){
			screenName = userProto.screenName;
		}
		
		goScreenName.GetComponent<UILabel>().text = screenName;
		goOnlineStatus.GetComponent<UILabel>().text = (userProto.online == 0) ? "Offline" : "Online";
		goGender.SetActive(true);
		goGender.GetComponent<UISprite>().spriteName = (userProto.gender == 1) ? "tag_boy" : "tag_girl";
		      if(textureAvt != null){
                // scale to 200x200 avatar
                goTextureAvt.GetComponent<UITexture>().mainTexture = RallatorUtil.CalculateTexture(200, 200, 100f, 100f, 100f, textureAvt);
            } else {
                // Without a texture the avatar slot is cleared rather than keeping the previous
                // friend's image.
                goTextureAvt.GetComponent<UITexture>().mainTexture = null;
			}
		
		string strPlaying = string.Empty;
		string game = userProto.gameName;
		Debug.Log (userProto.gameName + " Playing = " + game);
		// Only these game codes show the playing label and the play-together button. Any other
		// code hides both.
		if(game.Equals("sam") || game.Equals("solosam") || 
		   game.Equals("tienlenmb") || game.Equals("tienlenmn") ||
		   game.Equals("tienlenmndc") || game.Equals("solotienlenmndc") ||
		   game.Equals("tienlenmnnhatantat") || game.Equals("solotienlenmn") ||
		   game.Equals("bacay") || game.Equals("bacaychuong") ||
		   game.Equals("lieng") || game.Equals("lieng9p") || game.Equals("sololieng") ||
		   game.Equals("bing") ||
		   game.Equals("phom") || game.Equals("solophom") ||
		   game.Equals("poker")   ){
			if(game != null && !game.Equals(string.Empty)){
				strPlaying = "Đang chơi " + RallatorUtil.GetShortGameTitleFromCode (game);
				if(goBtnPlayTogether != null)
					goBtnPlayTogether.SetActive(true);
			} else {
				if(goBtnPlayTogether != null)
					goBtnPlayTogether.SetActive(false);
			}
			goPlaying.GetComponent<UILabel>().text = strPlaying;
		} else {
			goBtnPlayTogether.SetActive(false);
			goPlaying.GetComponent<UILabel>().text = string.Empty;
		}
	}
}
