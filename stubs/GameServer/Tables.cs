// Part of the game server stand-in: table lists, seats, join/leave, ready/start and the in-table settings.
using System;
using System.Collections.Generic;
using System.Linq;
using bem.proto;
using Action = System.Action;

namespace StandIn
{
	public class Seat
	{
		public Account A;
		public int Pos;
		public bool Ready, Playing, Out;
		public List<int> Hand = new List<int>();
		public long Bet, Chips;
		public string Name { get { return A.Name; } }
		public bool Bot { get { return A.Bot; } }
	}

	public class Table
	{
		public int Id;
		public string Game, Name, Pwd = "";
		public long Blind;
		public int Max, QuickSecs = 20, Dealer = -1;
		public bool Quick;
		public Account Host;
		public Round Round;
		public string Winner;
		public readonly List<Seat> Seats = new List<Seat>();
		public readonly List<long[]> Log = new List<long[]>();
		public readonly List<string> LogText = new List<string>();

		public bool Playing { get { return Round != null && !Round.Over; } }
		public Seat SeatOf(Account a) { return Seats.FirstOrDefault(s => s.A == a); }
		public Seat SeatOf(string name) { return Seats.FirstOrDefault(s => s.Name == name); }
		public string HostName { get { return Host != null ? Host.Name : ""; } }
		public IEnumerable<Seat> Humans { get { return Seats.Where(s => !s.Bot); } }
	}

	/// <summary>One round of a table's game; the table's in-game requests go to Act.</summary>
	public abstract class Round
	{
		public GameServer S;
		public Table T;
		public bool Over;
		public abstract void Start();
		public virtual void Act(Seat s, int serviceId, Req r) { }
		public virtual void Resume(Seat s) { }
		public virtual void Left(Seat s) { }
		public void All(int serviceId, object proto) { S.Broadcast(T, serviceId, proto); }
		public void Later(int ms, Action a) { S.After(ms, () => { if (!Over && T.Round == this) a(); }); }
		protected void Refuse(Seat s, string why) { s.A.Send(BemConstants.SERVICE_ERROR, GameServer.Str(why)); }

		/// <summary>The first n cards, taken off the deck.</summary>
		protected static List<int> Take(List<int> deck, int n)
		{
			List<int> l = deck.Take(n).ToList();
			deck.RemoveRange(0, n);
			return l;
		}

		/// <summary>A card's rank with the ace high (id / 4: 0 ace, 1..12 two to king).</summary>
		internal static int Rank(int card) { return card / 4 == 0 ? 13 : card / 4; }
	}

	public partial class GameServer
	{
		public static int BotDelayMs = 900;
		readonly Dictionary<int, Table> tables = new Dictionary<int, Table>();
		readonly Dictionary<string, List<Table>> tablesByGame = new Dictionary<string, List<Table>>();
		readonly Dictionary<Conn, string> gameOf = new Dictionary<Conn, string>();

		static readonly string[] soloGames = { "solotienlenmndc", "solotienlenmn", "solosam", "solophom", "sololieng" };
		static readonly string[] houseGames = { "xocdia", "baucua", "taixiu" };

		void RegisterTables()
		{
			On(BemConstants.SERVICE_GET_TABLE_PART_BY_PART, ListTables);
			On(BemConstants.SERVICE_LEAVE_ROOM, (c, r) => c.Send(BemConstants.SERVICE_LEAVE_ROOM));
			On(BemConstants.SERVICE_JOIN_RANDOM_TABLE, RandomTable);
			On(BemConstants.SERVICE_CREATE_TABLE, CreateTable);
			On(BemConstants.SERVICE_JOIN_TABLE, (c, r) => Join(c, Find(r.Ints.Count > 1 ? (int)r.I(1) : (int)r.I(0)), r.S(0)));
			On(BemConstants.SERVICE_LEAVE_TABLE, (c, r) => { if (c.Acc != null) Leave(c.Acc, false); });
			On(BemConstants.SERVICE_KICK, Kick);
			On(BemConstants.SERVICE_TOGGLE_READY, ToggleReady);
			On(BemConstants.SERVICE_START_GAME, (c, r) => InTable(c, (t, s) => { if (t.Host == s.A) StartRound(t); }));
			On(BemConstants.SERVICE_SET_BLIND, SetBlind);
			On(BemConstants.SERVICE_SET_NUM_PLAYER, (c, r) => InTable(c, (t, s) => HostSets(t, s, () => {
				t.Max = Math.Max(t.Seats.Count, Math.Min((int)r.I(0), SeatsOf(t.Game).Length));
				c.Send(BemConstants.SERVICE_SET_NUM_PLAYER, Str("Bàn đã đặt " + t.Max + " người chơi"));
			})));
			On(BemConstants.SERVICE_SET_TBL_PWD, (c, r) => InTable(c, (t, s) => HostSets(t, s, () => {
				t.Pwd = r.S(0);
				c.Send(BemConstants.SERVICE_SET_TBL_PWD, Str(t.Pwd == "" ? "Bàn đã bỏ mật khẩu" : "Bàn đã đặt mật khẩu"));
			})));
			On(BemConstants.SERVICE_SET_QUICK_PLAY, (c, r) => InTable(c, (t, s) => HostSets(t, s, () => {
				t.Quick = r.I(0) == 1;
				t.QuickSecs = t.Quick ? 10 : 20;
				Broadcast(t, BemConstants.SERVICE_SET_QUICK_PLAY, V(t.Quick, t.QuickSecs));
			})));
			On(BemConstants.SERVICE_SET_TABLE_NAME, (c, r) => InTable(c, (t, s) => HostSets(t, s, () => {
				t.Name = r.S(0, t.Name);
				Broadcast(t, BemConstants.SERVICE_SET_TABLE_NAME, V(t.Name));
			})));
			On(BemConstants.SERVICE_GET_LIST_TABLE_NAME, (c, r) => {
				List<Table> l = TablesOf(r.S(0, gameOf.ContainsKey(c) ? gameOf[c] : ""));
				c.Send(BemConstants.SERVICE_GET_LIST_TABLE_NAME, V(l.Select(t => t.Id), l.Select(t => t.Name)));
			});
			On(BemConstants.SERVICE_GAME_CHAT, (c, r) => InTable(c, (t, s) => Broadcast(t, BemConstants.SERVICE_GAME_CHAT, V(s.Name, r.S(0)))));
			On(BemConstants.SERVICE_INVITE_PLAYER, Invite);
			On(BemConstants.SERVICE_REQUEST_GAMB_PLAYER, (c, r) => InTable(c, (t, s) => {
				List<Account> free = Online.Where(a => a != c.Acc && TableOf(a) == null && Browses(a, t.Game)).Take(10).ToList();
				c.Send(BemConstants.SERVICE_REQUEST_GAMB_PLAYER, V(free.Select(a => new[] { a.Name, a.Screen }), free.Select(a => a.Balance)));
			}));
			On(BemConstants.SERVICE_RESUME_GAME, (c, r) => InTable(c, (t, s) => { if (t.Playing) t.Round.Resume(s); }));
			On(BemConstants.SERVICE_GET_HISTORY_DETAIL, (c, r) => InTable(c, (t, s) => c.Send(BemConstants.SERVICE_GET_HISTORY_DETAIL,
				V(t.Log.SelectMany(x => x), t.LogText.SelectMany(x => new[] { x, "" })))));
			foreach (int id in new[] { 55, 56, 57, 58, 61, 63, 72, 76, 78, 85, 86, 89, 98, 200, 197, 198, 199, 202, 206, 208, 500, 501, 506, 507, 508, 509, 510, 517, 518, 519 })
				if (!handlers.ContainsKey(id)) On(id, (c, r) => InTable(c, (t, s) => { if (t.Playing) t.Round.Act(s, id, r); }));
		}

		static int[] SeatsOf(string game)
		{
			if (Array.IndexOf(soloGames, game) >= 0) return new[] { 6, 0 };
			if (game == "bacaychuong" || game == "lieng9p" || game == "poker") return Enumerable.Range(0, 9).ToArray();
			if (game == "xito" || game == "catte") return Enumerable.Range(0, 5).ToArray();
			if (Array.IndexOf(houseGames, game) >= 0) return Enumerable.Range(0, 8).ToArray();
			return new[] { 6, 3, 0, 9 };
		}

		List<Table> TablesOf(string game)
		{
			List<Table> l;
			if (tablesByGame.TryGetValue(game, out l)) return l;
			l = tablesByGame[game] = new List<Table>();
			foreach (long[] range in blindRanges)
				for (int i = 2; i < range.Length; i++) AddTable(game, range[i]);
			return l;
		}

		Table AddTable(string game, long blind)
		{
			Table t = new Table { Id = tables.Count, Game = game, Blind = blind, Max = SeatsOf(game).Length };
			t.Name = game + " " + (t.Id + 1);
			tables[t.Id] = t;
			tablesByGame[game].Add(t);
			return t;
		}

		Table Find(int id) { Table t; return tables.TryGetValue(id, out t) ? t : null; }

		/// <summary>Online and on that game's table list (invitations stay within a game).</summary>
		bool Browses(Account a, string game) { string g; return a.Conn != null && gameOf.TryGetValue(a.Conn, out g) && g == game; }

		internal Table TableOf(Account a) { return a == null ? null : tables.Values.FirstOrDefault(t => t.SeatOf(a) != null); }

		internal void Broadcast(Table t, int serviceId, object proto)
		{
			foreach (Seat s in t.Humans.ToList()) s.A.Send(serviceId, proto);
		}

		void InTable(Conn c, Action<Table, Seat> a)
		{
			Table t = TableOf(c.Acc);
			if (t != null) a(t, t.SeatOf(c.Acc));
		}

		void HostSets(Table t, Seat s, Action a)
		{
			if (t.Host != s.A) s.A.Conn.Send(BemConstants.SERVICE_ERROR, Str("Chỉ chủ bàn mới được thay đổi"));
			else if (t.Playing) s.A.Conn.Send(BemConstants.SERVICE_ERROR, Str("Bàn đang chơi"));
			else a();
		}

		/// <summary>[gameCode] -> the names the hosts gave (3528), then the game's tables.</summary>
		void ListTables(Conn c, Req r)
		{
			string game = r.S(0);
			gameOf[c] = game;
			List<Table> named = TablesOf(game).Where(t => t.Name != t.Game + " " + (t.Id + 1)).ToList();
			if (named.Count > 0) c.Send(BemConstants.SERVICE_GET_LIST_TABLE_NAME, V(named.Select(t => t.Id), named.Select(t => t.Name)));
			ListGambTableResponse res = new ListGambTableResponse { gameCode = game, balance = c.Acc != null ? c.Acc.Balance : 0 };
			foreach (Table t in TablesOf(game))
				res.lstTable.Add(new GambTable { id = t.Id, blind = t.Blind, numPlayer = t.Seats.Count, maxPlayer = t.Max,
					isPlaying = t.Playing ? 1 : 0, isLocked = t.Pwd != "" ? 1 : 0, isQuick = t.Game == "xito" ? MinBlinds(t.Game) * 1000 + t.Max : t.Quick ? 1 : 0 }); // xi to: blinds to sit * 1000 + seats
			c.Send(BemConstants.SERVICE_GET_TABLE_PART_BY_PART, res);
		}

		/// <summary>The fullest open table the player can afford, else an empty one.</summary>
		void RandomTable(Conn c, Req r)
		{
			if (Me(c) == null) return;
			string game;
			if (!gameOf.TryGetValue(c, out game)) { c.Send(BemConstants.SERVICE_ERROR, Str("Hãy chọn trò chơi")); return; }
			Table t = TablesOf(game).Where(x => x.Pwd == "" && x.Seats.Count < x.Max && x.Blind * 10 <= c.Acc.Balance)
				.OrderByDescending(x => x.Humans.Count()).ThenByDescending(x => x.Blind).FirstOrDefault();
			if (t == null) c.Send(BemConstants.SERVICE_ERROR, Str("Không có bàn phù hợp"));
			else c.Send(BemConstants.SERVICE_GET_RANDOM_TABLE, Int(t.Id));
		}

		/// <summary>[maxPlayer, blind], [gameCode, password, name]: a new table, joined at once.</summary>
		void CreateTable(Conn c, Req r)
		{
			if (Me(c) == null) return;
			string game = r.S(0, gameOf.ContainsKey(c) ? gameOf[c] : "");
			TablesOf(game);
			Table t = AddTable(game, Math.Max(1, r.I(1)));
			t.Pwd = r.S(1);
			t.Max = Math.Max(2, Math.Min((int)r.I(0, 4), SeatsOf(game).Length));
			if (r.S(2).Trim() != "") t.Name = r.S(2).Trim();
			Join(c, t, t.Pwd);
		}

		void Join(Conn c, Table t, string pwd)
		{
			if (Me(c) == null) return;
			Account a = c.Acc;
			string error = t == null ? "Bàn không tồn tại"
				: t.SeatOf(a) != null ? null
				: t.Pwd != "" && t.Pwd != pwd ? "Sai mật khẩu bàn"
				: t.Seats.Count >= t.Max ? "Bàn đã đủ người"
				: a.Balance < t.Blind * MinBlinds(t.Game) ? "Bạn không đủ Koin để vào bàn này" : null;
			if (error != null) { c.Send(BemConstants.SERVICE_ERROR, Str(error)); return; }
			Table old = TableOf(a);
			if (old != null && old != t) Leave(a, false);
			if (t.SeatOf(a) == null) { BotsFirst(t); Sit(t, a); }
			else c.Send(BemConstants.SERVICE_JOIN_TABLE, JoinReply(t, t.SeatOf(a), t.Seats));
			if (Array.IndexOf(houseGames, t.Game) < 0) After(BotDelayMs, () => FillBots(t));
			else StartHouse(t);
		}

		/// <summary>A login with a kept seat gets its table (51) instead of the login answer; the client resumes the round.</summary>
		internal bool Rejoin(Conn c, Account a)
		{
			Table t = TableOf(a);
			if (t != null) c.Send(BemConstants.SERVICE_JOIN_TABLE, JoinReply(t, t.SeatOf(a), t.Seats));
			return t != null;
		}

		static int MinBlinds(string game) { return Array.IndexOf(houseGames, game) >= 0 ? 1 : 5; }

		void Sit(Table t, Account a)
		{
			int pos = SeatsOf(t.Game).Take(t.Max).First(p => t.Seats.All(s => s.Pos != p));
			Seat seat = new Seat { A = a, Pos = pos, Ready = a.Bot };
			t.Seats.Add(seat);
			if (t.Game == "xito") XitoSit(t, seat);
			if (t.Game != "xocdia" && (t.Host == null || t.SeatOf(t.Host) == null || (t.Host.Bot && !a.Bot && !t.Game.StartsWith("bacay")))) t.Host = a;
			foreach (Seat s in t.Humans.ToList()) s.A.Send(BemConstants.SERVICE_JOIN_TABLE, JoinReply(t, s, s == seat ? t.Seats : new List<Seat> { seat }));
		}

		/// <summary>Bots sit while a human is alone; they leave when no human is left.</summary>
		void FillBots(Table t)
		{
			int want = t.Game == "poker" || t.Game == "xito" ? 3 : Math.Min(t.Max, 3);
			foreach (Account b in FreeBots(t)) {
				if (t.Seats.Count >= want || !t.Humans.Any() || t.Playing) break;
				Sit(t, b);
				if (t.Game == "poker") BuyIn(t, t.SeatOf(b), Math.Min(b.Balance, t.Blind * 100));
			}
			if (t.Host != null && t.Host.Bot && !BuysIn(t.Game)) After(BotDelayMs, () => { if (t.Humans.All(s => s.Ready) && !t.Playing) StartRound(t); });
		}

		/// <summary>Bots at no table who can sit at this one.</summary>
		List<Account> FreeBots(Table t) { return accounts.Values.Where(x => x.Bot && TableOf(x) == null && x.Balance >= t.Blind * 5).ToList(); }

		JoinTableResponse JoinReply(Table t, Seat to, IEnumerable<Seat> seats)
		{
			JoinTableResponse res = new JoinTableResponse { blind = t.Blind, tableName = t.Name, turn = t.Game, roomId = 0,
				maxTo = t.Max, speedType = to.Pos, chickenKoin = Jackpot(t.Game), olpCurrentQuestionNumber = t.SeatOf(t.Host)?.Pos ?? 0 };
			if (t.Game == "bacay") res.maxTo = t.Blind * 10;
			if (t.Game == "bacaychuong") { res.maxTo = t.Blind * 10; res.chickenKoin = t.Blind * 5; res.olpTotalQuestion = 0; res.speedType = 1530; }
			if (t.Game == "lieng" || t.Game == "sololieng" || t.Game == "lieng9p") res.speedType = 10; // the most a raise may add, in blinds
			if (t.Game == "catte" || t.Game == "xocdia" || t.Game == "baucua" || t.Game == "taixiu") res.speedType = t.Game == "catte" ? t.QuickSecs : HouseRound.Times(t.Game);
			if (t.Game == "bingnew") res.maxTo = 10;
			foreach (Seat s in seats) if (!BuysIn(t.Game) || s.Chips > 0 || s.Playing) res.lstPlayer.Add(PlayerOf(t, s));
			return res;
		}

		internal GambPlayer PlayerOf(Table t, Seat s)
		{
			GambPlayer p = new GambPlayer { id = s.A.Id, username = s.Name, screenName = s.A.Screen, seatPosition = s.Pos, balance = s.A.Balance,
				isHost = t.Host == s.A ? 1 : 0, isReady = s.Ready ? 1 : 0, isPlaying = s.Playing ? 1 : 0, gender = s.A.Gender,
				imgAvatar = s.A.Avatar, level = s.A.Level, quiter = s.A.Vip, blind = s.Bet, pokerMoney = s.Chips, pokerPotMoney = s.Bet, tlNumCardLeft = s.Hand.Count };
			if (t.Game == "catte") p.phomLstPlayCard.Add(-1);
			return p;
		}

		void ToggleReady(Conn c, Req r)
		{
			InTable(c, (t, s) => {
				if (t.Playing) return;
				s.Ready = !s.Ready;
				Broadcast(t, BemConstants.SERVICE_TOGGLE_READY, V(t.Seats.Select(x => x.Ready), t.Seats.Select(x => x.Name)));
				if (t.Host.Bot && t.Humans.All(x => x.Ready)) After(BotDelayMs, () => { if (!t.Playing) StartRound(t); });
			});
		}

		void SetBlind(Conn c, Req r)
		{
			InTable(c, (t, s) => {
				if (t.Game == "bacay" || t.Game == "bacaychuong") {
					if (t.Playing && t.Round is BacayRound) ((BacayRound)t.Round).SetBet(s, r.I(0));
					else if (t.Game == "bacay") { s.Bet = Math.Max(t.Blind, Math.Min(r.I(0), t.Blind * 10)); Broadcast(t, BemConstants.SERVICE_SET_BLIND, V(s.Bet, s.Name)); }
					return;
				}
				HostSets(t, s, () => {
				long blind = Math.Max(1, r.I(0));
				if (t.Seats.Any(x => x.A.Balance < blind * MinBlinds(t.Game))) { c.Send(BemConstants.SERVICE_ERROR, Str("Có người chơi không đủ Koin cho mức cược này")); return; }
				t.Blind = blind;
				Broadcast(t, BemConstants.SERVICE_SET_BLIND, t.Game.Contains("lieng") ? V(s.Pos, blind) : V(blind, s.Name));
				});
			});
		}

		void Kick(Conn c, Req r)
		{
			InTable(c, (t, s) => HostSets(t, s, () => {
				Seat k = t.SeatOf(r.S(0));
				if (k != null && k != s) Leave(k.A, true);
			}));
		}

		void Invite(Conn c, Req r)
		{
			InTable(c, (t, s) => {
				Account to = Find(r.S(0));
				if (to == null || !Browses(to, t.Game)) c.Send(BemConstants.SERVICE_ERROR, Str("Người chơi không ở sảnh " + RallatorUtil.GetGameTitleFromCode(t.Game)));
				else to.Conn.Send(BemConstants.SERVICE_INVITE_RECEIVED, V(t.Id, t.Blind, to.Name, s.A.Screen, t.Game, t.Pwd));
			});
		}

		/// <summary>Gone from the server; a card round in play keeps the seat until it ends (the player may log in and resume).</summary>
		void LeaveAll(Account a)
		{
			Table t = TableOf(a);
			if (t != null && !(t.Playing && t.SeatOf(a).Playing && Array.IndexOf(houseGames, t.Game) < 0 && !BuysIn(t.Game))) Leave(a, false);
			TxLeave(a);
		}

		/// <summary>Leaver out; the host passes on; bots go when no human is left.</summary>
		void Leave(Account a, bool kicked)
		{
			Table t = TableOf(a);
			if (t == null) return;
			Seat s = t.SeatOf(a);
			if (t.Playing && s.Playing) t.Round.Left(s);
			a.Balance += s.Chips;
			s.Chips = 0;
			int oldHost = t.SeatOf(t.Host)?.Pos ?? -1;
			t.Seats.Remove(s);
			if (t.Host == a) t.Host = t.Game == "xocdia" ? null : (t.Humans.FirstOrDefault() ?? t.Seats.FirstOrDefault())?.A;
			string turn = t.Playing ? t.Round is TurnRound ? ((TurnRound)t.Round).TurnName : "" : "";
			int hostPos = t.SeatOf(t.Host)?.Pos ?? -1;
			int x = t.Game == "bacaychuong" ? oldHost : t.Game.Contains("tienlen") || t.Game.Contains("sam") ? 0 : s.Pos;
			CommonVectorValue msg = V(kicked, x, hostPos, a.Name, t.HostName, turn);
			a.Send(BemConstants.SERVICE_LEAVE_TABLE, msg);
			Broadcast(t, BemConstants.SERVICE_LEAVE_TABLE, msg);
			if (!t.Humans.Any()) {
				if (t.Round != null) t.Round.Over = true;
				t.Round = null;
				t.Seats.Clear();
				t.Host = null;
			}
		}

		void StartRound(Table t)
		{
			if (t.Playing) return;
			List<Seat> players = t.Seats.Where(s => BuysIn(t.Game) ? s.Chips >= t.Blind : s.A.Balance >= t.Blind).ToList();
			if (players.Count < 2 && Array.IndexOf(houseGames, t.Game) < 0) {
				t.SeatOf(t.Host)?.A.Send(BemConstants.SERVICE_ERROR, Str("Cần ít nhất 2 người chơi"));
				return;
			}
			Round round = NewRound(t);
			if (round == null) { Broadcast(t, BemConstants.SERVICE_ERROR, Str("Trò chơi này chưa có ở máy chủ")); return; }
			foreach (Seat s in t.Seats) { s.Playing = players.Contains(s); s.Ready = s.Bot; s.Hand.Clear(); s.Bet = t.Game == "bacay" ? s.Bet : 0; s.Out = false; }
			round.S = this;
			round.T = t;
			t.Round = round;
			round.Start();
		}

		/// <summary>Ends a round: balances move, the result goes out (62), the table waits for the next.</summary>
		internal void Settle(Table t, IEnumerable<GambPlayerResult> results, string host = null)
		{
			GambResultResponse res = new GambResultResponse { hostPlayer = host ?? t.HostName };
			GambPlayerResult top = null;
			foreach (GambPlayerResult r in results) {
				if (top == null || r.money > top.money) top = r;
				Account a = Find(r.username);
				a.Balance = Math.Max(0, a.Balance + r.money);
				if (r.money > 0) a.Win++; else if (r.money < 0) a.Lose++;
				r.balance = a.Balance;
				res.lstResult.Add(r);
				LogRound(t, a, r.money);
			}
			t.Winner = top != null ? top.username : null;
			AddJackpot(t.Game, t.Blind / 10);
			if (t.Round != null) t.Round.Over = true;
			Broadcast(t, BemConstants.SERVICE_TINH_DIEM, res);
			foreach (Seat s in t.Seats) s.Playing = false;
			foreach (Seat s in t.Humans.Where(x => x.A.Conn == null).ToList()) Leave(s.A, false);
			foreach (Seat s in t.Seats.Where(x => x.Bot && x.A.Balance < t.Blind * 5).ToList()) Leave(s.A, false);
			if (t.Host != null && t.Host.Bot && t.Humans.Any()) After(BotDelayMs * 5, () => { if (!t.Playing && t.Humans.All(s => s.Ready)) StartRound(t); });
		}

		/// <summary>A player's round in their record of the game (unless it moved no koin), and in the table's history (their own, not a bot's).</summary>
		internal void LogRound(Table t, Account a, long won)
		{
			if (won != 0) { GameRecord g = Entry(a.Records, t.Game); g.Played++; g.Won += won > 0 ? 1 : 0; }
			if (a.Bot) return;
			t.Log.Insert(0, new long[] { a.Id, t.Log.Count + 1, Now(), t.Id, won, a.Balance });
			t.LogText.Insert(0, t.Game + ": " + (won >= 0 ? "thắng" : "thua"));
		}

		internal static long Now() { return DateTimeOffset.Now.ToUnixTimeMilliseconds(); }
	}
}
