// Part of the game server stand-in: poker (hold'em): buy-in to a free seat, blinds (the table's and twice it), hole cards, four streets, one pot, showdown.
using System;
using System.Collections.Generic;
using System.Linq;
using bem.proto;

namespace StandIn
{
	/// <summary>Poker and xi to: bets come from the chips bought in; the pot is all that was put in.</summary>
	public abstract class ChipRound : TurnRound
	{
		protected readonly Dictionary<Seat, long> paid = new Dictionary<Seat, long>();
		protected long Pot { get { return paid.Values.Sum(); } }

		protected void Put(Seat s, long koin)
		{
			koin = Math.Min(koin, s.Chips);
			s.Chips -= koin;
			s.Bet += koin;
			paid[s] += koin;
		}
	}

	/// <summary>
	/// A hand. Turn payload (511): [next seat, last player's chips, last seat, last action (3 check, 4 call, 5 bet,
	/// 6 raise, 7 fold; 4..6 followed by that player's street total), the next player's choices
	/// (3 check / 4 call + total to match, 5 bet / 6 raise + min raise, 7 fold)].
	/// </summary>
	public class PokerRound : ChipRound
	{
		List<int> deck;
		readonly List<int> board = new List<int>();
		readonly HashSet<Seat> acted = new HashSet<Seat>();
		long minRaise;

		public override void Start()
		{
			Seat(true);
			deck = S.Cards();
			int dealer = Math.Max(0, P.FindIndex(s => s.Pos > T.Dealer));
			T.Dealer = P[dealer].Pos;
			Seat sb = P[P.Count == 2 ? dealer : (dealer + 1) % P.Count], bb = P[(P.IndexOf(sb) + 1) % P.Count];
			foreach (Seat s in P) { s.Hand = Take(deck, 2); paid[s] = 0; }
			Put(sb, T.Blind);
			Put(bb, T.Blind * 2);
			minRaise = T.Blind * 2;
			Turn = (P.IndexOf(bb) + 1) % P.Count;
			foreach (Seat s in T.Seats.Where(x => x.A.Conn != null)) {
				DealHoleCards d = new DealHoleCards { dealerPosition = T.Dealer, smallBlind = T.Blind, bigBlind = T.Blind * 2, smallBlindPos = sb.Pos };
				d.bigBlindPos.Add(bb.Pos);
				d.listUser.AddRange(P.Select(x => x.Pos));
				if (P.Contains(s)) d.cards.AddRange(s.Hand);
				d.turn.AddRange(new long[] { Cur.Pos, 0, -1, -1 }.Concat(Choices(Cur)));
				s.A.Conn.Send(BemConstants.SERVICE_POKER_DEAL, d);
			}
			BotTurn();
		}

		IEnumerable<long> Choices(Seat s)
		{
			long call = Top - s.Bet;
			return call > 0 ? new long[] { 4, Top, 6, minRaise, 7 } : new long[] { 3, Top > 0 ? 6 : 5, minRaise, 7 };
		}

		public override void Act(Seat s, int serviceId, Req r)
		{
			if (serviceId == BemConstants.POKER_PING_TOSTART) return;
			if (s != Cur) { Refuse(s, "Chưa đến lượt của bạn"); return; }
			long call = Top - s.Bet;
			if (serviceId == BemConstants.SERVICE_POKER_FOLD) Done(s, 7);
			else if (serviceId == BemConstants.SERVICE_POKER_CHECK && call == 0) Done(s, 3);
			else if (serviceId == BemConstants.SERVICE_POKER_CALL || serviceId == BemConstants.SERVICE_POKER_CHECK) { Put(s, call); Done(s, call == 0 ? 3 : 4); }
			else if (serviceId == BemConstants.SERVICE_POKER_BET || serviceId == BemConstants.SERVICE_POKER_RAISE) Raise(s, r.I(0));
		}

		/// <summary>Bet or raise to this street total (at least the last raise more, or all in).</summary>
		void Raise(Seat s, long total)
		{
			bool bet = Top == 0;
			total = Math.Min(s.Bet + s.Chips, Math.Max(total, Top + minRaise));
			minRaise = Math.Max(minRaise, total - Top);
			Put(s, total - s.Bet);
			acted.Clear();
			Done(s, bet ? 5 : 6);
		}

		void Done(Seat s, int code)
		{
			if (code == 7) s.Out = true;
			acted.Add(s);
			List<Seat> live = P.Where(x => !x.Out).ToList();
			List<Seat> toAct = live.Where(x => x.Chips > 0).ToList();
			bool streetOver = toAct.All(x => acted.Contains(x) && x.Bet == Top) || toAct.Count == 0 || toAct.Count == 1 && toAct[0].Bet >= Top && live.Count > 1 && acted.Contains(toAct[0]);
			List<long> last = new List<long> { s.Chips, s.Pos, code };
			if (code >= 4 && code <= 6) last.Add(s.Bet);
			if (live.Count == 1 || streetOver && (board.Count == 5 || toAct.Count <= 1)) {
				All(BemConstants.SERVICE_POKER_TURN, GameServer.V(-1, last)); // the last action, with no one next
				Finish(null);
				return;
			}
			if (streetOver) {
				CommonPokerProto street = new CommonPokerProto();
				street.aMoney.AddRange(PotMoves());
				List<int> cards = Take(deck, board.Count == 0 ? 3 : 1);
				street.aCard.AddRange(cards);
				board.AddRange(cards);
				foreach (Seat x in P) x.Bet = 0;
				acted.Clear();
				minRaise = T.Blind * 2;
				Turn = P.IndexOf(toAct.OrderBy(x => (x.Pos - T.Dealer + 99) % 100).First());
				All(BemConstants.SERVICE_POKER_TURN, GameServer.V(Cur.Pos, last, Choices(Cur)));
				All(BemConstants.SERVICE_POKER_DEAL_COMMON_CARDS, street);
			} else {
				Turn = P.IndexOf(After(s, x => x.Out || x.Chips == 0));
				All(BemConstants.SERVICE_POKER_TURN, GameServer.V(Cur.Pos, last, Choices(Cur)));
			}
			BotTurn();
		}

		/// <summary>[pots, pot total, (seat, pot index, koin) for each street bet].</summary>
		IEnumerable<long> PotMoves()
		{
			return new[] { 1, Pot }.Concat(P.Where(x => x.Bet > 0).SelectMany(x => new[] { x.Pos, 0, x.Bet }));
		}

		/// <summary>Raises once a street with three of a kind or better; calls with a pair or a small bet; else checks or folds.</summary>
		protected override void BotMove(Seat s)
		{
			long strength = Best(s.Hand.Concat(board).ToList());
			long call = Top - s.Bet;
			if (strength >= 3 * 759375L && Top < T.Blind * 4 && s.Chips > call + minRaise) Raise(s, Top + minRaise);
			else if (call == 0) Done(s, 3);
			else if (strength >= 759375L || call <= T.Blind * 2) { Put(s, call); Done(s, 4); }
			else Done(s, 7);
		}

		/// <summary>The strength of the best five of up to seven cards, and the cards left out of it.</summary>
		static long Best(List<int> cards) { List<int> unused; return Best(cards, out unused); }

		static long Best(List<int> cards, out List<int> unused)
		{
			unused = new List<int>();
			if (cards.Count <= 5) return MaubinhRound.Strength(cards);
			long best = -1;
			for (int a = 0; a < cards.Count; a++)
				for (int b = a + 1; b < cards.Count; b++) {
					long v = MaubinhRound.Strength(cards.Where((c, i) => i != a && i != b).ToList());
					if (v > best) { best = v; unused = new List<int> { cards[a], cards[b] }; }
				}
			return best;
		}

		public override void Left(Seat s) { if (!s.Out) { if (Cur == s) Done(s, 7); else s.Out = true; } }

		/// <summary>The rest of the board, the showdown, the pot to the best hand(s), each player's chips and balance (513).</summary>
		protected override void Finish(Seat w)
		{
			Over = true;
			List<Seat> live = P.Where(x => !x.Out).ToList();
			List<int> rest = deck.Take(live.Count > 1 ? 5 - board.Count : 0).ToList();
			board.AddRange(rest);
			long pot = Pot;
			long top = live.Max(x => Best(x.Hand.Concat(board).ToList()));
			List<Seat> winners = live.Count == 1 ? live : live.Where(x => Best(x.Hand.Concat(board).ToList()) == top).ToList();
			ListSmallPotProto res = new ListSmallPotProto();
			res.communityCard.AddRange(rest);
			if (live.Count > 1)
				foreach (Seat x in live) {
					List<int> unused;
					long best = Best(x.Hand.Concat(board).ToList(), out unused);
					res.aShowDown.AddRange(new[] { x.Pos, (int)(best / 759375L) }.Concat(x.Hand).Concat(unused));
				}
			res.aPotMoney.AddRange(PotMoves());
			SmallPotProto sp = new SmallPotProto { potMoney = pot, winnerMoney = pot / winners.Count, index = 0 };
			sp.aWinnerPosition.AddRange(winners.Select(x => x.Pos));
			res.aPots.Add(sp);
			foreach (Seat x in winners) x.Chips += pot / winners.Count;
			res.aUserMoney.Add(P.Count);
			foreach (Seat x in P) {
				long won = winners.Contains(x) ? pot / winners.Count - paid[x] : -paid[x];
				res.aUserMoney.AddRange(new[] { x.Pos, x.A.Balance, x.Chips, winners.Contains(x) ? 1 : 0, Math.Max(0, won) });
				S.LogRound(T, x.A, won);
			}
			foreach (Seat x in T.Seats) { x.Bet = 0; x.Playing = false; }
			T.Winner = winners[0].Name;
			All(BemConstants.SERVICE_POKER_END_GAME, res);
			S.PokerRebuy(T);
		}
	}

	public partial class GameServer
	{
		void RegisterPoker()
		{
			On(BemConstants.SERVICE_POKER_BUYIN, (c, r) => InTable(c, (t, s) => {
				if (t.Game == "bingnew") { BinhSit(t, s, (int)r.I(0)); return; }
				long koin = Math.Min(r.I(0), s.A.Balance);
				int seat = (int)r.I(1, s.Pos);
				string error = s.Chips > 0 ? "Bạn đã ngồi vào bàn" : koin < t.Blind * 10 ? "Cần mua vào ít nhất " + t.Blind * 10 + " Koin"
					: seat < 0 || seat >= t.Max || t.Seats.Any(x => x != s && x.Pos == seat) ? "Vị trí này đã có người ngồi" : null;
				if (error != null) { c.Send(BemConstants.SERVICE_ERROR, Str(error)); return; }
				s.Pos = seat;
				BuyIn(t, s, koin);
			}));
			// a player not in a round stands up (in mau binh chi at, to watch), the chips back in the balance; all get [name, host]
			On(BemConstants.SERVICE_POKER_STAND_UP, (c, r) => InTable(c, (t, s) => {
				if (t.Playing && s.Playing) { c.Send(BemConstants.SERVICE_ERROR, Str("Hãy đợi ván chơi kết thúc để đứng dậy")); return; }
				s.A.Balance += s.Chips;
				s.Chips = 0;
				SendBalance(s.A);
				Broadcast(t, BemConstants.SERVICE_POKER_STAND_UP, V(s.Name, t.HostName));
				if (t.Game == "bingnew") s.Pos = -1;
			}));
			On(BemConstants.POKER_PING_TOSTART, (c, r) => InTable(c, (t, s) => { if (CanDeal(t)) After(BotDelayMs, () => StartRound(t)); }));
		}

		void BuyIn(Table t, Seat s, long koin)
		{
			s.A.Balance -= koin;
			s.Chips += koin;
			Broadcast(t, BemConstants.SERVICE_POKER_BUYIN, PlayerOf(t, s));
			if (CanDeal(t)) After(BotDelayMs * 2, () => StartRound(t));
		}

		/// <summary>A hand can start when two can pay the blind and one of them is a person.</summary>
		internal static bool CanDeal(Table t) { return !t.Playing && t.Seats.Count(x => x.Chips >= t.Blind) >= 2 && t.Humans.Any(x => x.Chips >= t.Blind); }

		/// <summary>Bots buy in again when their chips run low (274).</summary>
		internal void PokerRebuy(Table t)
		{
			foreach (Seat b in t.Seats.Where(x => x.Bot && x.Chips < t.Blind * 4)) {
				long koin = Math.Min(b.A.Balance, t.Blind * 100);
				b.A.Balance -= koin;
				b.Chips += koin;
				Broadcast(t, BemConstants.SERVICE_POKER_RE_BUYIN, V(b.Pos, b.Chips));
			}
		}
	}
}
