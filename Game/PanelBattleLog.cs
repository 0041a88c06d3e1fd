/*
 * Lists battle log entries in a scroll view and lets the player share one of them on Facebook.
 * initData builds or reuses one CellBattleLog per mission and passes each cell's action on to
 * DoShareCB. DoShareFacebook posts a feed share, and ShareCallBack reports the stored battle id to
 * ShareSuccessCB once the share succeeds. initData clears both callbacks, so onDoShare and
 * onShareSuccess must be called after it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

public class PanelBattleLog : MonoBehaviour {

	public GameObject goScroll;
	public DoShareCB mDoShareCB;
	public ShareSuccessCB mShareSuccessCB;
	private int idBattle;

	public void initData(List<string> lstString, List<long> lstLong){
		if(lstString == null || lstLong == null)
			return;
		this.mDoShareCB = null;
		this.mShareSuccessCB = null;
		// int.MinValue marks that no share is pending.
		this.idBattle = int.MinValue;
		float x = 0f;
		float y = 0f;

		//Reset ScrollView
		foreach (Transform child in goScroll.transform) {
			// Cells are hidden rather than destroyed, so findCellBattleLog can reuse them as a
			// pool.
			child.gameObject.SetActive(false);
		}
		UnityEngine.Object pre = Resources.Load("CellBattleLog", typeof(UnityEngine.Object));
		if (pre == null)
			Debug.LogError ("Null prefab");
		// Both lists are read in groups of three per mission, so lstString needs at least as many
		// entries as lstLong.
		for (int i = 0; i < lstLong.Count; i+=3) {
			Mission mission = new Mission((int)lstLong[i],(int)lstLong[i+1],(int)lstLong[i+2],lstString[i],lstString[i+1],lstString[i+2]);
			GameObject goCell = findCellBattleLog();
			if(goCell == null) {
				goCell = NGUITools.AddChild (goScroll, (GameObject)pre);
			}
			goCell.SetActive(true);
			CellBattleLog cell = goCell.GetComponent<CellBattleLog>();
			cell.SetPosition(new Vector2(x,y));
			// Cells stack downward 110 units apart: 0, -110, -220 and so on.
			y-=110;
			cell.initData(mission);
			// The delegate reads mDoShareCB when the click happens, so a callback set later still
			// receives the click.
			cell.onCallBack(delegate(string action, int id) {
				if(this.mDoShareCB != null) {
					this.mDoShareCB(action, id);
				}
			});
		}
	}

	private GameObject findCellBattleLog(){
		foreach (Transform child in goScroll.transform) {
			if(!child.gameObject.activeSelf) {
				return child.gameObject;
			}
		}
		return null;
	}

	public void backClick(){
		Destroy (this.gameObject);
	}

	public void onDoShare(DoShareCB callback) {
		this.mDoShareCB = callback;
	}

	public void onShareSuccess(ShareSuccessCB callBack) {
		this.mShareSuccessCB = callBack;
	}

	public delegate void DoShareCB(string action, int id);
	public delegate void ShareSuccessCB(int id);

    public void DoShareFacebook(int idBattle, string urlImage){
        if(FB.IsInitialized)
        {
            if (!FB.IsLoggedIn) {
                // When the player is not logged in, this only starts the login. Nothing is shared,
                // and the caller must call again.
                FB.LogInWithReadPermissions
                    (new List<string>(){"public_profile", "email"});
            } else {
                Debug.Log("-------Url Image to Share: " + urlImage);
                this.idBattle = idBattle;
                FB.FeedShare(string.Empty, new Uri(urlImage), string.Empty, string.Empty, string.Empty, null, string.Empty, ShareCallBack);
            }
        }
    }

	private void ShareCallBack(IShareResult result) {
		Debug.Log("-------ShareCallBack");
		if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
        {
            Debug.Log("ShareLink Error: "+result.Error);
        } else if(!string.IsNullOrEmpty(result.RawResult))
        {
			Debug.Log("ShareLink On= " +AccessToken.CurrentAccessToken.UserId);
			// Resetting idBattle means the success callback fires only once per share.
			if(this.mShareSuccessCB != null && this.idBattle != int.MinValue) {
				this.mShareSuccessCB(this.idBattle);
				this.idBattle = int.MinValue;
			}
        }
	}

	void Start () {
	}

	void Update () {
	}
}
