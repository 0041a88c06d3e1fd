// Part of the game server stand-in: friends, messages, profile and account settings.
using System.Collections.Generic;
using System.Linq;
using bem.proto;

namespace StandIn
{
	public partial class GameServer
	{
		void RegisterSocial()
		{
			On(BemConstants.SERVICE_GET_LIST_FRIEND_2, Friends);
			On(BemConstants.SERVICE_REQUEST_MAKE_FRIEND, (c, r) => {
				Account to = Find(r.S(0));
				if (Me(c) == null) return;
				if (to == null || to == c.Acc) { c.Send(BemConstants.SERVICE_ERROR, Str("Không tìm thấy người chơi " + r.S(0))); return; }
				c.Acc.Friends.Add(to.Name);
				to.Friends.Add(c.Acc.Name);
				AddMessage(to, Sender(c.Acc), "Kết bạn", c.Acc.Screen + " đã kết bạn với bạn");
				to.Send(BemConstants.SERVICE_REQUEST_MAKE_FRIEND, V(c.Acc.Name, c.Acc.Screen));
				c.Send(BemConstants.SERVICE_REPLY_MAKE_FRIEND_REQUEST, V(1, to.Name));
				c.Send(BemConstants.SERVICE_MSG_POPUP, Str("Bạn và " + to.Screen + " đã là bạn bè"));
			});
			On(BemConstants.SERVICE_DELETE_FRIEND, (c, r) => {
				if (Me(c) == null) return;
				c.Acc.Friends.Remove(r.S(0));
				Account to = Find(r.S(0));
				if (to != null) to.Friends.Remove(c.Acc.Name);
				c.Send(BemConstants.SERVICE_DELETE_FRIEND, V(1, r.S(0)));
			});
			On(BemConstants.SERVICE_GET_LIST_MESSAGE, (c, r) => {
				if (Me(c) == null) return;
				ListMessageResponse res = new ListMessageResponse { total = c.Acc.Inbox.Count, page = 1, totalPage = 1 };
				res.lstMessage.AddRange(c.Acc.Inbox);
				c.Send(BemConstants.SERVICE_GET_LIST_MESSAGE, res);
			});
			On(BemConstants.SERVICE_SEND_MSG, (c, r) => {
				if (Me(c) == null) return;
				Account to = Find(r.S(0));
				if (to == null || to.Bot) c.Send(BemConstants.SERVICE_SEND_MSG, Str("Không tìm thấy người nhận " + r.S(0)));
				else if (to.BlockMsg && !to.Friends.Contains(c.Acc.Name)) c.Send(BemConstants.SERVICE_SEND_MSG, Str(to.Screen + " không nhận tin nhắn"));
				else { AddMessage(to, Sender(c.Acc), r.S(1), r.S(2)); c.Send(BemConstants.SERVICE_SEND_MSG, Str("Đã gửi tin nhắn tới " + to.Screen)); }
			});
			On(BemConstants.SERVICE_DELETE_MSG, (c, r) => { if (Me(c) != null) c.Acc.Inbox.RemoveAll(m => m.id == r.I(0)); });
			On(BemConstants.SERVICE_MARK_MAIL_READ, (c, r) => { if (Me(c) != null) foreach (Message m in c.Acc.Inbox.Where(m => m.id == r.I(0))) m.status = 1; });
			On(BemConstants.SERVICE_REQUEST_USER_INFO, (c, r) => {
				Account a = Find(r.S(0)) ?? c.Acc;
				if (a == null) { c.Send(BemConstants.SERVICE_ERROR, Str("Không tìm thấy người chơi")); return; }
				User u = a.ToUser();
				u.relationship = a != c.Acc ? "0" : a.Pass != null ? "1" : "2";
				u.session = (accounts.Values.Count(x => x.Balance > a.Balance) + 1).ToString();
				u.experience = "0";
				u.addtionInfor = "Nạp thêm " + (VipRank(a.Vip) + 1) * VipStep + " Koin để lên cấp tiếp";
				u.exp.AddRange(a.Records.Select(g => new ExperienceInfo { level = g.Value.Level, winMatch = g.Value.Won, looseMatch = g.Value.Played - g.Value.Won,
					gameTitle = RallatorUtil.GetGameTitleFromCode(g.Key) }));
				c.Send(BemConstants.SERVICE_REQUEST_USER_INFO, u);
			});
			On(BemConstants.SERVICE_UPDATE_GENDER, (c, r) => { if (Me(c) != null) { c.Acc.Gender = (int)r.I(0, 1); c.Send(BemConstants.SERVICE_UPDATE_GENDER, V(c.Acc.Gender)); } });
			On(BemConstants.SERVICE_BLOCK_MESS, (c, r) => { if (Me(c) != null) { c.Acc.BlockMsg = r.I(0) == 1; c.Send(BemConstants.SERVICE_BLOCK_MESS, V(c.Acc.BlockMsg)); } });
			On(BemConstants.SERVICE_CHANGE_PWD, (c, r) => {
				if (Me(c) == null) return;
				if (c.Acc.Pass == null || r.S(0).Length < 6) { c.Send(BemConstants.SERVICE_ERROR, Str("Không đổi được mật khẩu")); return; }
				c.Acc.Pass = r.S(0);
				c.Send(BemConstants.SERVICE_CHANGE_PWD, V(1, "Đổi mật khẩu thành công"));
				c.Send(BemConstants.SERVICE_MSG_POPUP, Str("Đổi mật khẩu thành công"));
			});
			On(BemConstants.SERVICE_UPLOAD_AVATAR, (c, r) => {
				if (Me(c) == null) return;
				bem.proto.Action img = r.As<bem.proto.Action>();
				if (img.data == null || img.data.Length == 0) { c.Send(BemConstants.SERVICE_ERROR, Str("Ảnh không hợp lệ")); return; }
				c.Send(BemConstants.SERVICE_UPLOAD_AVATAR, Str("avt_" + c.Acc.Id + "_" + img.data.Length));
			});
			On(BemConstants.SERVICE_SET_AVATAR, (c, r) => { if (Me(c) != null) c.Acc.Avatar = r.S(0); });
			On(BemConstants.SERVICE_REPORT, (c, r) => { if (Me(c) != null) c.Send(BemConstants.SERVICE_MSG_POPUP, Str("Đã ghi nhận báo cáo về " + r.S(0))); });
			On(BemConstants.SERVICE_FEED_BACK, (c, r) => {
				Feedback.Add((c.Acc != null ? c.Acc.Name : "?") + ": " + r.S(0));
				c.Send(BemConstants.SERVICE_FEED_BACK, Str("Cảm ơn bạn đã góp ý"));
			});
			On(BemConstants.SERVICE_CHECK_SERVER_STATUS, (c, r) => c.Send(BemConstants.SERVICE_CHECK_SERVER_STATUS, Int(r.S(1) == Port.ToString() ? 0 : 1)));
		}

		public readonly List<string> Feedback = new List<string>();

		/// <summary>A message's sender: "username@id" (the client shows and replies to the part before '@').</summary>
		static string Sender(Account a) { return a.Name + "@" + a.Id; }

		/// <summary>A listed player with the table where they sit: a top list's "let play" joins it.</summary>
		internal User Seated(Account a)
		{
			User u = a.ToUser();
			Table t = TableOf(a);
			if (t != null) { u.tableId = t.Id; u.tableName = t.Name; u.gameName = t.Game; }
			return u;
		}

		/// <summary>[username] -> that player's friends, then each one's game, table and balance (29).</summary>
		void Friends(Conn c, Req r)
		{
			Account a = Find(r.S(0)) ?? c.Acc;
			if (a == null) return;
			List<Account> friends = a.Friends.Select(Find).Where(f => f != null).ToList();
			ListUserResponse res = new ListUserResponse();
			res.lstUser.AddRange(friends.Select(Seated));
			c.Send(BemConstants.SERVICE_GET_LIST_FRIEND_2, res);
			c.Send(BemConstants.SERVICE_UPDATE_FRIEND_INFO, V(friends.Select(f => {
				Table t = TableOf(f);
				return new object[] { f.Name + "|" + (t != null ? t.Game : ""), f.Balance, t != null ? t.Id : -1, 0, t != null && t.Pwd != "" ? 1 : 0 };
			})));
		}
	}
}
