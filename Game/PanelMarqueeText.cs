/*
 * Shows one-line notices that slide in from above and queue so that only one box is visible at a
 * time. SetText fills the label, checks whether the text is wider than the clip panel, parks the
 * box at (0,292) and hides it. A repeating poll then shows the box once the shared run counter
 * reaches the order number the box took. Text that overflows waits, scrolls left, waits again and
 * then destroys the box; text that fits stays for TIME_LIVE seconds. Every destroy advances the
 * shared counter, which lets the next queued box appear.
 */
using UnityEngine;

public class PanelMarqueeText : MonoBehaviour {

	//enums and constants
	private const float TIME_DELAY_START = 1.5f;
	private const float TIME_DELAY_END = 5.0f;
	private const int STATE_DELAY_START = 1;
	private const int STATE_SCROLL = 2;
	private const int STATE_DELAY_END = 3;
	private const float TIME_LIVE = 12f;

	/// <summary>
	/// -1 is the idle state; the state machine is only consulted when mNeedScroll is true.
	/// </summary>
	private int mState = -1;
	private float mWidthScroll;
	private bool mNeedScroll;
	private float scrollSpeed = 60.0f;
	private float mTmpTime ;

	private float mLiveTime=0;
	
	private GameObject goText;
	
	[SerializeField]
	private TransformScript ts;

	/// <summary>
	/// Static counters shared by every marquee box: countMarqueeBox hands out order numbers, and
	/// runMarqueeBox is the order number currently allowed to show.
	/// </summary>
	private static int countMarqueeBox = 0;
	private static int runMarqueeBox = 0;
	private int myOrder = 0;
	private bool isShowMarquee=false;

	public   void SetText(string text){
		// The first box to call SetText takes order 0 and the second takes 1, so the second stays
		// hidden until the first is destroyed.
		myOrder = countMarqueeBox++;
		UILabel label = transform.Find("PanelClip/LabelText").GetComponent<UILabel>();
		label.text = text;
		
		UIPanel panel = transform.Find("PanelClip").GetComponent<UIPanel>();	
		
		float width1 = panel.width;
		float width2 = label.width;
		
		if(width1 >= width2) {
			mNeedScroll = false;
		} else {
			mNeedScroll = true;
			mWidthScroll = width2 - width1;
		    goText = transform.Find("PanelClip/LabelText").gameObject;
		    // Example: a clip width of 300 and a label width of 500 give an overflow of 200. The
		    // label starts at x = 100 and scrolls at 60 units per second until x drops below -110,
		    // which takes about 3.5 seconds.
		    goText.transform.localPosition = new Vector2(mWidthScroll / 2.0f, goText.transform.localPosition.y);
		    mState = STATE_DELAY_START;
		    mTmpTime = 0.0f;
		}

		transform.localPosition = new Vector2(0,292);
		gameObject.SetActive(false);
		InvokeRepeating("showMarquee",0.1f,0.5f);
	}

	public void showMarquee(){
		if(runMarqueeBox==myOrder){
			gameObject.SetActive(true);
			// The box slides from 200 units above its resting position down to that position.
			ts.Move(this.transform.localPosition+new Vector3(0,200,0),this.transform.localPosition);
			// Stops the poll so that an already shown box is not activated and moved again.
			CancelInvoke();
		}
	}

	public void ButtonCloseClick() {
		Destroy(gameObject);
	}

	// Use this for initialization
	public void Start () {
	}
	
	// Update is called once per frame
	public void Update () {
	
		if(mNeedScroll) {
			switch(mState) {
				case STATE_DELAY_START:
					mTmpTime += Time.deltaTime;
			
					if(mTmpTime > TIME_DELAY_START) {
						mState = STATE_SCROLL;
						mTmpTime = 0.0f;
					}
					break;
				case STATE_SCROLL:
					{
						Vector3 oldPos = goText.transform.localPosition;
						float newX = oldPos.x - (Time.deltaTime * scrollSpeed);
						Vector3 newPos = new Vector3(newX, oldPos.y, oldPos.z);
						goText.transform.localPosition = newPos;
						
						// The extra 10 units let the end of the text pass slightly beyond the edge
						// before the end delay starts.
						if(newX < -(mWidthScroll / 2.0f + 10.0f)) {
							mState = STATE_DELAY_END;
							mTmpTime = 0.0f;
						}
					}
					break;
				case STATE_DELAY_END:
					mTmpTime += Time.deltaTime;
			
					if(mTmpTime > TIME_DELAY_END) {
						mState = -1;
						// Destroying the box runs OnDestroy, which advances the queue.
						Destroy(gameObject);
					}
					break;
			}
		}
		else {
			mLiveTime += Time.deltaTime;
			
			if(mLiveTime > TIME_LIVE) {
				Destroy(gameObject);
			}
		}

	}
	
	public void OnDestroy() {
		// Runs on every destroy, whether from the timers or the close button, so the box with the
		// next order number can show.
		runMarqueeBox++;
	}

}
