/*
 * Ranks a poker hand from card ids read as rank*4+suit, so id/4 is the rank and id%4 the suit, and
 * holds per-seat poker state. findMaxType is the entry point: it lifts rank-0 cards to rank 13 by
 * adding 52, sorts the cards ascending and runs each find helper on that sorted list. It returns
 * the best category as a list that starts with a PokerData type code followed by the chosen card
 * ids. The helpers depend on the sorted order to find equal ranks next to each other and to read
 * the highest cards from the end.
 */
using UnityEngine;
using System.Collections.Generic;

public class PokerData
{
	//status
	public static int STATUS_WAIT = 1;
	public static int STATUS_PLAYING = 2;
	public static int STATUS_FOLDED = 3;
	
	//value
	public static int HIGHT_CARDS = 0;
	public static int PAIR = 1; 
	public static int TWO_PAIR = 2; 
	public static int THREE_OF_A_KIND = 3; 
	public static int STRAIGHT = 4; 
	public static int FLUSH = 5;
	public static int FULL_HOUSE = 6; 
	public static int FOUR_OF_A_KIND = 7; 
	public static int FLUSH_STRAIGHT = 8; 
	public static int ROYAL_FLUSH = 9; 
	
	public int Position = -1;
	public int Cash;
	public int RoundBet;
	public int RaiseTimes;
	public int Bet;
	public int CardType;
	public List<int> HighCards;
	public List<int> HandCards;
	public int FoldStatus;
	
	//New Game
	public PokerData ()
	{
		Position = -1;
		Cash = 0;
		RoundBet = 0;
		RaiseTimes = 0;
		Bet = 0;
		FoldStatus = 0;
		CardType = -1;
		HighCards = new List<int> ();
		HandCards = new List<int> ();
	}
	
	//Nguyen bo thi 1 o dau =,=
	public static List<int> findPair (List<int> cards)
	{
		// Compares every index pair, so sorted input is not needed. Three cards of one rank give
		// three overlapping pairs, which is six entries. Returns null for fewer than two cards or
		// when nothing matches.
		List<int> pair = new List<int> ();
		if (cards.Count < 2)
			return null;
		for (int i = 0; i < cards.Count - 1; i++) {
			for (int j = i + 1; j < cards.Count; j++) {
				if (cards [i] / 4 == cards [j] / 4) {
					pair.Add (cards [i]);
					pair.Add (cards [j]);
				}
			}
		}
		
		if (pair.Count > 0)
			return pair;
		else
			return null;
	}
	
	//Ok
	public static List<int> findThreeOfKind (List<int> cards)
	{
		List<int> three = new List<int> ();
		if (cards.Count < 3)
			return null;
		// With sorted input, equal ranks at positions i and i+2 mean three equal ranks in a row;
		// the first match, which is the lowest triple, is returned.
		for (int i = 0; i < cards.Count - 2; i++) {
			if (cards [i] / 4 == cards [i + 2] / 4) {
				three.Add (cards [i]);
				three.Add (cards [i + 1]);
				three.Add (cards [i + 2]);
				return three;
			}
		}
		return null;
	}
	
	//ok
	public static List<int> findFourOfKind (List<int> cards)
	{
		List<int> four = new List<int> ();
		if (cards.Count < 4)
			return null;
		// Uses the same scan as findThreeOfKind but compares cards three places apart.
		for (int i = 0; i < cards.Count - 3; i++) {
			if (cards [i] / 4 == cards [i + 3] / 4) {
				four.Add (cards [i]);
				four.Add (cards [i + 1]);
				four.Add (cards [i + 2]);
				four.Add (cards [i + 3]);
				return four;
			}
		}
		return null;
	}
	
	// ok 
	public static List<int> findMaxFlush (List<int> cards)
	{
		// Buckets cards by suit (id%4) and keeps the largest bucket, taking the first one on a
		// tie. It returns the bucket only when it holds at least five cards; the bucket keeps the
		// input order and may hold more than five.
		List<int>[] suits = new List<int>[4];
		for (int i = 0; i < 4; i++)
			suits [i] = new List<int> ();
		
		// phan thanh manh
		for (int i = 0; i < cards.Count; i++) {
			int temp = cards [i];
			suits [temp % 4].Add (temp);
		}
		
		int maxLength = -1, maxIndex = -1;
		for (int i = 0; i < 4; i++) {
			if (maxLength < suits [i].Count) {
				maxIndex = i;
				maxLength = suits [i].Count;
			}
		}
		
		if (maxLength >= 0 && suits [maxIndex].Count >= 5)
			return suits [maxIndex];
		else
			return null;
	}
	
	//ok
	public static List<int> findFullHouse (List<int> cards)
	{
		// gia su dang ki
		// step1: tim 3 la
		List<int> desc = new List<int> (cards);
		// Searching the reversed list makes findThreeOfKind return the highest triple; reversing
		// that triple restores ascending order.
		desc.Reverse ();
		List<int> three = findThreeOfKind (desc);
		if (three == null)
			return null;
		three.Reverse ();
		
		// step2: tim pair
		List<int> temp = new List<int> (cards);
		// Removes each triple card once from a copy, so the pair must come from the other cards.
		for (int i = 0; i < three.Count; i++) {
			for (int j = 0; j < temp.Count; j++) {
				if (temp [j] == three [i]) {
					temp.RemoveAt (j);
					break;
				}
					
			}
		}
		
		List<int> pair = findPair (temp);
		if (pair != null) {
			// For sorted input, the last two entries findPair records are the highest-ranked pair.
			// They go in front of the triple, giving five cards.
			three.Insert (0, pair [pair.Count - 2]);
			three.Insert (0, pair [pair.Count - 1]);
			return three;
		} else
			return null;
		
	}
	
	//ok
	public static List<int> findStraight (List<int> cards)
	{
		int i = 0;
		// A null list gives null, so findMaxType can pass the result of findMaxFlush straight in.
		if (cards == null)
			return null;
		
		List<int> temp = new List<int> (cards);
		
		// remove => doi 
		while (i < temp.Count - 1) {
			if (temp [i] / 4 == temp [i + 1] / 4)
				temp.RemoveAt (i + 1);
			else
				i++;
		}
		
		List<int> newList = new List<int> (temp);
		
		// convert => xu ly
		i = 0;
		// A second view maps rank-13 cards back to rank 0 and re-sorts, so a run such as ranks
		// 0,1,2,3,4 can be found with the top rank playing low.
		for (; i < newList.Count; i++) {
			if (newList [i] / 4 == 13)
				newList [i] = newList [i] - 52;
		}
		newList.Sort ();
		//--------------------------
		
		if (temp.Count >= 5) {
			// Scans windows of five from the top down, so the highest straight wins. Five distinct
			// ascending ranks form a run exactly when the last is four above the first, e.g. ranks
			// 5 to 9. Each window is checked in temp first, then in newList.
			i = temp.Count - 5;
			for (; i >= 0; i--) {
				if (temp [i] / 4 == temp [i + 4] / 4 - 4) {
					return new List<int> (temp.GetRange (i, 5));
				} else if (newList [i] / 4 == newList [i + 4] / 4 - 4) {
					return new List<int> (newList.GetRange (i, 5));
				}
			}
		}
		return null;
	}
	
	public static List<int> findFlushStraight (List<int> cards)
	{
		// Looks for a straight only among the cards of the largest suit; a null flush passes
		// through findStraight as null.
		List<int> flush = findMaxFlush (cards);
		List<int> straight = findStraight (flush);
		
		if (straight != null)
			return straight;
		else
			return null;
	}
	
	//ok
	public static List<int> findMaxType (List<int> Cards)
	{
		List<int> result;
		List<int> cards = new List<int> (Cards);
		// Adding 52 moves rank-0 cards to rank 13 while keeping the suit, so they sort and compare
		// as the highest rank. The work is done on a copy, so the caller's list is untouched.
		for (int i = 0; i < cards.Count; i++)
			if (cards [i] / 4 == 0)
				cards [i] = cards [i] + 52;
		cards.Sort ();
		
		// Every candidate is computed up front; the if-chain below returns the first match, going
		// from strongest to weakest.
		List<int> flush = findMaxFlush (cards);
		List<int> fullhouse = findFullHouse (cards);
		List<int> straight = findStraight (cards);
		// Gives the same result as findFlushStraight, reusing the flush already found.
		List<int> flushstraight = findStraight (flush);
		List<int> fourofkind = findFourOfKind (cards);
		List<int> threeofkind = findThreeOfKind (cards);
		List<int> pair = findPair (cards);
		
		if (flushstraight != null) {
			// A straight flush whose top card, result[4], has rank 13 is labelled ROYAL_FLUSH.
			result = new List<int> (flushstraight);
			
			// check royal
			if (result[4] / 4 == 13)
				result.Insert (0, ROYAL_FLUSH);
			else
				result.Insert (0, FLUSH_STRAIGHT);
			
			//tra ve
			List<int> temp = new List<int> ();
			for (int i = 0; i < result.Count; i++) {
				// The %52 maps lifted ids 52 to 55 back to 0 to 3 and leaves the type code
				// unchanged, since it is always below 52; every branch ends this way.
				temp.Add (result [i] % 52);
			}
			return temp;
		}
		
		if (fourofkind != null) {
			result = new List<int> (fourofkind);
			// add kicker
			for (int i = cards.Count - 1; i >= 0; i--) {
				if (!fourofkind.Contains (cards [i])) {
					result.Insert (0, cards [i]);
					break;
				}
			}
			result.Insert (0, FOUR_OF_A_KIND);
			List<int> temp = new List<int> ();
			for (int i = 0; i < result.Count; i++) {
				temp.Add (result [i] % 52);
			}
			return temp;
		}
		
		if (fullhouse != null) {
			result = new List<int> (fullhouse);
			result.Insert (0, FULL_HOUSE);
			List<int> temp = new List<int> ();
			for (int i = 0; i < result.Count; i++) {
				temp.Add (result [i] % 52);
			}
			return temp;
		}
		
		if (flush != null) {
			result = new List<int> ();
			// Takes the last five flush cards, which are the highest because the list is
			// ascending.
			for (int i = flush.Count - 5; i < flush.Count; i++) {
				result.Add (flush [i]);
			}
			
			result.Insert (0, FLUSH);
			List<int> temp = new List<int> ();
			for (int i = 0; i < result.Count; i++) {
				temp.Add (result [i] % 52);
			}
			return temp;
		}
		
		if (straight != null) {
			result = new List<int> (straight);
			result.Insert (0, STRAIGHT);
			List<int> temp = new List<int> ();
			for (int i = 0; i < result.Count; i++) {
				temp.Add (result [i] % 52);
			}
			return temp;
		}
		
		if (threeofkind != null) {
			result = new List<int> (threeofkind);
			// add kicker
			for (int i = cards.Count - 1; i >= 0; i--) {
				if (!threeofkind.Contains (cards [i])) {
					result.Insert (0, cards [i]);
					if (result.Count == 5)
						break;
				}
			}
			
			result.Insert (0, THREE_OF_A_KIND);
			List<int> temp = new List<int> ();
			for (int i = 0; i < result.Count; i++) {
				temp.Add (result [i] % 52);
			}
			return temp;
		}
		
		if (pair != null) {
			// Keeps the last four entries, which are the two highest pairs for sorted input. Any
			// triple was taken by earlier branches, so the pairs here do not overlap.
			if (pair.Count > 4)
				pair = new List<int> (pair.GetRange (pair.Count - 4, 4));
			result = new List<int> (pair);
			// Fills with the highest other cards up to five: three kickers after one pair, one
			// after two pairs.
			for (int i = cards.Count - 1; i >= 0; i--) {
				if (!pair.Contains (cards [i])) {
					result.Insert (0, cards [i]);
					if (result.Count == 5)
						break;
				}
			}
			
			// Two entries mean one pair; four mean two pairs.
			if (pair.Count == 2) {
				result.Insert (0, PAIR);
				List<int> temp = new List<int> ();
				for (int i = 0; i < result.Count; i++) {
					temp.Add (result [i] % 52);
				}
				return temp;
			} else {
				result.Insert (0, TWO_PAIR);
				List<int> temp = new List<int> ();
				for (int i = 0; i < result.Count; i++) {
					temp.Add (result [i] % 52);
				}
				return temp;
			}
				
		}
		
		// With no other category the five highest cards are used; fewer than five cards would make
		// GetRange throw.
		result = new List<int> (cards.GetRange (cards.Count - 5, 5));
		result.Insert (0, HIGHT_CARDS);
		List<int> temp2 = new List<int> ();
		for (int i = 0; i < result.Count; i++) {
			temp2.Add (result [i] % 52);
		}
		return temp2;
	}
}

public class PokerPlayer : BasePlayer {

	
	/// <summary>
	/// pokerMoney and currentBlind start at 0 and arrCard at null; the constructor only forwards to
	/// the base.
	/// </summary>
	public int pokerStatus;
	
	public long pokerMoney = 0;
	public long currentBlind = 0;
	public int cardStack;
	public List<int> arrCard = null;
	
	public PokerPlayer(string usn, string screenName, int serverPos, long balance, bool isPlaying, bool isHost, int gender, string avatarName, int vipLevel)
		:base(usn,screenName,serverPos,balance,isPlaying,isHost,gender,avatarName,vipLevel)
	{
	}

}
