/*
 * Forwards the players button click to the running GameTaiXiu instance.
 */
using UnityEngine;

public class GameTaiXiuSubScript : MonoBehaviour {

	public void ButtonPlayersClick() {
		GameTaiXiu.mInstance.ButtonPlayersClick ();
	}
}
