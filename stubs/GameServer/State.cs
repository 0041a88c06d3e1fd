// Part of the game server stand-in: the in-memory accounts and what each one holds.
using System;
using System.Collections.Generic;
using System.Linq;
using bem.proto;

namespace StandIn
{
	public class Account
	{
		public int Id;
		public string Name, Pass, Screen, Device, FbId, Phone = "", Avatar = "", Pwd2 = "";
		public long Balance, Safe, TxBalance;
		public int Gender, Level = 1, Vip, Win, Lose; // gender 0: not chosen yet, the lobby asks
		public bool Bot, BlockMsg, Quick;
		public Conn Conn;
		public readonly HashSet<string> Friends = new HashSet<string>();
		/// <summary>The Facebook ids the invite mission has paid for.</summary>
		public readonly HashSet<string> Invited = new HashSet<string>();
		public readonly List<Message> Inbox = new List<Message>();
		public readonly List<Message> Transfers = new List<Message>();
		/// <summary>By game code: the rounds settled there.</summary>
		public readonly Dictionary<string, GameRecord> Records = new Dictionary<string, GameRecord>();

		public User ToUser()
		{
			return new User { id = Id, username = Name, screenName = Screen, balance = Balance, gender = Gender,
				imgAvatar = Avatar, level = Level, god = Vip, mobile = Phone, winMatch = Win, looseMatch = Lose,
				online = Conn != null || Bot ? 1 : 0, status = Vip };
		}

		/// <summary>Sends when the player is connected.</summary>
		public void Send(int serviceId, object proto = null) { if (Conn != null) Conn.Send(serviceId, proto); }
	}

	/// <summary>An account's rounds in one game; a level for every ten points, one a round played, five a round won.</summary>
	public class GameRecord
	{
		public int Played, Won;
		public int Level { get { return 1 + (Played + Won * 4) / 10; } }
	}

	public partial class GameServer
	{
		public const long StartBalance = 500000;
		readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
		int nextId = 1, nextMsgId = 1;

		internal Account NewAccount(string name, string pass, long balance)
		{
			Account a = new Account { Id = nextId++, Name = name, Pass = pass, Screen = name, Balance = balance };
			accounts[name] = a;
			return a;
		}

		public Account Find(string name)
		{
			Account a;
			return name != null && accounts.TryGetValue(name, out a) ? a : null;
		}

		internal IEnumerable<Account> Online { get { return accounts.Values.Where(a => a.Conn != null); } }

		/// <summary>A few bot players, so that tables can fill and top lists have people in them.</summary>
		void SeedState()
		{
			string[] names = { "bot_an", "bot_binh", "bot_cuong", "bot_dung", "bot_giang", "bot_hoa", "bot_khanh", "bot_lan" };
			foreach (string n in names) {
				Account b = NewAccount(n, null, 100000 + rnd.Next(1, 5000) * 1000L);
				b.Bot = true;
				b.Screen = char.ToUpper(n[4]) + n.Substring(5);
				b.Gender = 1 + rnd.Next(2);
				b.Level = 1 + rnd.Next(20);
				b.Vip = rnd.Next(6);
			}
		}

		internal void AddMessage(Account to, string from, string title, string text)
		{
			to.Inbox.Insert(0, new Message { id = nextMsgId++, sender = from, title = title, message = text,
				date = DateTime.Now.ToString("dd/MM/yyyy HH:mm") });
		}

		internal void SendBalance(Account a) { a.Send(BemConstants.SERVICE_UPDATE_BALANCE, Int(a.Balance)); }

		/// <summary>The key's entry, made empty on first use.</summary>
		static T Entry<K, T>(Dictionary<K, T> d, K key) where T : new()
		{
			T v;
			if (!d.TryGetValue(key, out v)) d[key] = v = new T();
			return v;
		}
	}
}
