/*
 * Shows a message thread in a vertical scroll view. The history is paged by three cursors (line,
 * flag, time) that go with each hoidapRequest. Start sends the first request and hooks refresh to
 * the end of a drag; a drag that pulls the content below yMin asks again. Each 3001 reply adds its
 * entries to three parallel lstTotal lists and moves the cursors forward. When line has changed,
 * every cell is destroyed and rebuilt from the full lists. ButtonChatClick clears all cells and
 * resets the layout and line state before sending. A loading overlay stays visible for at least
 * half a second, timed in Update.
 */
using UnityEngine;
using System.Collections;
using bem.proto;
using System.Collections.Generic;

public class HoidapScene : BaseScene
{

	/// <summary>
	/// Start replaces this with the context's list, so both names point to one instance.
	/// </summary>
	public List<ServerMessage> lstServerMsg = new List<ServerMessage>();

	/// <summary>
	/// Time cursor sent with each request; it only moves to a reply time that sorts after it.
	/// </summary>
	private string time = "0" + string.Empty;
	/// <summary>
	/// Y position of the next cell; it drops by H_CHAT for each cell and goes back to 125 before a
	/// rebuild.
	/// </summary>
	private float yPos = 125;
	/// <summary>
	/// refresh sends a request only when the scroll view's local y falls below this value.
	/// </summary>
	private float yMin = -50;
	private float xPos = 0;
	private int flag = 0;
	private int line = 0;
	private int oldFlag = -1;
	/// <summary>
	/// Starts at -1 so the first reply always rebuilds, even when it brings no lines.
	/// </summary>
	private int oldline = -1;
	/// <summary>
	/// When true, the next rebuild pins the content to the bottom, then clears this flag.
	/// </summary>
	private bool isShowBottom = true;
	private const int H_CHAT = 120;
	/// <summary>
	/// These three lists are read at the same index during a rebuild, so they are expected to stay
	/// the same length.
	/// </summary>
	private List<int> lstTotalType = new List<int>();
	private List<string> lstTotalContent = new List<string>();
	private List<string> lstTotalTime = new List<string>();


	public GameObject mGroupLoading;
	private bool mShowLoading = false;
	private float mTimeShowLoading = 0f;

	// Use this for initialization
	public override void Start ()
	{
		base.Start ();
		mRunCheckConnection = false;
		lstServerMsg = BemContext.GetInstance().lstServerMsg;

		BemContext.GetInstance ().session.hoidapRequest (line, flag, time);
		Init ();
		BemContext.GetInstance ().numberNotifyAdminChat = 0;
		GameObject scrollObject = GameObject.Find ("UI Root/AnchorCenter/Scroll View");
		if (scrollObject==null)
			return;
		UIScrollView scrollView = scrollObject.GetComponent<UIScrollView>();
		// From here on, the end of every drag calls refresh, which checks how far the content was
		// pulled.
		scrollView.onDragFinished = refresh;
	}


	public void refresh() {
		GameObject scrollObject = GameObject.Find ("UI Root/AnchorCenter/Scroll View");
		if (scrollObject==null)
			return;
		float yPosScroll = scrollObject.transform.localPosition.y;
		// For example, content dragged down to local y -80 is below -50, so the overlay appears
		// and the next page is requested with the current cursors.
		if (yPosScroll<yMin) {
			ShowLoadingChat();
			yPos = 125;
			BemContext.GetInstance ().session.hoidapRequest (line, flag, time);
		}
	}
	
	private void Init ()
	{

	}

	protected override void OnKeyBack ()
	{
		ButtonBackClick ();
	}



	public void ButtonChatClick ()
	{
		string mes;
		var input = (UIInput)transform.Find ("AnchorCenter/TextChat").GetComponent<UIInput> ();
		mes = input.value.Trim ();
		GameObject scrollObject = GameObject.Find ("UI Root/AnchorCenter/Scroll View");
		if (scrollObject==null)
			return;
    List<GameObject> lstGo = new List<GameObject>();
    // Every UIDragScrollView under this object counts as a message cell. Unity destroys objects at
    // the end of the frame, so detaching and hiding the cells first removes them from the view
    // right away.
    foreach (UIDragScrollView draggable in this.gameObject.GetComponentsInChildren<UIDragScrollView>()) {
        draggable.gameObject.transform.parent = null;
      lstGo.Add(draggable.gameObject);
        draggable.gameObject.SetActive(false);
        // This line sits inside the loop, so the field is emptied only when at least one cell was
        // found.
        input.value = string.Empty;
    }

    foreach(GameObject go in lstGo)
    {
      NGUITools.Destroy(go);
    }
        lstTotalContent.Clear ();
		lstTotalTime.Clear ();
		lstTotalType.Clear ();
		Debug.Log ("=================> line clear: " + lstTotalType.Count);
		// Layout and line state go back to their start values, but flag and time are kept, so the
		// next request still carries them.
		yPos = 125;
		yMin = -50;
		line = 0;
		oldline = -1;
		isShowBottom = true;
		BemContext.GetInstance ().session.hoidapSend (mes);
	}

	public void ButtonBackClick ()
	{
		Application.LoadLevel ("SceneGames");
	}

	
	public void ShowLoadingChat()
	{
		mGroupLoading.SetActive (true);
		mShowLoading = true;
		mTimeShowLoading = 0f;
	}
	
	/// <summary>
	/// For example, if the overlay has shown for 0.2 s, it hides after another 0.3 s; after 0.8 s
	/// it hides with no delay.
	/// </summary>
	public void HideLoadingChat()
	{
		const float MIN_LOADING_TIME = 0.5f;
		float delay = 0f;
		if (mTimeShowLoading < MIN_LOADING_TIME) {
			delay = MIN_LOADING_TIME - mTimeShowLoading;		
		}
		StartCoroutine (DelayHideLoading (delay));
	}

	IEnumerator DelayHideLoading(float delay)
	{
		yield return new WaitForSeconds (delay);
		mGroupLoading.SetActive (false);
		mShowLoading = false;
	}

	public override void OnDispatch (KEvent kEvent)
	{
		base.OnDispatch (kEvent);
		
		switch (kEvent.eventId) {
		case 3001:
			Debug.Log("xxxxxx");
			// The first int is the new flag and the rest are message types; the strings alternate
			// between content and time.
			var _hoidapResponse = (CommonVectorValue)kEvent.dataObject;
			var val = _hoidapResponse.lstIntValue;
			var loginMsg = _hoidapResponse.lstStringValue;
			var lstNewType = new List<int>();
			var lstNewContent = new List<string>();
			var lstNewTime = new List<string>();
			
			for (int i = 0; i < loginMsg.Count; i++) {
				Debug.Log("==============> time: "+loginMsg.Count+"|"+loginMsg[i]);
			}
			for (int i = 0; i < val.Count; i++) {
				Debug.Log("==============> line: "+val[i]);
			}
			for (int i = 0; i < loginMsg.Count; i+=2) {
				string content = loginMsg[i];
				string timeRep = string.Empty;
				// This is true only when a full pair remains; with 5 strings, the entry at i=4 has
				// no time string and gets an empty time.
				if (loginMsg.Count>=(i+2)) {
					timeRep = loginMsg[i+1];
				}
				lstNewContent.Add(content);
				lstNewTime.Add(timeRep);

				lstTotalTime.Add(timeRep);
				lstTotalContent.Add(content);
			}

			// Starts at 1 because val[0] is the flag, not a type.
			for (int i = 1; i < val.Count; i++) {
				long itemInt = val[i];
				lstNewType.Add((int)itemInt);
				lstTotalType.Add((int)itemInt);
			}
			if (val.Count>0) {
				flag = (int)val[0];
			}
			
			if (lstNewType != null) {
				// line grows by the number of types received, not by the number of content
				// strings.
				line = line + lstNewType.Count;
			}
			for (int i = 0; i < lstNewTime.Count; i++) {
				// Keeps the largest time by string order among this reply's times and the current
				// cursor.
				if (time.CompareTo(lstNewTime[i])<0) {
					time = lstNewTime[i];
				}
			}
			Debug.Log("-------Count chat:"+lstTotalType.Count);
			if (oldline != line) {
				GameObject scrollObject = GameObject.Find ("UI Root/AnchorCenter/Scroll View");
				if (scrollObject==null)
					return;
				List<GameObject> lstRemoveChild = new List<GameObject>();
				foreach (UIDragScrollView draggable in base.gameObject.GetComponentsInChildren<UIDragScrollView>()) {
					draggable.gameObject.transform.parent = null;
					lstRemoveChild.Add(draggable.gameObject);
					draggable.gameObject.SetActive(false);
				}
				foreach(GameObject go in lstRemoveChild)
				{
					NGUITools.Destroy(go);
				}
				GameObject scrollObjecttmp = GameObject.Find ("UI Root/AnchorCenter/Scroll View");
				if (scrollObjecttmp==null)
					return;
				// Cells are placed from the last entry to the first, top to bottom. With three
				// entries, index 2 goes at y 125, index 1 at 5, and index 0 at -115.
				for (int i = lstTotalType.Count-1; i >=0 ; i--) {

					Object luserPre = null;
					// Type 2 uses the "CellHoidapAd" prefab; any other type uses "CellHoidapUs".
					if (lstTotalType[i]==2)
					{
						luserPre= Resources.Load ("CellHoidapAd", typeof(Object));
						GameObject go = NGUITools.AddChild(scrollObjecttmp, (GameObject)luserPre);
						CellHoidapAd cell = go.GetComponent<CellHoidapAd>();
						cell.SetMessage(new HoidapAdmin(lstTotalContent[i],lstTotalTime[i],lstTotalType[i]));
						cell.SetPosition(new Vector2(xPos, yPos));
						yPos -= H_CHAT;
					}
					else
					{
						luserPre = Resources.Load("CellHoidapUs", typeof(Object));
						GameObject go = NGUITools.AddChild(scrollObjecttmp, (GameObject)luserPre);
						CellHoiDapUs cell = go.GetComponent<CellHoiDapUs>();
						cell.SetMessage(new HoidapAdmin(lstTotalContent[i],lstTotalTime[i],lstTotalType[i]));
						cell.SetPosition(new Vector2(xPos, yPos));
						yPos -= H_CHAT;
					}
				}

				HideLoadingChat();
				oldline = line;
				GameObject scrollObject2 = GameObject.Find ("UI Root/AnchorCenter/Scroll View");
				if (scrollObject2==null)
					return;
				// The first rebuild after a reset shows the bottom of the thread. Later rebuilds
				// only switch the pivot to top-left and do not reset the position.
				if (isShowBottom) {
					UIScrollView scrollView = scrollObject2.GetComponent<UIScrollView>();
					scrollView.contentPivot = UIWidget.Pivot.BottomLeft;
					scrollView.ResetPosition ();
					isShowBottom = false;
				} else {
					UIScrollView scrollView = scrollObject2.GetComponent<UIScrollView>();
					scrollView.contentPivot = UIWidget.Pivot.TopLeft;
				}
			}
			else
			{
				HideLoadingChat();
			}

			break;
		default:
			break;
		}
	}



	public void Update()
	{
		base.Update ();
		// This timer is read by HideLoadingChat to work out how much of the minimum display time
		// is left.
		if (mShowLoading) {
			mTimeShowLoading += Time.deltaTime;		
		}
	}
}
