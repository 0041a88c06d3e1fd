/*
 * Holds an update action, one of the ACT_ constants, with a message and a wap string, both empty
 * by default.
 */
using UnityEngine;

public class VersionUpdate 
{
	
	public const int ACT_NONE = 0;
	public const int ACT_RECOMMEND_UPDATE = 1;
	public const int ACT_FORCE_UPDATE = 2;
	
	
	public int action ;
	public string message = string.Empty;
	public string wap = string.Empty;
	
	public VersionUpdate()
	{
		
	}
}
