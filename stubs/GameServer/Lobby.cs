// Part of the game server stand-in: the post-login settings, balance and top lists.
using System;
using System.Collections.Generic;
using System.Linq;
using bem.proto;

namespace StandIn
{
	public partial class GameServer
	{
		/// <summary>Blind ranges: min balance, max balance, the blinds allowed in that range.</summary>
		static readonly long[][] blindRanges = {
			new long[] { 0, 100000, 100, 500, 1000, 2000 },
			new long[] { 100000, 1000000, 1000, 5000, 10000, 20000 },
			new long[] { 1000000, 1000000000, 10000, 50000, 100000, 500000 } };
		/// <summary>Top-up by SMS: bonus %, price, text, number, kind.</summary>
		static readonly object[][] smsOptions = {
			new object[] { 0, 10000, "NAP10 ", "8085", "sms" },
			new object[] { 10, 50000, "NAP50 ", "8785", "sms" } };
		/// <summary>In-app purchase: koin per package and its bonus multiplier.</summary>
		static readonly long[][] iapRates = { new long[] { 20000, 1 }, new long[] { 110000, 1 }, new long[] { 250000, 2 } };
		const int CardBonusPercent = 20;

		void RegisterLobby()
		{
			On(BemConstants.SERVICE_MESSAGE_KM, (c, r) => { if (Me(c) != null) c.Send(BemConstants.SERVICE_MESSAGE_KM, V("Khuyến mãi",
				"Nạp thẻ được tặng thêm " + CardBonusPercent + "%", "Chào " + c.Acc.Screen)); });
			On(BemConstants.SERVICE_GET_RESUME_INFO, (c, r) => { if (Me(c) != null) c.Send(BemConstants.SERVICE_GET_RESUME_INFO, LoginReply(c.Acc)); });
			On(BemConstants.LIST_BLINDS, (c, r) => c.Send(BemConstants.LIST_BLINDS, V(blindRanges.Select(b => b.Concat(new long[] { -1 })))));
			On(BemConstants.SERVICE_GET_PAYMENT_INFO, PaymentInfo);
			On(BemConstants.BEM_TYGIAIAP, (c, r) => c.Send(BemConstants.BEM_TYGIAIAP,
				V(iapRates.Select(x => x[0]), iapRates.Select(x => x[1].ToString()))));
			On(BemConstants.SERVICE_CARD_BIT, (c, r) => c.Send(BemConstants.SERVICE_CARD_BIT, V(1, "Đổi thẻ: nhập mã thẻ và số seri")));
			On(BemConstants.SERVICE_INAPP_CHECK, (c, r) => c.Send(BemConstants.SERVICE_INAPP_CHECK, Int(BemConstants.TOPUP_NORMAL)));
			On(BemConstants.SERVICE_UPDATE_BALANCE, (c, r) => { if (Me(c) != null) SendBalance(c.Acc); });
			On(BemConstants.SERVICE_GET_TOP_PLAYER_2, TopPlayers);
		}

		/// <summary>The account of a logged-in connection, or an error to the client.</summary>
		Account Me(Conn c)
		{
			if (c.Acc == null) c.Send(BemConstants.SERVICE_ERROR, Str("Bạn chưa đăng nhập"));
			return c.Acc;
		}

		/// <summary>
		/// Sent among the disabled games: the counts the lobby shows as badges (open missions, koin sent to the player not yet
		/// taken), and "vipChat", which shows the admin chat (to every account: nothing is paid here, so no VIP can be had).
		/// </summary>
		IEnumerable<string> Notices(Account a)
		{
			yield return "nhiemVu:" + Missions(a).Count(m => (int)m[2] == 0);
			yield return "transferKoin:" + a.Transfers.Count(m => m.message == a.Name && m.sender != a.Name && m.status == 0);
			yield return "vipChat";
		}

		/// <summary>ints [cardBonus, mobiOn, cardOn, iapOn, (koin given, price)*], strings [html, (text, to, kind)*].</summary>
		void PaymentInfo(Conn c, Req r)
		{
			string user = c.Acc != null ? c.Acc.Name : "";
			string html = "1 VND = 1 Koin; " + string.Join("; ", smsOptions.Select(o => o[1] + " VND: " + o[2] + user + " gửi " + o[3]));
			c.Send(BemConstants.SERVICE_GET_PAYMENT_INFO, V(CardBonusPercent, 1, 1, 1,
				smsOptions.Select(o => new[] { Convert.ToInt64(o[1]) * (100 + (int)o[0]) / 100, Convert.ToInt64(o[1]) }), html, smsOptions.Select(o => new[] { (string)o[2] + user, o[3], o[4] })));
		}

		/// <summary>[type 1 rich / 2 vip / 3 level], [gameCode] -> the accounts ranked by it (by level: those with a record of that game, with its numbers).</summary>
		void TopPlayers(Conn c, Req r)
		{
			int type = (int)r.I(0);
			string game = r.S(0);
			Func<Account, long> key = type == 2 ? a => VipRank(a.Vip) * 1000000000000L + a.Balance
				: type == 3 ? a => a.Records[game].Level * 1000000L + a.Records[game].Won : (Func<Account, long>)(a => a.Balance);
			GameTopUser top = new GameTopUser { gameName = game };
			top.lstUser.AddRange(accounts.Values.Where(a => type != 3 || a.Records.ContainsKey(game)).OrderByDescending(key).Take(10).Select(a => {
				User u = Seated(a);
				GameRecord g;
				if (type == 3 && a.Records.TryGetValue(game, out g)) { u.level = g.Level; u.winMatch = g.Won; u.looseMatch = g.Played - g.Won; }
				return u;
			}));
			c.Send(BemConstants.SERVICE_GET_TOP_PLAYER_2, top);
		}
	}
}
