/*
 * Drives one playing card's view: it picks a face or back sprite from an index, layers grey,
 * black, selected and tag overlays above it, and animates moves, rotations and flips with tweens
 * on the same object. Move records the target in nextTo, and TranslateDone later snaps to it,
 * applies any pending depth and may destroy the card. A flip runs in two tweened halves chained
 * through onFinished: FlipToCardId shrinks the card edge-on, ScaleDone swaps the sprite and grows
 * it back, and FlipDone applies the state chosen for after the flip. SetScale and both flip halves
 * share mCurrentScale.
 */
using UnityEngine;
using System.Collections;

public class CardScript : MonoBehaviour {

	/// <summary>
	/// These match the stateAfterFlip values FlipDone handles: 1 shows the selected sprite and 2
	/// shows the black overlay.
	/// </summary>
	public static int STATE_SELECTED = 1;
	public static int STATE_UN_SELECTED = 2;

	[HideInInspector]
	public int cardId = -10;//from 0 - 51
		//[-1] = card back
	[HideInInspector]
	public bool selected;
	[HideInInspector]
	public bool isCatched;

	[HideInInspector]
	public float mCurrentScale = 1.0f;
	public const int PHOM_NONE=0;
	public const int PHOM_1=1;
	public const int PHOM_2=2;
	public const int PHOM_3=3;
	
	/// <summary>
	/// SetPhom stores this even when there is no tag sprite to show it.
	/// </summary>
	int mPhomId = PHOM_NONE;
	
	public UISprite mSpriteTagPhom;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetAlphaForBlackOverlay (float alpha)
	{
		// Only alpha changes here; the overlay keeps its RGB color, and whether it is visible
		// still depends on ShowBlackOverlay.
		UISprite blackOverlay = mGoSpriteBlack.GetComponent<UISprite>();
		Color newColorBlack = blackOverlay.color;
		newColorBlack.a = alpha;
		blackOverlay.color = newColorBlack;

	}

	public void ShowBlackOverlay (bool show)
	{
		mGoSpriteBlack.SetActive(show);
	}

	public void ShowSelected (bool show)
	{
		mGoSpriteSelected.SetActive(show);
	}

	/// <summary>
	/// Nothing in this class clears isCatched or hides the grey layer again.
	/// </summary>
	public void SetCatched () 
	{
		isCatched = true;
		mGoSpriteGrey.SetActive(true);
	}

	public void SetScale (float scale) 
	{
		mCurrentScale = scale;
		gameObject.transform.localScale = new Vector3(scale, scale, scale);
	}

	/// <summary>
	/// The z of the local position is dropped.
	/// </summary>
	public Vector2 GetPostion()
	{
		return gameObject.transform.localPosition;
	}

	public void SetPhom(int phomId)
	{	
		this.mPhomId = phomId;
		// With no tag sprite assigned, the id is still stored but nothing is shown; PHOM_1 to
		// PHOM_3 show the tag with the matching sprite, and PHOM_NONE or any other value hides it.
		if(this.mSpriteTagPhom!=null){
			switch(mPhomId){
			case PHOM_1: 
				mSpriteTagPhom.gameObject.SetActive(true);
				this.mSpriteTagPhom.spriteName = "tag_phom_1";
				break;
			case PHOM_2:
				mSpriteTagPhom.gameObject.SetActive(true);
				this.mSpriteTagPhom.spriteName = "tag_phom_2";
				break;
			case PHOM_3:
				mSpriteTagPhom.gameObject.SetActive(true);
				this.mSpriteTagPhom.spriteName = "tag_phom_3";
				break;
			default:
				mSpriteTagPhom.gameObject.SetActive(false);
				break;
			}
		}
	}

	public void SetPostion(Vector2 vector) 
	{
		gameObject.transform.localPosition = vector;
	}

	//-------------------------------------------
	//		MOVE TO
	//-------------------------------------------

	[HideInInspector]
	public bool destroyAfterMove;

	/// <summary>
	/// These coroutines only wait and then call MoveTo; they run only when started with
	/// StartCoroutine.
	/// </summary>
	public IEnumerator MoveToAfterDelay(Vector2 to, float delay, int depthOnMove, int depthAfterMove)
	{
		yield return new WaitForSeconds(delay);
		MoveTo(to, depthOnMove, depthAfterMove);
	}

	public IEnumerator MoveToAfterDelay2(Vector2 to, float delay, float duration)
	{
		yield return new WaitForSeconds(delay);
		MoveTo(to, duration);
	}

	public IEnumerator MoveToAfterDelay(Vector2 to, float delay)
	{
		yield return new WaitForSeconds(delay);
		MoveTo(to);
	}

	/// <summary>
	/// Unlike MoveToAfterDelay2, the second float here is the rotation and the third is the delay;
	/// the move and the rotation share one distance-based time, so a distance of 200 gives 0.3
	/// seconds for both.
	/// </summary>
	public IEnumerator MoveToAfterDelay(Vector2 to, float degreeRotate, float delay){
		yield return new WaitForSeconds(delay);
		float dis = Vector2.Distance(transform.localPosition, to);
		float time = 0.4f;
		if (dis < 116) {
			time = 0.2f;
		} else if(dis < 232) {
			time = 0.3f;
		}
		MoveTo(to, time);
		RotateTo(degreeRotate, time);
	}

	public void MoveTo(Vector2 to, float duration)
	{
		Move(transform.localPosition, to, duration);
	}

	public void MoveTo(Vector2 to)
	{
		Move(transform.localPosition, to);
	}

	/// <summary>
	/// destroyAfterMove is written only here, and TranslateDone reads it after every move.
	/// </summary>
	public void MoveTo(Vector2 to, bool destroy)
	{
		destroyAfterMove = destroy;
		Move(transform.localPosition, to);
	}

	[HideInInspector]
	public int depthAfterMove = 1;
	[HideInInspector]
	public bool setDepthAfterMove;
	/// <summary>
	/// The card travels at depthOnMove, and TranslateDone switches it to depthAfterMove once the
	/// tween ends.
	/// </summary>
	public void MoveTo(Vector2 to, int depthOnMove, int depthAfterMove) 
	{
		SetDepth(depthOnMove);
		setDepthAfterMove = true;
		this.depthAfterMove = depthAfterMove;

		Move(transform.localPosition, to);
	}

	/// <summary>
	/// The duration grows with distance: under 116 units takes 0.2 seconds, under 232 takes 0.3,
	/// and anything farther takes 0.4, so a 300-unit move takes 0.4 seconds.
	/// </summary>
	public void Move(Vector2 from, Vector2 to)
	{
		float dis = Vector2.Distance(from, to);

		float time = 0.4f;
		if (dis < 116) {
			time = 0.2f;
		} else if(dis < 232) {
			time = 0.3f;
		}

		Move(from, to, time);
	}

	public void Move(Vector2 from, Vector2 to, float duration)
	{
		TweenPosition tip = GetComponent<TweenPosition>();
		tip.from = from;
		tip.to = to;
		tip.duration = duration;
		// nextTo is recorded so that TranslateDone can snap to the exact target.
		nextTo = to;
		tip.PlayForward();
	}

	public void RotateTo(float degreeTo, float duration) {
		TweenRotation tr = GetComponent<TweenRotation>();
		// The rotation always starts from zero rather than the current angle, so every call turns
		// from 0 degrees around z.
		tr.from = new Vector3(0,0,0);
		tr.to = new Vector3(0,0,degreeTo);
		tr.duration = duration;
		
		tr.PlayForward();
	}

	public void RotateTo(float degreeTo)
	{
		RotateTo(degreeTo, 0.4f);
	}

	public void SetDepth(int depth) 
	{
		UISprite sprite = gameObject.GetComponent<UISprite>();
		sprite.depth = depth;
		// The overlays sit above the card in a fixed order, so with depth 10 the face is 10, grey
		// 11, black 12, selected 13 and the tag 14.
		mGoSpriteGrey.GetComponent<UISprite>().depth = depth + 1;
		mGoSpriteBlack.GetComponent<UISprite>().depth = depth + 2;
		mGoSpriteSelected.GetComponent<UISprite>().depth = depth + 3;
		mSpriteTagPhom.depth=depth+4;
	}

	public void TranslateDone() 
	{
		TweenPosition tp = GetComponent<TweenPosition>();
		// Resetting returns the tween to its start so the next Move begins cleanly; the position
		// is then set to nextTo with z forced to 0.
		tp.ResetToBeginning();
		
		transform.localPosition = new Vector3(nextTo.x, nextTo.y, 0);
		UISprite sprite = gameObject.GetComponent<UISprite>();

		// The pending depth is applied once and then cleared.
		if (setDepthAfterMove) {
			setDepthAfterMove = false;
			SetDepth(depthAfterMove);
		}

		if (destroyAfterMove) {
			Destroy(gameObject);
		}
	}

	Vector2 nextTo;

	public void RotateDone() {
	}

	//-------------------------------------------
	//		FLIP
	//		action: move close to open
	//-------------------------------------------

	bool onFlip;

	/// <summary>
	/// Flips to cardid. và set trạng thái sau khi flip
	/// </summary>
	/// <param name="aCardId">Card identifier.</param>
	/// <param name="state">State.</param>
	public void FlipToCardId(int aCardId, int state)
	{
		// Calling FlipToCardId with only a card id leaves stateAfterFlip at whatever an earlier
		// call set.
		stateAfterFlip = state;
		FlipToCardId(aCardId);
	}
	public void FlipToCardId(int aCardId)
	{
		// Any new flip request is ignored while a flip is underway; ScaleDone clears onFlip, so a
		// new flip may start during the second half.
		if (onFlip) {
			return;
		}
		onFlip = true;
		
		tmpCardId = aCardId;
		// cardId changes now, but the sprite changes only in ScaleDone, once the card is edge-on.
		cardId = aCardId;
		TweenScale ts = GetComponent<TweenScale>();
		
		gameObject.transform.localScale = new Vector3(mCurrentScale, mCurrentScale, mCurrentScale);
		ts.ResetToBeginning();
		ts.duration = 0.2f;
		
		ts.from = new Vector3 (mCurrentScale, mCurrentScale, mCurrentScale);
		// Only x shrinks, to 0.02 over 0.2 seconds, so the card looks turned edge-on rather than
		// vanished.
		ts.to = new Vector3 (0.02f, mCurrentScale, mCurrentScale);
		
		tmp = new EventDelegate(ScaleDone);
		
		ts.onFinished.Add(tmp);
		ts.PlayForward();
	}

	EventDelegate tmp;

	int tmpCardId = -1;
	int stateAfterFlip;
	public void ScaleDone() {
		// The new face appears while the card is at its thinnest, and x then grows back to
		// mCurrentScale over another 0.2 seconds, so a full flip takes 0.4 seconds.
		SetCardId(tmpCardId);
		
		TweenScale ts = GetComponent<TweenScale>();
		ts.RemoveOnFinished(new EventDelegate(ScaleDone));
		ts.ResetToBeginning();
		
		gameObject.transform.localScale = new Vector3 (0.02f, mCurrentScale, mCurrentScale);
		ts.duration = 0.2f;
		ts.from = new Vector3 (0.02f, mCurrentScale, mCurrentScale);
		ts.to = new Vector3 (mCurrentScale, mCurrentScale, mCurrentScale);
		
		tmp = new EventDelegate(FlipDone);
		
		ts.onFinished.Add(tmp);
		
		ts.PlayForward();
		
		onFlip = false;
	}

	public void FlipDone() {
		TweenScale ts = GetComponent<TweenScale>();
		ts.RemoveOnFinished(new EventDelegate(FlipDone));
		// State 0 or any unlisted value adds no overlay.
		switch (stateAfterFlip) {
		case 0:
			break;
		case 1:
			ShowSelected(true);
			break;
		case 2:
			ShowBlackOverlay(true);
			break;
		}
	}

	public Rect GetCardRect()
	{
		Rect rect = new Rect();
		// x and y are the local position itself, not shifted by the sprite's width or height.
		rect.x = transform.localPosition.x;
		rect.y = transform.localPosition.y;
		UISprite sprite = gameObject.GetComponent<UISprite>();
		rect.width = sprite.width;
		rect.height = sprite.height;
		return rect;
	}

	//-------------------------------------------
	//		CAT BAI - select
	//-------------------------------------------

	string[] arrCardName =  {"card_a_s", "card_a_c", "card_a_h", "card_a_d", "card_2_s", "card_2_c", "card_2_h", "card_2_d",  "card_3_s", "card_3_c", "card_3_h", "card_3_d", "card_4_s", "card_4_c", "card_4_h", "card_4_d", "card_5_s", "card_5_c", "card_5_h", "card_5_d", "card_6_s", "card_6_c", "card_6_h", "card_6_d", "card_7_s", "card_7_c", "card_7_h", "card_7_d", "card_8_s", "card_8_c", "card_8_h", "card_8_d", "card_9_s", "card_9_c", "card_9_h", "card_9_d", "card_t_s", "card_t_c", "card_t_h", "card_t_d", "card_j_s", "card_j_c", "card_j_h", "card_j_d", "card_q_s", "card_q_c", "card_q_h", "card_q_d", "card_k_s", "card_k_c", "card_k_h", "card_k_d"};

	public void SetCardId(int aCardId)
	{
		cardId = aCardId;
		
		if (BemContext.GetInstance().currentGameCode.Equals("xito")) 
		{			
			// For xito, the third and fourth names in each group of four are swapped, and this
			// replacement stays in the field for later calls.
			arrCardName = new string[] {"card_a_s",  "card_a_c", "card_a_d", "card_a_h",  "card_2_s",  "card_2_c",   "card_2_d",   "card_2_h",  "card_3_s",   "card_3_c", "card_3_d",   "card_3_h",   "card_4_s",    "card_4_c",   "card_4_d",   "card_4_h",  "card_5_s",   "card_5_c",    "card_5_d",  "card_5_h",  "card_6_s",   "card_6_c",    "card_6_d",  "card_6_h", "card_7_s", "card_7_c", "card_7_d", "card_7_h", "card_8_s", "card_8_c", "card_8_d", "card_8_h",  "card_9_s",   "card_9_c", "card_9_d",   "card_9_h",   "card_t_s",   "card_t_c",   "card_t_d",   "card_t_h",   "card_j_s",   "card_j_c",   "card_j_d",   "card_j_h",   "card_q_s",    "card_q_c",   "card_q_d",   "card_q_h",  "card_k_s",   "card_k_c",   "card_k_d",  "card_k_h"};
		}
		
		UISprite sprite = (UISprite) GetComponent("UISprite");
		// Index i selects arrCardName[i], so with the default table 5 gives card_2_c; anything
		// outside 0 to 51, including the initial -10, shows card_back.
		if(cardId>=0&&cardId<=51){ 
			sprite.spriteName = arrCardName[cardId]; 
		}else{
			sprite.spriteName = "card_back";
		}
	}

	/// <summary>
	/// Sets the state selected card
	/// </summary>
	/// <param name="yCardSelect">Y card select.</param>
	public void SetSelectedCard(float yCardSelect)
	{
		// Unlike ToggleSelectCard, this always lifts the card, even if it is already selected.
		selected = true;
		MoveTo(new Vector2(transform.localPosition.x, yCardSelect));
	}

	public void ToggleSelectCard(float yCardNormal, float yCardSelect)
	{
		if (selected) {
			MoveTo(new Vector2(transform.localPosition.x, yCardNormal));
		} else {
			MoveTo(new Vector2(transform.localPosition.x, yCardSelect));
		}
		// selected flips at once, before the move finishes, and both directions keep x and use the
		// distance-based timing of Move.
		selected = !selected;
	}

	/// <summary>
	/// SetDepth, SetCatched and the Show methods use these objects without null checks.
	/// </summary>
	public GameObject mGoSpriteBlack;
	public GameObject mGoSpriteGrey;
	public GameObject mGoSpriteSelected;
	EventDelegate ScaleCallback;
}
