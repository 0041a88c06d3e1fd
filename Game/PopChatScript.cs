/*
 * A chat bubble that widens its background sprite to fit its message. It can place an arrow child
 * toward the left, middle or right, and destroys itself a little over two seconds after Start.
 */
using UnityEngine;

public class PopChatScript : MonoBehaviour {

	public const int POS_ARROW_LEFT = 1;
	public const int POS_ARROW_RIGHT = 2;
	public const int POS_ARROW_MID = 3;

	private float liveTime = 0;

	public GameObject mGoArrow;

	void Start () {
		liveTime = 0;
	}

	void Update () {
		liveTime += Time.deltaTime;
		// Counted from Start, so the bubble's lifetime does not restart when a message is set
		// later.
		if(liveTime > 2){
			CloseToastBox();
		}
	}

	// close toast message
	public void CloseToastBox () {
		GameObject.Destroy( this.gameObject );
	}

	// set box message
	public void SetMessage (string message) {
		GameObject goLabelMessage = transform.Find ("LabelMessage").gameObject;
		UILabel labelMsg = goLabelMessage.GetComponent<UILabel> ();
		labelMsg.text = message;

		// Background width is the label width plus 30; e.g. a 120-wide label gives a 150-wide
		// bubble.
		int margin = 30;
		UISprite spr = transform.GetComponent<UISprite> ();
		spr.width = (int) (labelMsg.width + margin);
	}

	public Vector2 GetPopSize(){
		UISprite spr = transform.GetComponent<UISprite> ();
		return new Vector2 ((float) spr.width, (float) spr.height);
	
	}

	public void ShowArrow (int pos) {
		float xShow = 0;
		UISprite spr = transform.GetComponent<UISprite> ();
		float width = spr.width;
		
		// At 150 wide or less the arrow stays at x = 0 for any pos. Wider bubbles put it 10 left
		// of centre, or 40 in from the left or right edge.
		if (width > 150) {
			if (pos == POS_ARROW_MID) {
				xShow = -10;
			} else if (pos == POS_ARROW_LEFT) {
				xShow = -width / 2 + 40;
			} else if (pos == POS_ARROW_RIGHT) {
				xShow = width / 2 - 40;
			}
		}
		
		if (mGoArrow != null) {
			Vector2 v = mGoArrow.transform.localPosition;
			v.x = xShow;
			mGoArrow.transform.localPosition = v;
			
			mGoArrow.SetActive (true);
		}
		
		
	}

	public void SetPostion(Vector2 pos){
		transform.localPosition = pos;
	}
}
