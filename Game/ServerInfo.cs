/*
 * Holds one server entry with host, port, id, name and status; the defaults are an empty host and
 * name, port 0, and id and status -1.
 */
using UnityEngine;

public class ServerInfo
{
	public string mHost = string.Empty;
	
	public int mPort = 0;
	public int mServerId = -1;
	
	public int mStatus = -1;
	public string mServerName = string.Empty;

	
	public ServerInfo(string host, int port, int serverId, string svName, int svStatus)
	{
		mHost = host;
		mPort = port;
		mServerId = serverId;
		mServerName = svName;
		mStatus = svStatus;
	}
}
