/*
 * Places the blind pots and dealt cards around the seats of a 9-seat table. SetupBlindPot must run
 * once before the others: it creates a pot for client seats 0–8 and an empty card list for seats
 * 1–8. The other methods show, hide or fill pots and deal, flip or clear face-down cards by client
 * seat. Seats are turned into screen points through the inherited
 * GetAvatarScreenPointFromClientPos delegate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Lieng9pDeck : GambDeck {

	/// <summary>
	/// Bit flags combined in AddBoardBlind: the BOARD_* flags put the pot outside one side of the
	/// avatar box, and the ALIGN flags fix one axis.
	/// </summary>
	public const int BOARD_TOP = 1<<1;
	public const int BOARD_BOTTOM = 1<<2;

	public const int BOARD_ALIGN_X_CENTER = 1<<3;

	public const int BOARD_ALIGN_V_RIGHT = 1<<4;
	public const int BOARD_ALIGN_V_LEFT = 1<<5;

	public const int BOARD_ALIGN_H_TOP = 1<<6;
	public const int BOARD_ALIGN_H_BOTTOM = 1<<7;
	public const int BOARD_ALIGN_Y_CENTER = 1<<8;

	public const int BOARD_RIGHT = 1<<9;
	public const int BOARD_LEFT = 1<<10;

	Hashtable htbBlindPot = new Hashtable();
	Hashtable htbListCard = new Hashtable();

	public void SetupBlindPot()
	{
		AddBoardBlind (0, BOARD_TOP | BOARD_ALIGN_X_CENTER);	// Avater self
		AddBoardBlind (1, BOARD_TOP | BOARD_ALIGN_X_CENTER);
		AddBoardBlind (8, BOARD_TOP | BOARD_ALIGN_X_CENTER);
		
		AddBoardBlind (2, BOARD_LEFT | BOARD_ALIGN_Y_CENTER);
		AddBoardBlind (3, BOARD_LEFT | BOARD_ALIGN_Y_CENTER);
		AddBoardBlind (4, BOARD_BOTTOM | BOARD_ALIGN_X_CENTER);
		AddBoardBlind (5, BOARD_BOTTOM | BOARD_ALIGN_X_CENTER);
		AddBoardBlind (6, BOARD_RIGHT | BOARD_ALIGN_Y_CENTER);
		AddBoardBlind (7, BOARD_RIGHT | BOARD_ALIGN_Y_CENTER);

		// Seat 0 gets no card list, so card methods treat it as having no cards.
		htbListCard = new Hashtable ();

		for (int i = 1; i <= 8; i++) {
			htbListCard.Add(i, new List<GameObject>());
		}
	}

	/// <summary>
	/// Places a pot relative to an assumed 120×160 avatar box. The align checks run after the side
	/// checks, so they override the axis they set. Example: BOARD_TOP|ALIGN_X_CENTER with pot
	/// height 30 and avatar y 100 gives py = 100+80+2+15 = 197 and px = pos.x.
	/// </summary>
	public void AddBoardBlind(int clientPos, int lp)
	{
		Debug.Log ("--------------- add board blind for pos: " + clientPos);

		Vector2 pos = GetAvatarScreenPointFromClientPos (clientPos);
		
		Object resPot = Resources.Load("PotBlind", typeof(Object));
		GameObject goPot = NGUITools.AddChild (gameObject, (GameObject)resPot);
		PotBlind potScript = goPot.GetComponent<PotBlind> ();
		
		float px = 0, py = 0;
		float padding = 2;
		float w = potScript.GetSize ().x;
		float h = potScript.GetSize ().y;
		float popW = 120;
		float popH = 160;
		
		bool boardTop = (lp & BOARD_TOP) == BOARD_TOP;
		bool boardBottom = (lp & BOARD_BOTTOM) == BOARD_BOTTOM;
		bool boardRight = (lp & BOARD_RIGHT) == BOARD_RIGHT;
		bool boardLeft = (lp & BOARD_LEFT) == BOARD_LEFT;
		
		bool alignXCenter = (lp & BOARD_ALIGN_X_CENTER) == BOARD_ALIGN_X_CENTER;
		bool alignVLeft = (lp & BOARD_ALIGN_V_LEFT) == BOARD_ALIGN_V_LEFT;
		bool alignVRight = (lp & BOARD_ALIGN_V_RIGHT) == BOARD_ALIGN_V_RIGHT;
		bool alignHTop = (lp & BOARD_ALIGN_H_TOP) == BOARD_ALIGN_H_TOP;
		bool alignHBottom = (lp & BOARD_ALIGN_H_BOTTOM) == BOARD_ALIGN_H_BOTTOM;
		bool alignYCenter = (lp & BOARD_ALIGN_Y_CENTER) == BOARD_ALIGN_Y_CENTER;
		
		if (boardTop) {
			py = pos.y + popH/2 + padding + h / 2;
		}
		if (boardBottom) {
			py = pos.y - popH/2 - padding - h / 2;
		}
		
		if (boardLeft) {
			px = pos.x - popW/2 - padding - w / 2;
		}
		if (boardRight) {
			px = pos.x + popW/2 + padding + w / 2;
		}
		
		if (alignXCenter) {
			px = pos.x;
		}
		if (alignYCenter) {
			py = pos.y;
		}
		if (alignVLeft) {
			px = pos.x - popW/2 + w/2;
		}
		if (alignVRight) {
			px = pos.x + popW/2 - w/2;
		}
		if (alignHTop) {
			py = pos.y + popH/2 - h/2;
		}
		if (alignHBottom) {
			py = pos.y - popH/2 + h/2;
		}
		
		potScript.SetPostion (new Vector2 (px, py));
		// Hashtable.Add throws on a key already present, so each seat can be added only once per
		// deck.
		htbBlindPot.Add (clientPos, goPot);
		goPot.SetActive (true);
	}

	public void ClearCard()
	{
		for (int i = 1; i <= 8; i++) {
			List<GameObject> listCards = (List<GameObject>)htbListCard[i];
			// Walking backward lets items be removed while indexing. The lists themselves are kept
			// for the next deal.
			for (int j = listCards.Count - 1; j >= 0; j --) {
				GameObject go = listCards[j];
				listCards.Remove(go);
				Destroy(go);
			}
		}
	}

	public void ClearCard(int clientPos)
	{
		// Only seats 1–8 are cleared; any other value does nothing.
		for (int i = 1; i <= 8; i++) {
			if(clientPos == i) {
				List<GameObject> listCards = (List<GameObject>)htbListCard[i];
				for (int j = listCards.Count - 1; j >= 0; j --) {
					GameObject go = listCards[j];
					listCards.Remove(go);
					Destroy(go);
				}
			}
		}
	}

	public void HideAllBindPot ()
	{
		foreach (GameObject go in htbBlindPot.Values) {
			go.SetActive (false);
		}
	}
	
	public void ShowBlindPot (int clientPos)
	{
		// Seats above 8 are ignored.
		if (clientPos > 8) {
			return;
		}
		
		GameObject go = (GameObject)htbBlindPot [clientPos];	// pot
		go.SetActive (true);
	}
	
	public void HideBlindPot (int clientPos)
	{
		if (clientPos > 8) {
			return;
		}

		GameObject go = (GameObject)htbBlindPot [clientPos];	// pot

		go.SetActive (false);
	}
	

	public void PlayerSetBlind (int clientPos, long koin)
	{
		GameObject go = (GameObject)htbBlindPot [clientPos];	// pot
		PotBlind script = go.GetComponent<PotBlind> ();
		script.SetKoin (koin);
	}

	public void PlayerAddBlind (int clientPos, long koin)
	{
		GameObject go = (GameObject)htbBlindPot [clientPos];	// pot
		PotBlind script = go.GetComponent<PotBlind> ();
		script.AddKoin (koin);
	}

	/// <summary>
	/// Deals three face-down cards (id -1) to a seat, scaled from a base width of 89 down to 57.85.
	/// All three start on the first slot and slide out 0.8 card-widths apart, with depths 10–12 so
	/// later cards overlap earlier ones. Example: totalWidth = 57.85+2×46.28 = 150.41, so the first
	/// centre is pos.x-46.3.
	/// </summary>
	public void PlayerInitCards (int clientPos)
	{
		float w = 57.85f;
		float padding = w * 0.8f;
		float totalWidth = w + 2 * padding;
		
		Vector2 pos = GetAvatarScreenPointFromClientPos (clientPos);
		
		// Seat 0 never gets dealt cards here.
		if(clientPos == 0) {
			return;
		}
		float toY = pos.y;
		float posX = 0;
		List<GameObject> listCards = (List<GameObject>)htbListCard [clientPos];
		posX = pos.x - totalWidth / 2 + w / 2;
		toY = pos.y;
		
		if (listCards == null) {
			return;
		}
		
		float tx = posX;
		
		int depth = 10;
		for (int i = 0; i < 3; i++) {
			Object res = Resources.Load ("Card", typeof(Object));
			GameObject go = NGUITools.AddChild (gameObject, (GameObject)res);
			CardScript cardSp = go.GetComponent<CardScript> ();
			cardSp.SetScale (w * 1.0f / 89);
			cardSp.SetPostion (new Vector2 (posX, toY));
			cardSp.SetCardId (-1);
			cardSp.MoveTo (new Vector2 (tx, toY));
			tx += padding;
			
			cardSp.SetDepth (depth);
			depth++;
			
			listCards.Add (go);
		}
	}

	public void PlayerFlipCards (int clientPos, List<int> lstCardId)
	{
		List<GameObject> listCards = null;
		listCards = (List<GameObject>)htbListCard [clientPos];
		if (listCards == null) {
			return;
		}
		
		// First pass: removes from the caller's list every id already face-up on this seat, so the
		// list passed in is modified.
		for (int p = lstCardId.Count - 1; p >= 0; p--) {
			int cardId = lstCardId [p];
			foreach (GameObject card in listCards) {
				CardScript cardSp = card.GetComponent<CardScript> ();
				
				if (cardSp.cardId == cardId) {
					lstCardId.RemoveAt (p);
					break;
				}
			}
		}
		
		// Second pass: each remaining id is passed to the first card whose cardId is still
		// negative.
		for (int i = 0; i < lstCardId.Count; i++) {
			int cardId = lstCardId [i];
			foreach (GameObject card in listCards) {
				CardScript cardSp = card.GetComponent<CardScript> ();
				
				if (cardSp.cardId < 0) {
					cardSp.FlipToCardId (cardId);
					break;
				}
			}
		}
	}	

	public bool IsPlayerFlipAll3Cards (int clientPos)
	{
		List<GameObject> listCards = null;
		listCards = (List<GameObject>)htbListCard [clientPos];
		if (listCards == null) {
			return false;
		}

		int numFlip = 0;
		foreach (GameObject card in listCards) {
			CardScript cardSp = card.GetComponent<CardScript> ();
			if (cardSp.cardId >= 0)
				numFlip ++;
		}

		// Counts cards with a non-negative id; a seat with no list reports false.
		return numFlip >= 3;
	}
}
