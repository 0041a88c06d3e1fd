// Part of the game server stand-in: the turn-based card games (tien len, sam, phom) and the dealt ones (ba cay, mau binh).
using System;
using System.Collections.Generic;
using System.Linq;
using bem.proto;
using Action = System.Action;

namespace StandIn
{
	/// <summary>Players in seat order and whose turn it is; a bot on turn moves after a short delay.</summary>
	public abstract class TurnRound : Round
	{
		public List<Seat> P;
		public int Turn;
		public Seat Cur { get { return P[Turn]; } }
		public string TurnName { get { return Over ? "" : Cur.Name; } }

		protected void Seat()
		{
			P = T.Seats.Where(s => s.Playing).OrderBy(s => Array.IndexOf(new[] { 6, 3, 0, 9, 1, 2, 4, 5, 7, 8 }, s.Pos)).ToList();
		}

		protected Seat After(Seat s, Func<Seat, bool> skip)
		{
			int i = P.IndexOf(s);
			for (int k = 1; k <= P.Count; k++) { Seat n = P[(i + k) % P.Count]; if (!skip(n)) return n; }
			return s;
		}

		protected void BotTurn()
		{
			Seat s = Cur;
			if (s.Bot) Later(GameServer.BotDelayMs, () => { if (Cur == s) BotMove(s); });
		}

		protected virtual void BotMove(Seat s) { }

		protected bool Refuse(Seat s, string why)
		{
			if (s.A.Conn != null) s.A.Conn.Send(BemConstants.SERVICE_ERROR, GameServer.Str(why));
			return false;
		}

		public override void Left(Seat s)
		{
			s.Out = true;
			if (P.Count(x => !x.Out) < 2) Finish(P.First(x => !x.Out));
			else if (Cur == s) { Turn = P.IndexOf(After(s, x => x.Out)); BotTurn(); }
		}

		protected abstract void Finish(Seat winner);
	}

	/// <summary>Tien len (13 cards) and sam (10 cards, with the sam call first). Card ids are ordered by strength: id / 4 is 3..A,2.</summary>
	public class TienlenRound : TurnRound
	{
		List<int> onTable = new List<int>();
		Seat lastBy;
		readonly HashSet<Seat> passed = new HashSet<Seat>();
		readonly HashSet<Seat> samAnswered = new HashSet<Seat>();
		bool Sam { get { return T.Game.Contains("sam"); } }
		bool SamDone { get { return P.All(x => x.Out || samAnswered.Contains(x)); } }
		int dealt;

		public override void Start()
		{
			Seat();
			List<int> deck = S.Deck();
			dealt = Sam ? 10 : 13;
			foreach (Seat s in P) { s.Hand = deck.Take(dealt).OrderBy(c => c).ToList(); deck.RemoveRange(0, dealt); }
			Seat first = P.FirstOrDefault(s => s.Name == T.Winner) ?? P.OrderBy(s => s.Hand.Min()).First();
			Turn = P.IndexOf(first);
			foreach (Seat s in P) if (s.A.Conn != null) s.A.Conn.Send(BemConstants.SERVICE_START_GAME, GameServer.V(s.Hand, first.Name));
			if (Sam) foreach (Seat s in P.Where(x => x.Bot)) { Seat b = s; Later(GameServer.BotDelayMs, () => SamAnswer(b, 1)); }
			else BotTurn();
		}

		public override void Act(Seat s, int serviceId, Req r)
		{
			if (serviceId == BemConstants.SERVICE_GOI_SAM) { if (Sam) SamAnswer(s, (int)r.I(0)); return; }
			if (Sam && !SamDone) { Refuse(s, "Đang chờ báo sâm"); return; }
			if (s != Cur) { Refuse(s, "Chưa đến lượt của bạn"); return; }
			if (serviceId == BemConstants.SERVICE_DROP_CARD) {
				List<int> cards = r.Ints.Select(x => (int)x).Distinct().ToList();
				if (cards.Count == 0 || !cards.All(s.Hand.Contains)) Refuse(s, "Bài không hợp lệ");
				else Drop(s, cards);
			} else if (serviceId == BemConstants.SERVICE_TL_SKIP_TURN) {
				if (onTable.Count == 0) Refuse(s, "Bạn đang có lượt đánh mới");
				else Pass(s);
			}
		}

		void SamAnswer(Seat s, int mode)
		{
			if (!samAnswered.Add(s)) return;
			bool all = SamDone;
			All(BemConstants.SERVICE_GOI_SAM, GameServer.V(mode, s.Name, all ? Cur.Name : ""));
			if (all) BotTurn();
		}

		void Drop(Seat s, List<int> cards)
		{
			foreach (int c in cards) s.Hand.Remove(c);
			onTable = cards.OrderBy(c => c).ToList();
			lastBy = s;
			if (s.Hand.Count == 0) {
				All(BemConstants.SERVICE_DROP_CARD, GameServer.V(onTable, s.Name, "", "", "0", "0"));
				Finish(s);
				return;
			}
			Turn = P.IndexOf(After(s, x => x.Out || passed.Contains(x)));
			All(BemConstants.SERVICE_DROP_CARD, GameServer.V(onTable, s.Name, Cur.Name, "", "0", s.Hand.Count.ToString()));
			BotTurn();
		}

		void Pass(Seat s)
		{
			passed.Add(s);
			Seat next = After(s, x => x.Out || (passed.Contains(x) && x != lastBy));
			bool roundEnds = next == lastBy || lastBy.Out;
			if (roundEnds) { passed.Clear(); onTable.Clear(); if (next.Out) next = After(next, x => x.Out); }
			Turn = P.IndexOf(next);
			All(BemConstants.SERVICE_TL_SKIP_TURN, GameServer.V(roundEnds, s.Name, next.Name));
			BotTurn();
		}

		/// <summary>Leads its lowest card; else the lowest set of the same kind that beats the table, or passes.</summary>
		protected override void BotMove(Seat s)
		{
			if (onTable.Count == 0) { Drop(s, new List<int> { s.Hand.Min() }); return; }
			List<int> beat = Beat(s.Hand, onTable);
			if (beat != null) Drop(s, beat); else Pass(s);
		}

		internal static List<int> Beat(List<int> hand, List<int> table)
		{
			int n = table.Count, top = table.Max();
			bool sameRank = table.All(c => c / 4 == table[0] / 4);
			if (sameRank)
				return hand.GroupBy(c => c / 4).OrderBy(g => g.Key).Where(g => g.Count() >= n)
					.Select(g => g.OrderByDescending(c => c).Take(n).ToList()).FirstOrDefault(g => g.Max() > top);
			List<int> ranks = table.Select(c => c / 4).OrderBy(x => x).ToList();
			bool straight = ranks.Zip(ranks.Skip(1), (a, b) => b - a).All(d => d == 1) && ranks.Last() < 12;
			if (!straight) return null;
			for (int low = ranks[0]; low + n - 1 < 12; low++) {
				List<int> run = new List<int>();
				for (int r = low; r < low + n; r++) {
					List<int> of = hand.Where(c => c / 4 == r).OrderBy(c => c).ToList();
					if (of.Count == 0) { run = null; break; }
					run.Add(r == low + n - 1 ? of.Last() : of.First());
				}
				if (run != null && run.Max() > top) return run;
			}
			return null;
		}

		public override void Resume(Seat s)
		{
			int turn = Array.IndexOf(new[] { 0, 9, 6, 3 }, Cur.Pos);
			s.A.Conn.Send(BemConstants.SERVICE_RESUME_GAME, GameServer.V(turn, s.Hand, -1, onTable));
		}

		/// <summary>Each loser pays the blind per card left (double with a full hand); the winner takes it all.</summary>
		protected override void Finish(Seat winner)
		{
			List<GambPlayerResult> res = new List<GambPlayerResult>();
			long won = 0;
			foreach (Seat s in P.Where(x => x != winner)) {
				bool full = s.Hand.Count == dealt;
				long pay = Math.Min(s.A.Balance, T.Blind * Math.Max(1, s.Hand.Count) * (full || s.Out ? 2 : 1));
				won += pay;
				res.Add(new GambPlayerResult { username = s.Name, money = -pay, lstCardId = s.Hand.ToList(), point = full ? 2 : 0 });
			}
			res.Insert(0, new GambPlayerResult { username = winner.Name, money = won, lstCardId = winner.Hand.ToList(), bigWinner = 1 });
			S.Settle(T, res);
		}
	}

	/// <summary>Phom: draw or catch, drop; after four drops each, every player lays melds and the lowest points win.</summary>
	public class PhomRound : TurnRound
	{
		List<int> deck;
		readonly Dictionary<Seat, List<int>> dropped = new Dictionary<Seat, List<int>>();
		readonly Dictionary<Seat, List<List<int>>> laid = new Dictionary<Seat, List<List<int>>>();
		bool drew;
		int haTurn = -1;

		public override void Start()
		{
			Seat();
			deck = S.Deck();
			Seat first = P[0];
			Turn = 0;
			foreach (Seat s in P) { int n = s == first ? 10 : 9; s.Hand = deck.Take(n).ToList(); deck.RemoveRange(0, n); dropped[s] = new List<int>(); }
			drew = true;
			foreach (Seat s in P) if (s.A.Conn != null) s.A.Conn.Send(BemConstants.SERVICE_START_GAME, GameServer.V(s.Hand, first.Name));
			BotTurn();
		}

		public override void Act(Seat s, int serviceId, Req r)
		{
			if (serviceId == BemConstants.SERVICE_PHOM_HA_PHOM || serviceId == BemConstants.SERVICE_PHOM_U) {
				List<List<int>> groups = Groups(r.Ints).Where(g => g.All(s.Hand.Contains)).ToList();
				if (serviceId == BemConstants.SERVICE_PHOM_U) { laid[s] = groups; foreach (int c in groups.SelectMany(g => g)) s.Hand.Remove(c); Finish(s); }
				else if (haTurn >= 0 && P[haTurn] == s) Ha(s, groups);
				return;
			}
			if (serviceId == 61 && r.Ints.Count == 0) return;
			if (s != Cur || haTurn >= 0) { Refuse(s, "Chưa đến lượt của bạn"); return; }
			if (serviceId == BemConstants.SERVICE_PHOM_DRAW_CARD && !drew) Draw(s);
			else if (serviceId == BemConstants.SERVICE_PHOM_CATCH_CARD && !drew) Catch(s);
			else if (serviceId == BemConstants.SERVICE_DROP_CARD && drew && s.Hand.Contains((int)r.I(0, -1))) Drop(s, (int)r.I(0));
			else Refuse(s, "Không thể thực hiện lúc này");
		}

		static IEnumerable<List<int>> Groups(List<long> ints)
		{
			List<int> g = new List<int>();
			foreach (long x in ints) { if (x == -1) { if (g.Count > 0) yield return g; g = new List<int>(); } else g.Add((int)x); }
			if (g.Count > 0) yield return g;
		}

		void Draw(Seat s)
		{
			int card = deck[0];
			deck.RemoveAt(0);
			s.Hand.Add(card);
			drew = true;
			foreach (Seat x in T.Seats) if (x.A.Conn != null) x.A.Conn.Send(BemConstants.SERVICE_PHOM_DRAW_CARD, x == s ? GameServer.V(card, s.Name) : GameServer.V(s.Name));
			BotTurn();
		}

		/// <summary>Takes the previous player's last drop; the dropper pays the catcher one blind.</summary>
		void Catch(Seat s)
		{
			Seat prev = P[(Turn + P.Count - 1) % P.Count];
			if (dropped[prev].Count == 0) { Refuse(s, "Không có bài để ăn"); return; }
			int card = dropped[prev].Last();
			dropped[prev].RemoveAt(dropped[prev].Count - 1);
			s.Hand.Add(card);
			drew = true;
			long pay = Math.Min(prev.A.Balance, T.Blind);
			prev.A.Balance -= pay;
			s.A.Balance += pay;
			All(BemConstants.SERVICE_PHOM_CATCH_CARD, GameServer.V(card, pay, s.A.Balance, prev.A.Balance, -1, pay, s.Name));
		}

		void Drop(Seat s, int card)
		{
			s.Hand.Remove(card);
			dropped[s].Add(card);
			drew = false;
			bool lastDrop = P.All(x => dropped[x].Count >= 4 || x.Out) || deck.Count == 0;
			Turn = P.IndexOf(After(s, x => x.Out));
			All(BemConstants.SERVICE_DROP_CARD, GameServer.V(card, s.Name, lastDrop ? "" : Cur.Name));
			if (lastDrop) { haTurn = Turn; AskHa(); } else BotTurn();
		}

		void AskHa()
		{
			Seat s = P[haTurn];
			if (s.Bot) Later(GameServer.BotDelayMs, () => Ha(s, Melds(s.Hand)));
			else if (s.A.Conn != null) s.A.Conn.Send(BemConstants.SERVICE_PHOM_REQUEST_HA_PHOM);
		}

		void Ha(Seat s, List<List<int>> groups)
		{
			laid[s] = groups;
			foreach (int c in groups.SelectMany(g => g)) s.Hand.Remove(c);
			int next = P.FindIndex(haTurn + 1, x => !x.Out);
			PhomListBo bo = new PhomListBo { userHa = s.Name, turn = next >= 0 ? P[next].Name : "" };
			foreach (List<int> g in groups) bo.listPhom.Add(GameServer.V(g));
			All(BemConstants.SERVICE_PHOM_HA_PHOM, bo);
			if (next < 0) { Finish(null); return; }
			haTurn = next;
			AskHa();
		}

		/// <summary>Runs of one suit first, then sets of one rank, from the cards left.</summary>
		internal static List<List<int>> Melds(List<int> hand)
		{
			List<int> left = hand.ToList();
			List<List<int>> melds = new List<List<int>>();
			foreach (IGrouping<int, int> suit in left.GroupBy(c => c % 4).ToList()) {
				List<int> run = new List<int>();
				foreach (int c in suit.OrderBy(c => c / 4)) {
					if (run.Count > 0 && c / 4 != run.Last() / 4 + 1) { if (run.Count >= 3) melds.Add(run); run = new List<int>(); }
					run.Add(c);
				}
				if (run.Count >= 3) melds.Add(run);
			}
			foreach (int c in melds.SelectMany(m => m)) left.Remove(c);
			melds.AddRange(left.GroupBy(c => c / 4).Where(g => g.Count() >= 3).Select(g => g.ToList()));
			return melds;
		}

		protected override void BotMove(Seat s)
		{
			if (!drew) { Draw(s); return; }
			List<int> inMelds = Melds(s.Hand).SelectMany(m => m).ToList();
			List<int> free = s.Hand.Where(c => !inMelds.Contains(c)).ToList();
			Drop(s, (free.Count > 0 ? free : s.Hand).OrderByDescending(c => c / 4).First());
		}

		/// <summary>The winner (U, or the lowest points) takes from each: 1..3 blinds by place, 4 if burnt, 5 on U.</summary>
		protected override void Finish(Seat u)
		{
			Func<Seat, int> points = x => x.Out ? 1000 : !laid.ContainsKey(x) || laid[x].Count == 0 ? 500 + x.Hand.Sum(c => c / 4 + 1) : x.Hand.Sum(c => c / 4 + 1);
			List<Seat> order = u != null ? new[] { u }.Concat(P.Where(x => x != u)).ToList() : P.OrderBy(points).ToList();
			List<GambPlayerResult> res = new List<GambPlayerResult>();
			long won = 0;
			for (int i = 1; i < order.Count; i++) {
				Seat s = order[i];
				long pay = Math.Min(s.A.Balance, T.Blind * (u != null ? 5 : points(s) >= 500 ? 4 : i));
				won += pay;
				res.Add(new GambPlayerResult { username = s.Name, money = -pay, point = points(s) % 500, lstCardId = s.Hand.ToList(), position = i });
			}
			res.Insert(0, new GambPlayerResult { username = order[0].Name, money = won, point = points(order[0]) % 500, lstCardId = order[0].Hand.ToList(), bigWinner = 1 });
			S.Settle(T, res);
		}
	}

	/// <summary>
	/// Ba cay: three cards face down, flipped by the players; the highest point (sum mod 10) takes each bet.
	/// Ba cay chuong: a betting phase first (88), then every player is compared with the banker (the host).
	/// </summary>
	public class BacayRound : Round
	{
		readonly HashSet<Seat> flipped = new HashSet<Seat>();
		List<Seat> P;
		bool dealt;
		bool Chuong { get { return T.Game == "bacaychuong"; } }

		public override void Start()
		{
			P = T.Seats.Where(s => s.Playing).ToList();
			foreach (Seat s in P) s.Bet = Math.Max(s.Bet, T.Blind);
			if (!Chuong) { Deal(); return; }
			All(BemConstants.SERVICE_CHUONG_START_BLIND, GameServer.V(P.Select(s => new[] { s.Pos, s.Bet })));
			Later(BemConstants.TIME_BACAY * 1000, Deal);
		}

		public void SetBet(Seat s, long koin)
		{
			if (dealt || (Chuong && s.A == T.Host)) return;
			s.Bet = Math.Max(T.Blind, Math.Min(koin, T.Blind * 10));
			All(BemConstants.SERVICE_SET_BLIND, Chuong ? GameServer.V(s.Pos, s.Bet) : GameServer.V(s.Bet, s.Name));
		}

		void Deal()
		{
			dealt = true;
			List<int> deck = S.Deck();
			foreach (Seat s in P) {
				s.Hand = deck.Take(3).ToList();
				deck.RemoveRange(0, 3);
				if (s.A.Conn != null) s.A.Conn.Send(BemConstants.SERVICE_START_GAME, GameServer.V(s.Hand));
				if (s.Bot) { Seat b = s; Later(GameServer.BotDelayMs * 2, () => Flip(b)); }
			}
			Later(BemConstants.TIME_BACAY * 1000, () => { foreach (Seat s in P.ToList()) Flip(s); });
		}

		public override void Act(Seat s, int serviceId, Req r)
		{
			if (serviceId == BemConstants.SERVICE_BACAY_FLIP_CARD && dealt) Flip(s);
		}

		public override void Resume(Seat s)
		{
			s.A.Conn.Send(BemConstants.SERVICE_RESUME_GAME, GameServer.V(0, s.Hand, flipped.Contains(s) ? 3 : 0));
		}

		public override void Left(Seat s) { Flip(s); }

		internal static int Point(List<int> cards) { return cards.Sum(c => Math.Min(10, c / 4 + 1)) % 10; }

		void Flip(Seat s)
		{
			if (Over || !P.Contains(s) || !flipped.Add(s)) return;
			All(BemConstants.SERVICE_BACAY_FLIP_CARD, GameServer.V(s.Hand, s.Name));
			if (flipped.Count < P.Count) return;
			Func<Seat, int> rank = x => Point(x.Hand) * 1000 + x.Hand.Max(c => c % 4 * 100 + c / 4);
			Seat best = Chuong ? P.FirstOrDefault(x => x.A == T.Host) ?? P[0] : P.OrderByDescending(rank).First();
			List<GambPlayerResult> res = new List<GambPlayerResult>();
			long won = 0;
			foreach (Seat x in P.Where(x => x != best)) {
				long pay = !Chuong || rank(x) < rank(best) ? Math.Min(x.A.Balance, x.Bet) : -Math.Min(best.A.Balance, x.Bet);
				won += pay;
				res.Add(new GambPlayerResult { username = x.Name, money = -pay, point = Point(x.Hand), lstCardId = x.Hand });
			}
			res.Add(new GambPlayerResult { username = best.Name, money = won, point = Point(best.Hand), lstCardId = best.Hand, bigWinner = 1 });
			S.Settle(T, res);
		}
	}

	/// <summary>Lieng: three cards, bets in turn (to = call or raise, up bo = fold); the last in, or the best point, takes the pot.</summary>
	public class LiengRound : TurnRound
	{
		readonly HashSet<Seat> acted = new HashSet<Seat>();
		long Top { get { return P.Max(x => x.Bet); } }

		public override void Start()
		{
			Seat();
			List<int> deck = S.Deck();
			foreach (Seat s in P) { s.Hand = deck.Take(3).ToList(); deck.RemoveRange(0, 3); s.Bet = T.Blind; }
			Turn = 0;
			foreach (Seat s in P) if (s.A.Conn != null) s.A.Conn.Send(BemConstants.SERVICE_START_GAME, GameServer.V(0, -1, s.Hand, Cur.Name));
			BotTurn();
		}

		public override void Act(Seat s, int serviceId, Req r)
		{
			if (s != Cur) { Refuse(s, "Chưa đến lượt của bạn"); return; }
			if (serviceId == BemConstants.SERVICE_LIENG_TO) To(s, r.I(0));
			else if (serviceId == BemConstants.SERVICE_LIENG_UP_BO) Fold(s);
		}

		public override void Resume(Seat s)
		{
			s.A.Conn.Send(BemConstants.SERVICE_RESUME_GAME, GameServer.V(0, Top - s.Bet, s.Hand, Cur.Name));
		}

		void To(Seat s, long add)
		{
			add = Math.Min(s.A.Balance - s.Bet, Math.Max(add, Top - s.Bet));
			if (add > Top - s.Bet) acted.Clear();
			s.Bet += add;
			acted.Add(s);
			Next(s, BemConstants.SERVICE_LIENG_TO, add);
		}

		void Fold(Seat s)
		{
			s.Out = true;
			Next(s, BemConstants.SERVICE_LIENG_UP_BO, -1);
		}

		void Next(Seat s, int serviceId, long add)
		{
			List<Seat> live = P.Where(x => !x.Out).ToList();
			bool done = live.Count < 2 || live.All(x => acted.Contains(x) && x.Bet == Top);
			Turn = P.IndexOf(After(s, x => x.Out));
			long call = Top - Cur.Bet;
			All(serviceId, add < 0 ? GameServer.V(call, s.Name, done ? "" : Cur.Name) : GameServer.V(call, add, s.Name, done ? "" : Cur.Name));
			if (done) Finish(null); else BotTurn();
		}

		protected override void BotMove(Seat s)
		{
			if (BacayRound.Point(s.Hand) < 3 && Top - s.Bet > T.Blind * 2) Fold(s); else To(s, Top - s.Bet);
		}

		public override void Left(Seat s) { if (!s.Out) { if (Cur == s) Fold(s); else s.Out = true; } }

		protected override void Finish(Seat w)
		{
			Seat best = P.Where(x => !x.Out).OrderByDescending(x => BacayRound.Point(x.Hand) * 1000 + x.Hand.Max(c => c % 4 * 100 + c / 4)).First();
			List<GambPlayerResult> res = P.Where(x => x != best).Select(x => new GambPlayerResult { username = x.Name,
				money = -Math.Min(x.A.Balance, x.Bet), point = BacayRound.Point(x.Hand), lstCardId = x.Hand }).ToList();
			res.Add(new GambPlayerResult { username = best.Name, money = -res.Sum(x => x.money), point = BacayRound.Point(best.Hand), lstCardId = best.Hand, bigWinner = 1 });
			S.Settle(T, res);
		}
	}

	/// <summary>Mau binh: 13 cards arranged in three rows; rows are compared pairwise, one blind a row.</summary>
	public class MaubinhRound : Round
	{
		readonly Dictionary<Seat, List<int>> rows = new Dictionary<Seat, List<int>>();
		List<Seat> P;

		public override void Start()
		{
			P = T.Seats.Where(s => s.Playing).ToList();
			List<int> deck = S.Deck();
			foreach (Seat s in P) {
				s.Hand = deck.Take(13).ToList();
				deck.RemoveRange(0, 13);
				if (s.A.Conn != null) s.A.Conn.Send(BemConstants.SERVICE_START_GAME, GameServer.V(s.Hand));
				if (s.Bot) { Seat b = s; Later(GameServer.BotDelayMs * 3, () => Done(b, Arrange(b.Hand))); }
			}
			Later(BemConstants.TIME_MAUBINH * 1000, () => { foreach (Seat s in P.Where(x => !rows.ContainsKey(x)).ToList()) Done(s, Arrange(s.Hand)); });
		}

		/// <summary>[1 done / 0 rearranging, bottom 5, middle 5, top 3].</summary>
		public override void Act(Seat s, int serviceId, Req r)
		{
			if (serviceId != BemConstants.SERVICE_BINH_ARRANGE_DONE || !P.Contains(s)) return;
			List<int> cards = r.Ints.Skip(1).Select(x => (int)x).ToList();
			if (r.I(0) == 0) { rows.Remove(s); All(BemConstants.SERVICE_BINH_ARRANGE_DONE, GameServer.V(0, s.Name)); return; }
			Done(s, cards.Count == 13 && cards.All(s.Hand.Contains) ? cards : Arrange(s.Hand));
		}

		public override void Resume(Seat s) { s.A.Conn.Send(BemConstants.SERVICE_RESUME_GAME, GameServer.V(s.Hand)); }

		public override void Left(Seat s) { if (!rows.ContainsKey(s)) Done(s, Arrange(s.Hand)); }

		/// <summary>Strongest five at the bottom, next five in the middle, the rest on top.</summary>
		static List<int> Arrange(List<int> hand)
		{
			return hand.OrderByDescending(c => hand.Count(x => x / 4 == c / 4) * 100 + (c / 4 == 0 ? 13 : c / 4)).ToList();
		}

		void Done(Seat s, List<int> cards)
		{
			if (Over) return;
			rows[s] = cards;
			All(BemConstants.SERVICE_BINH_ARRANGE_DONE, GameServer.V(1, s.Name));
			if (rows.Count == P.Count) Later(GameServer.BotDelayMs, Compare);
		}

		/// <summary>
		/// A row's strength: its kind (8 high card, 7 pair, 6 two pairs, 5 three, 4 straight, 3 flush, 2 full house,
		/// 1 four, 0 straight flush, as the client numbers them) times 15^5, plus the ranks (ace high) by count.
		/// </summary>
		internal static long Strength(List<int> cards)
		{
			List<int> v = cards.Select(c => c / 4 == 0 ? 13 : c / 4).ToList();
			List<IGrouping<int, int>> g = v.GroupBy(x => x).OrderByDescending(x => x.Count()).ThenByDescending(x => x.Key).ToList();
			List<int> d = v.Distinct().OrderBy(x => x).ToList();
			bool five = cards.Count == 5, flush = five && cards.All(c => c % 4 == cards[0] % 4);
			bool straight = five && d.Count == 5 && (d[4] - d[0] == 4 || d.SequenceEqual(new[] { 1, 2, 3, 4, 13 }));
			int n0 = g[0].Count(), n1 = g.Count > 1 ? g[1].Count() : 0;
			int kind = straight && flush ? 0 : n0 == 4 ? 1 : n0 == 3 && n1 == 2 ? 2 : flush ? 3 : straight ? 4 : n0 == 3 ? 5 : n0 == 2 && n1 == 2 ? 6 : n0 == 2 ? 7 : 8;
			long key = 0;
			foreach (IGrouping<int, int> x in g) foreach (int r in x) key = key * 15 + r;
			for (int i = cards.Count; i < 5; i++) key *= 15;
			return (8 - kind) * 759375L + key;
		}

		void Compare()
		{
			Dictionary<Seat, long> money = P.ToDictionary(s => s, s => 0L);
			int[][] parts = { new[] { 0, 5 }, new[] { 5, 5 }, new[] { 10, 3 } };
			foreach (int[] part in parts) {
				Dictionary<Seat, List<int>> chi = P.ToDictionary(s => s, s => rows[s].Skip(part[0]).Take(part[1]).ToList());
				Dictionary<Seat, long> key = P.ToDictionary(s => s, s => Strength(chi[s]));
				Dictionary<Seat, int> type = P.ToDictionary(s => s, s => 8 - (int)(key[s] / 759375));
				Dictionary<Seat, long> diff = P.ToDictionary(s => s, s => 0L);
				foreach (Seat a in P) foreach (Seat b in P)
					if (key[a] > key[b]) { diff[a] += T.Blind; diff[b] -= T.Blind; }
				foreach (Seat s in P) money[s] += diff[s];
				All(BemConstants.SERVICE_BINH_COMPARE_CHI, GameServer.V(P.SelectMany(s => chi[s]), P.Select(s => new[] { s.Name, type[s].ToString(), "", diff[s].ToString() })));
			}
			Later(GameServer.BotDelayMs * 2, () => S.Settle(T, P.Select(s => new GambPlayerResult { username = s.Name,
				money = Math.Max(-s.A.Balance, money[s]), lstCardId = rows[s] })));
		}
	}

	public partial class GameServer
	{
		Round NewRound(Table t)
		{
			string g = t.Game;
			if (g.Contains("tienlen") || g.Contains("sam")) return new TienlenRound();
			if (g.Contains("phom")) return new PhomRound();
			if (g == "bacay" || g == "bacaychuong") return new BacayRound();
			if (g.Contains("lieng")) return new LiengRound();
			if (g == "poker") return new PokerRound();
			if (g == "bing" || g == "bingnew") return new MaubinhRound();
			return null;
		}
	}
}
