/// <summary>
/// Collects the ids the client shares with its game services: service ids for requests and replies,
/// event ids that InputHandler raises in response, game type codes, seat positions, login, top-up
/// and level codes, and per-game values. Service ids and event ids are separate numbering spaces
/// whose values often overlap. For example, SERVICE_LOGIN and EVENT_INIT_INFO_COME are both 1, so a
/// number only has meaning together with the set it came from. CP_CODE and PACKAGE_NAME are
/// writable statics read at run time, and every other member is const.
/// </summary>
public class BemConstants
{
    /// <summary>
    /// Const values are copied into calling code when that code is compiled, so a change here
    /// reaches another assembly only after that assembly is rebuilt.
    /// </summary>
    public const string BEM_VERSION = "3.9.9";
    public const string OS_TYPE = "unity";
    public const string PLATFORM = "android";
    /// <summary>
    /// Unlike the constants around it, this is a writable static field, so any code can replace it
    /// at run time. PACKAGE_NAME ends with the same text but is a separate literal and does not
    /// change when CP_CODE does.
    /// </summary>
    public static string CP_CODE = "wm26";
    public static string PACKAGE_NAME = "com.danhbai.brarenix.wm26";
    public const string SUPPORT_PHONES = "0900000000";
    public const string BASE_HELP_URL = "http://help.example";
    /// <summary>
    /// Each game family has its own constant even where the values are equal, so one game's value
    /// can change without affecting the others.
    /// </summary>
    public const int TIME_TL = 30;
    public const int TIME_PHOM = 30;
    public const int TIME_BACAY = 15;
    public const int TIME_LIENG = 20;
    public const int TIME_MAUBINH = 60;
    public const int TIME_POKER = 30;
    /// <summary>
    /// Login type codes start at 1. BemContext.mLastLoginType starts at -1, which matches none of
    /// them.
    /// </summary>
    public const int LOGIN_FACEBOOK = 1;
    public const int LOGIN_QUICK = 2;
    public const int LOGIN_NORMAL = 3;
    /// <summary>
    /// First int of the register reply (event 135) when the account was not made.
    /// </summary>
    public const int REGISTER_FAILED = 0;
    /// <summary>
    /// TOPUP_UNDEFINED is 0, the default of an int, so a fresh BemContext.mTopUpType reads as
    /// undefined.
    /// </summary>
    public const int TOPUP_UNDEFINED = 0;
    public const int TOPUP_NORMAL = 1;
    public const int TOPUP_INAPP_PURCHASE = 2;
    /// <summary>
    /// Clock-face seat positions use the clock hour as the value, except that 12 o'clock is 0,
    /// giving the four seats 0, 3, 6 and 9.
    /// </summary>
    public const int GAME_POS_6H = 6;
    public const int GAME_POS_3H = 3;
    public const int GAME_POS_12H = 0;
    public const int GAME_POS_9H = 9;
    /// <summary>
    /// Numbered seat positions are zero-based: GAME_POS_n is n - 1, so GAME_POS_5 is 4. As a
    /// result, GAME_POS_1 shares 0 with GAME_POS_12H, GAME_POS_4 shares 3 with GAME_POS_3H, and
    /// GAME_POS_7 shares 6 with GAME_POS_6H, so constants from the two sets cannot be case labels
    /// in the same switch.
    /// </summary>
    public const int GAME_POS_1 = 0;
    public const int GAME_POS_2 = 1;
    public const int GAME_POS_3 = 2;
    public const int GAME_POS_4 = 3;
    public const int GAME_POS_5 = 4;
    public const int GAME_POS_6 = 5;
    public const int GAME_POS_7 = 6;
    public const int GAME_POS_8 = 7;
    public const int GAME_POS_9 = 8;
    /// <summary>
    /// Game type codes are plain strings whose values do not always follow the constant name.
    /// GAME_MAU_BINH is "bing" and GAME_3CAY_GA is "bacaynew", so search by value when tracing a
    /// code.
    /// </summary>
    public const string GAME_PHOM = "phom";
    /// <summary>
    /// Each solo variant is its base code with "solo" in front, as "phom" becomes "solophom" and
    /// "tienlenmndc" becomes "solotienlenmndc".
    /// </summary>
    public const string GAME_PHOM_SOLO = "solophom";
    /// <summary>
    /// Several codes begin with another code: "bacay" starts "bacaychuong" and "bacaynew",
    /// "tienlenmn" starts "tienlenmndc" and "tienlenmnnhatantat", "lieng" starts "lieng9p", and
    /// "taixiu" starts "taixiusv". A StartsWith or Contains test on a base code therefore also
    /// matches its variants, while an equality test does not.
    /// </summary>
    public const string GAME_3CAY = "bacay";
    public const string GAME_3CAY_CHUONG = "bacaychuong";
    public const string GAME_3CAY_GA = "bacaynew";
    public const string GAME_TIENLEN_MB = "tienlenmb";
    public const string GAME_TIENLEN_MN = "tienlenmn";
    public const string GAME_TIENLEN_MN_DC = "tienlenmndc";
    public const string GAME_TIENLEN_MN_SOLO = "solotienlenmn";
    public const string GAME_TIENLEN_MN_NHAT_AN_TAT = "tienlenmnnhatantat";
    public const string GAME_TIENLEN_MN_DC_SOLO = "solotienlenmndc";
    public const string GAME_SAM = "sam";
    public const string GAME_POKER = "poker";
    public const string GAME_SAM_SOLO = "solosam";
    public const string GAME_LIENG = "lieng";
    public const string GAME_LIENG_SOLO = "sololieng";
    public const string GAME_MAU_BINH = "bing";
    public const string GAME_MAU_BINH_CHI_AT = "bingnew";
    public const string GAME_LIENG_9P = "lieng9p";
    public const string GAME_XOCDIA = "xocdia";
    public const string GAME_XITO = "xito";
    public const string GAME_BAUCUA = "baucua";
    public const string GAME_CATTE = "catte";
    public const string GAME_TAIXIU_MINI = "taixiusv";
    public const string GAME_TAIXIU = "taixiu";
    public const string GAME_LOTTERY = "xoso";
    /// <summary>
    /// Each REQ_ id is one below the id of the same name without REQ_. XOCDIA_REQ_DAT_CUA_1 is 201
    /// against XOCDIA_DAT_CUA_1 at 202, and XOCDIA_REQ_CAI_HO is 205 against XOCDIA_CAI_HO at 206.
    /// </summary>
    public const int XOCDIA_REQ_DAT_CUA_1 = 201;
    public const int XOCDIA_DAT_CUA_1 = 202;
    public const int XOCDIA_DAT_CUA_2 = 204;
    public const int XOCDIA_REQ_CAI_HO = 205;
    public const int XOCDIA_CAI_HO = 206;
    public const int XOCDIA_LANG_THUA_THIEU = 207;
    public const int XOCDIA_LAMCAI = 208;
    public const int XOCDIA_KETQUA = 209;
    /// <summary>
    /// These three count down from 199, below the rest of the block, and EVENT_XOCDIA_HUYCUOC,
    /// EVENT_XOCDIA_DATLAI and EVENT_XOCDIA_GAPDOI reuse the same numbers.
    /// </summary>
    public const int XOCDIA_HUYCUOC = 199;
    public const int XOCDIA_DATLAI = 198;
    public const int XOCDIA_GAPDOI = 197;
    public const int BEM_TYGIAIAP = 20004;
    public const int SERVICE_CARD_BIT = 20005;
    public const int SERVICE_INVITE_FB = 40000;
    /// <summary>
    /// The mission and server-change ids here equal their event counterparts:
    /// EVENT_MISSON_FACEBOOK, EVENT_MISSION_SHARE_BATTLE, EVENT_CHANGE_SERVER and EVENT_MISSON_DONE
    /// carry the same values, and SERVICE_BLOCK_MESS matches EVENT_BLOCK_MESS at 35.
    /// </summary>
    public const int SERVICE_MISSON_FACEBOOK = 3605;
    public const int SERVICE_MISSION_SHARE_BATTLE = 3606;
    public const int CHANGE_SERVER = 3510;
    public const int SERVICE_MISSON_DONE = 3504;
    public const int SERVICE_BLOCK_MESS = 35;
    /// <summary>
    /// LIST_BLINDS is the same number, 152, as SERVICE_GET_BLIND_RANGE, so only one of the two can
    /// be a case label in a given switch.
    /// </summary>
    public const int LIST_BLINDS = 152;
    public const int SERVICE_PONG = 253;
    public const int SERVICE_ERROR = 64000;
    public const int SERVICE_MSG_SLIDER = 63995;
    public const int SERVICE_MSG_POPUP = 63994;
    public const int SERVICE_ERROR_SILENT = 252;
    public const int SERVICE_DISCONNECT = 254;
    /// <summary>
    /// Lobby services take low ids from 1 to 8, but table services are spread out (51, 52, 68, 350,
    /// 351, 354, 3528), so ids do not group by feature.
    /// </summary>
    public const int SERVICE_LOGIN = 1;
    public const int SERVICE_LIST_ROOM = 2;
    public const int SERVICE_JOIN_ROOM = 3;
    public const int SERVICE_LEAVE_ROOM = 4;
    public const int SERVICE_LIST_TABLE = 5;
    public const int SERVICE_GET_TABLE_PART_BY_PART = 354;
    public const int SERVICE_GET_LIST_TABLE_NAME = 3528;
    public const int SERVICE_GET_RANDOM_TABLE = 68;
    public const int SERVICE_JOIN_RANDOM_TABLE = 351;
    public const int SERVICE_DUPLICATE_LOGIN = 8;
    public const int SERVICE_JOIN_TABLE = 51;
    public const int SERVICE_LEAVE_TABLE = 52;
    public const int SERVICE_LOGOUT = 7;
    public const int SERVICE_REQUEST_EVENTS = 22;
    public const int SERVICE_SET_NUM_PLAYER = 74;
    public const int SERVICE_KICK = 60;
    public const int SERVICE_SET_TBL_PWD = 73;
    public const int SERVICE_SET_BLIND = 70;
    public const int SERVICE_TOGGLE_READY = 53;
    public const int SERVICE_START_GAME = 54;
    public const int SERVICE_RESUME_GAME = 222;
    public const int SERVICE_GET_INIT_CONFIG = 150;
    public const int SERVICE_CHANGE_PWD = 33;
    public const int SERVICE_NAP_THE_CAO = 38;
    public const int SERVICE_REQUEST_GAMB_PLAYER = 87;
    public const int SERVICE_INVITE_PLAYER = 67;
    public const int SERVICE_INVITE_RECEIVED = 69;
    /// <summary>
    /// The safe-box and secondary-password services 3511 to 3514 have event counterparts whose ids
    /// are the service id times ten. For example, SERVICE_PUT_SAFE_BOX 3511 pairs with
    /// EVENT_PUT_SAFE_BOX 35110, and 3514 pairs with EVENT_CHANGE_PASS_SECONDARY 35140.
    /// </summary>
    public const int SERVICE_SET_PASS_SECONDARY = 3513;
    public const int SERVICE_PUT_SAFE_BOX = 3511;
    public const int SERVICE_SAFE_BOX_STATUS = 3512;
    public const int SERVICE_CHANGE_PASS_SECONDARY = 3514;
    /// <summary>
    /// This is an event id placed among the services, and its value 3001 differs from
    /// SERVICE_HOIDAP_ADMIN's 30001.
    /// </summary>
    public const int SERVICE_HOIDAP_ADMIN = 30001;
    public const int EVENT_HOIDAP_ADMIN = 3001;
    public const int SERVICE_HOIDAP_REQUEST = 30000;
    public const int SERVICE_LINK_ACCOUNT = 3014;
    public const int SERVICE_REJECT_LINK_ACCOUNT = 3015;
    public const int SERVICE_LINK_ACCOUNT_SUCCESS = 3016;
    public const int SERVICE_SEND_MSG = 11;
    public const int SERVICE_DELETE_MSG = 13;
    public const int SERVICE_GET_TOP_PLAYER = 9;
    public const int SERVICE_GET_TOP_PLAYER_2 = 45;
    public const int SERVICE_GET_LIST_FRIEND = 14;
    public const int SERVICE_GET_LIST_FRIEND_FB = 26;
    public const int SERVICE_GET_LIST_FRIEND_2 = 30;
    public const int SERVICE_REQUEST_MAKE_FRIEND = 15;
    public const int SERVICE_REPLY_MAKE_FRIEND_REQUEST = 16;
    public const int SERVICE_DELETE_FRIEND = 17;
    public const int SERVICE_GET_LIST_MESSAGE = 12;
    public const int SERVICE_REQUEST_USER_INFO = 10;
    public const int SERVICE_FEED_BACK = 151;
    public const int SERVICE_CHECK_USERNAME_EXISTED = 36;
    public const int SERVICE_REGISTER = 0;
    public const int SERVICE_CREATE_TABLE = 350;
    public const int SERVICE_SET_TABLE_NAME = 3527;
    public const int SERVICE_REQUEST_CAPCHA = 20000;
    public const int SERVICE_REQUEST_CARD_LEGEND = 20001;
    public const int SERVICE_INAPP_ADD_KOIN = 3004;
    public const int SERVICE_INAPP_CHECK = 3005;
    public const int SERVICE_CHOI_THU = 90;
    public const int SERVICE_REQUEST_REG = 63998;
    public const int SERVICE_REQUEST_PURCHASE = 63999;
    public const int SERVICE_GAME_CHAT = 50;
    public const int SERVICE_TINH_DIEM = 62;
    public const int SERVICE_SHOW_STICKER = 96;
    public const int SERVICE_TL_SKIP_TURN = 72;
    public const int SERVICE_DROP_CARD = 57;
    public const int SERVICE_SUPER_WIN = 95;
    public const int SERVICE_BACAY_FLIP_CARD = 200;
    public const int SERVICE_LIENG_TO = 76;
    public const int SERVICE_LIENG_UP_BO = 78;
    public const int SERVICE_GOI_SAM = 85;
    public const int SERVICE_PHOM_DRAW_CARD = 55;
    public const int SERVICE_PHOM_CATCH_CARD = 56;
    public const int SERVICE_PHOM_HA_PHOM = 58;
    public const int SERVICE_PHOM_REQUEST_HA_PHOM = 59;
    public const int SERVICE_PHOM_U = 63;
    public const int SERVICE_PHOM_GUI = 61;
    public const int SERVICE_PHOM_REQUEST_GUI = 64;
    public const int SERVICE_BINH_ARRANGE_DONE = 98;
    public const int SERVICE_BINH_COMPARE_CHI = 99;
    public const int SERVICE_BINH_SUPER_WIN = 97;
    public const int SERVICE_CHUONG_START_BLIND = 88;
    public const int SERVICE_CHUONG_REQUEST_PRIVATE_BET = 86;
    public const int SERVICE_CHUONG_CONFIRM_PRIVATE_BET = 89;
    /// <summary>
    /// Numeric level order differs from listing order. LEVEL_DIAMOND is 1, LEVEL_GOLD 2 and
    /// LEVEL_SILVER 3, while LEVEL_BLACK_DIAMOND through LEVEL_KING run 4 to 10, so comparing
    /// levels with &lt; or &gt; does not follow the order shown here.
    /// </summary>
    public const int LEVEL_NORMAL = 0;
    public const int LEVEL_SILVER = 3;
    public const int LEVEL_GOLD = 2;
    public const int LEVEL_DIAMOND = 1;
    public const int LEVEL_BLACK_DIAMOND = 4;
    public const int LEVEL_RUBY = 5;
    public const int LEVEL_JEWEL_RED = 6;
    public const int LEVEL_EMERALD_RED = 7;
    public const int LEVEL_EMERALD = 8;
    public const int LEVEL_QUEEN = 9;
    public const int LEVEL_KING = 10;
    /// <summary>
    /// Poker uses the 500 block: actions take 506 to 510 and 515 to 516, and setup and dealing take
    /// 500 to 504 and 511 to 514. POKER_PING_TOSTART takes 517 without the SERVICE_ prefix, and the
    /// xito services continue the block at 518 and 519.
    /// </summary>
    public const int SERVICE_POKER_CHECK = 506;
    public const int SERVICE_POKER_CALL = 507;
    public const int SERVICE_POKER_BET = 508;
    public const int SERVICE_POKER_RAISE = 509;
    public const int SERVICE_POKER_FOLD = 510;
    public const int SERVICE_POKER_DEALER = 515;
    public const int SERVICE_POKER_RE_BUYIN = 516;
    public const int SERVICE_POKER_BUYIN = 500;
    public const int SERVICE_POKER_STAND_UP = 501;
    public const int SERVICE_POKER_SMALL_BLIND = 502;
    public const int SERVICE_POKER_BIG_BLIND = 503;
    public const int SERVICE_POKER_DEAL = 504;
    public const int SERVICE_POKER_TURN = 511;
    public const int SERVICE_POKER_DEAL_COMMON_CARDS = 512;
    public const int SERVICE_POKER_END_GAME = 513;
    public const int SERVICE_POKER_DO_SHOW_DOWN = 514;
    public const int POKER_PING_TOSTART = 517;
    /// <summary>
    /// Tai xiu mini ids are not contiguous. Most sit between 246 and 323, the top-koin and transfer
    /// services sit at 3521 and 3520, and the player log sits at 23802 beside
    /// SERVICE_TX_XD_BC_GET_HISTORY_DETAIL at 23801.
    /// </summary>
    public const int SERVICE_TX_MINI_GET_TOP_KOIN = 3521;
    public const int SERVICE_TX_MINI_GET_PLAYER_LOG = 23802;
    public const int SERVICE_TX_MINI_GET_STATE = 248;
    public const int SERVICE_TX_MINI_START_SHAKING = 249;
    public const int SERVICE_TX_MINI_DAT_CUA_REQUEST = 320;
    public const int SERVICE_TX_MINI_RESULT = 247;
    public const int SERVICE_TX_MINI_LOG_RETURN = 319;
    public const int SERVICE_TX_MINI_KOIN_TRANSFER = 3520;
    public const int SERVICE_TX_MINI_DAT_CUA = 246;
    public const int SERVICE_TX_MINI_LIST_PLAYER_BET = 255;
    public const int SERVICE_TX_MINI_JOIN = 322;
    public const int SERVICE_TX_MINI_LEAVE = 321;
    public const int SERVICE_TX_MINI_REQUEST_PHIEN_DETAIL = 323;
    public const int SERVICE_TX_XD_BC_GET_HISTORY_DETAIL = 23801;
    public const int SERVICE_GET_HISTORY_DETAIL = 3526;
    public const int SERVICE_GET_BLIND_RANGE = 152;
    public const int SERVICE_UPLOAD_AVATAR = 3003;
    public const int SERVICE_SET_AVATAR = 251;
    /// <summary>
    /// These service ids are separate from the LOGIN_ type codes above: SERVICE_LOGIN_FACEBOOK is
    /// 100, while LOGIN_FACEBOOK is 1.
    /// </summary>
    public const int SERVICE_LOGIN_FACEBOOK = 100;
    public const int SERVICE_LOGIN_FACEBOOK_NEW = 101;
    public const int SERVICE_LOGIN_QUICK = 357;
    public const int SERVICE_SET_QUICK_PLAY = 91;
    public const int SERVICE_UPDATE_GENDER = 41;
    public const int SERVICE_GET_MISSION_STATUS = 3500;
    public const int SERVICE_UPDATE_BALANCE = 25;
    public const int SERVICE_UPDATE_BALANCE_IN_GAME = 3522;
    public const int SERVICE_MESSAGE_KM = 3006;
    public const int SERVICE_HELP_GAME = 332;
    public const int SERVICE_FORUM_CONTENT = 3507;
    public const int SERVICE_GET_RESUME_INFO = 3007;
    public const int SERVICE_MAIL_RECEIVED = 37;
    public const int SERVICE_MARK_MAIL_READ = 21;
    public const int SERVICE_VERIFY_IAP = 3008;
    public const int SERVICE_GET_PAYMENT_INFO = 3011;
    public const int SERVICE_LOGNAP = 30004;
    public const int SERVICE_QUYENLOI = 30002;
    public const int SERVICE_FACEBOOK_MONEY = 3009;
    public const int SERVICE_CHECK_SERVER_STATUS = 3502;
    public const int SERVICE_MISSION_NEW_STYLE = 3505;
    public const int SERVICE_MORE_GAME = 3508;
    public const int SERVICE_MORE_GAME_MONEY = 3509;
    public const int SERVICE_UPDATE_FRIEND_INFO = 29;
    public const int SERVICE_XITO_CHOOSE_CARD = 518;
    public const int SERVICE_XITO_UPDATE_STATE = 519;
    public const int SERVICE_CHAN_DUOI_BAI = 243;
    public const int SERVICE_CATTE_CHUNG = 244;
    public const int SERVICE_CATTE_TUNG = 245;
    public const int SERVICE_BACAYCHUNG_NEW_BLIND = 196;
    public const int SERVICE_TRANSFER_KOIN = 3515;
    public const int SERVICE_RECEIVE_TRANSFER_KOIN = 3516;
    public const int SERVICE_LIST_TRANSFER_KOIN = 3517;
    public const int SERVICE_STATUS_TRANSFER_KOIN = 3518;
    public const int SERVICE_REPORT = 3535;
    public const int SERVICE_JACKPOT_GET_STATUS = 3523;
    public const int SERVICE_JACKPOT_GET_LOG_WINNER = 3525;
    public const int SERVICE_JACKPOT_BINGO = 3529;
    /// <summary>
    /// Lottery service ids are not in the order of their events. The services are result 1100, bet
    /// 1102, reward 1104, top 1105 and history 1106, while the events are result 411, top 412, bet
    /// 413, reward 414 and history 415, so neither set can be computed from the other by an offset.
    /// </summary>
    public const int SERVICE_LOTTERY_GET_RESULT = 1100;
    public const int SERVICE_LOTTERY_GET_TOP = 1105;
    public const int SERVICE_LOTTERY_BET = 1102;
    public const int SERVICE_LOTTERY_GET_HISTORY = 1106;
    public const int SERVICE_LOTTERY_GET_REWARD = 1104;
    public const int EVENT_MISSON_FACEBOOK = 3605;
    public const int EVENT_BLOCK_MESS = 35;
    public const int EVENT_ERROR_64K = 901;
    public const int EVENT_REQUEST_PURCHASE = 903;
    public const int EVENT_DUPLICATE_LOGIN = 902;
    public const int EVENT_MESSAGE_SLIDER = 904;
    public const int EVENT_MESSAGE_POPUP = 905;
    public const int EVENT_INIT_INFO_COME = 1;
    public const int EVENT_LOGIN_OK = 2;
    public const int EVENT_LOGOUT_OK = 3;
    public const int EVENT_LIST_ROOM_RECEIVED = 4;
    public const int EVENT_JOIN_ROOM_DONE = 5;
    public const int EVENT_LIST_ROOM_TABLE_RECEIVED = 51;
    public const int EVENT_LIST_TABLE_NAME_RECEIVED = 52;
    public const int EVENT_TABLE_NAME_SET = 53;
    public const int EVENT_LEAVE_ROOM_DONE = 6;
    public const int EVENT_JOIN_TABLE_DONE = 7;
    public const int EVENT_LEAVE_TABLE_DONE = 8;
    public const int EVENT_SET_NUM_PLAYER_DONE = 9;
    public const int EVENT_SET_TBL_PWD_DONE = 10;
    public const int EVENT_TOGGLE_READY_DONE = 11;
    public const int EVENT_SET_BLIND_DONE = 12;
    public const int EVENT_GAME_STARTED = 13;
    /// <summary>
    /// Some events take a base event's id with a digit appended. EVENT_LIST_FRIEND_RECEIVED 131
    /// gives 1311 and 1312, EVENT_TOP_PLAYER_RECEIVED 132 gives 1321, and EVENT_USER_INFO_RECEIVED
    /// 133 gives EVENT_AVATAR_UPLOAD_DONE 1331. The same scheme appears for 144, 147, 32, 345, 37,
    /// 38 and 389.
    /// </summary>
    public const int EVENT_LIST_FRIEND_RECEIVED = 131;
    public const int EVENT_LIST_FRIEND_RECEIVED_2 = 1311;
    public const int EVENT_LIST_FRIEND_RECEIVED_FB = 1312;
    public const int EVENT_TOP_PLAYER_RECEIVED = 132;
    public const int EVENT_TOP_PLAYER_RECEIVED_2 = 1321;
    public const int EVENT_LIST_MESSAGE_RECEIVED = 1322;
    public const int EVENT_USER_INFO_RECEIVED = 133;
    public const int EVENT_AVATAR_UPLOAD_DONE = 1331;
    public const int EVENT_CHECK_USERNAME_EXISTED_DONE = 134;
    public const int EVENT_REGISTER_DONE = 135;
    public const int EVENT_CHANGE_PWD_DONE = 136;
    public const int EVENT_NAP_THE_CAO_DONE = 137;
    public const int EVENT_RANDOM_TABLE_RECIEVED = 138;
    public const int EVENT_EVENTS_RECEIVED = 139;
    public const int EVENT_PUT_SAFE_BOX = 35110;
    public const int EVENT_SAFE_BOX_STATUS = 35120;
    public const int EVENT_SET_PASS_SECONDARY = 35130;
    public const int EVENT_CHANGE_PASS_SECONDARY = 35140;
    public const int EVENT_TINH_DIEM = 14;
    public const int EVENT_LIST_INVIED_PLAYER_RECEIVED = 141;
    public const int EVENT_INVITE_RECEIVED = 142;
    public const int EVENT_DELETE_FRIEND_DONE = 143;
    public const int EVENT_REPLY_FRIEND_REQUEST_DONE = 144;
    public const int EVENT_MAKE_FRIEND_REQUEST_RECEIVED = 1441;
    public const int EVENT_FEED_BACK_DONE = 146;
    public const int EVENT_CAPCHA_RECEIVED = 147;
    public const int EVENT_LINK_ACCOUNT = 1471;
    public const int EVENT_LINK_ACCOUNT_SUCCESS = 1472;
    public const int EVENT_INAPP_ADD_KOIN_DONE = 148;
    public const int EVENT_INAPP_CHECK_DONE = 149;
    /// <summary>
    /// In-game events from 14 to 34 are two-digit ids. The binh, chuong and poker events sit at 261
    /// to 278 instead of continuing that run.
    /// </summary>
    public const int EVENT_BACAY_FLIP_CARD = 15;
    public const int EVENT_GAME_CHAT = 16;
    public const int EVENT_TL_SKIP_TURN = 17;
    public const int EVENT_DROP_CARD = 18;
    public const int EVENT_PHOM_CARD_DRAWED = 19;
    public const int EVENT_PHOM_CARD_CATCHED = 20;
    public const int EVENT_PHOM_HA_PHOM_REQUESTED = 21;
    public const int EVENT_PHOM_HA_PHOM_DONE = 22;
    public const int EVENT_PHOM_GUI_REQUESTED = 23;
    public const int EVENT_PHOM_GUI_DONE = 24;
    public const int EVENT_LIENG_TO_DONE = 25;
    public const int EVENT_LIENG_UP_BO_DONE = 26;
    public const int EVENT_BINH_ARRANGE_DONE = 261;
    public const int EVENT_BINH_COMPARE_CHI_DONE = 262;
    public const int EVENT_BINH_SUPER_WIN = 263;
    public const int EVENT_GOI_SAM_DONE = 263;
    public const int EVENT_CHUONG_START_BLIND = 264;
    public const int EVENT_CHUONG_PRIVATE_BET_REQUESTED = 265;
    public const int EVENT_CHUONG_PRIVATE_BET_CONFIRMED = 266;
    public const int EVENT_POKER_STAND_UP = 267;
    public const int EVENT_POKER_BUYIN = 268;
    public const int EVENT_POKER_DEAL = 269;
    public const int EVENT_POKER_TURN = 270;
    public const int EVENT_DEAL_COMMON_CARDS = 271;
    public const int EVENT_POKER_SHOWN_DOWN = 272;
    public const int EVENT_POKER_END_GAME = 273;
    public const int EVENT_POKER_RE_BUYIN = 274;
    public const int EVENT_POKER_CALL = 275;
    public const int EVENT_POKER_FOLD = 276;
    public const int EVENT_POKER_CHECK = 277;
    public const int EVENT_POKER_BET = 278;
    public const int EVENT_SEND_MSG_DONE = 28;
    public const int EVENT_SET_QUICK_PLAY = 29;
    public const int EVENT_UPDATE_GENDER_DONE = 30;
    public const int EVENT_MISSION_STATUS_RECEIVED = 31;
    public const int EVENT_UPDATE_BALANCE_DONE = 32;
    public const int EVENT_UPDATE_BALANCE_IN_GAME = 321;
    public const int EVENT_RESUME_GAME = 33;
    public const int EVENT_SHOW_STICKER = 34;
    public const int EVENT_HELP_GAME = 345;
    public const int EVENT_HELP_GAME_TX_MINI = 3451;
    public const int EVENT_FORUM_CONTENT = 346;
    public const int EVENT_FACEBOOK_MONEY = 347;
    public const int EVENT_CHECK_SERVER_STATUS = 348;
    public const int EVENT_MISSION_NEW_STYLE = 349;
    /// <summary>
    /// These are 350 and 351, the same numbers as SERVICE_CREATE_TABLE and
    /// SERVICE_JOIN_RANDOM_TABLE, so only the id space tells them apart.
    /// </summary>
    public const int EVENT_MORE_GAME = 350;
    public const int EVENT_MORE_GAME_MONEY = 351;
    public const int EVENT_TYGIA = 366;
    public const int EVENT_UPDATE_FRIEND_INFO = 352;
    public const int EVENT_XITO_CHOOSE_CARD = 353;
    /// <summary>
    /// Unlike the xoc dia events further down, these do not reuse service ids. EVENT_XOCDIA_LAMCAI
    /// is 354 while XOCDIA_LAMCAI is 208, and EVENT_XOCDIA_CAIHO is 357 while XOCDIA_CAI_HO is 206.
    /// </summary>
    public const int EVENT_XOCDIA_LAMCAI = 354;
    public const int EVENT_XOCDIA_REQ_CAIHO = 356;
    public const int EVENT_XOCDIA_CAIHO = 357;
    public const int EVENT_XITO_UPDATE_STATE = 358;
    public const int EVENT_CHAN_DUOI_BAI = 359;
    public const int EVENT_CATTE_CHUNG = 360;
    public const int EVENT_CATTE_TUNG = 361;
    public const int EVENT_STATUS_TRANSFER_KOIN = 37;
    public const int EVENT_LOG_TRANSFER_KOIN = 371;
    public const int EVENT_TX_MINI_TOP_KOIN_RECEIVED = 38;
    public const int EVENT_TX_MINI_PLAYER_LOG_RECEIVED = 381;
    public const int EVENT_TX_MINI_STATE_UPDATED = 382;
    public const int EVENT_TX_MINI_START_SHAKING_RECEIVED = 383;
    public const int EVENT_TX_MINI_DAT_CUA_REQUEST_RECEIVED = 384;
    public const int EVENT_TX_MINI_RESULT_RECEIVED = 385;
    public const int EVENT_TX_MINI_LOG_RECEIVED = 386;
    public const int EVENT_TX_MINI_KOIN_TRANSFER_DONE = 387;
    public const int EVENT_TX_MINI_DAT_CUA_DONE = 388;
    public const int EVENT_TX_MINI_PHIEN_DETAIL_RECEIVED = 389;
    public const int EVENT_TX_MINI_LIST_PLAYER_BET_RECEIVED = 3891;
    public const int EVENT_TX_XD_BC_HISTORY_DETAIL_RECEIVED = 390;
    public const int EVENT_HISTORY_DETAIL_RECEIVED = 391;
    /// <summary>
    /// Jackpot events 401 to 403 follow the order of services 3523, 3525 and 3529.
    /// </summary>
    public const int EVENT_JACKPOT_STATUS_RECEIVED = 401;
    public const int EVENT_JACKPOT_LOG_WINNER_RECEIVED = 402;
    public const int EVENT_JACKPOT_BINGO_RECEIVED = 403;
    public const int EVENT_LOTTTERY_RESULT_RECEIVED = 411;
    public const int EVENT_LOTTTERY_TOP_RECEIVED = 412;
    public const int EVENT_LOTTTERY_BET_DONE = 413;
    public const int EVENT_LOTTTERY_REWARD_RECEIVED = 414;
    public const int EVENT_LOTTTERY_HISTORY_RECEIVED = 415;
    /// <summary>
    /// These events keep the id of the service that raises them (InputHandler maps 197 to 197 and
    /// so on).
    /// </summary>
    public const int EVENT_XOCDIA_GAPDOI = 197;
    public const int EVENT_XOCDIA_DATLAI = 198;
    public const int EVENT_XOCDIA_HUYCUOC = 199;
    public const int EVENT_XOCDIA_REQ_DAT_CUA = 201;
    public const int EVENT_XOCDIA_DAT_CUA = 202;
    public const int EVENT_XOCDIA_KETQUA = 209;
    public const int EVENT_MISSON_DONE = 3504;
    public const int EVENT_CHANGE_SERVER = 3510;
    public const int EVENT_MISSION_SHARE_BATTLE = 3606;
    /// <summary>
    /// Raised by the client itself, never by InputHandler.
    /// </summary>
    public const int EVENT_DISPLAY_TOAST_MESSAGE = 906;
    public const int EVENT_LOGIN_FB_RESPONSE = 907;

}
