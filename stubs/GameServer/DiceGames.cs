// Part of the game server stand-in: the house games at a table (xoc dia, bau cua, tai xiu): bets, a banker, a roll, payouts, again.
using System;
using System.Collections.Generic;
using System.Linq;
using bem.proto;

namespace StandIn
{
	/// <summary>
	/// One roll. Xoc dia: four coins, point 0..4 (0 four red, 1 three red, 2 four white, 3 three white, 4 two each),
	/// slots [even, odd, 4 white, 4 red, 3 white, 3 red]. Bau cua: three dice as digits, slot = face - 1.
	/// Tai xiu: three dice as digits, gates 0 xiu, 1 tai, 2..7 a face.
	/// </summary>
	public class HouseRound : Round
	{
		public static int BetSeconds = 20, SellSeconds = 8, ShakeSeconds = 3, NextSeconds = 5, OpenDelayMs = 1000;
		/// <summary>The next roll, as a test sets it (xoc dia: four coins, 1 red 0 white; else three dice); null: random.</summary>
		public static int[] NextRoll;
		static readonly string[][] slotNames = { new[] { "Chẵn", "Lẻ", "4 trắng", "4 đỏ", "3 trắng", "3 đỏ" },
			new[] { "Hươu", "Bầu", "Gà", "Cá", "Cua", "Tôm" }, new[] { "Xỉu", "Tài", "1", "2", "3", "4", "5", "6" } };
		readonly Dictionary<Seat, long[]> bets = new Dictionary<Seat, long[]>();
		bool open, selling, closed;
		/// <summary>Not yet open for bets: a banker may still take the table.</summary>
		public bool Waiting { get { return !open && !closed; } }
		Seat banker;
		bool Tx { get { return T.Game == "taixiu"; } }
		bool Xd { get { return T.Game == "xocdia"; } }
		int Slots { get { return Tx ? 8 : 6; } }
		string[] Names { get { return slotNames[Xd ? 0 : Tx ? 2 : 1]; } }

		/// <summary>The times the client reads from the join reply: xoc dia, bau cua shake*10000 + bet*100 + sell; tai xiu bet*100 + shake.</summary>
		public static int Times(string game) { return game == "taixiu" ? BetSeconds * 100 + ShakeSeconds : ShakeSeconds * 10000 + BetSeconds * 100 + SellSeconds; }

		/// <summary>Betting opens a moment later, once a joining client shows the table.</summary>
		public override void Start()
		{
			Later(OpenDelayMs, () => {
				open = true;
				All(Xd ? BemConstants.SERVICE_START_GAME : BemConstants.XOCDIA_REQ_DAT_CUA_1, GameServer.V(BetSeconds));
				Later(BetSeconds * 1000, Close);
			});
		}

		/// <summary>Bets close; a xoc dia banker may sell a door, else the bowl shakes.</summary>
		void Close()
		{
			open = false;
			closed = true;
			banker = Xd && T.Host != null ? T.SeatOf(T.Host) : null;
			if (banker != null) {
				selling = true;
				All(BemConstants.XOCDIA_REQ_CAI_HO, GameServer.V(SellSeconds));
				Later(SellSeconds * 1000, () => Sell(1));
				return;
			}
			if (!Xd) All(BemConstants.SERVICE_START_GAME, GameServer.V(ShakeSeconds));
			Later(ShakeSeconds * 1000, Roll);
		}

		/// <summary>2 sells even, 3 sells odd (those bets go back), 1 covers all; each receiver gets balances by its own client seats.</summary>
		void Sell(int choice)
		{
			if (!selling) return;
			selling = false;
			int slot = choice == 2 ? 0 : choice == 3 ? 1 : -1;
			if (slot >= 0) foreach (KeyValuePair<Seat, long[]> e in bets) { e.Key.A.Balance += e.Value[slot]; e.Value[slot] = 0; }
			foreach (Seat x in T.Humans)
				x.A.Send(BemConstants.XOCDIA_CAI_HO, GameServer.V(Totals, Mine(x), banker.Pos,
					Enumerable.Range(0, 9).Select(c => T.Seats.Where(s => (s.Pos - x.Pos + 9) % 9 == c).Select(s => s.A.Balance).FirstOrDefault()), choice));
			Later(ShakeSeconds * 1000, Roll);
		}

		long[] Of(Seat s) { long[] b; if (!bets.TryGetValue(s, out b)) bets[s] = b = new long[Slots]; return b; }
		long[] Mine(Seat s) { long[] b; return bets.TryGetValue(s, out b) ? b : new long[Slots]; }
		long[] Totals { get { return Enumerable.Range(0, Slots).Select(i => bets.Values.Sum(b => b[i])).ToArray(); } }

		public override void Act(Seat s, int serviceId, Req r)
		{
			if (serviceId == BemConstants.XOCDIA_CAI_HO) { if (selling && s == banker) Sell((int)r.I(0)); return; }
			long[] mine = Of(s), last;
			long sum = mine.Sum();
			string error = !open ? "Đã hết thời gian đặt cửa" : Xd && T.Host == s.A ? "Nhà cái không đặt cửa"
				: serviceId == BemConstants.XOCDIA_DAT_CUA_1 ? (r.I(1) > s.A.Balance ? "Bạn không đủ Koin" : null)
				: serviceId == BemConstants.XOCDIA_DATLAI ? (!S.LastBets.TryGetValue(T.Id + ":" + s.Name, out last) ? "Ván trước bạn chưa đặt cửa" : last.Sum() > s.A.Balance ? "Bạn không đủ Koin" : null)
				: serviceId == BemConstants.XOCDIA_GAPDOI ? (sum == 0 ? "Bạn chưa đặt cửa" : sum > s.A.Balance ? "Bạn không đủ Koin để gấp đôi" : null) : null;
			if (error != null) { Refuse(s, error); return; }
			if (serviceId == BemConstants.XOCDIA_DAT_CUA_1) Place(s, (int)r.I(0), r.I(1));
			else if (serviceId == BemConstants.XOCDIA_DATLAI) { last = S.LastBets[T.Id + ":" + s.Name]; for (int i = 0; i < Slots; i++) Place(s, i, last[i]); }
			else if (serviceId == BemConstants.XOCDIA_GAPDOI && Tx) for (int i = 0; i < Slots; i++) Place(s, i, mine[i]);
			else if (serviceId == BemConstants.XOCDIA_GAPDOI || serviceId == BemConstants.XOCDIA_HUYCUOC) {
				bool twice = serviceId == BemConstants.XOCDIA_GAPDOI;
				for (int i = 0; i < Slots; i++) {
					long m = mine[i];
					s.A.Balance += twice ? -m : m;
					mine[i] = twice ? 2 * m : 0;
					if (Tx && m > 0) Tell(s, i, 0);
				}
				if (!Tx) foreach (Seat x in T.Humans) x.A.Send(serviceId, GameServer.V(Totals, Mine(x), s.Pos, s.A.Balance));
			}
		}

		void Place(Seat s, int slot, long koin)
		{
			if (slot < 0 || slot >= Slots || koin <= 0) return;
			Of(s)[slot] += koin;
			s.A.Balance -= koin;
			Tell(s, slot, koin);
		}

		/// <summary>xoc dia / bau cua: [totals, the receiver's bets, seat, slot, koin, balance]; tai xiu: [seat, balance, gate, koin (0: gate cleared), chips to add, own total].</summary>
		void Tell(Seat s, int slot, long koin)
		{
			foreach (Seat x in T.Humans)
				x.A.Send(BemConstants.XOCDIA_DAT_CUA_1, Tx ? GameServer.V(s.Pos, s.A.Balance, slot, koin, koin, Mine(s).Sum())
					: GameServer.V(Totals, Mine(x), s.Pos, slot, koin, s.A.Balance));
		}

		public override void Left(Seat s)
		{
			long[] b;
			if (open && bets.TryGetValue(s, out b)) { s.A.Balance += b.Sum(); bets.Remove(s); }
		}

		void Roll()
		{
			int point;
			string shown;
			Func<int, long, long> pays;
			int[] jackpotSlots;
			if (Xd) {
				int red = NextRoll != null ? NextRoll.Count(x => x == 1) : Enumerable.Range(0, 4).Count(i => S.rnd.Next(2) == 0);
				point = new[] { 2, 3, 4, 1, 0 }[red];
				shown = new[] { "4 đỏ", "3 đỏ 1 trắng", "4 trắng", "3 trắng 1 đỏ", "2 đỏ 2 trắng" }[point];
				int[][] win = { new[] { 0, 3 }, new[] { 1, 5 }, new[] { 0, 2 }, new[] { 1, 4 }, new[] { 0 } };
				long[] odds = { 1, 1, 15, 15, 3, 3 };
				pays = (slot, koin) => win[point].Contains(slot) ? koin * (1 + odds[slot]) : 0;
				jackpotSlots = win[point].Where(x => x == 2 || x == 3).ToArray();
			} else {
				int[] d = NextRoll ?? new[] { S.rnd.Next(1, 7), S.rnd.Next(1, 7), S.rnd.Next(1, 7) };
				point = d[0] * 100 + d[1] * 10 + d[2];
				int sum = d.Sum();
				bool triple = d.Distinct().Count() == 1;
				shown = Tx ? d[0] + "-" + d[1] + "-" + d[2] + " (" + sum + ") " + (triple ? "Bộ ba" : sum >= 11 ? "Tài" : "Xỉu") : string.Join("-", d.Select(x => Names[x - 1]));
				if (!Tx) pays = (slot, koin) => d.Count(x => x == slot + 1) is int n && n > 0 ? koin * (1 + n) : 0;
				else pays = (slot, koin) => slot == 0 && sum <= 10 && !triple || slot == 1 && sum >= 11 && !triple ? koin * 2
					: slot >= 2 && d.Contains(slot - 1) ? koin * (1 + d.Count(x => x == slot - 1)) : 0;
				jackpotSlots = triple ? new[] { Tx ? d[0] + 1 : d[0] - 1 } : new int[0];
			}
			NextRoll = null;
			List<int> winSlots = Enumerable.Range(0, Slots).Where(i => pays(i, 1) > 0).ToList();
			Seat bank = banker != null && T.Seats.Contains(banker) ? banker : null;
			Seat lucky = T.Seats.Where(s => jackpotSlots.Any(j => Mine(s)[j] > 0)).OrderByDescending(s => jackpotSlots.Max(j => Mine(s)[j])).FirstOrDefault();
			long pot = lucky != null ? S.TakeJackpot(T.Game, lucky.A.Screen) : 0;
			List<GambPlayerResult> res = new List<GambPlayerResult>();
			foreach (Seat s in T.Seats.Where(x => x != bank)) {
				long[] b = Mine(s);
				long stake = b.Sum(), back = Enumerable.Range(0, Slots).Sum(i => pays(i, b[i]));
				s.A.Balance += stake;
				res.Add(new GambPlayerResult { username = s.Name, money = back - stake + (s == lucky ? pot : 0), point = point, lstCardId = winSlots, position = s.Pos });
				if (stake > 0) S.LastBets[T.Id + ":" + s.Name] = (long[])b.Clone();
			}
			if (bank != null) res.Add(new GambPlayerResult { username = bank.Name, money = -res.Sum(x => x.money) + pot, point = point, lstCardId = winSlots, position = bank.Pos });
			if (res.Count == 0) return;
			S.Settle(T, res, bank != null ? bank.Name : "");
			if (Tx) foreach (Seat s in T.Seats) All(BemConstants.SERVICE_UPDATE_BALANCE_IN_GAME, GameServer.V(0, s.A.Balance, s.Name));
			foreach (GambPlayerResult x in res) {
				Seat s = T.SeatOf(x.username);
				long[] b = Mine(s);
				if (s == bank || b.Sum() > 0) S.HouseLog(s.A).Insert(0, Tuple.Create(new[] { s.A.Id, T.Id + 1, GameServer.Now(), 0, x.money, x.balance },
					s == bank ? "Nhà cái" : string.Join(", ", Enumerable.Range(0, Slots).Where(i => b[i] > 0).Select(i => Names[i] + " " + b[i])), shown));
			}
			if (lucky != null) All(BemConstants.SERVICE_JACKPOT_BINGO, GameServer.V(pot, T.Game, lucky.Name));
			List<long> h = S.History(T);
			h.Add(point);
			if (h.Count > 20) h.RemoveAt(0);
			All(BemConstants.XOCDIA_KETQUA, Xd ? GameServer.V(h.Count(p => p % 2 == 0), h.Count(p => p % 2 == 1), h.Select(p => p % 2)) : GameServer.V(h));
			Table t = T;
			S.After(NextSeconds * 1000, () => S.StartHouse(t));
		}
	}

	public partial class GameServer
	{
		readonly Dictionary<Table, List<long>> histories = new Dictionary<Table, List<long>>();
		readonly Dictionary<Account, List<Tuple<long[], string, string>>> houseLogs = new Dictionary<Account, List<Tuple<long[], string, string>>>();
		/// <summary>By "table:player": the bets of the last round they bet in there (repeat bet).</summary>
		internal readonly Dictionary<string, long[]> LastBets = new Dictionary<string, long[]>();

		internal List<long> History(Table t) { return Entry(histories, t); }

		/// <summary>A player's house rounds, newest first: [id, table, time, 0, won, balance], bets, result.</summary>
		internal List<Tuple<long[], string, string>> HouseLog(Account a) { return Entry(houseLogs, a); }

		/// <summary>A house table rolls while someone sits at it.</summary>
		internal void StartHouse(Table t)
		{
			if (t.Playing || !t.Humans.Any()) return;
			foreach (Seat s in t.Seats) s.Playing = true;
			Round r = new HouseRound { S = this, T = t };
			t.Round = r;
			r.Start();
		}

		void RegisterDice()
		{
			On(BemConstants.XOCDIA_LAMCAI, (c, r) => InTable(c, (t, s) => {
				string error = t.Game != "xocdia" ? "Bàn này không có nhà cái" : t.Host != null ? "Bàn đã có nhà cái"
					: t.Playing && !((HouseRound)t.Round).Waiting ? "Chờ hết ván để làm cái" : null;
				if (error != null) { c.Send(BemConstants.SERVICE_ERROR, Str(error)); return; }
				t.Host = s.A;
				Broadcast(t, BemConstants.XOCDIA_LAMCAI, V(s.Pos));
			}));
			On(BemConstants.SERVICE_TX_XD_BC_GET_HISTORY_DETAIL, (c, r) => { if (Me(c) != null) c.Send(BemConstants.SERVICE_TX_XD_BC_GET_HISTORY_DETAIL,
				V(HouseLog(c.Acc).Take(30).SelectMany(x => x.Item1), HouseLog(c.Acc).Take(30).SelectMany(x => new[] { x.Item2, x.Item3, "" }))); });
		}
	}
}
