// Stand-in helper for the native plug-ins: their answers reach the game on the main thread in a later frame, as on a device.
using System;
using System.Collections.Concurrent;
using UnityEngine;

internal class PluginRunner : MonoBehaviour
{
	static readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();
	static PluginRunner instance;

	/// <summary>Makes the runner object; call on the main thread before answers are posted.</summary>
	internal static void Ensure()
	{
		if (instance != null) return;
		GameObject go = new GameObject("PluginRunner");
		DontDestroyOnLoad(go);
		instance = go.AddComponent<PluginRunner>();
	}

	/// <summary>Queues an answer (from any thread) for the next frame.</summary>
	internal static void Post(Action answer) { queue.Enqueue(answer); }

	void Update()
	{
		Action a;
		while (queue.TryDequeue(out a))
		{
			try { a(); }
			catch (Exception e) { Debug.LogError(e.ToString()); }
		}
	}
}
