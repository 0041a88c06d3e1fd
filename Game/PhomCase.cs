/*
 * Scores a hand after its phom groups are taken out. Cards already in a phom are dropped from the
 * free list, each phom then absorbs free cards that extend it, and the ranks of the cards left
 * over are summed into point. Card ids are read as rank*4+suit, so id/4 is the rank and adding or
 * subtracting 4 moves one rank within the same suit. Both lists passed in are changed in place, so
 * the caller sees the extended phoms and the trimmed card list.
 */
using UnityEngine;
using System.Collections.Generic;

public class PhomCase
{
	public int point = 0;
	public List<List<int>> arrPhom;
	public List<int> arrCardId;
	
	public PhomCase(List<List<int>> aArrPhom, List<int> aArrCardId)
	{
		arrPhom = aArrPhom;
		arrCardId = aArrCardId;
		
		// remove di chu kim cung phom, hic
		for (int i = arrCardId.Count - 1; i >= 0 ; i--) {
			int cardId = arrCardId[i];
			if (IsListPhomContainsCardId(arrPhom, cardId)) {
				arrCardId.RemoveAt(i);
			}
		}
		
		// remove di cac card lien quan
		foreach (List<int> aPhom in arrPhom) 
		{
			aPhom.Sort();
			// Sorting first makes aPhom[0] the lowest id and the last element the highest; every
			// phom must hold at least one card or this indexing throws.
			int firstCheck = aPhom[0];	
			int lastCheck = aPhom[aPhom.Count - 1];	
			// Equal ranks at both ends mean all cards share one rank, so any free card of that
			// rank joins; otherwise the phom is treated as a run in one suit.
			if (firstCheck / 4 == lastCheck / 4 )
			{
				int rest = firstCheck / 4;
				for (int i = arrCardId.Count - 1; i >= 0 ; i--) {
					int cardIdInLoop = arrCardId[i];
					int rmd = cardIdInLoop / 4;
					if (rmd == rest)
					{
						arrCardId.RemoveAt(i);
						aPhom.Add(cardIdInLoop);
					}
				}
						
			}
			else
			{
				// Extends the run downward. For example, run 20,24,28 takes both 16 and 12 if both
				// are free, or only 16 if 12 is missing; 12 alone is not taken because it would
				// leave a gap.
				if (arrCardId.Contains(firstCheck - 4) &&  arrCardId.Contains(firstCheck - 8))
				{
					aPhom.Add(firstCheck - 4);
					aPhom.Add(firstCheck - 8);
					arrCardId.Remove(firstCheck - 4);
					arrCardId.Remove(firstCheck - 8);
				}
				else if (arrCardId.Contains(firstCheck - 4))
				{
					aPhom.Add(firstCheck - 4);
					arrCardId.Remove(firstCheck - 4);
				}
				
				// Extends the run upward in the same way, e.g. 32 and 36 above a top card of 28.
				if (arrCardId.Contains(lastCheck + 4) &&  arrCardId.Contains(lastCheck + 8))
				{
					aPhom.Add(lastCheck + 4);
					aPhom.Add(lastCheck + 8);
					arrCardId.Remove(lastCheck + 4);
					arrCardId.Remove(lastCheck + 8);
				}
				else if (arrCardId.Contains(lastCheck + 4))
				{
					aPhom.Add(lastCheck + 4);
					arrCardId.Remove(lastCheck + 4);
				}	
					
			}
		}
		
		foreach (int cardInLoop in arrCardId) {
			// Each leftover card scores its rank plus one, e.g. id 9 is rank 2 and adds 3.
			point += cardInLoop/4 + 1;
		}
		
	}
	
	/// <summary>
	/// Returns true when any phom contains cardId; a null or empty list gives false.
	/// </summary>
	public bool IsListPhomContainsCardId(List<List<int>> aArrPhom, int cardId)
	{
		if (aArrPhom == null || aArrPhom.Count == 0)
			return false;
		
		foreach (List<int> aPhom in aArrPhom) {
			if (aPhom.Contains(cardId))
				return true;
		}
		return false;
	}
}
