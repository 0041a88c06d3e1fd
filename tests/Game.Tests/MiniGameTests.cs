using StandIn;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The tai xiu mini overlay and the lottery, from the lobby against the server stand-in (short tai xiu rounds).</summary>
public class MiniGameTests : JobTest, IDisposable
{
	/// <summary>
	/// Static, so it is filled once when the class is first used, before any instance's ShortRounds
	/// overwrites these settings; Dispose writes the first values back in the same order.
	/// </summary>
	static readonly int[] knobs = { GameServer.TxBetSeconds, GameServer.TxShakeSeconds, GameServer.TxResultSeconds, GameServer.LotteryDrawHour };
	// Set before the base starts the server, whose first round takes these lengths.
	readonly bool shortRounds = ShortRounds();
	/// <summary>
	/// Day first, then month and four-digit year, the form the lottery's day labels are compared
	/// against.
	/// </summary>
	static readonly string today = DateTime.Today.ToString("dd/MM/yyyy"), yesterday = DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy");

	/// <summary>
	/// Returns true only so that it can run as a field initializer.
	/// </summary>
	static bool ShortRounds()
	{
		// A 3-second betting window leaves NextBetting time to catch it and bet, and 1-second
		// shake and result phases keep a whole round to 5 seconds.
		GameServer.TxBetSeconds = 3;
		GameServer.TxShakeSeconds = 1;
		GameServer.TxResultSeconds = 1;
		GameServer.LotteryDrawHour = 24; // today's numbers are not out until a test says so
		return true;
	}

	/// <summary>
	/// xUnit calls this after each test; the statics are restored before the inherited Dispose
	/// runs, so later tests start with the server's own round lengths and draw hour.
	/// </summary>
	void IDisposable.Dispose()
	{
		GameServer.TxBetSeconds = knobs[0];
		GameServer.TxShakeSeconds = knobs[1];
		GameServer.TxResultSeconds = knobs[2];
		GameServer.LotteryDrawHour = knobs[3];
		Dispose();
	}

	[Fact]
	public void TaiXiuMiniOpensFromItsIconTakesKoinInPaysABetAndGivesItBack()
	{
		InLobby("mini01");
		PanelTaiXiuMini tx = OpenTaiXiuMini();
		tx.BetTaiClick();
		// With the tai xiu balance still 0, betting first asks to move koin in; Yes opens the
		// transfer panel that Transfer fills.
		Assert.True(ShowsSoon("Koin chơi tài xỉu mini không đủ (0 koin). Hãy rút koin từ tài khoản để chơi. Đồng ý?"));
		Object.FindObjectOfType<ConfirmBoxScript>().ButtonYesClick();
		Transfer("20.000");
		Assert.True(ShowsSoon("Nhập Koin thành công"));
		// The 20.000 moves out of the account balance into the tai xiu balance, so their sum stays
		// the same.
		Assert.Equal((20000L, GameServer.StartBalance - 20000), (Held("mini01").TxBalance, Held("mini01").Balance));
		Assert.Equal("20.000", tx.mLblBalance.text);

		// Waits for a fresh betting phase, so the bet cannot land in a round that is about to
		// close.
		NextBetting(tx);
		tx.BetTaiClick();
		TaiXiuBoxBet box = Object.FindObjectOfType<TaiXiuBoxBet>();
		box.Button12Click();
		box.ButtonBetClick();
		// After Button12Click, one bet puts 10.000 on Tài, drawn from the 20000 tai xiu balance
		// and leaving 10000.
		Assert.True(UnityPlayer.RunUntil(() => tx.mBoxTaiInfo.mLblKoinPlayer.text == "10.000", 10));
		Assert.Equal(10000L, Held("mini01").TxBalance);
		string side = Result(tx);
		// A win returns the stake doubled: 10000 left + 2 × 10000 = 30000. A loss leaves only the
		// 10000 that was not staked.
		long paid = side == "Tài" ? 30000 : 10000;
		Assert.True(UnityPlayer.RunUntil(() => tx.mLblBalance.text == RallatorUtil.FormatCurrency(paid), 10));
		Assert.Equal(paid, Held("mini01").TxBalance);

		tx.ButtonRutKoinClick();
		Transfer(RallatorUtil.FormatCurrency(paid));
		Assert.True(ShowsSoon("Rút Koin thành công"));
		// Withdrawing everything brings the account to the start, less the 20000 deposit, plus
		// whatever came back from the round.
		Assert.Equal((0L, GameServer.StartBalance - 20000 + paid), (Held("mini01").TxBalance, Held("mini01").Balance));
		tx.ButtonRutKoinClick();
		Assert.True(ShowsSoon("Không có Koin trong tài xỉu"));
		tx.ButtonCloseClick();
		// Gives the close one frame to remove the panel before the null check.
		UnityPlayer.Frame(0.05f);
		Assert.Null(Object.FindObjectOfType<PanelTaiXiuMini>());
	}

	[Fact]
	public void TaiXiuMiniTwoQuickBetsShowTheirSum()
	{
		InLobby("mini01");
		PanelTaiXiuMini tx = OpenTaiXiuMini();
		tx.BetTaiClick();
		Object.FindObjectOfType<ConfirmBoxScript>().ButtonYesClick();
		Transfer("20.000");
		Assert.True(ShowsSoon("Nhập Koin thành công"));
		NextBetting(tx);
		tx.BetTaiClick();
		TaiXiuBoxBet box = Object.FindObjectOfType<TaiXiuBoxBet>();
		box.Button14Click();
		box.ButtonBetClick();
		box.ButtonBetClick();
		// Together the two bets take 10000 from the 20000 tai xiu balance. The extra second lets
		// both replies reach the label, which must show that total and not one bet alone.
		Assert.True(UnityPlayer.RunUntil(() => Held("mini01").TxBalance == 10000, 10));
		UnityPlayer.RunFor(1);
		Assert.Equal("10.000", tx.mBoxTaiInfo.mLblKoinPlayer.text);
	}

	[Fact]
	public void TaiXiuMiniShowsMyLogTheTopHelpAndTheRoundsBets()
	{
		InLobby("mini01");
		// Set on the server directly, so this test needs no transfer and all-in stakes exactly
		// 5.000.
		Held("mini01").TxBalance = 5000;
		PanelTaiXiuMini tx = OpenTaiXiuMini();
		NextBetting(tx);
		tx.BetXiuClick();
		TaiXiuBoxBet box = Object.FindObjectOfType<TaiXiuBoxBet>();
		box.ButtonAllInClick();
		box.ButtonBetClick();
		string side = Result(tx);

		tx.ButtonHistoryClick();
		CellLogTaiXiuMini log = Soon<CellLogTaiXiuMini>();
		Assert.Equal(("Xỉu", side, "5.000"), (log.mLblCuaDat.text, log.mLblResult.text, log.mLblKoinBet.text));
		tx.ButtonTopClick();
		Soon<PanelTopTaiXiuMini>();
		// The top list names the player only when the Xỉu bet won, so whether the name appears
		// must match the result.
		Assert.Equal(side == "Xỉu", Object.FindObjectsOfType<CellTopTaiXiuMini>().Any(c => c.mLblName.text == "mini01"));
		tx.ButtonHelpClick();
		Assert.StartsWith("Đặt Tài", Soon<PanelHelpTaiXiuMini>().mLblHelp.text);

		// The highest round id is the round just played, and its detail must show the result and
		// this player's 5.000 bet.
		Object.FindObjectsOfType<BtnTxHistory>().OrderBy(b => b.mIdPhien).Last().ButtonClick();
		Assert.Equal(side, Soon<PanelDetailPhienTaiXiuMini>().mLblTaiXiu.text);
		Assert.Contains(Object.FindObjectsOfType<CellDetailPhienTaiXiuMini>(), c => c.mLblName.text == "mini01" && c.mLblKoinBet.text == "5.000");
	}

	[Fact]
	public void LotteryShowsADaysResultsAndHelpAndTakesALoBet()
	{
		LotteryScene lottery = OpenLottery();
		// With LotteryDrawHour at 24, today has no numbers yet, and since today is the latest day
		// the next-day label stays empty.
		Assert.True(lottery.mGoLblNoResult.activeSelf);
		Assert.Equal((yesterday, today, ""), (lottery.mLblPrevDay.text, lottery.mLblToday.text, lottery.mLblNextDay.text));
		lottery.ButtonGoPrevClick();
		Assert.True(UnityPlayer.RunUntil(() => lottery.mLblToday.text == yesterday, 10));
		// Yesterday's draw is out, so its first and fourth prize rows are compared with what the
		// server drew; row four's numbers are joined by " - ".
		List<string[]> draw = server.Draw(yesterday);
		Assert.Equal(draw[0][0], Label("CellLotteryResult1/lblContent"));
		Assert.Equal(string.Join(" - ", draw[3]), Label("CellLotteryResult4/lblContent"));
		lottery.ButtonGameHelpClick();
		Assert.True(UnityPlayer.RunUntil(() => Object.FindObjectsOfType<UILabel>().Any(l => l.text.StartsWith("Lô: 2 số cuối")), 10));
		Object.FindObjectOfType<ConfirmBoxScript>().ButtonYesClick();
		lottery.ButtonHistoryClick();
		Assert.True(ShowsSoon("Bạn không có lịch sử đặt xổ số"));

		lottery.ButtonBetClick();
		UnityPlayer.Frame(0.05f);
		LotteryLoDeBacang lo = Object.FindObjectOfType<LotteryLoDeBacang>();
		Assert.Equal("23.000 koins = 1 điểm lô", lo.mLblNote.text);
		UnityPlayer.Type(lo.mInputNumber.gameObject, "7");
		lo.ButtonBetClick();
		// A single digit is refused with the range message, so the number has to be typed as two
		// digits, such as 45.
		Assert.True(ShowsSoon("Số đặt cược phải ở trong khoảng 00 đến 99"));
		UnityPlayer.Type(lo.mInputNumber.gameObject, "45");
		lo.ButtonBetClick();
		Object.FindObjectOfType<ConfirmBoxScript>().ButtonYesClick();
		Assert.True(ShowsSoon("Đặt thành công 45"));
		// After the confirm, the bet has cost one lo point, 23000 koin.
		Assert.Equal(GameServer.StartBalance - 23000, Held("mini01").Balance);
		Assert.Null(Object.FindObjectOfType<PanelBetLottery>());
	}

	[Fact]
	public void LotteryLoIsRefusedBelowItsLeastStake()
	{
		Register("mini01", "secret1");
		// 10000 is set under the server's lock before login and is below one lo point of 23000, so
		// even half the slider is refused before any confirm box appears.
		server.Locked(() => Held("mini01").Balance = 10000);
		LogIn("mini01", "secret1");
		WaitFor("SceneGames");
		Tap("game_lottery");
		WaitFor("SceneGameLottery");
		LotteryScene lottery = Object.FindObjectOfType<LotteryScene>();
		Assert.True(UnityPlayer.RunUntil(() => lottery.mLblToday.text == today, 10));
		lottery.ButtonBetClick();
		UnityPlayer.Frame(0.05f);
		LotteryLoDeBacang lo = Object.FindObjectOfType<LotteryLoDeBacang>();
		UnityPlayer.Type(lo.mInputNumber.gameObject, "45");
		lo.mSlider.value = 0.5f;
		lo.ButtonBetClick();
		Assert.True(ShowsSoon("Bạn không đủ số koin tối thiểu. Hãy nạp thêm koin để chơi"));
		Assert.Null(Object.FindObjectOfType<ConfirmBoxScript>());
	}

	[Fact]
	public void LotteryPaysAWinningXienAndListsItInHistoryAndTop()
	{
		LotteryScene lottery = OpenLottery();
		// Takes the last two digits of each prize number in today's draw and keeps the first two
		// distinct ones; both are drawn, so a xien on them wins once the draw is released.
		List<string> two = server.Draw(today).SelectMany(r => r).Select(n => n.Substring(n.Length - 2)).Distinct().Take(2).ToList();
		lottery.ButtonBetClick();
		UnityPlayer.Frame(0.05f);
		Object.FindObjectOfType<PanelBetLottery>().TabTypeOfLotteryClick(PanelBetLottery.TAB_LO_XIEN);
		UnityPlayer.Frame(0.05f);
		LotteryLoXien xien = Object.FindObjectOfType<LotteryLoXien>();
		UnityPlayer.Type(xien.mListTextLoXien[0], two[0]);
		UnityPlayer.Type(xien.mListTextLoXien[1], two[0]);
		xien.mSlider.value = 0.01f; // 1% of the koin above the least stake, in steps of 1000
		xien.ButtonBetClick();
		Assert.True(ShowsSoon("Các cặp số đặt không được trùng nhau"));
		UnityPlayer.Type(xien.mListTextLoXien[1], two[1]);
		xien.ButtonBetClick();
		// The confirm checks the fields again when Yes is pressed, so the duplicate typed after
		// the box opened is refused and no koin is taken.
		UnityPlayer.Type(xien.mListTextLoXien[1], two[0]); // changed under the confirm box
		Object.FindObjectOfType<ConfirmBoxScript>().ButtonYesClick();
		Assert.True(ShowsSoon("Số không hợp lệ"));
		Assert.Equal(GameServer.StartBalance, Held("mini01").Balance);
		Object.FindObjectOfType<ConfirmBoxScript>().ButtonYesClick(); // the popup
		UnityPlayer.Frame(0.05f);
		UnityPlayer.Type(xien.mListTextLoXien[1], two[1]);
		xien.ButtonBetClick();
		Object.FindObjectOfType<ConfirmBoxScript>().ButtonYesClick();
		Assert.True(ShowsSoon("Đặt thành công " + two[0] + "," + two[1]));

		// Hour 0 releases today's draw, which already holds the chosen pair.
		GameServer.LotteryDrawHour = 0;
		lottery.ButtonGetRewardClick();
		Assert.True(ShowsSoon("Bạn nhận được 50000 Koin"));
		// The 5000 stake went out when the bet was placed and 50000 came back, ten times the
		// stake.
		Assert.Equal(GameServer.StartBalance - 5000 + 50000, Held("mini01").Balance);
		Assert.False(lottery.mBtnGetReward.activeSelf);
		lottery.ButtonHistoryClick();
		CellHistoryLottery bet = Soon<CellHistoryLottery>();
		Assert.Equal(("Lô " + two[0] + "," + two[1], "5.000", "50.000"), (bet.mLblContent.text, bet.mLblKoinBet.text, bet.mLblKoinWin.text));
		lottery.ButtonTopClick();
		Assert.Equal(("mini01", "50.000"), (Soon<CellLogLottery>().mLblPlayer.text, Soon<CellLogLottery>().mLblKoinWin.text));
		Object.FindObjectOfType<PanelTopLottery>().TabTopAllClick();
		Assert.True(UnityPlayer.RunUntil(() => Object.FindObjectsOfType<CellLogLottery>().Any(c => c.mLblPlayer.text == "mini01"), 10));
	}

	static PanelTaiXiuMini OpenTaiXiuMini()
	{
		UnityPlayer.Frame(0.05f); // the icon's Start wires its tap
		UnityPlayer.Click(GameObject.Find("mGoIcon"));
		PanelTaiXiuMini tx = null;
		// Ready only once the panel exists and its round label has the "Phiên: " text from the
		// server; tx is assigned inside the condition so the panel found is the one returned.
		Assert.True(UnityPlayer.RunUntil(() => (tx = Object.FindObjectOfType<PanelTaiXiuMini>()) != null && tx.mLblPhien.text.StartsWith("Phiên: "), 10));
		return tx;
	}

	/// <summary>Waits for a round's betting to start afresh (the server's clock runs in real time, the player's faster).</summary>
	static void NextBetting(PanelTaiXiuMini tx)
	{
		// Leaving and then re-entering "Đặt cửa" shows that a betting phase has just begun, not
		// that one is nearly over.
		Assert.True(UnityPlayer.RunUntil(() => tx.mLblRoundState.text != "Đặt cửa", 200));
		Assert.True(UnityPlayer.RunUntil(() => tx.mLblRoundState.text == "Đặt cửa", 200));
	}

	static string Result(PanelTaiXiuMini tx)
	{
		// When the round settles, the state label shows the winning side's name; any other text
		// keeps the wait going.
		Assert.True(UnityPlayer.RunUntil(() => tx.mLblRoundState.text == "Tài" || tx.mLblRoundState.text == "Xỉu", 200));
		return tx.mLblRoundState.text;
	}

	static void Transfer(string koin)
	{
		// One frame lets the transfer panel open; the same panel is filled for deposits and for
		// withdrawals.
		UnityPlayer.Frame(0.05f);
		PanelTxMiniTransferKoin panel = Object.FindObjectOfType<PanelTxMiniTransferKoin>();
		UnityPlayer.Type(panel.mTxtKoin.gameObject, koin);
		panel.ButtonGoClick();
	}

	static LotteryScene OpenLottery()
	{
		InLobby("mini01");
		Tap("game_lottery");
		WaitFor("SceneGameLottery");
		LotteryScene lottery = Object.FindObjectOfType<LotteryScene>();
		// The today label showing the current date means the first day's data has arrived.
		Assert.True(UnityPlayer.RunUntil(() => lottery.mLblToday.text == today, 10));
		return lottery;
	}

	static T Soon<T>() where T : Object
	{
		// On timeout, the failure message names the type that never appeared.
		Assert.True(UnityPlayer.RunUntil(() => Object.FindObjectOfType<T>() != null, 10), "no " + typeof(T).Name);
		return Object.FindObjectOfType<T>();
	}
}
