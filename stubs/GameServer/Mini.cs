// Part of the game server stand-in: tai xiu mini (timed sessions), lottery, missions, help, forum and Q&A.
using System;
using System.Collections.Generic;
using System.Linq;
using bem.proto;

namespace StandIn
{
	public class TxBet { public Account A; public bool Tai; public long Koin, Won; public long Time; }
	public class TxSession { public int Id; public int Dice = -1; public readonly List<TxBet> Bets = new List<TxBet>(); }

	public class LotteryBet { public Account A; public string Date; public int Type; public long Koin; public List<string> Numbers; public long Won = -1; public bool Paid; }

	public partial class GameServer
	{
		public static int TxBetSeconds = 40, TxShakeSeconds = 5, TxResultSeconds = 10;
		public const int TxBetState = 320, TxShakeState = 249, TxResultState = 247;
		public static int LotteryDrawHour = 18;
		readonly HashSet<Account> txWatchers = new HashSet<Account>();
		readonly List<TxSession> txDone = new List<TxSession>();
		TxSession tx;
		int txState;
		DateTime txStateEnd;

		readonly Dictionary<string, List<string[]>> draws = new Dictionary<string, List<string[]>>();
		readonly List<LotteryBet> lotteryBets = new List<LotteryBet>();
		readonly Dictionary<string, HashSet<int>> missionsDone = new Dictionary<string, HashSet<int>>();
		readonly Dictionary<string, List<string[]>> questions = new Dictionary<string, List<string[]>>();

		void RegisterMini()
		{
			On(BemConstants.SERVICE_TX_MINI_JOIN, (c, r) => { if (Me(c) != null) { txWatchers.Add(c.Acc); c.Send(BemConstants.SERVICE_TX_MINI_GET_STATE, TxState(c.Acc)); } });
			On(BemConstants.SERVICE_TX_MINI_LEAVE, (c, r) => { if (c.Acc != null) TxLeave(c.Acc); });
			On(BemConstants.SERVICE_TX_MINI_DAT_CUA, TxBetOn);
			On(BemConstants.SERVICE_TX_MINI_KOIN_TRANSFER, (c, r) => {
				if (Me(c) == null) return;
				Account a = c.Acc;
				long koin = r.I(1);
				bool into = r.I(0) == 1;
				if (koin <= 0 || koin > (into ? a.Balance : a.TxBalance)) { c.Send(BemConstants.SERVICE_MSG_POPUP, Str("Không đủ Koin")); return; }
				a.Balance += into ? -koin : koin;
				a.TxBalance += into ? koin : -koin;
				c.Send(BemConstants.SERVICE_TX_MINI_KOIN_TRANSFER, V(a.TxBalance, a.Balance));
				SendBalance(a);
			});
			On(BemConstants.SERVICE_TX_MINI_GET_TOP_KOIN, (c, r) => {
				var top = txDone.SelectMany(s => s.Bets).Where(b => b.Won > 0).GroupBy(b => b.A).Select(g => new { A = g.Key, Won = g.Sum(b => b.Won) })
					.OrderByDescending(x => x.Won).Take(10).ToList();
				c.Send(BemConstants.SERVICE_TX_MINI_GET_TOP_KOIN, V(top.Select((x, i) => new[] { i + 1, x.Won }), top.Select(x => x.A.Screen)));
			});
			On(BemConstants.SERVICE_TX_MINI_GET_PLAYER_LOG, (c, r) => {
				if (Me(c) == null) return;
				var mine = txDone.SelectMany(s => s.Bets.Where(b => b.A == c.Acc).Select(b => new { S = s, B = b })).Reverse().Take(30).ToList();
				c.Send(BemConstants.SERVICE_TX_MINI_GET_PLAYER_LOG, V(mine.Select(x => new long[] { c.Acc.Id, x.S.Id, x.B.Time, x.B.Tai ? 1 : 0, x.B.Won - x.B.Koin, x.B.Won, x.B.Koin, 0 }),
					mine.Select(x => new[] { x.B.Tai ? "Tài" : "Xỉu", TxTai(x.S.Dice) ? "Tài" : "Xỉu", "" })));
			});
			On(BemConstants.SERVICE_TX_MINI_REQUEST_PHIEN_DETAIL, (c, r) => {
				TxSession s = txDone.FirstOrDefault(x => x.Id == r.I(0)) ?? tx;
				List<TxBet> tai = s.Bets.Where(b => b.Tai).ToList(), xiu = s.Bets.Where(b => !b.Tai).ToList();
				Func<TxBet, long[]> row = b => new[] { b.Time, b.Won, b.Koin };
				c.Send(BemConstants.SERVICE_TX_MINI_REQUEST_PHIEN_DETAIL, V(s.Dice, tai.Select(row), -1, xiu.Select(row), tai.Select(b => b.A.Screen), "-1", xiu.Select(b => b.A.Screen)));
			});
			On(BemConstants.SERVICE_HELP_GAME, (c, r) => c.Send(BemConstants.SERVICE_HELP_GAME, Str(Help(r.S(0)))));
			On(BemConstants.SERVICE_FORUM_CONTENT, (c, r) => c.Send(BemConstants.SERVICE_FORUM_CONTENT, V(news.SelectMany((n, i) => new[] { n[0], BemConstants.BASE_HELP_URL + "/forum/" + (i + 1) }))));
			On(BemConstants.SERVICE_REQUEST_EVENTS, (c, r) => c.Send(BemConstants.SERVICE_REQUEST_EVENTS, V(news.Select(n => new[] { "Hệ thống", n[1] }))));
			On(BemConstants.SERVICE_HOIDAP_REQUEST, (c, r) => { if (Me(c) != null) Questions(c, (int)r.I(0)); });
			On(BemConstants.SERVICE_HOIDAP_ADMIN, (c, r) => {
				if (Me(c) == null) return;
				if (r.S(0).Trim() != "") Entry(questions, c.Acc.Name).Add(new[] { r.S(0), Now().ToString(), "0" });
				Questions(c, 0);
			});
			On(BemConstants.SERVICE_GET_MISSION_STATUS, (c, r) => { if (Me(c) != null) c.Send(BemConstants.SERVICE_GET_MISSION_STATUS, V(Missions(c.Acc).Select(m => new[] { "Nhiệm vụ", (string)m[3], (string)m[4] }))); });
			On(BemConstants.SERVICE_MISSION_NEW_STYLE, (c, r) => { if (Me(c) != null) c.Send(BemConstants.SERVICE_MISSION_NEW_STYLE, MissionList(Missions(c.Acc))); });
			On(BemConstants.SERVICE_MISSON_FACEBOOK, (c, r) => { if (Me(c) != null) c.Send(BemConstants.SERVICE_MISSON_FACEBOOK, MissionList(FbMissions(c.Acc, r.S(0) != ""))); });
			On(BemConstants.SERVICE_MISSION_SHARE_BATTLE, (c, r) => {
				if (Me(c) == null) return;
				List<object[]> won = Battles(c.Acc);
				c.Send(BemConstants.SERVICE_MISSION_SHARE_BATTLE, V(won.Select(b => new[] { b[0], b[1], 0 }), won.Select(b => new[] { b[2], b[3], "battle" })));
			});
			On(BemConstants.SERVICE_MISSON_DONE, MissionDone);
			On(BemConstants.SERVICE_INVITE_FB, (c, r) => {
				if (Me(c) == null) return;
				int fresh = r.Strs.Count(c.Acc.Invited.Add); // each friend pays once
				if (fresh > 0) Reward(c, 5, 1000L * fresh, "Mời bạn bè");
			});
			On(BemConstants.SERVICE_LOTTERY_GET_RESULT, LotteryResult);
			On(BemConstants.SERVICE_LOTTERY_BET, LotteryBetOn);
			On(BemConstants.SERVICE_LOTTERY_GET_REWARD, (c, r) => {
				if (Me(c) == null) return;
				List<LotteryBet> due = lotteryBets.Where(b => b.A == c.Acc && !b.Paid && Drawn(b.Date)).ToList();
				long won = due.Sum(b => Won(b));
				foreach (LotteryBet b in due) b.Paid = true;
				c.Acc.Balance += won;
				c.Send(BemConstants.SERVICE_LOTTERY_GET_REWARD, V(c.Acc.Balance, won, won > 0 ? "Bạn nhận được " + won + " Koin" : "Bạn chưa có thưởng"));
			});
			On(BemConstants.SERVICE_LOTTERY_GET_TOP, (c, r) => {
				var top = lotteryBets.Where(b => Drawn(b.Date) && (r.S(0) == "" || b.Date == Day(Date(r.S(0)))) && Won(b) > 0).GroupBy(b => b.A)
					.Select(g => new { A = g.Key, Won = g.Sum(b => Won(b)) }).OrderByDescending(x => x.Won).Take(10).ToList();
				c.Send(BemConstants.SERVICE_LOTTERY_GET_TOP, V(top.Select(x => x.Won), r.S(0), top.Select(x => new[] { x.A.Screen, x.A.Name, "" })));
			});
			On(BemConstants.SERVICE_LOTTERY_GET_HISTORY, (c, r) => {
				if (Me(c) == null) return;
				List<LotteryBet> mine = lotteryBets.Where(b => b.A == c.Acc).Reverse().Take(30).ToList();
				c.Send(BemConstants.SERVICE_LOTTERY_GET_HISTORY, V(mine.Select(b => new[] { b.Koin, !Drawn(b.Date) ? 0 : Won(b) > 0 ? Won(b) : -1 }),
					mine.Select(b => new[] { b.Date, new[] { "", "Lô", "Đề", "Ba càng" }[Math.Min(3, b.Type)] + " " + string.Join(",", b.Numbers) })));
			});
			TxNext();
		}

		// ---- tai xiu mini: betting, shaking, result, again ----

		static bool TxTai(int dice) { return dice >= 0 && dice / 100 + dice / 10 % 10 + dice % 10 >= 11; }

		void TxNext()
		{
			tx = new TxSession { Id = (tx != null ? tx.Id : 1000) + 1 };
			TxPhase(TxBetState, TxBetSeconds);
			foreach (Account a in txWatchers) a.Send(BemConstants.SERVICE_TX_MINI_DAT_CUA_REQUEST, V(tx.Id));
			Account bot = accounts.Values.Where(x => x.Bot).ElementAt(rnd.Next(accounts.Values.Count(x => x.Bot)));
			After(TxBetSeconds * 500, () => tx.Bets.Add(new TxBet { A = bot, Tai = rnd.Next(2) == 0, Koin = 1000 * rnd.Next(1, 50), Time = Now() }));
			After(TxBetSeconds * 1000, () => {
				TxPhase(TxShakeState, TxShakeSeconds);
				foreach (Account a in txWatchers) a.Send(BemConstants.SERVICE_TX_MINI_START_SHAKING);
				After(TxShakeSeconds * 1000, TxResult);
			});
		}

		void TxPhase(int state, int seconds) { txState = state; txStateEnd = DateTime.Now.AddMilliseconds(seconds * 1000 * TimeScale); }

		void TxResult()
		{
			tx.Dice = rnd.Next(1, 7) * 100 + rnd.Next(1, 7) * 10 + rnd.Next(1, 7);
			bool tai = TxTai(tx.Dice);
			foreach (TxBet b in tx.Bets) { b.Won = b.Tai == tai ? b.Koin * 2 : 0; b.A.TxBalance += b.Won; }
			txDone.Add(tx);
			TxPhase(TxResultState, TxResultSeconds);
			foreach (Account a in txWatchers) {
				long money = tx.Bets.Where(b => b.A == a).Sum(b => b.Won - b.Koin);
				a.Send(BemConstants.SERVICE_TX_MINI_RESULT, new GambPlayerResult { username = a.Name, money = money, balance = a.TxBalance, point = tx.Dice });
				a.Send(BemConstants.SERVICE_TX_MINI_LOG_RETURN, V(TxLast(), tx.Dice));
			}
			After(TxResultSeconds * 1000, TxNext);
		}

		IEnumerable<TxBet> TxSide(bool tai) { return tx.Bets.Where(b => b.Tai == tai); }

		IEnumerable<long> TxLast() { return txDone.Skip(Math.Max(0, txDone.Count - 20)).SelectMany(s => new long[] { s.Id, s.Dice }); }

		/// <summary>[times d*1000000+s*1000+r, session, tai players, xiu players, my tai, tai total, my xiu, xiu total, state, ms left, tx balance, ((session, dice)+, session)?].</summary>
		CommonVectorValue TxState(Account a)
		{
			return V(TxBetSeconds * 1000000L + TxShakeSeconds * 1000 + TxResultSeconds, tx.Id, TxSide(true).Select(b => b.A).Distinct().Count(),
				TxSide(false).Select(b => b.A).Distinct().Count(), TxSide(true).Where(b => b.A == a).Sum(b => b.Koin), TxSide(true).Sum(b => b.Koin),
				TxSide(false).Where(b => b.A == a).Sum(b => b.Koin), TxSide(false).Sum(b => b.Koin), txState,
				Math.Max(0, (long)(txStateEnd - DateTime.Now).TotalMilliseconds), a.TxBalance, TxLast(), txDone.Count > 0 ? (object)tx.Id : null);
		}

		/// <summary>[1 tai / 0 xiu, koin] from the tai xiu balance, one side a session.</summary>
		void TxBetOn(Conn c, Req r)
		{
			if (Me(c) == null) return;
			Account a = c.Acc;
			bool tai = r.I(0) == 1;
			long koin = r.I(1);
			string error = txState != TxBetState ? "Đã hết thời gian đặt cửa" : koin <= 0 || koin > a.TxBalance ? "Không đủ Koin tài xỉu, hãy nhập thêm Koin"
				: tx.Bets.Any(b => b.A == a && b.Tai != tai) ? "Chỉ được đặt một cửa mỗi phiên" : null;
			if (error != null) { c.Send(BemConstants.SERVICE_MSG_POPUP, Str(error)); return; }
			a.TxBalance -= koin;
			tx.Bets.Add(new TxBet { A = a, Tai = tai, Koin = koin, Time = Now() });
			c.Send(BemConstants.SERVICE_TX_MINI_DAT_CUA, V(tai, TxSide(tai).Where(b => b.A == a).Sum(b => b.Koin), TxSide(true).Sum(b => b.Koin), TxSide(false).Sum(b => b.Koin),
				TxSide(true).Select(b => b.A).Distinct().Count(), TxSide(false).Select(b => b.A).Distinct().Count(), a.TxBalance, tx.Bets.Where(b => b.A == a).Sum(b => b.Koin)));
		}

		void TxLeave(Account a) { txWatchers.Remove(a); }

		// ---- lottery: a draw a day at LotteryDrawHour; lo, de, ba cang, xien ----

		const long LoStart = 23000, DeStart = 1000, RateLoNum = 80, RateLoDen = 23, RateDe = 70, Rate3Cang = 400;
		static readonly long[] RateXien = { 10, 40, 100 };

		static string Day(DateTime d) { return d.ToString("dd/MM/yyyy"); }
		static DateTime Date(string s) { DateTime d; return DateTime.TryParseExact(s, new[] { "dd/MM/yyyy", "yyyy/MM/dd" }, null, System.Globalization.DateTimeStyles.None, out d) ? d : DateTime.Today; }
		static bool Drawn(string date) { DateTime d = Date(date); return d < DateTime.Today || DateTime.Now.Hour >= LotteryDrawHour && d == DateTime.Today; }

		/// <summary>The day's 27 numbers in 8 prize rows (special first), drawn on first look.</summary>
		public List<string[]> Draw(string date)
		{
			List<string[]> rows;
			if (draws.TryGetValue(date, out rows)) return rows;
			int[] count = { 1, 1, 2, 6, 4, 6, 3, 4 }, digits = { 5, 5, 5, 5, 4, 4, 3, 2 };
			rows = count.Select((n, i) => Enumerable.Range(0, n).Select(_ => rnd.Next((int)Math.Pow(10, digits[i])).ToString().PadLeft(digits[i], '0')).ToArray()).ToList();
			return draws[date] = rows;
		}

		void LotteryResult(Conn c, Req r)
		{
			DateTime d = r.S(0) == "" ? DateTime.Today : Date(r.S(0));
			if (d > DateTime.Today) d = DateTime.Today;
			string day = Day(d);
			bool has = Drawn(day);
			c.Send(BemConstants.SERVICE_LOTTERY_GET_RESULT, V(has, LoStart, DeStart, RateLoNum, RateLoDen, RateXien, RateDe, Rate3Cang,
				Day(d.AddDays(-1)), day, d < DateTime.Today ? Day(d.AddDays(1)) : "", has ? Draw(day).SelectMany(row => row.Concat(new[] { "-1" })) : Enumerable.Empty<string>()));
		}

		/// <summary>[type 1 lo (2..4 numbers: xien) / 2 de / 3 ba cang, koin], [numbers]: on today's draw, before it is drawn.</summary>
		void LotteryBetOn(Conn c, Req r)
		{
			if (Me(c) == null) return;
			int type = (int)r.I(0);
			long koin = r.I(1);
			List<string> numbers = r.Strs.Select(s => s.Trim()).ToList();
			int len = type == 3 ? 3 : 2;
			string error = Drawn(Day(DateTime.Today)) ? "Đã hết giờ đặt hôm nay" : numbers.Count == 0 || numbers.Count > 4 || numbers.Any(n => n.Length != len || !n.All(char.IsDigit)) || numbers.Distinct().Count() < numbers.Count ? "Số không hợp lệ"
				: koin <= 0 || koin > c.Acc.Balance ? "Không đủ Koin" : null;
			if (error != null) { c.Send(BemConstants.SERVICE_MSG_POPUP, Str(error)); return; }
			c.Acc.Balance -= koin;
			lotteryBets.Add(new LotteryBet { A = c.Acc, Date = Day(DateTime.Today), Type = type, Koin = koin, Numbers = numbers });
			c.Send(BemConstants.SERVICE_LOTTERY_BET, V(c.Acc.Balance, "Đặt thành công " + string.Join(",", numbers)));
		}

		/// <summary>Lo pays per appearance of the last two digits, de on the special prize, ba cang on its last three, xien when all appear.</summary>
		long Won(LotteryBet b)
		{
			if (b.Won >= 0 || !Drawn(b.Date)) return Math.Max(0, b.Won);
			List<string> all = Draw(b.Date).SelectMany(x => x).ToList();
			string special = Draw(b.Date)[0][0];
			Func<string, int> hits = n => all.Count(x => x.EndsWith(n));
			if (b.Type == 2) b.Won = special.EndsWith(b.Numbers[0]) ? b.Koin / DeStart * DeStart * RateDe : 0;
			else if (b.Type == 3) b.Won = special.EndsWith(b.Numbers[0]) ? b.Koin * Rate3Cang : 0;
			else if (b.Numbers.Count == 1) b.Won = b.Koin / LoStart * 1000 * RateLoNum * hits(b.Numbers[0]);
			else b.Won = b.Numbers.All(n => hits(n) > 0) ? b.Koin * RateXien[b.Numbers.Count - 2] : 0;
			return b.Won;
		}

		// ---- missions ----

		/// <summary>[id, koin, 0 open / 1 done, title, message, action].</summary>
		List<object[]> Missions(Account a)
		{
			HashSet<int> d = Entry(missionsDone, a.Name);
			return new List<object[]> {
				new object[] { 8, 5000, d.Contains(DailyKey) ? 1 : 0, "Quà hằng ngày", "Nhận Koin mỗi ngày", "daily" + a.Id },
				new object[] { 6, 10000, d.Contains(6) ? 1 : 0, "Facebook", "Chia sẻ trò chơi lên Facebook", "facebook" },
				new object[] { 4, 5000, d.Contains(4) ? 1 : 0, "Đánh giá", "Đánh giá trò chơi trên cửa hàng", GameLink },
				new object[] { 10, 20000, d.Contains(10) ? 1 : 0, "Xác thực số điện thoại", "Nhắn tin XT " + a.Name + " tới 8085 để xác thực số điện thoại", "8085@@@XT " + a.Name },
				new object[] { 12, 0, 0, "Đổi quà", "Đổi Koin lấy thẻ cào", "Đổi quà@@@Đổi " + PresentKoin + " Koin lấy một thẻ cào " + PresentCard + "đ (Vina, Mobi, Viettel)@@@Mã giới thiệu của bạn: " + a.Name },
				new object[] { 14, 10000, d.Contains(14) ? 1 : 0, "Mã giới thiệu", "Nhập mã giới thiệu của một người bạn", "code" } };
		}

		const long PresentKoin = 120000, PresentCard = 100000;
		const string GameLink = "https://store.example/app";
		/// <summary>The daily gift's mark: one a day.</summary>
		static int DailyKey { get { return 8 * 100000 + DateTime.Today.DayOfYear; } }

		/// <summary>Like: 0 without Facebook, 1 once signed in (tap to like), 2 when paid.</summary>
		List<object[]> FbMissions(Account a, bool fb)
		{
			HashSet<int> d = Entry(missionsDone, a.Name);
			return new List<object[]> {
				new object[] { 5, 1000, 0, "Mời bạn", "Mỗi bạn được mời: 1000 Koin", "invite" },
				new object[] { 7, 5000, d.Contains(7) ? 2 : fb ? 1 : 0, "Thích trang", "Thích trang của trò chơi", "gamebai" },
				new object[] { 9, 5000, d.Contains(9) ? 1 : 0, "Chia sẻ", "Chia sẻ trò chơi", GameLink },
				new object[] { 11, 2000, d.Contains(11) ? 1 : 0, "Chia sẻ ván thắng", "Chia sẻ một ván thắng", "battle" } };
		}

		/// <summary>The player's won rounds: [id, koin won, game title, when].</summary>
		List<object[]> Battles(Account a)
		{
			return tables.Values.SelectMany(t => t.Log.Where(l => l[0] == a.Id && l[4] > 0).Select(l => new object[] {
				(int)(t.Id * 100000 + l[1]), l[4], RallatorUtil.GetGameTitleFromCode(t.Game), "Thắng " + l[4] + " Koin tại " + t.Name })).ToList();
		}

		static CommonVectorValue MissionList(List<object[]> ms)
		{
			return V(ms.Select(m => new[] { m[0], m[1], m[2] }), ms.Select(m => new[] { m[3], m[4], m[5] }));
		}

		/// <summary>
		/// [id], [data]: pays an open mission once (daily: once a day, with its code; 14: another player's code; 12: a card for
		/// PresentKoin, data the carrier). [int.MinValue], [action]: the gift form; [battle id], ["battle"]: that battle's picture to share.
		/// </summary>
		void MissionDone(Conn c, Req r)
		{
			if (Me(c) == null) return;
			Account a = c.Acc;
			int id = (int)r.I(0);
			if (id == int.MinValue) { c.Send(BemConstants.SERVICE_MISSON_DONE, V(-12, r.S(0))); return; }
			if (r.S(0) == "battle") {
				if (Battles(a).Any(b => (int)b[0] == id)) c.Send(BemConstants.SERVICE_MISSON_DONE, V(id, GameLink + "/battle/" + id + ".png"));
				return;
			}
			object[] m = Missions(a).Concat(FbMissions(a, r.S(0) != "")).FirstOrDefault(x => (int)x[0] == id);
			Account friend = Find(r.S(0).Trim());
			string[] carriers = { "", "Vina", "Mobi", "Viettel" };
			string error = m == null || (int)m[2] != (id == 7 ? 1 : 0) || id == 10 ? "Nhiệm vụ đã hoàn thành hoặc không có"
				: id == 8 && r.S(0).Trim() != (string)m[5] ? "Mã nhận Koin không đúng"
				: id == 14 && (friend == null || friend == a || friend.Bot) ? "Mã giới thiệu không hợp lệ"
				: id == 12 && (r.S(0).Length != 1 || r.S(0)[0] < '1' || r.S(0)[0] > '3') ? "Hãy chọn nhà mạng"
				: id == 12 && a.Balance < PresentKoin ? "Bạn cần " + PresentKoin + " Koin để đổi quà" : null;
			if (error != null) { c.Send(BemConstants.SERVICE_MSG_POPUP, Str(error)); return; }
			if (id == 12) {
				string card = "Thẻ " + carriers[r.S(0)[0] - '0'] + " " + PresentCard + "đ";
				a.Balance -= PresentKoin;
				AddMessage(a, "Hệ thống@0", "Đổi quà", card + ": mã thẻ " + rnd.Next(100000, 1000000) + rnd.Next(100000, 1000000) + ", serial " + rnd.Next(10000000, 100000000));
				c.Send(BemConstants.SERVICE_MSG_POPUP, Str("Đã đổi " + card + ", mã thẻ ở trong hộp thư"));
				SendBalance(a);
				return;
			}
			Reward(c, id == 8 ? DailyKey : id, Convert.ToInt64(m[1]), (string)m[3]);
		}

		void Reward(Conn c, int key, long koin, string what)
		{
			Entry(missionsDone, c.Acc.Name).Add(key);
			c.Acc.Balance += koin;
			c.Send(BemConstants.SERVICE_MSG_POPUP, Str(what + ": bạn nhận được " + koin + " Koin"));
			SendBalance(c.Acc);
		}

		// ---- help, news, Q&A ----

		static readonly string[][] news = {
			new[] { "Chào mừng", "Chào mừng bạn đến với máy chủ thử nghiệm" },
			new[] { "Tài xỉu", "Phiên tài xỉu mới mỗi " + (TxBetSeconds + TxShakeSeconds + TxResultSeconds) + " giây" } };

		/// <summary>The rules of each table game (a solo code: its game for two).</summary>
		static readonly Dictionary<string, string> rules = new Dictionary<string, string> {
			{ "tienlenmn", "mỗi người 13 lá; đánh lá lẻ, đôi, sám hoặc sảnh cao hơn bộ trên bàn (3 nhỏ nhất, 2 lớn nhất) hoặc bỏ lượt; ai hết bài trước thắng." },
			{ "tienlenmndc", "đánh như Tiến lên miền Nam; ai hết bài trước thắng, mỗi người thua trả mức cược nhân số lá còn lại, gấp đôi nếu chưa đánh lá nào." },
			{ "tienlenmnnhatantat", "đánh như Tiến lên miền Nam; người về nhất ăn tiền cược của tất cả người còn lại." },
			{ "sam", "mỗi người 10 lá, so theo số không theo chất; trước ván có thể báo Xâm (hứa đánh hết bài không bị chặn); ai hết bài trước thắng." },
			{ "phom", "mỗi người 9 lá (người đi đầu 10); mỗi lượt bốc hoặc ăn lá vừa đánh rồi đánh một lá; sau 4 lượt hạ phỏm (3 lá cùng số hoặc sảnh cùng chất) và gửi bài; ít điểm nhất thắng." },
			{ "bacay", "mỗi người 3 lá, điểm là số cuối của tổng (A là 1, J Q K là 10); điểm cao nhất thắng, bằng điểm thì so chất lá cao nhất." },
			{ "bacaychuong", "mỗi người 3 lá tính điểm như Ba cây và so với nhà cái: hơn nhà cái thì ăn cược, kém thì mất cược; có thể cược riêng với người chơi khác." },
			{ "lieng", "mỗi người 3 lá, lần lượt tố (theo hoặc tăng cược) hoặc úp bỏ; sáp (3 lá cùng số) lớn nhất, rồi liêng (3 lá liên tiếp), ảnh (J Q K), rồi điểm như Ba cây; người còn lại cuối hoặc bài cao nhất ăn cả." },
			{ "lieng9p", "bàn đến 9 người; mỗi người 3 lá, lần lượt tố hoặc úp bỏ; sáp lớn nhất, rồi liêng, ảnh, rồi điểm như Ba cây; bài cao nhất ăn cả." },
			{ "bing", "mỗi người 13 lá xếp 3 chi (chi cuối 5 lá, chi giữa 5 lá, chi đầu 3 lá), chi cuối phải mạnh hơn chi giữa, chi giữa mạnh hơn chi đầu, xếp sai là binh lủng thua cả 3 chi; so từng chi với từng người, mỗi chi một mức cược." },
			{ "bingnew", "xếp và so 3 chi như Mậu binh; cuối ván so thêm cây Át, mỗi cây Át hơn ăn thêm 1 chi." },
			{ "poker", "mỗi người 2 lá riêng, 5 lá chung lật dần qua 4 vòng cược; bộ 5 lá mạnh nhất từ 7 lá, hoặc người còn lại cuối, ăn pot." },
			{ "xito", "mỗi người 2 lá và chọn 1 lá lật ngửa, rồi thêm 3 lá ngửa, mỗi lá một vòng tố; bộ 5 lá mạnh nhất như Poker, hoặc người còn lại cuối, ăn cả." },
			{ "catte", "mỗi người 6 lá; 4 vòng đầu đánh lá cùng chất lớn hơn để ăn vòng hoặc úp bỏ một lá, ai không ăn vòng nào bị loại; ở 2 lá cuối, lá lớn nhất cùng chất với lá dẫn ở lá cuối cùng thắng." },
			{ "xocdia", "4 đồng xu đỏ trắng; đặt Chẵn hoặc Lẻ (ăn 1), 4 đỏ hoặc 4 trắng (ăn 15), 3 đỏ hoặc 3 trắng (ăn 3); nhà cái có thể bán cửa Chẵn hoặc Lẻ." },
			{ "baucua", "3 xúc xắc Hươu, Bầu, Gà, Cá, Cua, Tôm; đặt vào con vật, ra mấy con thì ăn gấp mấy lần tiền đặt." },
			{ "taixiu", "3 xúc xắc; Tài tổng 11-18, Xỉu 3-10 (ăn 1, thua khi ra bộ ba), hoặc đặt một mặt: ra mấy mặt đó ăn gấp mấy lần." } };

		static string Help(string game)
		{
			string rule;
			switch (game) {
			case "taixiusv": return "Đặt Tài (tổng 11-18) hoặc Xỉu (3-10) trong " + TxBetSeconds + " giây; thắng nhận gấp đôi.";
			case "xoso": return "Lô: 2 số cuối của mọi giải; Đề: 2 số cuối giải đặc biệt; Ba càng: 3 số cuối giải đặc biệt. Mở thưởng " + LotteryDrawHour + " giờ.";
			case "dieukhoan": return "Điều khoản: Koin chỉ dùng để chơi trong trò chơi, không đổi ra tiền; tài khoản gian lận sẽ bị khóa.";
			default: return !rules.TryGetValue(game.Replace("solo", ""), out rule) ? "Chưa có hướng dẫn cho trò chơi này"
				: RallatorUtil.GetGameTitleFromCode(game) + ": " + (game.StartsWith("solo") ? "bàn 2 người, " : "") + rule;
			}
		}

		/// <summary>ints [flag, type per message], strings [content, time]* from the offset on.</summary>
		void Questions(Conn c, int from)
		{
			List<string[]> t = Entry(questions, c.Acc.Name).Skip(from).ToList();
			c.Send(BemConstants.SERVICE_HOIDAP_ADMIN, V(0, t.Select(q => long.Parse(q[2])), t.Select(q => new[] { q[0], q[1] })));
		}
	}
}
