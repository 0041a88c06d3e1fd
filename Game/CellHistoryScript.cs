/*
 * Shows one entry of a three-dice result history as three sprites plus a sequence label.
 * setPointSicbo reads the result as a three-digit number, one digit per die. It maps each digit
 * from 1 to 6 to a sprite path under BauCua, loads those sprites from Resources and assigns them
 * to SpritePoint1 to SpritePoint3.
 */
using UnityEngine;

public class CellHistoryScript : MonoBehaviour {
	public CellHistoryScript() {
	}

	[HideInInspector]
	public void setPointSicbo(int point, int stt) {
		// Splits the number into digits: 315 gives a=3, b=1, c=5. A value above 999 leaves more
		// than one digit in a (1234 gives a=12), which matches no case.
		int a = point / 100;
		int b = (point % 100) / 10;
		int c = (point % 100) % 10;
		Transform transPoint1 = this.transform.Find ("SpritePoint1");
		Transform transPoint2 = this.transform.Find ("SpritePoint2");
		Transform transPoint3 = this.transform.Find ("SpritePoint3");
		Transform transStt = this.transform.Find ("Label_Stt");

		string spriteName1 = string.Empty;
		string spriteName2 = string.Empty;
		string spriteName3 = string.Empty;

		// A digit of 0, 7, 8 or 9 matches no case and leaves that sprite name empty.
		switch (a) {
		case 1: 
			spriteName1 = "BauCua/x_huou";
			break;
		case 2: 
			spriteName1 = "BauCua/x_bau";
			break;
		case 3: 
			spriteName1 = "BauCua/x_ga";
			break;
		case 4: 
			spriteName1 = "BauCua/x_ca";
			break;
		case 5: 
			spriteName1 = "BauCua/x_cua";
			break;
		case 6: 
			spriteName1 = "BauCua/x_tom";
			break;
		}

		switch (b) {
		case 1: 
			spriteName2 = "BauCua/x_huou";
			break;
		case 2: 
			spriteName2 = "BauCua/x_bau";
			break;
		case 3: 
			spriteName2 = "BauCua/x_ga";
			break;
		case 4: 
			spriteName2 = "BauCua/x_ca";
			break;
		case 5: 
			spriteName2 = "BauCua/x_cua";
			break;
		case 6: 
			spriteName2 = "BauCua/x_tom";
			break;
		}

		switch (c) {
		case 1: 
			spriteName3 = "BauCua/x_huou";
			break;
		case 2: 
			spriteName3 = "BauCua/x_bau";
			break;
		case 3: 
			spriteName3 = "BauCua/x_ga";
			break;
		case 4: 
			spriteName3 = "BauCua/x_ca";
			break;
		case 5: 
			spriteName3 = "BauCua/x_cua";
			break;
		case 6: 
			spriteName3 = "BauCua/x_tom";
			break;
		}
		transPoint1.GetComponent<UI2DSprite>().sprite2D = Resources.Load(spriteName1, typeof(Sprite)) as Sprite;
		transPoint2.GetComponent<UI2DSprite>().sprite2D = Resources.Load(spriteName2, typeof(Sprite)) as Sprite;
		transPoint3.GetComponent<UI2DSprite>().sprite2D = Resources.Load(spriteName3, typeof(Sprite)) as Sprite;
		// stt is shown as a plain number.
		transStt.GetComponent<UILabel>().text = "" + stt;
	}

	public void Start() {
	}
}
