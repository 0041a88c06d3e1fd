/*
 * Keeps a floating icon that the player can drag around the screen. When released, the icon slides
 * to the nearest screen edge, and clicking it opens the PanelTaiXiuMini panel under "UI Root".
 * Start works out the screen size in UI units, with a height of 640 and the width taken from the
 * camera aspect. It then hooks the drag, press and click handlers onto mGoIcon and restores the
 * position saved in StaticData.mPosIconTxMini. MoveIconToTheEdge clamps the icon inside the
 * screen, tweens it to the closest edge and saves that destination back to StaticData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PanelIconTaiXiuMini : MonoBehaviour
{
    /// <summary>
    /// Screen size in UI units and its halves. Positions are clamped between minus and plus the
    /// half values, so the edges lie at those values.
    /// </summary>
    private float SCREEN_WIDTH;
    private float SCREEN_HEIGHT;
    private float SCREEN_WIDTH_2;
	private float SCREEN_HEIGHT_2;
	public GameObject mGoIcon;

    /// <summary>
    /// Icon size from its UI2DSprite. It keeps the whole icon on screen, not just its centre.
    /// </summary>
    private Vector2 mSizeIcon;

	// Use this for initialization
	void Start()
	{
        SCREEN_HEIGHT = 640;
        SCREEN_WIDTH = 640 * UICamera.mainCamera.aspect;
        SCREEN_WIDTH_2 = SCREEN_WIDTH / 2;
        SCREEN_HEIGHT_2 = SCREEN_HEIGHT / 2;

        if (mGoIcon != null)
        {
            // A press with state false is the release, which triggers the snap to the edge.
            UIEventListener.Get(mGoIcon).onClick = OnClickIcon;
            UIEventListener.Get(mGoIcon).onDrag  = OnDragIcon;
            UIEventListener.Get(mGoIcon).onPress = OnPressIcon;

            mSizeIcon = (Vector2)mGoIcon.GetComponent<UI2DSprite>().localSize;
        }

        // Restores the position saved by the last snap, then snaps again in case it falls outside
        // this screen's bounds.
        mGoIcon.transform.localPosition = (Vector3)StaticData.mPosIconTxMini;

        MoveIconToTheEdge();
	}

	/// <summary>
	/// Converts pixels to UI units using the ratio of the 640 unit height to the screen height. For
	/// example, on a 1080 pixel tall screen a 27 pixel drag becomes 16 units.
	/// </summary>
	public float AdjustScreenTouchValue(float input)
    {
        return input * (640 / (float)Screen.height);
    }

	public void OnDragIcon(GameObject go, Vector2 delta)
	{
		Vector3 pos = go.transform.localPosition;
		// Both axes use the height ratio. The UI width is 640 times the aspect, so it scales the
		// same way as the height.
		go.transform.localPosition = new Vector2(pos.x + AdjustScreenTouchValue(delta.x), pos.y + AdjustScreenTouchValue(delta.y));
	}

	public void OnPressIcon(GameObject go, bool state)
	{
		if(!state)
		{
			MoveIconToTheEdge();
		}
	}

	public void OnClickIcon(GameObject go)
	{
        GameObject root = GameObject.Find("UI Root");
        if (root == null) return;

        // Loads the prefab from Resources, adds it as a child of "UI Root", and gives the instance
        // a fixed name.
        UnityEngine.Object panelPrefab = Resources.Load("PanelTaiXiuMini", typeof(UnityEngine.Object));
        GameObject panelObj = NGUITools.AddChild(root, (GameObject)panelPrefab);
        panelObj.name = "PanelTaiXiuMini";
	}

	private void MoveIconToTheEdge()
    {
        Vector2 currentPosition = (Vector2)mGoIcon.transform.localPosition;

        // First clamp the centre so it stays at least half the icon size away from each edge.
        if (currentPosition.x < -SCREEN_WIDTH_2 + mSizeIcon.x / 2)
        {
            currentPosition.x = -SCREEN_WIDTH_2 + mSizeIcon.x / 2;
        }
        if (currentPosition.x > SCREEN_WIDTH_2 - mSizeIcon.x / 2)
        {
            currentPosition.x = SCREEN_WIDTH_2 - mSizeIcon.x / 2;
        }

        if (currentPosition.y < -SCREEN_HEIGHT_2 + mSizeIcon.y / 2)
        {
            currentPosition.y = -SCREEN_HEIGHT_2 + mSizeIcon.y / 2;
        }
        if (currentPosition.y > SCREEN_HEIGHT_2 - mSizeIcon.y / 2)
        {
            currentPosition.y = SCREEN_HEIGHT_2 - mSizeIcon.y / 2;
        }

        // Distances from the clamped centre to the four edges. The smallest one picks the edge to
        // snap to.
        float distanceToTop = Mathf.Abs(SCREEN_HEIGHT_2 - currentPosition.y);
        float distanceToBot = Mathf.Abs(-SCREEN_HEIGHT_2 - currentPosition.y);

        float distanceToRight = Mathf.Abs(SCREEN_WIDTH_2 - currentPosition.x );
        float distanceToLeft = Mathf.Abs(-SCREEN_WIDTH_2 - currentPosition.x );

        List<float> arrayDistance = new List<float> { distanceToTop, distanceToBot, distanceToRight , distanceToLeft};
        arrayDistance.Sort();
        Vector2 desPosition = Vector2.zero;

        float shortestDistance = arrayDistance[0];
        // These are independent ifs, so on a tie the later one wins. For example, at a point
        // equally near the top and the right, the right edge is used.
        if (shortestDistance == distanceToTop)
        {
            desPosition = new Vector2(currentPosition.x, SCREEN_HEIGHT_2 - mSizeIcon.y / 2);
        }
        if (shortestDistance == distanceToBot)
        {
            desPosition = new Vector2(currentPosition.x, -SCREEN_HEIGHT_2 + mSizeIcon.y / 2);
        }
        if (shortestDistance == distanceToRight)
        {
            desPosition = new Vector2(SCREEN_WIDTH_2 - mSizeIcon.x / 2, currentPosition.y);
        }
        if (shortestDistance == distanceToLeft)
        {
            desPosition = new Vector2(-SCREEN_WIDTH_2 + mSizeIcon.x / 2, currentPosition.y);
        }
        // The tween time scales with distance as d / 640 * 0.8. For example, a 320 unit move takes
        // 0.4 seconds.
        float k = 0.8f;
        float d = Vector2.Distance(currentPosition, desPosition);
        float time = d / SCREEN_HEIGHT * k;

        iTweenHelper.MoveGameObject(mGoIcon, desPosition, time, iTween.EaseType.easeOutSine);
        // Saves the destination rather than the current position, so the next icon starts where
        // this tween ends.
        StaticData.mPosIconTxMini = desPosition;
    }

	// Update is called once per frame
	void Update ()
	{
		
	}
}
