/*
 * Seat data shared by every game's player subtype: identity, server and client seat positions,
 * balance, VIP level and playing, ready and host flags. GetPlayerName picks the label to display.
 */
using UnityEngine;

public class BasePlayer
{
	public string username;
	public string screenName;
	public string avatarName;
	public int serverPos = -1;
	/// <summary>
	/// Stays -1 here because the constructor sets only serverPos.
	/// </summary>
	public int clientPos = -1;
	public long balance;
	public int vipLevel = 0;

	public int gender;

	public bool isPlaying;			//da cong tien vao va dang choi
	public bool isReady;			//dang cho de san sang
	public bool isHost;				//chu ban
	
	public string desc = string.Empty;

	public BasePlayer(string usn, string screenName, int serverPos,long balance, bool isPlaying, bool isHost, int gender, string avatarName, int vipLevel) 
	{
		username = usn;
		this.screenName = screenName;
		this.avatarName = avatarName;
		this.serverPos = serverPos;
		this.balance = balance;
		this.vipLevel = vipLevel;
		
		this.isPlaying = isPlaying;
		
		this.gender = gender;
		this.isHost = isHost;
	}
	
	/// <summary>
	/// Falls back to username when screenName is null or empty, so a player without a screen name
	/// still gets a label.
	/// </summary>
	public string GetPlayerName() {
		if (screenName==null || screenName.Equals(string.Empty))
			return username;
		else
			return screenName;
	}
}
