using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The phom table, keyed by client seat (6 is the local player, then 3, 0 and 9): each seat's
/// dropped cards, the cards known in its hand (caught cards, or the whole hand after the game)
/// and the melds it laid down. Rows run from the seat toward the middle of the table.
/// </summary>
public class PhomDeck : GambDeck {
	private const float CARD_SCALE = 0.5f;
	private const float CARD_STEP = 22f;
	private const float ROW_GAP = 35f;

	private const int ROW_DROP = 0;
	private const int ROW_HAND = 1;
	private const int ROW_PHOM = 2;

	private static readonly int[] SEATS = { 6, 3, 0, 9 };

	public delegate Vector2 Get6hCardPostionDelegate(int cardId);
	public Get6hCardPostionDelegate Get6hCardPostion;

	public delegate void DestroyListCard6hDelegate(List<int> lstCardId);
	public DestroyListCard6hDelegate DestroyListCard6h;

	/// <summary>
	/// The other seats' melds as card ids, rebuilt whenever a meld changes. The hand panel sorts
	/// and reorders it when it suggests cards to send.
	/// </summary>
	public List<List<int>> mLstPhomOfPartner = new List<List<int>>();

	private Hashtable htbOffHand = new Hashtable();
	private Hashtable htbOnHand = new Hashtable();
	private Hashtable htbPhom = new Hashtable();

	public void SetPlayerOffHandCard(int clientPos, List<int> lstCardId) {
		List<GameObject> lstCard = GetCardList(htbOffHand, clientPos);
		DestroyCards(lstCard);
		foreach (int cardId in lstCardId) {
			lstCard.Add(CreateCard(cardId, GetAvatarScreenPointFromClientPos(clientPos)));
		}
		LayoutSeat(clientPos);
	}

	/// <summary>
	/// Shows the seat's hand face up. Cards it caught before keep their caught mark.
	/// </summary>
	public void SetPlayerOnHandCard(int clientPos, List<int> lstCardId) {
		List<GameObject> lstCard = GetCardList(htbOnHand, clientPos);
		List<int> lstCatched = new List<int>();
		foreach (GameObject go in lstCard) {
			CardScript cs = go.GetComponent<CardScript>();
			if (cs.isCatched) {
				lstCatched.Add(cs.cardId);
			}
		}
		DestroyCards(lstCard);
		foreach (int cardId in lstCardId) {
			GameObject goCard = CreateCard(cardId, GetAvatarScreenPointFromClientPos(clientPos));
			if (lstCatched.Contains(cardId)) {
				goCard.GetComponent<CardScript>().SetCatched();
			}
			lstCard.Add(goCard);
		}
		LayoutSeat(clientPos);
	}

	public void SetPlayerCatchedCard(int clientPos, List<int> lstCardId) {
		List<GameObject> lstCard = GetCardList(htbOnHand, clientPos);
		DestroyCards(lstCard);
		foreach (int cardId in lstCardId) {
			GameObject goCard = CreateCard(cardId, GetAvatarScreenPointFromClientPos(clientPos));
			goCard.GetComponent<CardScript>().SetCatched();
			lstCard.Add(goCard);
		}
		LayoutSeat(clientPos);
	}

	/// <summary>
	/// Adds the melds to the seat. A caught card shown in the seat's hand row moves into its meld;
	/// the other cards come from the avatar.
	/// </summary>
	public void PlayerHaPhom(int clientPos, List<List<int>> lstPhom) {
		List<GameObject> lstHand = GetCardList(htbOnHand, clientPos);
		foreach (List<int> phom in lstPhom) {
			List<GameObject> lstCard = new List<GameObject>();
			foreach (int cardId in phom) {
				GameObject goCard = TakeCard(lstHand, cardId);
				if (goCard == null) {
					goCard = CreateCard(cardId, GetAvatarScreenPointFromClientPos(clientPos));
				}
				lstCard.Add(goCard);
			}
			GetPhomList(clientPos).Add(lstCard);
		}
		UpdatePhomOfPartner();
		LayoutSeat(clientPos);
	}

	/// <summary>
	/// My melds: each card starts where it sits in my hand, and the hand panel then drops them.
	/// </summary>
	public void Player6hHaPhom(List<List<int>> lstPhom) {
		List<int> lstAllCard = new List<int>();
		foreach (List<int> phom in lstPhom) {
			List<GameObject> lstCard = new List<GameObject>();
			foreach (int cardId in phom) {
				lstCard.Add(CreateCard(cardId, GetStartPoint(6, cardId)));
				lstAllCard.Add(cardId);
			}
			GetPhomList(6).Add(lstCard);
		}
		if (DestroyListCard6h != null) {
			DestroyListCard6h(lstAllCard);
		}
		LayoutSeat(6);
	}

	public void PlayerDropCard(int clientPos, int cardId) {
		GameObject goCard = CreateCard(cardId, GetStartPoint(clientPos, cardId));
		if (clientPos == 6 && DestroyListCard6h != null) {
			DestroyListCard6h(new List<int> { cardId });
		}
		GetCardList(htbOffHand, clientPos).Add(goCard);
		LayoutSeat(clientPos);
	}

	/// <summary>
	/// Another seat draws: a card back moves from the middle to its avatar and is then destroyed.
	/// </summary>
	public void PlayerDrawCard(int clientPos) {
		GameObject goCard = CreateCard(-1, new Vector2(0, 0));
		goCard.GetComponent<CardScript>().MoveTo(GetAvatarScreenPointFromClientPos(clientPos), true);
	}

	/// <summary>
	/// The seat whose dropped cards hold this card, or -1.
	/// </summary>
	public int FindPosOfPlayerHasDropCard(int cardId) {
		foreach (int clientPos in SEATS) {
			foreach (GameObject go in GetCardList(htbOffHand, clientPos)) {
				if (go.GetComponent<CardScript>().cardId == cardId) {
					return clientPos;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// The caught card leaves the dropper's row and joins the catcher's hand row, marked caught.
	/// </summary>
	public void PlayerCatchedCard(int catchPos, int dropPos, int cardId) {
		GameObject goCard = TakeCard(GetCardList(htbOffHand, dropPos), cardId);
		if (goCard == null) {
			goCard = CreateCard(cardId, GetAvatarScreenPointFromClientPos(dropPos));
		}
		goCard.GetComponent<CardScript>().SetCatched();
		GetCardList(htbOnHand, catchPos).Add(goCard);
		LayoutSeat(dropPos);
		LayoutSeat(catchPos);
	}

	/// <summary>
	/// Takes the card off the seat's dropped row and returns where it was, so my hand can catch it
	/// from there. A card not found gives the seat's avatar point.
	/// </summary>
	public Vector2 RemoveOffHandCard(int clientPos, int cardId) {
		GameObject goCard = TakeCard(GetCardList(htbOffHand, clientPos), cardId);
		if (goCard == null) {
			return GetAvatarScreenPointFromClientPos(clientPos);
		}
		Vector2 pos = goCard.GetComponent<CardScript>().GetPostion();
		Destroy(goCard);
		LayoutSeat(clientPos);
		return pos;
	}

	/// <summary>
	/// After a catch a dropped card passes from one seat's row to another's, so the rows stay even.
	/// </summary>
	public void ChuyenCard(int cardId, int fromPos, int toPos) {
		GameObject goCard = TakeCard(GetCardList(htbOffHand, fromPos), cardId);
		if (goCard == null) {
			goCard = CreateCard(cardId, GetAvatarScreenPointFromClientPos(fromPos));
		}
		GetCardList(htbOffHand, toPos).Add(goCard);
		LayoutSeat(fromPos);
		LayoutSeat(toPos);
	}

	public bool IsPlayerAtPosHasHaPhom(int clientPos) {
		return GetPhomList(clientPos).Count > 0;
	}

	/// <summary>
	/// Sends cards from one seat to the melds of another. Each card joins the meld it extends: a
	/// set of its rank, or a run of its suit one rank (4 ids) past either end. Passes repeat so a
	/// card two ranks out lands after the one between. A card no meld takes still goes to the seat,
	/// in a group of its own, as the server has accepted it.
	/// </summary>
	public void PlayerGuiCard(int fromPos, int toPos, List<int> lstCardId) {
		List<List<GameObject>> lstPhom = GetPhomList(toPos);
		List<int> lstLeft = new List<int>(lstCardId);
		bool placed = true;
		while (lstLeft.Count > 0 && placed) {
			placed = false;
			for (int i = lstLeft.Count - 1; i >= 0; i--) {
				List<GameObject> phom = FindPhomToSend(lstPhom, lstLeft[i]);
				if (phom != null) {
					phom.Add(CreateCard(lstLeft[i], GetStartPoint(fromPos, lstLeft[i])));
					lstLeft.RemoveAt(i);
					placed = true;
				}
			}
		}
		if (lstLeft.Count > 0) {
			List<GameObject> lstCard = new List<GameObject>();
			foreach (int cardId in lstLeft) {
				lstCard.Add(CreateCard(cardId, GetStartPoint(fromPos, cardId)));
			}
			lstPhom.Add(lstCard);
		}
		if (fromPos == 6 && DestroyListCard6h != null) {
			DestroyListCard6h(lstCardId);
		}
		UpdatePhomOfPartner();
		LayoutSeat(toPos);
	}

	public void Reset() {
		foreach (int clientPos in SEATS) {
			DestroyCards(GetCardList(htbOffHand, clientPos));
			DestroyCards(GetCardList(htbOnHand, clientPos));
			foreach (List<GameObject> phom in GetPhomList(clientPos)) {
				DestroyCards(phom);
			}
		}
		htbOffHand.Clear();
		htbOnHand.Clear();
		htbPhom.Clear();
		mLstPhomOfPartner.Clear();
	}

	private List<GameObject> FindPhomToSend(List<List<GameObject>> lstPhom, int cardId) {
		foreach (List<GameObject> phom in lstPhom) {
			List<int> lstId = GetCardIds(phom);
			lstId.Sort();
			int first = lstId[0];
			int last = lstId[lstId.Count - 1];
			if (first / 4 == last / 4) {
				if (cardId / 4 == first / 4) {
					return phom;
				}
			} else if (cardId == first - 4 || cardId == last + 4) {
				return phom;
			}
		}
		return null;
	}

	private void UpdatePhomOfPartner() {
		mLstPhomOfPartner.Clear();
		foreach (int clientPos in SEATS) {
			if (clientPos == 6) {
				continue;
			}
			foreach (List<GameObject> phom in GetPhomList(clientPos)) {
				mLstPhomOfPartner.Add(GetCardIds(phom));
			}
		}
	}

	/// <summary>
	/// My cards start at their place in my hand; other seats' cards start at their avatar.
	/// </summary>
	private Vector2 GetStartPoint(int clientPos, int cardId) {
		if (clientPos == 6 && Get6hCardPostion != null) {
			return Get6hCardPostion(cardId);
		}
		return GetAvatarScreenPointFromClientPos(clientPos);
	}

	/// <summary>
	/// Centre of a row of the seat: row 0 holds dropped cards, row 1 the hand, row 2 on the melds.
	/// My rows rise from above my hand; the others start beside their avatar.
	/// </summary>
	private Vector2 GetRowPoint(int clientPos, int row) {
		Vector2 posAvatar = GetAvatarScreenPointFromClientPos(clientPos);
		float step = row * ROW_GAP;
		switch (clientPos) {
			case 6:
				return new Vector2(0, -90 + step);
			case 0:
				return new Vector2(posAvatar.x, posAvatar.y - 100 - step);
			case 3:
				return new Vector2(posAvatar.x - 190, posAvatar.y + 50 - step);
			case 9:
				return new Vector2(posAvatar.x + 190, posAvatar.y + 50 - step);
		}
		return posAvatar;
	}

	private void LayoutSeat(int clientPos) {
		LayoutRow(GetCardList(htbOffHand, clientPos), GetRowPoint(clientPos, ROW_DROP), 0);
		LayoutRow(GetCardList(htbOnHand, clientPos), GetRowPoint(clientPos, ROW_HAND), 20);
		List<List<GameObject>> lstPhom = GetPhomList(clientPos);
		for (int i = 0; i < lstPhom.Count; i++) {
			LayoutRow(lstPhom[i], GetRowPoint(clientPos, ROW_PHOM + i), 40 + i * 10);
		}
	}

	private void LayoutRow(List<GameObject> lstCard, Vector2 centre, int depth) {
		float x = centre.x - (lstCard.Count - 1) * CARD_STEP / 2;
		foreach (GameObject go in lstCard) {
			CardScript cs = go.GetComponent<CardScript>();
			cs.MoveTo(new Vector2(x, centre.y));
			cs.SetDepth(depth);
			x += CARD_STEP;
			depth++;
		}
	}

	private GameObject CreateCard(int cardId, Vector2 posStart) {
		Object loadCard = Resources.Load("Card", typeof(Object));
		GameObject goCard = NGUITools.AddChild(gameObject, (GameObject)loadCard);
		CardScript cs = goCard.GetComponent<CardScript>();
		cs.SetPostion(posStart);
		cs.SetCardId(cardId);
		cs.SetScale(CARD_SCALE);
		return goCard;
	}

	private GameObject TakeCard(List<GameObject> lstCard, int cardId) {
		foreach (GameObject go in lstCard) {
			if (go.GetComponent<CardScript>().cardId == cardId) {
				lstCard.Remove(go);
				return go;
			}
		}
		return null;
	}

	private void DestroyCards(List<GameObject> lstCard) {
		foreach (GameObject go in lstCard) {
			Destroy(go);
		}
		lstCard.Clear();
	}

	private List<int> GetCardIds(List<GameObject> lstCard) {
		List<int> lstId = new List<int>();
		foreach (GameObject go in lstCard) {
			lstId.Add(go.GetComponent<CardScript>().cardId);
		}
		return lstId;
	}

	private static List<GameObject> GetCardList(Hashtable htb, int clientPos) {
		List<GameObject> lstCard = (List<GameObject>)htb[clientPos];
		if (lstCard == null) {
			lstCard = new List<GameObject>();
			htb[clientPos] = lstCard;
		}
		return lstCard;
	}

	private List<List<GameObject>> GetPhomList(int clientPos) {
		List<List<GameObject>> lstPhom = (List<List<GameObject>>)htbPhom[clientPos];
		if (lstPhom == null) {
			lstPhom = new List<List<GameObject>>();
			htbPhom[clientPos] = lstPhom;
		}
		return lstPhom;
	}
}
