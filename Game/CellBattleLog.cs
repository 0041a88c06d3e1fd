/*
 * Shows a Mission's title and message and keeps its id and action, which a click passes to the
 * callback set by onCallBack; without a callback the click does nothing.
 */
using UnityEngine;

public class CellBattleLog : MonoBehaviour
{
	private int id;
	private string action;
	public UILabel txtTitle;
	public UILabel txtDesc;
	
	public delegate void CallBack(string action, int id);

	public CallBack mCallBack;

	public void initData(Mission ms)
	{
		id = ms.id;
		action = ms.action;
		txtTitle.text = ms.title;
		txtDesc.text = ms.msg;
	}

	public void SetPosition(Vector2 vector)
	{
		this.gameObject.transform.localPosition = vector;
	}

	public void doClick()
	{
		if (mCallBack != null)
		{
			mCallBack(action,id);
		}
	}

	public void onCallBack(CallBack callBack) {
		this.mCallBack = callBack;
	}

	// Use this for initialization
	void Start ()
	{
		// Links the cell's UIDragScrollView to the nearest parent scroll view so drags on the cell
		// scroll the list.
		UIScrollView scroll = this.gameObject.GetComponentInParent<UIScrollView>();
		if(scroll != null)
		{
			this.gameObject.GetComponent<UIDragScrollView>().scrollView = scroll;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
