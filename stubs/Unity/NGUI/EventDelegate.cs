// Stand-in for NGUI's EventDelegate: a callback (a delegate, or a target script and method name) kept in lists that Execute runs.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	readonly Callback mCallback;
	readonly MonoBehaviour mTarget;
	readonly string mMethodName;

	public EventDelegate(Callback call) { mCallback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

	/// <summary>The copy an instantiated prefab gets: a target inside the copied tree becomes its copy.</summary>
	internal EventDelegate Remap(Dictionary<Object, Object> map)
	{
		return mTarget != null && map.TryGetValue(mTarget, out Object t) ? new EventDelegate((MonoBehaviour)t, mMethodName) : this;
	}

	/// <summary>Calls the callback (a target's method by name, any access).</summary>
	public bool Execute()
	{
		if (mCallback != null) { mCallback(); return true; }
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
		Engine.CallMethod(mTarget, mMethodName);
		return true;
	}

	/// <summary>Runs every delegate of the list.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) if (d != null) d.Execute();
	}

	/// <summary>Adds the callback unless the list has it already.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		foreach (EventDelegate d in list) if (d.Equals(callback)) return d;
		EventDelegate n = new EventDelegate(callback);
		list.Add(n);
		return n;
	}

	/// <summary>Same callback (delegate, or target and method name).</summary>
	public override bool Equals(object obj)
	{
		if (obj is Callback c) return mCallback != null && mCallback.Equals(c);
		if (!(obj is EventDelegate e)) return false;
		if (mCallback != null) return mCallback.Equals(e.mCallback);
		return e.mCallback == null && ReferenceEquals(mTarget, e.mTarget) && mMethodName == e.mMethodName;
	}
	public override int GetHashCode() { return mMethodName != null ? mMethodName.GetHashCode() : mCallback != null ? mCallback.GetHashCode() : 0; }
}
