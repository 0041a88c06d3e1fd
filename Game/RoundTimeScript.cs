/*
 * Drives a circular round timer. SetTimeRunInfo sets the duration and shows either a status text
 * or an empty seconds label. RunTimeCicle starts the timer, optionally part-way through, and
 * Update drains the ring, recolours it and refreshes the seconds until the duration runs out.
 * SetColorMode only chooses the starting ring colour; after 40% and 70% of the time the ring
 * always turns orange, then red.
 */
using UnityEngine;
using System;

public class RoundTimeScript : MonoBehaviour {

	public const int COLOR_MODE_GREEN = 1;
	public const int COLOR_MODE_BLUE = 2;

	public UISprite mSpriteTime;



	[HideInInspector]
	public float mElapsedTime = 0;


	[HideInInspector]
	public float RUN_TIME = 15;
	/// <summary>
	/// Fraction of the ring drained per second; SetTimeRunInfo sets it to 1 / RUN_TIME.
	/// </summary>
	private float FILL_SPEED = 1.0f/15f;


	private string round_r = "round_time_r";
	private string round_o = "round_time_o";
	private string round_g = "round_time_g";

	public UILabel mLblStatus;
	public UILabel mLblTime;

	private float mCountASecond = 0;

	private bool onRunTime = false;

	// Use this for initialization
	void Start () {
		mSpriteTime.gameObject.SetActive(false);
	}

	public void SetColorMode(int mode ){
		if(mode == COLOR_MODE_BLUE){
			round_r = "round_time_r";
			round_o = "round_time_o";
			round_g = "round_time_b";
		}else{
			round_r = "round_time_r";
			round_o = "round_time_o";
			round_g = "round_time_g";
		}
	}

	// Update is called once per frame
	void Update ( ) {

		if(mSpriteTime == null || !onRunTime) return;

		float elapsed = Time.deltaTime;
		mElapsedTime += elapsed;
		mCountASecond += elapsed;

		// Keeps the ring visible on every frame the timer is running.
		if(!mSpriteTime.gameObject.activeSelf){
			mSpriteTime.gameObject.SetActive(true);
		}

		mSpriteTime.fillAmount -= FILL_SPEED*elapsed;
		
		if(mElapsedTime > 0.7f*RUN_TIME){
			if(mSpriteTime.spriteName != round_r){
				mSpriteTime.spriteName = round_r;
			}
		}else if(mElapsedTime > 0.4f*RUN_TIME){
			if(mSpriteTime.spriteName != round_o){
				mSpriteTime.spriteName = round_o;
			}
		}


		if(mCountASecond >= 1){
			mCountASecond = 0;

			// Whole seconds left, truncated; e.g. RUN_TIME 15 with 3.6 s elapsed gives 11.4, shown
			// as 11.
			int timeRunTime = (int) (RUN_TIME - mElapsedTime);

			// Skipped while a status text is shown instead of the seconds label.
			if(mLblTime.gameObject.activeSelf){
				mLblTime.text = timeRunTime.ToString();
			}
		}


		if(mElapsedTime >= RUN_TIME){
			//stop
			StopTimeCircle();
			// Elapsed is cleared so a later RunTimeCicle without an argument starts from the full
			// time.
			mElapsedTime = 0;
		}

	}

	/// <summary>
	/// elapsed lets the timer resume mid-round; e.g. RUN_TIME 15 with elapsed 5 starts the fill at
	/// 10/15 and the label at 10.
	/// </summary>
	public void RunTimeCicle(float elapsed = 0){
		
		onRunTime = true;
		mElapsedTime = elapsed;
		mCountASecond = 0;
		
		if(mSpriteTime != null){
			mSpriteTime.gameObject.SetActive(true);
			mSpriteTime.fillAmount = (RUN_TIME - elapsed)/RUN_TIME;
			mSpriteTime.spriteName = round_g;


			int timeRunTime = (int) (RUN_TIME - elapsed);
			if(mLblTime.gameObject.activeSelf){
				mLblTime.text = timeRunTime.ToString();
			}
		}
		
	}

	public void StopTimeCircle(){
		onRunTime = false;

		// Hides the child found by the name "SpriteTime" rather than going through mSpriteTime.
		GameObject goSprTime = transform.Find("SpriteTime").gameObject;
		goSprTime.SetActive (false);

	}

	public void SetTimeRunInfo ( string status, float time){
		
		// A non-empty status replaces the seconds label. An empty one shows the seconds label,
		// blank until RunTimeCicle or the first one-second tick fills it.
		if(!status.Equals(string.Empty)){
			mLblStatus.gameObject.SetActive(true);
			mLblTime.gameObject.SetActive(false);
			mLblStatus.text = status;
		}else{
			
			mLblStatus.gameObject.SetActive(false);
			mLblTime.gameObject.SetActive(true);
			mLblTime.text = string.Empty;
		}
		
		RUN_TIME = time;
		FILL_SPEED = 1.0f/RUN_TIME;
		
		if(mSpriteTime != null){
			mSpriteTime.fillAmount = 1;
			mSpriteTime.spriteName = round_g;
		}
	}

	public void ShowObject ( bool show ){
		this.gameObject.SetActive(show);
	}
}
