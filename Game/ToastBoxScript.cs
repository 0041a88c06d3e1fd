/*
 * A toast message box. SetMessage fits the label and background to the text and raises the panel
 * depth by the static countToastBox. Start schedules the fade tween to begin after TIME_STAY_STILL
 * seconds. OnDestroy lowers the counter and clamps it at zero.
 */
using UnityEngine;

public class ToastBoxScript : MonoBehaviour
{
	
	const float TIME_FLY_UP = 0.6f;
	const float TIME_STAY_STILL = 2.5f;
	const float TIME_FADE_OUT = 0.6f;
	
	const float HEIGHT_TOAST = 60;
	const float PADDING_TOAST = 8;
	
	float liveTime = 0;
	
	[SerializeField]
	private TweenAlpha tweenAlpha;
	
	
	
	private bool mOnFadeOut = false;
	
	private float TIME_TOAST = TIME_FLY_UP + TIME_STAY_STILL + TIME_FADE_OUT;
	
	

    static int countToastBox = 0;

	
	// Use this for initialization
	void Start ()
	{
		// Invoke finds the method by its string name, so renaming hideToastMsg stops the fade
		// without any compile error.
		Invoke("hideToastMsg",TIME_STAY_STILL);
	}
	// hide-------
	private void hideToastMsg ()
	{
		tweenAlpha.PlayForward();
	}
	
	// Update is called once per frame
	void Update ()
	{
		liveTime += Time.deltaTime;
		
		if (liveTime > 3.1f && !mOnFadeOut) {
			mOnFadeOut = true;
		}
	}
	
	 public void OnDestroy() {
		countToastBox--;
		if (countToastBox < 0) {
			countToastBox = 0;
		}
	}
    public void CloseToastBox()
    {
        GameObject.Destroy(this.gameObject);
    }
	
	public void SetMessage (string message)
	{

		GameObject label = this.transform.Find ("LabelMessage").gameObject;
		UILabel labelMessage = label.GetComponent<UILabel> ();
		// Messages longer than 60 characters make the label wrap at width 700 and grow in height,
		// up to 5 lines.
		if (message.Length > 60) {
			labelMessage.overflowMethod = UILabel.Overflow.ResizeHeight;
			labelMessage.maxLineCount = 5;
			labelMessage.width = 700;
		}
		
		labelMessage.text = message;
		
		int padding = 30;
		GameObject bg = this.transform.Find ("SpriteBgr").gameObject;
		UISprite spriteBg = bg.GetComponent<UISprite>();
		// Example: a label of 700 by 120 gets a background of 730 by 150.
		spriteBg.width = labelMessage.width + padding;
		spriteBg.height = labelMessage.height + padding;
		
		//add depth
		UIPanel panel = this.GetComponent<UIPanel> ();
		// countToastBox is static and shared by every toast, so this depth offset depends on how
		// many toasts have been counted.
		panel.depth = panel.depth + countToastBox ;
		
	}
	
	void FlyUp ()
	{
	}
}
