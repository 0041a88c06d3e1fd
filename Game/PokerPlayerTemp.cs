/*
 * Two data holders for poker results: PokerEndgame carries one seat's end-of-game money figures,
 * and PokerPot records one pot contribution by position and pot index.
 */
using UnityEngine;

public class PokerEndgame
{
	public long index;
	public long turn;
	public long winmoney;
	public long pokermoney;
	
	public long balance;
	public long realmoney;
	
	public bool isWin;
	
	public string username = string.Empty;
	
	public PokerEndgame(long index, long turn, long winmoney, long realmoney,  long pokermoney)
	{
		this.index = index;
		this.winmoney = winmoney;
		this.pokermoney = pokermoney;
		this.realmoney = realmoney;
		// balance starts equal to realmoney in both constructors; username stays empty unless set
		// later.
		this.balance = realmoney;
		this.turn = turn;
	}
	
	/// <summary>
	/// This overload leaves turn at 0, while the other leaves isWin false.
	/// </summary>
	public PokerEndgame(long index, long realmoney,  long pokermoney, bool isWin,long winmoney)
	{
		this.index = index;
		this.pokermoney = pokermoney;
		this.realmoney = realmoney;
		this.balance = realmoney;
		this.isWin = isWin;
		this.winmoney = winmoney;
	}
}

public class PokerPot {
	public long fromPosition;
	public long potIndex;
	public long money;
	
	public PokerPot(long fromPosition, long potIndex, long money)
	{
		this.fromPosition = fromPosition;
		this.potIndex = potIndex;
		this.money = money;
	}
}
