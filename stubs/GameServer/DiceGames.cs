// Part of the game server stand-in: the house games at a table (xoc dia, bau cua, tai xiu): bets, a roll, payouts, again.
using System;
using System.Collections.Generic;
using System.Linq;
using bem.proto;
using Action = System.Action;

namespace StandIn
{
	/// <summary>
	/// One roll. Xoc dia: four coins, point 0..4 (0 four red, 1 three red, 2 four white, 3 three white, 4 two each),
	/// slots [even, odd, 4 white, 4 red, 3 white, 3 red]. Bau cua: three dice as digits, slot = face - 1.
	/// Tai xiu: three dice as digits, gates 0 xiu, 1 tai, 2..7 a face.
	/// </summary>
	public class HouseRound : Round
	{
		public static int BetSeconds = 20;
		readonly Dictionary<Seat, long[]> bets = new Dictionary<Seat, long[]>();
		bool open;
		int Slots { get { return T.Game == "taixiu" ? 8 : 6; } }

		public override void Start()
		{
			open = true;
			All(T.Game == "xocdia" ? BemConstants.SERVICE_START_GAME : BemConstants.XOCDIA_REQ_DAT_CUA_1, GameServer.V(BetSeconds));
			Later(BetSeconds * 1000, () => {
				open = false;
				if (T.Game != "xocdia") All(BemConstants.SERVICE_START_GAME, GameServer.V(BetSeconds));
				Later(3000, Roll);
			});
		}

		long[] Of(Seat s) { long[] b; if (!bets.TryGetValue(s, out b)) bets[s] = b = new long[Slots]; return b; }
		long[] Totals { get { return Enumerable.Range(0, Slots).Select(i => bets.Values.Sum(b => b[i])).ToArray(); } }

		public override void Act(Seat s, int serviceId, Req r)
		{
			if (!open) { if (s.A.Conn != null) s.A.Conn.Send(BemConstants.SERVICE_ERROR, GameServer.Str("Đã hết thời gian đặt cửa")); return; }
			long[] mine = Of(s);
			if (serviceId == BemConstants.XOCDIA_DAT_CUA_1) {
				int slot = (int)r.I(0);
				long koin = Math.Min(r.I(1), s.A.Balance);
				if (slot < 0 || slot >= Slots || koin <= 0) return;
				mine[slot] += koin;
				s.A.Balance -= koin;
				Tell(s, slot, koin, mine[slot]);
			} else if (serviceId == BemConstants.XOCDIA_HUYCUOC || serviceId == BemConstants.XOCDIA_GAPDOI) {
				bool twice = serviceId == BemConstants.XOCDIA_GAPDOI && mine.Sum() <= s.A.Balance;
				for (int i = 0; i < Slots; i++) { long m = mine[i]; s.A.Balance += twice ? -m : m; mine[i] = twice ? 2 * m : 0; }
				foreach (Seat x in T.Humans) if (x.A.Conn != null) x.A.Conn.Send(serviceId, T.Game == "taixiu"
					? GameServer.V(s.Pos, s.A.Balance, 0, 0, 0, mine.Sum()) : GameServer.V(Totals, Of(x), s.Pos, s.A.Balance, 0, s.A.Balance));
			} else if (serviceId == BemConstants.XOCDIA_DATLAI && s.A.Conn != null) s.A.Conn.Send(serviceId, GameServer.V(mine));
		}

		/// <summary>xoc dia / bau cua: [totals, the receiver's bets, seat, slot, koin, balance]; tai xiu: [seat, balance, gate, koin, gate total, own total].</summary>
		void Tell(Seat s, int slot, long koin, long gate)
		{
			foreach (Seat x in T.Humans) if (x.A.Conn != null)
				x.A.Conn.Send(BemConstants.XOCDIA_DAT_CUA_1, T.Game == "taixiu" ? GameServer.V(s.Pos, s.A.Balance, slot, koin, gate, Of(s).Sum())
					: GameServer.V(Totals, Of(x), s.Pos, slot, koin, s.A.Balance));
		}

		public override void Left(Seat s)
		{
			long[] b;
			if (open && bets.TryGetValue(s, out b)) { s.A.Balance += b.Sum(); bets.Remove(s); }
		}

		void Roll()
		{
			int point;
			Func<int, long, long> pays;
			if (T.Game == "xocdia") {
				int red = Enumerable.Range(0, 4).Count(i => S.rnd.Next(2) == 0);
				point = new[] { 2, 3, 4, 1, 0 }[red];
				int[][] win = { new[] { 0, 3 }, new[] { 1, 5 }, new[] { 0, 2 }, new[] { 1, 4 }, new[] { 0 } };
				long[] odds = { 1, 1, 15, 15, 3, 3 };
				pays = (slot, koin) => win[point].Contains(slot) ? koin * (1 + odds[slot]) : 0;
			} else {
				int[] d = { S.rnd.Next(1, 7), S.rnd.Next(1, 7), S.rnd.Next(1, 7) };
				point = d[0] * 100 + d[1] * 10 + d[2];
				int sum = d.Sum();
				bool triple = d.Distinct().Count() == 1;
				if (T.Game == "baucua") pays = (slot, koin) => d.Count(x => x == slot + 1) is int n && n > 0 ? koin * (1 + n) : 0;
				else pays = (slot, koin) => slot == 0 && sum <= 10 && !triple || slot == 1 && sum >= 11 && !triple ? koin * 2
					: slot >= 2 && d.Contains(slot - 1) ? koin * (1 + d.Count(x => x == slot - 1)) : 0;
			}
			List<int> winSlots = Enumerable.Range(0, Slots).Where(i => pays(i, 1) > 0).ToList();
			List<GambPlayerResult> res = new List<GambPlayerResult>();
			foreach (Seat s in T.Seats) {
				long[] b = Of(s);
				long stake = b.Sum(), back = Enumerable.Range(0, Slots).Sum(i => pays(i, b[i]));
				s.A.Balance += stake;
				res.Add(new GambPlayerResult { username = s.Name, money = back - stake, point = point, lstCardId = winSlots, position = s.Pos });
			}
			if (res.Count == 0) return;
			S.History(T.Game).Add(point);
			S.Settle(T, res, "");
			List<long> h = S.History(T.Game).Skip(Math.Max(0, S.History(T.Game).Count - 20)).ToList();
			All(BemConstants.XOCDIA_KETQUA, T.Game == "xocdia" ? GameServer.V(h.Count(p => p % 2 == 0 && p != 1 && p != 3), h.Count(p => p == 1 || p == 3), h) : GameServer.V(h));
			Table t = T;
			S.After(5000, () => S.StartHouse(t));
		}
	}

	public partial class GameServer
	{
		readonly Dictionary<string, List<long>> histories = new Dictionary<string, List<long>>();
		internal List<long> History(string game) { List<long> h; if (!histories.TryGetValue(game, out h)) histories[game] = h = new List<long>(); return h; }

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
				if (t.Playing) { c.Send(BemConstants.SERVICE_ERROR, Str("Chờ hết ván để làm cái")); return; }
				t.Host = s.A;
				Broadcast(t, BemConstants.XOCDIA_LAMCAI, V(s.Pos));
			}));
			On(BemConstants.XOCDIA_CAI_HO, (c, r) => InTable(c, (t, s) => c.Send(BemConstants.XOCDIA_CAI_HO, V(Enumerable.Repeat(0L, 12)))));
		}
	}
}
