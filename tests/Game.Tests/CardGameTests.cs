using StandIn;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The card games, each from the lobby to a table with the server's bots and through a round (server delays shortened).</summary>
public class CardGameTests : JobTest
{
	public CardGameTests()
	{
		// Runs the server's delays at a tenth of their length. JobTest's field initializer has
		// already saved the old value by the time this body runs, and its Dispose puts that value
		// back.
		GameServer.TimeScale = 0.1;
	}

	/// <summary>Lobby game button (by sprite), then the variant if any, then the first table of blind 100; waits for the bots.</summary>
	static T AtTable<T>(string game, string variant = null) where T : Component
	{
		// Registers and logs in card01, the account that every test later reads back with
		// Held("card01").
		InLobby("card01");
		Tap(game);
		// One frame lets the variant popup appear before it is tapped. Bacay and its banker
		// version pass no variant.
		UnityPlayer.Frame(0.05f);
		if (variant != null) { Tap(variant); UnityPlayer.Frame(0.05f); }
		JoinBlind100<T>();
		// The bots' names "An" and "Binh" showing means they are seated, so the round can be
		// started.
		Assert.True(UnityPlayer.RunUntil(() => Shows("An") && Shows("Binh"), 10));
		return Object.FindObjectOfType<T>();
	}

	static bool ShowsSprite(string name) { return Object.FindObjectsOfType<UISprite>().Any(s => s.spriteName == name); }

	/// <summary>
	/// Gives the cards in hierarchy order, not screen order, so tests that care about position sort
	/// by localPosition.x.
	/// </summary>
	static List<CardScript> Hand() { return GameObject.Find("PanelCard6h").GetComponentsInChildren<CardScript>().ToList(); }

	/// <summary>The bet panel: "+" pressed that many times, then OK; returns the amount it showed.</summary>
	static long Bet(int steps)
	{
		// The panel appears only after the server answers the bet action, so it is polled for up
		// to five seconds.
		Assert.True(UnityPlayer.RunUntil(() => Object.FindObjectOfType<PanelKoinSlider>() != null, 5));
		PanelKoinSlider panel = Object.FindObjectOfType<PanelKoinSlider>();
		for (int i = 0; i < steps; i++) panel.setCongClick();
		// The label uses "." as thousands separator, so "1.000" parses to 1000. At blind 100,
		// three steps read 300 in the Bacay test.
		long koin = long.Parse(panel.TextInput.GetComponentInChildren<UILabel>().text.Replace(".", ""));
		// Returns after one frame without waiting for the server's answer. Callers wait on labels
		// or balances instead.
		panel.ButtonOkClick();
		UnityPlayer.Frame(0.05f);
		return koin;
	}

	/// <summary>A finger drag of one card onto another (the card panel swaps them).</summary>
	static void Drag(CardScript from, CardScript onto)
	{
		// Scales the local-position gap by Screen.height / 640, so a 100-unit gap on a 1280-pixel
		// screen becomes a 200-pixel drag.
		Vector3 d = (onto.transform.localPosition - from.transform.localPosition) * Screen.height / 640f;
		// Press, drag and release are sent in the order the UI receives them from a finger. The
		// card panel settles the swap on the release.
		from.gameObject.SendMessage("OnPress", true);
		from.gameObject.SendMessage("OnDrag", new Vector2(d.x, d.y));
		from.gameObject.SendMessage("OnPress", false);
	}

	/// <summary>My table on the server.</summary>
	Table Mine() { return server.Locked(() => server.TableOf(Held("card01"))); }

	[Fact]
	public void PhomRoundSortsCatchesLaysDownAndSendsACard()
	{
		// My nine cards come first, then An's ten (he starts, so he gets one more), then Binh's
		// nine, then the draw pile in order.
		GameServer.NextDeck = new List<int> { 40, 41, 42, 45, 46, 12, 5, 22, 31, /* An */ 0, 4, 8, 49, 38, 27, 17, 10, 7, 29,
			/* Binh */ 24, 25, 26, 44, 14, 19, 35, 2, 11, /* draws */ 3, 51, 34, 48, 39, 20, 50, 18, 13, 32 };
		AtTable<GamePhom>("game_phom_full", "game_phom");
		Mine().Winner = "bot_an"; // An starts, then Binh, then me: An lays down before me
		Act("Bắt đầu");
		// The deal has reached the client once my nine cards exist.
		Assert.True(UnityPlayer.RunUntil(() => Hand().Count == 9, 10));
		UnityPlayer.RunFor(1); // the deal lands
		Press("Xếp bài");
		// After sorting, the cards left to right are 40-42, then the loose cards, then 45 and 46.
		Assert.Equal(new[] { 40, 41, 42, 5, 12, 22, 31, 45, 46 }, Hand().OrderBy(c => c.transform.localPosition.x).Select(c => c.cardId));

		CardDragDropScript hand = GameObject.Find("PanelCard6h").GetComponent<CardDragDropScript>();
		Press("Ăn quân"); // Binh drops his queen 44
		// 44 is now in my hand, so the catch was accepted.
		Assert.Contains(44, Hand().Select(c => c.cardId));
		// The lambda runs once per frame for up to 60 seconds. On my discard it plays my highest
		// card outside the best melds. Otherwise it presses draw, lay down or send when offered.
		// It stops at "Ván mới".
		string log = Logged(() => Assert.True(UnityPlayer.RunUntil(() => {
			if (Action("Đánh bài") != null) {
				List<int> melds = hand.GetListPhomTotNhat().SelectMany(m => m).ToList();
				// cardId / 4 orders by rank, as the last check shows: 5/4 = 1 and 22/4 = 5 give
				// the 2 + 6 points. Last picks the highest loose card.
				CardScript high = Hand().Where(c => !melds.Contains(c.cardId)).OrderBy(c => c.cardId / 4).Last();
				// Clicks only the cards whose selection is wrong, so exactly the chosen card ends
				// up selected.
				foreach (CardScript c in Hand()) if (c.selected != (c == high)) UnityPlayer.Click(c.gameObject);
				Press("Đánh bài");
			}
			// Several of these buttons can show in the same frame, so they are pressed in this
			// order: draw, lay down, send.
			foreach (string a in new[] { "Bốc bài", "Hạ bài", "Gửi bài" }) if (Action(a) != null) Press(a);
			return Action("Ván mới") != null;
		}, 60)));
		Assert.DoesNotContain("NullReferenceException", log); // the last lay-down names no next turn ("")
		Assert.Contains(Object.FindObjectOfType<PhomDeck>().mLstPhomOfPartner, m => m.OrderBy(c => c).SequenceEqual(new[] { 0, 4, 8, 12 }));
		Assert.Equal(new[] { 5, 22 }, Hand().Select(c => c.cardId).OrderBy(c => c)); // 2 + 6 points left, the lowest
		Assert.True(Shows("8 điểm") && ShowsSprite("stt_thang"));
		// My avatar's koin label must show the server's final balance, formatted the way the
		// client formats it.
		Assert.Equal(RallatorUtil.FormatCurrency(Held("card01").Balance), Label("Avatar6h/Label Koin"));
	}

	[Fact]
	public void PhomUWinsAtOnce()
	{
		// With no Winner set, these ten ids make an instant win (Ù) when the round starts.
		GameServer.NextDeck = new List<int> { 0, 4, 8, 13, 17, 21, 40, 41, 42, 51 };
		AtTable<GamePhom>("game_phom_full", "game_phom");
		Act("Bắt đầu");
		Press("Ù");
		Assert.True(UnityPlayer.RunUntil(() => ShowsSprite("stt_u"), 10));
		Assert.False(ShowsSprite("stt_den"));
		// Each of the two bots pays five blinds of 100: start + 1000.
		Assert.Equal(GameServer.StartBalance + 2 * 5 * 100, Held("card01").Balance);
	}

	[Fact]
	public void TienlenRoundLeadsPassesAndPaysPerCardLeft()
	{
		GameServer.NextDeck = new List<int> { 0 }; // the lowest cards: I start, the bots win
		AtTable<GameTienlen>("game_tlmn_full", "game_tlmn");
		Act("Bắt đầu");
		Assert.True(UnityPlayer.RunUntil(() => Hand().Count == 13, 10));
		int passes = 0;
		Assert.True(UnityPlayer.RunUntil(() => {
			// Passes whenever passing is offered. Otherwise it plays my leftmost card alone.
			if (Action("Bỏ lượt") != null) { passes++; Press("Bỏ lượt"); }
			else if (Action("Đánh bài") != null && Hand().Count > 0) {
				UnityPlayer.Click(Hand().OrderBy(c => c.transform.localPosition.x).First().gameObject);
				Press("Đánh bài");
			}
			return Action("Ván mới") != null;
		}, 120));
		Assert.True(passes > 0 && Hand().Count < 13);
		Assert.Equal(GameServer.StartBalance - 100 * Hand().Count, Held("card01").Balance);
		Assert.Equal(RallatorUtil.FormatCurrency(Held("card01").Balance), Label("Avatar6h/Label Koin"));
		Assert.True(ShowsSprite("stt_thang"));
		Assert.False(ShowsSprite("stt_tl_sanh_rong"));
	}

	[Fact]
	public void TienlenCardDraggedOffTheHandAfterItsDropTargetWasPlayedThrowsNothing()
	{
		GameServer.NextDeck = new List<int> { 0 }; // I lead
		AtTable<GameTienlen>("game_tlmn_full", "game_tlmn");
		Act("Bắt đầu");
		Assert.True(UnityPlayer.RunUntil(() => Hand().Count == 13, 10));
		// The list keeps the same card objects after the drag, so hand[1] is still the drop target
		// even though its place changed.
		List<CardScript> hand = Hand().OrderBy(c => c.transform.localPosition.x).ToList();
		// Swaps the first two cards, making hand[1] the drop target of that drag.
		Drag(hand[0], hand[1]);
		UnityPlayer.RunFor(0.5f);
		// Plays the card that was the drop target, so it leaves the hand before the next drag.
		UnityPlayer.Click(hand[1].gameObject);
		Press("Đánh bài");
		// Twelve cards left means the play was accepted.
		Assert.True(UnityPlayer.RunUntil(() => Hand().Count == 12, 10));
		GameObject last = Hand().OrderBy(c => c.transform.localPosition.x).Last().gameObject;
		string log = Logged(() => {
			// Drags the rightmost card 300 units up, off the hand. No exception must be logged
			// while the played target is gone.
			last.SendMessage("OnPress", true);
			last.SendMessage("OnDrag", new Vector2(0, 300));
			last.SendMessage("OnPress", false);
		});
		Assert.DoesNotContain("NullReferenceException", log);
	}

	[Fact]
	public void SamDeclaredTakesTheLead()
	{
		GameServer.NextDeck = new List<int> { 51, 50, 49, 48, 47, 46, 45, 44, 43, 42 }; // An holds the lowest card
		AtTable<GameSam>("game_xam_full", "game_xam");
		Act("Bắt đầu");
		// Declaring opens a confirm box, and Yes sends the declaration.
		Act("Báo sâm");
		Object.FindObjectOfType<ConfirmBoxScript>().ButtonYesClick();
		// My play button showing means the declaration gave me the first turn.
		Assert.True(UnityPlayer.RunUntil(() => Action("Đánh bài") != null, 10));
		Assert.True(Shows("Báo sâm") && Shows("Bỏ sâm"));
		Assert.All(Mine().Seats, s => Assert.Equal(10, s.Hand.Count)); // nobody played before me
	}

	[Fact]
	public void BacayBetsThenRevealsAndPaysTheBest()
	{
		GameServer.NextDeck = new List<int> { 0, 1, 2, 3, 4, 5, 40, 44, 48 }; // An 3 points, Binh 5, me 0
		AtTable<GameBacay>("game_3cay");
		Act("Đặt cược");
		// Three steps at blind 100 make a bet of 300.
		Assert.Equal(300, Bet(3));
		Assert.True(ShowsSoon("300"));
		Press("Sẵn sàng");
		Assert.True(UnityPlayer.RunUntil(() => Hand().Count == 3, 10));
		// Clicking my first card flips it, so after half a second its real id 40 shows.
		UnityPlayer.Click(Hand()[0].gameObject);
		UnityPlayer.RunFor(0.5f);
		Assert.Equal(40, Hand()[0].cardId);
		Act("Lật tất");
		Assert.True(UnityPlayer.RunUntil(() => Action("Ván mới") != null, 20));
		// After "Lật tất" all three of my cards show face up, in dealt order.
		Assert.Equal(new[] { 40, 44, 48 }, Hand().Select(c => c.cardId));
		Assert.True(Shows("0 điểm") && Shows("5 điểm"));
		Assert.Equal(GameServer.StartBalance - 300, Held("card01").Balance);
	}

	[Fact]
	public void BacayChuongBetsSideBetsBothWaysAndRevealsAgainstTheBanker()
	{
		GameServer.NextDeck = new List<int> { 40, 44, 48, 0, 41, 45, 2, 42, 46, 8, 9, 10 }; // An 0 points, Binh 1, Cuong 1, me 9
		AtTable<GameBacayChuong>("game_3cay_chuong"); // An banks; Binh offers me a side bet
		Act("Đặt cược");
		long bet = Bet(2);
		// Finds an active button by its object name. The side-bet boards are instances spawned
		// from prefabs.
		Func<string, ButtonBaseScript> board = name => Object.FindObjectsOfType<ButtonBaseScript>().FirstOrDefault(b => b.gameObject.activeInHierarchy && b.name == name);
		Assert.True(UnityPlayer.RunUntil(() => board("BoardRequestPB(Clone)") != null, 5));
		// The request board is Binh's offered side bet. ButtonPrivateBlind then asks Cuong, and a
		// second Bet sets that amount.
		board("BoardRequestPB(Clone)").ButtonClick(); // accept Binh's
		board("ButtonPrivateBlind(Clone)").ButtonClick(); // ask Cuong
		long side = Bet(1);
		// Two "Đồng ý cược biên" labels mean both side bets stand.
		Assert.True(UnityPlayer.RunUntil(() => Object.FindObjectsOfType<UILabel>().Count(l => l.gameObject.activeInHierarchy && l.text == "Đồng ý cược biên") == 2, 5));
		Assert.True(UnityPlayer.RunUntil(() => Hand().Count == 3, 20));
		UnityPlayer.Click(Hand()[0].gameObject);
		Act("Lật tất");
		Assert.True(ShowsSoon("9 điểm", 20));
		Assert.Equal(GameServer.StartBalance + bet + 100 + side, Held("card01").Balance);
		// This table puts my avatar at Avatar1, not at Avatar6h.
		Assert.Equal(RallatorUtil.FormatCurrency(Held("card01").Balance), Label("Avatar1/Label Koin"));
	}

	[Fact]
	public void BacayChuongResumedBeforeTheFlipStillFlipsAll()
	{
		GameServer.NextDeck = new List<int> { 40, 44, 48, 0, 41, 45, 2, 42, 46, 8, 9, 10 }; // me 9 points
		AtTable<GameBacayChuong>("game_3cay_chuong");
		Act("Đặt cược");
		Bet(1);
		Assert.True(UnityPlayer.RunUntil(() => Hand().Count == 3, 20));
		// Restarts the client in the middle of the round. The resumed session must lead back into
		// SceneGame9 with my cards.
		StartPlayer();
		WaitFor("SceneGame9");
		Act("Lật tất");
		Assert.True(ShowsSoon("9 điểm", 5));
	}

	[Fact]
	public void LiengRaiseIsCalledAndTheSapTakesThePot()
	{
		GameServer.NextDeck = new List<int> { 0, 1, 2, 3, 4, 5, 9, 13, 22 }; // me sap; An 5 points, Binh 3: they call
		AtTable<GameLieng>("game_lieng", "game_lieng_4p");
		Assert.True(UnityPlayer.RunUntil(() => Action("Tố") != null, 10)); // the round starts by itself
		Act("Tố");
		// Waits until the raise panel's upper limit is ten times the blind of 100.
		Assert.True(UnityPlayer.RunUntil(() => Object.FindObjectOfType<PanelKoinSlider>()?.koinMax == 10 * 100, 5)); // ten blinds at most
		long raise = Bet(1);
		Assert.True(UnityPlayer.RunUntil(() => Label("Avatar6h/Label Name") == "Sáp", 10)); // the result
		// Each of the two callers loses its blind of 100 plus the raise.
		Assert.Equal(GameServer.StartBalance + 2 * (100 + raise), Held("card01").Balance);
		// The server records one lieng round played and one won.
		Assert.Equal((1, 1), (Held("card01").Records["lieng"].Played, Held("card01").Records["lieng"].Won));
	}

	[Fact]
	public void Lieng9CallsAutomaticallyAfterARaise()
	{
		GameServer.NextDeck = new List<int> { 0, 1, 2, 40, 44, 48, 9, 13, 22 }; // me sap; An lieng raises, Binh calls
		AtTable<GameLieng9>("game_lieng", "game_lieng_9p");
		// The first "Theo" calls. The second one is the auto-call box noted below.
		Act("Theo");
		Assert.True(UnityPlayer.RunUntil(() => Action("Úp/Xem") != null, 5));
		Act("Theo"); // the auto call box while the others bet
		// Card ids below zero are face down, so every id >= 0 means my hand is shown.
		Assert.True(UnityPlayer.RunUntil(() => Hand().All(c => c.cardId >= 0), 5)); // my cards turn face up
		Assert.True(UnityPlayer.RunUntil(() => Label("Avatar1/Label Name") == "Sáp", 10)); // the result
		// Each bot loses 200.
		Assert.Equal(GameServer.StartBalance + 2 * 200, Held("card01").Balance);
	}

	[Fact]
	public void MaubinhSwapsRowsDragsACardRedoesAndIsComparedAsArranged()
	{
		GameServer.NextDeck = new List<int> { 0, 5, 10, 48, 49, 50, 51, 20, 44, 45, 24, 29, 34 }; // top A 2 3, middle four kings, bottom two queens
		AtTable<GameMaubinh>("game_maubinh_full", "game_maubinh");
		Act("Bắt đầu");
		CardMaubinh6h hand = Object.FindObjectOfType<CardMaubinh6h>();
		Assert.True(UnityPlayer.RunUntil(() => hand.GetComponentsInChildren<CardScript>().Length == 13, 10));
		UnityPlayer.RunFor(2); // the deal lands
		// Swaps the first two rows of the arrangement.
		hand.ButtonSwapChi12Click();
		// Looks cards up by id, because swaps and drags move them between rows.
		Func<int, CardScript> card = id => hand.GetComponentsInChildren<CardScript>().First(c => c.cardId == id);
		Drag(card(20), card(0)); // the ace down to the kings, the six up
		int[] arranged = { 0, 51, 50, 49, 48, 34, 29, 24, 45, 44, 10, 5, 20 }; // bottom row first
		Assert.Equal(arranged, hand.GetListCardIdBinh());
		// "Xếp xong" submits the arrangement and "Xếp lại" reopens it, so the swap below acts on
		// the submitted rows.
		Press("Xếp xong");
		Press("Xếp lại");
		hand.ButtonSwapChi12Click(); // back: the kings over two queens, lủng
		Act("Xếp xong");
		Assert.True(UnityPlayer.RunUntil(() => Action("Ván mới") != null, 20));
		// The second swap undid the first: the first two groups of five in arranged trade places,
		// and the last three cards keep theirs. That is what the server stored for my seat.
		Assert.Equal(arranged.Skip(5).Take(5).Concat(arranged.Take(5)).Concat(arranged.Skip(10)), ((MaubinhRound)Mine().Round).rows[Mine().SeatOf("card01")]);
		Assert.Equal(GameServer.StartBalance - 2 * 3 * 100, Held("card01").Balance); // every row lost to both bots
		Assert.Equal(RallatorUtil.FormatCurrency(Held("card01").Balance), Label("Avatar6h/Label Koin"));
	}

	[Fact]
	public void MaubinhChiAtStandsUpSitsElsewhereAndPlaysARoundByItself()
	{
		GameServer.NextDeck = new List<int> { 0, 5, 10, 48, 49, 50, 51, 20, 44, 45, 24, 29, 34 };
		GameMaubinh2 game = AtTable<GameMaubinh2>("game_maubinh_full", "game_maubinh_chi_at");
		// Standing up keeps me at the table, with Pos -1 and the seats offered.
		Object.FindObjectOfType<GameScriptFactory2>().ButtonStandUpClick();
		Assert.True(UnityPlayer.RunUntil(() => GameObject.Find("SitDown9h").activeInHierarchy, 5));
		Assert.Equal(-1, Mine().SeatOf("card01").Pos);
		// Sits me down again in the empty seat at 9h.
		GameObject.Find("SitDown9h").GetComponent<SitDownScript>().ButtonClick();
		Assert.True(UnityPlayer.RunUntil(() => Label("Avatar9h/Label Name") == "card01", 5));
		Assert.Equal(9, Mine().SeatOf("card01").Pos);
		// The help box must show this variant's extra rule about comparing aces.
		game.ButtonHelpClick(null);
		Assert.True(Shows("- Hướng dẫn:\nKhi cuối ván sẽ so sánh thêm cây Át trong bài, với mỗi cây Át hơn sẽ được tính ăn 1 chi"));

		CardMaubinh6h hand = Object.FindObjectOfType<CardMaubinh6h>();
		Assert.True(UnityPlayer.RunUntil(() => hand.GetComponentsInChildren<CardScript>().Length == 13, 10)); // the round starts by itself
		UnityPlayer.RunFor(2);
		hand.ButtonSwapChi12Click();
		Act("Xếp xong");
		// The round starts and ends on its own, with no "Ván mới" wait.
		Assert.True(UnityPlayer.RunUntil(() => Mine().Round.Over, 10));
		List<int> rows = ((MaubinhRound)Mine().Round).rows[Mine().SeatOf("card01")];
		// Each row is sorted before comparing, because only which cards sit in each row is
		// checked, not their order.
		Assert.Equal(new[] { 20, 48, 49, 50, 51, 24, 29, 34, 44, 45, 0, 5, 10 }, rows.Take(5).OrderBy(c => c).Concat(rows.Skip(5).Take(5).OrderBy(c => c)).Concat(rows.Skip(10).OrderBy(c => c)));
		Assert.NotEqual(GameServer.StartBalance, Held("card01").Balance);
		// The seat label may update after the server's balance, so it is polled for up to 30
		// seconds.
		Assert.True(UnityPlayer.RunUntil(() => Label("Avatar9h/Label Koin") == RallatorUtil.FormatCurrency(Held("card01").Balance), 30));
	}
}
