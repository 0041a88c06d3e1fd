/*
 * Frame-driven repeating timer whose owner must feed it each frame's delta time.
 */
using UnityEngine;

public class CounterAction {

	public delegate void Action();

	public float mInterval = 0.5f;
	private float mCount;
	private CounterAction.Action mActionCallback;

	public CounterAction(float interval, CounterAction.Action callback) {
		this.mActionCallback = callback;
		this.mInterval = interval;
	}

	public void ResetCounter() {
		this.mCount = 0;
	}

	/// <summary>
	/// Fires only when the total strictly exceeds mInterval, then restarts from zero and drops any
	/// overshoot. With an interval of 0.5 and frames of 0.2, it fires on the third frame at 0.6.
	/// </summary>
	public void Update(float deltaTime) {
		mCount += deltaTime;
		if (mCount > mInterval) {
			mCount = 0;
			mActionCallback();
		}
	}
}
