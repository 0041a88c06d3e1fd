using System.Net.Sockets;
using bem.proto;
using StandIn;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Base of the job tests: the player's scenes in the engine stand-in against the server stand-in on a free loopback port.</summary>
public abstract class JobTest : IDisposable
{
	readonly string dir = Directory.CreateTempSubdirectory("job-").FullName;
	protected readonly GameServer server = GameServer.Start(0);
	readonly double timeScale = GameServer.TimeScale;

	protected JobTest()
	{
		ThreadPool.SetMinThreads(64, 64); // the client's socket blocks a pool thread per read; the in-process server's timers need free ones
		File.WriteAllText(Path.Combine(dir, "servers.txt"), "127.0.0.1 " + server.Port + " 1 local 1\n");
		UnityPlayer.PersistentDataPath = dir;
		UnityPlayer.StreamingAssetsPath = dir;
		StartPlayer();
	}

	public void Dispose()
	{
		GameServer.TimeScale = timeScale;
		GameServer.NextDeck = null;
		BemContext.GetInstance().DisconnectSocket();
		server.Stop();
		UnityPlayer.Reset();
		Directory.Delete(dir, true);
	}

	/// <summary>The player starts (again): the session closed, a fresh engine with the player's scene table, the first scene.</summary>
	protected static void StartPlayer()
	{
		BemContext.GetInstance().DisconnectSocket();
		Thread.Sleep(200); // the closed transport's last callbacks still clear the session's connected flag
		UnityPlayer.Reset();
		Program.RegisterScenes();
		UnityPlayer.LoadFirstScene();
	}

	protected static void WaitFor(string scene)
	{
		Assert.True(UnityPlayer.RunUntil(() => UnityPlayer.CurrentScene == scene, 10), "on " + UnityPlayer.CurrentScene + ", not " + scene);
		UnityPlayer.Frame(0.05f);
	}

	protected static void Register(string name, string password)
	{
		WaitFor("SceneLogin");
		Object.FindObjectOfType<LoginScene>().ButtonRegisterClick();
		WaitFor("SceneRegister");
		Type("TextFieldUsername", name);
		Type("TextFieldPassword", password);
		Type("TextFieldPassword2", password);
		Type("TextFieldPhone", "0912345678");
		Object.FindObjectOfType<RegisterScene>().ButtonRegisterClick();
		WaitFor("SceneLogin");
	}

	protected static void LogIn(string name, string password)
	{
		Type("TextFieldUsername", name);
		Type("TextFieldPassword", password);
		Object.FindObjectOfType<LoginScene>().ButtonLoginClick();
	}

	/// <summary>A registered account, logged in and in the lobby.</summary>
	protected static void InLobby(string name, string password = "secret1")
	{
		Register(name, password);
		LogIn(name, password);
		WaitFor("SceneGames");
	}

	protected static bool Shows(string text) { return Object.FindObjectsOfType<UILabel>().Any(l => l.text == text); }
	protected static bool ShowsSoon(string text, float seconds = 10) { return UnityPlayer.RunUntil(() => Shows(text), seconds); }
	protected static string Label(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }
	protected static string Input(string path) { return GameObject.Find(path).GetComponent<UIInput>().value; }
	protected static void Type(string path, string text) { UnityPlayer.Type(GameObject.Find(path), text); }

	protected static T Find<T>(Func<T, bool> which = null) where T : Component
	{
		return Object.FindObjectsOfType<T>().FirstOrDefault(x => which == null || which(x));
	}

	/// <summary>Taps the button of that sprite (the lobby's game and top-list buttons).</summary>
	protected static void Tap(string sprite) { Object.FindObjectsOfType<ButtonBaseScript>().First(b => b.GetComponent<UISprite>().spriteName == sprite).ButtonClick(); }

	/// <summary>From the table list, joins the first table of blind 100 and waits for its game script.</summary>
	protected static void JoinBlind100<T>() where T : Component
	{
		WaitFor("SceneTables");
		Func<CellGambTable> cell = () => Object.FindObjectsOfType<CellGambTable>().FirstOrDefault(c => c.tableInfo.mBlind == 100);
		Assert.True(UnityPlayer.RunUntil(() => cell() != null, 10));
		cell().GetComponent<ButtonBaseScript>().ButtonClick();
		Assert.True(UnityPlayer.RunUntil(() => Object.FindObjectOfType<T>() != null, 10));
	}

	/// <summary>The table's action button of that label, or null.</summary>
	protected static ButtonBaseScript Action(string label)
	{
		return Object.FindObjectsOfType<ButtonBaseScript>().FirstOrDefault(b => b.name.StartsWith("Button") && b.transform.parent.name == "PanelGameAction"
			&& b.GetComponentsInChildren<UILabel>().Any(l => l.text == label));
	}

	/// <summary>Presses the action button of that label once it shows.</summary>
	protected static void Act(string label)
	{
		Assert.True(UnityPlayer.RunUntil(() => Action(label) != null, 10), "no " + label);
		Action(label).ButtonClick();
		UnityPlayer.Frame(0.05f);
	}

	/// <summary>Presses it and waits until the server's answer takes it away.</summary>
	protected static void Press(string label)
	{
		Act(label);
		UnityPlayer.RunUntil(() => Action(label) == null, 2);
	}

	/// <summary>What the client wrote to standard output (the device's log) while the action ran.</summary>
	protected static string Logged(System.Action action)
	{
		TextWriter was = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { action(); } finally { Console.SetOut(was); }
		return log.ToString();
	}

	/// <summary>The server's account of that name.</summary>
	protected Account Held(string name) { return server.Find(name); }

	/// <summary>Another player's connection to the server stand-in, logged in as the client's session does ([name], then TransmitAuth's [seed], [name, EncryptNew(password, seed)] with the seed of the reply), that then sends these requests.</summary>
	protected TcpClient Connect(string name, string password, params (int service, CommonVectorValue body)[] requests)
	{
		TcpClient tcp = new TcpClient("127.0.0.1", server.Port) { ReceiveTimeout = 10000 };
		Send(tcp, BemConstants.SERVICE_LOGIN, V(new long[0], name));
		byte[] head = new byte[10], body;
		do {
			tcp.GetStream().ReadExactly(head);
			tcp.GetStream().ReadExactly(body = new byte[(head[6] << 24) | (head[7] << 16) | (head[8] << 8) | head[9]]);
		} while (((head[2] << 24) | (head[3] << 16) | (head[4] << 8) | head[5]) != BemConstants.SERVICE_LOGIN);
		int seed = ((LoginResponse)new BmLibSerializer().Deserialize(new MemoryStream(body), null, typeof(LoginResponse))).seedCode;
		Send(tcp, BemConstants.SERVICE_LOGIN, V(new long[] { seed }, name, RallatorUtil.EncryptNew(password, seed)));
		foreach (var r in requests) Send(tcp, r.service, r.body);
		return tcp;
	}

	/// <summary>Sends a frame as the client's session does.</summary>
	protected static void Send(TcpClient tcp, int service, CommonVectorValue body)
	{
		MemoryStream ms = new MemoryStream();
		new BmLibSerializer().Serialize(ms, body);
		byte[] b = ms.ToArray(), head = { (byte)'K', (byte)'2', 0, 0, 0, 0, 0, 0, 0, 0 };
		for (int i = 0; i < 4; i++) { head[2 + i] = (byte)(service >> (24 - 8 * i)); head[6 + i] = (byte)(b.Length >> (24 - 8 * i)); }
		tcp.GetStream().Write(head.Concat(b).ToArray());
	}

	protected static CommonVectorValue V(long[] ints, params string[] strs)
	{
		CommonVectorValue v = new CommonVectorValue();
		v.lstIntValue.AddRange(ints);
		v.lstStringValue.AddRange(strs);
		return v;
	}
}
