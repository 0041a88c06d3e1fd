/*
 * Player subtype for one game type that adds a list of card ids to show and blind and status
 * values to BasePlayer; the constructor only forwards to the base.
 */
using UnityEngine;
using System.Collections.Generic;

public class BacayPlayer : BasePlayer
{

	public List<int> lstShowCardId = null;
	
	//binh
	public int pbStatus = 0;
	public long pbBlind = 0;// blind duoc chon voi 1 value xac dinh

	public long blind = 0;
	
	public BacayPlayer(string usn, string screenName, int serverPos,long balance, bool isPlaying, bool isHost, int gender, string avatarName,int vipLevel)
		:base(usn,screenName,serverPos,balance,isPlaying,isHost,gender,avatarName,vipLevel) 
	{}

}
