// Stand-in for NGUI's tweens: UITweener and TweenPosition/Scale/Rotation/Alpha, moving their value over the loop's time.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	public float duration = 1f;
	[SerializeField] float mFactor;

	/// <summary>Blank tweens wait for PlayForward/Begin (as a scene's scripted tweens do); a turned-on one plays.</summary>
	protected UITweener() { enabled = false; }

	float amountPerDelta { get { return duration > 0f ? 1f / duration : 1000f; } }

	void Update()
	{
		mFactor += amountPerDelta * Time.unscaledDeltaTime;
		if (mFactor >= 1f || mFactor <= 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			OnUpdate(mFactor, true);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else OnUpdate(mFactor, false);
	}

	/// <summary>Sets the value for factor (0 = from, 1 = to).</summary>
	protected abstract void OnUpdate(float factor, bool isFinished);

	public void PlayForward() { enabled = true; }

	/// <summary>Back to the start, the value set there.</summary>
	public void ResetToBeginning()
	{
		mFactor = 0f;
		OnUpdate(mFactor, false);
	}

	public void RemoveOnFinished(EventDelegate del) { onFinished.Remove(del); }

	/// <summary>The object's tween of type T, set to play from the start over duration seconds.</summary>
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.enabled = true;
		if (duration <= 0f) { comp.OnUpdate(1f, true); comp.enabled = false; }
		return comp;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }
	protected override void OnUpdate(float f, bool isFinished) { value = from * (1f - f) + to * f; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }
	protected override void OnUpdate(float f, bool isFinished) { value = from * (1f - f) + to * f; }
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	public Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }
	protected override void OnUpdate(float f, bool isFinished) { value = Quaternion.Euler(from * (1f - f) + to * f); }
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	float mAlpha = 1f;

	/// <summary>The alpha of the object's widget or panel.</summary>
	public float value
	{
		get { UIRect r = GetComponent<UIRect>(); return r != null ? r.alpha : mAlpha; }
		set { mAlpha = value; UIRect r = GetComponent<UIRect>(); if (r != null) r.alpha = value; }
	}
	protected override void OnUpdate(float f, bool isFinished) { value = Mathf.Lerp(from, to, f); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha t = Begin<TweenAlpha>(go, duration);
		t.from = t.value;
		t.to = alpha;
		if (duration <= 0f) t.value = alpha;
		return t;
	}
}
