/*
 * Animates a cup that shakes, opens and closes by chaining TweenPosition legs, and shows the
 * round's result sprites under it. Shake, Open and Close set state and, if no leg is running,
 * start the first leg. Each leg schedules onTranslateDone, which snaps to nextTo and picks the
 * next leg from state and the cup's current spot, so the chain stops once the target pose is
 * reached, except shaking, which loops. ShowViBC and ShowChanle set the result sprites and then
 * call Open; Shake hides them again.
 */
using System;
using UnityEngine;

public class BauCuaView : MonoBehaviour
{
	public const int STATE_IDLE = 0;

	public const int STATE_SHAKE = 1;

	public const int STATE_OPEN = 2;

	public const int STATE_CLOSE = 3;

	/// <summary>
	/// Holds one of the STATE_ values and is read by onTranslateDone to choose the next leg, so
	/// changing it mid-leg redirects the chain when that leg ends.
	/// </summary>
	private int state;

	private Vector2 mShakeLeftPoint = new Vector2(-30f, 0f);

	private Vector2 mShakeRightPoint = new Vector2(30f, 0f);

	private Vector2 mOpenPoint = new Vector2(0f, 200f);

	private Vector2 mClosePoint = new Vector2(0f, 0f);

	private float TIME_SHAKE = 0.2f;

	private float TIME_OPEN_OR_CLOSE = 0.5f;

	/// <summary>
	/// Target of the last leg; it starts at (0,0), which equals mClosePoint, so the cup is treated
	/// as closed at first.
	/// </summary>
	public Vector2 nextTo;

	/// <summary>
	/// True from Move until onTranslateDone; while it is set, Shake, Open and Close only change
	/// state.
	/// </summary>
	public bool mOnMove;

	public GameObject chanle_1;

	public GameObject chanle_2;

	public GameObject chanle_3;

	public GameObject chanle_4;

	public GameObject vi_1;

	public GameObject vi_2;

	public GameObject vi_3;

	private EventDelegate mTweenFinished;

	private void Start()
	{
		vi_1.SetActive(false);
		vi_2.SetActive(false);
		vi_3.SetActive(false);
	}

	public void setScale()
	{
		BauCuaViScript component = vi_1.GetComponent<BauCuaViScript>();
		BauCuaViScript component2 = vi_2.GetComponent<BauCuaViScript>();
		BauCuaViScript component3 = vi_3.GetComponent<BauCuaViScript>();
		component.ScaleDone();
		component2.ScaleDone();
		component3.ScaleDone();
	}

	/// <summary>
	/// Lays the three pieces out in a triangle around pos: one 40 above, one 50 left and 35 below,
	/// one 50 right and 25 below.
	/// </summary>
	public void setPosition(Vector2 pos)
	{
		BauCuaViScript component = vi_1.GetComponent<BauCuaViScript>();
		BauCuaViScript component2 = vi_2.GetComponent<BauCuaViScript>();
		BauCuaViScript component3 = vi_3.GetComponent<BauCuaViScript>();
		Vector2 pos2 = new Vector2(0f, 0f);
		Vector2 pos3 = new Vector2(0f, 0f);
		Vector2 pos4 = new Vector2(0f, 0f);
		pos2.x = pos.x;
		pos2.y = pos.y + 40f;
		pos3.x = pos.x - 50f;
		pos3.y = pos.y - 35f;
		pos4.x = pos.x + 50f;
		pos4.y = pos.y - 25f;
		component.SetPostion(pos2);
		component2.SetPostion(pos3);
		component3.SetPostion(pos4);
		vi_1.transform.localPosition = pos2;
		vi_2.transform.localPosition = pos3;
		vi_3.transform.localPosition = pos4;
	}

	public void HideViBC()
	{
		vi_1.SetActive(false);
		vi_2.SetActive(false);
		vi_3.SetActive(false);
	}

	public void ShowViBC(int point)
	{
		vi_1.SetActive(true);
		vi_2.SetActive(true);
		vi_3.SetActive(true);
		// point holds one code per decimal digit; e.g. 365 gives 3, 6 and 5 for the three pieces.
		// Digits outside 1 to 6 leave that piece's sprite unchanged.
		int type = point / 100;
		int type2 = point % 100 / 10;
		int type3 = point % 100 % 10;
		BauCuaViScript component = vi_1.GetComponent<BauCuaViScript>();
		BauCuaViScript component2 = vi_2.GetComponent<BauCuaViScript>();
		BauCuaViScript component3 = vi_3.GetComponent<BauCuaViScript>();
		component.setTypeVi(type);
		component2.setTypeVi(type2);
		component3.setTypeVi(type3);
		Open();
	}

	protected void HideChanle()
	{
		chanle_1.SetActive(false);
		chanle_2.SetActive(false);
		chanle_3.SetActive(false);
		chanle_4.SetActive(false);
	}

	public void ShowChanle(int point)
	{
		chanle_1.SetActive(true);
		chanle_2.SetActive(true);
		chanle_3.SetActive(true);
		chanle_4.SetActive(true);
		// The number of red sprites among the four for each point: 0 gives four, 1 three, 2 none,
		// 3 one, 4 two. Any other point keeps the previous sprites but still shows them.
		switch (point)
		{
		case 0:
			chanle_1.GetComponent<UISprite>().spriteName = "xd_red";
			chanle_2.GetComponent<UISprite>().spriteName = "xd_red";
			chanle_3.GetComponent<UISprite>().spriteName = "xd_red";
			chanle_4.GetComponent<UISprite>().spriteName = "xd_red";
			break;
		case 1:
			chanle_1.GetComponent<UISprite>().spriteName = "xd_red";
			chanle_2.GetComponent<UISprite>().spriteName = "xd_red";
			chanle_3.GetComponent<UISprite>().spriteName = "xd_red";
			chanle_4.GetComponent<UISprite>().spriteName = "xd_white";
			break;
		case 2:
			chanle_1.GetComponent<UISprite>().spriteName = "xd_white";
			chanle_2.GetComponent<UISprite>().spriteName = "xd_white";
			chanle_3.GetComponent<UISprite>().spriteName = "xd_white";
			chanle_4.GetComponent<UISprite>().spriteName = "xd_white";
			break;
		case 3:
			chanle_1.GetComponent<UISprite>().spriteName = "xd_red";
			chanle_2.GetComponent<UISprite>().spriteName = "xd_white";
			chanle_3.GetComponent<UISprite>().spriteName = "xd_white";
			chanle_4.GetComponent<UISprite>().spriteName = "xd_white";
			break;
		case 4:
			chanle_1.GetComponent<UISprite>().spriteName = "xd_red";
			chanle_2.GetComponent<UISprite>().spriteName = "xd_red";
			chanle_3.GetComponent<UISprite>().spriteName = "xd_white";
			chanle_4.GetComponent<UISprite>().spriteName = "xd_white";
			break;
		}
		Open();
	}

	private void Update()
	{
	}

	public void Move(Vector2 to, float duration)
	{
		Vector2 vector = (Vector2)base.gameObject.transform.localPosition;
		Vector2 from = new Vector2(vector.x, vector.y);
		Move(from, to, duration);
	}

	/// <summary>
	/// The leg ends through a timed Invoke of onTranslateDone after duration, and nextTo is
	/// recorded so that call knows where the cup ended.
	/// </summary>
	public void Move(Vector2 from, Vector2 to, float duration)
	{
		mOnMove = true;
		TweenPosition component = base.GetComponent<TweenPosition>();
		component.from = from;
		component.ResetToBeginning();
		component.to = to;
		component.duration = duration;
		Invoke("onTranslateDone", duration);
		nextTo = to;
		component.PlayForward();
	}

	public void onTranslateDone()
	{
		mOnMove = false;
		TweenPosition component = base.GetComponent<TweenPosition>();
		// Snaps exactly to the target so the equality checks below match the fixed points.
		base.transform.localPosition = new Vector3(nextTo.x, nextTo.y, 0f);
		switch (state)
		{
		case 0:
			break;
		// Shaking loops left and right every 0.2 s; from closed it first goes left in 0.1 s, and
		// from open it closes first.
		case 1:
			if (nextTo == mShakeLeftPoint)
			{
				Move(mShakeRightPoint, TIME_SHAKE);
			}
			else if (nextTo == mShakeRightPoint)
			{
				Move(mShakeLeftPoint, TIME_SHAKE);
			}
			else if (nextTo == mClosePoint)
			{
				Move(mShakeLeftPoint, TIME_SHAKE / 2f);
			}
			else if (nextTo == mOpenPoint)
			{
				Move(mClosePoint, TIME_OPEN_OR_CLOSE);
			}
			break;
		// Goes to closed first if mid-shake, then up to mOpenPoint; at mOpenPoint no branch
		// matches, which ends the chain.
		case 2:
			if (nextTo == mShakeLeftPoint || nextTo == mShakeRightPoint)
			{
				Move(mClosePoint, TIME_SHAKE / 2f);
			}
			else if (nextTo == mClosePoint)
			{
				Move(mOpenPoint, TIME_OPEN_OR_CLOSE);
			}
			break;
		case 3:
			if (nextTo == mShakeLeftPoint || nextTo == mShakeRightPoint)
			{
				Move(mClosePoint, TIME_SHAKE / 2f);
			}
			else if (nextTo == mOpenPoint)
			{
				Move(mClosePoint, TIME_OPEN_OR_CLOSE);
			}
			break;
		}
	}

	/// <summary>
	/// From rest at mClosePoint the legs run left in 0.1 s, then right, left, right every 0.2 s
	/// until Open or Close changes state.
	/// </summary>
	public void Shake()
	{
		state = 1;
		if (!mOnMove)
		{
			if (nextTo == mShakeLeftPoint)
			{
				Move(mShakeRightPoint, TIME_SHAKE);
			}
			else if (nextTo == mShakeRightPoint)
			{
				Move(mShakeLeftPoint, TIME_SHAKE);
			}
			else if (nextTo == mClosePoint)
			{
				Move(mShakeLeftPoint, TIME_SHAKE / 2f);
			}
			else if (nextTo == mOpenPoint)
			{
				Move(mClosePoint, TIME_OPEN_OR_CLOSE);
			}
		}
		HideChanle();
		// Result pieces are hidden only when the current game code is "baucua"; the four chanle
		// sprites are hidden in every case.
		if (BemContext.GetInstance().currentGameCode.Equals("baucua"))
		{
			HideViBC();
		}
	}

	/// <summary>
	/// From a shake point this takes two legs: 0.1 s down to closed, then 0.5 s up to open.
	/// </summary>
	public void Open()
	{
		state = 2;
		if (!mOnMove)
		{
			if (nextTo == mShakeLeftPoint || nextTo == mShakeRightPoint)
			{
				Move(mClosePoint, TIME_SHAKE / 2f);
			}
			else if (nextTo == mClosePoint)
			{
				Move(mOpenPoint, TIME_OPEN_OR_CLOSE);
			}
		}
	}

	public void Close()
	{
		state = 3;
		if (!mOnMove)
		{
			if (nextTo == mShakeLeftPoint || nextTo == mShakeRightPoint)
			{
				Move(mClosePoint, TIME_SHAKE / 2f);
			}
			else if (nextTo == mOpenPoint)
			{
				Move(mClosePoint, TIME_OPEN_OR_CLOSE);
			}
		}
	}
}
