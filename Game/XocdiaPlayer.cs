/*
 * BasePlayer subtype adding datChanLe, which starts at -1, plus currentPos and two money values
 * that start at 0; the constructor only forwards to the base.
 */
using UnityEngine;

public class XocdiaPlayer : BasePlayer
{
		
	public int datChanLe = -1;
	
	public long currentPos = 0;
	
	public long moneyPos1 = 0;
	public long moneyPos2 = 0;

    public XocdiaPlayer(string usn, string screenName, int serverPos, long balance, bool isPlaying, bool isHost, int gender, string avatarName, int vipLevel)
		:base(usn,screenName,serverPos,balance,isPlaying,isHost,gender,avatarName,vipLevel)
	{}
	
}
