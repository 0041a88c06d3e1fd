/*
 * Manages a hand of 13 card objects laid out in three rows (list indices 0–2 on top, 3–7 in the
 * middle, 8–12 at the bottom) and a sprite label beside each row. InitCard creates the cards.
 * LayoutCardList places each card purely by its index in mLstCardGo. CheckChi runs a delayed
 * evaluation through MaubinhChiChecker that either labels each row or shows one label for the
 * whole hand. Every swap, drag or reorder changes mLstCardGo first and then calls layout and check
 * again, so that list's order is the shared state. Start must have run before CheckChi does
 * anything, because Start creates the label sprites.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CardMaubinh6h : MonoBehaviour
{
	//--------------
	private const int DEPTH_START = 50;
	/// <summary>
	/// Depth rises by 4 per card from 50, so 13 cards span 50..98 and stay below DEPTH_TOP_MOST
	/// (100), which is used for labels and a pressed card.
	/// </summary>
	private const int DEPTH_STEP = 4;
	private const int DEPTH_TOP_MOST = 100;
	public const float CARD_BOTTOM_PADDING = 29f;                     
	private const float SCALE_CARD_EDIT = 1.3f;
	private const float SCALE_CARD_DONE = 1f;
	private const float CARD_WIDTH_EDIT = 115.7f;
	private const float CARD_HEIGHT_EDIT = 150.79999f;
	private const float CARD_WIDTH_DONE = 89f;
	private const float CARD_HEIGHT_DONE = 116f;

	/// <summary>
	/// Edit offsets equal the edit card size, so edit-mode cards sit edge to edge. Done offsets
	/// (66.75 = 0.75 × 89, 58 = 0.5 × 116) make done-mode cards overlap.
	/// </summary>
	private float CARD_OFFSET_X_EDIT_MODE = 115.7f;
	private float CARD_OFFSET_Y_EDIT_MODE = 150.79999f;
	
	private float CARD_OFFSET_X_DONE_MODE = 66.75f;
	private float CARD_OFFSET_Y_DONE_MODE = 58f;

	//----------------------------------------
	private float OFFSET_X = 53.4f;

	/// <summary>
	/// Start fills this in reverse: [2] labels the top row, [1] the middle row and [0] the bottom
	/// row.
	/// </summary>
	private GameObject[] arrGoChiName = new GameObject[3];


	//----------------------------------------
	[HideInInspector]
	public bool mInEditMode = false;
	private bool onDragCard = false;
	/// <summary>
	/// Left x for each label row, computed once in Start with edit-mode sizes: [0] = 123.15 for the
	/// top row, and [1] and [2] = 238.85 for the five-card rows.
	/// </summary>
	private float[] arrXChiNameLeft;
	//----------------------------------------
	private List<GameObject> mLstCardGo = new List<GameObject>();
	/// <summary>
	/// Set when the whole hand gets a single result; while it is true, OnDragCard ignores drags.
	/// </summary>
	private bool mThangTrang = false;

	public GameObject mGoDarkBackground;
	public RoundTimeScript mRoundTime ;
	public GameObject mGoBtnSwap;


    // Use this for initialization
	public void Start ()
	{
		// Mirrors the edit-mode Y maths in LayoutCardList so labels line up with the rows: chi_h =
		// 150.8 + 2 × 150.8 = 452.4, and first y = -320 + 452.4 + 29 - 75.4 = 86. Rows then fall
		// by 150.8 each, to -64.8 and -215.6.
		float sw = 640;
		float offset_x = 3;
		
		float cardOffset_x = CARD_OFFSET_X_EDIT_MODE; //after scale
		float cardOffset_y = CARD_OFFSET_Y_EDIT_MODE; //after scale
		
		float card_h = CARD_HEIGHT_EDIT;
		float card_w = CARD_WIDTH_EDIT;
		
		float chi1_w = sw; //sw
		float chi2_w = card_w + cardOffset_x * 2; //after scale
		float chi3_w = card_w + cardOffset_x * 4; //after scale
		
		arrXChiNameLeft = new float[3];
		arrXChiNameLeft[0] = chi2_w / 2 + offset_x - OFFSET_X;
		arrXChiNameLeft[1] = chi3_w / 2 + offset_x - OFFSET_X;
		arrXChiNameLeft[2] = chi3_w / 2 + offset_x - OFFSET_X;
		
		float chi_h = card_h + cardOffset_y * 2; //after scale
		
		float cardPosY_1 = -chi1_w / 2
			+ chi_h
				+ CARD_BOTTOM_PADDING
				- card_h/2;
		
		float posY = cardPosY_1;
		
		for (int i = 0; i < 3; i++) {
			UnityEngine.Object prefabAss = Resources.Load ("SpriteEffect", typeof(UnityEngine.Object));        
			GameObject go = NGUITools.AddChild (gameObject, (GameObject)prefabAss);
			EffectSpriteScript es = go.GetComponent<EffectSpriteScript> ();
			es.SCALE = 1f;
			es.SetPostion (new Vector2 (arrXChiNameLeft [i], posY));
			es.SetDepth (DEPTH_TOP_MOST);
			go.SetActive (false);
			// i = 0 is the top row, so its label goes into slot 2.
			arrGoChiName [2 - i] = go;
			
			posY -= cardOffset_y;
		}
	}
		
		
	public void SetMildGreyCardOverlay()
	{
	}
	
	public void SetDarkGreyCardOverlay()
	{
	}
		
	/// <summary>
	/// Removes every overlay and restores depth by list index, 50, 54 … 98.
	/// </summary>
	public void ClearBlackLayoutForCards()
	{
		int depth = DEPTH_START;
		foreach (var goCard in mLstCardGo) {
			var cs = goCard.GetComponent<CardScript>();
			cs.ShowBlackOverlay(false);
			cs.SetDepth(depth);
			
			depth += DEPTH_STEP;
		}
	}
	
	/// <summary>
	/// Returns silently when the labels are not yet created or there are fewer than 13 cards,
	/// because the coroutine indexes cards 0..12.
	/// </summary>
	public void CheckChi(float timeDelay = 0)
	{
		if (arrGoChiName [0] == null) {
			return;                  
		}
		if (mLstCardGo.Count < 13) {
			return;                             
		}
		StartCoroutine(DelayCheckChi(timeDelay));
	}
		
	/// <summary>
	/// The mode is read after the wait, so the branch taken depends on mInEditMode when the delay
	/// ends, not when CheckChi was called.
	/// </summary>
	IEnumerator DelayCheckChi(float timeDelay)
	{
		yield return new WaitForSeconds(timeDelay);				


		if (mInEditMode) {
			mThangTrang = false;
			foreach (GameObject go in arrGoChiName) {
				if (go != null) {
					go.SetActive (true);
				}
			}

			// Row lists follow layout order: chi3 is the three top cards (0–2), chi2 the middle
			// (3–7) and chi1 the bottom (8–12).
			List<int> arrCardChi1 = new List<int> ();
			List<int> arrCardChi2 = new List<int> ();
			List<int> arrCardChi3 = new List<int> ();
			
			for (int i = 0; i <= 2; i++) {
				GameObject go = mLstCardGo [i];
				arrCardChi3.Add (go.GetComponent<CardScript> ().cardId);
			}
			
			for (int i = 3; i <= 7; i++) {
				GameObject go = mLstCardGo [i];
				arrCardChi2.Add (go.GetComponent<CardScript> ().cardId);
			}
			
			for (int i = 8; i <= 12; i++) {
				GameObject go = mLstCardGo [i];
				arrCardChi1.Add (go.GetComponent<CardScript> ().cardId);
			}

			// The whole-hand check receives bottom, middle, then top.
			List<int> arrCardIdAll = new List<int> ();
			arrCardIdAll.AddRange (arrCardChi1);
			arrCardIdAll.AddRange (arrCardChi2);
			arrCardIdAll.AddRange (arrCardChi3);
			
			MaubinhChiChecker.ChiStatus thangTrangStt = MaubinhChiChecker.checkThangTrang (arrCardIdAll);
			
			// State 8 means no whole-hand result. Any other state hides the swap button and the
			// outer labels, shows that state's sprite on the middle label, reorders cards to the
			// checker's list and locks dragging.
			if (thangTrangStt.mBinhState != 8) {
				mGoBtnSwap.SetActive(false);
				arrGoChiName [0].SetActive (false);
				arrGoChiName [2].SetActive (false);
				
				arrGoChiName [1].SetActive (true);
				string spriteThangTrang = MaubinhChiChecker.getBinhSpriteName (thangTrangStt.mBinhState);
				EffectSpriteScript esThangTrang = arrGoChiName [1].GetComponent<EffectSpriteScript> ();
				esThangTrang.SetSpriteName (spriteThangTrang);
				// Only x changes: the label is shifted by half its sprite width from the stored
				// left x, and its y stays as Start set it.
				Vector2 posThangTrang = new Vector2 (arrXChiNameLeft [1] + esThangTrang.GetSpriteSize().x / 2, esThangTrang.GetPosition ().y); 
				esThangTrang.SetPostion (posThangTrang);
				
				ArrangeCardByInputOrder (thangTrangStt.mLstCardId);
				mThangTrang = true;
			} else {
				MaubinhChiChecker.ChiStatus chiStatus1,chiStatus2,chiStatus3;

				chiStatus1 = MaubinhChiChecker.checkChi (arrCardChi1);
				chiStatus2 = MaubinhChiChecker.checkChi (arrCardChi2);
				chiStatus3 = MaubinhChiChecker.checkChi (arrCardChi3);

				var binhStateChi1 = chiStatus1.mBinhState;
				var binhStateChi2 = chiStatus2.mBinhState;
				var binhStateChi3 = chiStatus3.mBinhState;

				var isLungChi3 = false;

				// Adjacent rows are compared, bottom against middle and middle against top. A true
				// result replaces the later row's state with 99 before sprite lookup.
				var isLungChi2 = MaubinhChiChecker.isLung(arrCardChi1, binhStateChi1, arrCardChi2, binhStateChi2);
				isLungChi3 = MaubinhChiChecker.isLung(arrCardChi2, binhStateChi2, arrCardChi3, binhStateChi3);

				if( isLungChi2){
					binhStateChi2 = 99; //Die
				}

				if(isLungChi3){
					binhStateChi3 = 99; //Die
				}
				
				string spriteChi1 = MaubinhChiChecker.getBinhSpriteName (binhStateChi1);
				string spriteChi2 = MaubinhChiChecker.getBinhSpriteName (binhStateChi2);
				string spriteChi3 = MaubinhChiChecker.getBinhSpriteName (binhStateChi3);
			
				// Label [0] (bottom) shows chi1 and label [2] (top) shows chi3, each at its own
				// row's left x.
				EffectSpriteScript cs1 = arrGoChiName [0].GetComponent<EffectSpriteScript> ();
				cs1.SetSpriteName (spriteChi1);
				Vector2 pos1 = new Vector2 (arrXChiNameLeft [2] + cs1.GetSpriteSize().x / 2, cs1.GetPosition ().y); 
				cs1.SetPostion (pos1);
				
				EffectSpriteScript cs2 = arrGoChiName [1].GetComponent<EffectSpriteScript> ();
				cs2.SetSpriteName (spriteChi2);
				Vector2 pos2 = new Vector2 (arrXChiNameLeft [1] + cs2.GetSpriteSize().x / 2, cs2.GetPosition ().y); 
				cs2.SetPostion (pos2);
				
				EffectSpriteScript cs3 = arrGoChiName [2].GetComponent<EffectSpriteScript> ();
				cs3.SetSpriteName (spriteChi3); 
				Vector2 pos3 = new Vector2 (arrXChiNameLeft [0] + cs3.GetSpriteSize().x / 2, cs3.GetPosition ().y); 
				cs3.SetPostion (pos3);
			}
		} else {
			// Outside edit mode, all labels are hidden and every overlay is cleared.
			foreach (GameObject go in arrGoChiName) {
				go.SetActive (false);
			}
			
			for (int i = 0; i <= 12; i++) {
				GameObject go = mLstCardGo [i];
				CardScript cs = go.GetComponent<CardScript> ();
				cs.ShowBlackOverlay (false);
			}
		}

	}
	
	public void InitCard(List<int> lstCardId)
	{
		// Defaults to the staggered deal animation.
		InitCard(lstCardId, true);
	}
	public void InitCard(List<int> lstCardId, bool dealDelay)
	{
		// Old cards are destroyed first so the list holds only the new hand.
		if (mLstCardGo.Count > 0) {
			Reset ();    
		}

		mInEditMode = true;

		foreach (int cardId in lstCardId) {
			
			UnityEngine.Object prefabAss = Resources.Load ("Card", typeof(GameObject));        
			
			GameObject go = NGUITools.AddChild (gameObject, (GameObject)prefabAss);
			
			CardScript cs = go.GetComponent<CardScript> ();
			
			cs.SetCardId (cardId);
			
			mLstCardGo.Add (go); 
			
			// Each card reports drag and press back to this component.
			UIEventListener.Get(go).onDrag = OnDragCard;
            UIEventListener.Get(go).onPress = OnPressCard;
		}        
		
		SetMildGreyCardOverlay();
		mGoDarkBackground.SetActive(true);
		mGoBtnSwap.SetActive(true);
		// Layout does nothing unless exactly 13 ids were given.
		LayoutCardList (dealDelay);

		float checkChiDelay = 0f;

		// With dealing, cards start 0.1 s apart and the last card's offset is 1.2 s, so the check
		// waits 2 s to run after the deal.
		if (dealDelay) {
			checkChiDelay = 2f;                   
		}
		CheckChi(checkChiDelay);
	}
		
	public void ToggleArrange()
	{

		// Flips the mode, then lays out and rechecks for the new mode.
		mInEditMode = !mInEditMode;
		
		if (mInEditMode) {
			SetArrangeMode();
		} else {
			SetDoneMode();
		}
		
	}
	
	public void SetRunTime(float runTime, float elapsed)
	{
		// Elapsed time past the end is clamped to one second before it; for example, runTime 30
		// and elapsed 35 give 29.
		if (elapsed > runTime) {
			elapsed = runTime - 1f; //trick here: khong hieu bi loi sao ko danh, chac hide show roi thi enable lai
		}
		mRoundTime.gameObject.SetActive (true);
		
		mRoundTime.SetTimeRunInfo (string.Empty, runTime);
		mRoundTime.RunTimeCicle (elapsed);
	}
	public void SetArrangeMode()
	{
		mGoDarkBackground.SetActive(true);
		mGoBtnSwap.SetActive(true);
		mRoundTime.gameObject.SetActive(true);
		// The mode flag must be set before LayoutCardList, which chooses sizes from it.
		mInEditMode = true;
		LayoutCardList (false);
		CheckChi(0.5f);

	}

	public void SetDoneMode()
	{
		mRoundTime.gameObject.SetActive(false);
		mGoBtnSwap.SetActive(false);
		mGoDarkBackground.SetActive(false);
		// Must precede LayoutCardList and CheckChi, which both read the flag.
		mInEditMode = false;
		LayoutCardList (false);
		CheckChi(0);
	}
		
	public void ButtonSwapChi12Click()
	{
		
		// Swaps index 3+k with 8+k for k = 0..4, exchanging the middle and bottom rows whole and
		// keeping each row's internal order.
		if (mLstCardGo.Count != 13) {
			return;                             
		}
		
		for (int i = 3; i <= 7; i++) {
			GameObject tmp = mLstCardGo[i + 5];
			mLstCardGo[i + 5] = mLstCardGo[i];
			mLstCardGo[i] = tmp;
		}
		
		LayoutCardList (false);
		CheckChi();
	}
		
	/// <summary>
	/// Positions, scales and depths every card from its list index. With dealDelay, each move is
	/// started through MoveToAfterDelay2 with offset_time growing 0.1 s per card (0 to 1.2 s);
	/// otherwise MoveTo is called at once.
	/// </summary>
	public void LayoutCardList(bool dealDelay = false)
	{
		//Check valid count
		if (mLstCardGo == null || mLstCardGo.Count != 13) {
			return;
		}
		float sw = 640f;
		float cardScale;

		float cardOffset_x;
		float cardOffset_y;

		float card_h;
		float card_w;

		float offsetBase;
		if (mInEditMode) {
			cardOffset_x = CARD_OFFSET_X_EDIT_MODE;
			cardOffset_y = CARD_OFFSET_Y_EDIT_MODE;
			
			cardScale = SCALE_CARD_EDIT;
			card_h = CARD_HEIGHT_EDIT;
			card_w = CARD_WIDTH_EDIT;

			offsetBase = OFFSET_X;
		} else {
			//In DONE_MODE:  
			cardOffset_x = CARD_OFFSET_X_DONE_MODE;
			cardOffset_y = CARD_OFFSET_Y_DONE_MODE;
			
			cardScale = SCALE_CARD_DONE;
			card_h = CARD_HEIGHT_DONE;
			card_w = CARD_WIDTH_DONE;

			// Done mode uses no left shift, so rows are centred on x = 0.
			offsetBase = 0;
		}

		float chi1_w = sw;                        //sw
		float chi2_w = card_w + cardOffset_x * 4; //after scale
		float chi3_w = card_w + cardOffset_x * 2; //after scale
		// Done mode: chi2_w = 89 + 4 × 66.75 = 356, so five-card rows start at -178 + 44.5 =
		// -133.5. The three-card top row starts at -111.25 + 44.5 = -66.75. Edit mode gives
		// -289.25 + 57.85 - 53.4 = -284.8.
		float cardPosX_1 = -chi2_w / 2 + card_w / 2 - offsetBase; //this chi contains more card GO 
		float cardPosX_3 = -chi3_w / 2 + card_w / 2 - offsetBase;
		//
		if (mInEditMode) {
			// In edit mode the top row starts at the same left x as the five-card rows rather than
			// centred.
			cardPosX_3 = cardPosX_1;
		}

		
		float chi_h = card_h + cardOffset_y * 2; //after scale
		
		// Done mode gives -320 + 232 + 29 - 58 = -117 for the top row, then -175 and -233.
		float cardPosY_1 = -chi1_w / 2
								+ chi_h
								+ CARD_BOTTOM_PADDING
								- card_h/2;

		float offset_time = 0;
		// Depth keeps climbing across all three loops, so later indices draw over earlier ones.
		int depth = DEPTH_START;
		
		float dealSpeed = 0.2f;
		//------------------------------------

		float cardPosX = cardPosX_3;

		for (int i = 0; i <= 2; i++) {
			GameObject go = mLstCardGo[i];                                              
			CardScript cs = go.GetComponent<CardScript>();

			if(dealDelay){
				StartCoroutine(cs.MoveToAfterDelay2(new Vector2(cardPosX, cardPosY_1), offset_time, dealSpeed));
				
			}else{
				cs.MoveTo(new Vector2(cardPosX, cardPosY_1), dealSpeed);
			}

			cs.SetScale(cardScale);
			cs.SetDepth(depth);
			
			depth += DEPTH_STEP;
			cardPosX += cardOffset_x;
			
			offset_time += 0.1f;
			
		}
		
		cardPosX = cardPosX_1;
		// Each following row sits one vertical offset lower and restarts at the five-card left
		// edge.
		cardPosY_1 -= cardOffset_y;
		

		for (int i = 3; i <= 7; i++) {
			GameObject go = mLstCardGo[i];                                              
			CardScript cs = go.GetComponent<CardScript>();

			if(dealDelay){
				StartCoroutine(cs.MoveToAfterDelay2(new Vector2(cardPosX, cardPosY_1), offset_time, dealSpeed));
				
			}else{
				cs.MoveTo(new Vector2(cardPosX, cardPosY_1), dealSpeed);
			}

			cs.SetScale(cardScale);
			cs.SetDepth(depth);
			
			depth += DEPTH_STEP;
			cardPosX += cardOffset_x;
			
			offset_time += 0.1f;
			
		}
		
		
		cardPosY_1 -= cardOffset_y;
		cardPosX = cardPosX_1;
		
		for (int i = 8; i < 13; i++) {
			GameObject go = mLstCardGo[i];                                              
			CardScript cs = go.GetComponent<CardScript>();

			if(dealDelay){
				StartCoroutine(cs.MoveToAfterDelay2(new Vector2(cardPosX, cardPosY_1), offset_time, dealSpeed));
				
			}else{
				cs.MoveTo(new Vector2(cardPosX, cardPosY_1), dealSpeed);
			}

			cs.SetScale(cardScale);
			cs.SetDepth(depth);
			
			depth += DEPTH_STEP;
			cardPosX += cardOffset_x;
			
			offset_time += 0.1f;

		}
	}
		
	/// <summary>
	/// Moves the card with each input id to position i, so the first Count entries follow the input
	/// order; an id that matches no card leaves the list unchanged at that step.
	/// </summary>
	private void ArrangeCardByInputOrder(List<int> lstCardIdInput)
	{
		for (int i = 0; i < lstCardIdInput.Count; i++) {               
			int cardId = lstCardIdInput[i];
			
			foreach (GameObject go in mLstCardGo) {
				CardScript cs = go.GetComponent<CardScript>();
				if (cs.cardId == cardId) {
					mLstCardGo.Remove(go);
					mLstCardGo.Insert(i, go);
					// The break is needed because the foreach enumerator would throw on its next
					// step after the list was modified.
					break;
				}
			}
		}  
		
		LayoutCardList();
	}

	/// <summary>
	/// Returns ids from index 12 down to 0: bottom row first, then middle, then top, each row
	/// reversed.
	/// </summary>
	public List<int> GetListCardIdBinh()
	{
		var lstCardId = new List<int> ();
		
		for (int i = mLstCardGo.Count - 1; i >= 0; i--) {
			var cs = mLstCardGo [i].GetComponent<CardScript> ();;
			lstCardId.Add (cs.cardId);
			
		}

		return lstCardId;
	}

	/// <summary>
	/// With a whole-hand result (state other than 8), returns ids in plain list order. Otherwise
	/// builds top, middle and bottom in turn: the checker's mLstCardId for that row, then the row's
	/// remaining ids.
	/// </summary>
	public List<int> GetListCardIdBinh2()
	{
		var lstCardId = new List<int> ();
		
		for (int i = 0; i < mLstCardGo.Count; i++) {
			var cs = mLstCardGo [i].GetComponent<CardScript> ();;
			lstCardId.Add (cs.cardId);			
		}

		MaubinhChiChecker.ChiStatus thangTrangStt = MaubinhChiChecker.checkThangTrang (lstCardId);
		if (thangTrangStt.mBinhState != 8) {
			return lstCardId;
		}

		var lstLstCardId = new List<List<int>> ();

		var lstCardId_1 = new List<int> ();
		for (int i = 0; i <= 2; i++) {
			var cs = mLstCardGo [i].GetComponent<CardScript> ();;
			lstCardId_1.Add (cs.cardId);
		}
		lstLstCardId.Add (lstCardId_1);

		var lstCardId_2 = new List<int> ();
		for (int i = 3; i <= 7; i++) {
			var cs = mLstCardGo [i].GetComponent<CardScript> ();;
			lstCardId_2.Add (cs.cardId);			
		}
		lstLstCardId.Add (lstCardId_2);

		var lstCardId_3 = new List<int> ();
		for (int i = 8; i <= 12; i++) {
			var cs = mLstCardGo [i].GetComponent<CardScript> ();;
			lstCardId_3.Add (cs.cardId);			
		}
		lstLstCardId.Add (lstCardId_3);

		var outputLstCardId = new List<int> ();
		int x = 4;
		foreach (List<int> card in lstLstCardId) {
			x--;
			var thangStatus = MaubinhChiChecker.checkChi (card);

			outputLstCardId.AddRange (thangStatus.mLstCardId);

			var cardRemain = new List<int> ();
			foreach (int cardId in card) {
				if (!thangStatus.mLstCardId.Contains (cardId)) {
					cardRemain.Add (cardId);
				}
			}
			
			// Ids 0–3 go first, and each group is in descending order; for example, {2, 10, 0, 7}
			// becomes 2, 0, 10, 7.
			cardRemain.Sort((int a, int b) => {
				if ((a <= 3) != (b <= 3)) {
					return a <= 3 ? -1 : 1;
				}
				
				return b-a;
			});
			
			outputLstCardId.AddRange (cardRemain);
		}

		return outputLstCardId;
	}

	/// <summary>
	/// Unity's Destroy takes effect at the end of the frame, but the list is cleared at once, so
	/// the count is 0 immediately.
	/// </summary>
	public void Reset() 
	{
		foreach (GameObject go in mLstCardGo) {
			Destroy(go);                 
		}
		
		mLstCardGo.Clear();
		
		foreach (GameObject go in arrGoChiName) {
			if(go!=null){
				go.SetActive(false);
			}
		}
	}
		
	/// <summary>
	/// Darkens every face-up card (id ≥ 0) and resets depth, then flips one row: chi 1 is the
	/// bottom (8–12), 2 the middle (3–7), 3 the top (0–2). That row continues depth from 102, for
	/// example 102..118 for five cards, so it draws above the rest. Too few ids leaves only the
	/// darkening.
	/// </summary>
	public void ShowCard(List<int> arrCardId, int chi)
	{
		//Check valid count
		if (mLstCardGo == null || mLstCardGo.Count != 13) {
			return;
		}
		
		int depth = DEPTH_START;
		foreach (GameObject go in mLstCardGo) {
			CardScript cs = go.GetComponent<CardScript>();
			if(cs.cardId>=0){
				cs.ShowBlackOverlay(true);
			}
			
			cs.SetDepth(depth);
			depth += DEPTH_STEP;
		}
		
		if (chi == 1 && arrCardId.Count >= 5) {
			for (int i = 8; i <= 12; i++) {
				CardScript cs = mLstCardGo[i].GetComponent<CardScript>();
				cs.FlipToCardId(arrCardId[i - 8]);
				cs.SetDepth(depth);
				depth += DEPTH_STEP;
			}
		}


		if (chi == 2 && arrCardId.Count >= 5) {
			for (int i = 3; i <= 7; i++) {
				CardScript cs = mLstCardGo[i].GetComponent<CardScript>();
				cs.FlipToCardId(arrCardId[i - 3]);
				cs.SetDepth(depth);
				depth += DEPTH_STEP;
			}
		}

		if (chi == 3 && arrCardId.Count >= 3) {
			for (int i = 0; i <= 2; i++) {
				CardScript cs = mLstCardGo[i].GetComponent<CardScript>();
				cs.FlipToCardId(arrCardId[i]);
				cs.SetDepth(depth);
				depth += DEPTH_STEP;
			}
		}
	}

	/// <summary>
	/// Needs at least 13 ids. After darkening, every card is flipped in list order with depths
	/// 102..150.
	/// </summary>
	public void ShowCard(List<int> arrCardId)
	{
		//Check valid count
		if (mLstCardGo == null || mLstCardGo.Count != 13) {
			return;
		}
		
		int depth = DEPTH_START;
		foreach (GameObject go in mLstCardGo) {
			CardScript cs = go.GetComponent<CardScript>();
			if(cs.cardId>=0){
				cs.ShowBlackOverlay(true);
			}
			
			cs.SetDepth(depth);
			depth += DEPTH_STEP;
		}

		
		for (int i = 0; i <= 12; i++) {
			CardScript cs = mLstCardGo[i].GetComponent<CardScript>();
			cs.FlipToCardId(arrCardId[i]);
			cs.SetDepth(depth);
			depth += DEPTH_STEP;
		}
	}
		
	public void FlipDownToCompareChi()
	{
		// Leaves edit mode first, which lays out done mode and hides the labels, then turns every
		// card face down with id -1.
		if (mInEditMode) {
			ToggleArrange();
		}
		foreach (GameObject go in mLstCardGo) {
			CardScript cs = go.GetComponent<CardScript>();
			cs.SetCardId(-1);                                                    
		}
		
		SetDarkGreyCardOverlay();
	}
		
	public float AdjustScreenTouchValue(float input)
	{
		// Converts a screen-pixel delta to the 640-unit virtual height; on a 1280-pixel-high
		// screen, a delta of 10 becomes 5.
		return input * (640f / Screen.height * 1f);
	}
		
	public void OnDragCard(GameObject go, Vector2 delta)
	{        

		// Dragging moves the card directly under the finger, but only in edit mode and without a
		// whole-hand result.
		if (!mInEditMode || mThangTrang) {
			return;
		}
		
		Vector3 pos = go.transform.localPosition;
		go.transform.localPosition = new Vector2(pos.x + AdjustScreenTouchValue(delta.x), pos.y + AdjustScreenTouchValue(delta.y));

		onDragCard = true;
	}     

	public void OnPressCard(GameObject go, bool press)
	{
		if (!mInEditMode) {
			return;
		}
		
		// A pressed card is lifted to depth 100 so it draws above the rest while dragged.
		if (press) {
			CardScript cs = go.GetComponent<CardScript> ();
			cs.SetDepth (CardMaubinh6h.DEPTH_TOP_MOST);
		}
		
		// Only a release that follows a drag resolves a drop.
		if (onDragCard && !press) {
			onDragCard = false;
			OnDragCardEnd (go);                         
		}

	}
		
	/// <summary>
	/// Finds the first other card whose centre lies inside the dragged card's rect and swaps the
	/// two list positions. Either way, it lays out again, which snaps the dragged card into a slot,
	/// and rechecks.
	/// </summary>
	public void OnDragCardEnd(GameObject goDrag)
	{        
		
		CardScript csDrag = goDrag.GetComponent<CardScript> ();

		Rect cardRectDrag = csDrag.GetCardRect();
		
		GameObject goMatch = null;
		foreach (GameObject go in mLstCardGo) {
			CardScript cs = go.GetComponent<CardScript> ();
			// Cards are told apart by cardId here, not by object.
			if (csDrag.cardId == cs.cardId) {
				//do nothing
			} else {
				Rect cardRect = cs.GetCardRect ();
				bool rezult = cardRectDrag.Contains (new Vector2 (cardRect.x + cardRect.width  / 2, cardRect.y + cardRect.height / 2));
				
				if(rezult){
					goMatch = go;
					break;                        
				}               
			}
		}
		
		if (goMatch != null) {
			//swap
			int indexMatched = 0;
			int indexDraged = 0;
			
			int i = 0;
			foreach (GameObject go in mLstCardGo) {
				if(goDrag == go){
					indexDraged = i;
				}else if(goMatch == go){
					indexMatched = i;
				}
				
				i++;
			}
			
			mLstCardGo.Remove(goMatch);
			mLstCardGo.Remove(goDrag);
			
			// Both are removed, then the lower index is filled first so the higher index is still
			// valid. For example, drag 2 and match 9: remove both, insert the match at 2, then the
			// dragged card at 9.
			if(indexMatched < indexDraged){
				mLstCardGo.Insert(indexMatched, goDrag);
				mLstCardGo.Insert(indexDraged, goMatch);
			}else{
				mLstCardGo.Insert(indexDraged, goMatch);
				mLstCardGo.Insert(indexMatched, goDrag);
			}
			SoundMng.GetInstance().PlaySoundDanhBai();
		}
		LayoutCardList();
		CheckChi();
		
	}


}
