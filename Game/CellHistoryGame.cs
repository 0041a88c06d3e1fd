using UnityEngine;

/// <summary>
/// Row for a game history entry. Only the win amount is formatted as currency.
/// </summary>
public class CellHistoryGame : MonoBehaviour
{	
	public UILabel mLblTable;
	public UILabel mLblTime;
	public UILabel mLblNote;
	public UILabel mLblKoinWin;

	// Use this for initialization
	void Start ()
	{
	
	}

	public void SetData(PanelHistoryGame.HistoryGame item)
	{
		mLblTable.text = item.mTable;
		mLblTime.text = item.mTime;
		mLblNote.text = item.mNote;
		mLblKoinWin.text = RallatorUtil.FormatCurrency(item.mKoinWin);
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
