/*
 * Each test drives the game client from its login scene, calling the scene and panel scripts'
 * button handlers directly instead of clicking, then waits for a scene or a text and checks both
 * the screen and the server-side account that Held returns. Waits are in simulated seconds: RunFor
 * and RunUntil run 0.05 s frames, and RunUntil only falls back to real time when game time runs
 * out. Vietnamese strings are the exact texts the client must show.
 */
using StandIn;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The account jobs (quick and Facebook play, linking, password, avatar, update, log out, quit) and rules, notices, profile and settings.</summary>
public class AccountTests : JobTest
{
	/// <summary>
	/// Looked up again on every call rather than kept, because a scene load replaces the scripts;
	/// gives the first live object of that type.
	/// </summary>
	static T Scene<T>() where T : Object { return Object.FindObjectOfType<T>(); }

	/// <summary>
	/// The menu panel has to exist as soon as ButtonMenuClick returns, since no frame runs before
	/// the item's handler is called on it.
	/// </summary>
	static void OpenMenu(Action<PanelHomeMenu> item)
	{
		Scene<GamesScene>().ButtonMenuClick();
		item(Scene<PanelHomeMenu>());
	}

	[Fact]
	public void QuickPlayMakesADeviceAccountThatLinkingGivesAName()
	{
		WaitFor("SceneLogin");
		Scene<LoginScene>().ButtonLoginQuickClick();
		WaitFor("SceneGames");
		// Quick play makes the name itself, so the account is found by the text on the lobby's
		// info button.
		Account guest = Held(Label("Button Info/Label"));
		Assert.True(guest.Quick && guest.Device == BemContext.GetInstance().deviceId);
		Assert.True(ShowsSoon("Liên kết tài khoản"));
		Scene<PanelLinkAccount>().ButtonOkToLinkClick();
		WaitFor("SceneRegister");
		Assert.Equal("Liên kết tài khoản đăng ký", Scene<RegisterScene>().mLblSceneTitle.text);
		Type("TextFieldUsername", "linked01");
		Type("TextFieldPassword", "secret1");
		Type("TextFieldPassword2", "secret1");
		Type("TextFieldPhone", "0912345678");
		Scene<RegisterScene>().ButtonRegisterClick();
		WaitFor("SceneGames");
		Assert.True(ShowsSoon("Liên kết thành công. Bạn có thể đăng nhập bằng tài khoản đăng ký hoặc chơi nhanh"));
		// Same rather than Equal: linking must rename the guest account in place, not create a
		// second one, and store the form's password on it.
		Assert.Same(guest, Held("linked01"));
		Assert.Equal("secret1", guest.Pass);
	}

	[Fact]
	public void FacebookLogInPlaysWithTheFacebookUsersAccount()
	{
		WaitFor("SceneLogin");
		Scene<LoginScene>().ButtonLoginFbClick();
		WaitFor("SceneGames");
		// The Facebook account is held under "fb" plus the user id of the current access token.
		Account a = Held("fb" + Facebook.Unity.AccessToken.CurrentAccessToken.UserId);
		Assert.NotNull(a.Conn);
		Assert.Equal(BemConstants.LOGIN_FACEBOOK, CommonPreference.GetInstance().GetLoginType());
	}

	[Fact]
	public void ChangedPasswordIsKeptOnlyWhenBothFieldsMatch()
	{
		InLobby("alice01");
		Scene<GamesScene>().ButtonInfoClick();
		WaitFor("ScenePlayerInfo");
		Scene<PlayerInfoScene>().ButtonChangePwdClick();
		Transform panel = Scene<PanelChangePwd>().transform;
		UnityPlayer.Type(panel.Find("Content/TextPwd1").gameObject, "newpass1");
		UnityPlayer.Type(panel.Find("Content/TextPwd2").gameObject, "newpass2");
		Scene<PanelChangePwd>().ButtonChangePwdClick();
		// The first try differs on purpose; only after the matching retry must the new password be
		// on the account.
		Assert.True(Shows("Mật khẩu nhập lại không khớp"));
		UnityPlayer.Type(panel.Find("Content/TextPwd2").gameObject, "newpass1");
		Scene<PanelChangePwd>().ButtonChangePwdClick();
		Assert.True(ShowsSoon("Đổi mật khẩu thành công"));
		Assert.Equal("newpass1", Held("alice01").Pass);
		StartPlayer(); // the next start logs in with the new password
		WaitFor("SceneGames");
	}

	[Fact]
	public void PickedPictureIsUploadedAndSetAsTheAvatar()
	{
		InLobby("alice01");
		Scene<GamesScene>().ButtonInfoClick();
		WaitFor("ScenePlayerInfo");
		byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");
		File.WriteAllBytes(Directory.CreateDirectory(Path.Combine(UnityPlayer.PersistentDataPath, "gallery")).FullName + "/me.png", png);
		Scene<PlayerInfoScene>().ButtonChangeAvtClick();
		Scene<PanelChooseChangeAva>().chooseAvaClick();
		// Avatar stays empty until the upload lands; frames run for up to 10 simulated seconds,
		// then RunUntil keeps waiting in real time.
		Assert.True(UnityPlayer.RunUntil(() => Held("alice01").Avatar != "", 10));
		// The expected name is "avt_", the account id, "_" and the file's byte count (id 7 and a
		// 95-byte file would give avt_7_95); the tuple checks it and the avatar texture's width in
		// one assert.
		Assert.Equal(("avt_" + Held("alice01").Id + "_" + png.Length, 1), (Held("alice01").Avatar, GameObject.Find("PanelInfo/TextureAvt").GetComponent<UITexture>().mainTexture.width));
		Assert.Equal(Held("alice01").Avatar, BemContext.GetInstance().imageAvatarName);
	}

	[Fact]
	public void NewerVersionOffersTheUpdateBeforeTheLobby()
	{
		// A recommended version only offers the update; closing the panel still lets the player
		// into the lobby.
		server.RecommendVersion = "4.0.0";
		Register("alice01", "secret1");
		LogIn("alice01", "secret1");
		Assert.True(ShowsSoon("Đã có phiên bản 4.0.0, bạn có muốn cập nhật?"));
		Assert.Contains("OpenURL " + server.UpdateUrl, Logged(() => Scene<PanelUpdate>().aceptUpdate()));
		Scene<PanelUpdate>().onClose();
		WaitFor("SceneGames");
		StartPlayer(); // at the start's own login the panel waits for the user on the splash
		Assert.True(ShowsSoon("Đã có phiên bản 4.0.0, bạn có muốn cập nhật?"));
		UnityPlayer.RunFor(16);
		Assert.True(Shows("Đã có phiên bản 4.0.0, bạn có muốn cập nhật?"));
	}

	[Fact]
	public void ForcedUpdateKeepsThePlayerOutOfTheLobby()
	{
		server.ForceVersion = "4.0.0";
		Register("alice01", "secret1");
		LogIn("alice01", "secret1");
		Assert.True(ShowsSoon("Hãy cập nhật lên phiên bản 4.0.0 để tiếp tục chơi"));
		Scene<PanelUpdate>().onClose();
		// A second of frames after closing must leave the client at login, unlike the optional
		// update above.
		UnityPlayer.RunFor(1);
		Assert.Equal("SceneLogin", UnityPlayer.CurrentScene);
	}

	[Fact]
	public void LogOutGoesBackToLoginAndLeavesTheServer()
	{
		InLobby("alice01");
		Scene<GamesScene>().ButtonBackClick();
		WaitFor("SceneLogin");
		// The connection does not close at once, so the server's Conn is polled for up to 5
		// seconds.
		Assert.True(UnityPlayer.RunUntil(() => Held("alice01").Conn == null, 5));
	}

	[Fact]
	public void BackTwiceWithinASecondAndAHalfQuits()
	{
		WaitFor("SceneLogin");
		UnityPlayer.PressKey(KeyCode.Escape);
		UnityPlayer.RunFor(2);
		Assert.True(Shows("Ấn quay lại lần nữa để thoát"));
		// This press comes 2 s after the first, past the 1.5 s window, so it must not quit; it
		// opens a new window that the press below, 0.5 s later, falls inside.
		UnityPlayer.PressKey(KeyCode.Escape);
		UnityPlayer.RunFor(0.5f);
		Assert.False(UnityPlayer.QuitRequested);
		UnityPlayer.PressKey(KeyCode.Escape);
		UnityPlayer.RunFor(0.1f);
		Assert.True(UnityPlayer.QuitRequested);
	}

	[Fact]
	public void PrivacyAndFacebookHelpOpenInTheBrowser()
	{
		WaitFor("SceneLogin");
		// Opening the browser is checked through the log: each button must leave an OpenURL line
		// with its address.
		Assert.Contains("OpenURL https://privacy.example/home", Logged(() => Scene<LoginScene>().ButtonPrivacyClick()));
		Assert.Contains("OpenURL " + CommonPreference.GetInstance().GetUrlFbError(), Logged(() => Scene<LoginScene>().ButtonErrorLoginFbClick()));
	}

	[Fact]
	public void HelpShowsTheRulesOfTheChosenGame()
	{
		InLobby("alice01");
		OpenMenu(m => m.ButtonHelpClick());
		WaitFor("SceneHelp");
		UILabel text = Scene<HelpScene>().mGoTextArea.GetComponent<TextAreaScript>().mLabelContent;
		// The rules text arrives after the scene opens, so it is polled; the game shown first is
		// Phỏm.
		Assert.True(UnityPlayer.RunUntil(() => text.text.StartsWith("Phỏm"), 5));
		// The game toggles are told apart by mTag; the one tagged xito switches the rules to that
		// game.
		Object.FindObjectsOfType<ButtonToggle>().First(b => (string)b.mTag == "xito").ButtonClick();
		Assert.True(UnityPlayer.RunUntil(() => text.text.StartsWith("Xì tố: mỗi người 2 lá"), 5), text.text);
	}

	[Fact]
	public void NoticesOpenInABoxAndForumPostsInTheBrowser()
	{
		InLobby("alice01");
		OpenMenu(m => m.ButtonNotifyClick());
		WaitFor("SceneNotify");
		// Exactly two forum posts must have loaded, and the next assert wants at least one plain
		// notice beside them.
		Assert.True(UnityPlayer.RunUntil(() => Object.FindObjectsOfType<CellNotify>().Count(c => c.protoMsg.isShowForum) == 2, 5));
		Assert.Contains(Object.FindObjectsOfType<CellNotify>(), c => !c.protoMsg.isShowForum);
		CellNotify[] cells = Object.FindObjectsOfType<CellNotify>();
		CellNotify notice = cells.First(c => !c.protoMsg.isShowForum), forum = cells.First(c => c.protoMsg.isShowForum);
		notice.GetComponent<ButtonBaseScript>().ButtonClick();
		// A plain notice shows its content in a box, while a forum post's content is the address
		// opened in the browser.
		Assert.True(Shows(notice.protoMsg.content));
		Assert.Contains("OpenURL " + forum.protoMsg.content, Logged(() => forum.GetComponent<ButtonBaseScript>().ButtonClick()));
	}

	[Fact]
	public void ProfileShowsRankVipProgressAndTheAccountButtons()
	{
		Register("bob01", "secret1");
		// Bob's larger balance is what should put alice second in the ranking.
		Held("bob01").Balance = 9000000000;
		InLobby("alice01");
		Held("alice01").Balance = 8000000000;
		Held("alice01").Vip = 3; // Bạc
		Held("alice01").Records["phom"] = new GameRecord { Played = 12, Won = 2 };
		Held("alice01").Records["xito"] = new GameRecord { Played = 1 };
		Scene<GamesScene>().ButtonInfoClick();
		WaitFor("ScenePlayerInfo");
		Assert.True(ShowsSoon("ID: alice01"));
		Assert.Equal("Xếp hạng: 2", Label("PanelInfo/LabelRank"));
		Assert.Equal("Nạp thêm 400000 Koin để lên cấp tiếp", Label("PanelInfo/LabelVipDescNext")); // to Vàng, the next after Bạc
		Assert.True(UnityPlayer.RunUntil(() => BemContext.GetInstance().htmlQuyenloi.Contains("Vip Bạc: Nạp từ 200000 Koin"), 5)); // the benefits, lowest first
		// alice registered with a password rather than by quick play, so changing the password is
		// offered and linking is not.
		Assert.True(GameObject.Find("PanelInfo/ButtonChangePwd").activeSelf);
		Assert.False(GameObject.Find("PanelInfo/ButtonLinkAcc").activeSelf);
		GameObject.Find("AnchorCenter/ButtonAchievement").GetComponent<ButtonToggle>().ButtonClick();
		Assert.Equal(new[] { "Phỏm", "Xì tố" }, Object.FindObjectsOfType<CellPlayerGameInfo>().Select(c => c.transform.Find("LabelGame").GetComponent<UILabel>().text).OrderBy(x => x)); // a row per game played
	}

	[Fact]
	public void FriendsOnlySettingIsSavedAndSentAndTheTaiXiuIconHides()
	{
		InLobby("alice01");
		Scene<GamesScene>().ButtonSettingClick();
		// One frame lets the settings panel run Start before its toggles are clicked.
		UnityPlayer.Frame(0.05f);
		PanelSetting setting = Scene<PanelSetting>();
		// The message toggle should turn on friends-only messages, saved in preferences and sent
		// to the server as BlockMsg; the second toggle hides the TaiXiu icon in the lobby.
		setting.mGoToggleMessage.GetComponent<ButtonToggle>().ButtonClick();
		setting.mGoToggleTxMini.GetComponent<ButtonToggle>().ButtonClick();
		Assert.True(UnityPlayer.RunUntil(() => Held("alice01").BlockMsg, 5));
		Assert.True(CommonPreference.GetInstance().GetOnlyFriendMessage());
		Assert.False(Scene<GamesScene>().mGoPanelIconTaiXiu.activeSelf);
	}
}
