/*
 * Fills one row of per-game stats (title, level, losses, wins) from an ExperienceInfo message into
 * four child labels found by name.
 */
using UnityEngine;
using bem.proto;

public class CellPlayerGameInfo : MonoBehaviour {
	public void SetPosition(Vector2 vector) {
		this.gameObject.transform.localPosition = vector;
	}

	public void SetGameInfo(ExperienceInfo exp) {
		Transform transGame = this.transform.Find("LabelGame");
		Transform transLevel = this.transform.Find("LabelLevel");
		Transform transLoose = this.transform.Find("LabelLose");
		Transform transWin = this.transform.Find("LabelWin");

		transGame.GetComponent<UILabel>().text = exp.gameTitle;
		// The level, losses and wins use plain ToString rather than currency formatting.
		transLevel.GetComponent<UILabel>().text = exp.level.ToString();
		transLoose.GetComponent<UILabel>().text = exp.looseMatch.ToString();
		transWin.GetComponent<UILabel>().text = exp.winMatch.ToString();
	}
}
