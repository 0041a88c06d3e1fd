/*
 * Fills one ranked-user row from a User proto and loads that user's avatar on demand.
 * SetUserGameInfo has to run first, because it stores the proto and clears the load flag that
 * LoadAvatarImage reads. LoadAvatarImage then starts the DownloadAndShowAvatar coroutine at most
 * once per binding. Each call looks up the child widgets by name under this transform, so the row
 * prefab must carry children with exactly those names.
 */
using UnityEngine;
using bem.proto;

public class CellTopRich : MonoBehaviour {

	/// <summary>
	/// Set before the null and empty-avatar checks in LoadAvatarImage, so a user with no avatar is
	/// not checked again until the next SetUserGameInfo clears it.
	/// </summary>
	public bool mIsLoadAvtImage = false;
	public User protoUser;
	public Texture2D mTextureAvt;

	public void SetPosition(Vector2 vector) {
		this.gameObject.transform.localPosition = vector;
	}

	public void SetUserGameInfo(User proto,int count) {
		//rebind in case scroll view moves
		this.mIsLoadAvtImage = false;
		this.protoUser = proto;
		Transform spriteGender = this.transform.Find("SpriteGender");
		Transform spriteOnlineStatus = this.transform.Find("SpriteOnlineStatus");
		Transform labelName = this.transform.Find("LabelName");
		Transform labelKoin = this.transform.Find("LabelKoin");
		Transform labelStt = this.transform.Find("LabelStt");
		Transform spriteStar = this.transform.Find("SpriteStar");

		int gender = proto.gender;
		long balance = proto.balance;
		string username = proto.screenName;
		// A null or empty screen name falls back to the account username. Names longer than 13
		// characters are cut, so a 20-character name shows only its first 13.
		if(username == null || username == "") {
			username = proto.username;
		}
		if(username.Length > 13){
			username = username.Substring(0,13);
		}
		int online = proto.online;
		int vip = proto.god;
		// count is zero-based, so count 0 is shown as rank 1.
		labelStt.gameObject.GetComponent<UILabel>().text = (count+1).ToString();
		//set online status
		spriteOnlineStatus.GetComponent<UISprite>().spriteName = (online == 0)?"tag_offline":"tag_online";

		if(gender == 0) {
			spriteGender.gameObject.SetActive(false);
		}
		else if(gender == 1) {
			spriteGender.GetComponent<UISprite>().spriteName = "tag_boy";
		}
		else {
			spriteGender.GetComponent<UISprite>().spriteName = "tag_girl";
		}
		// The proto's god value picks the star sprite through
		// RallatorUtil.GetVipImageNameFromLevel.
		spriteStar.GetComponent<UISprite>().spriteName = RallatorUtil.GetVipImageNameFromLevel(vip);
		labelName.GetComponent<UILabel>().text = username;
		labelKoin.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(balance);
	}

	public void LoadAvatarImage() {
		if(this.mIsLoadAvtImage) {
			return;
		}
		this.mIsLoadAvtImage = true;
		if(this.protoUser == null) {
			return;
		}
		if(this.protoUser.imgAvatar == null || this.protoUser.imgAvatar == "") {
			return;
		}

		string urlAvt = RallatorUtil.GenAvatarImageUrl(this.protoUser.imgAvatar, 200, 200);
		Debug.Log("--------- Load avatar for user: "+protoUser.username);
		Transform textureAvatar = this.transform.Find("TextureAvatar");
		StartCoroutine(this.DownloadAndShowAvatar(textureAvatar, urlAvt));
	}

	private System.Collections.IEnumerator DownloadAndShowAvatar(Transform transform, string urlAvt)
	{
		WWW www = new WWW(urlAvt);
		yield return www;
		byte[] arr = www.bytes;
		// If the download returns no bytes, nothing is assigned and TextureAvatar keeps what it
		// showed before.
		if (arr != null && arr.Length > 0)
		{
			mTextureAvt = new Texture2D(200, 200);
			mTextureAvt.LoadImage(arr);                          
			transform.GetComponent<UITexture>().mainTexture = RallatorUtil.CalculateTexture(200,200,100f,100f,100f,mTextureAvt);
		}
	}

}
