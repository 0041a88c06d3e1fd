// The player's side of the stand-in (not Unity API): the scene table and the frame loop that the console player and the tests drive.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class UnityPlayer
	{
		/// <summary>Folder of the PlayerPrefs file; set before the first use.</summary>
		public static string PersistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "unity-player-data");
		/// <summary>Folder of Application.streamingAssetsPath.</summary>
		public static string StreamingAssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		/// <summary>Name of the loaded scene ("" before the first load).</summary>
		public static string CurrentScene { get { return Engine.sceneName; } }
		/// <summary>What the editor laid out in a prefab that a blank one lacks, by Resources path or scene name (the player's table); run on the loaded prefab or the scene's "UI Root".</summary>
		public static readonly Dictionary<string, Action<GameObject>> PrefabLayouts = new Dictionary<string, Action<GameObject>>();
		/// <summary>True once the client called Application.Quit.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>Adds a scene: its name and the scripts put on its "UI Root"; build index = order of registration.</summary>
		public static void RegisterScene(string name, params Type[] scripts)
		{
			Engine.scenes.Add(new KeyValuePair<string, Type[]>(name, scripts));
		}

		/// <summary>Destroys every object, forgets the scenes and sets the clock to 0 (for tests).</summary>
		public static void Reset()
		{
			Engine.Reset();
			QuitRequested = false;
		}

		/// <summary>Loads the scene of build index 0 now.</summary>
		public static void LoadFirstScene() { LoadScene(Engine.scenes[0].Key); }

		/// <summary>Loads the scene now (at the end of the frame when called from a script).</summary>
		public static void LoadScene(string name)
		{
			if (Engine.inFrame) Engine.RequestLoad(name);
			else Engine.DoLoad(name);
		}

		/// <summary>Runs one frame of deltaSeconds: Start, Update, invokes, coroutines, LateUpdate, end-of-frame destroys and scene loads.</summary>
		public static void Frame(float deltaSeconds) { Engine.Frame(deltaSeconds); }

		/// <summary>Runs 0.05 s frames for that much simulated time.</summary>
		public static void RunFor(float seconds) { Run(() => false, seconds); }

		/// <summary>Runs 0.05 s frames (~5 ms of real time apart) until cond is true (checked before each frame) or timeoutSeconds of simulated time passed;
		/// then, while cond is false and less than timeoutSeconds of real time passed since the call, frames of no time (Update runs and the session's
		/// events come in; the game's timers see no more than timeoutSeconds), so a slow machine's answer is still waited for; returns cond.</summary>
		public static bool RunUntil(Func<bool> cond, float timeoutSeconds)
		{
			System.Diagnostics.Stopwatch real = System.Diagnostics.Stopwatch.StartNew();
			if (Run(cond, timeoutSeconds)) return true;
			while (!cond() && real.Elapsed.TotalSeconds < timeoutSeconds)
			{
				Frame(0f);
				System.Threading.Thread.Sleep(5);
			}
			return cond();
		}

		static bool Run(Func<bool> cond, float seconds)
		{
			for (float t = 0f; t < seconds - 1e-4f; t += 0.05f)
			{
				if (cond()) return true;
				Frame(0.05f);
				System.Threading.Thread.Sleep(5);
			}
			return cond();
		}

		/// <summary>Presses a key: Input.GetKeyDown(key) is true during the next frame.</summary>
		public static void PressKey(KeyCode key) { lock (Input.pressed) Input.pressed.Add(key); }

		/// <summary>A tap as NGUI delivers it: OnPress(true), OnPress(false), then OnClick to the object (buttons, toggles, listeners, scripts).</summary>
		public static void Click(GameObject go)
		{
			go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>Typing into an input: sets its UIInput.value.</summary>
		public static void Type(GameObject go, string text) { go.GetComponent<UIInput>().value = text; }
	}
}
