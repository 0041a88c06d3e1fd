/*
 * Data holder for a content string, a time string and an integer type.
 */
using UnityEngine; 


public class HoidapAdmin
{
	public string content;
	public string time;
	public int type;

	public HoidapAdmin(string content, string time, int type)
	{
		this.type = type;
		this.content = content;
		this.time = time;
	}
	
}
