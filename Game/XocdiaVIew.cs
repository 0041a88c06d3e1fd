/*
 * Animates a cover over four result pieces between a closed point, an open point and two shake
 * points, using a TweenPosition and a state field. Shake, Open and Close set the state and, when
 * no move is running, start the first move. Move plays the tween and schedules onTranslateDone
 * after the duration, which snaps to the target and chains the next move for the current state. A
 * state change made during a move therefore takes effect when that move ends.
 */
using UnityEngine;

public class XocdiaVIew : MonoBehaviour {
	// mang view
	public const int STATE_IDLE = 0;
	public const int STATE_SHAKE = 1;
	public const int STATE_OPEN = 2;
	public const int STATE_CLOSE = 3;
	
	// inited variable
	public int state;
	/// <summary>
	/// Target of the latest move. It starts at (0,0), which equals mClosePoint, so the first Shake
	/// goes to the left point in half of TIME_SHAKE.
	/// </summary>
	public Vector2 nextTo;
    /// <summary>
    /// True from Move until onTranslateDone. While it is set, Shake, Open and Close only change the
    /// state.
    /// </summary>
    public bool mOnMove;

	public GameObject chanle_1;
	public GameObject chanle_2;
	public GameObject chanle_3;
	public GameObject chanle_4;

	// mang toa do
	private Vector2 mShakeLeftPoint = new Vector2(-30, 0);
	private Vector2 mShakeRightPoint = new Vector2(30, 0);
	private Vector2 mOpenPoint = new Vector2(0, 300);
	private Vector2 mClosePoint = new Vector2(0, 0);
	
	// thoi gian de cho dung lai 
	private float TIME_SHAKE = .2f;
	private float TIME_OPEN_OR_CLOSE = .5f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	
	protected void HideChanle(){
		chanle_1.SetActive (false);
		chanle_2.SetActive (false);
		chanle_3.SetActive (false);
		chanle_4.SetActive (false);
	}
	
	
	// hien thong tin ket qua phien so do
	public void ShowChanle(int point){
		chanle_1.SetActive (true);
		chanle_2.SetActive (true);
		chanle_3.SetActive (true);
		chanle_4.SetActive (true);
		// Each value from 0 to 4 picks a fixed pattern of red and white sprites. Any other value
		// keeps the previous sprites but still shows the pieces and opens.
		switch (point) {
		case 0:
				chanle_1.GetComponent<UISprite>().spriteName = "xd_red";
				chanle_2.GetComponent<UISprite>().spriteName = "xd_red";
				chanle_3.GetComponent<UISprite>().spriteName = "xd_red";
				chanle_4.GetComponent<UISprite>().spriteName = "xd_red";
				break;
		case 1:
				chanle_1.GetComponent<UISprite>().spriteName = "xd_red";
				chanle_2.GetComponent<UISprite>().spriteName = "xd_red";
				chanle_3.GetComponent<UISprite>().spriteName = "xd_red";
				chanle_4.GetComponent<UISprite>().spriteName = "xd_white";
				break;
		case 2:
				chanle_1.GetComponent<UISprite>().spriteName = "xd_white";
				chanle_2.GetComponent<UISprite>().spriteName = "xd_white";
				chanle_3.GetComponent<UISprite>().spriteName = "xd_white";
				chanle_4.GetComponent<UISprite>().spriteName = "xd_white";
				break;
		case 3:
				chanle_1.GetComponent<UISprite>().spriteName = "xd_red";
				chanle_2.GetComponent<UISprite>().spriteName = "xd_white";
				chanle_3.GetComponent<UISprite>().spriteName = "xd_white";
				chanle_4.GetComponent<UISprite>().spriteName = "xd_white";
				break;
		case 4:
				chanle_1.GetComponent<UISprite>().spriteName = "xd_red";
				chanle_2.GetComponent<UISprite>().spriteName = "xd_red";
				chanle_3.GetComponent<UISprite>().spriteName = "xd_white";
				chanle_4.GetComponent<UISprite>().spriteName = "xd_white";
				break;
		}
		this.Open ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public void Move(Vector2 to, float duration){
		Vector2 currentPos = this.gameObject.transform.localPosition;
		Vector2 from = new Vector2 (currentPos.x, currentPos.y);
		this.Move (from, to, duration);         
	}
	
	public void Move(Vector2 from, Vector2 to, float duration){
		mOnMove = true;
		TweenPosition ts = GetComponent<TweenPosition> ();
		ts.ResetToBeginning ();
		ts.from = from;
		ts.to = to;
		ts.duration = duration;
		// Completion is timed by Invoke with the same duration, and nextTo is the value
		// onTranslateDone compares against.
		this.Invoke ("onTranslateDone", duration);
		nextTo = to;
		ts.PlayForward ();
	}
	
	public void onTranslateDone(){
		mOnMove = false;
		TweenPosition ts = GetComponent<TweenPosition> ();
		// Snapping to nextTo lets the exact Vector2 comparisons below match the named points.
		transform.localPosition = new Vector3 (nextTo.x, nextTo.y, 0);
		switch (this.state) {
		case STATE_IDLE:
			break;
		case STATE_SHAKE:
				// Shaking alternates left and right every 0.2 s without end. From closed it starts
				// with a 0.1 s move, and from open it first closes in 0.5 s.
				if(nextTo == mShakeLeftPoint){
					this.Move(mShakeRightPoint, TIME_SHAKE);
				} else if(nextTo == mShakeRightPoint){
					this.Move(mShakeLeftPoint, TIME_SHAKE);
				} else if(nextTo == mClosePoint){
					this.Move(mShakeLeftPoint, TIME_SHAKE / 2);
				} else if(nextTo == mOpenPoint){
					this.Move(mClosePoint, TIME_OPEN_OR_CLOSE);
				}
			break;
		case STATE_OPEN:
				// Opening from a shake point goes to closed in 0.1 s. This case then runs again
				// and rises to the open point in 0.5 s, where the chain stops.
				if(nextTo == mShakeLeftPoint || nextTo == mShakeRightPoint){
					this.Move(mClosePoint, TIME_SHAKE / 2);
				} else if(nextTo == mClosePoint){
					this.Move(mOpenPoint, TIME_OPEN_OR_CLOSE);
				}
			break;
		case STATE_CLOSE:
				if(nextTo == mShakeLeftPoint || nextTo == mShakeRightPoint){
					this.Move(mClosePoint, TIME_SHAKE / 2);
				} else if(nextTo == mOpenPoint){
					// Closing stops once the cover reaches mClosePoint, and STATE_IDLE stops after
					// any move.
					this.Move(mClosePoint, TIME_OPEN_OR_CLOSE);
				}
			break;
		}
	}
	
	
	public void Shake(){
		this.state = XocdiaVIew.STATE_SHAKE;
		if (!this.mOnMove) {
			if(nextTo == mShakeLeftPoint){
				this.Move(mShakeRightPoint, TIME_SHAKE);
			} else if(nextTo == mShakeRightPoint){
				this.Move(mShakeLeftPoint, TIME_SHAKE);
			} else if(nextTo == mClosePoint){
				this.Move(mShakeLeftPoint, TIME_SHAKE / 2);
			} else if(nextTo == mOpenPoint){
				this.Move(mClosePoint, TIME_OPEN_OR_CLOSE);
			}
		}
		
		// The pieces are hidden as soon as shaking starts, even if the cover is still moving.
		this.HideChanle();
	}
	
	public void Open(){
		this.state = XocdiaVIew.STATE_OPEN;
		if (!this.mOnMove) {
			if(nextTo == mShakeLeftPoint || nextTo == mShakeRightPoint){
				this.Move(mClosePoint, TIME_SHAKE / 2);
			} else if(nextTo == mClosePoint){
				this.Move(mOpenPoint, TIME_OPEN_OR_CLOSE);
			}
		}
	}
	
	public void Close() {
		this.state = XocdiaVIew.STATE_CLOSE;
		if (!this.mOnMove) {
			if(nextTo == mShakeLeftPoint || nextTo == mShakeRightPoint){
				this.Move(mClosePoint, TIME_SHAKE / 2);
			} else if(nextTo == mOpenPoint){
				this.Move(mClosePoint, TIME_OPEN_OR_CLOSE);
			}
		}
	}
}
