/*
 * A message panel that shows text in its LabelContent child and can slide itself with a
 * TweenPosition. On close it destroys itself and runs the callback given to SetMessage.
 */
using UnityEngine;

public class PanelSubGame : MonoBehaviour
{
    private EventDelegate mBoxCloseCallback;

	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

    public void CloseMessageBox()
    {
        Debug.Log("--------close panel sub game");
        // Destroy is deferred until the end of the frame, so the callback below still runs.
        Destroy(gameObject);

        if (mBoxCloseCallback != null)
            mBoxCloseCallback.Execute();
    }

    /// <summary>
    /// Needs a TweenPosition component on this object. Casting each Vector2 gives the tween a z of
    /// 0.
    /// </summary>
    public void Move(Vector2 from, Vector2 to, float duration)
    {
        TweenPosition tweenPosition = GetComponent<TweenPosition>();

        tweenPosition.from = (Vector3)from;
        tweenPosition.to = (Vector3)to;
        tweenPosition.duration = duration;

        tweenPosition.PlayForward();
    }

    public void SetMessage(string content)
    {
        SetMessage(content, null);
    }

    public void SetMessage(string content, EventDelegate callback)
    {
        GameObject lblContent = transform.Find("LabelContent").gameObject;
        UILabel label = lblContent.GetComponent<UILabel>();
        label.text = content;

        // The one-argument overload passes null, in which case no callback runs on close.
        mBoxCloseCallback = callback;
    }
}
