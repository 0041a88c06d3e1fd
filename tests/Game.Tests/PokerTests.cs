using System.Net.Sockets;
using StandIn;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Xi to from the lobby; poker and cat te (no lobby button) through a player seated there: play together, a top list's "let play"; delays shortened.</summary>
public class PokerTests : JobTest
{
	public PokerTests()
	{
		GameServer.TimeScale = 0.2;
	}

	/// <summary>bob01, logged in on a connection of its own, sits at the game's first table; alice01 (his friend) logs in here.</summary>
	TcpClient Bob(string game)
	{
		Register("bob01", "secret1");
		Register("alice01", "secret1");
		Held("bob01").Friends.Add("alice01");
		Held("alice01").Friends.Add("bob01");
		TcpClient tcp = Connect("bob01", "secret1",
			(BemConstants.SERVICE_GET_TABLE_PART_BY_PART, V(new long[0], game)), (BemConstants.SERVICE_JOIN_TABLE, V(new long[] { 0, 0 })));
		Assert.True(SpinWait.SpinUntil(() => server.Locked(() => server.TableOf(Held("bob01"))?.Seats.Count) == 3, 5000)); // two bots sat down
		LogIn("alice01", "secret1");
		WaitFor("SceneGames");
		return tcp;
	}

	/// <summary>A free seat's sit-down, then the buy-in panel's least (20 blinds).</summary>
	static void SitDown(int seat)
	{
		AvatarPokerScript avatar = GameObject.Find("Avatar_" + seat).GetComponent<AvatarPokerScript>();
		Assert.True(UnityPlayer.RunUntil(() => avatar.currentStatus == AvatarPokerScript.STATUS_SITTING, 10));
		avatar.ClickSitDown();
		UnityPlayer.Frame(0.05f);
		Object.FindObjectOfType<PanelKoinSlider>().ButtonOkClick();
	}

	static List<int> Ids(object cards) { return ((List<GameObject>)cards).Select(c => c.GetComponent<CardScript>().cardId).ToList(); }

	[Fact]
	public void XitoStandSitBuyInShowACardBetAndFold()
	{
		InLobby("xito01");
		Tap("game_xito");
		WaitFor("ScenePokerTables");
		Func<CellGambPokerTable> cell = () => Object.FindObjectsOfType<CellGambPokerTable>().FirstOrDefault(c => c.tableProto != null && c.tableProto.blind == 100);
		Assert.True(UnityPlayer.RunUntil(() => cell() != null, 10));
		Assert.Equal("500 / 2 K", cell().transform.Find("LabelMinMax").GetComponent<UILabel>().text); // 5 blinds to sit, 5 seats
		cell().GetComponent<ButtonBaseScript>().ButtonClick();
		WaitFor("ScenePokerGame9");
		GameXito game = Object.FindObjectOfType<GameXito>();
		Assert.Equal("2.500", Label("UI Root/goMyAVatar/Label Koin")); // joining seats me with the list's most, 5 blinds a seat

		game.ButtonMenuClick();
		Object.FindObjectOfType<PanelInGamePokerMenu>().ButtonStandupClick();
		// Me: A♠ Q♠, An 3♠ 4♣, Binh 5♦ 6♥; then J♠ 7♦ 8♥, 10♠ 9♦ 2♦; An and Binh 2♣ 3♣. No pairs: An's 9 high wins.
		GameServer.NextDeck = new List<int> { 0, 44, 8, 13, 18, 23, 40, 26, 31, 36, 34, 6, 5, 9 };
		SitDown(0);
		Assert.True(UnityPlayer.RunUntil(() => Label("UI Root/goMyAVatar/Label Koin") == "2.000", 10));
		Assert.Equal(GameServer.StartBalance - 2000, Held("xito01").Balance);

		Assert.True(UnityPlayer.RunUntil(() => Object.FindObjectOfType<PanelChooseCard>() != null, 10));
		Object.FindObjectOfType<PanelChooseCard>().card1Click();
		Press("Bỏ tố"); // my ace shows highest: I speak first
		Assert.Equal(new[] { 44, 0 }, Ids(game.mDeck.htbListCard[0]).Take(2));
		Act("Tố");
		Object.FindObjectOfType<PanelKoinSlider>().ButtonOkClick(); // the least raise, one blind
		UnityPlayer.RunUntil(() => Action("Tố") == null, 2);
		Press("Úp bỏ");
		Assert.True(ShowsSoon("-200")); // ante and bet lost
		Assert.Equal("1.800", Label("UI Root/goMyAVatar/Label Koin"));
	}

	[Fact]
	public void PokerSitBetPreActionFoldStandUpAndTutorial()
	{
		using TcpClient bob = Bob("poker");
		Object.FindObjectOfType<GamesScene>().ButtonFriendClick(); // poker has no lobby button: play together with bob
		WaitFor("SceneFriend");
		Assert.True(ShowsSoon("Đang chơi Poker"));
		Object.FindObjectOfType<FriendScene>().ButtonPlayTogether();
		WaitFor("ScenePokerGame9");
		GamePoker9 game = Object.FindObjectOfType<GamePoker9>();
		Assert.True(ShowsSoon("Hãy chọn vị trí để ngồi xuống bàn chơi.")); // bob only watches
		Assert.True(UnityPlayer.RunUntil(() => Shows("An") && Shows("Binh"), 10));
		// An A♠ A♣, Binh 2♠ 2♣, me K♠ Q♠; the board 6♠ 7♣ 10♦, K♥, 3♣: the bots' pairs call, An's aces win.
		GameServer.NextDeck = new List<int> { 0, 1, 4, 5, 48, 44, 20, 25, 38, 51, 9 };
		SitDown(8); // after the bots: An deals, Binh and I post the blinds
		Assert.True(UnityPlayer.RunUntil(() => game.srv6hPos == 8, 10));
		Press("Xem bài"); // the big blind checks
		Act("Cược");
		Press("Đồng ý"); // the raise panel's least: one big blind (200)
		Act("Xem/Bỏ"); // checks for me on the turn
		Press("Bỏ bài"); // on the river
		Assert.True(UnityPlayer.RunUntil(() => game.onQueue, 10));
		game.ButtonMenuClick();
		Object.FindObjectOfType<PanelInGamePokerMenu>().ButtonStandupClick();
		AvatarPokerScript seat = GameObject.Find("Avatar_8").GetComponent<AvatarPokerScript>();
		Assert.Contains("BALANCE UPDATED: " + (GameServer.StartBalance - 400), Logged(() => Assert.True(UnityPlayer.RunUntil(() => seat.currentStatus == AvatarPokerScript.STATUS_SITTING, 20))));
		Assert.Equal(GameServer.StartBalance - 400, Held("alice01").Balance); // the big blind and the bet, 200 each

		game.ButtonMenuClick();
		Object.FindObjectOfType<PanelInGamePokerMenu>().ButtonTutorialClick();
		Assert.True(UnityPlayer.RunUntil(() => Object.FindObjectsOfType<ConfirmBoxScript>().Any(b => b.name == "PanelGameHelpBox(Clone)"), 10));
	}

	[Fact]
	public void CatteTricksPlayDiscardAndEndInAResult()
	{
		TcpClient bob = Bob("catte");
		Tap("icon_daigia");
		WaitFor("SceneTopRich"); // cat te has no lobby button (nor play together): "let play" bob in the top list
		Func<CellTopRich> cell = () => Object.FindObjectsOfType<CellTopRich>().FirstOrDefault(c => c.protoUser.username == "bob01");
		Assert.True(UnityPlayer.RunUntil(() => cell() != null, 10));
		cell().GetComponent<ButtonBaseScript>().ButtonClick();
		UnityPlayer.Frame(0.05f);
		Object.FindObjectOfType<PanelPlayerInfo>().ButtonLetPlayClick();
		WaitFor("SceneGameCatte");
		bob.Close(); // bob leaves: I host
		Table table = server.Locked(() => server.TableOf(Held("alice01")));
		Assert.True(UnityPlayer.RunUntil(() => server.Locked(() => table.Seats.All(x => x.Name != "bob01")), 10));
		// An leads his spades from the ace down, Binh holds clubs, my eight of spades beats An's seven in the second trick.
		table.Winner = "bot_an";
		Dictionary<string, int[]> hands = new Dictionary<string, int[]> { ["bot_an"] = new[] { 0, 8, 12, 16, 20, 24 },
			["bot_binh"] = new[] { 1, 9, 13, 17, 21, 25 }, ["alice01"] = new[] { 4, 28, 32, 5, 6, 7 } };
		GameServer.NextDeck = table.Seats.OrderBy(x => x.Pos).SelectMany(x => hands[x.Name]).ToList();
		Press("Bắt đầu");
		CardDragDropScript hand = GameObject.Find("PanelCard6h").GetComponent<CardDragDropScript>();
		Func<int, CardScript> card = id => hand.GetComponentsInChildren<CardScript>().FirstOrDefault(c => c.cardId == id);
		Action<int, string> play = (id, label) => {
			Assert.True(UnityPlayer.RunUntil(() => Action(label) != null, 10));
			if (!card(id).selected) UnityPlayer.Click(card(id).gameObject); // a tap raises one card
			Press(label);
		};
		play(28, "Đánh bài"); // nothing beats An's ace
		Assert.True(ShowsSoon("Quân bài không chặn được, hãy thiệp bài"));
		play(4, "Thiệp bài");
		play(28, "Đánh bài");
		Assert.True(UnityPlayer.RunUntil(() => Action("Đánh bài") != null, 10)); // my trick: I lead
		Assert.Equal(4, hand.GetComponentsInChildren<CardScript>().Length);
		Assert.True(UnityPlayer.RunUntil(() => {
			if (Action("Đánh bài") != null) play(hand.GetComponentsInChildren<CardScript>().OrderBy(c => (c.cardId + 48) % 52).Last().cardId, "Đánh bài");
			return Action("Ván mới") != null;
		}, 60));
		// I take tricks 2 to 4 and both last cards; Binh took none ("chết tùng") and pays two blinds, An one.
		Assert.True(Shows("Chết tùng"));
		Assert.Equal(GameServer.StartBalance + 300, Held("alice01").Balance);
		Assert.Equal("500.300", Label("UI Root/goMyAVatar/Label Koin"));
	}
}
