using System.Net.Sockets;
using bem.proto;
using StandIn;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The lobby, the table list, what any table offers (on tiến lên) and the top lists, against the server stand-in.</summary>
public class LobbyTests : JobTest, IDisposable
{
	/// <summary>
	/// Saved before the constructor changes the static, so it can be restored afterwards.
	/// </summary>
	readonly int botDelay = GameServer.BotDelayMs;

	public LobbyTests()
	{
		GameServer.BotDelayMs = 200;
		foreach (string bot in new[] { "an", "binh", "cuong", "dung", "giang", "hoa", "khanh", "lan" }) Held("bot_" + bot).Vip = 3; // Vip Bạc, the lowest VIP
	}

	/// <summary>
	/// Redeclaring IDisposable makes a call through the interface land here. That restores the bot
	/// delay first, then runs the base cleanup.
	/// </summary>
	void IDisposable.Dispose()
	{
		GameServer.BotDelayMs = botDelay;
		Dispose();
	}

	static T Soon<T>(Func<T, bool> which = null) where T : Component
	{
		// Polls up to 10 seconds. The extra frame lets the found component finish its own setup.
		Assert.True(UnityPlayer.RunUntil(() => Find(which) != null, 10), "no " + typeof(T).Name);
		UnityPlayer.Frame(0.05f);
		return Find(which);
	}

	/// <summary>Waits for the button of that sprite, then taps it.</summary>
	new static void Tap(string sprite)
	{
		// Hides JobTest's Tap by waiting for the button to appear first.
		Soon<ButtonBaseScript>(b => b.GetComponent<UISprite>().spriteName == sprite).ButtonClick();
		UnityPlayer.Frame(0.05f);
	}

	/// <summary>The lobby's tiến lên miền Nam table list.</summary>
	static TablesScene Tables()
	{
		Tap("game_tlmn_full");
		// The tiến lên popup must offer exactly these three variants, in this order.
		Assert.Equal(new[] { "game_tlmn", "game_tlmn_solo", "game_tlmn_nhat_antat" },
			Object.FindObjectsOfType<ButtonBaseScript>().Where(b => b.transform.parent.name == "SubGame").Select(b => b.GetComponent<UISprite>().spriteName));
		Tap("game_tlmn");
		WaitFor("SceneTables");
		// Cells exist before their tableInfo is filled in, so the helper waits for one that has
		// it.
		Soon<CellGambTable>(c => c.tableInfo != null);
		return Find<TablesScene>();
	}

	static CellGambTable Cell(Func<TablesScene.TableInfo, bool> which) { return Soon<CellGambTable>(c => c.tableInfo != null && which(c.tableInfo)); }

	/// <summary>The topmost row of a list.</summary>
	static T Top<T>() where T : Component
	{
		Soon<T>();
		// The largest y is the highest row on screen.
		return Object.FindObjectsOfType<T>().OrderByDescending(c => c.transform.localPosition.y).First();
	}

	/// <summary>Sits at the table of that blind; waits until the bots sit too.</summary>
	static void AtTable(long blind)
	{
		Tables();
		Cell(t => t.mBlind == blind).GetComponent<ButtonBaseScript>().ButtonClick();
		WaitFor("SceneGame4");
		// A name at Avatar3h means a bot has sat down next to me.
		Assert.True(UnityPlayer.RunUntil(() => Label("Avatar3h/Label Name") != "", 10));
	}

	/// <summary>The table's line once the game script wrote it.</summary>
	static string TableInfo()
	{
		Assert.True(UnityPlayer.RunUntil(() => Label("LabelTableInfo") != "", 10));
		return Label("LabelTableInfo");
	}

	/// <summary>In the lobby once its own top-rich request (the tycoons) is answered.</summary>
	static void InTheLobby()
	{
		WaitFor("SceneGames");
		// The first tycoon having a user means the lobby's own top-rich request was answered.
		Assert.True(UnityPlayer.RunUntil(() => GameObject.Find("Tycoon1").GetComponent<TycoonAvatar>().mProtoUser != null, 10));
	}

	static void Leave()
	{
		// Back opens the in-game menu, and its back button leaves. In the middle of a round a
		// confirm box follows.
		Find<GameScriptFactory>().ButtonBackClick();
		Find<PanelInGameMenu>().ButtonBackClick();
	}

	/// <summary>
	/// Hides JobTest's Action, matching buttons by clone name and waiting for them.
	/// </summary>
	new static ButtonBaseScript Action(string label) { return Soon<ButtonBaseScript>(b => b.name == "ButtonAction(Clone)" && b.GetComponentInChildren<UILabel>().text == label); }

	static List<string> Hand()
	{
		// Gives sprite names, not card ids, so hands can be compared as the player sees them.
		return Object.FindObjectsOfType<CardScript>().Where(c => c.transform.parent.name == "PanelCard6h").Select(c => c.GetComponent<UISprite>().spriteName).ToList();
	}

	/// <summary>Another player on a connection of its own, registered and logged in, sending frames as the client's session does.</summary>
	TcpClient Other(string name)
	{
		// Registers through the client's screens, which end back at SceneLogin. Only the TCP
		// connection logs in.
		Register(name, "secret1");
		TcpClient tcp = Connect(name, "secret1");
		// The server holding a connection for the name means the second login went through.
		Assert.True(UnityPlayer.RunUntil(() => Held(name) != null && Held(name).Conn != null, 10));
		return tcp;
	}

	/// <summary>Reads the frames that came; true once one of that service came.</summary>
	static bool Got(TcpClient tcp, int service)
	{
		byte[] head = new byte[10];
		// Reads only while a full 10-byte header is buffered, so it returns false at once rather
		// than waiting for frames. A body may still block until all of it arrives.
		while (tcp.Available >= 10) {
			tcp.GetStream().ReadExactly(head);
			// Bytes 2-5 hold the service id and bytes 6-9 the body length, both big-endian, as
			// JobTest.Send writes them.
			int id = (head[2] << 24) | (head[3] << 16) | (head[4] << 8) | head[5], length = (head[6] << 24) | (head[7] << 16) | (head[8] << 8) | head[9];
			tcp.GetStream().ReadExactly(new byte[length]);
			// Stops at the first match and leaves any later frames unread for the next call.
			if (id == service) return true;
		}
		return false;
	}


	[Fact]
	public void LobbyShowsNewsTycoonsAndTheMenuWithItsBadges()
	{
		// Clears a static flag that an earlier test may have left set.
		GamesScene.mHasParseNumberNotification = false;
		Register("lobby01", "secret1");
		Held("lobby01").Balance = 900000000;
		// One pending transfer from bot_an is what the menu's badge shows below.
		Held("lobby01").Transfers.Add(new Message { id = 99, sender = "bot_an", message = "lobby01", title = "1000" });
		LogIn("lobby01", "secret1");
		InTheLobby();
		Soon<PanelSelectGender>().ButtonFemaleClick(); // a new account's first visit asks
		Assert.True(ShowsSoon("Chọn giới tính thành công"));
		// The female button stores gender 2 on the server.
		Assert.Equal(2, Held("lobby01").Gender);
		Assert.True(ShowsSoon("Thông báo"));
		GameObject.Find("Tycoon1").GetComponent<TycoonAvatar>().TycoonClick();
		Assert.Equal("lobby01", Soon<PanelPlayerInfo>().transform.Find("Content/LabelName").GetComponent<UILabel>().text);
		Find<GamesScene>().ButtonMenuClick();
		// The transfer badge counts the one message added above.
		Assert.Equal("1", Soon<PanelHomeMenu>().mGoNotifyTranfer.transform.Find("Label").GetComponent<UILabel>().text);
		Find<PanelHomeMenu>().ButtonHelpClick();
		WaitFor("SceneHelp");
		Find<HelpScene>().ButtonBackClick();
		InTheLobby();
		// On a later visit the gender panel is not shown again.
		Assert.Null(Find<PanelSelectGender>());
	}

	[Fact]
	public void AVariantListsItsTablesSortedByBlindAndBackLeadsToTheLobby()
	{
		InLobby("lobby01");
		Tap("game_phom_full");
		Soon<ButtonBaseScript>(b => b.buttonId == 99).ButtonClick(); // the popup's copy of the game button closes it
		TablesScene tables = Tables();
		Assert.Equal("Tiến lên miền Nam", Label("AnchorTopLeft/Label Game"));
		// The first sort puts the smallest blind, 100, on top. The second reverses it, with 500000
		// on top.
		tables.SortByBlind();
		Assert.Equal(100, Top<CellGambTable>().tableInfo.mBlind);
		tables.SortByBlind();
		Assert.Equal(500000, Top<CellGambTable>().tableInfo.mBlind);
		tables.ButtonBackClick();
		WaitFor("SceneGames");
	}

	[Fact]
	public void ACreatedTableIsListedByItsNameAndJoinedOnlyWithItsPassword()
	{
		InLobby("lobby01");
		Tables().ButtonCreateTableClick();
		PanelCreateTable create = Soon<PanelCreateTable>();
		// One step up raises the new table's blind to 5.000, as the table line shows.
		create.ButtonCongClick();
		Type("PanelCreateTable(Clone)/Content/TextPassword", "abc");
		Type("PanelCreateTable(Clone)/mGoTextName", "Ban vui");
		create.ButtonCreateClick();
		WaitFor("SceneGame4");
		Assert.Equal("Tiến lên miền Nam. Bàn:Ban vui - Cược:5.000", TableInfo());
		Leave();
		WaitFor("SceneTables");
		Find<TablesScene>().ButtonRefreshClick();
		// After a refresh the new table is listed by its name and marked as locked.
		CellGambTable cell = Cell(t => t.mTableName == "Ban vui" && t.mLocked);
		cell.GetComponent<ButtonBaseScript>().ButtonClick();
		// The wrong password "abd" is refused. The same cell is then tried with the right one.
		Type("PanelPassword(Clone)/Content/TextPwd", "abd");
		Soon<PanelPassword>().ButtonDoneClick();
		Assert.True(ShowsSoon("Sai mật khẩu bàn"));
		cell.GetComponent<ButtonBaseScript>().ButtonClick();
		Type("PanelPassword(Clone)/Content/TextPwd", "abc");
		Soon<PanelPassword>().ButtonDoneClick();
		WaitFor("SceneGame4");
		Assert.Equal("Tiến lên miền Nam. Bàn:Ban vui - Cược:5.000", TableInfo());
	}

	[Fact]
	public void GoingToATableByNumberAndQuickPlayBothSeatThePlayer()
	{
		InLobby("lobby01");
		Tables().ButtonGoToTableClick();
		Soon<PanelGoTable>().ButtonGoToClick();
		Assert.True(ShowsSoon("Hãy nhập số bàn"));
		// The typed number is the table's mTableId + 1, and the joined table's line shows that
		// same number.
		int number = Cell(t => t.mBlind == 2000).tableInfo.mTableId + 1;
		Type("PanelGoTable(Clone)/Content/TextTblId", number.ToString());
		Find<PanelGoTable>().ButtonGoToClick();
		WaitFor("SceneGame4");
		Assert.Equal("Tiến lên miền Nam. Bàn:tienlenmn " + number + " - Cược:2.000", TableInfo());
		Leave();
		WaitFor("SceneTables");
		// With 50000 koin, quick play picks a 5.000 table.
		Held("lobby01").Balance = 50000;
		Find<TablesScene>().ButtonQuickPlayClick();
		WaitFor("SceneGame4");
		Assert.EndsWith("Cược:5.000", TableInfo());
	}

	[Fact]
	public void TheHostRenamesLocksAndKicksAtTheTable()
	{
		InLobby("lobby01");
		AtTable(100);
		Action("Cài đặt").ButtonClick();
		Soon<PanelHostMenu>().ButtonSetTblNameClick();
		UnityPlayer.Type(Soon<PanelSetTableName>().mTxtName.gameObject, "Ban moi");
		Find<PanelSetTableName>().ButtonDoneClick();
		Assert.True(UnityPlayer.RunUntil(() => Label("LabelTableName") == "Ban moi", 10));
		Action("Cài đặt").ButtonClick();
		Soon<PanelHostMenu>().ButtonSetPwdClick();
		Type("PanelPassword(Clone)/Content/TextPwd", "1234");
		Soon<PanelPassword>().ButtonDoneClick();
		Assert.True(ShowsSoon("Bàn đã đặt mật khẩu"));
		// Kept so the kick list can be searched for this bot.
		string bot = Label("Avatar3h/Label Name");
		Action("Cài đặt").ButtonClick();
		Soon<PanelHostMenu>().ButtonKickClick();
		Soon<ButtonBaseScript>(b => b.name == "CellSelection(Clone)" && b.GetComponentInChildren<UILabel>().text == bot).ButtonClick();
		// The kicked bot's avatar is hidden.
		Assert.True(UnityPlayer.RunUntil(() => !GameObject.Find("Avatar3h").activeSelf, 10));
	}

	[Fact]
	public void AtTheTableAPlayerCardChatRulesAndLeavingMidRound()
	{
		InLobby("lobby01");
		AtTable(100);
		string bot = Label("Avatar3h/Label Name");
		GameObject.Find("Avatar3h").GetComponent<AvatarScript>().ClickOnAvatar();
		PanelPlayerInfo card = Soon<PanelPlayerInfo>();
		Assert.Equal(bot, card.transform.Find("Content/LabelName").GetComponent<UILabel>().text);
		// Vip 3, set in the constructor, shows as "Vip Bạc".
		Assert.Equal("Vip Bạc", card.transform.Find("Content/LabelVip").GetComponent<UILabel>().text);
		Assert.Equal("Đang chơi: Tiến lên miền Nam", card.transform.Find("Content/LabelPlaying").GetComponent<UILabel>().text);
		card.ButtonCloseClick();
		Find<GameScriptFactory>().ButtonChatClick();
		Type("TextChat", "xin chao");
		Soon<PanelChat>().ButtonSendClick();
		Assert.Equal("xin chao", Soon<PopChatScript>().transform.Find("LabelMessage").GetComponent<UILabel>().text);
		Find<GameScriptFactory>().ButtonBackClick();
		Find<PanelInGameMenu>().ButtonTutorialClick();
		Assert.StartsWith("Tiến lên miền Nam:", Soon<ConfirmBoxScript>(b => b.name == "PanelGameHelpBox(Clone)").transform.Find("Content/LabelContent").GetComponent<UILabel>().text);
		Action("Bắt đầu").ButtonClick();
		// Cards in my hand mean the round has started, so leaving now brings the penalty warning.
		Assert.True(UnityPlayer.RunUntil(() => Hand().Count > 0, 10));
		Leave();
		Assert.True(ShowsSoon("Bạn sẽ bị phạt nếu rời bàn lúc ván chơi chưa kết thúc?"));
		Find<ConfirmBoxScript>(b => b.name == "PanelConfirmBox(Clone)").ButtonYesClick();
		WaitFor("SceneTables");
		Assert.Equal(0, Cell(t => t.mBlind == 100).tableInfo.mNumPlayer);
	}

	[Fact]
	public void APlayerIsInvitedFromTheTableAndAnInvitationIsAccepted()
	{
		TcpClient bob = Other("bob01"), carol = Other("carol01");
		// Bob watches the tiến lên miền Nam list and Carol watches phom's, so only Bob may be
		// offered for the invite.
		Send(bob, BemConstants.SERVICE_GET_TABLE_PART_BY_PART, V(new long[0], "tienlenmn"));
		Send(carol, BemConstants.SERVICE_GET_TABLE_PART_BY_PART, V(new long[0], "phom")); // another game's list: not offered
		InLobby("lobby01");
		AtTable(100);
		Find<GameScriptFactory>().ButtonInviteClick();
		ButtonBaseScript offer = Soon<ButtonBaseScript>(b => b.name == "CellSelection(Clone)" && b.GetComponentInChildren<UILabel>().text == "bob01 - Koin: 500.000");
		// Exactly one player is offered.
		Assert.Single(Object.FindObjectsOfType<ButtonBaseScript>(), b => b.name == "CellSelection(Clone)");
		offer.ButtonClick();
		Assert.True(UnityPlayer.RunUntil(() => Got(bob, BemConstants.SERVICE_INVITE_RECEIVED), 10));
		Leave();
		WaitFor("SceneTables");
		// Bob creates his own table with the values 4 and 1000, then invites Carol and me.
		Send(bob, BemConstants.SERVICE_CREATE_TABLE, V(new long[] { 4, 1000 }, "tienlenmn", "", "Ban Bob"));
		Send(bob, BemConstants.SERVICE_INVITE_PLAYER, V(new long[0], "carol01"));
		Send(bob, BemConstants.SERVICE_INVITE_PLAYER, V(new long[0], "lobby01"));
		Soon<ConfirmInviteBoxScript>().ButtonYesClick();
		// Carol, who watches phom's list, gets no invite.
		Assert.False(Got(carol, BemConstants.SERVICE_INVITE_RECEIVED));
		WaitFor("SceneGame4");
		Assert.True(UnityPlayer.RunUntil(() => Shows("bob01"), 10));
		Assert.Equal("Tiến lên miền Nam. Bàn:Ban Bob - Cược:1.000", TableInfo());
	}

	[Fact]
	public void AStartedRoundIsResumedWithTheSameHandAfterLoggingInAgain()
	{
		InLobby("lobby01");
		AtTable(100);
		Action("Bắt đầu").ButtonClick();
		Assert.True(UnityPlayer.RunUntil(() => Hand().Count == 13, 10));
		List<string> hand = Hand();
		// Restarts the client in the middle of the round. Logging in again must bring me back to
		// the table.
		StartPlayer();
		WaitFor("SceneGame4");
		Assert.True(UnityPlayer.RunUntil(() => Hand().Count == 13, 10));
		// Sorted, because the resumed hand may lay the same cards out in another order.
		Assert.Equal(hand.OrderBy(x => x), Hand().OrderBy(x => x));
	}

	[Fact]
	public void TopListsRankByKoinVipAndLevel()
	{
		Register("lobby01", "secret1");
		Held("lobby01").Balance = 900000000;
		// Vàng is rank 2, so lobby01 ranks below bot_an in the VIP list.
		Held("lobby01").Vip = 2; // Vàng
		Held("bot_an").Vip = 1; // Kim cương ranks above Vàng
		// Only bot_binh has a bầu cua record, so the first tab lists him alone.
		Held("bot_binh").Records["baucua"] = new GameRecord { Played = 40, Won = 20 };
		Held("bot_an").Records["phom"] = new GameRecord { Played = 90, Won = 90 };
		LogIn("lobby01", "secret1");
		InTheLobby();
		Tap("icon_daigia");
		WaitFor("SceneTopRich");
		// With 900000000 koin, lobby01 leads the rich list.
		Assert.Equal("lobby01", Top<CellTopRich>().protoUser.username);
		Assert.Equal("star2", Top<CellTopRich>().transform.Find("SpriteStar").GetComponent<UISprite>().spriteName); // the Vàng badge
		Find<TopRichScene>().ButtonBackClick();
		InTheLobby();
		Tap("icon_vip");
		WaitFor("SceneTopVip");
		Assert.Equal("bot_an", Top<CellTopVip>().protoUser.username);
		Find<TopVipScene>().ButtonBackClick();
		InTheLobby();
		Tap("icon_caothu");
		WaitFor("SceneTopLevel");
		CellTopLevel first = Top<CellTopLevel>(); // bầu cua's, the first tab: An played phom only
		Assert.Equal(("bot_binh", "13"), (first.protoUser.username, first.transform.Find("LabelLevel").GetComponent<UILabel>().text));
		// Only one row: bot_an's record is for phom, not bầu cua.
		Assert.Single(Object.FindObjectsOfType<CellTopLevel>());
		first.GetComponent<ButtonBaseScript>().ButtonClick();
		// Tapping the row opens the player card, which shows the display name "Binh".
		Assert.Equal("Binh", Soon<PanelPlayerInfo>().transform.Find("Content/LabelName").GetComponent<UILabel>().text);
	}
}
