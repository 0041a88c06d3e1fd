using StandIn;
using UnityEngine;
using Xunit;

/// <summary>The start chain's jobs: the player's scenes in the engine stand-in against the server stand-in on a free loopback port.</summary>
public class StartChainTests : JobTest
{
	[Fact]
	public void RegisterKeepsTheAccountAndShowsTheServersMessage()
	{
		Register("alice01", "secret1");
		Assert.True(Shows("Đăng ký thành công tài khoản alice01"));
		Assert.Equal("alice01", Input("TextFieldUsername"));
		Account a = Held("alice01");
		// The phone number is not passed to Register here, yet the held account is expected to
		// have one.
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
		// 1234000 is shown with dots grouping the thousands.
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
		// Conn stays null after a rejected login, while a successful one sets it.
		Assert.Null(Held("alice01").Conn);
	}

	[Fact]
	public void EmptyFieldShowsTheClientsWarning()
	{
		WaitFor("SceneLogin");
		LogIn("alice01", "");
		Assert.True(Shows("Hãy nhập tên tài khoản và mật khẩu"));
		// Runs one more second to check that no scene change follows the warning.
		UnityPlayer.RunFor(1);
		Assert.Equal("SceneLogin", UnityPlayer.CurrentScene);
	}

	[Fact]
	public void StartingAgainLogsInWithTheSavedAccount()
	{
		Register("alice01", "secret1");
		LogIn("alice01", "secret1");
		WaitFor("SceneGames");
		// Restarts the player with the account from the earlier login, without calling LogIn
		// again.
		StartPlayer();
		Assert.True(UnityPlayer.RunUntil(() => UnityPlayer.CurrentScene != "SplashScene", 10));
		Assert.Equal("SceneGames", UnityPlayer.CurrentScene);
		UnityPlayer.Frame(0.05f);
		Assert.Equal("alice01", Label("Button Info/Label"));
	}
}
