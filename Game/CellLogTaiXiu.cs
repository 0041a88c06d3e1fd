/*
 * Fills one dice log row: it sums the dice, labels the total X or T, shows the index one-based and
 * loads a sprite for each of the first three dice.
 */
using UnityEngine;

public class CellLogTaiXiu : MonoBehaviour
{
	public UILabel mLblIdx;
	public UILabel mLblPoint;
	public UILabel mLblTx;
	public UI2DSprite mSpriteDice1;
	public UI2DSprite mSpriteDice2;
	public UI2DSprite mSpriteDice3;


	// Use this for initialization
	void Start ()
	{
	
	}

	public void SetData(GameTaiXiu.TaiXiuLog item)
	{
		int points = 0;
		foreach (int value in item.diceValue)
		{
			points += value;
		}
		
		string tai_xiu = string.Empty;
		// Example: dice 2, 3 and 5 total 10 and show X, totals 11 to 17 show T, and a total
		// outside 4 to 17 leaves the label empty.
		if (points >= 4 && points <= 10)
		{
			tai_xiu = "X";
		}
		else if (points >= 11 && points <= 17)
		{
			tai_xiu = "T";
		}

		mLblIdx.text = (item.index + 1) + string.Empty;
		mLblTx.text = tai_xiu;
		mLblPoint.text = points + string.Empty;
		
		SetDiceSprite(mSpriteDice1,item.diceValue[0]);
		SetDiceSprite(mSpriteDice2,item.diceValue[1]);
		SetDiceSprite(mSpriteDice3,item.diceValue[2]);
	}

	private void SetDiceSprite(UI2DSprite sprite2d, int value)
	{
		string path = "TaiXiu/dice_"+ value;
		sprite2d.sprite2D = Resources.Load<Sprite>(path);
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
