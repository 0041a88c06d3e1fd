/*
 * BasePlayer subtype adding numCardLeft; the constructor only forwards to the base.
 */
using UnityEngine;

public class TienlenPlayer : BasePlayer {
	
	public int numCardLeft;

	public TienlenPlayer(string usn, string screenName, int serverPos, long balance, bool isPlaying, bool isHost, int gender, string avatarName, int vipLevel)
		:base(usn,screenName,serverPos,balance,isPlaying,isHost,gender,avatarName,vipLevel)
	{}
}
