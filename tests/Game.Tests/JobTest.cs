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
		UnityPlayer.Type(GameObject.Find("TextFieldUsername"), name);
		UnityPlayer.Type(GameObject.Find("TextFieldPassword"), password);
		UnityPlayer.Type(GameObject.Find("TextFieldPassword2"), password);
		UnityPlayer.Type(GameObject.Find("TextFieldPhone"), "0912345678");
		Object.FindObjectOfType<RegisterScene>().ButtonRegisterClick();
		WaitFor("SceneLogin");
	}

	protected static void LogIn(string name, string password)
	{
		UnityPlayer.Type(GameObject.Find("TextFieldUsername"), name);
		UnityPlayer.Type(GameObject.Find("TextFieldPassword"), password);
		Object.FindObjectOfType<LoginScene>().ButtonLoginClick();
	}

	/// <summary>A registered account, logged in and in the lobby.</summary>
	protected static void InLobby(string name, string password = "secret1")
	{
		Register(name, password);
		LogIn(name, password);
		WaitFor("SceneGames");
	}

	protected static bool Shows(string text) { return Object.FindObjectsOfType<UILabel>().Any(l => l.gameObject.activeInHierarchy && l.text == text); }
	protected static bool ShowsSoon(string text, float seconds = 10) { return UnityPlayer.RunUntil(() => Shows(text), seconds); }
	protected static string Label(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }
	protected static string Input(string path) { return GameObject.Find(path).GetComponent<UIInput>().value; }

	/// <summary>The server's account of that name.</summary>
	protected Account Held(string name) { return server.Find(name); }

	/// <summary>Another player's connection to the server stand-in.</summary>
	protected TcpClient Connect() { return new TcpClient("127.0.0.1", server.Port); }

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
