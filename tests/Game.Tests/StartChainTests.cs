using System.Reflection;
using StandIn;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The start chain's jobs: the player's scenes in the engine stand-in against the server stand-in on a free loopback port.</summary>
public class StartChainTests : IDisposable
{
	readonly string dir = Directory.CreateTempSubdirectory("startchain-").FullName;
	readonly GameServer server = GameServer.Start(0);

	public StartChainTests()
	{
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

	[Fact]
	public void RegisterKeepsTheAccountAndShowsTheServersMessage()
	{
		Register("alice01", "secret1");
		Assert.True(Shows("Đăng ký thành công tài khoản alice01"));
		Assert.Equal("alice01", Input("TextFieldUsername"));
		Account a = Held("alice01");
		Assert.Equal(("secret1", "0912345678"), (a.Pass, a.Phone));
	}

	[Fact]
	public void LogInShowsNameAndBalanceInTheLobby()
	{
		Register("alice01", "secret1");
		Held("alice01").Balance = 1234000;
		LogIn("alice01", "secret1");
		WaitFor("SceneGames");
		Assert.Equal("alice01", Label("Button Info/Label"));
		Assert.Equal("1.234.000", Label("Button Koin/Label"));
		Assert.NotNull(Held("alice01").Conn);
	}

	[Fact]
	public void WrongPasswordShowsTheServersErrorAndStaysOnLogin()
	{
		Register("alice01", "secret1");
		LogIn("alice01", "secret2");
		Assert.True(UnityPlayer.RunUntil(() => Shows("Tên đăng nhập hoặc mật khẩu không đúng"), 10));
		Assert.Equal("SceneLogin", UnityPlayer.CurrentScene);
		Assert.Null(Held("alice01").Conn);
	}

	[Fact]
	public void EmptyFieldShowsTheClientsWarning()
	{
		WaitFor("SceneLogin");
		LogIn("alice01", "");
		Assert.True(Shows("Hãy nhập tên tài khoản và mật khẩu"));
		UnityPlayer.RunFor(1);
		Assert.Equal("SceneLogin", UnityPlayer.CurrentScene);
	}

	[Fact]
	public void StartingAgainLogsInWithTheSavedAccount()
	{
		Register("alice01", "secret1");
		LogIn("alice01", "secret1");
		WaitFor("SceneGames");
		StartPlayer();
		Assert.True(UnityPlayer.RunUntil(() => UnityPlayer.CurrentScene != "SplashScene", 10));
		Assert.Equal("SceneGames", UnityPlayer.CurrentScene);
		UnityPlayer.Frame(0.05f);
		Assert.Equal("alice01", Label("Button Info/Label"));
	}

	/// <summary>The player starts (again): the session closed, a fresh engine with the player's scene table, the first scene.</summary>
	static void StartPlayer()
	{
		BemContext.GetInstance().DisconnectSocket();
		Thread.Sleep(200); // the closed transport's last callbacks still clear the session's connected flag
		UnityPlayer.Reset();
		Program.RegisterScenes();
		UnityPlayer.LoadFirstScene();
	}

	static void WaitFor(string scene)
	{
		Assert.True(UnityPlayer.RunUntil(() => UnityPlayer.CurrentScene == scene, 10), "on " + UnityPlayer.CurrentScene + ", not " + scene);
		UnityPlayer.Frame(0.05f);
	}

	static void Register(string name, string password)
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

	static void LogIn(string name, string password)
	{
		UnityPlayer.Type(GameObject.Find("TextFieldUsername"), name);
		UnityPlayer.Type(GameObject.Find("TextFieldPassword"), password);
		Object.FindObjectOfType<LoginScene>().ButtonLoginClick();
	}

	static bool Shows(string text) { return Object.FindObjectsOfType<UILabel>().Any(l => l.gameObject.activeInHierarchy && l.text == text); }
	static string Label(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }
	static string Input(string path) { return GameObject.Find(path).GetComponent<UIInput>().value; }

	/// <summary>The server's account of that name (its lookup is internal to the stand-in).</summary>
	Account Held(string name)
	{
		return (Account)typeof(GameServer).GetMethod("Find", BindingFlags.NonPublic | BindingFlags.Instance, new[] { typeof(string) }).Invoke(server, new object[] { name });
	}
}
