// Part of the game server stand-in: the turn-based card games (tien len, sam, phom) and the dealt ones (ba cay, mau binh).
using System;
using System.Collections.Generic;
using System.Linq;
using bem.proto;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Game.Tests")]

namespace StandIn
{
	/// <summary>Players in seat order and whose turn it is; a bot on turn moves after a short delay.</summary>
	public abstract class TurnRound : Round
	{
		public List<Seat> P;
		public int Turn;
		public Seat Cur { get { return P[Turn]; } }
		public string TurnName { get { return Over ? "" : Cur.Name; } }
		protected long Top { get { return P.Max(x => x.Bet); } }

		/// <summary>The players in play, by seat number or else in the client's table order.</summary>
		protected void Seat(bool bySeat = false)
		{
			P = T.Seats.Where(s => s.Playing).OrderBy(s => bySeat ? s.Pos : Array.IndexOf(new[] { 6, 3, 0, 9, 1, 2, 4, 5, 7, 8 }, s.Pos)).ToList();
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

		protected abstract void BotMove(Seat s);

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
		Seat samBy;
		bool Sam { get { return T.Game.Contains("sam"); } }
		bool SamDone { get { return P.All(x => x.Out || samAnswered.Contains(x)); } }
		int dealt;

		public override void Start()
		{
			Seat();
			List<int> deck = S.Cards();
			dealt = Sam ? 10 : 13;
			foreach (Seat s in P) s.Hand = Take(deck, dealt).OrderBy(c => c).ToList();
			Seat first = P.FirstOrDefault(s => s.Name == T.Winner) ?? P.OrderBy(s => s.Hand.Min()).First();
			Turn = P.IndexOf(first);
			foreach (Seat s in P) s.A.Send(BemConstants.SERVICE_START_GAME, GameServer.V(s.Hand, first.Name));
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

		/// <summary>Mode 0 declares sam (the first to declare leads), 1 declines.</summary>
		void SamAnswer(Seat s, int mode)
		{
			if (!samAnswered.Add(s)) return;
			if (mode == 0 && samBy == null) { samBy = s; Turn = P.IndexOf(s); }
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
			res.Insert(0, new GambPlayerResult { username = winner.Name, money = won, lstCardId = winner.Hand.ToList() });
			S.Settle(T, res);
		}
	}

	/// <summary>Phom: draw or catch, drop; after a player's fourth drop they lay their melds and may send cards to melds laid before; then the lowest points win.</summary>
	public class PhomRound : TurnRound
	{
		List<int> deck;
		readonly Dictionary<Seat, List<int>> dropped = new Dictionary<Seat, List<int>>();
		readonly Dictionary<Seat, List<List<int>>> laid = new Dictionary<Seat, List<List<int>>>();
		readonly Dictionary<Seat, int> drops = new Dictionary<Seat, int>();
		bool drew;
		Seat haBy, guiBy, lastBy;

		/// <summary>The last round's winner starts, with ten cards.</summary>
		public override void Start()
		{
			Seat();
			deck = S.Cards();
			Seat first = P.FirstOrDefault(s => s.Name == T.Winner) ?? P[0];
			Turn = P.IndexOf(first);
			foreach (Seat s in P) { s.Hand = Take(deck, s == first ? 10 : 9); dropped[s] = new List<int>(); drops[s] = 0; }
			drew = true;
			foreach (Seat s in P) s.A.Send(BemConstants.SERVICE_START_GAME, GameServer.V(s.Hand, first.Name));
			BotTurn();
		}

		public override void Act(Seat s, int serviceId, Req r)
		{
			if (serviceId == BemConstants.SERVICE_PHOM_HA_PHOM || serviceId == BemConstants.SERVICE_PHOM_U) {
				List<List<int>> groups = Groups(r.Ints).Where(g => g.All(s.Hand.Contains)).ToList();
				if (serviceId == BemConstants.SERVICE_PHOM_U) { laid[s] = groups; foreach (int c in groups.SelectMany(g => g)) s.Hand.Remove(c); Finish(s); }
				else if (haBy == s && guiBy == null) Ha(s, groups);
				return;
			}
			if (serviceId == BemConstants.SERVICE_PHOM_GUI) { if (s == guiBy) Gui(s, r.Ints.Select(x => (int)x).Distinct().ToList()); return; }
			if (s != Cur || haBy != null) { Refuse(s, "Chưa đến lượt của bạn"); return; }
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
			foreach (Seat x in T.Seats) x.A.Send(BemConstants.SERVICE_PHOM_DRAW_CARD, x == s ? GameServer.V(card, s.Name) : GameServer.V(s.Name));
			BotTurn();
		}

		/// <summary>Takes the card just dropped; the dropper pays the catcher one blind.</summary>
		void Catch(Seat s)
		{
			Seat prev = lastBy;
			if (prev == null || dropped[prev].Count == 0) { Refuse(s, "Không có bài để ăn"); return; }
			int card = dropped[prev].Last();
			dropped[prev].RemoveAt(dropped[prev].Count - 1);
			s.Hand.Add(card);
			drew = true;
			long pay = Math.Min(prev.A.Balance, T.Blind);
			prev.A.Balance -= pay;
			s.A.Balance += pay;
			All(BemConstants.SERVICE_PHOM_CATCH_CARD, GameServer.V(card, pay, s.A.Balance, prev.A.Balance, -1, pay, s.Name));
		}

		/// <summary>After the fourth drop the dropper stays on turn (the client waits for the next step) and is asked to lay down.</summary>
		void Drop(Seat s, int card)
		{
			s.Hand.Remove(card);
			dropped[s].Add(card);
			lastBy = s;
			drew = false;
			bool last = ++drops[s] >= 4 || deck.Count == 0;
			Turn = P.IndexOf(After(s, x => x.Out || laid.ContainsKey(x)));
			All(BemConstants.SERVICE_DROP_CARD, GameServer.V(card, s.Name, last ? s.Name : Cur.Name));
			if (!last) { BotTurn(); return; }
			haBy = s;
			if (s.Bot) Later(GameServer.BotDelayMs, () => Ha(s, Melds(s.Hand)));
			else s.A.Send(BemConstants.SERVICE_PHOM_REQUEST_HA_PHOM);
		}

		bool AllLaid { get { return P.All(x => x.Out || laid.ContainsKey(x)); } }

		/// <summary>Lays the melds; then asks for cards to send when some fit, else the next player draws.</summary>
		void Ha(Seat s, List<List<int>> groups)
		{
			laid[s] = groups;
			foreach (int c in groups.SelectMany(g => g)) s.Hand.Remove(c);
			bool gui = groups.Count > 0 && Sendable(s, s.Hand).Count > 0; // only a player who laid a meld sends
			PhomListBo bo = new PhomListBo { userHa = s.Name, turn = gui || AllLaid ? "" : Cur.Name };
			foreach (List<int> g in groups) bo.listPhom.Add(GameServer.V(g));
			All(BemConstants.SERVICE_PHOM_HA_PHOM, bo);
			if (!gui) { Laid(); return; }
			guiBy = s;
			if (s.Bot) Later(GameServer.BotDelayMs, () => Gui(s, Sendable(s, s.Hand).Keys.ToList()));
			else s.A.Send(BemConstants.SERVICE_PHOM_REQUEST_GUI);
		}

		void Laid()
		{
			haBy = guiBy = null;
			if (AllLaid) Finish(null); else BotTurn();
		}

		public override void Left(Seat s)
		{
			base.Left(s);
			if (!Over && haBy == s) Laid();
		}

		/// <summary>Which of the cards extend a meld laid by another player (a set by rank, a run at either end, also through cards sent before them), and whose meld.</summary>
		Dictionary<int, KeyValuePair<Seat, List<int>>> Sendable(Seat s, List<int> cards)
		{
			Dictionary<int, KeyValuePair<Seat, List<int>>> to = new Dictionary<int, KeyValuePair<Seat, List<int>>>();
			List<KeyValuePair<Seat, List<int>>> melds = laid.Where(x => x.Key != s).SelectMany(x => x.Value.Select(m => new KeyValuePair<Seat, List<int>>(x.Key, m))).ToList();
			for (bool more = true; more; ) {
				more = false;
				foreach (int c in cards.Where(c => !to.ContainsKey(c)).ToList()) {
					KeyValuePair<Seat, List<int>> m = melds.FirstOrDefault(x => {
						List<int> all = x.Value.Concat(to.Where(t => t.Value.Value == x.Value).Select(t => t.Key)).ToList();
						return all.All(y => y / 4 == all[0] / 4) ? c / 4 == all[0] / 4 : all.Contains(c - 4) || all.Contains(c + 4);
					});
					if (m.Key == null) continue;
					to[c] = m;
					more = true;
				}
			}
			return to;
		}

		/// <summary>Sends the cards (none: declines); each joins the meld it extends. Refused unless every card fits one.</summary>
		void Gui(Seat s, List<int> cards)
		{
			Dictionary<int, KeyValuePair<Seat, List<int>>> to = Sendable(s, cards.Where(s.Hand.Contains).ToList());
			if (to.Count < cards.Count) { Refuse(s, "Không gửi được quân này"); return; }
			guiBy = null;
			PhomSendCardResponse res = new PhomSendCardResponse { username = s.Name, turn = AllLaid ? "" : Cur.Name };
			foreach (IGrouping<Seat, int> g in to.GroupBy(x => x.Value.Key, x => x.Key)) {
				PhomSendCard sc = new PhomSendCard { toUser = g.Key.Name };
				sc.lstCardId.AddRange(g);
				res.lstSendCard.Add(sc);
			}
			foreach (KeyValuePair<int, KeyValuePair<Seat, List<int>>> c in to) { s.Hand.Remove(c.Key); c.Value.Value.Add(c.Key); }
			All(BemConstants.SERVICE_PHOM_GUI, res);
			Laid();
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

		/// <summary>The winner (U, or the lowest points) takes from each: 1..3 blinds by place, 4 if burnt (point 1000: "Cháy"), 5 on U.</summary>
		protected override void Finish(Seat u)
		{
			Func<Seat, int> points = x => x.Out ? 1000 : !laid.ContainsKey(x) || laid[x].Count == 0 ? 500 + x.Hand.Sum(c => c / 4 + 1) : x.Hand.Sum(c => c / 4 + 1);
			Func<Seat, int> shown = x => points(x) >= 500 ? 1000 : points(x);
			List<Seat> order = u != null ? new[] { u }.Concat(P.Where(x => x != u)).ToList() : P.OrderBy(points).ToList();
			List<GambPlayerResult> res = new List<GambPlayerResult>();
			long won = 0;
			for (int i = 1; i < order.Count; i++) {
				Seat s = order[i];
				long pay = Math.Min(s.A.Balance, T.Blind * (u != null ? 5 : points(s) >= 500 ? 4 : i));
				won += pay;
				res.Add(new GambPlayerResult { username = s.Name, money = -pay, point = shown(s), lstCardId = s.Hand.ToList(), position = i });
			}
			res.Insert(0, new GambPlayerResult { username = order[0].Name, money = won, point = shown(order[0]), lstCardId = order[0].Hand.ToList(), bigWinner = u != null ? 2 : 0 });
			S.Settle(T, res);
		}
	}

	/// <summary>
	/// Ba cay: three cards face down, flipped by the players; the highest point (sum mod 10) takes each bet.
	/// Ba cay chuong: a betting phase first (88) with side bets between players (86 asks, 89 accepts), then every
	/// player is compared with the banker (the host, a bot) and each side bet between its two players.
	/// </summary>
	public class BacayRound : Round
	{
		readonly Dictionary<Seat, List<int>> shown = new Dictionary<Seat, List<int>>();
		readonly Dictionary<KeyValuePair<Seat, Seat>, long> asked = new Dictionary<KeyValuePair<Seat, Seat>, long>();
		readonly List<KeyValuePair<KeyValuePair<Seat, Seat>, long>> sides = new List<KeyValuePair<KeyValuePair<Seat, Seat>, long>>();
		List<Seat> P;
		bool dealt;
		bool Chuong { get { return T.Game == "bacaychuong"; } }

		/// <summary>In ba cay chuong a bot player offers the first human player a side bet of one blind.</summary>
		public override void Start()
		{
			P = T.Seats.Where(s => s.Playing).ToList();
			foreach (Seat s in P) s.Bet = Math.Max(s.Bet, T.Blind);
			if (!Chuong) { Deal(); return; }
			All(BemConstants.SERVICE_CHUONG_START_BLIND, GameServer.V(P.Select(s => new[] { s.Pos, s.Bet })));
			Seat bot = P.FirstOrDefault(x => x.Bot && x.A != T.Host), human = P.FirstOrDefault(x => !x.Bot && x.A != T.Host);
			if (bot != null && human != null) Later(GameServer.BotDelayMs, () => AskSide(bot, human.Pos, T.Blind));
			Later(BemConstants.TIME_BACAY * 1000, Deal);
		}

		public void SetBet(Seat s, long koin)
		{
			if (dealt || (Chuong && s.A == T.Host)) return;
			s.Bet = Math.Max(T.Blind, Math.Min(koin, T.Blind * 10));
			All(BemConstants.SERVICE_SET_BLIND, Chuong ? GameServer.V(s.Pos, s.Bet) : GameServer.V(s.Bet, s.Name));
		}

		bool Bettor(Seat s) { return s != null && P.Contains(s) && s.A != T.Host; }

		/// <summary>[koin, seat asked]: sent on to that player (a bot accepts); at most half of either balance, at most five blinds.</summary>
		void AskSide(Seat s, int pos, long koin)
		{
			Seat to = P.FirstOrDefault(x => x.Pos == pos);
			if (dealt || !Bettor(s) || !Bettor(to) || to == s || Sided(s, to)) return;
			koin = Math.Max(T.Blind, Math.Min(Math.Min(koin, T.Blind * 5), Math.Min(s.A.Balance, to.A.Balance) / 2));
			asked[new KeyValuePair<Seat, Seat>(s, to)] = koin;
			if (to.Bot) Later(GameServer.BotDelayMs, () => Accept(to, s.Pos));
			else to.A.Send(BemConstants.SERVICE_CHUONG_REQUEST_PRIVATE_BET, GameServer.V(s.Pos, koin));
		}

		/// <summary>[seat that asked]: both players get the other's seat and the stake (89).</summary>
		void Accept(Seat s, int pos)
		{
			Seat from = P.FirstOrDefault(x => x.Pos == pos);
			KeyValuePair<Seat, Seat> key = new KeyValuePair<Seat, Seat>(from, s);
			long koin;
			if (dealt || !asked.TryGetValue(key, out koin) || Sided(from, s)) return;
			sides.Add(new KeyValuePair<KeyValuePair<Seat, Seat>, long>(key, koin));
			from.A.Send(BemConstants.SERVICE_CHUONG_CONFIRM_PRIVATE_BET, GameServer.V(s.Pos, koin));
			s.A.Send(BemConstants.SERVICE_CHUONG_CONFIRM_PRIVATE_BET, GameServer.V(from.Pos, koin));
		}

		bool Sided(Seat a, Seat b) { return sides.Any(x => x.Key.Key == a && x.Key.Value == b || x.Key.Key == b && x.Key.Value == a); }

		void Deal()
		{
			dealt = true;
			List<int> deck = S.Cards();
			foreach (Seat s in P) {
				s.Hand = Take(deck, 3);
				shown[s] = new List<int>();
				s.A.Send(BemConstants.SERVICE_START_GAME, GameServer.V(s.Hand));
				if (s.Bot) { Seat b = s; Later(GameServer.BotDelayMs * 2, () => Flip(b, b.Hand)); }
			}
			Later(BemConstants.TIME_BACAY * 1000, () => { foreach (Seat s in P.ToList()) Flip(s, s.Hand); });
		}

		public override void Act(Seat s, int serviceId, Req r)
		{
			if (serviceId == BemConstants.SERVICE_BACAY_FLIP_CARD && dealt) Flip(s, r.Ints.Select(x => (int)x).ToList());
			else if (serviceId == BemConstants.SERVICE_CHUONG_REQUEST_PRIVATE_BET && Chuong) AskSide(s, (int)r.I(1), r.I(0));
			else if (serviceId == BemConstants.SERVICE_CHUONG_CONFIRM_PRIVATE_BET && Chuong) Accept(s, (int)r.I(0));
		}

		public override void Resume(Seat s)
		{
			s.A.Conn.Send(BemConstants.SERVICE_RESUME_GAME, GameServer.V(0, s.Hand, shown.ContainsKey(s) ? shown[s].Count : 0));
		}

		public override void Left(Seat s) { if (dealt) Flip(s, s.Hand); }

		internal static int Point(List<int> cards) { return cards.Sum(c => Math.Min(10, c / 4 + 1)) % 10; }

		/// <summary>Shows those of the player's cards not shown yet; when every hand is shown, the round is settled.</summary>
		void Flip(Seat s, List<int> cards)
		{
			if (Over || !P.Contains(s)) return;
			List<int> now = cards.Where(c => s.Hand.Contains(c) && !shown[s].Contains(c)).Distinct().ToList();
			if (now.Count == 0) return;
			shown[s].AddRange(now);
			All(BemConstants.SERVICE_BACAY_FLIP_CARD, GameServer.V(now, s.Name));
			if (P.Any(x => shown[x].Count < 3)) return;
			Func<Seat, int> rank = x => Point(x.Hand) * 1000 + x.Hand.Max(c => c % 4 * 100 + c / 4);
			Seat best = Chuong ? P.FirstOrDefault(x => x.A == T.Host) ?? P[0] : P.OrderByDescending(rank).First();
			Dictionary<Seat, long> money = P.ToDictionary(x => x, x => 0L);
			foreach (Seat x in P.Where(x => x != best)) {
				long pay = !Chuong || rank(x) < rank(best) ? Math.Min(x.A.Balance, x.Bet) : -Math.Min(best.A.Balance, x.Bet);
				money[x] -= pay;
				money[best] += pay;
			}
			foreach (KeyValuePair<KeyValuePair<Seat, Seat>, long> side in sides) {
				Seat w = rank(side.Key.Key) > rank(side.Key.Value) ? side.Key.Key : side.Key.Value;
				money[w] += side.Value;
				money[w == side.Key.Key ? side.Key.Value : side.Key.Key] -= side.Value;
			}
			S.Settle(T, P.Select(x => new GambPlayerResult { username = x.Name, money = money[x], point = Point(x.Hand), lstCardId = x.Hand }));
			if (Chuong) S.Again(T);
		}
	}

	/// <summary>Lieng: three cards, bets in turn (to = call or raise, up bo = fold); the last in, or the best point, takes the pot.</summary>
	public class LiengRound : TurnRound
	{
		readonly HashSet<Seat> acted = new HashSet<Seat>(), raised = new HashSet<Seat>();

		public override void Start()
		{
			Seat();
			List<int> deck = S.Cards();
			foreach (Seat s in P) { s.Hand = Take(deck, 3); s.Bet = T.Blind; }
			Turn = 0;
			foreach (Seat s in P) s.A.Send(BemConstants.SERVICE_START_GAME, GameServer.V(0, Point(s.Hand), s.Hand, Cur.Name));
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

		/// <summary>A strong hand (anh or better) raises one blind once; a weak one folds to a big bet; else it calls.</summary>
		protected override void BotMove(Seat s)
		{
			long call = Top - s.Bet;
			if (Point(s.Hand) >= 1000 && raised.Add(s)) To(s, call + T.Blind);
			else if (Point(s.Hand) < 3 && call > T.Blind * 2) Fold(s);
			else To(s, call);
		}

		/// <summary>The hand as the client names it: 3000 sap (three of a rank), 2000 lieng (three ranks in a row, A low or high), 1000 anh (J, Q, K only), else the ba cay point.</summary>
		internal static int Point(List<int> cards)
		{
			List<int> r = cards.Select(c => c / 4).OrderBy(x => x).ToList();
			if (r.Distinct().Count() == 1) return 3000;
			if (r[1] == r[0] + 1 && r[2] == r[1] + 1 || r.SequenceEqual(new[] { 0, 11, 12 })) return 2000;
			if (r[0] >= 10) return 1000;
			return BacayRound.Point(cards);
		}

		public override void Left(Seat s) { if (!s.Out) { if (Cur == s) Fold(s); else s.Out = true; } }

		protected override void Finish(Seat w)
		{
			Seat best = P.Where(x => !x.Out).OrderByDescending(x => Point(x.Hand) * 1000L + x.Hand.Max(c => c % 4 * 100 + c / 4)).First();
			List<GambPlayerResult> res = P.Where(x => x != best).Select(x => new GambPlayerResult { username = x.Name,
				money = -Math.Min(x.A.Balance, x.Bet), point = x.Out ? -1 : Point(x.Hand), lstCardId = x.Hand }).ToList();
			res.Add(new GambPlayerResult { username = best.Name, money = -res.Sum(x => x.money), point = Point(best.Hand), lstCardId = best.Hand });
			S.Settle(T, res);
			S.Again(T);
		}
	}

	/// <summary>
	/// Mau binh: 13 cards arranged in three rows; rows are compared pairwise, one blind a row (99 for each row, then 62).
	/// Mau binh chi at (bingnew): rows come top row first; each ace more than another player's wins one blind more; the
	/// result alone (62) carries every player's rows and scores; players who stand watch; the next round follows by itself.
	/// </summary>
	public class MaubinhRound : Round
	{
		/// <summary>Seconds from a chi at result to the next round, as the result tells the client.</summary>
		internal const int NextSeconds = 30;
		/// <summary>Each player's rows as played: bottom 5, middle 5, top 3.</summary>
		internal readonly Dictionary<Seat, List<int>> rows = new Dictionary<Seat, List<int>>();
		List<Seat> P;
		bool comparing;
		bool ChiAt { get { return T.Game == "bingnew"; } }

		public override void Start()
		{
			P = T.Seats.Where(s => s.Playing && s.Pos >= 0).ToList();
			List<int> deck = S.Cards();
			foreach (Seat s in P) {
				s.Hand = Take(deck, 13);
				s.A.Send(BemConstants.SERVICE_START_GAME, GameServer.V(s.Hand));
				if (s.Bot) { Seat b = s; Later(GameServer.BotDelayMs * 3, () => Done(b, Arrange(b.Hand))); }
			}
			foreach (Seat s in T.Seats.Where(x => x.Pos < 0)) { s.Playing = false; s.A.Send(BemConstants.SERVICE_START_GAME, GameServer.V()); }
			Later(BemConstants.TIME_MAUBINH * 1000, () => { foreach (Seat s in P.Where(x => !rows.ContainsKey(x)).ToList()) Done(s, Arrange(s.Hand)); });
		}

		/// <summary>[1 done / 0 rearranging, bottom 5, middle 5, top 3] (chi at: top 3, middle 5, bottom 5).</summary>
		public override void Act(Seat s, int serviceId, Req r)
		{
			if (serviceId != BemConstants.SERVICE_BINH_ARRANGE_DONE || !P.Contains(s) || comparing) return;
			List<int> cards = r.Ints.Skip(1).Select(x => (int)x).ToList();
			if (ChiAt) cards = cards.Skip(8).Concat(cards.Skip(3).Take(5)).Concat(cards.Take(3)).ToList();
			if (r.I(0) == 0) { rows.Remove(s); All(BemConstants.SERVICE_BINH_ARRANGE_DONE, GameServer.V(0, s.Name)); return; }
			Done(s, cards.Count == 13 && cards.All(s.Hand.Contains) ? cards : Arrange(s.Hand));
		}

		public override void Resume(Seat s) { s.A.Conn.Send(BemConstants.SERVICE_RESUME_GAME, GameServer.V(s.Hand)); }

		public override void Left(Seat s) { if (!rows.ContainsKey(s)) Done(s, Arrange(s.Hand)); }

		/// <summary>Strongest five at the bottom, next five in the middle, the rest on top.</summary>
		static List<int> Arrange(List<int> hand)
		{
			return hand.OrderByDescending(c => hand.Count(x => x / 4 == c / 4) * 100 + Rank(c)).ToList();
		}

		void Done(Seat s, List<int> cards)
		{
			if (Over) return;
			rows[s] = cards;
			All(BemConstants.SERVICE_BINH_ARRANGE_DONE, GameServer.V(1, s.Name));
			if (rows.Count == P.Count) Later(GameServer.BotDelayMs, () => { if (comparing || rows.Count < P.Count) return; comparing = true; Compare(); });
		}

		/// <summary>
		/// A row's strength: its kind (8 high card, 7 pair, 6 two pairs, 5 three, 4 straight, 3 flush, 2 full house,
		/// 1 four, 0 straight flush, as the client numbers them) times 15^5, plus the ranks (ace high) by count.
		/// </summary>
		internal static long Strength(List<int> cards)
		{
			List<int> v = cards.Select(Rank).ToList();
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

		/// <summary>Rows out of order (lủng: the bottom below the middle or the middle below the top), as the client's checker tells: that player loses every row.</summary>
		static bool Lung(List<int> cards)
		{
			Func<int, int, List<int>> chi = (from, n) => cards.Skip(from).Take(n).ToList();
			Func<int, int, int> kind = (from, n) => MaubinhChiChecker.checkChi(chi(from, n)).mBinhState;
			return MaubinhChiChecker.isLung(chi(0, 5), kind(0, 5), chi(5, 5), kind(5, 5)) || MaubinhChiChecker.isLung(chi(5, 5), kind(5, 5), chi(10, 3), kind(10, 3));
		}

		void Compare()
		{
			int[][] parts = { new[] { 0, 5 }, new[] { 5, 5 }, new[] { 10, 3 } };
			Dictionary<Seat, long[]> won = P.ToDictionary(s => s, s => new long[3]);
			Dictionary<Seat, int[]> kinds = P.ToDictionary(s => s, s => new int[3]);
			HashSet<Seat> lung = new HashSet<Seat>(P.Where(s => Lung(rows[s])));
			for (int i = 0; i < 3; i++) {
				Dictionary<Seat, List<int>> chi = P.ToDictionary(s => s, s => rows[s].Skip(parts[i][0]).Take(parts[i][1]).ToList());
				Dictionary<Seat, long> key = P.ToDictionary(s => s, s => Strength(chi[s]));
				foreach (Seat a in P) {
					kinds[a][i] = 8 - (int)(key[a] / 759375);
					foreach (Seat b in P) if (!lung.Contains(a) && (lung.Contains(b) || key[a] > key[b])) { won[a][i]++; won[b][i]--; }
				}
				if (!ChiAt) All(BemConstants.SERVICE_BINH_COMPARE_CHI, GameServer.V(P.SelectMany(s => chi[s]),
					P.Select(s => new[] { s.Name, kinds[s][i].ToString(), "", (won[s][i] * T.Blind).ToString() })));
			}
			if (!ChiAt) {
				Later(GameServer.BotDelayMs * 2, () => S.Settle(T, P.Select(s => new GambPlayerResult { username = s.Name,
					money = Math.Max(-s.A.Balance, won[s].Sum() * T.Blind), lstCardId = rows[s] })));
				return;
			}
			Func<Seat, int> aces = s => s.Hand.Count(c => c / 4 == 0);
			Dictionary<Seat, long> at = P.ToDictionary(s => s, s => P.Sum(b => (long)(aces(s) - aces(b))));
			List<GambPlayerResult> res = P.Select(s => new GambPlayerResult { username = s.Name, money = Math.Max(-s.A.Balance, (won[s].Sum() + at[s]) * T.Blind),
				lstCardId = rows[s].Skip(10).Concat(rows[s].Skip(5).Take(5)).Concat(rows[s].Take(5))
					.Concat(new[] { kinds[s][0], (int)won[s][0], kinds[s][1], (int)won[s][1], kinds[s][2], (int)won[s][2], 1, (int)at[s], 0, (int)won[s].Sum(), 0, -1 }).ToList() }).ToList();
			S.Settle(T, res, res.OrderByDescending(x => x.money).First().username + "@" + NextSeconds);
			S.Again(T, NextSeconds * 1000);
		}
	}

	public partial class GameServer
	{
		/// <summary>The next deal's deck, as a test lays it out (the rest of the 52 ids follow in order); null: shuffled.</summary>
		public static List<int> NextDeck;

		internal List<int> Cards()
		{
			List<int> d = Enumerable.Range(0, 52).ToList();
			if (NextDeck != null) d = NextDeck.Concat(d.Except(NextDeck)).ToList();
			else for (int i = d.Count - 1; i > 0; i--) { int j = rnd.Next(i + 1); int x = d[i]; d[i] = d[j]; d[j] = x; }
			NextDeck = null;
			return d;
		}

		/// <summary>
		/// Before the first player sits: ba cay tables get a bot host (the banker in ba cay chuong, with two bot players);
		/// the games with no start button (ba cay chuong, lieng, mau binh chi at) run their rounds by themselves.
		/// </summary>
		void BotsFirst(Table t)
		{
			if (t.Seats.Count > 0) return;
			if (t.Game.StartsWith("bacay"))
				foreach (Account b in FreeBots(t).Take(t.Game == "bacay" ? 2 : 3)) Sit(t, b);
			if (t.Game == "bacaychuong" || t.Game.Contains("lieng")) Again(t);
			if (t.Game == "bingnew") Again(t, 10000); // the countdown the table shows (JoinTableResponse.maxTo)
		}

		/// <summary>The next round, once two sit, while a player is at the table.</summary>
		internal void Again(Table t, int ms = 0)
		{
			After(ms > 0 ? ms : BotDelayMs * 5, () => { if (t.Playing || !t.Humans.Any()) return; if (t.Seats.Count(x => x.Pos >= 0) > 1) StartRound(t); else Again(t, ms); });
		}

		/// <summary>Mau binh chi at, 500 [seat]: a standing player sits down; all get the table with that player (268).</summary>
		internal void BinhSit(Table t, Seat s, int pos)
		{
			string error = s.Pos >= 0 ? "Bạn đã ngồi vào bàn" : Array.IndexOf(SeatsOf(t.Game), pos) < 0 || t.Seats.Any(x => x.Pos == pos) ? "Vị trí này đã có người ngồi" : null;
			if (error != null) { s.A.Send(BemConstants.SERVICE_ERROR, Str(error)); return; }
			s.Pos = pos;
			Broadcast(t, BemConstants.SERVICE_POKER_BUYIN, JoinReply(t, s, new[] { s }));
		}

		Round NewRound(Table t)
		{
			string g = t.Game;
			if (g.Contains("tienlen") || g.Contains("sam")) return new TienlenRound();
			if (g.Contains("phom")) return new PhomRound();
			if (g == "bacay" || g == "bacaychuong") return new BacayRound();
			if (g.Contains("lieng")) return new LiengRound();
			if (g == "poker") return new PokerRound();
			if (g == "xito" || g == "catte") return g == "xito" ? new XitoRound() : (Round)new CatteRound();
			if (g == "bing" || g == "bingnew") return new MaubinhRound();
			return null;
		}
	}
}
