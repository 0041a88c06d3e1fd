// Stand-in for the iTween plug-in: moves or scales a GameObject over the engine's time, then sends oncomplete.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutSine, easeOutQuart, easeOutCirc, easeInOutCirc, easeInBack }

	string kind;
	Hashtable args;
	float elapsed, time;
	bool local, unscaled, running;
	Vector3 from, to;
	EaseType ease;

	/// <summary>Moves to "position" in "time" seconds.</summary>
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }

	/// <summary>Scales to "scale" in "time" seconds.</summary>
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		// A new tween of the same kind replaces the one the object still runs.
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.kind == kind) { old.kind = null; Destroy(old); }
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		// Only time, islocal, ignoretimescale, easetype and the position or scale key are read
		// here. iTween's delay, speed and its other keys are ignored.
		t.time = Num(args, "time", 1f);
		t.local = args["islocal"] is bool b && b;
		t.unscaled = args["ignoretimescale"] is bool u && u;
		// A missing easetype, or one given as a string, gives linear here. iTween parses string
		// names, and its default is easeOutExpo.
		t.ease = args["easetype"] is EaseType e ? e : EaseType.linear;
	}

	static float Num(Hashtable args, string key, float def) { return args[key] == null ? def : Convert.ToSingle(args[key]); }

	Vector3 Current
	{
		get { return kind == "scale" ? transform.localScale : local ? transform.localPosition : transform.position; }
		set { if (kind == "scale") transform.localScale = value; else if (local) transform.localPosition = value; else transform.position = value; }
	}

	void Update()
	{
		if (kind == null) return;
		elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!running)
		{
			running = true;
			from = Current;
			to = args[kind == "scale" ? "scale" : "position"] is Vector3 v ? v : from;
		}
		float p = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
		float k = Ease(ease, p);
		Current = from + (to - from) * k;
		if (p < 1f) return;
		kind = null;
		Destroy(this);
		if (args["oncomplete"] is string method)
		{
			GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
			receiver.SendMessage(method, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
	}

	static float Ease(EaseType e, float t)
	{
		switch (e)
		{
			case EaseType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
			case EaseType.easeOutQuart: return 1f - (float)Math.Pow(1 - t, 4);
			case EaseType.easeOutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
			case EaseType.easeInOutCirc:
				return t < 0.5f ? (1f - (float)Math.Sqrt(1 - 4 * t * t)) / 2f : ((float)Math.Sqrt(1 - (2 * t - 2) * (2 * t - 2)) + 1f) / 2f;
			case EaseType.easeInBack: { const float s = 1.70158f; return t * t * ((s + 1) * t - s); }
			default: return t;
		}
	}
}
