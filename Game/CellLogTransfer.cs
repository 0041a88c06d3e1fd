/*
 * Shows one coin-transfer log entry and lets the user claim a pending incoming transfer. SetData
 * takes one of the four type constants and uses it to choose the name prefix and whether the
 * status label or the receive button is visible. ButtonReceiveClick hands the stored message to
 * ReceiveTransferCallBack. LoadAvatarImage starts at most one avatar download after each SetData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CellLogTransfer : MonoBehaviour {
	/// <summary>
	/// Type codes for SetData: 1 and 2 are sent transfers, 3 and 4 are received ones.
	/// </summary>
	public const int LOG_SEND_ALREADY_RECEIVE = 1;
	public const int LOG_SEND_NOT_RECEIVE_YET = 2;
	public const int LOG_RECEIVE_DONE = 3;
	public const int LOG_RECEIVE_NOT_YET = 4;

	const int AVATAR_SIZE = 100;

	[HideInInspector]
	public bool mIsLoadAvtImage = false;
	
	[HideInInspector]
	public bem.proto.Message protoLog = null;
	[HideInInspector]
	public Texture2D textureAvt = null;

	public UILabel mLblKoin;
	public UILabel mLblName;
	public UILabel mLblTime;
	public UILabel mLblStatus;

	public GameObject mGoStatus;
	public GameObject mGoBtnReceive;

	public delegate void DelegateReceiveTransfer(bem.proto.Message proto);
	public DelegateReceiveTransfer ReceiveTransferCallBack;

	public void SetPosition(Vector2 vector) {
		this.gameObject.transform.localPosition = vector;
	}

	public void SetData(bem.proto.Message proto, int type) {
		mIsLoadAvtImage = false;
		this.protoLog = proto;

		string userInfo = string.Empty;
		// The prefix depends on direction, but both take proto.sender. A type outside 1 to 4
		// leaves userInfo empty and changes no visibility.
		if (type == LOG_SEND_ALREADY_RECEIVE || type == LOG_SEND_NOT_RECEIVE_YET) {
			userInfo = "Người nhận: " + proto.sender;
		} else if (type == LOG_RECEIVE_DONE || type == LOG_RECEIVE_NOT_YET) {
			userInfo = "Người gửi: " + proto.sender;
		}
		// The amount is read from the message's title field and formatted as currency.
		string transferAmount = RallatorUtil.FormatCurrency(proto.title);
		string time = proto.date;

		mLblKoin.text = transferAmount;
		mLblName.text = userInfo;
		mLblTime.text = time;
		if (type == LOG_SEND_ALREADY_RECEIVE) {
			mGoBtnReceive.SetActive(false);
			mGoStatus.SetActive(true);
			mLblStatus.text = "Đã nhận";
		} else if (type == LOG_SEND_NOT_RECEIVE_YET) {
			mGoBtnReceive.SetActive(false);
			mGoStatus.SetActive(true);
			mLblStatus.text = "Chưa nhận";
		} else if (type == LOG_RECEIVE_DONE) {
			mGoBtnReceive.SetActive(false);
			mGoStatus.SetActive(true);
			mLblStatus.text = "Đã nhận";
		} else if (type == LOG_RECEIVE_NOT_YET) {
			mGoBtnReceive.SetActive(true);
			mGoStatus.SetActive(false);
		}
	}

	public void LoadAvatarImage() {
		if (mIsLoadAvtImage) return;
		mIsLoadAvtImage = true;
		// The flag is already set, so a missing log or avatar is not checked again until SetData
		// resets it.
		if (protoLog == null) return;

		Transform transTextureAvt = this.transform.Find("SpriteAvatar/TextureAvatar");
		string avatar = protoLog.avatar;
		if (avatar == null || avatar == string.Empty) return;
		string sizeImageParam = RallatorUtil.GenAvatarImageUrl(avatar, AVATAR_SIZE, AVATAR_SIZE);
		StartCoroutine(DownloadAndShowAvatar(transTextureAvt, sizeImageParam));
	}

	public void ButtonReceiveClick() {
		// The callback is optional, and the button is hidden even when nothing is listening, so
		// this cell cannot send the same message twice.
		if (ReceiveTransferCallBack != null) {
			ReceiveTransferCallBack(protoLog);
		}
		mGoBtnReceive.SetActive(false);
	}

	private IEnumerator DownloadAndShowAvatar(Transform transform, string urlAvt) {
		WWW www = new WWW(urlAvt);
		yield return www;
		byte[] bytes = www.bytes;
		if (bytes != null && bytes.Length > 0)   {
			textureAvt = new Texture2D(200, 200);
			textureAvt.LoadImage(bytes);
			// The texture is cut using AVATAR_SIZE (100), not the 200 the texture was created
			// with.
			transform.GetComponent<UITexture>().mainTexture = RallatorUtil.CalculateTexture(AVATAR_SIZE, AVATAR_SIZE, 50f, 50f, 50f, textureAvt);
		}
	}
}
