/*
 * Base deck that holds a seat-to-screen-point delegate for subclasses to place items around
 * avatars.
 */
using UnityEngine;

public class GambDeck : MonoBehaviour {

	public delegate Vector2 GetAvatarScreenPositionDelegate (int clientPos);
	
	/// <summary>
	/// Must be assigned by the owner before subclasses position anything.
	/// </summary>
	public GetAvatarScreenPositionDelegate GetAvatarScreenPointFromClientPos;
}
