// Part of the game server stand-in: xi to (ante, a card shown by choice, three more streets of betting) and cat te (six tricks).
using System;
using System.Collections.Generic;
using System.Linq;
using bem.proto;

namespace StandIn
{
	/// <summary>
	/// Xi to with the chips bought in. Deal (504): bigBlindPos = (seat, ante, chips)* then the pot. Each player picks one of
	/// two cards to show (518, all shown at once); a street (55) is [seat, card]*; a turn (511) is [seat, 0 check / 1 call, min raise, max raise];
	/// check 506 [seat], call 507 / raise 508 [seat, chips, pot, koin put in], fold 510 [seat, chips]; the result is 62.
	/// </summary>
	public class XitoRound : ChipRound
	{
		List<int> deck;
		readonly Dictionary<Seat, List<int>> shown = new Dictionary<Seat, List<int>>();
		readonly HashSet<Seat> acted = new HashSet<Seat>();
		bool betting;
		IEnumerable<Seat> Live { get { return P.Where(x => !x.Out); } }

		public override void Start()
		{
			Seat(true);
			deck = S.Cards();
			foreach (Seat s in P) { s.Hand = Take(deck, 2); shown[s] = new List<int>(); paid[s] = 0; Put(s, T.Blind); }
			foreach (Seat s in P) {
				if (s.A.Conn != null) {
					DealHoleCards d = new DealHoleCards { dealerPosition = P[0].Pos, smallBlind = T.Blind, bigBlind = T.Blind };
					d.bigBlindPos.AddRange(P.SelectMany(x => new[] { x.Pos, paid[x], x.Chips }).Concat(new[] { Pot }));
					d.listUser.AddRange(P.Select(x => x.Pos));
					d.cards.AddRange(s.Hand);
					s.A.Conn.Send(BemConstants.SERVICE_POKER_DEAL, d);
				}
				if (s.Bot) { Seat bot = s; Later(GameServer.BotDelayMs, () => Choose(bot, bot.Hand.OrderBy(Rank).Last())); }
			}
			Later(8000, () => { foreach (Seat s in Live.Where(x => shown[x].Count == 0).ToList()) Choose(s, s.Hand[0]); });
		}

		void Choose(Seat s, int card)
		{
			if (betting || s.Out || shown[s].Count > 0 || !s.Hand.Contains(card)) return;
			shown[s].Add(card);
			Shown();
		}

		void Shown()
		{
			if (!Live.All(x => shown[x].Count > 0)) return;
			foreach (Seat x in Live) All(BemConstants.SERVICE_XITO_CHOOSE_CARD, GameServer.V(x.Pos, shown[x][0]));
			Street();
		}

		public override void Act(Seat s, int serviceId, Req r)
		{
			if (!P.Contains(s)) return;
			if (serviceId == BemConstants.SERVICE_XITO_CHOOSE_CARD) { Choose(s, (int)r.I(0, -1)); return; }
			if (serviceId == BemConstants.SERVICE_XITO_UPDATE_STATE) {
				s.A.Conn.Send(serviceId, GameServer.V(Live.Select(x => new long[] { x.Pos }.Concat(shown[x].Select(c => (long)c)).Concat(new long[] { -1 }))));
				return;
			}
			if (!betting || s != Cur) { Refuse(s, "Chưa đến lượt của bạn"); return; }
			long call = Top - s.Bet;
			if (serviceId == BemConstants.SERVICE_POKER_FOLD) Fold(s);
			else if (serviceId == BemConstants.SERVICE_POKER_CHECK && call > 0) Refuse(s, "Hãy theo hoặc úp bỏ");
			else if (serviceId == BemConstants.SERVICE_POKER_CHECK) { acted.Add(s); All(serviceId, GameServer.V(s.Pos)); Next(s); }
			else if (serviceId == BemConstants.SERVICE_POKER_CALL) Raise(s, 0);
			else if (serviceId == BemConstants.SERVICE_POKER_BET || serviceId == BemConstants.SERVICE_POKER_RAISE) Raise(s, Math.Max(1, r.I(0)));
		}

		/// <summary>Puts in the call and koin more (at least the blind, at most all the chips); koin 0 is a call.</summary>
		void Raise(Seat s, long koin)
		{
			long call = Math.Min(Top - s.Bet, s.Chips);
			if (koin > 0) koin = Math.Min(s.Chips - call, Math.Max(koin, T.Blind));
			Put(s, call + koin);
			if (koin > 0) acted.Clear();
			acted.Add(s);
			All(koin > 0 ? BemConstants.SERVICE_POKER_BET : BemConstants.SERVICE_POKER_CALL, GameServer.V(s.Pos, s.Chips, Pot, call + koin));
			Next(s);
		}

		void Fold(Seat s)
		{
			s.Out = true;
			All(BemConstants.SERVICE_POKER_FOLD, GameServer.V(s.Pos, s.Chips));
			Next(s);
		}

		void Next(Seat s)
		{
			List<Seat> live = Live.ToList(), toAct = live.Where(x => x.Chips > 0).ToList();
			if (live.Count == 1) { Finish(live[0]); return; }
			if (toAct.All(x => x.Bet == Top && (acted.Contains(x) || toAct.Count == 1))) { Street(); return; }
			Turn = P.IndexOf(After(s, x => x.Out || x.Chips == 0));
			Ask();
		}

		/// <summary>The next card face up to everyone still in (none after the choice), then a betting round; after five cards, the showdown.</summary>
		void Street()
		{
			List<Seat> live = Live.ToList();
			if (live.Count(x => x.Chips > 0) < 2 || shown[live[0]].Count == 4) {
				while (shown[live[0]].Count < 4) foreach (Seat x in live) { int c = Take(deck, 1)[0]; x.Hand.Add(c); shown[x].Add(c); }
				Finish(null);
				return;
			}
			if (betting) {
				List<long> cards = new List<long>();
				foreach (Seat x in live) { int c = Take(deck, 1)[0]; x.Hand.Add(c); shown[x].Add(c); cards.Add(x.Pos); cards.Add(c); }
				All(BemConstants.SERVICE_PHOM_DRAW_CARD, GameServer.V(cards));
			}
			betting = true;
			acted.Clear();
			foreach (Seat x in P) x.Bet = 0;
			Turn = P.IndexOf(live.Where(x => x.Chips > 0).OrderByDescending(x => MaubinhRound.Strength(shown[x])).First());
			Ask();
		}

		void Ask()
		{
			long call = Top - Cur.Bet, max = Math.Max(0, Cur.Chips - call);
			All(BemConstants.SERVICE_POKER_TURN, GameServer.V(Cur.Pos, call > 0 ? 1 : 0, Math.Min(T.Blind, max), max));
			BotTurn();
		}

		/// <summary>Raises once a street with a pair or better showing in its cards; calls up to two blinds; else checks or folds.</summary>
		protected override void BotMove(Seat s)
		{
			long call = Top - s.Bet;
			bool pair = s.Hand.GroupBy(Rank).Any(g => g.Count() > 1);
			if (pair && Top < T.Blind * 2 && s.Chips > call + T.Blind) Raise(s, T.Blind);
			else if (call == 0) { acted.Add(s); All(BemConstants.SERVICE_POKER_CHECK, GameServer.V(s.Pos)); Next(s); }
			else if (pair || call <= T.Blind * 2) Raise(s, 0);
			else Fold(s);
		}

		public override void Left(Seat s)
		{
			if (s.Out) return;
			if (betting && Cur == s) { Fold(s); return; }
			s.Out = true;
			if (Live.Count() == 1) Finish(Live.First());
			else if (!betting) Shown();
		}

		/// <summary>The best five (or the last one in) takes the pot: per player the koin won, chips, cards, seat (tlThoi) and balance (position).</summary>
		protected override void Finish(Seat w)
		{
			Over = true;
			List<Seat> live = Live.ToList();
			long top = live.Max(x => MaubinhRound.Strength(x.Hand));
			List<Seat> winners = w != null ? new List<Seat> { w } : live.Where(x => MaubinhRound.Strength(x.Hand) == top).ToList();
			long pot = Pot;
			GambResultResponse res = new GambResultResponse { hostPlayer = T.HostName };
			foreach (Seat x in P) {
				long share = winners.Contains(x) ? pot / winners.Count : 0, won = share - paid[x];
				x.Chips += share;
				if (won > 0) x.A.Win++; else if (won < 0) x.A.Lose++;
				List<int> cards = w == null && !x.Out ? x.Hand.Except(shown[x]).Concat(shown[x]).ToList() : shown[x];
				res.lstResult.Add(new GambPlayerResult { username = x.Name, money = won, balance = x.Chips, lstCardId = cards, tlThoi = x.Pos, position = x.A.Balance, bigWinner = winners.Contains(x) ? 1 : 0 });
				S.LogRound(T, x.A, won);
			}
			foreach (Seat x in T.Seats) { x.Bet = 0; x.Playing = false; }
			T.Winner = winners[0].Name;
			All(BemConstants.SERVICE_TINH_DIEM, res);
			S.PokerRebuy(T);
			S.NextHand(T);
		}
	}

	/// <summary>
	/// Cat te: six cards each. In tricks 1-4 a player plays (57) a higher card of the led suit or discards one face down (61);
	/// the best card takes the trick (243). Who took none after four is out (245); the others each show a card (244):
	/// the best of the leader's suit leads the last card, whose best of suit wins. Losers pay a blind (two when out).
	/// </summary>
	public class CatteRound : TurnRound
	{
		readonly Dictionary<Seat, int> wins = new Dictionary<Seat, int>(), chung = new Dictionary<Seat, int>();
		readonly HashSet<Seat> played = new HashSet<Seat>();
		int trick = 1, top = -1;
		Seat topBy, lead;
		long penalty;

		public override void Start()
		{
			Seat(true);
			List<int> deck = S.Cards();
			foreach (Seat s in P) { s.Hand = Take(deck, 6); wins[s] = 0; }
			Turn = Math.Max(0, P.FindIndex(s => s.Name == T.Winner));
			foreach (Seat s in P) s.A.Send(BemConstants.SERVICE_START_GAME, GameServer.V(Cur.Pos, s.Hand));
			BotTurn();
		}

		static bool Beats(int card, int over) { return over < 0 || card % 4 == over % 4 && Rank(card) > Rank(over); }

		public override void Act(Seat s, int serviceId, Req r)
		{
			int card = (int)r.I(0, -1);
			if (s != Cur) Refuse(s, "Chưa đến lượt của bạn");
			else if (!s.Hand.Contains(card)) Refuse(s, "Bài không hợp lệ");
			else if (trick > 4) Chung(s, card);
			else if (serviceId == BemConstants.SERVICE_DROP_CARD && !Beats(card, top)) Refuse(s, "Quân bài không chặn được, hãy thiệp bài");
			else if (serviceId == BemConstants.SERVICE_PHOM_GUI && top < 0) Refuse(s, "Bạn phải đánh một quân bài");
			else Play(s, card, serviceId == BemConstants.SERVICE_DROP_CARD);
		}

		/// <summary>Plays (the card goes to the board, the card it beat back to its owner) or discards; the trick ends when all in have played.</summary>
		void Play(Seat s, int card, bool danh)
		{
			s.Hand.Remove(card);
			played.Add(s);
			int beaten = top;
			Seat beatenBy = topBy;
			if (danh) { top = card; topBy = s; }
			bool over = P.Where(x => !x.Out).All(played.Contains);
			Seat next = over ? topBy : After(s, x => x.Out);
			if (danh) All(BemConstants.SERVICE_DROP_CARD, GameServer.V(next.Pos, s.Pos, card, beatenBy != null ? beatenBy.Pos : -1, beaten));
			else All(BemConstants.SERVICE_PHOM_GUI, GameServer.V(next.Pos, s.Pos, card));
			Turn = P.IndexOf(next);
			if (over) EndTrick(); else BotTurn();
		}

		void EndTrick()
		{
			wins[topBy]++;
			lead = topBy;
			All(BemConstants.SERVICE_CHAN_DUOI_BAI, GameServer.V(topBy.Pos, top, trick));
			trick++;
			top = -1;
			topBy = null;
			played.Clear();
			if (trick == 5) {
				List<Seat> dead = P.Where(x => !x.Out && wins[x] == 0).ToList();
				foreach (Seat x in dead) x.Out = true;
				if (dead.Count > 0) All(BemConstants.SERVICE_CATTE_TUNG, GameServer.V(dead.Select(x => x.Pos)));
				if (P.Count(x => !x.Out) == 1) { Finish(P.First(x => !x.Out)); return; }
			}
			BotTurn();
		}

		/// <summary>Shows one of the last two cards; the other stays face down until the result.</summary>
		void Chung(Seat s, int card)
		{
			chung[s] = card;
			s.Hand.Remove(card);
			bool all = P.Where(x => !x.Out).All(chung.ContainsKey);
			Seat next = all ? s : After(s, x => x.Out || chung.ContainsKey(x));
			All(BemConstants.SERVICE_CATTE_CHUNG, GameServer.V(next.Pos, s.Pos, card, -1));
			Turn = P.IndexOf(next);
			if (all) Finish(null); else BotTurn();
		}

		/// <summary>Leads with its highest card, beats with its lowest card that can, else discards its lowest.</summary>
		protected override void BotMove(Seat s)
		{
			List<int> byRank = s.Hand.OrderBy(Rank).ToList();
			if (trick > 4) Chung(s, byRank.Last());
			else if (top < 0) Play(s, byRank.Last(), true);
			else if (byRank.Any(c => Beats(c, top))) Play(s, byRank.First(c => Beats(c, top)), true);
			else Play(s, byRank[0], false);
		}

		/// <summary>A leaver pays two blinds to the winner and is out; the turn passes on.</summary>
		public override void Left(Seat s)
		{
			if (s.Out) return;
			long pay = Math.Min(s.A.Balance, T.Blind * 2);
			s.A.Balance -= pay;
			penalty += pay;
			s.Out = true;
			List<Seat> live = P.Where(x => !x.Out).ToList();
			if (live.Count == 1) { Finish(live[0]); return; }
			if (Cur != s) return;
			if (trick > 4 && live.All(chung.ContainsKey)) Finish(null);
			else if (trick <= 4 && live.All(played.Contains)) { Turn = P.IndexOf(topBy != null && !topBy.Out ? topBy : live[0]); EndTrick(); }
			else { Turn = P.IndexOf(After(s, x => x.Out || (trick > 4 ? chung.ContainsKey(x) : played.Contains(x)))); BotTurn(); }
		}

		/// <summary>The winner (the last one in, or the last card's best) takes a blind from each other player, two from those out.</summary>
		protected override void Finish(Seat w)
		{
			List<Seat> live = P.Where(x => !x.Out).ToList();
			if (w == null) {
				Seat fifth = Best(live, chung[lead != null && !lead.Out ? lead : live[0]], x => chung[x]);
				w = Best(live, fifth.Hand[0], x => x.Hand[0]);
			}
			List<GambPlayerResult> res = new List<GambPlayerResult>();
			long won = penalty;
			foreach (Seat x in P.Where(x => x != w && T.Seats.Contains(x))) {
				long pay = Math.Min(x.A.Balance, T.Blind * (x.Out ? 2 : 1));
				won += pay;
				res.Add(new GambPlayerResult { username = x.Name, money = -pay, lstCardId = Cards(x), bigWinner = -1 });
			}
			res.Insert(0, new GambPlayerResult { username = w.Name, money = won, lstCardId = Cards(w), bigWinner = live.Count == 1 && P.Count > 1 ? 0 : -1 });
			S.Settle(T, res);
		}

		List<int> Cards(Seat x) { return chung.ContainsKey(x) ? new[] { chung[x] }.Concat(x.Hand).ToList() : x.Hand.Count > 0 ? x.Hand.ToList() : new List<int> { -1 }; }

		static Seat Best(List<Seat> live, int led, Func<Seat, int> card)
		{
			return live.Where(x => card(x) % 4 == led % 4).OrderByDescending(x => Rank(card(x))).First();
		}
	}

	public partial class GameServer
	{
		/// <summary>Poker and xi to play with chips bought in (500); who has none only watches.</summary>
		internal static bool BuysIn(string game) { return game == "poker" || game == "xito"; }

		/// <summary>Xi to seats whoever joins with the most the table list shows, blinds to sit times seats (capped at the balance).</summary>
		internal void XitoSit(Table t, Seat s)
		{
			long koin = Math.Min(s.A.Balance, t.Blind * MinBlinds(t.Game) * t.Max);
			s.A.Balance -= koin;
			s.Chips += koin;
			NextHand(t);
		}

		/// <summary>The next xi to hand starts by itself when it can.</summary>
		internal void NextHand(Table t) { After(BotDelayMs * 6, () => { if (CanDeal(t)) StartRound(t); }); }
	}
}
