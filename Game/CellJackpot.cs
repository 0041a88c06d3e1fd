using UnityEngine;

/// <summary>
/// Jackpot prize row. Both the condition and the prize are shown as already formatted strings.
/// </summary>
public class CellJackpot : MonoBehaviour
{
	public UILabel mLblCondition;
	public UILabel mLblKoin;

	// Use this for initialization
	void Start ()
	{
	
	}

	public void SetData(PanelJackpot.JackpotPrize item)
	{
		mLblCondition.text = item.mCondition;
		mLblKoin.text = item.mKoinPrize;
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
