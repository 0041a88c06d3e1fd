/*
 * Plays the dice games' client scenes against the test server: each test registers dice01, joins a
 * blind-100 table through AtTable, bets through the scene's own click handlers, then waits with
 * Until for the labels and server balances that the round's outcome produces. HouseRound's phase
 * timings and NextRoll are static. The constructor shortens the phases for every test in the
 * class, and the explicit Dispose restores the values captured in knobs. A test fixes an outcome
 * by setting NextRoll before the bet that the round will pay, and allows 60 seconds for a whole
 * round to run.
 */
using StandIn;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Xóc đĩa, bầu cua, tài xỉu and their jackpot, from the lobby to a table of blind 100 (short rounds, rolls set by the test).</summary>
public class DiceTests : JobTest, IDisposable
{
	/// <summary>
	/// Read once at type initialization, before any constructor here changes the static timings, so
	/// Dispose restores the values in force before this class first ran.
	/// </summary>
	static readonly int[] knobs = { HouseRound.BetSeconds, HouseRound.SellSeconds, HouseRound.ShakeSeconds, HouseRound.NextSeconds, HouseRound.OpenDelayMs };
	const long Start = GameServer.StartBalance;

	/// <summary>
	/// Sets the phases to 2, 1, 1 and 1 seconds and the opening delay to 300 ms; by the time this
	/// body runs, the base constructor has already started the server and loaded the first scene.
	/// </summary>
	public DiceTests()
	{
		(HouseRound.BetSeconds, HouseRound.SellSeconds, HouseRound.ShakeSeconds, HouseRound.NextSeconds, HouseRound.OpenDelayMs) = (2, 1, 1, 1, 300);
	}

	/// <summary>
	/// xUnit disposes through IDisposable, which this class re-implements, so this method runs in
	/// place of JobTest.Dispose; clearing NextRoll keeps a fixed roll from reaching a later test.
	/// </summary>
	void IDisposable.Dispose()
	{
		(HouseRound.BetSeconds, HouseRound.SellSeconds, HouseRound.ShakeSeconds, HouseRound.NextSeconds, HouseRound.OpenDelayMs) = (knobs[0], knobs[1], knobs[2], knobs[3], knobs[4]);
		HouseRound.NextRoll = null;
		// Binds to JobTest's public Dispose rather than this explicit one, so there is no
		// recursion; without it the socket, server and temporary directory would stay up.
		Dispose();
	}

	/// <summary>Lobby, the game's button (by sprite), the table of blind 100; its scene script.</summary>
	static T AtTable<T>(string sprite) where T : Component
	{
		// Each test instance starts its own server, so the same account name registers afresh
		// every time.
		InLobby("dice01");
		Tap(sprite);
		JoinBlind100<T>();
		UnityPlayer.Frame(0.05f);
		return Object.FindObjectOfType<T>();
	}

	/// <summary>The table's action button with that label (cancel, repeat, double, the banker's sales).</summary>
	new static ButtonBaseScript Action(string label)
	{
		// Hides JobTest.Action: it matches the child named Label exactly and uses First, so a
		// missing button throws here instead of returning null.
		return Object.FindObjectsOfType<ButtonBaseScript>().First(b => b.transform.parent.name == "PanelGameAction" && b.transform.Find("Label").GetComponent<UILabel>().text == label);
	}

	static void Until(Func<bool> cond, float seconds = 30) { Assert.True(UnityPlayer.RunUntil(cond, seconds)); }
	/// <summary>
	/// The RunUntil result is ignored; the Assert.Equal that follows reports the expected and
	/// actual label text if the wait times out.
	/// </summary>
	static void Until(string path, string text, float seconds = 10) { UnityPlayer.RunUntil(() => Label(path) == text, seconds); Assert.Equal(text, Label(path)); }
	static bool Effect(string sprite) { return Object.FindObjectsOfType<EffectSpriteScript>().Any(e => e.GetComponent<UISprite>().spriteName == sprite); }

	[Fact]
	public void XocDiaBetsOnADoorDoublesCancelsRepeatsAndIsPaid()
	{
		GameXocdia xd = AtTable<GameXocdia>("game_xocdia");
		// Bets are placed only once the banker button has gone.
		Until(() => !xd.btnLamCai.activeSelf);
		// The x10 chip on blind 100 stakes 1.000 on Lẻ; doubling takes it to 2.000 and the board
		// falls from 500.000 to 498.000.
		xd.ButtonKoinX10Click();
		xd.ButtonLeClick();
		Until("betLe/MyMoney", "1.000");
		Action("Đặt gấp đôi").ButtonClick();
		Until("betLe/MyMoney", "2.000");
		Assert.Equal("498.000", Label("BoardMyKoin/Label"));
		Action("Hủy cược").ButtonClick();
		Until("betLe/MyMoney", "0");
		// Cancelling returns the whole stake on the server, not only in the labels.
		Assert.Equal(Start, Held("dice01").Balance);
		// Fixed before the bet, so the round that pays it uses this roll: the 1.000 on Lẻ wins
		// 1.000, and the counters read one Lẻ and no Chẵn.
		HouseRound.NextRoll = new[] { 1, 1, 1, 0 };
		xd.ButtonLeClick();
		Until("BoardMyKoin/Label", "501.000", 60);
		Assert.Equal((Start + 1000, "1", "0"), (Held("dice01").Balance, Label("lblCountLe"), Label("lblCoundChan")));
		// In the next round, Đặt lại repeats the 1.000 bet, which takes the balance from Start +
		// 1000 back to Start.
		Until(() => !xd.btnLamCai.activeSelf);
		Action("Đặt lại").ButtonClick();
		Until("betLe/MyMoney", "1.000");
		Assert.Equal(Start, Held("dice01").Balance);
	}

	[Fact]
	public void XocDiaBankerIsAskedToSellAndTheHistoryShowsEachRound()
	{
		GameXocdia xd = AtTable<GameXocdia>("game_xocdia");
		Until(() => !xd.btnLamCai.activeSelf);
		// Fixes the roll for the round of this Chẵn bet; the default chip stakes 100, as the
		// history's Chẵn 100 row shows.
		HouseRound.NextRoll = new[] { 0, 0, 0, 0 };
		xd.ButtonChanClick();
		Until(() => xd.btnLamCai.activeSelf, 60);
		xd.ButtonLamCaiClick();
		Assert.True(ShowsSoon("Bạnđã cầm cái"));
		// The xd_caiho effect is awaited before selling, and xd_banchan after, so each step
		// follows the server's answer to the one before.
		Until(() => Effect("xd_caiho"), 60);
		Action("Bán chẵn").ButtonClick();
		Until(() => Effect("xd_banchan"));
		// Two rounds are played in all, counted across both counters whichever side won.
		Until(() => int.Parse(Label("lblCoundChan")) + int.Parse(Label("lblCountLe")) == 2, 60);

		Object.FindObjectOfType<GameScriptFactory>().ButtonBackClick();
		Object.FindObjectOfType<PanelInGameXocDiaMenu>().ButtonLichSuClick();
		Until(() => Object.FindObjectsOfType<CellHistoryTaiXiu>().Length == 2);
		// Sorting by bet text length puts Nhà cái (7 characters) before Chẵn 100 (8), so cells[0]
		// is the banker round and cells[1] the bet round.
		CellHistoryTaiXiu[] cells = Object.FindObjectsOfType<CellHistoryTaiXiu>().OrderBy(c => c.mLblBet.text.Length).ToArray();
		Assert.Equal(("Nhà cái", "0"), (cells[0].mLblBet.text, cells[0].mLblKoinWin.text));
		Assert.Equal(("Chẵn 100", "4 trắng", "100"), (cells[1].mLblBet.text, cells[1].mLblResult.text, cells[1].mLblKoinWin.text));
		xd.ButtonHelpClick(null);
		Assert.NotNull(Object.FindObjectOfType<PanelGuide>());
	}

	[Fact]
	public void BauCuaBetsDoublesCancelsRepeatsAndShowsTheDiceHistory()
	{
		GameBaucua bc = AtTable<GameBaucua>("game_baucua");
		// Bets count as open while the cancel button wears the btn_gamb_action sprite.
		Func<bool> open = () => Action("Hủy cược").GetComponent<UISprite>().spriteName == "btn_gamb_action";
		Until(open);
		// The x5 chip stakes 500 on Bầu.
		bc.ButtonKoinX5Click();
		bc.ButtonBauClick();
		Until("betBau/MyMoney", "500");
		// With the server balance cut to 100, a double would need another 500; it is refused with
		// the not-enough-Koin message, and neither the bet nor the balance changes.
		Held("dice01").Balance = 100;
		Action("Đặt gấp đôi").ButtonClick();
		Assert.True(ShowsSoon("Bạn không đủ Koin để gấp đôi"));
		Assert.Equal(("500", 100L), (Label("betBau/MyMoney"), Held("dice01").Balance));
		// Start - 500 is the balance the server held after the 500 bet, so the double now goes
		// through to 1.000.
		Held("dice01").Balance = Start - 500;
		Action("Đặt gấp đôi").ButtonClick();
		Until("betBau/MyMoney", "1.000");
		Action("Hủy cược").ButtonClick();
		Until("boardKoin/Label", "500.000");
		// This roll appears as bầu, bầu, gà in the history below, and the 500 on Bầu ends the
		// round 1.000 above the start.
		HouseRound.NextRoll = new[] { 2, 2, 3 };
		bc.ButtonBauClick();
		Until("boardKoin/Label", "501.000", 60);
		Assert.Equal(Start + 1000, Held("dice01").Balance);

		bc.ButtonHistoryClick();
		// The history row numbered 2 holds this roll's three die sprites.
		CellHistoryScript last = Object.FindObjectsOfType<CellHistoryScript>().First(c => c.transform.Find("Label_Stt").GetComponent<UILabel>().text == "2");
		Assert.Equal(new[] { "x_bau", "x_bau", "x_ga" }, new[] { 1, 2, 3 }.Select(i => last.transform.Find("SpritePoint" + i).GetComponent<UI2DSprite>().sprite2D.name));
		Object.FindObjectOfType<PanelHistorySicbo>().ButtonCloseClick();
		Until(open);
		// Repeats the last bet, 500 on Bầu.
		Action("Đặt lại").ButtonClick();
		Until("betBau/MyMoney", "500");
		Object.FindObjectOfType<GameScriptFactory>().ButtonBackClick();
		Object.FindObjectOfType<PanelInGameBaucuaMenu>().ButtonLichSuClick();
		Assert.True(ShowsSoon("Bầu-Bầu-Gà"));
		// The menu's history lists the bet and its 1.000 win.
		Assert.True(Shows("Bầu 500") && Shows("1.000"));
	}

	[Fact]
	public void TaiXiuBetsOnAGateDoublesCancelsRebetsAndShowsLogDetailAndPlayers()
	{
		GameTaiXiu tx = AtTable<GameTaiXiu>("game_taixiu");
		GateTaiXiuScript tai = GameObject.Find("GateTai").GetComponent<GateTaiXiuScript>();
		Until(() => tx.mAllowBetKoin);
		// The green chip stakes 500 on Tài; doubling shows 1.000 and the balance 499.000.
		TaiXiuDeck.mInstance.ButtonChipGreenClick();
		tai.OnClickGate();
		Until("LblTotalKoinBet", "500");
		TaiXiuDeck.mInstance.ButtonDoubleClick();
		Until("LblTotalKoinBet", "1.000");
		Assert.Equal("499.000", Label("LblBalance"));
		TaiXiuDeck.mInstance.ButtonCancelClick();
		Until("LblTotalKoinBet", "0");
		// Cancelling clears both the label and the gate's own mKoin.
		Assert.Equal(("500.000", 0L), (Label("LblBalance"), tai.mKoin));
		// 4 + 5 + 6 = 15, which the detail view reports as Tài, so the 500 on Tài wins 500.
		HouseRound.NextRoll = new[] { 4, 5, 6 };
		tai.OnClickGate();
		Until("LblBalance", "500.500", 60);
		Assert.Equal(Start + 500, Held("dice01").Balance);
		Until(() => tx.mAllowBetKoin);
		// Rebet places last round's 500 again.
		TaiXiuDeck.mInstance.ButtonReBetClick();
		Until("LblTotalKoinBet", "500");

		TaiXiuDeck.mInstance.ButtonLogClick();
		Assert.True(Shows("15") && Shows("T"));
		TaiXiuDeck.mInstance.ButtonDetailClick();
		Assert.True(ShowsSoon("4-5-6 (15) Tài"));
		Assert.True(Shows("Tài 500"));
		tx.ButtonPlayersClick();
		Assert.True(Shows("dice01"));
	}

	[Fact]
	public void TaiXiuTableCreatedFromItsListSeatsAsManyAsTheHouseGamesOffer()
	{
		// Goes through the list's create button instead of joining a table, and keeps the create
		// panel's defaults.
		InLobby("dice01");
		Tap("game_taixiu");
		WaitFor("SceneTables");
		Object.FindObjectOfType<TablesScene>().ButtonCreateTableClick();
		UnityPlayer.Frame(0.05f);
		Object.FindObjectOfType<PanelCreateTable>().ButtonCreateClick();
		Until(() => Object.FindObjectOfType<GameTaiXiu>() != null);
		Assert.Equal(8, server.Locked(() => server.TableOf(Held("dice01")).Max)); // the nine asked for, within the stand-in's eight seats
	}

	[Fact]
	public void JackpotShowsItsPotAndRulesThenItsWinner()
	{
		GameTaiXiu tx = AtTable<GameTaiXiu>("game_taixiu");
		// The jackpot button shows a pot of 1.000.000 once the table has loaded.
		Until("ButtonJackpot/mLblKoin", "1.000.000");
		Object.FindObjectOfType<ButtonJackpot>().ButtonClick();
		Assert.True(Shows("Hũ Tài xỉu") && Shows("Bộ ba, cược lớn nhất vào mặt đó"));
		Object.FindObjectOfType<PanelJackpot>().ButtonLogClick();
		Assert.True(ShowsSoon("Chưa có người chơi nào ăn Jackpot"));

		Until(() => tx.mAllowBetKoin);
		// A triple six with a bet on face 6 takes the jackpot: the balance ends 1.000.300 up,
		// which is the 1.000.000 pot shown in the winner cell plus 300 from the bet itself.
		HouseRound.NextRoll = new[] { 6, 6, 6 };
		GameObject.Find("GateFace6").GetComponent<GateTaiXiuScript>().OnClickGate();
		Until("LblBalance", "1.500.300", 60);
		Assert.Equal(Start + 1000300, Held("dice01").Balance);
		Object.FindObjectOfType<PanelJackpot>().ButtonLogClick();
		Until(() => Object.FindObjectOfType<CellJackpotWinner>() != null);
		CellJackpotWinner w = Object.FindObjectOfType<CellJackpotWinner>();
		Assert.Equal(("dice01", "1.000.000"), (w.mLblName.text, w.mLblKoin.text));
	}
}
