/*
 * Holds shared card and avatar sizes, a manual height, a chat time, the target frame rate and a
 * mutable flag for showing FPS.
 */
using UnityEngine;

public class SystemConfig
{
	public const float CARD_WIDTH = 89;
	public const float CARD_HEIGHT = 116;
	
	public const float AVATAR_WIDTH = 120;
	public const float AVATAR_HEIGHT = 160;
	
	public const float MANUAL_HEIGHT = 640;
	
	public const float TIME_CHAT = 2;
	
	public const int TARGET_FRAME_RATE = 35; 
	
	public static bool SHOW_FPS = false;

}
