/*
 * Constant Vietnamese messages for the table; TABLE_QUICK_NOTIFY holds a {0} slot for the turn
 * wait time in seconds.
 */
using UnityEngine;

public class Lang {

	public Lang () {}

	public const string TABLE_QUICK_NOTIFY = "Bàn thiết lập ở chế độ chơi nhanh, thời gian chờ mỗi lượt là {0} giây";
	public const string TABLE_IS_PLAY = "Bàn đang chơi. Hãy chờ ít phút.";
}
