/*
 * Pairs a card id with a 2D position.
 */
using UnityEngine;

public class CardInfo
{
	public int cardId;
	public Vector2 postion;
	
	public CardInfo(int cardId, Vector2 pos)
	{
		this.cardId = cardId;
		this.postion = pos;
	}
}
