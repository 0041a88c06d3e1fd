// Stand-in for the Unity player: loads SplashScene, runs frames in real time and takes commands from standard input.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Program
{
	/// <summary>Scene name (build order, SplashScene first) and the scripts on its "UI Root".</summary>
	public static readonly string[][] Scenes = {
		new[] { "SplashScene", "SplashScene" },
		new[] { "SceneLogin", "LoginScene" },
		new[] { "SceneRegister", "RegisterScene" },
		new[] { "SceneGames", "GamesScene" },
		new[] { "SceneTables", "TablesScene" },
		new[] { "ScenePokerTables", "TablesPokerScene" },
		new[] { "SceneGame4", "GameScriptFactory" },
		new[] { "SceneGame9", "GameScriptFactory" },
		new[] { "SceneGame4New", "GameScriptFactory2" },
		new[] { "SceneGameTaiXiu", "GameScriptFactory" },
		new[] { "SceneGameXocdia", "GameScriptFactory", "GameXocdia" },
		new[] { "SceneGameBauCua", "GameScriptFactory", "GameBaucua" },
		new[] { "SceneGameCatte", "GameScriptFactory", "GameCatte" },
		// The factory's Start turns GameXito off for poker (before GameXito's Start) and adds GamePoker9.
		new[] { "ScenePokerGame9", "GameScriptFactory", "GameXito" },
		new[] { "SceneFriend", "FriendScene" },
		new[] { "SceneKoinTransfer", "TransferKoinScene" },
		new[] { "ScenePlayerInfo", "PlayerInfoScene" },
		new[] { "SceneHelp", "HelpScene" },
		new[] { "SceneNotify", "NotifyScene" },
		new[] { "SceneHoiDapAM", "HoidapScene" },
		new[] { "SceneFreeKoin", "FreeKoinScene" },
		new[] { "SceneFreeKoinFacebook", "FreeKoinFacebookScene" },
		new[] { "SceneFreeKoinPresent", "SceneFreeKoinPresent" },
		new[] { "SceneTopLevel", "TopLevelScene" },
		new[] { "SceneTopRich", "TopRichScene" },
		new[] { "SceneTopVip", "TopVipScene" },
		new[] { "SceneGameLottery", "LotteryScene" },
		new[] { "ScenePokerTutorial" },
	};

	static int Main(string[] args)
	{
		string data = Environment.GetEnvironmentVariable("PLAYER_DATA")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-player");
		string assets = FindUp("Game/StreamingAssets");
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--data") data = args[i + 1];
			else if (args[i] == "--assets") assets = args[i + 1];
		}
		Directory.CreateDirectory(data);
		UnityPlayer.PersistentDataPath = Path.GetFullPath(data);
		UnityPlayer.StreamingAssetsPath = Path.GetFullPath(assets);
		Console.WriteLine("# data " + UnityPlayer.PersistentDataPath + ", assets " + UnityPlayer.StreamingAssetsPath);
		RegisterScenes();

		BlockingCollection<string> commands = new BlockingCollection<string>();
		Thread reader = new Thread(() => {
			string line;
			while ((line = Console.ReadLine()) != null) commands.Add(line);
			commands.CompleteAdding();
		});
		reader.IsBackground = true;
		reader.Start();

		UnityPlayer.LoadFirstScene();
		Stopwatch clock = Stopwatch.StartNew();
		double last = 0, waitUntil = 0;
		while (!UnityPlayer.QuitRequested)
		{
			double now = clock.Elapsed.TotalSeconds;
			UnityPlayer.Frame((float)Math.Min(now - last, 0.1));
			last = now;
			string cmd;
			if (now >= waitUntil && commands.TryTake(out cmd))
			{
				Console.WriteLine("> " + cmd);
				try
				{
					double wait = Run(cmd.Trim());
					if (wait < 0) break;
					waitUntil = now + wait;
				}
				catch (Exception e) { Console.WriteLine("! " + e.Message); }
			}
			else if (now >= waitUntil && commands.IsCompleted) break;
			Thread.Sleep(Math.Max(0, 33 - (int)((clock.Elapsed.TotalSeconds - now) * 1000)));
		}
		Console.WriteLine("# quit");
		return 0;
	}

	/// <summary>Registers the scene table with the engine stand-in (the tests use it too).</summary>
	public static void RegisterScenes()
	{
		foreach (string[] scene in Scenes)
		{
			List<Type> scripts = new List<Type>();
			for (int i = 1; i < scene.Length; i++)
			{
				Type t = Type.GetType(scene[i] + ", Game");
				if (t != null) scripts.Add(t);
				else Console.WriteLine("# warning: " + scene[0] + ": class " + scene[i] + " is not in the build, skipped");
			}
			UnityPlayer.RegisterScene(scene[0], scripts.ToArray());
		}
		// Prefab layout the jobs need: the tai xiu mini round history strip (10 buttons wide), dice and their places; the four lô xiên number fields and its slider; the create-table stake slider wired to its panel; the lobby scene's four tycoon avatars.
		UnityPlayer.PrefabLayouts["PanelTaiXiuMini"] = p => {
			PanelTaiXiuMini tx = p.GetComponent<PanelTaiXiuMini>();
			tx.mBoxHistoryScript.mGoPointEnd.transform.localPosition = new Vector3(300f, 0f, 0f);
			tx.mListGoDice = new[] { p.transform.Find("Dice1").gameObject, p.transform.Find("Dice2").gameObject, p.transform.Find("Dice3").gameObject };
			tx.mListDicePosition = new[] { p.transform.Find("DicePlaces").gameObject };
		};
		foreach (string create in new[] { "PanelCreateTable", "PanelCreateTableNoNumberPlayer" })
			UnityPlayer.PrefabLayouts[create] = p => {
				PanelCreateTable panel = p.GetComponent<PanelCreateTable>();
				panel.mGoTextBlind = p.transform.Find("Content/TextBlind").gameObject;
				p.transform.Find("Content/ControlSlider").GetComponent<UISlider>().onChange.Add(new EventDelegate(panel, "ValueSliderChanged"));
			};
		UnityPlayer.PrefabLayouts["SceneGames"] = root => {
			for (int i = 1; i <= 4; i++) root.GetComponent<GamesScene>().mLstTycoon.Add(root.transform.Find("Tycoon" + i).gameObject);
		};
		// The tai xiu table's bowl with three dice and their places, and its gates (ids as the server stand-in counts them: 0 xỉu, 1 tài, 2..7 the faces 1..6).
		UnityPlayer.PrefabLayouts["SceneGameTaiXiu"] = root => {
			Transform plate = root.transform.Find("PanelPlateAndBowl");
			plate.GetComponent<TaiXiuPlateNBowl>().mListGoDice = new[] { plate.Find("Dice1").gameObject, plate.Find("Dice2").gameObject, plate.Find("Dice3").gameObject };
			plate.GetComponent<TaiXiuPlateNBowl>().mListDicePosition = new[] { plate.Find("DicePlaces").gameObject };
			root.transform.Find("GroupGateLeft/GateXiu").GetComponent<GateTaiXiuScript>().mGateId = 0;
			root.transform.Find("GroupGateRight/GateTai").GetComponent<GateTaiXiuScript>().mGateId = 1;
			for (int i = 1; i <= 6; i++) root.transform.Find("Group1/GateFace" + i).GetComponent<GateTaiXiuScript>().mGateId = i + 1;
		};
		// The koin slider panels (prefab, slider, script): the slider runs the script's ValueChanged.
		foreach (string[] k in new[] { new[] { "PanelSetBlind", "Content/ControlSlider", "PanelKoinSlider" }, new[] { "PanelBuyIn", "Content/ControlSlider", "PanelKoinSlider" }, new[] { "PanelRaise", "VerSeekBar/ControlSlider", "PanelRaise" } })
			UnityPlayer.PrefabLayouts[k[0]] = p => p.transform.Find(k[1]).GetComponent<UISlider>().onChange.Add(new EventDelegate((MonoBehaviour)p.GetComponent(k[2]), "ValueChanged"));
		UnityPlayer.PrefabLayouts["Lottery/PanelBetLottery"] = p => {
			LotteryLoXien xien = p.GetComponent<PanelBetLottery>().mGroupLoXien.GetComponent<LotteryLoXien>();
			for (int i = 1; i <= 4; i++) xien.mListTextLoXien.Add(xien.transform.Find("InputNumber" + i).gameObject);
			xien.mSlider.onChange.Add(new EventDelegate(xien, "SliderValueChanged"));
			LotteryLoDeBacang loDe = p.GetComponent<PanelBetLottery>().mGroupLoDeBacang.GetComponent<LotteryLoDeBacang>();
			loDe.mSlider.onChange.Add(new EventDelegate(loDe, "SliderValueChanged"));
		};
		// The safe's deposit and withdraw panels carry their scripts and amount fields; their sliders run the scripts' ValueSliderChanged.
		UnityPlayer.PrefabLayouts["PanelGuiKoin2"] = p => {
			PanelGuiKoinKet panel = p.AddComponent<PanelGuiKoinKet>();
			panel.mGoTextBlind = p.transform.Find("Content/TextBlind").gameObject;
			p.transform.Find("Content/ControlSlider").GetComponent<UISlider>().onChange.Add(new EventDelegate(panel, "ValueSliderChanged"));
		};
		UnityPlayer.PrefabLayouts["PanelRutKoin2"] = p => {
			PanelRutKoinKet panel = p.AddComponent<PanelRutKoinKet>();
			panel.mGoTextBlind = p.transform.Find("Content/TextBlind").gameObject;
			p.transform.Find("Content/ControlSlider").GetComponent<UISlider>().onChange.Add(new EventDelegate(panel, "ValueSliderChanged"));
		};
		// The game variants' popup holds its arrow and the row of variant buttons.
		UnityPlayer.PrefabLayouts["PanelSubGame"] = p => { p.transform.Find("ArrowUp"); p.transform.Find("SubGame"); };
		// The safe's password prefabs carry their panel scripts.
		UnityPlayer.PrefabLayouts["PanelDatMKKet"] = p => p.AddComponent<PanelSetPwdKet>();
		UnityPlayer.PrefabLayouts["PanelDoiMKKet"] = p => p.AddComponent<PanelChangePwdKet>();
		// A toast's fade (TIME_FADE_OUT long) ends in CloseToastBox; the hỏi đáp chat cells sit in a scroll view, so each carries its UIDragScrollView.
		UnityPlayer.PrefabLayouts["PanelToast"] = p => {
			ToastBoxScript toast = p.AddComponent<ToastBoxScript>();
			TweenAlpha fade = p.transform.Find("tweenAlpha").GetComponent<TweenAlpha>();
			fade.duration = 0.6f;
			fade.onFinished.Add(new EventDelegate(toast, "CloseToastBox"));
		};
		foreach (string cell in new[] { "CellHoidapAd", "CellHoidapUs" }) UnityPlayer.PrefabLayouts[cell] = p => p.AddComponent<UIDragScrollView>();
		// The gift code dialog's label is its input's.
		UnityPlayer.PrefabLayouts["PanelCodePresent"] = p => p.GetComponent<PanelCodePresent>().codeLbl = p.transform.Find("Content/TextCode/Label").GetComponent<UILabel>();
		// The shop's in-app packages, hidden until the store lists them, each naming its product (AndroidPayment's PRODUCT_PACKAGE_1..6).
		UnityPlayer.PrefabLayouts["PanelTopUp"] = p => {
			PanelTopUp shop = p.GetComponent<PanelTopUp>();
			for (int i = 1; i <= 6; i++) {
				GameObject item = shop.layoutIAP.transform.Find("Scroll View/ButtonIap" + i).gameObject;
				item.GetComponent<IapButton>().mProductId = "wm26.type" + i;
				item.SetActive(false);
				shop.mLstGoIapItem.Add(item);
			}
		};
	}

	/// <summary>Runs one command; returns the seconds to wait before the next (-1: quit).</summary>
	static double Run(string line)
	{
		string[] w = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return 0;
		string rest = w.Length > 1 ? w[1].Trim() : "";
		switch (w[0])
		{
			case "quit": return -1;
			case "wait": return double.Parse(rest, CultureInfo.InvariantCulture);
			case "show": Show(); return 0;
			case "key": UnityPlayer.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); return 0;
			case "click": UnityPlayer.Click(Find(rest, out _)); return 0;
			case "type":
				string text;
				GameObject input = Find(rest, out text, true);
				UnityPlayer.Type(input, text);
				return 0;
			case "call": Call(rest); return 0;
			case "drag": Drag(rest); return 0;
			default: throw new ArgumentException("commands: show, call [<path>] <Class>.<Method> [args], click <path>, drag <path> <onto path>, type <path> <text>, key <KeyCode>, wait <seconds>, quit");
		}
	}

	/// <summary>The screen: the scene, then each active label, input and button with its object path (#n: the n-th of that path).
	/// A project script's public parameterless *Click method on an object is shown as a button too: what the editor wires to a button.</summary>
	static void Show()
	{
		Console.WriteLine("scene " + UnityPlayer.CurrentScene);
		foreach (KeyValuePair<string, Transform> e in Walk())
		{
			Transform t = e.Value;
			string path = e.Key;
			foreach (UILabel l in t.GetComponents<UILabel>()) if (l.enabled) Console.WriteLine("label  " + path + ": " + l.text);
			foreach (UIInput i in t.GetComponents<UIInput>()) if (i.enabled) Console.WriteLine("input  " + path + ": " + i.value);
			foreach (UIButton b in t.GetComponents<UIButton>()) if (b.enabled) Console.WriteLine("button " + path + (b.isEnabled ? "" : " (disabled)"));
			UISprite sprite = t.GetComponent<UISprite>();
			foreach (UIEventListener ev in t.GetComponents<UIEventListener>()) if (ev.onClick != null || ev.onPress != null) Console.WriteLine("button " + path + ": " + (ev.onClick != null ? "tap" : "drag") + " [" + sprite.spriteName + "]");
			foreach (MonoBehaviour m in t.GetComponents<MonoBehaviour>())
				if (m.GetType().Assembly.GetName().Name == "Game")
					foreach (MethodInfo mi in m.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
						if (mi.Name.EndsWith("Click") && mi.GetParameters().Length == 0 && mi.ReturnType == typeof(void))
							Console.WriteLine("button " + path + ": " + m.GetType().Name + "." + mi.Name + (sprite != null && !string.IsNullOrEmpty(sprite.spriteName) ? " [" + sprite.spriteName + "]" : ""));
		}
	}

	/// <summary>Every active object, depth first, by its path; a path that stands more than once gets #2, #3 ...</summary>
	static List<KeyValuePair<string, Transform>> Walk()
	{
		List<KeyValuePair<string, Transform>> all = new List<KeyValuePair<string, Transform>>();
		Dictionary<string, int> seen = new Dictionary<string, int>();
		Action<Transform> walk = null;
		walk = t => {
			if (!t.gameObject.activeInHierarchy) return;
			string path = PathOf(t);
			int n;
			seen[path] = n = seen.TryGetValue(path, out n) ? n + 1 : 1;
			all.Add(new KeyValuePair<string, Transform>(n > 1 ? path + "#" + n : path, t));
			foreach (Transform c in t) walk(c);
		};
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
			if (t.parent == null) walk(t);
		return all;
	}

	static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

	/// <summary>The active object whose path is (or ends with) the longest leading part of s that names one; the rest is left in tail.
	/// With make, a first word that names none is found as the scene's scripts find it (made on first use).</summary>
	static GameObject Find(string s, out string tail, bool make = false)
	{
		string[] words = s.Split(' ');
		List<KeyValuePair<string, Transform>> all = Walk();
		for (int n = words.Length; n > 0; n--)
		{
			string path = string.Join(" ", words, 0, n);
			foreach (KeyValuePair<string, Transform> e in all)
			{
				if (e.Key == path || e.Key.EndsWith("/" + path))
				{
					tail = string.Join(" ", words, n, words.Length - n);
					return e.Value.gameObject;
				}
			}
		}
		tail = string.Join(" ", words, 1, words.Length - 1);
		if (make) return GameObject.Find(words[0]);
		throw new ArgumentException("no active object at " + s);
	}

	/// <summary>A finger drag of one object onto another beside it: press, move by their distance in screen pixels (640 units high), release.</summary>
	static void Drag(string s)
	{
		string to;
		GameObject from = Find(s, out to);
		Vector3 d = (Find(to, out _).transform.localPosition - from.transform.localPosition) * Screen.height / 640f;
		from.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		from.SendMessage("OnDrag", new Vector2(d.x, d.y), SendMessageOptions.DontRequireReceiver);
		from.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>What a button wired in the editor does: that public method of the scene's component of that class.</summary>
	static void Call(string s)
	{
		GameObject on = null;
		if (!System.Text.RegularExpressions.Regex.IsMatch(s, @"^\w+\.\w+( |$)")) { on = Find(s, out s); }
		string[] w = s.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int dot = w.Length > 0 ? w[0].LastIndexOf('.') : -1;
		if (dot < 0) throw new ArgumentException("call <Class>.<Method> [args]");
		string cls = w[0].Substring(0, dot), name = w[0].Substring(dot + 1);
		Type type = Type.GetType(cls + ", Game") ?? Type.GetType(cls + ", UnityEngine");
		if (type == null) throw new ArgumentException("no class " + cls + " in the build");
		UnityEngine.Object[] found = on != null ? new UnityEngine.Object[] { on.GetComponent(type) } : UnityEngine.Object.FindObjectsOfType(type);
		if (found.Length == 0) throw new ArgumentException("no active " + cls + " in the scene");
		foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Instance))
		{
			ParameterInfo[] ps = m.GetParameters();
			if (m.Name != name || ps.Length != w.Length - 1) continue;
			object[] a = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++) a[i] = Arg(w[i + 1], ps[i].ParameterType);
			object r;
			try { r = m.Invoke(found[0], a); }
			catch (TargetInvocationException e) { Console.WriteLine("! " + e.InnerException); return; }
			if (m.ReturnType != typeof(void)) Console.WriteLine("= " + r);
			return;
		}
		throw new ArgumentException("no public " + cls + "." + name + " with " + (w.Length - 1) + " argument(s)");
	}

	static object Arg(string s, Type t)
	{
		if (t == typeof(GameObject)) return Find(s, out _);
		if (t.IsEnum) return Enum.Parse(t, s, true);
		return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
	}

	static string FindUp(string rel)
	{
		foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				if (Directory.Exists(Path.Combine(d.FullName, rel))) return Path.Combine(d.FullName, rel);
		return rel;
	}
}
