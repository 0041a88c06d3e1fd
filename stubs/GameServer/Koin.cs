// Part of the game server stand-in: koin transfer, the safe box and its second password, top-up, jackpots.
using System;
using System.Collections.Generic;
using System.Linq;
using bem.proto;

namespace StandIn
{
	public partial class GameServer
	{
		public const long TransferMin = 10000, TransferMax = 50000000, SafeMin = 1000;
		const int TransferFeePercent = 2;
		readonly Dictionary<string, long> jackpots = new Dictionary<string, long>();
		readonly List<Tuple<string, long, long>> jackpotWinners = new List<Tuple<string, long, long>>();

		void RegisterKoin()
		{
			On(BemConstants.SERVICE_STATUS_TRANSFER_KOIN, (c, r) => {
				if (Me(c) == null) return;
				int status = c.Acc.Pass == null ? 2 : c.Acc.Pwd2 == "" ? 0 : 1;
				c.Send(BemConstants.SERVICE_STATUS_TRANSFER_KOIN, V(TransferMin, Math.Min(TransferMax, c.Acc.Balance), status,
					"Phí chuyển Koin " + TransferFeePercent + "%; người nhận bấm nhận để lấy Koin", status == 2 ? "Tài khoản chơi nhanh không chuyển được Koin" : ""));
			});
			On(BemConstants.SERVICE_TRANSFER_KOIN, Transfer);
			On(BemConstants.SERVICE_LIST_TRANSFER_KOIN, (c, r) => {
				if (Me(c) == null) return;
				ListMessageResponse res = new ListMessageResponse();
				res.lstMessage.AddRange(c.Acc.Transfers.Where(m => (m.sender == c.Acc.Name) == (r.I(0) == 0)).Select(m => Copy(m, r.I(0) == 0)));
				res.total = res.lstMessage.Count;
				c.Send(BemConstants.SERVICE_LIST_TRANSFER_KOIN, res);
			});
			On(BemConstants.SERVICE_RECEIVE_TRANSFER_KOIN, (c, r) => {
				if (Me(c) == null) return;
				Message m = c.Acc.Transfers.FirstOrDefault(x => x.id == r.I(0) && x.status == 0 && x.sender != c.Acc.Name);
				if (m == null) { c.Send(BemConstants.SERVICE_ERROR, Str("Không có khoản Koin này")); return; }
				m.status = 1;
				c.Acc.Balance += long.Parse(m.title);
				SendBalance(c.Acc);
				c.Send(BemConstants.SERVICE_MSG_POPUP, Str("Bạn đã nhận " + m.title + " Koin"));
			});
			On(BemConstants.SERVICE_SAFE_BOX_STATUS, (c, r) => { if (Me(c) != null) SafeStatus(c); });
			On(BemConstants.SERVICE_PUT_SAFE_BOX, SafeBox);
			On(BemConstants.SERVICE_SET_PASS_SECONDARY, (c, r) => {
				if (Me(c) == null) return;
				if (c.Acc.Pwd2 != "" || r.S(0).Length < 6) { c.Send(BemConstants.SERVICE_ERROR, Str("Không đặt được mật khẩu cấp 2")); return; }
				c.Acc.Pwd2 = r.S(0);
				c.Send(BemConstants.SERVICE_SET_PASS_SECONDARY, V(1));
			});
			On(BemConstants.SERVICE_CHANGE_PASS_SECONDARY, (c, r) => {
				if (Me(c) == null) return;
				bool ok = c.Acc.Pwd2 == r.S(0) && r.S(1).Length >= 6;
				if (ok) c.Acc.Pwd2 = r.S(1);
				c.Send(BemConstants.SERVICE_CHANGE_PASS_SECONDARY, V(ok));
				c.Send(BemConstants.SERVICE_MSG_POPUP, Str(ok ? "Đổi mật khẩu cấp 2 thành công" : "Mật khẩu cấp 2 cũ không đúng"));
			});
			On(BemConstants.SERVICE_LOGNAP, (c, r) => { if (Me(c) != null) c.Send(BemConstants.SERVICE_LOGNAP, V("Chưa có giao dịch nạp")); });
			On(BemConstants.SERVICE_QUYENLOI, (c, r) => c.Send(BemConstants.SERVICE_QUYENLOI, V("VIP tăng theo tổng Koin đã nạp", VipCodes.Skip(1),
				Enumerable.Range(1, 5).Select(l => "Nạp từ " + VipStep * l + " Koin, thưởng " + l * 5 + "% khi nạp"))));
			On(BemConstants.SERVICE_NAP_THE_CAO, TopUpCard);
			On(BemConstants.SERVICE_VERIFY_IAP, (c, r) => {
				if (Me(c) == null) return;
				c.Send(BemConstants.SERVICE_MSG_POPUP, Str("Giao dịch chưa được thanh toán"));
				c.Send(BemConstants.SERVICE_INAPP_ADD_KOIN, Int(0));
			});
			On(BemConstants.SERVICE_JACKPOT_GET_STATUS, (c, r) => c.Send(BemConstants.SERVICE_JACKPOT_GET_STATUS, V(r.S(0), "Hũ " + RallatorUtil.GetGameTitleFromCode(r.S(0)),
				"Mỗi ván góp " + JackpotSharePercent + "% mức cược vào hũ", "Người trúng nhận toàn bộ hũ", JackpotRule(r.S(0)), "Toàn bộ hũ", jackpotWinners.Count, Jackpot(r.S(0)), 0)));
			On(BemConstants.SERVICE_JACKPOT_GET_LOG_WINNER, (c, r) => {
				List<Tuple<string, long, long>> w = jackpotWinners.Where(x => x.Item1.StartsWith(r.S(0) + ":")).Reverse().ToList();
				c.Send(BemConstants.SERVICE_JACKPOT_GET_LOG_WINNER, V(r.S(0), w.Select(x => x.Item1.Substring(x.Item1.IndexOf(':') + 1)), w.Select(x => new[] { x.Item2, x.Item3 })));
			});
		}

		const long VipStep = 200000;
		/// <summary>The client's VIP codes (Account.Vip), lowest first: none, Bạc, Vàng, Kim cương, Kim cương đen, Ruby.</summary>
		static readonly int[] VipCodes = { 0, 3, 2, 1, 4, 5 };
		static int VipRank(int code) { return Array.IndexOf(VipCodes, code); }

		static Message Copy(Message m, bool sent)
		{
			return new Message { id = m.id, sender = sent ? m.message : m.sender, title = m.title, date = m.date, status = m.status, avatar = m.avatar };
		}

		/// <summary>[koin], [to, "sPass" + second password]: held for the receiver, who collects it (3516).</summary>
		void Transfer(Conn c, Req r)
		{
			if (Me(c) == null) return;
			Account a = c.Acc, to = Find(r.S(0));
			long koin = r.I(0), fee = koin * TransferFeePercent / 100;
			string pass = r.S(1).StartsWith("sPass") ? r.S(1).Substring(5) : r.S(1);
			string error = a.Pass == null ? "Tài khoản chơi nhanh không chuyển được Koin"
				: a.Pwd2 == "" ? "Hãy đặt mật khẩu cấp 2 trước" : a.Pwd2 != pass ? "Mật khẩu cấp 2 không đúng"
				: to == null || to == a || to.Bot ? "Không tìm thấy người nhận " + r.S(0)
				: koin < TransferMin || koin > TransferMax ? "Số Koin phải từ " + TransferMin + " đến " + TransferMax
				: koin + fee > a.Balance ? "Bạn không đủ Koin" : null;
			if (error != null) { c.Send(BemConstants.SERVICE_MSG_POPUP, Str(error)); return; }
			a.Balance -= koin + fee;
			Message m = new Message { id = nextMsgId++, sender = a.Name, message = to.Name, title = koin.ToString(), date = DateTime.Now.ToString("dd/MM/yyyy HH:mm"), avatar = a.Avatar };
			a.Transfers.Insert(0, m);
			to.Transfers.Insert(0, m);
			AddMessage(to, Sender(a), "Nhận Koin", a.Screen + " đã chuyển cho bạn " + koin + " Koin");
			SendBalance(a);
			c.Send(BemConstants.SERVICE_MSG_POPUP, Str("Đã chuyển " + koin + " Koin cho " + to.Screen + " (phí " + fee + ")"));
		}

		/// <summary>ints [in box, has second password, put min, put max, take min, take max], strings [title, help].</summary>
		void SafeStatus(Conn c)
		{
			Account a = c.Acc;
			c.Send(BemConstants.SERVICE_SAFE_BOX_STATUS, V(a.Safe, a.Pwd2 != "", SafeMin, Math.Max(SafeMin, a.Balance), SafeMin, Math.Max(SafeMin, a.Safe),
				"Két sắt", "Gửi Koin vào két để giữ an toàn; rút ra cần mật khẩu cấp 2"));
		}

		/// <summary>[koin, 1 put / 0 take], [second password].</summary>
		void SafeBox(Conn c, Req r)
		{
			if (Me(c) == null) return;
			Account a = c.Acc;
			long koin = r.I(0);
			bool put = r.I(1) == 1;
			string error = a.Pwd2 == "" ? "Hãy đặt mật khẩu cấp 2 trước" : a.Pwd2 != r.S(0) ? "Mật khẩu cấp 2 không đúng"
				: koin < SafeMin ? "Số Koin tối thiểu là " + SafeMin : koin > (put ? a.Balance : a.Safe) ? "Không đủ Koin" : null;
			if (error != null) { c.Send(BemConstants.SERVICE_MSG_POPUP, Str(error)); return; }
			a.Balance += put ? -koin : koin;
			a.Safe += put ? koin : -koin;
			SendBalance(a);
			c.Send(BemConstants.SERVICE_PUT_SAFE_BOX, V(a.Safe, a.Balance));
		}

		/// <summary>[issuer, code, serial]: no card provider stands behind this stand-in, so no card is paid.</summary>
		void TopUpCard(Conn c, Req r)
		{
			if (Me(c) == null) return;
			c.Send(BemConstants.SERVICE_NAP_THE_CAO, V(0, "Thẻ không hợp lệ hoặc đã sử dụng"));
			c.Send(BemConstants.SERVICE_MSG_POPUP, Str("Thẻ không hợp lệ hoặc đã sử dụng"));
		}

		const int JackpotSharePercent = 10;
		const long JackpotBase = 1000000;

		internal long Jackpot(string game) { long j; return jackpots.TryGetValue(game ?? "", out j) ? j : JackpotBase; }

		/// <summary>Every round feeds its game's pot.</summary>
		internal void AddJackpot(string game, long koin)
		{
			jackpots[game] = Jackpot(game) + koin;
		}

		static string JackpotRule(string game)
		{
			return game == "xocdia" ? "Ra 4 đỏ hoặc 4 trắng, cược lớn nhất vào cửa đó" : game == "baucua" ? "Ba con giống nhau, cược lớn nhất vào con đó"
				: game == "taixiu" ? "Bộ ba, cược lớn nhất vào mặt đó" : "Chưa mở ở bàn này";
		}

		/// <summary>The game's pot goes to the winner (the log keeps the name) and starts again; the caller pays it.</summary>
		public long TakeJackpot(string game, string winner)
		{
			long pot = Jackpot(game);
			jackpots[game] = JackpotBase;
			jackpotWinners.Add(Tuple.Create(game + ":" + winner, pot, Now()));
			return pot;
		}
	}
}
