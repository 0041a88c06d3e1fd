// Stand-in for NGUI's UIScrollView and UIDragScrollView (with the project's own scroll callbacks); nothing is dragged here.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragNotification();
	public delegate void UpdateScrollDelegate(float x, float y);

	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
	public OnDragNotification onDragFinished;
	/// <summary>Called with the drag amounts when the view moves.</summary>
	public UpdateScrollDelegate mUpdateScrollCallback;
	/// <summary>Called when a movement stops.</summary>
	public EventDelegate.Callback mScrollStopCallback;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	/// <summary>Back to the start; the content's bounds aren't measured here, so the view doesn't move.</summary>
	public void ResetPosition() { }
	public void SetDragAmount(float x, float y, bool updateScrollbars) { }
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}
