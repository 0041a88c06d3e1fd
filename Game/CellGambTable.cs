/*
 * Displays one table row from a TablesScene.TableInfo rather than from a network message.
 * SetTableInfo stores the info and then calls setData. setData can be called again on its own to
 * refresh the labels, lock and quick icons, and fill bar from the stored tableInfo, and it does
 * nothing while tableInfo is null.
 */
using UnityEngine;

public class CellGambTable : MonoBehaviour {
	public string mTableName = string.Empty;
	public TablesScene.TableInfo tableInfo = null;

	public int mRowIndex = -1;

	public void SetPostion(Vector2 vector) {
		this.gameObject.transform.localPosition = vector;
	}

	public void setData() {
		if (tableInfo == null) return;
		int tableId = tableInfo.mTableId;

		int maxPlayer = tableInfo.mMaxPlayer;
		int numberPlayer = tableInfo.mNumPlayer;
		bool isPlaying = tableInfo.mIsPlaying;
		bool isLocked = tableInfo.mLocked;
		bool isQuickPlay = tableInfo.mQuickPlay;
		// The blind is formatted once with FormatCurrency and shown as is, with no second value.
		string gambBlind = RallatorUtil.FormatCurrency(tableInfo.mBlind);

		// Get component by name
		Transform transTableId = this.transform.Find("LabelTableId");
		Transform transBlind = this.transform.Find("LabelBlind");
		Transform transNumPlayer = this.transform.Find("LabelNumPlayer");
		Transform transName = this.transform.Find("LabelName");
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

		// A negative id shows the placeholder "___", while id 0 shows "1".
		string strTableId = "___";
		if (tableId >= 0) {
			strTableId = (tableId + 1).ToString();
		}
		transTableId.GetComponent<UILabel>().text = strTableId;
		transBlind.GetComponent<UILabel>().text = gambBlind;
		transNumPlayer.GetComponent<UILabel>().text = string.Format("{0}/{1}", numberPlayer, maxPlayer);
		transName.GetComponent<UILabel>().text = tableInfo.mTableName;

		// With maxPlayer 0 the bar stays full; otherwise it holds the seated fraction, so 2 of 8
		// gives 0.25.
		float valuePorgress = 1.0f;
		if (maxPlayer > 0) {
			valuePorgress = (float)numberPlayer / (float)maxPlayer;
		}
		trans.GetComponent<UIProgressBar>().value = valuePorgress;
		if (isPlaying) {
			Transform transSpriteForeground = this.transform.Find("ProgressNumPlayer/SpriteForeground");	
			transSpriteForeground.GetComponent<UISprite>().spriteName = "bar_line_full";
		}
	}

	public void SetTableInfo(TablesScene.TableInfo tblInfo) {
		this.tableInfo = tblInfo;
		setData();
	}

}
