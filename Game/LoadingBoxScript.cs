/*
 * Loading overlay that destroys itself three seconds after Start or StartDelayShowLoading resets
 * its timer. It can keep its title, background and spinner hidden for a delay first.
 */
using UnityEngine;
using System.Collections;

public class LoadingBoxScript : MonoBehaviour {

	private const float TIME_TO_LIVE = 3;
	private float liveTime;

	public void Start() {
		this.liveTime = 0;
	}
	
	/// <summary>
	/// If the delay is three seconds or more, the box is destroyed before its children are shown,
	/// since destroying the object stops the coroutine.
	/// </summary>
	public void StartDelayShowLoading(float secondDelay) {
		this.liveTime = 0;
    	StartCoroutine(DelayShow(secondDelay));        
	}
	
	IEnumerator DelayShow(float secondDelay) {
		GameObject goTitle = this.transform.Find("Content/LabelTitle").gameObject;
		GameObject goBgr = this.transform.Find("Content/SpriteBgr").gameObject;
		GameObject goLoading = this.transform.Find("Content/SpriteLoading").gameObject;
		
		goLoading.SetActive(false);
		goTitle.SetActive(false);
		goBgr.SetActive(false);
		
		yield return new WaitForSeconds(secondDelay);
		
		goLoading.SetActive(true);
		goTitle.SetActive(true);
		goBgr.SetActive(true);
	}
	
	/// <summary>
	/// Runs every frame regardless of the delay, so the lifetime counts from the reset and not from
	/// when the box appears.
	/// </summary>
	void Update () {
		liveTime += Time.deltaTime;
		if (liveTime > TIME_TO_LIVE) {
			CloseLoadingBox();
		}
	}

	public void CloseLoadingBox() {
		Destroy(this.gameObject);
	}

	public void SetMessage(string msg) {
		GameObject goJLabel = this.transform.Find ("Content/LabelTitle").gameObject;
		if (goJLabel != null) {
			UILabel lbTitle = goJLabel.GetComponent("UILabel") as UILabel;
			lbTitle.text = msg;
		}
	}
}
