using System.Collections.Generic;

/// <summary>
/// Top-up channels the server reports: card carriers, in-app purchase and SMS packages. A status
/// of -1 means under maintenance, 1 a promotion, anything else normal.
/// </summary>
public class PaymentInfo {

	public string mHtmlTyGia = string.Empty;
	public int mViettelStatus;
	public int mVinaStatus;
	public int mMobiStatus;
	public int mIapStatus;
	public List<SmsInfo> mLstSmsInfo = new List<SmsInfo>();

	/// <summary>
	/// The card status covers all carriers and Mobi has its own on top. A running channel shows
	/// the promotion badge while the card bonus is above 0.
	/// </summary>
	public void SetTheCaoStatus(int theCaoStatus, int mobiStatus, int theCaoKm) {
		int status = (theCaoKm > 0) ? 1 : 0;
		if (theCaoStatus == -1) {
			status = -1;
		}
		mViettelStatus = status;
		mVinaStatus = status;
		mMobiStatus = (mobiStatus == -1) ? -1 : status;
	}

	public void AddSmsInfo(SmsInfo smsInfo) {
		mLstSmsInfo.Add(smsInfo);
	}

	/// <summary>
	/// One SMS package: the text to send, the number to send it to, its price and the koin it
	/// gives.
	/// </summary>
	public class SmsInfo {
		public string serviceCode;
		public int serviceNumber;
		public int status;
		public string strPrice;
		public string strKoin;

		/// <summary>
		/// type is the package status as text; a number or type that does not parse gives 0.
		/// </summary>
		public SmsInfo(string txt, int km, string to, string type, int price) {
			serviceCode = txt;
			int.TryParse(to, out serviceNumber);
			int.TryParse(type, out status);
			strPrice = RallatorUtil.FormatCurrency(price) + " VNĐ";
			strKoin = RallatorUtil.FormatCurrency(km) + " Koin";
		}
	}
}
