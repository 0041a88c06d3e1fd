/*
 * Slides a menu element in from one side after a delay, using its TweenPosition component.
 */
using UnityEngine;
using System.Collections;

public class MenuAnimationScript : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{

	}

	public void MakeSlideIn(MenuSlideDirection direction, float delay, float duration)
	{
		StartCoroutine(DelaySlideIn(direction, delay, duration));
	}

	/// <summary>
	/// Does nothing without a TweenPosition; a UISprite is also needed for the width.
	/// </summary>
	IEnumerator DelaySlideIn(MenuSlideDirection direction, float delay, float duration)
	{
		TweenPosition tweenPos = this.gameObject.GetComponent<TweenPosition>();
		if(tweenPos != null)
		{
			UISprite sprite = GetComponent<UISprite>();
			Vector2 size = sprite.localSize;
			// Example: a 200-wide sprite starts 240 to the left for Left and 240 to the right for
			// any other direction.
			float xOffset = size.x * 1.2f;
			if (direction == MenuSlideDirection.Left)
			{
				xOffset *= -1;
			}
			
			Vector2 pointEnd = this.transform.localPosition;
			Vector2 pointStart = new Vector2(pointEnd.x + xOffset, pointEnd.y);
			
			// Moved off at once so it sits outside its place during the delay.
			this.transform.localPosition = pointStart;
			
			yield return new WaitForSeconds(delay);
			tweenPos.from = pointStart;
			tweenPos.to = pointEnd;
			tweenPos.duration = duration;
			tweenPos.PlayForward();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
