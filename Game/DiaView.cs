/*
 * Runs a draining circle on the SpriteTime child. RunTimeCicle shows it full, and Update lowers
 * fillAmount by 1/RUN_TIME per second. Update also switches the sprite at 40% and 70% of RUN_TIME
 * and plays one ping. When the fill reaches zero, StopTimeCircle hides it. Start has to find
 * SpriteTime before RunTimeCicle or SetTotalTimeRun runs, because both use mSpriteTime with no
 * null check.
 */
using UnityEngine;

public class DiaView : MonoBehaviour {
	UISprite mSpriteTime;
	private float RUN_TIME = 15f;
	/// <summary>
	/// Kept equal to 1 / RUN_TIME so that a fill of 1 empties in exactly RUN_TIME seconds.
	/// </summary>
	private float FILL_SPEED = (1f / 15f);
	private float mElapsedTime = 0f;
	public bool invisibleTime = false;
	bool onRunTime = false;
	bool isPing = true;
	// Use this for initialization
	void Start () {
		Transform spriteTime = this.transform.Find("SpriteTime");
		if(spriteTime != null){
			GameObject goTime = spriteTime.gameObject;
			this.mSpriteTime = goTime.GetComponent<UISprite>();
			goTime.SetActive(false);
		}
	}
	// Update is called once per frame
	void Update () {
		if(mSpriteTime == null || !onRunTime){
			return;
		}
		float deltaTime = Time.deltaTime;
		mElapsedTime += deltaTime;
		mSpriteTime.fillAmount -= FILL_SPEED * deltaTime;
		// While invisibleTime is set, the countdown keeps draining and the sprite is only
		// deactivated each frame.
		if(invisibleTime){
			Transform spriteTime = this.transform.Find("SpriteTime");
			if(spriteTime != null){
				GameObject goTime = spriteTime.gameObject;
				this.mSpriteTime = goTime.GetComponent<UISprite>();
				goTime.SetActive(false);
			}
		}
		// With the default 15 s, "avatar_time_o" applies after 6 s and "avatar_time_r" after 10.5
		// s. isPing limits the ping to one per run until StopTimeCircle rearms it.
		if(mElapsedTime > 0.7f*RUN_TIME){
			if(mSpriteTime.spriteName != "avatar_time_r"){
				mSpriteTime.spriteName = "avatar_time_r";
			}
			if(this.isPing){
				SoundMng.GetInstance().PlayPing();
				this.isPing = false;
			}
		}
		else if(mElapsedTime > 0.4f*RUN_TIME){
			if(mSpriteTime.spriteName != "avatar_time_o"){
				mSpriteTime.spriteName = "avatar_time_o";
			}
		}
		if(mSpriteTime.fillAmount <= 0){
			this.StopTimeCircle();
			mElapsedTime = 0f;
		}
	}

	public void RunTimeCicle(){
		this.onRunTime = true;
		mElapsedTime = 0f;
		
		GameObject goTime = this.transform.Find("SpriteTime").gameObject;
		goTime.SetActive(true);
		mSpriteTime.fillAmount = 1f;
		mSpriteTime.spriteName = "avatar_time_g";
		invisibleTime = false;
	}

	public void StopTimeCircle(){
		this.onRunTime = false;
		isPing = true;
		GameObject goTime = this.transform.Find("SpriteTime").gameObject;
		goTime.SetActive(false);
	}

	public void SetTotalTimeRun(float time){
		RUN_TIME = time;
		// For example, time 20 gives a FILL_SPEED of 0.05 per second.
		FILL_SPEED = 1f / RUN_TIME;
		mSpriteTime.fillAmount = 1f;
	}

	public void InvisibleTime(){
		invisibleTime = true;
	}

	public void VisibleTime(){
		invisibleTime = false;
		if(onRunTime){
			Transform spriteTime = this.transform.Find("SpriteTime");
			if(spriteTime != null){
				GameObject goTime = spriteTime.gameObject;
				this.mSpriteTime = goTime.GetComponent<UISprite>();
				goTime.SetActive(true);
			}
		}
	}
}
