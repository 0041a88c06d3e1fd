/*
 * Shows the Facebook free-coin missions (invite, like, share, share battle) and lets the player
 * log into or out of Facebook to do them. On start the server is asked for the mission list
 * through FreeKoinWithFacebook1, with the stored Facebook id or an empty string. The
 * EVENT_MISSON_FACEBOOK reply in OnDispatch reveals and fills the panel for each matching mission
 * and restacks the scroll view. Button handlers check facebookId and then call the Facebook SDK
 * (login, feed share, app request). The SDK callbacks report completion through the session and
 * re-request the list via checkLoginFb. facebookId, lstFriends, linkToLike and linkToShare are
 * state that these callbacks set and the buttons read. Share-battle goes through a PanelBattleLog
 * panel made on demand, and OnDispatch routes the later share reply to it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using bem.proto;
using Facebook.Unity;
using SimpleJSON;
using System;
using UnityEngine.SceneManagement;

public class FreeKoinFacebookScene : BaseScene {
	/// <summary>
	/// Mission ids compared with mission.id in OnDispatch and also passed to the session's
	/// MissionCompleted calls.
	/// </summary>
	public const int MISSION_INVITE = 5;
	public const int MISSION_LIKE = 7;
	public const int MISSION_SHARE = 9;
	public const int MISSION_SHARE_BATTLE = 11;

	/// <summary>
	/// Has no initializer, so it holds 0; the three values 0, 1 and 2 are compared with
	/// mission.status.
	/// </summary>
	private int STATUS_DO;
	private int STATUS_DONE=1;
	private int STATUS_GONE=2;

	public GameObject goScrollView;
	public GameObject goFreeKoinLike;
	public GameObject goFreeKoinInvite;
	public GameObject goBtnInvite;
	public GameObject goBtnLike;
	public GameObject goBtnLoginFb;
	public GameObject goTxtNoMission;

	public GameObject goFreeKoinShare;
	public GameObject goBtnShare;

	public GameObject goFreeKoinShareBattle;
	public GameObject goBtnShareBattle;

	public GameObject goTxtShareDone;
	public GameObject goTxtShareBattleDone;

	/// <summary>
	/// True only when the like mission arrived with STATUS_DONE; ButtonLikeClick does nothing while
	/// it is false.
	/// </summary>
	private bool isLike;
	/// <summary>
	/// linkToLike is appended to the Facebook address in ButtonLikeClick; linkToShare becomes the
	/// Uri given to FeedShare, so it must parse as an absolute URI.
	/// </summary>
	private string linkToLike=string.Empty;
	private string linkToShare=string.Empty;
	/// <summary>
	/// Empty means no Facebook login in this scene; every mission button checks it before acting.
	/// </summary>
	private string facebookId=string.Empty;

	List<Mission> missions = new List<Mission> ();
	/// <summary>
	/// Friend ids from the Graph call in checkLoginFb, sent as the recipient list of the app
	/// request in DoInviteMission.
	/// </summary>
	List<string> lstFriends=new List<string>();
	/// <summary>
	/// Set by showPanelBattleLog; OnDispatch forwards a share reply only while this is non-null.
	/// </summary>
	private GameObject goPanelBattleLog;

	// Use this for initialization
	public override void Start () {
		base.Start ();

		Init ();
	}

	/// <summary>
	/// Hides all four mission panels and the no-mission label so that only missions in the server
	/// reply become visible. facebookId is still empty here, so without an fbId in BemContext,
	/// checkLoginFb takes its empty-id branch.
	/// </summary>
	private void Init() {
		goTxtNoMission.SetActive (false);
		goFreeKoinInvite.SetActive (false);
		goFreeKoinLike.SetActive (false);
		goFreeKoinShare.SetActive (false);
		goFreeKoinShareBattle.SetActive (false);
				
		if (!BemContext.GetInstance().fbId.Equals(string.Empty)) {
			BemContext.GetInstance ().session.FreeKoinWithFacebook1 (BemContext.GetInstance ().fbId);
			goBtnLoginFb.SetActive (false);
			facebookId=BemContext.GetInstance ().fbId;
		} else {
			checkLoginFb ();

		}
			
	}

	/// <summary>
	/// Places every child transform at x 0, with y dropping 110 per child in transform order; the
	/// third child lands at y -220. Inactive children also take a slot, because the loop visits all
	/// children.
	/// </summary>
	void resetPosInScrollView() {
		// reset position in scrollview
		float baseX=0;
		float baseY=0;
		foreach(Transform tChild in goScrollView.transform){
			tChild.localPosition=new Vector3(baseX,baseY);
			baseY=baseY-110;
		}
	}

	/// <summary>
	/// Refreshes both the login button label and the mission list, so login, share and share-battle
	/// success all call it afterwards. With an id, it also fetches up to 50 invitable friend ids
	/// when the SDK reports a login.
	/// </summary>
	public void checkLoginFb() {
		UILabel label=goBtnLoginFb.transform.Find ("Label").GetComponent<UILabel> ();
		if (!facebookId.Equals (string.Empty)) {
			BemContext.GetInstance ().session.FreeKoinWithFacebook1 (facebookId);
			label.text = "Thoát facebook";

			if (FB.IsLoggedIn) {
				Debug.Log ("get friends------------------------------------------*******************");
				// Each reply replaces the friend ids held in lstFriends.
				FB.API ("/me/invitable_friends?fields=id&limit=50", HttpMethod.GET, delegate(IGraphResult result) { 
					// The reply's "data" array holds one object per friend, and only its "id"
					// field is kept.
					JSONNode json = JSON.Parse(result.RawResult);
					var data  = json["data"].AsArray;
					lstFriends.Clear();
					foreach(JSONNode node in data){
						Debug.Log("----- fr id "+node["id"].Value);
						lstFriends.Add(node["id"].Value);
					}
				}, null);
			}
				
		} else {
			BemContext.GetInstance ().session.FreeKoinWithFacebook1 (string.Empty);
			label.text = "Đăng nhập facebook";
		}

	}
		
	/// <summary>
	/// Shows the loading box before the scene switch so input is covered while SceneFreeKoin loads.
	/// </summary>
	protected override void OnKeyBack(){
		ShowLoadingBox();
		ButtonBackClick();
	}

	public void ButtonBackClick() {
		Application.LoadLevel ("SceneFreeKoin");
	}

	public override void OnDispatch (KEvent kEvent)
	{
		base.OnDispatch (kEvent);
		switch (kEvent.eventId) {
		case BemConstants.EVENT_MISSON_FACEBOOK://3605
			// Mission data arrives as two parallel lists, with three strings and three longs per
			// mission.
			CommonVectorValue values = (CommonVectorValue)kEvent.dataObject;
			List<string> lstStr=values.lstStringValue;
			List<long> lstLong=values.lstIntValue;

			missions.Clear ();
			// r gan vao
			for (int i = 0; i < lstStr.Count / 3; i++) {
				// Mission i reads longs and strings at i*3, i*3+1 and i*3+2. With 6 strings, i
				// runs 0 and 1, and i=1 reads indices 3, 4 and 5. The count comes from the string
				// list, so lstLong needs at least as many entries.
				Mission mission = new Mission ((int)lstLong [i*3], (int)lstLong [i*3 + 1], (int)lstLong [i*3 + 2], lstStr[i*3] , lstStr[i*3 + 1], lstStr[i*3 + 2]);
				Debug.Log ("MISSIon ID = " + mission.id);
				switch (mission.id) {
					case MISSION_INVITE:
					goFreeKoinInvite.SetActive (true);
					// GameObject.Find only returns active objects, so the panel is activated on
					// the line above before its labels are looked up.
					GameObject goTitleInvite = GameObject.Find ("LabelInviteTitle") as GameObject;
					goTitleInvite.GetComponent<UILabel> ().text = mission.title;
					GameObject goDescInvite = GameObject.Find ("LabelInviteDesc") as GameObject;
					goDescInvite.GetComponent<UILabel> ().text = mission.msg;
					// Both STATUS_DO and STATUS_DONE keep the invite button visible; only other
					// status values hide it.
					if (mission.status == STATUS_DO) {
						goBtnInvite.SetActive (true);
					} else if (mission.status == STATUS_DONE) {
						goBtnInvite.SetActive (true);
					} else{
						goBtnInvite.SetActive (false);
					}
					break;
					case MISSION_LIKE:
					goFreeKoinLike.SetActive (true);
					linkToLike = mission.action;
					Debug.Log("linkToLike="+linkToLike);
					GameObject goTitle = GameObject.Find ("LabelLikeTitle") as GameObject;
					goTitle.GetComponent<UILabel> ().text = mission.title;
					GameObject goDesc = GameObject.Find ("LabelLikeDesc") as GameObject;
					goDesc.GetComponent<UILabel> ().text = mission.msg;
					if (mission.status == STATUS_DO) {
						goBtnLike.SetActive (true);
						isLike = false;
					} else if (mission.status == STATUS_DONE) {
						goBtnLike.SetActive (true);
						UISprite spt=goBtnLike.GetComponent<UISprite> ();
						spt.spriteName = "fb_liked";
						UILabel label=goBtnLike.transform.Find ("Label").GetComponent<UILabel> ();
						label.text = "";
						isLike = true;
					} else{
						goBtnLike.SetActive (false);
					}
					break;

					case MISSION_SHARE:
					goFreeKoinShare.SetActive (true);
					linkToShare = mission.action;
					Debug.Log("linkToShare="+linkToShare);
					GameObject goTitleShare = GameObject.Find ("LabelShareTitle") as GameObject;
					goTitleShare.GetComponent<UILabel> ().text = mission.title;
					GameObject goDescShare = GameObject.Find ("LabelShareDesc") as GameObject;
					goDescShare.GetComponent<UILabel> ().text = mission.msg;
					if (mission.status == STATUS_DO) {
						goBtnShare.SetActive (true);
						goTxtShareDone.SetActive(false);
					} else if (mission.status == STATUS_DONE) {
						goBtnShare.SetActive (false);
						goTxtShareDone.SetActive(true);
					} else{
						goBtnShare.SetActive (false);
					}
					break;

					case MISSION_SHARE_BATTLE:
					goFreeKoinShareBattle.SetActive (true);
					GameObject goTitleShareBattle = GameObject.Find ("LabelShareBattleTitle") as GameObject;
					goTitleShareBattle.GetComponent<UILabel> ().text = mission.title;
					GameObject goDescShareBattle = GameObject.Find ("LabelShareBattleDesc") as GameObject;
					goDescShareBattle.GetComponent<UILabel> ().text = mission.msg;
					if (mission.status == STATUS_DO) {
						goBtnShareBattle.SetActive (true);
						goTxtShareBattleDone.SetActive(false);
					} else if (mission.status == STATUS_DONE) {
						goBtnShareBattle.SetActive (false);
						goTxtShareBattleDone.SetActive(true);
					} else{
						goBtnShareBattle.SetActive (false);
					}
					break;
				}
				// Every mission is kept, including ids that matched no case, so an unknown id
				// alone still suppresses the no-mission label.
				missions.Add (mission);
			}

			if (missions.Count <= 0) {
				goTxtNoMission.SetActive (true);
			} else {
				goTxtNoMission.SetActive (false);
				resetPosInScrollView ();
			}
					
			break;
		// Battle list reply; its data is handed to the battle log panel, which is created if
		// absent.
		case BemConstants.EVENT_MISSION_SHARE_BATTLE://3606
			CommonVectorValue cmds = (CommonVectorValue)kEvent.dataObject;
			List<string> lstStrBattle=cmds.lstStringValue;
			List<long> lstLngBattle=cmds.lstIntValue;
			showPanelBattleLog(lstStrBattle,lstLngBattle);
			break;
		// Uses only the first int and first string of the reply; if no battle panel exists, the
		// data is dropped.
		case BemConstants.EVENT_MISSON_DONE://get koin when share to facebook
			CommonVectorValue datas = (CommonVectorValue)kEvent.dataObject;
			int koin=(int) datas.lstIntValue [0];
			string data=datas.lstStringValue [0];
			if(goPanelBattleLog!=null){
				goPanelBattleLog.GetComponent<PanelBattleLog>().DoShareFacebook(koin,data);
			}
			break;
		}
	}

	/// <summary>
	/// The coroutine yields once before calling DoInviteMission, so the app request starts on a
	/// later frame.
	/// </summary>
	public void ButtonInviteClick() {
		if (facebookId.Equals(string.Empty)) {
			ShowToastMessage("Đăng nhập Facebook để sử dung được chức năng này.");
		} else {
			StartCoroutine (GetListFriendToInvite ());
		}
	}

	public void ButtonLikeClick() {
		if (facebookId.Equals(string.Empty)) {
			ShowToastMessage("Đăng nhập Facebook để sử dung được chức năng này.");
		} else {
			// Acts only for an already completed like: it opens the page after a one-second delay,
			// reports MISSION_LIKE for this id and re-requests the missions.
			if(isLike){
				StartCoroutine(OpenUrl("https://facebook.com/"+linkToLike));
				BemContext.GetInstance ().session.MissionCompleted (MISSION_LIKE, facebookId);
				BemContext.GetInstance ().session.FreeKoinWithFacebook1 (facebookId);
			}

		}
	}

	public void ButtonShareBattleClick(){
		if (facebookId.Equals(string.Empty)) {
			ShowToastMessage("Đăng nhập Facebook để sử dung được chức năng này.");
		} else {
			// Asks the server for the battle list; the EVENT_MISSION_SHARE_BATTLE reply opens the
			// panel in OnDispatch.
			BemContext.GetInstance ().session.MissionShareBattle (MISSION_SHARE_BATTLE);
		}
	}


	public override void LoggedFacebook (string appid, string accesstoken) {
		ShowLoadingBox(); 
		// Re-requests missions with the fbId held in BemContext, not with this scene's facebookId.
		BemContext.GetInstance ().session.FreeKoinWithFacebook1 (BemContext.GetInstance ().fbId);
		Debug.Log ("LoggedFacebook");
		ShowToastMessage ("Đã đăng nhập Facebook");
	}

	public void ButtonLoginFacebookClick() {
		// Logging out clears the id and token in BemContext as well as here. A login is
		// asynchronous, so checkLoginFb below still sees an empty id, and FbLoginCallback calls it
		// again once the id is known.
		if (!facebookId.Equals (string.Empty)) {
			FB.LogOut ();
			facebookId=string.Empty;
			BemContext.GetInstance ().fbId = string.Empty;
			BemContext.GetInstance ().fbTokenAccess = string.Empty;
		} else {
			DoLoginViaFbOnThis ();
		}
		checkLoginFb ();
	}

	/// <summary>
	/// Login starts here when the SDK already reports initialized; otherwise it starts from
	/// InitCallback after FB.Init finishes.
	/// </summary>
	public void DoLoginViaFbOnThis() {
		if (!FB.IsInitialized) { 
			// Initialize the Facebook SDK
			FB.Init(InitCallback, OnHideUnity); 
		} else {
			// Already initialized, signal an app activation App Event
			FB.ActivateApp();
		}

		Debug.Log(" not login initialized 1");

		if (FB.IsInitialized) {
			Debug.Log("--------login initialized");
			var perms = new List<string>(){"public_profile", "email", "user_friends"};
			FB.LogInWithReadPermissions(perms, FbLoginCallback);
		}

		Debug.Log(" not login initialized 2");
		String accessToken = PlayerPrefs.GetString(KEY_FB_ACCESS_TOKEN, String.Empty);

	}

	private void InitCallback ()
	{
		if (FB.IsInitialized) {
			FB.ActivateApp();
			Debug.Log("...login initialized");
			var perms = new List<string>(){"public_profile", "email", "user_friends"};
			FB.LogInWithReadPermissions(perms, FbLoginCallback);
		} else {
			Debug.Log("not init facebook");
		}
		
	}

	/// <summary>
	/// Setting timeScale to 0 stops scaled time while the SDK overlay is shown, which also holds
	/// back WaitForSeconds coroutines such as OpenUrl.
	/// </summary>
	private void OnHideUnity (bool isGameShow)
	{
		if (!isGameShow) {
			// Pause the game - we will need to hide
			Time.timeScale = 0f;
		} else {
			// Resume the game - we're getting focus again
			Time.timeScale = 1f;
		}
	}

	private void FbLoginCallback(ILoginResult result) {
		Debug.Log("login call back");
		// An error is shown as a toast, but the login state is still checked. On success only the
		// token's user id is kept, in facebookId.
		if (result.Error != null) {
			ShowToastMessage(result.Error);
		}
		if (FB.IsLoggedIn) {
			AccessToken aToken=AccessToken.CurrentAccessToken;
			String token = aToken.TokenString;
			String userId = aToken.UserId;
			String pageId = string.Empty;
			facebookId=userId;
			checkLoginFb();
		} else {
			Debug.Log("User cancelled login");
		}
	}

	public void ButtonShareFacebookClick() {
		if (facebookId.Equals(string.Empty)) {
			ShowToastMessage("Đăng nhập Facebook để sử dung được chức năng này.");
		} else {
		// Passes the field linkToShare, which came from the share mission's action.
		DoShareFacebook (linkToShare);
		}
	}

	public void GetFriendFacebook() {
		string metho=string.Empty;
	}

	public IEnumerator GetListFriendToInvite() {
		yield return new WaitForSeconds (0);
		DoInviteMission ();
	}

	public void DoInviteMission(List<string> friends) {

		Dictionary<string,object> data=new Dictionary<string, object>();
		data.Add("suggestions",friends);
		data.Add("message","Hãy cùng chơi với mình nhé!");
		data.Add("title","Hãy cùng chơi với mình nhé!");
		Debug.Log("----------------DoInvite");

	}

	#region shareFb

	public void DoShareFacebook(string linkToShare) {

		// Does nothing before the SDK is initialized. Without a login it only starts a login with
		// no callback, so the player must press share again afterwards.
		if (FB.IsInitialized) { 
			if(!FB.IsLoggedIn){
				FB.LogInWithReadPermissions(new List<string>(){"public_profile", "email"}); 
			}else {
				Debug.Log("------ linkToShare "+linkToShare);
				FB.FeedShare(toId:"",link:new Uri(linkToShare),linkName:"Cyronex - Game bài số 1 Việt Nam",linkCaption:"Cùng chơi với mình nhé!",linkDescription:"Cùng chơi với mình nhé!",picture:new Uri("http://cyronex.vn/v2/resources/logo-cyronex.png"),mediaSource:"",callback:ShareCallback);

			}
		}

	}



	#endregion

	#region inviteFb
	/// <summary>
	/// Sends up to 50 requests to whatever ids checkLoginFb's Graph reply last stored in
	/// lstFriends; the same login-first pattern as DoShareFacebook applies.
	/// </summary>
	public void DoInviteMission() { 

		if (FB.IsInitialized) { 
			if(!FB.IsLoggedIn){
				FB.LogInWithReadPermissions(new List<string>(){"public_profile", "email"}); 
			}else {
				FB.AppRequest(message:"Cyronex Game bài số 1 Việt Nam. Cùng chơi với mình nhé!", to:lstFriends, maxRecipients:50, data:null, title:"Cyronex - Game bài số 1 Việt Nam", callback:appRequestCallback);

			}
		}
	}
		
	void appRequestCallback (IAppRequestResult result) 
	{
		Debug.Log(result.RawResult);
		// A cancelled or failed request reports nothing to the server.
		if (result.Cancelled || !String.IsNullOrEmpty(result.Error)) 
		{ 
			return; 
		} else {
			JSONNode json = JSON.Parse(result.RawResult);
			// The "to" field is read as one comma-separated string and each id is trimmed, so "a,
			// b" becomes ["a","b"] before the list goes to MissionFbInviteCompleted.
			string strFriendIds=json["to"].Value;

			string[] ids=strFriendIds.Split(new string[]{","},StringSplitOptions.None);
			List<string> lstIdToSend=new List<string>();
			foreach(string id in ids){
				Debug.Log("------fb id"+id.Trim());
				lstIdToSend.Add(id.Trim());
			}

			BemContext.GetInstance ().session.MissionFbInviteCompleted (lstIdToSend);
		}


	}
	#endregion

	void ShareCallback (IShareResult result)
	{
		Debug.Log("----------ShareCallback");
		// Success needs a non-empty raw result; MISSION_SHARE is then reported for the current
		// token's user id and the list is refreshed.
		if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
		{
			Debug.Log("ShareLink Error: "+result.Error);
		}else if (!String.IsNullOrEmpty(result.RawResult))
		{
			Debug.Log("ShareLink on="+AccessToken.CurrentAccessToken.UserId);
			BemContext.GetInstance ().session.MissionCompleted (MISSION_SHARE, AccessToken.CurrentAccessToken.UserId);
			Debug.Log("ShareLink success!");

			checkLoginFb();
		}
	}

	/// <summary>
	/// The one-second wait runs on scaled time, so it stalls while OnHideUnity has set timeScale to
	/// 0.
	/// </summary>
	protected IEnumerator OpenUrl(string url) {
		yield return new WaitForSeconds (1);
		Application.OpenURL (url);
	}

	private static PanelBattleLog.DoShareCB mf;
	/// <summary>
	/// Reuses an open panel, found by the "(Clone)" suffix Unity gives instantiated copies, instead
	/// of adding a second one. The share-success callback reports MISSION_SHARE_BATTLE with the
	/// battle id and then re-requests the battle list. That reply comes back here and
	/// re-initializes the same panel.
	/// </summary>
	private void showPanelBattleLog(List<string> lstString,List<long> lstLong) {
		GameObject goRootUI = GameObject.Find ("UI Root") as GameObject;
		goPanelBattleLog= GameObject.Find ("PanelBattleLog(Clone)") as GameObject;
		if (goPanelBattleLog == null) {
			UnityEngine.Object prefab = Resources.Load ("PanelBattleLog", typeof(UnityEngine.Object));
			if (prefab == null) {
				Debug.LogError ("Null prefab");					
			}
			goPanelBattleLog = NGUITools.AddChild (goRootUI, (GameObject)prefab);
		}

		PanelBattleLog pl=goPanelBattleLog.GetComponent<PanelBattleLog> ();
		pl.initData (lstString, lstLong);
		pl.onDoShare (delegate(string action,int id) {
			BemContext.GetInstance().session.MissionCompleted(action,id);
		});

		pl.onShareSuccess(delegate(int id) {
			BemContext.GetInstance().session.MissionCompleted(new List<long>{MISSION_SHARE_BATTLE, id});
			checkLoginFb();
			ButtonShareBattleClick();
		});
	}
}
