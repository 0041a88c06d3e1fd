using UnityEngine;

/// <summary>
/// Button for one SMS top-up package; a click hands the package to SmsClickCallBack.
/// </summary>
public class SmsButton : MonoBehaviour {

	public delegate void SmsClickDelegate(PaymentInfo.SmsInfo smsInfo);
	public SmsClickDelegate SmsClickCallBack;

	public UILabel mLblPrice;
	public UILabel mLblKoin;

	private PaymentInfo.SmsInfo mSmsInfo;

	public void SetData(PaymentInfo.SmsInfo smsInfo) {
		mSmsInfo = smsInfo;
		mLblPrice.text = smsInfo.strPrice;
		mLblKoin.text = smsInfo.strKoin;
	}

	public void ButtonClick() {
		if (SmsClickCallBack != null) {
			SmsClickCallBack(mSmsInfo);
		}
	}
}
