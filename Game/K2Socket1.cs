/*
 * Turns each game action into one framed request to the game server. Public methods pack their
 * arguments into a CommonVectorValue through Cvv, Ints and Groups, with ints in one list and
 * strings in another, and hand it to Send with a service id. Send serializes the value, writes the
 * header and passes the frame to the transport under a lock. Connect must run first to create the
 * transport, and Send also checks the inherited connected flag. LoginNormal and LoginQuick store
 * credentials that TransmitAuth later reuses with a seed code.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using bem.proto;
using UnityEngine;

/// <summary>
/// The session to the game server: owns the transport and sends every request as a frame of
/// MAGIC, big-endian service id, big-endian body length and the protobuf body.
/// </summary>
public class K2Socket1 : K2SocketHandler
{
	/// <summary>
	/// The two bytes that start every frame, in both directions.
	/// </summary>
	public const string MAGIC = "K2";
	/// <summary>
	/// Two magic bytes, a 4-byte service id and a 4-byte body length, so 2 + 4 + 4 = 10.
	/// </summary>
	private const int HEAD_SIZE = 10;

	/// <summary>
	/// Replaced on every Connect and set to null by DisconnectSocket, so readers take a local copy
	/// first.
	/// </summary>
	private RawSocket mSocket;
	/// <summary>
	/// Lets only one frame be written at a time, so bytes from two concurrent sends cannot
	/// interleave.
	/// </summary>
	private readonly object mSendLock = new object();
	/// <summary>
	/// Both stay empty until LoginNormal or LoginQuick runs, and TransmitAuth reads whatever is
	/// stored then.
	/// </summary>
	private string mUsername = string.Empty;
	private string mPassword = string.Empty;

	/// <summary>
	/// A new transport each time, so it reads the server selected now.
	/// </summary>
	public void Connect()
	{
		// Closes any earlier transport and clears the connected flag, so Send drops requests until
		// that flag is set again.
		DisconnectSocket();
		// WebGL builds get the web socket transport and every other platform gets UniversalSocket.
		// Both get this object as their handler.
		if (Application.platform == RuntimePlatform.WebGLPlayer)
		{
			mSocket = new K2WebSocket(this);
		}
		else
		{
			mSocket = new UniversalSocket(this);
		}
		mSocket.Connect();
	}

	public bool IsSocketConnected()
	{
		// Reports the inherited flag, not any state read from the transport itself.
		return mConnected;
	}

	public void DisconnectSocket()
	{
		// The flag is cleared before the close, so a Send that runs during the close sees it false
		// and drops its request.
		mConnected = false;
		if (mSocket != null)
		{
			mSocket.Close();
			mSocket = null;
		}
	}

	/// <summary>
	/// Serializes and frames the message (null gives an empty body). Dropped with a log line when
	/// not connected or when the transport fails.
	/// </summary>
	private void Send(int serviceId, object message)
	{
		// A local copy, so a DisconnectSocket that nulls mSocket between the check and the write
		// cannot cause a null reference.
		RawSocket socket = mSocket;
		if (!mConnected || socket == null)
		{
			Debug.Log("------- Not connected, request dropped: " + serviceId);
			return;
		}
		try
		{
			// A null message keeps this empty array, which gives a length field of 0 and a 10-byte
			// frame.
			byte[] body = new byte[0];
			if (message != null)
			{
				using (MemoryStream stream = new MemoryStream())
				{
					new BmLibSerializer().Serialize(stream, message);
					body = stream.ToArray();
				}
			}
			// The header is always HEAD_SIZE bytes, followed by exactly body.Length bytes.
			byte[] frame = new byte[HEAD_SIZE + body.Length];
			frame[0] = (byte)MAGIC[0];
			frame[1] = (byte)MAGIC[1];
			for (int i = 0; i < 4; i++)
			{
				// Big-endian, with the most significant byte first (i = 0 shifts by 24 and i = 3
				// by 0). Example: service 3011 (0x00000BC3) gives 00 00 0B C3 at bytes 2 to 5, and
				// a 300-byte body (0x12C) gives 00 00 01 2C at bytes 6 to 9.
				frame[2 + i] = (byte)(serviceId >> (24 - 8 * i));
				frame[6 + i] = (byte)(body.Length >> (24 - 8 * i));
			}
			Buffer.BlockCopy(body, 0, frame, HEAD_SIZE, body.Length);
			// Only the transport write is locked; serialization and framing above run outside it.
			lock (mSendLock)
			{
				socket.Send(frame);
			}
		}
		catch (Exception ex)
		{
			// Serializer and transport exceptions are logged and swallowed, and the caller gets no
			// signal that the request was lost.
			Debug.Log("------- Send " + serviceId + " failed: " + ex.Message);
		}
	}

	/// <summary>
	/// A params wrapper, so long arrays can be written inline at call sites; int arguments widen to
	/// long.
	/// </summary>
	private static long[] Ints(params long[] values)
	{
		return values;
	}

	/// <summary>
	/// A CommonVectorValue of these ints and strings; null strings are sent empty.
	/// </summary>
	private static CommonVectorValue Cvv(IEnumerable<long> ints, params string[] strings)
	{
		CommonVectorValue cvv = new CommonVectorValue();
		// With null ints the int list stays empty, which is how string-only requests are built.
		if (ints != null)
		{
			cvv.lstIntValue.AddRange(ints);
		}
		// Strings keep argument order, because each request is told apart by position within the
		// two lists.
		foreach (string s in strings)
		{
			cvv.lstStringValue.Add(s ?? string.Empty);
		}
		return cvv;
	}

	/// <summary>
	/// Groups of ints, each followed by -1.
	/// </summary>
	private static IEnumerable<long> Groups(List<List<int>> groups)
	{
		// Each group is followed by a -1 marker. Example: [[4,5,6],[12,16]] becomes 4, 5, 6, -1,
		// 12, 16, -1.
		return groups.SelectMany(g => RallatorUtil.ConvertListIntToLong(g).Concat(Ints(-1)));
	}

	public void SendPong() { Send(BemConstants.SERVICE_PONG, null); }
	/// <summary>
	/// Sends the seed code as the single int, then the stored username and EncryptNew of the stored
	/// password with that seed. Before any login call both strings are empty.
	/// </summary>
	public void TransmitAuth(int seedCode) { Send(BemConstants.SERVICE_LOGIN, Cvv(Ints(seedCode), mUsername, RallatorUtil.EncryptNew(mPassword, seedCode))); }

	// Login, register, configuration
	public void RequestInitConfig() { Send(BemConstants.SERVICE_GET_INIT_CONFIG, null); }
	/// <summary>
	/// Only the username goes out here. The password is kept for a later TransmitAuth.
	/// </summary>
	public void LoginNormal(string username, string password)
	{
		mUsername = username;
		mPassword = password;
		Send(BemConstants.SERVICE_LOGIN, Cvv(null, username));
	}
	/// <summary>
	/// The device id is stored as both username and password, so a later TransmitAuth encrypts the
	/// device id.
	/// </summary>
	public void LoginQuick(string deviceId)
	{
		mUsername = deviceId;
		mPassword = deviceId;
		Send(BemConstants.SERVICE_LOGIN_QUICK, Cvv(null, deviceId));
	}
	public void LoginFacebook(string fbId, string accessToken) { Send(BemConstants.SERVICE_LOGIN_FACEBOOK, Cvv(null, fbId, accessToken)); }
	public void Logout() { Send(BemConstants.SERVICE_LOGOUT, null); }
	public void Register(string username, string password, string unused, string phone, string deviceId) { Send(BemConstants.SERVICE_REGISTER, Cvv(null, username, password, unused, phone, deviceId)); }
	public void LinkToRegisterAccount(string username, string password, string phone) { Send(BemConstants.SERVICE_LINK_ACCOUNT, Cvv(null, username, password, phone)); }
	public void RejectLinkAccount() { Send(BemConstants.SERVICE_REJECT_LINK_ACCOUNT, null); }
	public void RequestKmMessage() { Send(BemConstants.SERVICE_MESSAGE_KM, null); }
	public void RequestResumeInfo() { Send(BemConstants.SERVICE_GET_RESUME_INFO, null); }
	public void GetLstBlind() { Send(BemConstants.LIST_BLINDS, null); }
	public void getTygia() { Send(3011, null); }
	public void getIAP() { Send(BemConstants.BEM_TYGIAIAP, null); }
	public void GetBitInfo() { Send(BemConstants.SERVICE_CARD_BIT, null); }
	public void getLognap() { Send(BemConstants.SERVICE_LOGNAP, null); }
	public void getQuyenloi() { Send(BemConstants.SERVICE_QUYENLOI, null); }
	public void CheckTopUpType() { Send(3005, null); }
	public void UpdateBalance() { Send(BemConstants.SERVICE_UPDATE_BALANCE, null); }
	public void checkServerInfor(string host, string port) { Send(BemConstants.SERVICE_CHECK_SERVER_STATUS, Cvv(null, host, port)); }

	// Lobby, info, settings, top-up
	public void RequestTopRich() { Send(BemConstants.SERVICE_GET_TOP_PLAYER_2, Cvv(Ints(1))); }
	public void RequestTopVip() { Send(BemConstants.SERVICE_GET_TOP_PLAYER_2, Cvv(Ints(2))); }
	public void RequestTopLevel(string gameCode) { Send(BemConstants.SERVICE_GET_TOP_PLAYER_2, Cvv(Ints(3), gameCode)); }
	public void RequestMissionStatus() { Send(BemConstants.SERVICE_GET_MISSION_STATUS, null); }
	public void RequestHelp(string gameCode)
	{
		// Records the game code in shared static state before the request goes out.
		StaticData.lastRequestHelpGameCode = gameCode;
		Send(BemConstants.SERVICE_HELP_GAME, Cvv(null, gameCode));
	}
	public void getForum() { Send(BemConstants.SERVICE_FORUM_CONTENT, null); }
	public void SendFeedback(string msg) { Send(BemConstants.SERVICE_FEED_BACK, Cvv(null, msg)); }
	/// <summary>
	/// The ints are line then flag, and time is the only string.
	/// </summary>
	public void hoidapRequest(int line, int flag, string time) { Send(BemConstants.SERVICE_HOIDAP_REQUEST, Cvv(Ints(line, flag), time)); }
	public void hoidapSend(string message) { Send(BemConstants.SERVICE_HOIDAP_ADMIN, Cvv(null, message)); }
	public void UpdateGender(int gender) { Send(BemConstants.SERVICE_UPDATE_GENDER, Cvv(Ints(gender))); }
	public void BlockMsg(int on) { Send(BemConstants.SERVICE_BLOCK_MESS, Cvv(Ints(on))); }
	public void ChangePassword(string newPassword) { Send(BemConstants.SERVICE_CHANGE_PWD, Cvv(null, newPassword)); }
	public void RequestUserInfo(string username) { Send(BemConstants.SERVICE_REQUEST_USER_INFO, Cvv(null, username)); }
	/// <summary>
	/// Sends an Action message instead of a CommonVectorValue. The service id is repeated inside
	/// it, and the image bytes are its data.
	/// </summary>
	public void UploadAvatarImage(byte[] image) { Send(BemConstants.SERVICE_UPLOAD_AVATAR, new bem.proto.Action { service = BemConstants.SERVICE_UPLOAD_AVATAR, data = image }); }
	public void SetAvatar(string avatarName) { Send(BemConstants.SERVICE_SET_AVATAR, Cvv(null, avatarName)); }
	/// <summary>
	/// Behavior goes in the int list, followed by the username and reason strings.
	/// </summary>
	public void ReportBadBehavior(string username, int behavior, string reason) { Send(BemConstants.SERVICE_REPORT, Cvv(Ints(behavior), username, reason)); }
	public void VerifyIapAndroid(string token) { Send(BemConstants.SERVICE_VERIFY_IAP, Cvv(null, token)); }
	public void NapTheCao(string issuer, string code, string serial) { Send(BemConstants.SERVICE_NAP_THE_CAO, Cvv(null, issuer, code, serial)); }

	// Friends and messages
	public void RequestListFriend2(string username) { Send(BemConstants.SERVICE_GET_LIST_FRIEND_2, Cvv(null, username)); }
	public void RequestListMessage() { Send(BemConstants.SERVICE_GET_LIST_MESSAGE, null); }
	public void MakeFriend(string username) { Send(BemConstants.SERVICE_REQUEST_MAKE_FRIEND, Cvv(null, username)); }
	public void DeleteFriend(string username) { Send(BemConstants.SERVICE_DELETE_FRIEND, Cvv(null, username)); }
	public void SendMessage(string toUser, string title, string content) { Send(BemConstants.SERVICE_SEND_MSG, Cvv(null, toUser, title, content)); }
	public void DeleteMessage(int messageId) { Send(BemConstants.SERVICE_DELETE_MSG, Cvv(Ints(messageId))); }
	public void readMessage(int messageId) { Send(BemConstants.SERVICE_MARK_MAIL_READ, Cvv(Ints(messageId))); }

	// Koin transfer and safe box
	public void GetStatusTransferKoin() { Send(BemConstants.SERVICE_STATUS_TRANSFER_KOIN, null); }
	/// <summary>
	/// The koin amount is the only int, and the strings are the recipient then the password, in
	/// that order.
	/// </summary>
	public void TransferKoin(string toUser, long koin, string password) { Send(BemConstants.SERVICE_TRANSFER_KOIN, Cvv(Ints(koin), toUser, password)); }
	/// <summary>
	/// Both logs use one service: 0 asks for transfers sent and 1 for transfers received.
	/// </summary>
	public void RequestLogTransferKoin() { Send(BemConstants.SERVICE_LIST_TRANSFER_KOIN, Cvv(Ints(0))); }
	public void RequestLogReceiveKoin() { Send(BemConstants.SERVICE_LIST_TRANSFER_KOIN, Cvv(Ints(1))); }
	/// <summary>
	/// Ints are the message id then the koin amount.
	/// </summary>
	public void RecevieTransferKoin(int messageId, long koin) { Send(BemConstants.SERVICE_RECEIVE_TRANSFER_KOIN, Cvv(Ints(messageId, koin))); }
	public void UpdateSafeBox() { Send(BemConstants.SERVICE_SAFE_BOX_STATUS, null); }
	/// <summary>
	/// Ints are the koin amount then the put flag, and the secondary password is the only string.
	/// </summary>
	public void PutPullKoinSafeBox(string password2, long koin, int put) { Send(BemConstants.SERVICE_PUT_SAFE_BOX, Cvv(Ints(koin, put), password2)); }
	public void SetPwdKet(string password2) { Send(BemConstants.SERVICE_SET_PASS_SECONDARY, Cvv(null, password2)); }
	public void ChangePwdKet(string oldPassword2, string newPassword2) { Send(BemConstants.SERVICE_CHANGE_PASS_SECONDARY, Cvv(null, oldPassword2, newPassword2)); }

	// Missions and free koin
	public void GetMissonNewStyle() { Send(BemConstants.SERVICE_MISSION_NEW_STYLE, null); }
	public void FreeKoinWithFacebook1(string fbId) { Send(BemConstants.SERVICE_MISSON_FACEBOOK, Cvv(null, fbId)); }
	public void MissionShareBattle(int missionId) { Send(BemConstants.SERVICE_MISSION_SHARE_BATTLE, Cvv(Ints(missionId))); }
	/// <summary>
	/// All three overloads target one service. The first two put the id in the ints with one
	/// string, and the list overload sends the caller's longs as they are.
	/// </summary>
	public void MissionCompleted(int missionId, string data) { Send(BemConstants.SERVICE_MISSON_DONE, Cvv(Ints(missionId), data)); }
	public void MissionCompleted(string action, int id) { Send(BemConstants.SERVICE_MISSON_DONE, Cvv(Ints(id), action)); }
	public void MissionCompleted(List<long> values) { Send(BemConstants.SERVICE_MISSON_DONE, Cvv(values)); }
	/// <summary>
	/// Each Facebook id becomes one string. A null list throws at ToArray here, before Send's try
	/// block.
	/// </summary>
	public void MissionFbInviteCompleted(List<string> fbIds) { Send(BemConstants.SERVICE_INVITE_FB, Cvv(null, fbIds.ToArray())); }

	// Table list, join, leave
	public void RequestTablePartByPart(string gameCode) { Send(BemConstants.SERVICE_GET_TABLE_PART_BY_PART, Cvv(null, gameCode)); }
	/// <summary>
	/// The overloads differ by int count: one int is a table id, and two are room then table. A
	/// password, when given, is the only string.
	/// </summary>
	public void JoinTable(int tableId) { Send(BemConstants.SERVICE_JOIN_TABLE, Cvv(Ints(tableId))); }
	public void JoinTable(int tableId, string password) { Send(BemConstants.SERVICE_JOIN_TABLE, Cvv(Ints(tableId), password)); }
	public void JoinTable(int roomId, int tableId) { Send(BemConstants.SERVICE_JOIN_TABLE, Cvv(Ints(roomId, tableId))); }
	public void JoinTable(int roomId, int tableId, string password) { Send(BemConstants.SERVICE_JOIN_TABLE, Cvv(Ints(roomId, tableId), password)); }
	public void JoinRandomTable() { Send(BemConstants.SERVICE_JOIN_RANDOM_TABLE, null); }
	/// <summary>
	/// Ints are max players then blind, and the strings are game code, password and table name, in
	/// that order.
	/// </summary>
	public void CreateGambTable(int maxPlayer, long blind, string gameCode, string password, string tableName) { Send(BemConstants.SERVICE_CREATE_TABLE, Cvv(Ints(maxPlayer, blind), gameCode, password, tableName)); }
	public void LeaveRoom() { Send(BemConstants.SERVICE_LEAVE_ROOM, null); }
	public void LeaveTable() { Send(BemConstants.SERVICE_LEAVE_TABLE, null); }

	// In-table, every card game
	public void ToggleReady() { Send(BemConstants.SERVICE_TOGGLE_READY, null); }
	public void StartGame() { Send(BemConstants.SERVICE_START_GAME, null); }
	public void SetBlind(long koin) { Send(BemConstants.SERVICE_SET_BLIND, Cvv(Ints(koin))); }
	public void SetNumPlayer(int numPlayer) { Send(BemConstants.SERVICE_SET_NUM_PLAYER, Cvv(Ints(numPlayer))); }
	public void SetTablePwd(string password) { Send(BemConstants.SERVICE_SET_TBL_PWD, Cvv(null, password)); }
	/// <summary>
	/// The bool is sent as 1 or 0.
	/// </summary>
	public void SetQuickPlayMode(bool quick) { Send(BemConstants.SERVICE_SET_QUICK_PLAY, Cvv(Ints(quick ? 1 : 0))); }
	public void SetTableName(string tableName) { Send(BemConstants.SERVICE_SET_TABLE_NAME, Cvv(null, tableName)); }
	public void KickPlayer(string username) { Send(BemConstants.SERVICE_KICK, Cvv(null, username)); }
	public void InvitePlayer(string username) { Send(BemConstants.SERVICE_INVITE_PLAYER, Cvv(null, username)); }
	public void RequestListInvite() { Send(BemConstants.SERVICE_REQUEST_GAMB_PLAYER, null); }
	public void SendChatMessage(string msg) { Send(BemConstants.SERVICE_GAME_CHAT, Cvv(null, msg)); }
	public void ResumeGame() { Send(BemConstants.SERVICE_RESUME_GAME, null); }
	public void GetHistoryDetail() { Send(BemConstants.SERVICE_GET_HISTORY_DETAIL, null); }
	public void TaiXiuXocDiaBauCuaGetHistoryDetail() { Send(BemConstants.SERVICE_TX_XD_BC_GET_HISTORY_DETAIL, null); }
	public void JackpotGetStatus(string gameCode) { Send(BemConstants.SERVICE_JACKPOT_GET_STATUS, Cvv(null, gameCode)); }
	public void JackpotGetLogWinner(string gameCode) { Send(BemConstants.SERVICE_JACKPOT_GET_LOG_WINNER, Cvv(null, gameCode)); }
	/// <summary>
	/// Sitting down and standing up use bare numeric ids, 500 and 501, rather than named constants.
	/// </summary>
	public void GameSitDown(int serverPos) { Send(500, Cvv(Ints(serverPos))); }
	public void GameStandUp() { Send(501, null); }
	public void PokerStandUp() { Send(BemConstants.SERVICE_POKER_STAND_UP, null); }

	// Ba cay, lieng, tien len, sam, phom, mau binh, catte
	public void BacayFlipCard(List<int> cardIds) { Send(BemConstants.SERVICE_BACAY_FLIP_CARD, Cvv(RallatorUtil.ConvertListIntToLong(cardIds))); }
	public void BacayFlipCard(int cardId) { Send(BemConstants.SERVICE_BACAY_FLIP_CARD, Cvv(Ints(cardId))); }
	public void rallatorBaCayChuongPrivateBlind(long koin, int serverPos) { Send(BemConstants.SERVICE_CHUONG_REQUEST_PRIVATE_BET, Cvv(Ints(koin, serverPos))); }
	public void rallatorBaCayChuongConfirmPrivateBlind(int serverPos) { Send(BemConstants.SERVICE_CHUONG_CONFIRM_PRIVATE_BET, Cvv(Ints(serverPos))); }
	public void LiengTo(long koin) { Send(BemConstants.SERVICE_LIENG_TO, Cvv(Ints(koin))); }
	public void LiengUpBo() { Send(BemConstants.SERVICE_LIENG_UP_BO, null); }
	public void TLDropCard(List<int> cardIds) { Send(BemConstants.SERVICE_DROP_CARD, Cvv(RallatorUtil.ConvertListIntToLong(cardIds))); }
	public void TLSkipTurn() { Send(BemConstants.SERVICE_TL_SKIP_TURN, null); }
	/// <summary>
	/// Both calls share one service: 0 for SamBaoSam and 1 for SamBoSam.
	/// </summary>
	public void SamBaoSam() { Send(BemConstants.SERVICE_GOI_SAM, Cvv(Ints(0))); }
	public void SamBoSam() { Send(BemConstants.SERVICE_GOI_SAM, Cvv(Ints(1))); }
	public void PhomDrawCard() { Send(BemConstants.SERVICE_PHOM_DRAW_CARD, null); }
	public void PhomCatchCard(List<int> cardIds) { Send(BemConstants.SERVICE_PHOM_CATCH_CARD, Cvv(RallatorUtil.ConvertListIntToLong(cardIds))); }
	/// <summary>
	/// Uses the same drop service as TLDropCard, but with a single card id.
	/// </summary>
	public void PhomDropCard(int cardId) { Send(BemConstants.SERVICE_DROP_CARD, Cvv(Ints(cardId))); }
	/// <summary>
	/// Melds are flattened by Groups, so each meld's card ids end with -1 in the int list.
	/// </summary>
	public void PhomHa(List<List<int>> phoms) { Send(BemConstants.SERVICE_PHOM_HA_PHOM, Cvv(Groups(phoms))); }
	public void PhomGui(List<int> cardIds) { Send(BemConstants.SERVICE_PHOM_GUI, Cvv(RallatorUtil.ConvertListIntToLong(cardIds))); }
	/// <summary>
	/// PhomDenyGui and catteThiep both send id 61; this one has no body, and catteThiep sends one
	/// card id.
	/// </summary>
	public void PhomDenyGui() { Send(61, null); }
	public void PhomU(List<List<int>> phoms) { Send(BemConstants.SERVICE_PHOM_U, Cvv(Groups(phoms))); }
	/// <summary>
	/// The list is passed through in the caller's order, with no grouping markers added.
	/// </summary>
	public void BinhArrangeCardDone(List<int> doneAndCardIds) { Send(BemConstants.SERVICE_BINH_ARRANGE_DONE, Cvv(RallatorUtil.ConvertListIntToLong(doneAndCardIds))); }
	public void catteThiep(int cardId) { Send(61, Cvv(Ints(cardId))); }

	// Poker and xi to
	public void PokerBuyIn(long koin, int seat, int flag) { Send(BemConstants.SERVICE_POKER_BUYIN, Cvv(Ints(koin, seat, flag))); }
	public void PokerCheck() { Send(BemConstants.SERVICE_POKER_CHECK, null); }
	public void PokerCall() { Send(BemConstants.SERVICE_POKER_CALL, null); }
	public void PokerBet(long koin) { Send(BemConstants.SERVICE_POKER_BET, Cvv(Ints(koin))); }
	public void PokerRaise(long koin) { Send(BemConstants.SERVICE_POKER_RAISE, Cvv(Ints(koin))); }
	public void PokerFold() { Send(BemConstants.SERVICE_POKER_FOLD, null); }
	public void PokerPingToStart() { Send(BemConstants.POKER_PING_TOSTART, null); }
	public void xitoChooseCard(int cardId) { Send(BemConstants.SERVICE_XITO_CHOOSE_CARD, Cvv(Ints(cardId))); }
	public void xitoUpdateState() { Send(BemConstants.SERVICE_XITO_UPDATE_STATE, null); }

	// Xoc dia, bau cua, tai xiu
	public void setXocdiaDeposit(int slotType, long koin) { Send(BemConstants.XOCDIA_DAT_CUA_1, Cvv(Ints(slotType, koin))); }
	public void huycuoc() { Send(BemConstants.XOCDIA_HUYCUOC, null); }
	public void datlai() { Send(BemConstants.XOCDIA_DATLAI, null); }
	public void gapdoi() { Send(BemConstants.XOCDIA_GAPDOI, null); }
	public void lamcai() { Send(BemConstants.XOCDIA_LAMCAI, null); }
	public void setCaiHo(int choice) { Send(BemConstants.XOCDIA_CAI_HO, Cvv(Ints(choice))); }
	/// <summary>
	/// These tai xiu calls use bare ids: 202 to bet with gate then koin, and 199, 198 and 197 with
	/// no body.
	/// </summary>
	public void TaiXiuDatCua(int gateId, long koin) { Send(202, Cvv(Ints(gateId, koin))); }
	public void TaiXiuCancelBet() { Send(199, null); }
	public void TaiXiuReBet() { Send(198, null); }
	public void TaiXiuDoubleBet() { Send(197, null); }

	// Tai xiu mini
	public void TaixiuMiniJoin() { Send(BemConstants.SERVICE_TX_MINI_JOIN, null); }
	public void TaiXiuMiniLeave() { Send(BemConstants.SERVICE_TX_MINI_LEAVE, null); }
	/// <summary>
	/// Betting shares one service with the side first: 1 for tai, 0 for xiu, then the koin amount.
	/// </summary>
	public void TaiXiuMiniBetTai(long koin) { Send(BemConstants.SERVICE_TX_MINI_DAT_CUA, Cvv(Ints(1, koin))); }
	public void TaiXiuMiniBetXiu(long koin) { Send(BemConstants.SERVICE_TX_MINI_DAT_CUA, Cvv(Ints(0, koin))); }
	public void TaiXiuMiniGetTopKoinPlayer() { Send(BemConstants.SERVICE_TX_MINI_GET_TOP_KOIN, null); }
	public void TaiXiuMiniGetPlayerLog() { Send(BemConstants.SERVICE_TX_MINI_GET_PLAYER_LOG, null); }
	public void TaiXiuMiniGetPhienDetail(int phienId) { Send(BemConstants.SERVICE_TX_MINI_REQUEST_PHIEN_DETAIL, Cvv(Ints(phienId))); }
	/// <summary>
	/// Transfers share one service: 1 for NhapKoin and 0 for RutKoin, followed by the amount.
	/// </summary>
	public void TaiXiuMiniNhapKoin(long koin) { Send(BemConstants.SERVICE_TX_MINI_KOIN_TRANSFER, Cvv(Ints(1, koin))); }
	public void TaiXiuMiniRutKoin(long koin) { Send(BemConstants.SERVICE_TX_MINI_KOIN_TRANSFER, Cvv(Ints(0, koin))); }

	// Lottery
	public void LotteryGetResult(string date) { Send(BemConstants.SERVICE_LOTTERY_GET_RESULT, Cvv(null, date)); }
	public void LotteryGetTopDay(string date) { Send(BemConstants.SERVICE_LOTTERY_GET_TOP, Cvv(null, date)); }
	/// <summary>
	/// Same service as LotteryGetTopDay, but with no body instead of a date string.
	/// </summary>
	public void LotteryGetTopAlltime() { Send(BemConstants.SERVICE_LOTTERY_GET_TOP, null); }
	/// <summary>
	/// The bet type is the first int (1 for lo, 2 for de, 3 for bacang), then the koin amount. For
	/// lo, each number is sent as its own string.
	/// </summary>
	public void LotteryBetLo(long koin, List<string> numbers) { Send(BemConstants.SERVICE_LOTTERY_BET, Cvv(Ints(1, koin), numbers.ToArray())); }
	public void LotteryBetDe(long koin, string number) { Send(BemConstants.SERVICE_LOTTERY_BET, Cvv(Ints(2, koin), number)); }
	public void LotteryBetBacang(long koin, string number) { Send(BemConstants.SERVICE_LOTTERY_BET, Cvv(Ints(3, koin), number)); }
	public void LotteryGetReward() { Send(BemConstants.SERVICE_LOTTERY_GET_REWARD, null); }
	public void LotteryGetHistory() { Send(BemConstants.SERVICE_LOTTERY_GET_HISTORY, null); }
}
