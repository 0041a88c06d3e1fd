/*
 * Dialog that moves koin for the mini game. A SetMode call sets the labels and the slider's upper
 * bound, the slider writes a rounded amount into the text field, and the go button parses that
 * field and sends the amount through the session call that matches the mode, then closes.
 */
using UnityEngine;

public class PanelTxMiniTransferKoin : MonoBehaviour {

    public const int MODE_RUT_KOIN = 1;
    public const int MODE_NHAP_KOIN = 2;

    public UILabel mLblKoinTx;
    public UILabel mLblKoinBalance;

    public UIInput mTxtKoin;
    public UILabel mLblTitle;
    public UILabel mLblBtnGo;

    public UISlider mSlider;

    private int mMode = MODE_RUT_KOIN;
    private long mKoinSliderMax = 100L;
    private long mKoinMin = 1000L;

	// Use this for initialization
	void Start () {
        mTxtKoin.value = "0";
	}

    /// <summary>
    /// Maps a slider value of 0..1 to mKoinMin + value*max. It rounds down to tens when the cap is
    /// below 1000 and to hundreds otherwise, then clamps to [min, max]; for example, min 1000, max
    /// 50000 and slider 0.25 give 13500. Slider values of exactly 0 and 1 always give min and max.
    /// </summary>
    public void ValueSliderChanged() {
        float valueSlider = mSlider.value;
        long step = 1000L;
        // A cap below 1000 pulls the minimum down to the cap, so a cap of 750 gives 750 at every
        // slider position.
        if (mKoinMin > mKoinSliderMax) {
            mKoinMin = mKoinSliderMax;
        }
        
        float newKoin = (float)mKoinMin + valueSlider * mKoinSliderMax;
        float koinRound = 0;
        if (mKoinSliderMax < step) {
            koinRound = ((int)newKoin / 10) * 10;
        } else {
            koinRound = ((int)newKoin / 100) * 100;
        }
        if (koinRound < mKoinMin) koinRound = (float) mKoinMin;
        if (koinRound > mKoinSliderMax) koinRound = (float) mKoinSliderMax;
        if (valueSlider == 0f) {
            koinRound = mKoinMin;
        } else if (valueSlider == 1f) {
            koinRound = (float) mKoinSliderMax;
        }
        mTxtKoin.value = RallatorUtil.FormatCurrency((long)koinRound);

    }

    public void SetModeRutKoin(long koinTx, long koinBalance) {
        mMode = MODE_RUT_KOIN;
        mLblTitle.text = "Lấy Koin";
        mLblBtnGo.text = "Lấy Koin";
        mLblKoinTx.text = RallatorUtil.FormatCurrency(koinTx);
        mLblKoinBalance.text = RallatorUtil.FormatCurrency(koinBalance);
        // This mode caps the slider at koinTx; SetModeNhapKoin caps it at koinBalance instead.
        mKoinSliderMax = koinTx;
    }

    public void SetModeNhapKoin(long koinTx, long koinBalance) {
        mMode = MODE_NHAP_KOIN;
        mLblTitle.text = "Nhập Koin";
        mLblBtnGo.text = "Nhập Koin";
        mLblKoinTx.text = RallatorUtil.FormatCurrency(koinTx);
        mLblKoinBalance.text = RallatorUtil.FormatCurrency(koinBalance);
        mKoinSliderMax = koinBalance;
    }

    public void TextKoinValueChanged()
    {
        
    }

    public void ButtonCloseClick() {
        Destroy(this.gameObject);
    } 

    public void ButtonGoClick() {
        try {
            string txtKoin = mTxtKoin.value;
            // Dots are removed before parsing. Text that is still not a number makes long.Parse
            // throw, which shows a toast.
            txtKoin = txtKoin.Replace(".", string.Empty);
            long koinTransfer = long.Parse(txtKoin);
            Debug.Log("------ Transfer koin: " + koinTransfer);

            if (mMode == MODE_NHAP_KOIN) {
                BemContext.GetInstance().session.TaiXiuMiniNhapKoin(koinTransfer);
            } else {
                BemContext.GetInstance().session.TaiXiuMiniRutKoin(koinTransfer);
            }
        } catch (System.Exception e) {
            BemContext.GetInstance().mCurrentScence.ShowToastMessage("Giá trị không hợp lệ");
        }
        // The dialog closes whether or not the amount was valid.
        Destroy(this.gameObject);
    }
	
}
