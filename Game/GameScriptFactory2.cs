/*
 * Attaches the game script for the current game code to the "UI Root" object and forwards scene
 * button clicks to it. Start adds the component. Each handler looks it up again through
 * GetSceneScript and calls the matching GambCommon method only when a script is found. Invite
 * clicks are throttled to one per ten seconds.
 */
using UnityEngine;

public class GameScriptFactory2 : MonoBehaviour{

	float mLastInviteTime;

	void Start(){
		GameObject sceneGame = GameObject.Find ("UI Root");
		Debug.Log ("------ Attach commponent for game scene :" + BemContext.GetInstance ().currentGameCode);
		switch (BemContext.GetInstance ().currentGameCode) {
		case "bingnew" :
			sceneGame.AddComponent<GameMaubinh2> ();
			break;

		default:
			// Any game code other than "bingnew" makes Start throw, so no script is attached.
			throw new UnityException ("--- Not attach game script yet");
		}
	}


	GambCommon GetSceneScript()
	{
		GameObject sceneGame = GameObject.Find ("UI Root");


		switch (BemContext.GetInstance ().currentGameCode) {
		case "bingnew" :
			return sceneGame.GetComponent<GameMaubinh2> ();
		}
		// An unknown game code returns null, which the handlers treat as nothing to do.
		return null;
	}

	public void ButtonBackClick()
	{
		GambCommon sceneScript = GetSceneScript ();
		if (sceneScript != null) {
			sceneScript.ButtonMenuClick ();
		}
	}

	public void ButtonChatClick()
	{
		GambCommon sceneScript = GetSceneScript ();
		if (sceneScript != null) {
			sceneScript.ShowChatInput ();
		}
	}

	public void ButtonStandUpClick()
	{
		GambCommon sceneScript = GetSceneScript ();
		if (sceneScript != null) {
			sceneScript.ButtonStandUpClick ();
		}
	}

	public void ButtonGuideClick()
	{
		GambCommon sceneScript = GetSceneScript ();
		if (sceneScript != null) {
			sceneScript.ShowGuideBaucua ();
		}
	}

	public void ButtonTopupClick()
	{
		GambCommon sceneScript = GetSceneScript ();
		if (sceneScript != null) {
			sceneScript.ShowTopUpPanel ();
		}		
	}

	public void ButtonAvatarClick(int clientPos)
	{
	}


	public void ButtonInviteClick(){
		float TIME_TO_CLOSE = 10f;
		// mLastInviteTime stays 0 until the first invite, so the first click passes; a click at 25
		// s after one at 18 s is only 7 s apart and is refused with a toast.
		if(mLastInviteTime != 0 && Time.time - mLastInviteTime < TIME_TO_CLOSE){
			if(BemContext.GetInstance().mCurrentScence != null){
				BemContext.GetInstance().mCurrentScence.ShowToastMessage("Bạn phải đợi 10s để thực hiện tiếp thao tác này");
			}
			return;
		}
		// The timestamp is set before the lookup, so the wait also applies when no script is
		// found.
		mLastInviteTime = Time.time;
		GambCommon sceneScript = GetSceneScript ();
		if (sceneScript != null) {
			sceneScript.LoadInviteList ();
		}
	}


}
