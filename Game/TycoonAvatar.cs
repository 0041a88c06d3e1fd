/*
 * Shows a user's avatar as a circle and opens a player-info panel on click. SetInfo stores the
 * user with gameName cleared and calls LoadAvatarImage, which builds a 200x200 image URL and
 * starts DownloadAndShowAvatar. That coroutine takes the texture from AvatarMng or downloads it
 * with WWW and caches it once decoded. It then crops the texture to a circle, keeping the result
 * in mTexture2D for the panel.
 */
using bem.proto;
using System.Collections;
using UnityEngine;

public class TycoonAvatar : MonoBehaviour {
	[HideInInspector]
	public User mProtoUser;

	public UITexture mUITextureAvatar;

	private Texture2D mTexture2D;

	// Use this for initialization
	private void Start () {
	}

	public void TycoonClick(){
		// A click before SetInfo does nothing; mTexture2D can still be null if the image has not
		// finished loading.
		if (mProtoUser !=  null) {
			GameObject parent = GameObject.Find ("UI Root");
			Object prefab = Resources.Load ("PanelPlayerInfo", typeof(Object));
			GameObject panelPlayerInfo = NGUITools.AddChild (parent, (GameObject)prefab);
			PanelPlayerInfo panelPlayerInfoCpn = panelPlayerInfo.GetComponent<PanelPlayerInfo> ();

			panelPlayerInfoCpn.SetPlayerInfo(mProtoUser,mTexture2D,true);
		}
		
	}

	public void SetInfo(User protoUser){
		this.mProtoUser = protoUser;
		this.mProtoUser.gameName = string.Empty;

		LoadAvatarImage ();
	}
	
	public void LoadAvatarImage(){
		
		string urlAvt = mProtoUser.imgAvatar;

		// A null or empty image URL starts no download, and the avatar texture stays as it was.
		if (urlAvt == null || urlAvt == string.Empty) {
			return;
		}
		
		urlAvt = RallatorUtil.GenAvatarImageUrl(urlAvt,200,200);
		
		Transform trans = transform.Find("TextureAvatar");
	
		
		StartCoroutine(DownloadAndShowAvatar(trans,urlAvt));
	}
	
	private IEnumerator DownloadAndShowAvatar(Transform transform,string urlAvt){
		
		
		Texture2D textureAvt = null;
		textureAvt = AvatarMng.GetInstance ().GetAvatarTexture (urlAvt);
		
		
		if (textureAvt == null) {
			Debug.Log ("--------- Load avatar for tycoon: " + mProtoUser.username );
			Debug.Log ("--------- Url: " + urlAvt);
			//load the texture in HTTP
			WWW www = new WWW (urlAvt);
			yield return www;
			
			byte[] arr = www.bytes;
			// Only an error-free response with bytes is decoded; if LoadImage fails, the texture
			// is dropped, so nothing is cached or shown.
			if (string.IsNullOrEmpty (www.error) && arr != null && arr.Length > 0) {
				textureAvt = new Texture2D (200, 200);
				if (textureAvt.LoadImage (arr)) {
					AvatarMng.GetInstance ().AddTexute (urlAvt, textureAvt);
				} else {
					textureAvt = null;
				}
			}
		}
		if (textureAvt != null) {
			// A radius of 100 centred at (100,100) gives a circle that touches all four edges of
			// the 200 by 200 texture.
			mTexture2D = CalculateTexture(200,200,100,100,100,textureAvt);
			mUITextureAvatar.mainTexture = mTexture2D;
			RallatorUtil.AddAlphaEffectToObject(mUITextureAvatar.gameObject,.8f);
		}
	
	
	}
	
	
	/**Tao hinh tron*/
	private Texture2D CalculateTexture (int h, int w, float r, float cx, float cy, Texture2D sourceTex)
	{
		Texture2D newTexture = new Texture2D (h, w);
		for (int i=0; i<(h*w); i++) {
			// Walks the pixels row by row: with w = 200, i = 450 gives y = 2 and x = 50.
			int y = Mathf.FloorToInt (i / w);
			int x = Mathf.FloorToInt (i - (y * w));
			// Pixels inside the circle sample the source bilinearly at pixel centres, so a source
			// of any size is scaled to fit; all other pixels become transparent.
			if (r * r >= (x - cx) * (x - cx) + (y - cy) * (y - cy)) {
				newTexture.SetPixel (x, y, sourceTex.GetPixelBilinear ((x + 0.5f) / w, (y + 0.5f) / h));
			} else {
				newTexture.SetPixel (x, y, Color.clear); //set the alpha to 0 for background
			}
		}
		newTexture.Apply ();
		return newTexture;
	}
}
