/*
 * Title and content pair; the two-argument constructor leaves isShowForum false and the
 * three-argument one sets it.
 */
using UnityEngine;

public class ServerMessage 
{

	public string title;
	public string content;
	
	public bool isShowForum;
	
	public ServerMessage(string title, string content)
	{
		this.title = title;
		this.content = content;
	}
	
	public ServerMessage(string title, string content, bool isForum)
	{
		this.title = title;
		this.content = content;
		this.isShowForum = isForum;
	}
}
