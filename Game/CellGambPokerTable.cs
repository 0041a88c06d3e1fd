/*
 * Renders one poker table row from a GambTable message: the lock and quick-play icons, a one-based
 * table number, the blind and buy-in range labels, the player count and a fill bar. The label
 * format depends on the current game code held by BemContext. For "xito", a multiplier and a
 * player count are packed into isQuick; other games use fixed multiples of the blind.
 */
using System;
using UnityEngine;
using bem.proto;

public class CellGambPokerTable : MonoBehaviour {
	public GambTable tableProto = null;

	public int mRowIndex = -1;

	public void SetPostion(Vector2 vector) {
		this.gameObject.transform.localPosition = vector;
	}

	public void SetTableInfo(GambTable proto) {
		int tableId = proto.id;

		int maxPlayer = proto.maxPlayer;
		int numberPlayer = proto.numPlayer;

		this.tableProto = proto;

		// These flags arrive as ints, and only the exact value 1 counts as true.
		bool isPlaying = proto.isPlaying == 1;
		bool isLocked = proto.isLocked == 1;
		bool isQuickPlay = proto.isQuick == 1;
		string gambBlind = RallatorUtil.FormatCurrency(proto.blind);

		// Get component by name
		Transform transTableId = this.transform.Find("LabelTableId");
		Transform transBlind = this.transform.Find("LabelBlind");
		Transform transMinMax = this.transform.Find("LabelMinMax");
		Transform transNumPlayer = this.transform.Find("LabelNumPlayer");
		Transform transSpriteLock = this.transform.Find("SpriteLock");
		Transform transSpriteQuick = this.transform.Find("SpriteQuick");
		Transform trans = this.transform.Find("ProgressNumPlayer");

		if (!isLocked) {
			transSpriteLock.gameObject.SetActive(false);
		} else {
			transSpriteLock.gameObject.SetActive(true);
		}

		if (!isQuickPlay) {
			transSpriteQuick.gameObject.SetActive(false);
		} else {
			transSpriteQuick.gameObject.SetActive(true);
		}

		// Table ids are zero-based, so id 0 is shown as "1".
		transTableId.GetComponent<UILabel>().text = (tableId + 1).ToString();
		if (BemContext.GetInstance().currentGameCode.Equals("xito")) {
			// Here isQuick is read as multiplier * 1000 + players. For example, isQuick 5006 gives
			// multiplier 5 and 6 players, so with blind 100 the range is 500 / 3000 before
			// formatting.
			int quick = proto.isQuick;
			int quickPlayMultipl = quick / 1000;
			int numPlayerPlay = quick % 1000;

			// Blind table
			transBlind.GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(1L * proto.blind, 1000L);
			transMinMax.GetComponent<UILabel>().text =
				RallatorUtil.FormatCurrencyAndRoundUp(quickPlayMultipl * proto.blind, 1000L) 
					+ " / " 
					+ RallatorUtil.FormatCurrencyAndRoundUp(quickPlayMultipl * numPlayerPlay * proto.blind, 1000L);
		} else {
			// Other games show the blind as blind / 2*blind and the range as 20x / 400x the blind.
			// For example, blind 50 gives "50 / 100" and "1000 / 20000" before formatting.
			transBlind.GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(1L * proto.blind, 1000L) + " / " + RallatorUtil.FormatCurrencyAndRoundUp(2L * proto.blind, 1000L);
			transMinMax.GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(20L * proto.blind, 1000L) + " / " + RallatorUtil.FormatCurrencyAndRoundUp(400L * proto.blind, 1000L);
		}

		transNumPlayer.GetComponent<UILabel>().text = string.Format("{0}/{1}", numberPlayer, maxPlayer);

		// When maxPlayer is 0 the bar stays full and no division happens. Otherwise, 3 of 6
		// players gives 0.5.
		float valuePorgress = 1.0f;
		if (maxPlayer > 0) {
			valuePorgress = (float)numberPlayer / (float)maxPlayer;
		}
		trans.GetComponent<UIProgressBar>().value = valuePorgress;
		// Tables that are playing switch the bar's foreground to the full-bar sprite.
		if (isPlaying) {
			Transform transSpriteForeground = this.transform.Find("ProgressNumPlayer/SpriteForeground");
			transSpriteForeground.GetComponent<UISprite>().spriteName = "bar_line_full";
		}
	}
}
