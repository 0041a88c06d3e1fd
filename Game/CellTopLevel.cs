/*
 * Fills one leaderboard row from a User message and its zero-based position, then, on a separate
 * call, downloads the avatar. SetUserGameInfo resets mIsLoadAvtImage. LoadAvatarImage then starts
 * the coroutine at most once, and the coroutine stores the image in mTextureAvt and shows it on
 * the TextureAvatar child. The rank, gender tag, online tag, VIP sprite, name, level and the win
 * and loss counts are all set in one pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using bem.proto;

public class CellTopLevel : MonoBehaviour {
	public bool mIsLoadAvtImage = false;

	public User protoUser = null;
	public Texture2D mTextureAvt = null;

	public void SetPosition(Vector2 vector) {
		this.gameObject.transform.localPosition = vector;
	}

	public void SetUserGameInfo(User proto, int count) {
		mIsLoadAvtImage = false;
		protoUser = proto;
		Transform transGender = this.transform.Find("SpriteGender");
		Transform transLevel = this.transform.Find("LabelLevel");
		Transform transStt = this.transform.Find("LabelStt");
		Transform transLoose = this.transform.Find("LabelLoose");
		Transform transLabelName = this.transform.Find("LabelName");
		Transform transLabelIndex = this.transform.Find("LabelIndex");
		Transform transSpriteStatus = this.transform.Find("SpriteOnlineStatus");
		Transform transVip = this.transform.Find("SpriteStar");

		int intGender = proto.gender;
		string userName = proto.screenName;
		// An empty or null screenName falls back to username. The name is then cut to 13
		// characters, so a 16-character name keeps its first 13.
		if (userName == null || userName.Equals(string.Empty)) {
			userName = proto.username;
		}
		if (userName.Length > 13) {
			userName = userName.Substring(0, 13);
		}

		int intStatus = proto.online;
		int intStar = proto.god;

		// count is zero-based, so position 0 is shown as "1".
		transLabelIndex.GetComponent<UILabel>().text = (count + 1).ToString();
		transSpriteStatus.GetComponent<UISprite>().spriteName = intStatus == 0 ? "tag_offline" : "tag_online";
		// Gender 0 deactivates the tag, 1 shows the boy tag, and any other value shows the girl
		// tag.
		if (intGender == 0) { // No set
			transGender.gameObject.SetActive(false);
		} else if (intGender == 1) { // Male
			transGender.GetComponent<UISprite>().spriteName = "tag_boy";
		} else { // Female
			transGender.GetComponent<UISprite>().spriteName = "tag_girl";
		}
		transVip.GetComponent<UISprite>().spriteName = RallatorUtil.GetVipImageNameFromLevel(intStar);
		transLabelName.GetComponent<UILabel>().text = userName;
		transLevel.GetComponent<UILabel>().text = proto.level.ToString();
		// winMatch and looseMatch go through FormatCurrency into the Stt and Loose labels.
		transStt.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(proto.winMatch);
		transLoose.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(proto.looseMatch);
	}

	public void LoadAvatarImage() {
		if (mIsLoadAvtImage) return;
		mIsLoadAvtImage = true;
		// The flag is set first, so a user without an avatar is not checked again until
		// SetUserGameInfo runs.
		if (protoUser == null) return;
		if (protoUser.imgAvatar == null || protoUser.imgAvatar == string.Empty) return;
		string sizeImageParam = RallatorUtil.GenAvatarImageUrl(protoUser.imgAvatar, 200, 200);
		Debug.Log("--------- Load avatar for user: " + protoUser.username);
		Transform transTextureAvt = this.transform.Find("TextureAvatar");
		StartCoroutine(DownloadAndShowAvatar(transTextureAvt, sizeImageParam));
	}

	private IEnumerator DownloadAndShowAvatar(Transform transform, string urlAvt) {
		WWW www = new WWW(urlAvt);
		yield return www;
		byte[] bytes = www.bytes;
		if (bytes != null && bytes.Length > 0)   {
			// LoadImage replaces the 200x200 size with the size of the decoded image, which is
			// then cut to 200x200.
			mTextureAvt = new Texture2D(200, 200);
			mTextureAvt.LoadImage(bytes);
			transform.GetComponent<UITexture>().mainTexture = RallatorUtil.CalculateTexture(200, 200, 100f, 100f, 100f, mTextureAvt);
		}
	}
}
