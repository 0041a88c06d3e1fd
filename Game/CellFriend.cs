/*
 * Fills a friend-list cell from a User message and, on a later, separate call, downloads that
 * user's avatar. SetUserGameInfo stores the user and clears mIsLoadAvtImage, so LoadAvatarImage
 * starts at most one download for each user assigned. The download runs as a coroutine, which
 * stores the image in textureAvt and shows it on the TextureAvatar child once the bytes arrive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using bem.proto;

public class CellFriend : MonoBehaviour {
	/// <summary>
	/// Guards LoadAvatarImage against starting a second download; SetUserGameInfo sets it back to
	/// false.
	/// </summary>
	public bool mIsLoadAvtImage = false;

	public User protoUser = null;
	public Texture2D textureAvt = null;

	public void SetPosition(Vector2 vector) {
		this.gameObject.transform.localPosition = vector;
	}

	public void SetUserGameInfo(User proto) {
		mIsLoadAvtImage = false;
		protoUser = proto;
		Transform transLabelName = this.transform.Find("LabelName");
		Transform transSpriteStatus = this.transform.Find("SpriteOnlineStatus");
		Transform transVip = this.transform.Find("SpriteStar");

		// An empty or null screenName falls back to username. The name is then cut to 13
		// characters, so a 20-character name keeps only its first 13.
		string userName = proto.screenName;
		if (userName == null || userName.Equals(string.Empty)) {
			userName = proto.username;
		}
		if (userName.Length > 13) {
			userName = userName.Substring(0, 13);
		}

		int intStatus = proto.online;
		int intStar = proto.god;

		// An online value of 0 shows the offline tag; any other value shows the online tag.
		transSpriteStatus.GetComponent<UISprite>().spriteName = intStatus == 0 ? "tag_offline" : "tag_online";
		transVip.GetComponent<UISprite>().spriteName = RallatorUtil.GetVipImageNameFromLevel(intStar);
		transLabelName.GetComponent<UILabel>().text = userName;
	}

	public void LoadAvatarImage() {
		// The flag is set before the null and empty checks, so a user without an avatar is not
		// checked again until SetUserGameInfo runs.
		if (mIsLoadAvtImage) return;
		mIsLoadAvtImage = true;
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
			// Texture2D.LoadImage replaces this 200x200 size with the size of the decoded image.
			textureAvt = new Texture2D(200, 200);
			textureAvt.LoadImage(bytes);
			transform.GetComponent<UITexture>().mainTexture = RallatorUtil.CalculateTexture(200, 200, 100f, 100f, 100f, textureAvt);
		}
	}
}
