using UnityEngine;

/// <summary>
/// Single die sprite. The value picks the "TaiXiu/dice_&lt;value&gt;" resource.
/// </summary>
public class DiceMini : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void SetPosition(Vector2 pos)
	{
		this.transform.localPosition = pos;
	}

	public void SetDiceValue(int diceValue)
	{
		UI2DSprite sprite2d = GetComponent<UI2DSprite>();
		string path = "TaiXiu/dice_" + diceValue;
		sprite2d.sprite2D = Resources.Load<Sprite>(path);
	}
}
