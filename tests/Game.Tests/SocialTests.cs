/*
 * Exercises the lobby's social and money features end to end: each test reaches a scene through
 * the client's own buttons, acts through its click handlers and text fields, then checks both what
 * the client shows and the server's Account of that name. State that other players would otherwise
 * create is planted directly on the server's accounts (friends, inbox, transfers, message
 * blocking) before the client asks for it. OpenFriends, Shop, OpenTransfer and FreeKoin each open
 * a scene and wait until the server's data has filled it, and Collects finishes both transfer
 * tests. A test switches account by backing out to the login scene of the same running player, and
 * checks what the device would open by capturing output with Logged.
 */
using System.Net.Sockets;
using Prime31;
using StandIn;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Friends, messages, admin chat, feedback, top-up, koin transfer, the safe box and free-koin missions, from the lobby, against the server stand-in.</summary>
public class SocialTests : JobTest
{
	/// <summary>Simulated seconds to wait for the server's answer (frames come slower on a loaded machine).</summary>
	const float Wait = 30;
	/// <summary>
	/// Hides JobTest.ShowsSoon so that one-argument calls in this class wait Wait (30 seconds)
	/// instead of the base's 10.
	/// </summary>
	new static bool ShowsSoon(string text, float seconds = Wait) { return JobTest.ShowsSoon(text, seconds); }

	static void OpenFriends()
	{
		Object.FindObjectOfType<GamesScene>().ButtonFriendClick();
		WaitFor("SceneFriend");
	}

	/// <summary>
	/// Null until the friend list holds a cell for that name, so it also serves as a wait
	/// condition.
	/// </summary>
	static CellFriend FriendCell(string name) { return Find<CellFriend>(c => c.protoUser.username == name); }

	[Fact]
	public void AFriendAddedFromTheTopListShowsInTheFriendList()
	{
		// Register starts and ends on the login scene, so a second account can register straight
		// after it and InLobby can follow.
		Register("bob01", "secret1");
		InLobby("alice01");
		Tap("icon_daigia");
		WaitFor("SceneTopRich");
		// Polled until the top list has arrived from the server.
		Assert.True(UnityPlayer.RunUntil(() => Find<CellTopRich>(c => c.protoUser.username == "bob01") != null, Wait));
		Find<CellTopRich>(c => c.protoUser.username == "bob01").GetComponent<ButtonBaseScript>().ButtonClick();
		UnityPlayer.Frame(0.05f);
		Object.FindObjectOfType<PanelPlayerInfo>().ButtonMakeFriendClick();
		// The friendship is added on both sides: bob01's server list gains alice01 as well.
		Assert.True(ShowsSoon("Bạn và bob01 đã là bạn bè"));
		Assert.Contains("alice01", Held("bob01").Friends);
		Object.FindObjectOfType<TopRichScene>().ButtonBackClick();
		WaitFor("SceneGames");
		OpenFriends();
		Assert.True(UnityPlayer.RunUntil(() => FriendCell("bob01") != null, Wait));
		// With one friend, the panel's name and status labels show bob01, who has never logged in
		// and so reads Offline.
		Assert.Equal("bob01", Label("AnchorCenter/PanelFriend/LabelScreenName"));
		Assert.Equal("Offline", Label("AnchorCenter/PanelFriend/LabelOnlineStt"));
	}

	[Fact]
	public void SearchFiltersTheFriendsAndDeleteRemovesOne()
	{
		Register("bob01", "secret1");
		Register("carol01", "secret1");
		// Friendships are planted on the server for both sides; alice01's side is added after her
		// login but before the friend scene opens, and the scene still lists them.
		Held("bob01").Friends.Add("alice01");
		Held("carol01").Friends.Add("alice01");
		InLobby("alice01");
		Held("alice01").Friends.UnionWith(new[] { "bob01", "carol01" });
		OpenFriends();
		Assert.True(UnityPlayer.RunUntil(() => FriendCell("carol01") != null, Wait));
		// The upper-case CAR still finds carol01 and hides bob01.
		Type("UI Root/AnchorCenter/PanelFriend/PanelSearchId/TextChat", "CAR");
		Object.FindObjectOfType<FriendScene>().SearchFriendToId();
		UnityPlayer.Frame(0.05f);
		Assert.Equal(new[] { "carol01" }, Object.FindObjectsOfType<CellFriend>().Select(c => c.protoUser.username));
		// Selecting the cell gives the delete button its target; the deletion drops the friendship
		// on both accounts.
		FriendCell("carol01").GetComponent<ButtonBaseScript>().ButtonClick();
		Object.FindObjectOfType<FriendScene>().ButtonDeleteFriendClick();
		Assert.True(UnityPlayer.RunUntil(() => FriendCell("carol01") == null, Wait));
		Assert.Equal(new[] { "bob01" }, Held("alice01").Friends);
		Assert.DoesNotContain("alice01", Held("carol01").Friends);
	}

	[Fact]
	public void PlayTogetherJoinsTheFriendsTable()
	{
		Register("bob01", "secret1");
		Register("alice01", "secret1");
		Held("bob01").Friends.Add("alice01");
		Held("alice01").Friends.Add("bob01");
		using TcpClient bob = Connect("bob01", "secret1",
			(BemConstants.SERVICE_GET_TABLE_PART_BY_PART, V(new long[0], "tienlenmn")), (BemConstants.SERVICE_JOIN_TABLE, V(new long[] { 0, 0 })));
		// bob01 is already seated at the first tienlenmn table through the raw connection above,
		// which its using declaration keeps open to the end of the test.
		LogIn("alice01", "secret1");
		WaitFor("SceneGames");
		OpenFriends();
		// The friend's status line is built from the game's short title.
		Assert.True(ShowsSoon("Đang chơi " + RallatorUtil.GetShortGameTitleFromCode("tienlenmn")));
		Object.FindObjectOfType<FriendScene>().ButtonPlayTogether();
		WaitFor("SceneGame4");
		Assert.Equal("tienlenmn", BemContext.GetInstance().currentGameCode);
		// The joined table's player list includes bob01.
		Assert.Contains("bob01", StaticData.listPlayer.Cast<BasePlayer>().Select(p => p.username));
	}

	/// <summary>
	/// Fills the open PanelSendMessage's title and content and sends; it serves both a new message
	/// and a reply.
	/// </summary>
	static void Write(string title, string content)
	{
		PanelSendMessage panel = Object.FindObjectOfType<PanelSendMessage>();
		UnityPlayer.Type(panel.transform.Find("Content/TextTitle").gameObject, title);
		UnityPlayer.Type(panel.transform.Find("Content/TextContent").gameObject, content);
		panel.ButtonSendClick();
	}

	[Fact]
	public void AMessageIsSentReadRepliedToAndDeleted()
	{
		Register("bob01", "secret1");
		Register("alice01", "secret1");
		Held("bob01").Friends.Add("alice01");
		Held("alice01").Friends.Add("bob01");
		Held("bob01").BlockMsg = true; // messages from friends only: alice is one
		LogIn("alice01", "secret1");
		WaitFor("SceneGames");
		OpenFriends();
		Assert.True(UnityPlayer.RunUntil(() => FriendCell("bob01") != null, Wait));
		Object.FindObjectOfType<FriendScene>().ButtonSendMsgClick();
		Write("Hello bob", "Play a round?");
		Assert.True(ShowsSoon("Đã gửi tin nhắn tới bob01"));
		// The message body lands in bob01's server inbox as its only entry.
		Assert.Equal("Play a round?", Held("bob01").Inbox.Single().message);

		// Backs out to the login scene and logs in as bob01 within the same player, so the client
		// switches accounts without a restart.
		Object.FindObjectOfType<FriendScene>().ButtonBackClick();
		WaitFor("SceneGames");
		Object.FindObjectOfType<GamesScene>().ButtonBackClick();
		WaitFor("SceneLogin");
		LogIn("bob01", "secret1");
		WaitFor("SceneGames");
		// The lobby's message badge counts the one unread message.
		Assert.Equal("1", Object.FindObjectOfType<GamesScene>().mGoNotifyMsg.transform.Find("Label").GetComponent<UILabel>().text);
		OpenFriends();
		FriendScene friends = Object.FindObjectOfType<FriendScene>();
		// Tab 2 lists the received messages.
		friends.ButtonTabClick(2);
		Assert.True(UnityPlayer.RunUntil(() => Object.FindObjectOfType<CellMessage>() != null, Wait));
		friends.TableCellMessageClick(Object.FindObjectOfType<CellMessage>().gameObject);
		UnityPlayer.Frame(0.05f);
		Assert.True(Shows("Hello bob") && Shows("Play a round?") && Shows("alice01"));
		Object.FindObjectOfType<PanelReadMessage>().ButtonReplyClick();
		// Reply opens the send panel already addressed to alice01.
		Assert.True(Shows("Trả lời:alice01"));
		Write("Re: hello", "Yes, at table 1");
		Assert.True(ShowsSoon("Đã gửi tin nhắn tới alice01"));
		Assert.Equal("Yes, at table 1", Held("alice01").Inbox.Single().message);
		Object.FindObjectOfType<PanelReadMessage>().ButtonDeleteMsgClick();
		// Deleting clears both the list cell and bob01's server inbox.
		Assert.True(UnityPlayer.RunUntil(() => Object.FindObjectOfType<CellMessage>() == null && Held("bob01").Inbox.Count == 0, Wait));
	}

	[Fact]
	public void AQuestionToTheAdminShowsInTheChat()
	{
		// Logged wraps the whole login, so the line reporting that admin chat is shown must be
		// written on the way to the lobby.
		Assert.Contains("Show admin chat: True", Logged(() => InLobby("alice01")));
		Object.FindObjectOfType<GamesScene>().ButtonHoidapClick();
		WaitFor("SceneHoiDapAM");
		HoidapScene chat = Object.FindObjectOfType<HoidapScene>();
		GameObject input = chat.transform.Find("AnchorCenter/TextChat").gameObject;
		UnityPlayer.Type(input, "How do I top up?");
		chat.ButtonChatClick();
		Assert.True(UnityPlayer.RunUntil(() => Object.FindObjectOfType<CellHoiDapUs>() != null, Wait));
		Assert.Equal("How do I top up?", Object.FindObjectOfType<CellHoiDapUs>().transform.Find("LabelMsgContent").GetComponent<UILabel>().text);
		UnityPlayer.Type(input, "And the safe?");
		chat.ButtonChatClick();
		Assert.True(UnityPlayer.RunUntil(() => Object.FindObjectsOfType<CellHoiDapUs>().Length == 2, Wait));
		// Sorted before comparing, so the order in which the cells are found does not matter.
		Assert.Equal(new[] { "And the safe?", "How do I top up?" }, Object.FindObjectsOfType<CellHoiDapUs>().Select(c => c.transform.Find("LabelMsgContent").GetComponent<UILabel>().text).OrderBy(t => t));
		// The input is emptied after each send.
		Assert.Equal("", input.GetComponent<UIInput>().value);
		UnityPlayer.Type(input, "   ");
		chat.ButtonChatClick(); // the client empties the list before it sends; the answer lists the same two again
		Assert.True(UnityPlayer.RunUntil(() => Object.FindObjectsOfType<CellHoiDapUs>().Length == 2, Wait));
		Assert.Equal(new[] { "And the safe?", "How do I top up?" }, Object.FindObjectsOfType<CellHoiDapUs>().Select(c => c.transform.Find("LabelMsgContent").GetComponent<UILabel>().text).OrderBy(t => t));
	}

	[Fact]
	public void FeedbackFromTheHomeMenuReachesTheServer()
	{
		InLobby("alice01");
		Object.FindObjectOfType<GamesScene>().ButtonMenuClick();
		Object.FindObjectOfType<PanelHomeMenu>().ButtonFeedbackClick();
		PanelFeedback panel = Object.FindObjectOfType<PanelFeedback>();
		UnityPlayer.Type(panel.transform.Find("Content/TextFeedback").gameObject, "short");
		panel.ButtonSendClick();
		// Five characters is under the 10-character minimum, so the message shows at once, before
		// any frame runs.
		Assert.True(Shows("Nội dung góp ý quá ngắn. Bạn hãy nhập ít nhất 10 kí tự"));
		UnityPlayer.Type(panel.transform.Find("Content/TextFeedback").gameObject, "Please add more tables");
		panel.ButtonSendClick();
		Assert.True(Shows("Đã gửi tin nhắn góp ý"));
		// The feedback is polled for on the server's list before its single entry is checked.
		Assert.True(UnityPlayer.RunUntil(() => server.Feedback.Any(), 5));
		Assert.Equal("alice01: [unity - 3.9.9] Please add more tables", server.Feedback.Single());
	}

	static PanelTopUp Shop()
	{
		// The shop is opened only once the client holds the payment info.
		Assert.True(UnityPlayer.RunUntil(() => BemContext.GetInstance().mPaymentInfo != null, Wait));
		Object.FindObjectOfType<GamesScene>().ButtonKoinClick();
		Assert.True(UnityPlayer.RunUntil(() => Object.FindObjectOfType<PanelTopUp>().mLstGoTab.Count > 0 && BemContext.GetInstance().htmlLognap != "", Wait)); // its tabs and the server's top-up log
		return Object.FindObjectOfType<PanelTopUp>();
	}

	/// <summary>
	/// Finds a tab by its title label and clicks it.
	/// </summary>
	static void Tab(string title) { Find<TabTopupScript>(t => t.mGoTitle.GetComponent<UILabel>().text == title).ButtonClick(); }

	[Fact]
	public void TheShopShowsRatesAndNoCardIsPaid()
	{
		InLobby("alice01");
		PanelTopUp shop = Shop();
		Assert.Equal(new[] { "Thẻ cào", "SMS", "Thẻ tín dụng", "Tỷ giá", "Lịch sử nạp" }, shop.mLstGoTab.Select(t => t.GetComponent<TabTopupScript>().mGoTitle.GetComponent<UILabel>().text));
		TextAreaScript text = shop.mGoTextArea.GetComponent<TextAreaScript>();
		Tab("Tỷ giá");
		Assert.StartsWith("1 VND = 1 Koin", text.mLabelContent.text);
		Tab("Lịch sử nạp");
		Assert.Equal("Chưa có giao dịch nạp", text.mLabelContent.text);
		Tab("Thẻ cào");
		shop.ButtonViettelClick();
		PanelTheCao card = Object.FindObjectOfType<PanelTheCao>();
		// Pressed first with both fields empty, which shows the prompt for a code and serial.
		card.ButtonTopUpClick();
		Assert.True(Shows("Hãy nhập mã thẻ và số serial"));
		UnityPlayer.Type(card.transform.Find("Content/TextCode").gameObject, "123456785");
		UnityPlayer.Type(card.transform.Find("Content/TextSerial").gameObject, "98765432");
		card.ButtonTopUpClick();
		// The server rejects the card, so the balance stays at the 500000 start and the history
		// still reads empty.
		Assert.True(ShowsSoon("Thẻ không hợp lệ hoặc đã sử dụng"));
		Assert.Equal(500000, Held("alice01").Balance);
		Tab("Lịch sử nạp");
		Assert.Equal("Chưa có giao dịch nạp", text.mLabelContent.text);
	}

	[Fact]
	public void AnSmsPackageOpensTheMessagingAppWithItsCode()
	{
		InLobby("alice01");
		Shop();
		Tab("SMS");
		Assert.Equal(new[] { "10.000 Koin", "55.000 Koin" }, Object.FindObjectsOfType<SmsButton>().Select(b => b.mLblKoin.text));
		// The tap is seen only through the URL the device is told to open, captured by Logged.
		Assert.Contains(" sms:8085?body=NAP10 alice01", Logged(() => Object.FindObjectOfType<SmsButton>().ButtonClick()));
	}

	[Fact]
	public void InAppPurchaseWithoutBillingShowsTheErrorAndPaysNothing()
	{
		InLobby("alice01");
		PanelTopUp shop = Shop();
		Tab("Thẻ tín dụng");
		// The loading text shows first and is gone 3.5 seconds later, with no purchase buttons
		// made.
		Assert.True(Shows("Tải IAP"));
		UnityPlayer.RunFor(3.5f);
		Assert.False(Shows("Tải IAP"));
		Assert.Null(Object.FindObjectOfType<IapButton>());
		// A payment started directly fails on the device, pays nothing and leaves the Koin button
		// at 500.000.
		shop.MakePayment("wm26.type1");
		Assert.True(ShowsSoon("Billing service unavailable on device"));
		UnityPlayer.RunFor(1);
		Assert.Equal(GameServer.StartBalance, Held("alice01").Balance);
		Assert.Equal("500.000", Label("Button Koin/Label"));
	}

	[Fact]
	public void AnInAppPurchaseIsSentForCheckingAndTheServerRefusesIt()
	{
		// The test billing gets six products, wm26.type1 to wm26.type6, priced i * 20 thousand, so
		// type1 costs 20.000 đ.
		GoogleIAB.TestSetBilling("com.example.game", Enumerable.Range(1, 6).Select(i => new GoogleSkuInfo { productId = "wm26.type" + i, title = "Gói " + i, price = i * 20 + ".000 đ" }).ToList());
		GooglePurchase bought = null;
		// keep captures the purchase so that its token can be rebuilt into the expected request
		// below.
		Action<GooglePurchase> keep = p => bought = p;
		GoogleIABManager.purchaseSucceededEvent += keep;
		try {
			InLobby("alice01");
			Shop();
			Tab("Thẻ tín dụng");
			Assert.True(UnityPlayer.RunUntil(() => Object.FindObjectsOfType<IapButton>().Length == 6, Wait));
			// Ordered by product id, so items[0] is wm26.type1.
			IapButton[] items = Object.FindObjectsOfType<IapButton>().OrderBy(b => b.mProductId).ToArray();
			Assert.Equal(new[] { "20.000", "110.000", "500.000", "Gói 4", "Gói 5", "Gói 6" }, items.Select(b => b.mLblKoin.text)); // the server's rates, then the store's titles
			Assert.Equal("20.000 đ", items[0].mLblPrice.text);
			// Verbose makes the server log each request it receives, with its service, size and
			// sender.
			GameServer.Verbose = true;
			string log = Logged(() => { items[0].ButtonClick(); Assert.True(ShowsSoon("Giao dịch chưa được thanh toán")); });
			// The verify request carries this JSON as its one string value; serializing it the
			// same way gives the byte count that the server's log line must show.
			string token = "{\"clientId\":\"1\",\"clientSecret\":\"1\",\"packageName\":\"com.example.game\",\"productId\":\"wm26.type1\",\"purchaseToken\":\"" + bought.purchaseToken + "\"}";
			MemoryStream body = new MemoryStream();
			new BmLibSerializer().Serialize(body, V(new long[0], token));
			Assert.Contains("<- " + BemConstants.SERVICE_VERIFY_IAP + " (" + body.Length + " bytes) from alice01", log);
			Assert.Equal(GameServer.StartBalance, Held("alice01").Balance);
			Assert.Equal("500.000", Label("Button Koin/Label"));
		} finally {
			// Verbose, the subscription and the billing setup are static, so they are put back
			// whether or not the asserts pass.
			GameServer.Verbose = false;
			GoogleIABManager.purchaseSucceededEvent -= keep;
			GoogleIAB.TestSetBilling(null, null);
		}
	}

	static TransferKoinScene OpenTransfer()
	{
		Object.FindObjectOfType<GamesScene>().ButtonMenuClick();
		Object.FindObjectOfType<PanelHomeMenu>().ButtonKoinTranserClick();
		WaitFor("SceneKoinTransfer");
		return Object.FindObjectOfType<TransferKoinScene>();
	}

	/// <summary>
	/// Types into a child of the first T found, by a path relative to it.
	/// </summary>
	static void Type<T>(string path, string text) where T : Component { UnityPlayer.Type(Object.FindObjectOfType<T>().transform.Find(path).gameObject, text); }

	[Fact]
	public void KoinGoesToAFriendWithTheSecondPasswordAndIsCollected()
	{
		Register("bob01", "secret1");
		InLobby("alice01");
		TransferKoinScene transfer = OpenTransfer();
		// With no second password yet, the button reads Đặt MK cấp 2; it reads Đổi MK cấp 2 as
		// soon as one is set.
		Assert.True(UnityPlayer.RunUntil(() => transfer.mLblBtnChangePwd.text == "Đặt MK cấp 2", Wait));
		transfer.ButtonChange2ndPwdClick();
		Type<PanelSetPwdKet>("Content/TextPwd1", "safe12");
		Type<PanelSetPwdKet>("Content/TextPwd2", "safe12");
		Object.FindObjectOfType<PanelSetPwdKet>().ButtonSetPwdKetClick();
		Assert.Equal("Đổi MK cấp 2", transfer.mLblBtnChangePwd.text);
		UnityPlayer.Frame(0.05f);
		transfer.ButtonChange2ndPwdClick();
		Type<PanelChangePwdKet>("Content/TextPwdOld", "safe12");
		Type<PanelChangePwdKet>("Content/TextPwdNew1", "safe34");
		Type<PanelChangePwdKet>("Content/TextPwdNew2", "safe34");
		Object.FindObjectOfType<PanelChangePwdKet>().ButtonChangePwdClick();
		Assert.True(ShowsSoon("Đổi mật khẩu cấp 2 thành công"));
		// The server now holds safe34.
		Assert.Equal("safe34", Held("alice01").Pwd2);

		UnityPlayer.Type(transfer.mInputPlayerId.gameObject, "bob01");
		UnityPlayer.Type(transfer.mInput2ndPwd.gameObject, "safe34");
		// Typed with a thousands dot; the server moves 20000 and takes 400 on top, so alice01 ends
		// 20400 below the start.
		UnityPlayer.Type(transfer.mInputKoin.gameObject, "20.000");
		transfer.ButtonTransferClick();
		Assert.True(ShowsSoon("Đã chuyển 20000 Koin cho bob01 (phí 400)"));
		Assert.Equal(GameServer.StartBalance - 20400, Held("alice01").Balance);
		// the send log's reply comes after the receive tab is open: only the empty receive log shows
		transfer.mGoTabSend.GetComponent<TabTopupScript>().ButtonClick();
		transfer.mGoTabReceive.GetComponent<TabTopupScript>().ButtonClick();
		Assert.True(UnityPlayer.RunUntil(() => transfer.mGoMsgEmptyLog.activeSelf, Wait));
		UnityPlayer.Frame(0.05f);
		// The receive tab has no log cell, even after a frame.
		Assert.Null(Object.FindObjectOfType<CellLogTransfer>());
		transfer.mGoTabSend.GetComponent<TabTopupScript>().ButtonClick();
		Assert.True(UnityPlayer.RunUntil(() => Object.FindObjectOfType<CellLogTransfer>() != null, Wait));
		CellLogTransfer sent = Object.FindObjectOfType<CellLogTransfer>();
		// The send log names bob01 and shows the transfer not yet collected.
		Assert.Equal(("Người nhận: bob01", "Chưa nhận"), (sent.mLblName.text, sent.mLblStatus.text));

		transfer.ButtonBackClick();
		WaitFor("SceneGames");
		Object.FindObjectOfType<GamesScene>().ButtonBackClick();
		WaitFor("SceneLogin");
		LogIn("bob01", "secret1");
		WaitFor("SceneGames");
		transfer = OpenTransfer();
		// bob01 collects from the receive tab of the transfer scene.
		transfer.mGoTabReceive.GetComponent<TabTopupScript>().ButtonClick();
		Collects("alice01", 20000);
	}

	[Fact]
	public void KoinSentToMeIsCollectedFromTheTableMenu()
	{
		Register("bob01", "secret1");
		// A transfer of 1000 Koin from bot_an, planted straight on bob01's account; Collects
		// expects the amount that sits in its title.
		Held("bob01").Transfers.Add(new bem.proto.Message { id = 99, sender = "bot_an", message = "bob01", title = "1000" });
		LogIn("bob01", "secret1");
		WaitFor("SceneGames");
		// Two taps from the lobby reach the tienlenmn table list.
		Tap("game_tlmn_full");
		UnityPlayer.Frame(0.05f);
		Tap("game_tlmn");
		JoinBlind100<GameTienlen>();
		Object.FindObjectOfType<GameScriptFactory>().ButtonBackClick();
		// The in-game menu's collect-Koin entry lists the same received transfer.
		Object.FindObjectOfType<PanelInGameMenu>().ButtonNhanKoinClick();
		Collects("bot_an", 1000);
	}

	/// <summary>bob01's received transfer from that sender shows as received, with its receive button, and is collected.</summary>
	void Collects(string sender, long koin)
	{
		// Checks bob01's balance whoever the sender is, and takes that balance to be at the start
		// before the collection.
		Assert.True(UnityPlayer.RunUntil(() => Object.FindObjectOfType<CellLogTransfer>() != null, Wait));
		CellLogTransfer got = Object.FindObjectOfType<CellLogTransfer>();
		Assert.Equal("Người gửi: " + sender, got.mLblName.text);
		Assert.True(got.mGoBtnReceive.activeSelf);
		got.ButtonReceiveClick();
		Assert.True(ShowsSoon("Bạn đã nhận " + koin + " Koin"));
		Assert.Equal(GameServer.StartBalance + koin, Held("bob01").Balance);
	}

	/// <summary>A drag of the panel's slider (its change runs the panel's ValueSliderChanged, as the editor wired it).</summary>
	static void Slide(Component panel, float value) { panel.transform.Find("Content/ControlSlider").GetComponent<UISlider>().value = value; }

	[Fact]
	public void KoinGoIntoTheSafeBoxAndComeBackOut()
	{
		InLobby("alice01");
		Object.FindObjectOfType<GamesScene>().ButtonInfoClick();
		WaitFor("ScenePlayerInfo");
		PlayerInfoScene info = Object.FindObjectOfType<PlayerInfoScene>();
		// Opens the safe-box panel; before any second password is set, it shows Đặt mật khẩu.
		info.transform.Find("AnchorCenter/ButtonSafeBox").GetComponent<ButtonToggle>().ButtonClick();
		string inSafe = "AnchorCenter/PanelSafeBox/TextPwd2/Label";
		Assert.True(ShowsSoon("Đặt mật khẩu"));
		// With no password set, the withdraw button opens PanelSetPwdKet, which is filled below.
		info.RutKoinOnClick();
		Type<PanelSetPwdKet>("Content/TextPwd1", "safe12");
		Type<PanelSetPwdKet>("Content/TextPwd2", "safe12");
		Object.FindObjectOfType<PanelSetPwdKet>().ButtonSetPwdKetClick();
		Assert.True(ShowsSoon("Đổi mật khẩu"));
		// With a password set, a withdrawal from the empty safe is refused.
		info.RutKoinOnClick();
		Assert.True(Shows("Tiền trong két không đủ để rút!"));

		info.GuiKoinOnClick();
		PanelGuiKoinKet put = Object.FindObjectOfType<PanelGuiKoinKet>();
		UnityPlayer.Frame(0.05f);
		// At 0.15 the slider chooses 56.444; putting that in takes the balance from 500000 to
		// 443556.
		Slide(put, 0.15f);
		Assert.Equal("56.444", put.mGoTextBlind.transform.Find("Label").GetComponent<UILabel>().text);
		Type<PanelGuiKoinKet>("Content/TextPwd1", "safe12");
		put.ButtonGuiKoinClick();
		Assert.True(UnityPlayer.RunUntil(() => Label(inSafe) == "56.444 Koin", Wait));
		Assert.Equal(443556, Held("alice01").Balance);

		info.RutKoinOnClick();
		PanelRutKoinKet take = Object.FindObjectOfType<PanelRutKoinKet>();
		UnityPlayer.Frame(0.05f);
		// At 0 the slider chooses 1.000, so the safe drops from 56.444 to 55.444 and the balance
		// rises to 444556.
		Slide(take, 0);
		Type<PanelRutKoinKet>("Content/TextPwd1", "safe12");
		take.ButtonRutKoinClick();
		Assert.True(UnityPlayer.RunUntil(() => Label(inSafe) == "55.444 Koin", Wait));
		Assert.Equal((444556L, 55444L), (Held("alice01").Balance, Held("alice01").Safe));
	}

	static FreeKoinScene FreeKoin()
	{
		Object.FindObjectOfType<GamesScene>().ButtonFreeKoinClick();
		WaitFor("SceneFreeKoin");
		// The arrival of mission 14 is taken as the sign that the mission list has loaded.
		Assert.True(UnityPlayer.RunUntil(() => Mission(14) != null, Wait));
		return Object.FindObjectOfType<FreeKoinScene>();
	}

	static CellMission Mission(int id) { return Find<CellMission>(c => c.protoMission.id == id); }

	[Fact]
	public void TheDailyCodeFromTheMissionListPaysOnce()
	{
		InLobby("alice01");
		FreeKoin();
		Assert.Equal(new[] { "Quà hằng ngày", "Facebook", "Đánh giá", "Xác thực số điện thoại", "Đổi quà", "Mã giới thiệu" },
			Object.FindObjectsOfType<CellMission>().Select(c => c.transform.Find("LabelDailyTitle").GetComponent<UILabel>().text));
		Mission(8).buttonDoneClick();
		PanelGetKoinDaily daily = Object.FindObjectOfType<PanelGetKoinDaily>();
		// The code to type is the one the panel itself shows.
		string code = daily.transform.Find("Content/Sprite/LabelCode").GetComponent<UILabel>().text;
		Type<PanelGetKoinDaily>("Content/TextInput", "wrong");
		daily.ButtonDone();
		Assert.True(ShowsSoon("Mã nhận Koin không đúng"));
		// The panel is reopened after the wrong code.
		Mission(8).buttonDoneClick();
		Type<PanelGetKoinDaily>("Content/TextInput", code);
		Object.FindObjectOfType<PanelGetKoinDaily>().ButtonDone();
		Assert.True(ShowsSoon("Quà hằng ngày: bạn nhận được 5000 Koin"));
		// Waits for the mission to come back with status 1; its button then reads Đã hoàn thành.
		Assert.True(UnityPlayer.RunUntil(() => Mission(8) != null && Mission(8).protoMission.status == 1, Wait));
		Assert.Equal("Đã hoàn thành", Mission(8).lblButtonMission.GetComponent<UILabel>().text);
		Assert.Equal(GameServer.StartBalance + 5000, Held("alice01").Balance);
	}

	[Fact]
	public void RatingTheAppPaysAndOpensTheStore()
	{
		InLobby("alice01");
		FreeKoin();
		// The 1.2 seconds of frames run inside Logged, so the URL opened after the tap is
		// captured.
		string log = Logged(() => { Mission(4).buttonDoneClick(); UnityPlayer.RunFor(1.2f); });
		Assert.Contains("[device] OpenURL https://store.example/app", log);
		Assert.True(ShowsSoon("Đánh giá: bạn nhận được 5000 Koin"));
		Assert.Equal(GameServer.StartBalance + 5000, Held("alice01").Balance);
	}

	[Fact]
	public void VerifyingThePhoneOpensAnSmsToTheServiceNumber()
	{
		InLobby("alice01");
		FreeKoin();
		Mission(10).buttonDoneClick();
		Assert.True(Shows("Nhắn tin XT alice01 tới 8085 để xác thực số điện thoại"));
		// Yes on the confirm box opens an SMS with the same text and number.
		Assert.Contains("[device] OpenURL sms:8085?body=XT alice01", Logged(() => Object.FindObjectOfType<ConfirmBoxScript>().ButtonYesClick()));
	}

	[Fact]
	public void AFriendsReferralCodePaysOnce()
	{
		Register("bob01", "secret1");
		InLobby("alice01");
		FreeKoin();
		Mission(14).buttonDoneClick();
		PanelCodePresent box = Object.FindObjectOfType<PanelCodePresent>();
		// With no code typed, the prompt shows at once.
		box.agreeClick();
		Assert.True(Shows("Hãy nhập mã giới thiệu!"));
		// The player's own name is refused by the server; bob01's name then pays 10000.
		Type<PanelCodePresent>("Content/TextCode", "alice01");
		box.agreeClick();
		Assert.True(ShowsSoon("Mã giới thiệu không hợp lệ"));
		UnityPlayer.Frame(0.05f);
		Mission(14).buttonDoneClick();
		Type<PanelCodePresent>("Content/TextCode", "bob01");
		Object.FindObjectOfType<PanelCodePresent>().agreeClick();
		Assert.True(ShowsSoon("Mã giới thiệu: bạn nhận được 10000 Koin"));
		Assert.Equal(GameServer.StartBalance + 10000, Held("alice01").Balance);
	}

	[Fact]
	public void APresentIsExchangedForAPhoneCard()
	{
		InLobby("alice01");
		FreeKoin();
		Mission(12).buttonDoneClick();
		WaitFor("SceneFreeKoinPresent");
		SceneFreeKoinPresent present = Object.FindObjectOfType<SceneFreeKoinPresent>();
		Assert.Equal("Mã giới thiệu của bạn: alice01", present.present_attentionLbl.text);
		// Sharing the code goes out through an Android activity call, which shows in the log.
		Assert.Contains(".currentActivity.startActivity", Logged(present.presentShareCode));
		present.presentExchangeCardClick();
		Object.FindObjectOfType<PanelExchangeCard>().viettelClick();
		Assert.True(ShowsSoon("Đã đổi Thẻ Viettel 100000đ, mã thẻ ở trong hộp thư"));
		// The 100000đ card costs 120000 Koin, and its code arrives as alice01's only inbox
		// message.
		Assert.Equal(GameServer.StartBalance - 120000, Held("alice01").Balance);
		Assert.StartsWith("Thẻ Viettel 100000đ: mã thẻ ", Held("alice01").Inbox.Single().message);
	}

	[Fact]
	public void FacebookMissionsPayForALikeAShareAndInvitedFriendsOnceSignedIn()
	{
		// Two friend ids go into the persistent data directory before login, for the invite below.
		File.WriteAllLines(Path.Combine(UnityPlayer.PersistentDataPath, "facebook-friends.txt"), new[] { "100000000000001", "100000000000002" });
		InLobby("alice01");
		FreeKoin().ButtonFacebookClick();
		WaitFor("SceneFreeKoinFacebook");
		FreeKoinFacebookScene fb = Object.FindObjectOfType<FreeKoinFacebookScene>();
		Assert.True(ShowsSoon("Thích trang của trò chơi"));
		// Before the Facebook login, a like only asks the player to log in.
		fb.ButtonLikeClick();
		Assert.True(ShowsSoon("Đăng nhập Facebook để sử dung được chức năng này."));
		fb.ButtonLoginFacebookClick();
		// After the login, the like button shows as liked and the log-out label appears.
		Assert.True(UnityPlayer.RunUntil(() => fb.goBtnLike.GetComponent<UISprite>().spriteName == "fb_liked", Wait));
		Assert.True(Shows("Thoát facebook"));
		// The second like opens the page's URL and pays 5000, then the button is hidden.
		string log = Logged(() => { fb.ButtonLikeClick(); UnityPlayer.RunFor(1.2f); });
		Assert.Contains("[device] OpenURL https://facebook.com/gamebai", log);
		Assert.True(ShowsSoon("Thích trang: bạn nhận được 5000 Koin"));
		Assert.True(UnityPlayer.RunUntil(() => !fb.goBtnLike.activeSelf, Wait));
		fb.ButtonShareFacebookClick();
		Assert.True(ShowsSoon("Chia sẻ: bạn nhận được 5000 Koin"));
		Assert.True(UnityPlayer.RunUntil(() => fb.goTxtShareDone.activeSelf, Wait));
		fb.ButtonInviteClick();
		Assert.True(ShowsSoon("Mời bạn bè: bạn nhận được 2000 Koin"));
		fb.ButtonInviteClick(); // the same friends again pay nothing
		UnityPlayer.RunFor(2f);
		// 5000 for the like, 5000 for the share and 2000 for the invite make 12000.
		Assert.Equal(GameServer.StartBalance + 12000, Held("alice01").Balance);
	}
}
