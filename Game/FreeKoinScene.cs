/*
 * Lists the free-coin missions as cells built from a prefab and routes each cell's click to the
 * matching action. Start hides the fixed panels found by name and asks the server for missions
 * with GetMissonNewStyle. The EVENT_MISSION_NEW_STYLE reply destroys the previous cells and adds
 * one CellMission per known mission id, stacked 135 units apart. It also remembers the daily code
 * and the verify-phone and present missions for later clicks. ButtonDoClick then opens the
 * Facebook scene, the store rating, the daily panel, an SMS confirm, a present request or a code
 * entry panel. A done reply carrying PRESENT_SHOW_FORM stores its data in PlayerPrefs and loads
 * SceneFreeKoinPresent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using bem.proto;
using UnityEngine.SceneManagement;

public class FreeKoinScene : BaseScene {

	/// <summary>
	/// These ids equal the literal case values in OnDispatch (14, 12, 10, 8, 6, 4), so changing one
	/// means changing its literal too.
	/// </summary>
	public const int MISSION_CODE_PRESENT = 14;
	public const int MISSION_PRESENT = 12;
	// xac thuc so dien thoai
	public const int MISSION_VERIFY_PHONE = 10;
	// nhiem vu hang ngay
	public const int MISSION_DAILY = 8;
	// nhiem vu mời ban lien ket facebook
	public const int MISSION_FACEBOOK = 6;
	// nhiem vu danh gia
	public const int MISSION_RATE_STORE = 4;

	/// <summary>
	/// Command value looked for in EVENT_MISSON_DONE replies.
	/// </summary>
	public const int PRESENT_SHOW_FORM=-12;

	/// <summary>
	/// Has no initializer, so it holds 0; only STATUS_DONE is compared in the shown code, in
	/// ButtonRateClick.
	/// </summary>
	private int STATUS_DO;
	private int STATUS_DONE=1;
	private int STATUS_GONE=2;

	public GameObject goScroll;
	private CellMission.DoneClickDelegate calback;
	/// <summary>
	/// The latest verify-phone and present missions; both stay null until a reply contains them,
	/// and ButtonDoClick checks that.
	/// </summary>
	private Mission verifyPhoneMs;
	private Mission presentMs;

	GameObject goFreeKoinRate;
	GameObject goFreeKoinFacebook;
	GameObject goFreeKoinDaily;

	GameObject goBtnFacebookFreeKoin;
	GameObject goBtnDailyFreeKoin;
	GameObject goBtnRateFreeKoin;

	GameObject goTxtNoMission;

	List<Mission> missions = new List<Mission> ();
	/// <summary>
	/// Cells created by a mission reply, destroyed at the start of the next one.
	/// </summary>
	List<GameObject> lstMissions = new List<GameObject>();

	/// <summary>
	/// Action of the daily mission, handed to the daily panel as its code.
	/// </summary>
	string codedaily=string.Empty;
	// Use this for initialization
	public override void Start () {
		base.Start ();

		Init ();

		// The request is sent after Init, so the fixed panels are already hidden when the reply
		// arrives.
		BemContext.GetInstance().session.GetMissonNewStyle();
		lstMissions = new List<GameObject>();
	}

	/// <summary>
	/// GameObject.Find only sees active objects, so all lookups run before any of them is
	/// deactivated.
	/// </summary>
	private void Init() {
		goFreeKoinRate = GameObject.Find ("FreeKoinRate") as GameObject;
		goFreeKoinFacebook = GameObject.Find ("FreeKoinFacebook") as GameObject;
		goFreeKoinDaily = GameObject.Find ("FreeKoinDaily") as GameObject;
		goBtnFacebookFreeKoin = GameObject.Find ("BtnFacebookFreeKoin") as GameObject;
		goBtnRateFreeKoin = GameObject.Find ("BtnRateFreeKoin") as GameObject;
		goBtnDailyFreeKoin = GameObject.Find ("BtnDailyFreeKoin") as GameObject;
		goTxtNoMission=GameObject.Find("LabelNoMission") as GameObject;

		goBtnDailyFreeKoin.SetActive (false);
		goFreeKoinDaily.SetActive (false);
				
		goTxtNoMission.SetActive (false);
		goFreeKoinFacebook.SetActive (false);
		goBtnFacebookFreeKoin.SetActive (false);
		goFreeKoinRate.SetActive (false);
		goBtnRateFreeKoin.SetActive (false);
	}

	protected override void OnKeyBack(){
		ShowLoadingBox();
		ButtonBackClick();
	}

	public void ButtonBackClick() {
		Application.LoadLevel ("SceneGames");
	}

	public override void OnDispatch (KEvent kEvent)
	{
		base.OnDispatch (kEvent);
		switch (kEvent.eventId) {
		case BemConstants.EVENT_MISSION_NEW_STYLE://349
			CommonVectorValue values = (CommonVectorValue)kEvent.dataObject;
			Debug.Log ("-------- event EVENT_MISSION_NEW_STYLE");
			List<string> lstStr=values.lstStringValue;
			List<long> lstLong=values.lstIntValue;

			var yPosition = 0f;
			var xPosition = 0f;
			bool checkMissFace=false;
			bool checkMissRate=false;
			bool checkMissDaily=false;

			// destroy child object
			foreach (GameObject go in lstMissions) {
				Destroy (go);
			}
			Debug.Log ("-------- lstLong Count :::: "+lstLong.Count);
			Object prefab = Resources.Load ("CellMission", typeof(Object));
			if (prefab == null) {
				Debug.LogError ("Null prefab");					
			}
			// Steps by 3 over the longs, and mission k reads longs and strings at 3k to 3k+2. With
			// 9 longs, i takes 0, 3 and 6, giving three missions. The string list must be at least
			// as long.
			for (int i = 0; i < lstLong.Count; i+=3) {
				Debug.Log ("-------- event");
				Mission mission = new Mission ((int)lstLong [i], (int)lstLong [i + 1], (int)lstLong [i + 2], lstStr[i] , lstStr[i + 1], lstStr[i + 2]);
				Debug.Log ("MISSIon ID = " + mission.id+"-"+mission.status);
				// Each matched id adds one cell and lowers y by 135, so cells follow reply order
				// and the third sits at y -270. Unmatched ids get no cell but are still added to
				// missions.
				switch (mission.id) {
				case 6:
					GameObject copyFace=NGUITools.AddChild (goScroll, (GameObject)prefab);
					CellMission cf = copyFace.GetComponent<CellMission> ();
					cf.SetMission (mission);
					cf.callback = ButtonDoClick;
					cf.SetPosition (new Vector2 (xPosition, yPosition));
					yPosition -= 135;
					lstMissions.Add (copyFace);

					break;
				case 4:
					GameObject copyRate=NGUITools.AddChild (goScroll, (GameObject)prefab);
					CellMission cr = copyRate.GetComponent<CellMission> ();
					cr.SetMission (mission);
					cr.callback = ButtonDoClick;
					cr.SetPosition (new Vector2 (xPosition, yPosition));
					yPosition -= 135;
					lstMissions.Add (copyRate);
					break;
				case 8:
					// The daily code is kept for ShowPanelGetMission when the cell is clicked.
					codedaily = mission.action;
					GameObject copyDaily=NGUITools.AddChild (goScroll, (GameObject)prefab);
					CellMission cd = copyDaily.GetComponent<CellMission> ();
					cd.SetMission (mission);
					cd.callback = ButtonDoClick;
					cd.SetPosition (new Vector2 (xPosition, yPosition));
					yPosition -= 135;
					lstMissions.Add (copyDaily);
					break;
				case 10:
					verifyPhoneMs = mission;
					GameObject copyVerifyPhone=NGUITools.AddChild (goScroll, (GameObject)prefab);
					CellMission cv = copyVerifyPhone.GetComponent<CellMission> ();
					cv.SetMission (mission);
					cv.callback = ButtonDoClick;
					cv.SetPosition (new Vector2 (xPosition, yPosition));
					yPosition -= 135;
					lstMissions.Add (copyVerifyPhone);
					break;
				case 12:
					presentMs = mission;
					GameObject copyPresent=NGUITools.AddChild (goScroll, (GameObject)prefab);
					CellMission cp = copyPresent.GetComponent<CellMission> ();
					cp.SetMission (mission);
					cp.callback = ButtonDoClick;
					cp.SetPosition (new Vector2 (xPosition, yPosition));
					yPosition -= 135;
					lstMissions.Add (copyPresent);
					break;
				case 14:
					GameObject copyPresentCode=NGUITools.AddChild (goScroll, (GameObject)prefab);
					CellMission cpc = copyPresentCode.GetComponent<CellMission> ();
					cpc.SetMission (mission);
					cpc.callback = ButtonDoClick;
					cpc.SetPosition (new Vector2 (xPosition, yPosition));
					yPosition -= 135;
					lstMissions.Add (copyPresentCode);
					break;
				}
				// missions is not cleared between replies, so ButtonRateClick scans entries from
				// every reply received in this scene.
				missions.Add (mission);
			}

			Debug.Log ("-------- checkMissFace::: "+checkMissFace);
			Debug.Log ("-------- checkMissDaily::: "+checkMissDaily);
			Debug.Log ("-------- checkMissRate::: "+checkMissRate);
			if (!checkMissFace && !checkMissDaily && !checkMissRate) {
			} else {
				goTxtNoMission.SetActive (false);
			}

			break;
		case BemConstants.EVENT_MISSON_DONE://3504
			CommonVectorValue commands = (CommonVectorValue)kEvent.dataObject;
			List<string> lstStrCmd=commands.lstStringValue;
			List<long> lstLongCmd=commands.lstIntValue;
			int i1=0;
			// i and i1 advance together, pairing each command long with the string at the same
			// index.
			for (int i = 0; i < lstLongCmd.Count; i++,i1++) {
				int cmd = (int)(lstLongCmd [i]);
				string cmdStr = lstStrCmd [i1];
				switch (cmd) {
				case PRESENT_SHOW_FORM:
					PlayerPrefs.SetInt("SceneFreeKoinPresent#IdMission",MISSION_PRESENT);
					// The stored Id is lstLongCmd[i], the value just matched, so it equals
					// PRESENT_SHOW_FORM.
					PlayerPrefs.SetInt("SceneFreeKoinPresent#Id",(int) lstLongCmd[i]);
					PlayerPrefs.SetString("SceneFreeKoinPresent#Action",cmdStr);
					SceneManager.LoadScene("SceneFreeKoinPresent");
					break;
				}
			}
			break;
		}
	}

	// set mission process 
	public void ButtonDoClick(int id){
		switch (id) {
		case	MISSION_FACEBOOK:
			Debug.Log("miss face");
			Application.LoadLevel("SceneFreeKoinFacebook");
			break;

		case MISSION_RATE_STORE:
			Debug.Log("miss rate");
			ButtonRateClick();
			break;

		case MISSION_DAILY:
			ShowPanelGetMission(codedaily);
			Debug.Log("miss daily");
			break;

		case MISSION_VERIFY_PHONE:
			if(verifyPhoneMs!=null){
				// Shows the mission's message, and ConfirmVerifyPhone receives the answer.
				ConfirmBoxCallback cfbVerifyPhone=new ConfirmBoxCallback(ConfirmVerifyPhone);
				ShowConfirmBox(id,cfbVerifyPhone,verifyPhoneMs.msg,"Thông báo");
			}
			break;

		case MISSION_PRESENT:
			if(presentMs!=null){
			// Sends the present mission's action with int.MinValue in the id slot.
			BemContext.GetInstance().session.MissionCompleted(presentMs.action,int.MinValue);
			}
			break;

		case MISSION_CODE_PRESENT:
			showCodePresentBox ();
			break;
		}

	}

	public void ButtonFacebookClick() {
		Application.LoadLevel ("SceneFreeKoinFacebook");
	}

	public void ButtonKoinDailyClick() {
		ShowPanelGetMission (codedaily);
	}

	/// <summary>
	/// The action of the last rate mission in missions is used as the address, and any rate entry
	/// with STATUS_DONE stops with a toast. Otherwise completion is reported first, and the page
	/// opens one second later only if an address was found.
	/// </summary>
	public void ButtonRateClick() {
		string urlRate = string.Empty;
		foreach (Mission mission in missions) {
			if (mission.id == MISSION_RATE_STORE) {
				urlRate = mission.action;
				if (mission.status == STATUS_DONE) {
					ShowToastMessage ("Nhiệm vụ đã được hoàn thành.");
					return;
				}
			}
		}

		BemContext.GetInstance ().session.MissionCompleted (MISSION_RATE_STORE, string.Empty);
		if (!urlRate.Equals (string.Empty)) {
			StartCoroutine (OpenUrl (urlRate));
		}
	}

	protected IEnumerator OpenUrl(string url) {
		yield return new WaitForSeconds (1);
		Application.OpenURL (url);
	}

	// nhiem vu hang ngay
	public void ShowPanelGetMission(string code){
		// Returns without a panel when no UI Root exists; otherwise the new panel gets the daily
		// code.
		Object prefab = Resources.Load("PanelGetMission", typeof(Object));
		GameObject goRootUI = GameObject.Find("UI Root") as GameObject;
		if (goRootUI == null) {
			return;
		}
		GameObject panelGetMission = NGUITools.AddChild(goRootUI,(GameObject)prefab);
		PanelGetKoinDaily pnlDaily=panelGetMission.GetComponent<PanelGetKoinDaily>();
		pnlDaily.SetCode(code);

	}

	// verify phone
	private void ConfirmVerifyPhone(int boxId,bool yesClick){
		if (yesClick) {
			if(verifyPhoneMs!=null){
				// The action is split on "@@@" into the number and the message body, so "A@@@B"
				// gives SendSms("A","B"). It needs at least one separator for body[1].
				string[] body=verifyPhoneMs.action.Split(new string[]{"@@@"},System.StringSplitOptions.None);
				SendSms(body[0],body[1]);
			}
		}
	}

	private void SendSms(string serviceNo,string serviceCode){
		try{
			// Builds an sms: URI, so number A and code B give "sms:A?body=B"; an exception from
			// opening it becomes a toast.
			string sendSmsUri="sms:"+serviceNo+"?body="+serviceCode;
			Application.OpenURL(sendSmsUri);
		}catch(System.Exception){
			ShowToastMessage("Thiết bị này không thể gửi tin nhắn");
		}
	}
	private void showCodePresentBox() {
		Object prefab = Resources.Load ("PanelCodePresent", typeof(Object));
		if (prefab == null) {
			Debug.LogError ("Null prefab");					
		}
		GameObject goRootUI = GameObject.Find("UI Root") as GameObject;
		GameObject panel = NGUITools.AddChild (goRootUI, (GameObject)prefab);
		// Sends the text the panel completes with as MISSION_CODE_PRESENT, then destroys the
		// panel.
		panel.GetComponent<PanelCodePresent> ().onComplete (delegate(string data) {
			BemContext.GetInstance().session.MissionCompleted (MISSION_CODE_PRESENT, data.ToString ());
			Destroy(panel);
		});
	}
}
