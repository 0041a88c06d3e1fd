/*
 * Fills one ranked-user row from a User proto, shows between zero and five SpriteVip icons
 * depending on the row's position, and loads the avatar on demand. SetUserGameInfo stores the
 * proto and clears the load flag. LoadAvatarImage then starts a download coroutine at most once
 * per binding and puts the decoded image on TextureAvatar. All widgets are found by child name, so
 * the prefab must contain LabelIndex, SpriteVip1 to SpriteVip5 and the other named children.
 */
using UnityEngine;
using bem.proto;

public class CellTopVip : MonoBehaviour {
	/// <summary>
	/// Set by LoadAvatarImage before its null checks and cleared by SetUserGameInfo, so each
	/// binding triggers at most one download.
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
		Transform labelName = this.transform.Find("LabelName");
		Transform labelIndex = this.transform.Find("LabelIndex");
		Transform spriteOnlineStatus = this.transform.Find("SpriteOnlineStatus");
		Transform spriteStar = this.transform.Find("SpriteStar");
		int gender = proto.gender;
		string username = proto.screenName;
		if(username == null || username == "") {
			username = proto.username;
		}
		// Falls back to the account username when the screen name is empty, then cuts the name to
		// its first 13 characters.
		if(username.Length > 13){
			username = username.Substring(0,13);
		}
		int online = proto.online;
		int vip = proto.god;
		labelIndex.gameObject.GetComponent<UILabel>().text = (count+1).ToString();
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
		// The star sprite is blanked here; this row marks its rank with the SpriteVip icons
		// instead.
		spriteStar.GetComponent<UISprite>().spriteName = "";
		labelName.GetComponent<UILabel>().text = username;
		GameObject[] listVip = new GameObject[5]{//shows vip level
			this.transform.Find("SpriteVip1").gameObject,this.transform.Find("SpriteVip2").gameObject,
			this.transform.Find("SpriteVip3").gameObject,this.transform.Find("SpriteVip4").gameObject,
			this.transform.Find("SpriteVip5").gameObject};
		// Counts down once per icon, so only the first 5 - count icons stay active. For count 2,
		// Voffset starts at 3: icons 1 to 3 show and icons 4 and 5 hide. Count 0 shows all five,
		// and count 5 or more shows none.
		int Voffset = listVip.Length - count;
		for(int i=0;i<listVip.Length;i++) {
			if(Voffset > 0) {
				listVip[i].SetActive(true);
			}
			else {
				listVip[i].SetActive(false);
			}
			Voffset --;
		}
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
		// If the download returns no bytes, nothing is assigned and the avatar texture is left as
		// it was.
		if (arr != null && arr.Length > 0)
		{
			mTextureAvt = new Texture2D(200, 200);
			mTextureAvt.LoadImage(arr);                          
			transform.GetComponent<UITexture>().mainTexture = RallatorUtil.CalculateTexture(200,200,100f,100f,100f,mTextureAvt);
		}
	}
}
