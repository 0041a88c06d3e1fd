/*
 * Keeps one player's hand of card objects in a single ordered list, mLstCardGo, whose order sets
 * each card's left-to-right place and draw depth. Cards are made from the "Card" resource, get
 * NGUI click, drag and press handlers, and are laid out again after each change. A mode field
 * picks what input does: flip face-down cards through a callback, toggle a raised selection, or
 * drag a card over another to move it in the list. Card ids are read as a value (id/4) and a color
 * (id%4). The phom logic builds three-card groups from these, searches disjoint groupings
 * recursively, and XepBai reorders the hand around the lowest-scoring one.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class CardDragDropScript : MonoBehaviour {

	/// <summary>
	/// Depths handed out in list order start here; DEPTH_TOP_MOST is set on a pressed card so it
	/// draws above the others, which hold depths 1..n.
	/// </summary>
	private const int DEPTH_START = 1;
	private const int DEPTH_TOP_MOST = 100;
	/// <summary>
	/// Distance from the bottom of the 640-high view to the lower edge of the card row.
	/// </summary>
	public const float CARD_BOTTOM_PADDING = 50f; 

	/// <summary>
	/// Some mode values repeat: MODE_MAUBINH equals MODE_LIENG (4) and MODE_CATTE equals
	/// MODE_LIENG_9p (5), so any check on one of a pair also matches the other.
	/// </summary>
	public const int MODE_BACAY = 1;
	public const int MODE_LIENG = 4;
	public const int MODE_LIENG_9p = 5;
	public const int MODE_TIENLEN = 2;
	public const int MODE_PHOM = 3;
	public const int MODE_MAUBINH = 4;
	public const int MODE_CATTE = 5;
	
	/// <summary>
	/// Set by OnDragCard and read by OnPressCard on release, so the end of a drag runs
	/// OnDragCardEnd only once.
	/// </summary>
	private bool onDragCard;
	/// <summary>
	/// Id of the card the dragged card now overlaps and has raised, or -1 when there is none.
	/// </summary>
	private int cardIdOverlap = -1;

	/// <summary>
	/// Only LayoutCardList changes this, and it never resets it, so a hand keeps the last scale set
	/// by a TIENLEN or CATTE layout even after the mode changes.
	/// </summary>
	private float scale = 1f;
	
	/// <summary>
	/// Each card appears in this list once; the list order is the on-screen order, and every
	/// layout, depth pass and phom scan follows it.
	/// </summary>
	private List<GameObject> mLstCardGo = new List<GameObject>();

	/// <summary>
	/// Scratch results filled by LayTatCaPhom; GetListPhomTotNhat clears it before each search.
	/// </summary>
	private List<PhomCase> mArrPhomCase = new List<PhomCase>();

	public delegate int GetCardToFlipDelegate();
	/// <summary>
	/// Used only in MODE_BACAY to supply the id a face-down card turns into; a negative return
	/// leaves the card unchanged.
	/// </summary>
	public GetCardToFlipDelegate GetCardToFlipCallback;

	/// <summary>
	/// Card pressed last in MODE_CATTE, used to keep at most one card raised in that mode.
	/// </summary>
	GameObject goLast;
	
	int mMode = MODE_TIENLEN;
	
	
	public void SetModeBacay(){
		mMode = MODE_BACAY;
	}

	public void SetModeLieng(){
		mMode = MODE_LIENG;
	}

	public void SetModeLieng9p(){
		mMode = MODE_LIENG_9p;
	}
	
	public void SetModePhom(){
		mMode = MODE_PHOM;
	}

	public void SetModeTienlen(){
		mMode = MODE_TIENLEN;
	}

	/// <summary>
	/// This stores MODE_LIENG, so a hand in this mode follows every LIENG branch.
	/// </summary>
	public void SetModeMaubinh(){
		mMode = MODE_LIENG;
	}

	/// <summary>
	/// This stores MODE_LIENG_9p, which has the same value as MODE_CATTE.
	/// </summary>
	public void SetModeCatte(){
		mMode = MODE_LIENG_9p;
	}

	public void InitCard(List<int> lstCardId){
		InitCard (lstCardId, true);
	}

	/// <summary>
	/// Adds one card per id in the given order, appending after any cards already held, then lays
	/// out the whole hand; with dealDelay each card starts moving 0.1 s after the one before it.
	/// </summary>
	public void InitCard(List<int> lstCardId, bool dealDelay)
	{
		foreach (int cardId in lstCardId) {
			
			Object objCard = Resources.Load ("Card", typeof(Object));
			GameObject goCard = NGUITools.AddChild (gameObject, (GameObject)objCard);
			CardScript goScript = goCard.GetComponent<CardScript>();
			goScript.SetCardId(cardId);
			mLstCardGo.Add (goCard);
			UIEventListener.Get (goCard).onClick = OnClickCard;
			UIEventListener.Get (goCard).onDrag = OnDragCard;
			UIEventListener.Get (goCard).onPress = OnPressCard;
		}
		LayoutCardList (dealDelay);
	}

	/// <summary>
	/// Returns the id and local position of every held card whose id is in lstCardId. The walk runs
	/// from the end so removing cards does not skip any, which puts the results in reverse hand
	/// order. The hand is laid out again only when cards were destroyed.
	/// </summary>
	public List<CardInfo> GetCardsInfo(List<int> lstCardId, bool destroyCard)
	{
		List<CardInfo> lstCardInfo = new List<CardInfo> ();
	
		for(int i = mLstCardGo.Count - 1; i >= 0; i--)
		{
			GameObject go = mLstCardGo[i];
			CardScript cardScript = go.GetComponent<CardScript>();
			int cardId = cardScript.cardId;
			if(lstCardId.Contains(cardId))
			{
				lstCardInfo.Add( new CardInfo(cardId, go.transform.localPosition) );
				if(destroyCard)
				{
					mLstCardGo.Remove(go);
					Destroy(go);
				}
			}	
		}
		if(destroyCard)
		LayoutCardList ();
		return lstCardInfo;
	}
	public void LayoutCardList()
	{
		LayoutCardList (false);
	}
	
	/// <summary>
	/// Places every card in list order along one row centred in a 640-high virtual view whose width
	/// follows the camera aspect.
	/// </summary>
	public void LayoutCardList(bool dealDelay)
	{
		if (mLstCardGo == null)
						return;

		// For MODE_CATTE both this test and the next one pass, so the scale ends at 0.9.
		if(mMode == MODE_CATTE)
			scale = 0.65f;

		if(mMode == MODE_TIENLEN || mMode == MODE_CATTE)
			scale = 0.9f;

		float heightView = 640f;
		// With a 16:9 camera the view is about 1137.8 wide; with 4:3 it is about 853.3.
		float widthView = heightView * UICamera.mainCamera.aspect;
		
		float gap = 80.1f * scale;
		float paddingRight = 145;
		if(mMode == MODE_BACAY || mMode == MODE_LIENG || mMode == MODE_CATTE)
			paddingRight = 0;
		
		int cardCount = mLstCardGo.Count;
		// The code treats 89*scale as the width of one card, so the row width is one card plus a
		// gap for each further card.
		float widthList = 89 * scale + (cardCount - 1) * gap;
		// When the row would be too wide, the gap shrinks so the row fills the space exactly. At
		// scale 0.9 with 13 cards, a 4:3 view and paddingRight 145, the limit is 708.3 and the gap
		// becomes (708.3 - 80.1) / 12 ≈ 52.4 in place of 72.09. A single card here would divide by
		// zero.
		if(widthList > widthView - paddingRight)
		{
			gap = (widthView - paddingRight - 89*scale)/(cardCount - 1);
			widthList = 89 * scale + (cardCount - 1) * gap;

		}

		// At scale 0.9 this is 50 + 52.2 = 102.2, which gives a resting yUp of -217.8 once the
		// view is centred.
		float y = CARD_BOTTOM_PADDING + 116*scale/2;
		if(mMode == MODE_CATTE) y = 140;


		// The centre x of the first card: the row is centred and then moved right by half of
		// paddingRight, which leaves room on the right in the modes that keep the padding.
		float xStartUp = (widthView - widthList)/2 + (89 * scale)/2 + paddingRight/2;

		float yUp = y - heightView / 2; 
		float xUp = xStartUp - widthView / 2;
		
		// Selected cards rest this much higher, so at scale 0.9 they sit at -183.0.
		float margin = 34.800003f;
		
		float prevX = xUp;
		int depth = DEPTH_START;
		float delay = 0;
		
		foreach(GameObject goCard in mLstCardGo)
		{
			
			CardScript goScript = goCard.GetComponent<CardScript>();
			goScript.SetScale(scale);

			float v = yUp;
			if(goScript.selected)
				v += margin;
			// With dealDelay, each card starts a coroutine with a delay 0.1 s longer than the one
			// before, so the cards arrive one after another.
			if(dealDelay)
				StartCoroutine(goScript.MoveToAfterDelay(new Vector2(prevX, v), delay));
			else
				goScript.MoveTo(new Vector2(prevX, v));
			
			prevX += gap;
			goScript.SetDepth(depth);
			depth++;
			
			delay += 0.1f;
		}

		// Phom marks are computed again after every layout, so they always match the current
		// order.
		if(mMode == MODE_PHOM)
		{
			CheckPhom();
		}
	}
	
	/// <summary>
	/// Raises the hand cards that would extend the given groups. Groups whose first two ids share a
	/// color are moved to the front of the caller's list. Then for a same-value group, every hand
	/// card of that value is picked. For a run, the one or two cards just below its lowest id and
	/// just above its highest id are picked. Each picked card is taken out of the working copy so
	/// it is counted once. The caller's lists are reordered and sorted in place.
	/// </summary>
	public void SuggestCardGui(List<List<int>> arrPhomOfPartner)
	{
		//// sap xep lai thu tu cua cac phom dang int[] nho len dat vo tri dau tien tren vi tri co hinh gui phom 

		for(int i = 0; i < arrPhomOfPartner.Count; i++)
		{
			List<int> aPhom = arrPhomOfPartner[i];
			int cID0 = aPhom[0];
			int cID1 = aPhom[1];
			
			//// hinh gui phom
			if ((cID0 % 4) == (cID1 % 4) )
			{
				arrPhomOfPartner.Remove(aPhom);
				arrPhomOfPartner.Insert(0, aPhom);
			}
		}
		
		
		List<int> lstCardIdClone = new List<int>();
		foreach(GameObject goCard in mLstCardGo)
		{
			CardScript scriptCard = goCard.GetComponent<CardScript>();
			lstCardIdClone.Add(scriptCard.cardId);
		}
		
		List<int> lstCardRemove = new List<int>();
		
		foreach(List<int> aPhom in arrPhomOfPartner)
		{
			aPhom.Sort(); //cack quan bai trong phom sap theo thu tu tang dan 
			int cardDau = aPhom[0];
			int cardCuoi = aPhom[aPhom.Count - 1]; //lay quan bai cuoi trong phom
			
			//neu la phom heo
			if ((cardDau / 4) == (cardCuoi / 4))
			{
				int soHeo = cardDau / 4;
				//remove card heo
				for (int j = lstCardIdClone.Count - 1; j >= 0; j--)
				{
					int cardId = lstCardIdClone[j];
					int value = cardId / 4;
					if (value == soHeo)
					{		
						lstCardRemove.Add(cardId);
						lstCardIdClone.RemoveAt(j);
					}
				}
			}
			//neu phom sanh
			else
			{
				// Ids 4 apart are the same color one value apart. For the run [20,24,28], this
				// looks for 16 and 12 below it, and the checks after it look for 32 and 36 above
				// it.
				if (lstCardIdClone.Contains(cardDau - 4) && lstCardIdClone.Contains(cardDau - 8))
				{
					lstCardRemove.Add(cardDau - 4);
					lstCardRemove.Add(cardDau - 8);
					
					lstCardIdClone.Remove(cardDau - 4);
					lstCardIdClone.Remove(cardDau - 8);
				}
				else if (lstCardIdClone.Contains(cardDau - 4))
				{
					lstCardRemove.Add(cardDau - 4);
					
					lstCardIdClone.Remove(cardDau - 4);
				}
				
				if (lstCardIdClone.Contains(cardCuoi + 4) && lstCardIdClone.Contains(cardCuoi + 8))
				{
					lstCardRemove.Add(cardCuoi + 4);
					lstCardRemove.Add(cardCuoi + 8);
					
					lstCardIdClone.Remove(cardCuoi + 4);
					lstCardIdClone.Remove(cardCuoi + 8);
				}
				else if (lstCardIdClone.Contains(cardCuoi + 4))
				{
					lstCardRemove.Add(cardCuoi + 4);
					
					lstCardIdClone.Remove(cardCuoi + 4);
				}
			}
		}
		// These heights repeat those in OnClickCard; xUp is the raised y, for example -183.0 at
		// scale 0.9.
		float heightView = 640f;
		float scrolledUp = 34.800003f;
		
		float y = CARD_BOTTOM_PADDING + 116 * scale / 2;
		float yUp = y + scrolledUp;
		float xUp = yUp - heightView / 2;

		foreach (int cardId in lstCardRemove)
		{
			GameObject goCard = FindCardView(cardId);
			CardScript goScript = goCard.GetComponent<CardScript>();
			
			if (goCard != null)
				goScript.SetSelectedCard(xUp);
		}
	}
	
	/// <summary>
	/// Marks the first card with this id as catched and sets its three handlers again.
	/// </summary>
	public void SetCatchedCard(int cardId)
	{
		foreach(GameObject go in mLstCardGo)
		{
			CardScript cs = go.GetComponent<CardScript>();
			if(cs.cardId == cardId)
			{
				cs.SetCatched();
				UIEventListener.Get (go).onClick = OnClickCard;
				UIEventListener.Get (go).onDrag = OnDragCard;
				UIEventListener.Get (go).onPress = OnPressCard;
				break;
			}
		}
	}

	/// <summary>
	/// Puts depths 1..n back in list order, undoing DEPTH_TOP_MOST on a card that was pressed.
	/// </summary>
	public void CheckCardsDepth()
	{
		if(mLstCardGo == null)
		return;

		int depth = DEPTH_START;
		foreach( GameObject goCard in mLstCardGo)
		{
			CardScript cs = goCard.GetComponent<CardScript>();
			cs.SetDepth(depth);
			depth ++;
		}	
	}

	/// <summary>
	/// Returns the ids of the selected cards in hand order; the list is empty when none are
	/// selected.
	/// </summary>
	public List<int> GetSelectedCard()
	{
		List<int> cardsSelected = new List<int> ();
		foreach(GameObject goCard in mLstCardGo)
		{
			
			CardScript goScript = goCard.GetComponent<CardScript>();
			if(goScript.selected)
			{
				cardsSelected.Add( goScript.cardId );
			}
		}
		return cardsSelected;
	}
	
	/// <summary>
	/// Destroys every card and empties the list without a new layout; DestroyAllCard does the same.
	/// </summary>
	public void ClearCard ()
	{
		for(int i = mLstCardGo.Count - 1; i >= 0 ; i --)
		{
			GameObject goCard = mLstCardGo[i];
			mLstCardGo.Remove(goCard);
			Destroy(goCard);
		}
	}

	/// <summary>
	/// Turns a screen-pixel distance into units of the 640-high view. On a 1080-pixel-high screen,
	/// 10 px becomes 10 * 640 / 1080 ≈ 5.93.
	/// </summary>
	public float AdjustScreenTouchValue(float input) 
	{
		float tempScale = 640f / Screen.height * 1f;
		return input * tempScale;
	}
	public void OnClickCard(GameObject go)
	{
		// Since mode values repeat, this also ignores clicks after SetModeMaubinh, SetModeLieng9p
		// or SetModeCatte.
		if(mMode == MODE_LIENG || mMode == MODE_CATTE)
		return;

		if(mMode == MODE_BACAY)
		{
			Debug.Log("----- Click on card");

			if(GetCardToFlipCallback == null)
				return;

			CardScript cs = GetCardScript(go);

			// A negative cardId means the card is still face down; a card already showing is left
			// as it is.
			if(cs.cardId >= 0)
				return;

			int cardId =  GetCardToFlipCallback();

			if(cardId >= 0)
				cs.FlipToCardId(cardId);
			
			return;
		}

		// In the other modes a click toggles selection between the resting height yStart and the
		// raised height, the same two heights LayoutCardList uses, and then puts the depths back.
		float heightView = 640f;
		
		float scrolledUp = 34.800003f;

		float y = CARD_BOTTOM_PADDING + 116*scale/2;
		float yUp = y + scrolledUp;
		float xUp = yUp - heightView / 2;
		
		float yStart = y - heightView / 2; 
		
		CardScript cardScript = GetCardScript(go);
		cardScript.ToggleSelectCard(yStart, xUp);
		
		CheckCardsDepth();
	}

	// co bai bi lat hay khong
	public bool IsPlayerFlipAll3Cards()
	{
		// Counts the cards whose id is no longer negative, and is always false outside MODE_BACAY.
		if(mMode != MODE_BACAY)
		return false;

		int count = 0;

		foreach(GameObject go in mLstCardGo)
		{
			CardScript cs = GetCardScript(go);

			if(cs.cardId >= 0)
				count ++;
			
		}

		return count >= 3;
	}

	/// <summary>
	/// Reveals face-down cards with the given ids. Ids already showing in the hand are first
	/// removed from the caller's list. Each remaining id then goes to the first card whose cardId
	/// is still negative at that moment. Ids left over when no face-down card remains have no
	/// effect. Example: a hand of [-1,-1,7] with [7,12,30] removes 7, then flips to 12 and 30.
	/// </summary>
	public void FlipCards(List<int> lstCardId)
	{
		List<GameObject> lstGo = mLstCardGo;

		for (int i = lstCardId.Count - 1; i >= 0; i --) {
			
			int cardId = lstCardId[i];

			foreach(GameObject goCard in lstGo)
			{
				
				CardScript goScript = goCard.GetComponent<CardScript>();
				if(goScript.cardId == cardId)
				{
					lstCardId.RemoveAt(i);
					break;
				}
			}
		}
		
		for(int i = 0; i < lstCardId.Count; i ++)
		{
			int cardId = lstCardId[i];
			foreach(GameObject goCard in lstGo)
			{
				
				CardScript goScript = goCard.GetComponent<CardScript>();
				if(goScript.cardId < 0)
				{
					goScript.FlipToCardId(cardId);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Takes a caught card into the hand only when the hand has two cards that can form a group
	/// with it; otherwise it does nothing. Each helper is moved to the front in turn, which
	/// reverses their order. The new card is then inserted before them, so helpers [a,b] give
	/// [new,b,a,...].
	/// </summary>
	public void CatchCard(int cardId, Vector2 pointCard)
	{
		List<int> phomCatch = GetListCardCanMakePhomWithACardId(cardId);
		if(phomCatch == null || phomCatch.Count == 0)
			return;
		
		foreach(int cardIdInPhom in phomCatch)
		{
			GameObject card = FindCardView(cardIdInPhom);
			if(card != null)
			{
				mLstCardGo.Remove(card);
				mLstCardGo.Insert(0, card);
			}
			
		}
		
		Object objCard = Resources.Load ("Card", typeof(Object));
		GameObject go = NGUITools.AddChild (gameObject, (GameObject)objCard);
		UIEventListener.Get (go).onClick = OnClickCard;
		UIEventListener.Get (go).onDrag = OnDragCard;
		UIEventListener.Get (go).onPress = OnPressCard;
		
		CardScript cs = go.GetComponent<CardScript>();
		cs.SetCardId(cardId);
		// The new card starts at the caller's point, and the layout that follows moves it into the
		// row.
		cs.SetPostion(pointCard);
		cs.SetCatched();
		
		
		mLstCardGo.Insert(0, go); //add vao vi tri dau tien
		
		LayoutCardList();
	}

	/// <summary>
	/// Adds the card at the end of the hand, starting at the view centre, then lays out the hand
	/// again.
	/// </summary>
	public void DrawCard(int cardId)
	{
		Object objCard = Resources.Load ("Card", typeof(Object));
		GameObject go = NGUITools.AddChild (gameObject, (GameObject)objCard);
		CardScript cs = go.GetComponent<CardScript>();
		cs.SetCardId(cardId);
		cs.SetPostion(new Vector2(0,0));
		mLstCardGo.Add(go);
		UIEventListener.Get (go).onClick = OnClickCard;
		UIEventListener.Get (go).onDrag = OnDragCard;
		UIEventListener.Get (go).onPress = OnPressCard;
		
		LayoutCardList();
	}
	
	/// <summary>
	/// Returns the first card with this id; (0,0) is also returned when no card matches.
	/// </summary>
	public Vector2 GetCardPostion(int cardId)
	{
		foreach(GameObject go in mLstCardGo)
		{
			CardScript cs = go.GetComponent<CardScript>();
			if(cs.cardId == cardId)
			{
				return cs.GetPostion();
			}
		}
		return new Vector2(0,0);
	}
	
	/// <summary>
	/// Returns the live list, not a copy. XepBai swaps in a new list object, so a reference taken
	/// earlier stops tracking the hand after that.
	/// </summary>
	public List<GameObject> GetListCard()
	{
		return mLstCardGo;
	}
	
	public void DestroyAllCard()
	{
		Debug.Log("===== remove card 6h");
		for(int i = mLstCardGo.Count - 1; i >=0; i--)
		{
			GameObject go = mLstCardGo[i];
			Destroy(go);
			mLstCardGo.Remove(go);
		}
	}
	
	/// <summary>
	/// Destroys every card whose id is in lstCardId, walking from the end so removal skips nothing,
	/// then lays out the hand again.
	/// </summary>
	public void DestroyListCard(List<int> lstCardId)
	{
		Debug.Log("===== remove card 6h");
		for(int i = mLstCardGo.Count - 1; i >=0; i--)
		{
			GameObject go = mLstCardGo[i];
			CardScript cs = go.GetComponent<CardScript>();
			if(lstCardId.Contains(cs.cardId))
			{
				Debug.Log("=========== Remove card: "+cs.cardId);
				Destroy (go);
				mLstCardGo.Remove(go);
			}
		}
		LayoutCardList();
	}
	
	/// <summary>
	/// Marks groups of three or more neighbouring cards in hand order with numbers 1, 2 and 3;
	/// other cards get 0, and any fourth group also gets 0. A run of the same value is tried first,
	/// then a same-color run of consecutive values. Example: [8,9,10,20,24,28] marks 8..10 as group
	/// 1 and 20..28 as group 2.
	/// </summary>
	private void CheckPhom(bool ignoreGameState = false) 
	{
		////remove du lieu truoc
		foreach(GameObject card in mLstCardGo)
		{
			CardScript goScript = card.GetComponent<CardScript>();
			goScript.SetPhom(0);
		}
		
		List<GameObject> lstCard = new List<GameObject>();
		lstCard = mLstCardGo;
		
		int index = 0;
		// The loop stops two cards before the end because a group needs three cards; after a group
		// is marked, i skips past it.
		for (int i = 0, max = lstCard.Count; i < max - 2; i++)
		{
			GameObject goCard = lstCard[i];
			CardScript cardComponent = goCard.GetComponent<CardScript>();
			int cardId = cardComponent.cardId;
			
			int value = cardId / 4;
			
			////kiem tra card tiep theo
			int nextCardNum = 0;
			for (int j = i + 1; j < max; j++)
			{	
				GameObject nextGo = lstCard[j];
				int nextCardId = nextGo.GetComponent<CardScript>().cardId;
				
				int nextCardValue = nextCardId / 4;
				
				if (value == nextCardValue) nextCardNum++;
				else break;
			}
			
			if (nextCardNum >= 2)
			{
				index++;
				
				int pos = 0;
				if (index == 1) pos = 1;
				else if (index == 2) pos = 2;
				else if (index == 3) pos = 3;
				
				for (int z = 0; z <= nextCardNum; z++)
				{
					GameObject nextCard = lstCard[i + z];
					nextCard.GetComponent<CardScript>().SetPhom(pos);
				}
				i += nextCardNum;
			}
			else
			{
				int nextCardPhom = 0;
				// Each span from i to j is tested. The span stops growing at the first card of
				// another color, and it passes only when its sorted values step by exactly 1. The
				// last passing span sets the group length.
				for (int j = i + 2; j < lstCard.Count; j++)
				{
					bool isExit = false;
					List<int> cards = new List<int>();
					int groupColor = cardId % 4;
					
					for (int k = i; k <= j; k++)
					{
						GameObject go = lstCard[k];
						int cardValue = go.GetComponent<CardScript>().cardId;
						
						int color = cardValue % 4;
						
						if (groupColor != color)
						{
							isExit = true;
							break;
						}
						cards.Add(cardValue);
					}
					
					if (isExit) break;
					
					cards.Sort();

					bool isPhom = true;
					for (int z = 0; z < cards.Count - 1; z++)
					{
						int num = cards[z];
						int nextNum = cards[z + 1];
						int phom1 = num / 4;
						int phom2 = nextNum / 4;
						if ((phom2 - phom1) != 1)
						{
							isPhom = false;
							break;
						}
					}
					if (isPhom) nextCardPhom = j - i;

				}
				if (nextCardPhom >= 2)
				{
					index++;
					
					int pos = 0;
					if (index == 1) pos = 1;
					else if (index == 2) pos = 2;
					else if (index == 3) pos = 3;
					
					for (int z = 0; z <= nextCardPhom; z++)
					{
						GameObject nextCard = lstCard[i + z];
						nextCard.GetComponent<CardScript>().SetPhom(pos);
					}
					i += nextCardPhom;
				}
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the hand order. First come the cards of each group in the best grouping, in group
	/// order, selected according to movePhomUp. Then all other cards follow by ascending id and are
	/// unselected. When no grouping exists, the whole hand is simply sorted by id.
	/// </summary>
	public void XepBai(bool movePhomUp)
	{
		List<GameObject> lstGoSelected = new List<GameObject>();
		List<List<int>> lstPhom = GetListPhomTotNhat();
		if(lstPhom != null && lstPhom.Count > 0)
		{
			foreach(List<int> lstCardIdPhom in lstPhom)
			{
				foreach (int cardId in lstCardIdPhom) 
				{
					GameObject goCard = FindCardView(cardId);
					if(goCard != null)
					{
						CardScript goScript = goCard.GetComponent<CardScript>();
						goScript.selected = movePhomUp;
						lstGoSelected.Add(goCard);
					}
				}
			}
		}
		List<int> lstCardIdLe = new List<int>();
		foreach(GameObject card in mLstCardGo)
		{
			CardScript cs = card.GetComponent<CardScript>();
			int cardId = cs.cardId;
			if(!IsListPhomContainsCardId(lstPhom, cardId))
			{
				lstCardIdLe.Add(cardId);
			}
		}
		lstCardIdLe.Sort();
		foreach (int cardId in lstCardIdLe) 
		{
			GameObject goCard = FindCardView(cardId);
			if(goCard != null)
			{
				CardScript goScript = goCard.GetComponent<CardScript>();
				goScript.selected = false;
				lstGoSelected.Add(goCard);
			}
		}
		mLstCardGo = lstGoSelected;
		LayoutCardList(false);
	}
	
	private GameObject FindCardView(int cardId)
	{
		foreach(GameObject card in mLstCardGo)
		{
			CardScript goScript = card.GetComponent<CardScript>();
			if(goScript.cardId == cardId)
			{
				return card;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Returns true when any group holds the id; a null or empty group list gives false.
	/// </summary>
	public bool IsListPhomContainsCardId(List<List<int>> aArrPhom, int cardId)
	{
		if(aArrPhom == null || aArrPhom.Count == 0)
			return false;
		foreach(List<int> lstCardIdPhom in aArrPhom)
		{
			if(lstCardIdPhom.Contains(cardId))
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Finds the grouping of the hand with the lowest PhomCase point. The search must keep every
	/// catched card inside some group. Returns null when no grouping meets that rule. On a tie, the
	/// first case found wins because the test uses a strict less-than.
	/// </summary>
	public List<List<int>> GetListPhomTotNhat()
	{
		List<int> lstCardCatch = new List<int>();
		List<int> lstCardId = new List<int>();
		foreach(GameObject card in mLstCardGo)
		{
			CardScript cs = card.GetComponent<CardScript>();
			lstCardId.Add(cs.cardId);
			if(cs.isCatched)
			{
				lstCardCatch.Add(cs.cardId);
			}
		}
		// LayTatCaPhom only appends, so results from an earlier search must be cleared first.
		mArrPhomCase.Clear();
		List<List<int>> lstPhom = new List<List<int>>();
		LayTatCaPhom(lstCardId, lstCardCatch, lstPhom);
		
		if(mArrPhomCase.Count == 0)
		{
			return null;
		}
		
		int minPoint = 10000;
		List<List<int>> arrPhomToReturn = null;
		
		foreach(PhomCase phomCase in mArrPhomCase)
		{
			if(phomCase.point < minPoint)
			{
				minPoint = phomCase.point;
				arrPhomToReturn = phomCase.arrPhom;
			}
		}
		
		return arrPhomToReturn;
	}
	/// <summary>
	/// Recursive search. Each call either records the grouping so far as a PhomCase, when no group
	/// is left among the remaining cards, or tries every three-card group that contains a remaining
	/// card. Each try recurses on a copy with those cards removed and the group added. The same
	/// grouping is reached through many orders, so cases repeat, and the work grows quickly with
	/// hand size.
	/// </summary>
	private void LayTatCaPhom(List<int> lstCardId, List<int> lstCatchCardId, List<List<int>> lstPhomReturn)
	{
		bool hasPhom = HasPhomOnListCard(lstCardId);
		///neu ko co phom tren danh sach con lai thi luu vao list ket qua
		if(!hasPhom ) 
		{
			bool needBreak = false; ///co vua la` phom vua la` 1 trong 2 quan bo lai ko
			int sum = 0; //luu so con bai la` bai bo lai
			foreach(List<int> phomFindTmp in lstPhomReturn)
			{
				int countTmp = 0;
				foreach(int cardIdBoLai in lstCatchCardId)
				{
					if(phomFindTmp.Contains(cardIdBoLai))
					{
						countTmp ++;
						sum ++;
					}
				}
				// A group holding two catched cards ends the check at once, and that grouping is
				// not recorded.
				if(countTmp > 1)
				{
					needBreak = true;
					break;
				}
			}
			// The groups are disjoint, so sum equals the catched count only when every catched
			// card lies in some group.
			if(!needBreak && sum == lstCatchCardId.Count)
			{
				List<int> newList = CloneListInt(lstCardId);
				PhomCase phomCase = new PhomCase(lstPhomReturn,newList);
				mArrPhomCase.Add(phomCase);
			}
		}

		
		// When hasPhom was false, the tests below find nothing, so the recursion stops at this
		// level.
		for(int i = 0; i < lstCardId.Count; i ++)
		{
			List<List<int>> lstPhom = new List<List<int>> ();
			int card = lstCardId[i];
			//tim phom sanh lon
			if(lstCardId.Contains(card -4) && lstCardId.Contains(card +4))
			{
				List<int> phomSanh = new List<int>();
				phomSanh.Add(card - 4);
				phomSanh.Add(card);
				phomSanh.Add(card + 4);
				lstPhom.Add(phomSanh);
			}
			//tim phom sanh vua quay phai
			if (lstCardId.Contains(card + 4) && lstCardId.Contains(card + 8))
			{
				List<int> phomSanhQPhai = new List<int>();
				phomSanhQPhai.Add(card);
				phomSanhQPhai.Add(card + 4);
				phomSanhQPhai.Add(card + 8);
				lstPhom.Add(phomSanhQPhai);
			}
			//tim phom sanh vua quay trai
			if (lstCardId.Contains(card - 4) && lstCardId.Contains(card - 8))
			{
				List<int> phomSanhQTrai = new List<int>();
				phomSanhQTrai.Add(card - 8);
				phomSanhQTrai.Add(card - 4);
				phomSanhQTrai.Add(card);
				lstPhom.Add(phomSanhQTrai);
			}
			//tim phom heo
			List<int> heo = new List<int>();
			int heoValue = card / 4;
			for(int j = 0; j < lstCardId.Count; j ++)
			{
				if(j == i)
					continue;
				int valueTmp = lstCardId[j]/4;
				if(heoValue == valueTmp)
				{
					heo.Add(lstCardId[j]);
				}
			}
			// Only three-card sets are built. With three other cards of the same value, the two
			// sets are card with heo[0] and heo[1], and card with heo[1] and heo[2].
			if(heo.Count == 2)
			{
				List<int> heoPhom = new List<int>();
				heoPhom.Add(card);
				heoPhom.Add(heo[0]);
				heoPhom.Add(heo[1]);
				lstPhom.Add(heoPhom);
			}
			else if(heo.Count == 3)
			{
				List<int> heoPhom = new List<int>();
				heoPhom.Add(card);
				heoPhom.Add(heo[0]);
				heoPhom.Add(heo[1]);
				lstPhom.Add(heoPhom);
				
				List<int> heoPhom2 = new List<int>();
				heoPhom2.Add(card);
				heoPhom2.Add(heo[1]);
				heoPhom2.Add(heo[2]);
				lstPhom.Add(heoPhom2);
			}
			
			foreach(List<int> phom in lstPhom)
			{
				// CloneListPhom copies only the outer list; the group lists inside are shared
				// between branches.
				List<List<int>> lstPhomTmp = CloneListPhom(lstPhomReturn);
				lstPhomTmp.Add(phom);
				List<int> lstCardClone = CloneListInt(lstCardId);
				foreach(int cardIdPhom in phom)
				{
					lstCardClone.Remove(cardIdPhom);
				}
				LayTatCaPhom(lstCardClone, lstCatchCardId, lstPhomTmp);
			}
		}
	}
	
	/// <summary>
	/// dua ra cac con co the tao phom tu quan bai cardIdCheck
	/// </summary>
	public List<int> GetListCardCanMakePhomWithACardId(int cardIdCheck)
	{
		// Only cards that are not catched may be used as helpers. Each candidate pair is checked
		// in the order same value, two below, two above, then one on each side, and the first pair
		// that passes is returned. Returns null when none passes.
		List<int> lstCardAvail = new List<int>();
		List<int> cardCatched = new List<int>();
		foreach(GameObject card in mLstCardGo)
		{
			CardScript cs = card.GetComponent<CardScript>();
			if(!cs.isCatched)
			{
				lstCardAvail.Add(cs.cardId);
			}
			else
			{
				cardCatched.Add(cs.cardId);
			}
		}
		
		int check = cardIdCheck / 4;
		
		//tim heo
		List<int> cardHeo = new List<int>();
		foreach(int cardId in lstCardAvail)
		{
			int tmpCheck = cardId / 4;
			if(check == tmpCheck)
			{
				cardHeo.Add(cardId);
			}
		}
		if(cardHeo.Count >= 2)
		{
			List<int> lstRemove = CheckListCardCanRemoveFromCardAvail(cardHeo, lstCardAvail, cardCatched);
			
			if(lstRemove.Count >= 2)
			{
				// With three same-value helpers, the first is dropped so exactly two are returned.
				if(lstRemove.Count == 3)
					lstRemove.RemoveAt(0);
				return lstRemove;
			}
		}
		//tim sanh sau
		if(lstCardAvail.Contains(cardIdCheck - 4) && lstCardAvail.Contains(cardIdCheck - 8))
		{
			List<int> cardSanhSau = new List<int>();
			cardSanhSau.Add(cardIdCheck - 4);
			cardSanhSau.Add(cardIdCheck - 8);
			List<int> lstRemove = CheckListCardCanRemoveFromCardAvail(cardSanhSau, lstCardAvail, cardCatched);
			if(lstRemove.Count >= 2)
			{
				return lstRemove;
			}
		}
		//tim sanh lon
		if(lstCardAvail.Contains(cardIdCheck + 4) && lstCardAvail.Contains(cardIdCheck + 8))
		{
			List<int> cardSanhLon = new List<int>();
			cardSanhLon.Add(cardIdCheck + 4);
			cardSanhLon.Add(cardIdCheck + 8);
			List<int> lstRemove = CheckListCardCanRemoveFromCardAvail(cardSanhLon, lstCardAvail, cardCatched);
			if(lstRemove.Count >= 2)
			{
				return lstRemove;
			}
		}
		//tim sanh vaff 
		if(lstCardAvail.Contains(cardIdCheck - 4) && lstCardAvail.Contains(cardIdCheck + 4))
		{
			List<int> cardSanhVay = new List<int>();
			cardSanhVay.Add(cardIdCheck - 4);
			cardSanhVay.Add(cardIdCheck + 4);
			List<int> lstRemove = CheckListCardCanRemoveFromCardAvail(cardSanhVay, lstCardAvail, cardCatched);
			if(lstRemove.Count >= 2)
			{
				return lstRemove;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Keeps only those candidates whose single removal from the available cards still lets every
	/// catched card form a group. Each card is tested alone, not together with the others. The
	/// passed list is changed in place and returned; with no catched cards, nothing is removed.
	/// </summary>
	private List<int> CheckListCardCanRemoveFromCardAvail(List<int> lstCardNeedRemove, List<int> lstCardAvail, List<int> lstCardCatched)
	{
		for(int i = lstCardNeedRemove.Count - 1; i >= 0 ; i --)
		{
			int cardId = lstCardNeedRemove[i];
			List<int> lstCardAvailTmp = CloneListInt(lstCardAvail);
			lstCardAvailTmp.Remove(cardId);
			if(!IsArrayCardCanMakePhomWithArray(lstCardCatched, lstCardAvailTmp))
			{
				lstCardNeedRemove.RemoveAt(i);
			}
		}
		
		return lstCardNeedRemove;
	}
	
	private  List<int> CloneListInt(List<int> lstInput)
	{
		return new List<int> (lstInput);
	}
	
	private List<List<int>> CloneListPhom(List<List<int>> lstInput)
	{
		return new List<List<int>> (lstInput);
	}
	
	/// <summary>
	/// True when any one card can form a group with the rest of the list.
	/// </summary>
	private bool HasPhomOnListCard(List<int> arrCardId)
	{
		foreach (int cardCheck in arrCardId) 
		{
			List<int> lstTmp1 = new List<int> { cardCheck };
			
			List<int> lstTemp2 = CloneListInt(arrCardId);
			lstTemp2.Remove(cardCheck);
			
			bool hasPhom = IsArrayCardCanMakePhomWithArray(lstTmp1,  lstTemp2);
			if(hasPhom) return true;
		}
		return false;
	}
	
	/// <summary>
	/// True only when every card in lstCardCheck has, within lstCardAvail, two cards of the same
	/// value, two below, two above, or one on each side; an empty lstCardCheck gives true.
	/// </summary>
	private bool IsArrayCardCanMakePhomWithArray(List<int> lstCardCheck, List<int> lstCardAvail)
	{
		foreach (int cardCheck in lstCardCheck) 
		{
			
			int check = cardCheck / 4;
			
			//tim heo
			int countHeo = 0;
			foreach(int cardId in lstCardAvail)
			{
				int tmpCheck = cardId / 4;
				if(check == tmpCheck)
				{
					countHeo ++;
				}
			}
			if(countHeo >= 2)
			{
				continue;
			}
			//tim sanh sau
			if(lstCardAvail.Contains(cardCheck - 4) && lstCardAvail.Contains(cardCheck - 8))
			{
				continue;
			}
			//tim sanh lon
			if(lstCardAvail.Contains(cardCheck + 4) && lstCardAvail.Contains(cardCheck + 8))
			{
				continue;
			}
			//tim sanh vaff 
			if(lstCardAvail.Contains(cardCheck - 4) && lstCardAvail.Contains(cardCheck + 4))
			{
				continue;
			}
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Moves the card under the pointer by the converted delta. It raises the first other card
	/// whose rect overlaps the dragged one, to show where the drag would drop, and lowers the card
	/// raised before. When nothing overlaps, the raised card drops back and the marker returns to
	/// -1.
	/// </summary>
	public void OnDragCard(GameObject go, Vector2 delta)
	{
		if(mMode == MODE_BACAY || mMode == MODE_LIENG || mMode == MODE_CATTE)
		return;


		float heightView = 640f;

		float scrolledUp = 34.800003f;

		float y = CARD_BOTTOM_PADDING + 116*scale/2;
		float yUp = y + scrolledUp;
		float xUp = yUp - heightView / 2;
		
		float yStart = y - heightView / 2; 
		
		Vector3 pos = go.transform.localPosition;
		// Touch deltas are in screen pixels, while localPosition uses the 640-high view units.
		go.transform.localPosition = new Vector2(pos.x+ AdjustScreenTouchValue(delta.x), pos.y + AdjustScreenTouchValue(delta.y));
		onDragCard = true;
		CardScript cardScript = GetCardScript(go);
		Rect rc = cardScript.GetCardRect();
		bool onCard = false;
		foreach(GameObject card in mLstCardGo)
		{
			CardScript card1 = GetCardScript(card);
			if(cardScript.cardId == card1.cardId)
				continue;
			Rect cardRect = card1.GetCardRect();
			if(rc.Overlaps(cardRect))
			{
				///neu la con cu
				if(cardIdOverlap != card1.cardId)
				{
					//reset lai con cu
					if(cardIdOverlap >= 0)
					{
						//reset lai con cu
						CardScript old = GetCardScript(cardIdOverlap);
						if(old != null) old.MoveTo(new Vector2(old.GetCardRect().x, yStart));
					}
					//tinh lai con moi
					cardIdOverlap = card1.cardId;
					card1.MoveTo(new Vector2(card1.GetCardRect().x, xUp));
				}
				onCard = true;
				break;
			}
		}
		
		///reset lai con cu
		if(!onCard && cardIdOverlap >= 0)
		{
			CardScript old = GetCardScript(cardIdOverlap);
			old.MoveTo(new Vector2(old.GetCardRect().x, yStart));
			cardIdOverlap = -1;
		}
	}
	
	/// <summary>
	/// Returns the first card with this id, or null.
	/// </summary>
	public CardScript GetCardScript(int cardId)
	{
		foreach(GameObject card in mLstCardGo)
		{
			CardScript cs = GetCardScript(card);
			if(cardId == cs.cardId)
				return cs;
		}
		return null;
	}
	
	public CardScript GetCardScript(GameObject go)
	{
		return go.GetComponent<CardScript>();
	}
	
	/// <summary>
	/// Drops the dragged card right after the card it overlaps. For [A,B,C,D] with A dragged over
	/// C, removing A gives [B,C,D] and A is inserted at index 2, giving [B,C,A,D]. When the
	/// overlapped id is not found, index stays 0 and the card goes to position 1. The layout then
	/// moves every card back into the row.
	/// </summary>
	public void OnDragCardEnd(GameObject go)
	{
		if(mMode == MODE_BACAY)
		return;

		if(cardIdOverlap >= 0)
		{			
			mLstCardGo.Remove(go);
			int index = 0;
			for(int i = 0; i < mLstCardGo.Count; i ++)
			{
				GameObject tmp = mLstCardGo[i];
				int idTmp = GetCardScript(tmp).cardId;
				Debug.Log ("======= card press id "+idTmp);
				Debug.Log ("======= cardIdOverlap press id "+cardIdOverlap);
				if(idTmp == cardIdOverlap)
				{
					index = i;
					break;
				}
			}
			mLstCardGo.Insert(index+1, go);
			cardIdOverlap = -1;
		}
		
		LayoutCardList();
	}
	
	/// <summary>
	/// On press the card is brought to top depth. On release after a drag, the drop is completed.
	/// In MODE_CATTE a press also keeps a single raised card: pressing another card lowers the last
	/// one, and pressing the same card toggles it.
	/// </summary>
	public void OnPressCard(GameObject go, bool press)
	{
		if(mMode == MODE_BACAY)
		return;

		if(press)
		{
			CardScript cs = go.GetComponent<CardScript>();
			cs.SetDepth(DEPTH_TOP_MOST);
			
			if(mMode == MODE_CATTE)
			{
				float y = 34.800003f;
				float currentY = go.transform.localPosition.y;

				// UnityEngine.Object converts to false when the reference is null or the object
				// has been destroyed, so a destroyed last card counts as none.
				if(goLast)
				{
					if(go != goLast)
					{
						CardScript csLast = goLast.GetComponent<CardScript>();
						// The last card is moved to the pressed card's current y, not to its own
						// resting height.
						csLast.SetSelectedCard(currentY);
						csLast.selected = false;

						float position = currentY + y;
						cs.SetSelectedCard(position);
						cs.selected = true;
					}
					else
					{
						if(cs.selected)
						{
							float position = currentY - y;
							cs.SetSelectedCard(position);
							cs.selected = false;
						}
						else
						{
							float position = currentY + y;
							cs.SetSelectedCard(position);
							cs.selected = true;
						}
					}
					
				}
				else
				{
					float position = currentY + y;
					cs.SetSelectedCard(position);
					cs.selected = true;
				}
				goLast = go;
			}
			
		}
		
		// Only a release that follows OnDragCard ends a drag; a press, or a release without a
		// drag, skips this.
		if(onDragCard && !press)
		{
			onDragCard = false;
			OnDragCardEnd(go);
		}
	}
}
