/*
 * Builds a row of toggle tabs inside the "ScrollViewGame" panel. There is one tab for each game
 * code that RallatorUtil.DisableGame does not turn off, plus one final tab that always appears.
 * Clicking a tab goes through mLstBtnGame and switches on only the tab whose tag matches, then
 * shows the loading box and asks the session for that code's help. The reply comes back as event
 * 345 in OnDispatch, and its text goes to the TextAreaScript on mGoTextArea. At the end of setup,
 * "phom" is clicked programmatically, so the first help request is sent from Start.
 */
using UnityEngine;
using System.Collections.Generic;
using bem.proto;

public class HelpScene : BaseScene
{

	/// <summary>
	/// Receives the help text in OnDispatch; when it is null, the reply is dropped.
	/// </summary>
	public GameObject mGoTextArea;
	
	/// <summary>
	/// Holds every button that AddGameButton creates; ButtonGameClick walks this list to set each
	/// tab on or off.
	/// </summary>
	private List<GameObject> mLstBtnGame = new List<GameObject> ();

	public HelpScene()
	{
	}

	public override void Start ()
	{
		base.Start();
		InitScrollTab ();
	}

	public void InitScrollTab ()
	{
		// Because the list is cleared first, a repeated call tracks only the buttons it creates
		// itself.
		mLstBtnGame.Clear ();

		GameObject scrollViewVerticalGame = GameObject.Find ("ScrollViewGame");
		UIScrollView scrollGame = scrollViewVerticalGame.GetComponent<UIScrollView> ();
		float scrollWidth = scrollGame.GetComponent<UIPanel> ().width;
		float yScroll = 157f;
		float yBtn = yScroll;
		
		Debug.Log ("--- width scroll :" + scrollWidth);
		Debug.Log ("--- y scroll :" + yScroll);
		
		// Tabs are laid out left to right from 45 units inside the panel's left edge. For example,
		// a width of 800 gives -400 + 45 = -355, and each shown tab adds 85, so the next tabs sit
		// at -270 and then -185.
		float xBtn_begin = - scrollWidth / 2 + 40 + 5;
		
		// A disabled game uses no slot, so the tabs after it shift left to close the gap.
		if (!RallatorUtil.DisableGame ("phom")) {
			AddGameButton ("tab_phom", "tab_phom_2", xBtn_begin, yBtn, "phom");
			xBtn_begin += 85;
		}
		
		if (!RallatorUtil.DisableGame ("xito")) {
			AddGameButton ("tab_xito", "tab_xito_hv", xBtn_begin, yBtn, "xito");
			xBtn_begin += 85;
		}
		
		if (!RallatorUtil.DisableGame ("tienlenmn")) {
			AddGameButton ("tab_tlmn", "tab_tlmn_2", xBtn_begin, yBtn, "tienlenmn");
			xBtn_begin += 85;
		}
		
		if (!RallatorUtil.DisableGame ("tienlenmndc")) {
			AddGameButton ("tab_tl_demla", "tab_tl_demla_2", xBtn_begin, yBtn, "tienlenmndc");
			xBtn_begin += 85;
		}
		
		if (!RallatorUtil.DisableGame ("tienlenmnnhatantat")) {
			AddGameButton ("tab_tlmn_nhat_antat", "tab_tlmn_nhat_antat_2", xBtn_begin, yBtn, "tienlenmnnhatantat");
			xBtn_begin += 85;
		}
		
		if (!RallatorUtil.DisableGame ("bacay")) {
			AddGameButton ("tab_bacay", "tab_bacay_2", xBtn_begin, yBtn, "bacay");
			xBtn_begin += 85;
		}
		
		if (!RallatorUtil.DisableGame ("bacaychuong")) {
			AddGameButton ("tab_bacay_9", "tab_bacay_9_2", xBtn_begin, yBtn, "bacaychuong");
			xBtn_begin += 85;
		}
		
		if (!RallatorUtil.DisableGame ("bing")) {
			AddGameButton ("tab_maubinh", "tab_maubinh_2", xBtn_begin, yBtn, "bing");
			xBtn_begin += 85;
		}
		
		if (!RallatorUtil.DisableGame ("lieng")) {
			AddGameButton ("tab_lieng", "tab_lieng_2", xBtn_begin, yBtn, "lieng");
			xBtn_begin += 85;
		}
		
		if (!RallatorUtil.DisableGame ("lieng9p")) {
			
			AddGameButton ("tab_lieng_9p", "tab_lieng_9p_2", xBtn_begin, yBtn, "lieng9p");
			xBtn_begin += 85;
		}
		
		if (!RallatorUtil.DisableGame ("sam")) {
			AddGameButton ("tab_sam", "tab_sam_2", xBtn_begin, yBtn, "sam");
			xBtn_begin += 85;
		}
		
		if(!RallatorUtil.DisableGame ("catte"))
		{
			AddGameButton("tab_catte","tab_catte2",xBtn_begin,yBtn,"catte");
			xBtn_begin += 85;
		}
		
		if (!RallatorUtil.DisableGame ("taixiu")) {
			AddGameButton ("tab_taixiu", "tab_taixiu_2", xBtn_begin, yBtn, "taixiu");
			xBtn_begin += 85;
		}
		
		// add icon dieu khoan
		AddGameButton ("icon_dieukhoan", "icon_dieukhoan_hover", xBtn_begin, yBtn, "dieukhoan");
		xBtn_begin += 85;
		
		// If "phom" is disabled, no tab matches this tag, so every tab shows as off, but the help
		// request is still sent.
		ButtonGameClick ("phom");
	}
	
	
	/// <summary>
	/// Instantiates the "ButtonToggle" prefab under the scroll view, passes both sprite names and
	/// gameCode to SetSprite with ButtonGameClick as the callback, positions it, and adds it to
	/// mLstBtnGame.
	/// </summary>
	private void AddGameButton (string spriteOn, string spriteOff, float xBtn, float yBtn, string gameCode)
	{
		Object btnRes = (Object)Resources.Load ("ButtonToggle", typeof(Object));
		GameObject go = (GameObject)null;
		ButtonToggle button = null;
		GameObject scrollViewVerticalGame = GameObject.Find ("ScrollViewGame");

		// NGUITools.AddChild parents the new tab to the scroll view, so it scrolls with the other
		// tabs.
		go = NGUITools.AddChild (scrollViewVerticalGame, (GameObject)btnRes);
		button = go.GetComponent<ButtonToggle> ();
		button.SetSprite (spriteOn, spriteOff, ButtonGameClick, gameCode);
		button.SetPostion (new Vector2 (xBtn, yBtn));
		mLstBtnGame.Add (go);
	}
	
	/// <summary>
	/// The tag is the gameCode given to SetSprite in AddGameButton, so the cast to string holds for
	/// every tab created here.
	/// </summary>
	private void ButtonGameClick (object tag)
	{
		string tagButton = (string)tag;

		Debug.Log ("---- Click on: " + tagButton);
		foreach (GameObject item in mLstBtnGame) {
			ButtonToggle buttonToggle = item.GetComponent<ButtonToggle> ();
			string itemTag = (string)buttonToggle.mTag;

			// Tags are compared as string values, so if two tabs share a code, both switch on.
			if (tagButton == itemTag) {
				buttonToggle.SetOn ();
			} else {
				buttonToggle.SetOff ();
			}
		}
		// Clicking the tab that is already on still sends a new request.
		RequestHelp (tagButton);
	}

	public void RequestHelp (string gameCode)
	{
		ShowLoadingBox ();
		BemContext.GetInstance ().session.RequestHelp (gameCode);
	}

	protected override void OnKeyBack ()
	{
		ButtonBackClick ();
	}

	public void ButtonBackClick ()
	{
		Application.LoadLevel ("SceneGames");
	}

	private void SetTextContent (string str)
	{
		GameObject labelGO = GameObject.Find ("ScrollViewContent/LabelContent");
		UILabel label = labelGO.GetComponent<UILabel> ();

		label.text = str;
	
		UIScrollView scrollView = GameObject.Find ("ScrollViewContent").GetComponent<UIScrollView> ();
		// Resetting after the text changes brings the view back to its start, so new text is not
		// shown at the old scroll offset.
		scrollView.ResetPosition ();

	}

	
	
	public override void OnDispatch (KEvent kEvent)
	{
		// The base class handles the event first, and only event 345 is handled here.
		base.OnDispatch (kEvent);
		
		switch (kEvent.eventId) {
		case 345:
			CommonString mes = (CommonString)kEvent.dataObject;
			string strContent = mes.value;

			if(mGoTextArea  != null)
			{
				TextAreaScript textAreaScript = mGoTextArea.GetComponent<TextAreaScript>();
				textAreaScript.SetContent(strContent);
			}

			break;
		default:
			break;
		}
	}
}
