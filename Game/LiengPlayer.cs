/*
 * BasePlayer subtype adding one long field, mTo, which starts at zero; the constructor only
 * forwards to the base.
 */
using UnityEngine;

public class LiengPlayer : BasePlayer {
	
	public long mTo = 0;

	public LiengPlayer(string usn, string screenName, int serverPos, long balance, bool isPlaying, bool isHost, int gender, string avatarName, int vipLevel)
		:base(usn,screenName,serverPos,balance,isPlaying,isHost,gender,avatarName,vipLevel)
	{
	}
}
