// Part of the game server stand-in: init, register, the logins and the seed, logout, keep-alive.
using System;
using System.Collections.Generic;
using System.Linq;
using bem.proto;

namespace StandIn
{
	public partial class GameServer
	{
		readonly HashSet<string> linkRefused = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		/// <summary>The newest client version, recommended or forced ("" = none), and where to get it.</summary>
		public string RecommendVersion = "", ForceVersion = "", UpdateUrl = "https://store.example/app";

		void RegisterAccounts()
		{
			On(BemConstants.SERVICE_GET_INIT_CONFIG, InitConfig);
			On(BemConstants.SERVICE_REGISTER, Register);
			On(BemConstants.SERVICE_LOGIN, Login);
			On(BemConstants.SERVICE_LOGIN_QUICK, LoginQuick);
			On(BemConstants.SERVICE_LOGIN_FACEBOOK, LoginFacebook);
			On(BemConstants.SERVICE_LOGIN_FACEBOOK_NEW, LoginFacebook);
			On(BemConstants.SERVICE_LOGOUT, Logout);
			On(BemConstants.SERVICE_LINK_ACCOUNT, LinkAccount);
			On(BemConstants.SERVICE_REJECT_LINK_ACCOUNT, (c, r) => { if (Me(c) != null) linkRefused.Add(c.Acc.Name); });
			On(BemConstants.SERVICE_PONG, (c, r) => { });
		}

		void InitConfig(Conn c, Req r)
		{
			string cp = r.S(0, BemConstants.CP_CODE);
			c.Send(BemConstants.SERVICE_GET_INIT_CONFIG, new InitInfoResponse {
				smsDK = new SmsSyntax { serviceNumber = 8085, serviceCode = "DK " + cp, tag = "dk" },
				smsRecoverPwd = new SmsSyntax { serviceNumber = 8085, serviceCode = "MK " + cp, tag = "mk" },
				smsTang = new SmsSyntax { serviceNumber = 8185, serviceCode = "TANG " + cp, tag = "tang" } });
		}

		/// <summary>[username, password, "", phone, deviceId] -> ints [1 ok / 0 refused], strings [message].</summary>
		void Register(Conn c, Req r)
		{
			string name = r.S(0).Trim(), pass = r.S(1);
			string error = name.Length < 3 || name.Any(ch => !char.IsLetterOrDigit(ch) && ch != '_') ? "Tên tài khoản không hợp lệ"
				: pass.Length < 6 ? "Mật khẩu phải nhiều hơn 5 kí tự"
				: Find(name) != null ? "Tên tài khoản " + name + " đã có người dùng" : null;
			if (error != null) {
				c.Send(BemConstants.SERVICE_REGISTER, V(0, error));
				return;
			}
			Account a = NewAccount(name, pass, StartBalance);
			a.Phone = r.S(3);
			a.Device = r.S(4);
			c.Send(BemConstants.SERVICE_REGISTER, V(1, "Đăng ký thành công tài khoản " + name));
		}

		/// <summary>
		/// LoginNormal sends [username]: the answer is a seed, and TransmitAuth then sends ints [seed],
		/// strings [username, EncryptNew(password, seed)], which is compared with the server's own.
		/// </summary>
		void Login(Conn c, Req r)
		{
			string name = r.S(0), pass = r.S(1);
			Account a = Find(name);
			if (r.Ints.Count > 0) {
				bool ok = c.Seed != 0 && c.Seed == r.I(0) && c.SeedUser == name && a != null && a.Pass != null
					&& RallatorUtil.EncryptNew(a.Pass, c.Seed) == pass;
				c.Seed = 0;
				if (ok) LoggedIn(c, a); else LoginFailed(c);
			} else if (r.Strs.Count < 2) {
				c.Seed = rnd.Next(1000, 100000);
				c.SeedUser = name;
				c.Send(BemConstants.SERVICE_LOGIN, new LoginResponse { genSeed = true, seedCode = c.Seed });
			} else LoginFailed(c);
		}

		/// <summary>[username, password, phone]: the quick (device) account takes a name and password; its koin stay.</summary>
		void LinkAccount(Conn c, Req r)
		{
			if (Me(c) == null) return;
			Account a = c.Acc;
			string name = r.S(0).Trim(), pass = r.S(1);
			string error = a.Pass != null ? "Tài khoản đã có mật khẩu" : name.Length < 3 || pass.Length < 6 ? "Tên hoặc mật khẩu không hợp lệ"
				: Find(name) != null ? "Tên tài khoản " + name + " đã có người dùng" : null;
			if (error != null) { c.Send(BemConstants.SERVICE_ERROR, Str(error)); return; }
			accounts.Remove(a.Name);
			a.Name = a.Screen = name;
			a.Pass = pass;
			a.Phone = r.S(2);
			accounts[name] = a;
			c.Send(BemConstants.SERVICE_LINK_ACCOUNT_SUCCESS);
		}

		void LoginFailed(Conn c)
		{
			c.Send(BemConstants.SERVICE_ERROR, Str("Tên đăng nhập hoặc mật khẩu không đúng"));
		}

		/// <summary>[deviceId, ...]: the device's account, made on its first login.</summary>
		void LoginQuick(Conn c, Req r)
		{
			string device = r.S(0);
			if (device == "") { c.Send(BemConstants.SERVICE_ERROR, Str("Không đọc được mã thiết bị")); return; }
			Account a = accounts.Values.FirstOrDefault(x => x.Quick && x.Device == device);
			if (a == null) {
				a = NewAccount("guest" + nextId, null, StartBalance);
				a.Device = device;
				a.Quick = true;
			}
			LoggedIn(c, a);
		}

		/// <summary>[facebook user id, access token] (or [token] alone): that user's account, made on first login.</summary>
		void LoginFacebook(Conn c, Req r)
		{
			string fbId = r.S(0), token = r.S(1, fbId);
			if (fbId == "" || token == "") { c.Send(BemConstants.SERVICE_ERROR, Str("Đăng nhập Facebook không thành công")); return; }
			Account a = accounts.Values.FirstOrDefault(x => x.FbId == fbId);
			if (a == null) {
				a = NewAccount("fb" + fbId, null, StartBalance);
				a.FbId = fbId;
			}
			LoggedIn(c, a);
		}

		void LoggedIn(Conn c, Account a)
		{
			if (a.Conn != null && a.Conn != c) {
				a.Conn.Send(BemConstants.SERVICE_DUPLICATE_LOGIN, Str("Tài khoản đã đăng nhập ở nơi khác"));
				a.Conn.Acc = null;
			}
			if (c.Acc != null && c.Acc != a) Unbind(c);
			c.Acc = a;
			a.Conn = c;
			if (Rejoin(c, a)) return;
			c.Send(BemConstants.SERVICE_LOGIN, LoginReply(a));
			handlers[BemConstants.SERVICE_REQUEST_EVENTS](c, null);
			if (a.Pass == null && !linkRefused.Contains(a.Name))
				c.Send(BemConstants.SERVICE_LINK_ACCOUNT, V("Liên kết tài khoản", "Tài khoản của bạn chưa có mật khẩu. Hãy liên kết với một tài khoản đăng ký để giữ Koin khi đổi máy.",
					"Koin và cấp VIP được giữ nguyên", "Không hiện lại"));
		}

		LoginResponse LoginReply(Account a)
		{
			LoginResponse res = new LoginResponse { user = a.ToUser(), hasKM = true, unreadMsg = a.Inbox.Count(m => m.status == 0) };
			res.lstDisableGame.AddRange(Notices(a));
			if (RecommendVersion != "" || ForceVersion != "")
				res.version = new bem.proto.Version { versionRcmUpdate = RecommendVersion, versionForceUpdate = ForceVersion, wap = UpdateUrl,
					msgRcmUpdate = "Đã có phiên bản " + RecommendVersion + ", bạn có muốn cập nhật?", msgForceUpdate = "Hãy cập nhật lên phiên bản " + ForceVersion + " để tiếp tục chơi" };
			return res;
		}

		void Logout(Conn c, Req r)
		{
			if (c.Acc == null) return;
			string name = c.Acc.Name;
			Unbind(c);
			c.Send(BemConstants.SERVICE_LOGOUT, Str(name));
		}

		void OnDisconnect(Conn c)
		{
			if (c.Acc != null) Unbind(c);
		}

		void Unbind(Conn c)
		{
			LeaveAll(c.Acc);
			if (c.Acc.Conn == c) c.Acc.Conn = null;
			c.Acc = null;
		}
	}
}
