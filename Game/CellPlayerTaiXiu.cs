using UnityEngine;

/// <summary>
/// Player row that shows the screen name, falling back to the username only when the screen name is
/// exactly the empty string.
/// </summary>
public class CellPlayerTaiXiu : MonoBehaviour
{
	public UILabel mLblName;
	public UILabel mLblKoin;
	
	// Use this for initialization
	void Start ()
	{
	
	}

	public void SetData(BasePlayer item)
	{
		string name = string.Empty;
		if (item.screenName != string.Empty)
		{
			name = item.screenName;
		}
		else
		{
			name = item.username;
		}
		
		mLblName.text = name;
		mLblKoin.text = RallatorUtil.FormatCurrency(item.balance);
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
