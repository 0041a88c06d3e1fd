/*
 * BasePlayer subtype holding card-id lists for dropped, in-hand and caught cards plus a list of
 * phom groups; all of them start null because the constructor only forwards to the base.
 */
using UnityEngine;
using System.Collections.Generic;

public class PhomPlayer : BasePlayer {

	public List<int> lstCardIdDrop;
	public List<int> lstCardIdOnHand;
	public List<int> lstCardIdCatched;
	
	public List<List<int>> lstPhom;
	
	public PhomPlayer(string usn, string screenName, int serverPos, long balance, bool isPlaying, bool isHost, int gender, string avatarName, int vipLevel)
		:base(usn,screenName,serverPos,balance,isPlaying,isHost,gender,avatarName,vipLevel)
	{
	}
}
