/*
 * Fills a player profile popup from either a BasePlayer or a bem.proto.User, lays out the action
 * buttons that apply, and turns each button into a session request. Both SetPlayerInfo overloads
 * collect the buttons to show into a list, centre them in one row, store their source object, and
 * fill the name, balance, status and VIP labels. When an avatar texture is given, it is cut to a
 * circle with CalculateTexture. The button handlers read whichever of mPlayer or mUserProto was
 * stored, and the friend request is throttled across all popups through a static timestamp.
 */
using UnityEngine;

public class PanelPlayerInfo : MonoBehaviour {

	public GameObject goButtonLetPlay;
	
	private BasePlayer         mPlayer;
	private bem.proto.User     mUserProto;
	private GameObject         goMakeFriend;
	
	/// <summary>
	/// This field is static, so the friend-request cooldown spans every popup instance; 0 means no
	/// request has been sent yet.
	/// </summary>
	private static float mLastTimeSendMakeFriend = 0;

	// Use this for initialization
	public void Start () {
	}
	
	/// <summary>
	/// In this overload Make Friend and Report are always laid out, Kick is laid out only when
	/// allowKick is true, and Let Play is always hidden.
	/// </summary>
	public void SetPlayerInfo(BasePlayer player, bool allowKick, Texture2D textureAvt) {
		UILabel labelName = transform.Find("Content/LabelName").GetComponent<UILabel>();
		UILabel infoLabel = transform.Find("Content/LabelKoin").GetComponent<UILabel>();
        UILabel vipLabel = transform.Find("Content/LabelPlaying").GetComponent<UILabel>();
		goMakeFriend     = transform.Find("Content/ButtonMakeFriend").gameObject;
		
		System.Collections.Generic.List<GameObject> lstGoButton = new System.Collections.Generic.List<GameObject>();
		
		GameObject goBtnMakeFriend = transform.Find("Content/ButtonMakeFriend").gameObject;
		lstGoButton.Add(goBtnMakeFriend);
		
		GameObject goBtnLetCancal = transform.Find("Content/ButtonLetPlay").gameObject;
		goBtnLetCancal.SetActive(false);

		GameObject goBtnKick = transform.Find("Content/ButtonKick").gameObject;

		if(allowKick) {
			lstGoButton.Add(goBtnKick);			
		}
		else {
			goBtnKick.SetActive(false);			
		}
		
		GameObject goBtnReport = transform.Find("Content/ButtonReport").gameObject;
		lstGoButton.Add(goBtnReport);
		
		int width = 152;
		int padding = 10;
		
		int count = lstGoButton.Count;
		// Example: three buttons give a total width of 152*3 + 2*10 = 476. The first x is -238 +
		// 76 = -162, and the next buttons sit at 0 and 162. Two buttons give 314, so they sit at
		// -81 and 81.
		int totalWidth = width * count + (count - 1) * padding;
		int x = -totalWidth / 2 + width / 2;
		
		foreach(GameObject go in lstGoButton) {
			Vector2 pos = go.transform.localPosition;
			pos.x = x;
			go.transform.localPosition = pos;
			
			x += padding + width;
		}
		
		// With a null player the buttons are still laid out, but the labels stay as they are and
		// mPlayer stays unset, so Kick and Report do nothing.
		if(player == null) {
			return;
		}
		
		mPlayer = player;
		string screenName = player.screenName;
		
		// Falls back to the username when the screen name is null or empty.
		if(screenName == null || screenName == string.Empty) {
			screenName = player.username;
		}
		
		labelName.text = screenName;
		infoLabel.text = RallatorUtil.FormatCurrency(player.balance);
        vipLabel.text = "Đang chơi: " + RallatorUtil.GetGameTitleFromCode(BemContext.GetInstance().currentGameCode);
       

        if(textureAvt != null) {
            UITexture tAvt = transform.Find("Content/TextureAvt").GetComponent<UITexture>();
            // Produces a 200x200 texture that keeps a circle of radius 100 centred in it.
            tAvt.mainTexture = CalculateTexture(200,200, 100, 100, 100, textureAvt);            
        }

        SetVip(player.vipLevel);
	}
	
	/// <summary>
	/// Only valid after a SetPlayerInfo overload has run, because goMakeFriend is set by those
	/// overloads.
	/// </summary>
	public void HideBtnMakeFriend() {
		goMakeFriend.SetActive(false);
	}
    /// <summary>
    /// A positive level shows the VIP sprite and the level title. Zero or below hides the sprite
    /// and shows the plain rank text.
    /// </summary>
    public void SetVip(int god)
    {
        UILabel labelVip = transform.Find("Content/LabelVip").GetComponent<UILabel>();
        GameObject goBtnSpriteVip = transform.Find("Content/SpriteVip").gameObject;
        if (goBtnSpriteVip == null) return;
        Debug.Log("------set vip =" + god);
        UISprite spriteVip = goBtnSpriteVip.GetComponent<UISprite>();
        if (god > 0)
        {
            goBtnSpriteVip.SetActive(true);
            spriteVip.spriteName = RallatorUtil.GetVipImageNameFromLevel(god);
            labelVip.text = RallatorUtil.GetVipTittleFromLevel(god);

        }
        else
        {
            goBtnSpriteVip.SetActive(false);
            labelVip.text = "Xếp hạng: Nguời chơi phổ thông";
        }
    }
/// <summary>
/// Copies the source into an h by w texture, keeping pixels within radius r of (cx, cy) and
/// clearing the rest to give a round avatar. Each pixel is sampled from the same place in the
/// source, whatever its size.
/// </summary>
private Texture2D CalculateTexture(int h, int w, float r, float cx, float cy, Texture2D sourceTex)
        {
            Texture2D returnTex = new Texture2D(h, w);

            for (int i = 0; i < h * w; i++)
            {
                // Integer division gives the row and the remainder gives the column. For example,
                // with w = 200, i = 450 gives y = 2 and x = 50.
                int y = Mathf.FloorToInt(i / w);
                int x = Mathf.FloorToInt((float)i - (y * w));

                // Compares squared distances, so no square root is needed. With r = 100 and centre
                // (100,100), pixel (0,0) has a squared distance of 20000, which is more than
                // 10000, so it is cleared.
                if (r * r >= (x - cx) * (x - cx) + (y - cy) * (y - cy))
                {
                    // GetPixelBilinear takes normalized coordinates, and sampling at (x+0.5)/w
                    // maps each output pixel centre onto the same relative point of the source.
                    returnTex.SetPixel(x, y, sourceTex.GetPixelBilinear((x + 0.5f) / w, (y + 0.5f) / h));
                }
                else
                {
                    returnTex.SetPixel(x, y, Color.clear);
                }
            }
            // Apply uploads the SetPixel changes; without it the texture would not show them.
            returnTex.Apply();
            return returnTex;
        }
	/// <summary>
	/// In this overload Kick and Report are always hidden, and Let Play is laid out only when the
	/// user is in a game. Passing showVip as false hides the VIP sprite and clears its label.
	/// </summary>
	public void SetPlayerInfo(bem.proto.User proto, Texture2D textureAvt, bool showVip = true) {
		UILabel labelName = transform.Find("Content/LabelName").GetComponent<UILabel>();
		UILabel infoLabel = transform.Find("Content/LabelKoin").GetComponent<UILabel>();
		UILabel vipLabel = transform.Find("Content/LabelVip").GetComponent<UILabel>();
		UILabel vipLabel_i1 = transform.Find("Content/LabelPlaying").GetComponent<UILabel>();
		
		System.Collections.Generic.List<GameObject> lstGoButton = new System.Collections.Generic.List<GameObject>();
		GameObject goBtnMakeFriend = transform.Find("Content/ButtonMakeFriend").gameObject;
		goMakeFriend = goBtnMakeFriend;
		lstGoButton.Add(goBtnMakeFriend);

		GameObject goBtnKick = transform.Find("Content/ButtonKick").gameObject;
		goBtnKick.SetActive(false);
		
		GameObject goBtnReport = transform.Find("Content/ButtonReport").gameObject;
		goBtnReport.SetActive(false);
		
		GameObject goBtnLetPlay = transform.Find("Content/ButtonLetPlay").gameObject;
		// A non-empty gameName enables Let Play and also selects the "playing" status text below.
		if(!proto.gameName.Equals(string.Empty)) {
			lstGoButton.Add(goBtnLetPlay);
		} else {
			goBtnLetPlay.SetActive(false);
		}

		int width = 152;
		int padding = 10;
		
		int count = lstGoButton.Count;
		int totalWidth = width * count + (count - 1) * padding;
		int x = -totalWidth / 2 + width / 2;
		
		foreach(GameObject go in lstGoButton) {
			Vector2 pos = go.transform.localPosition;
			pos.x = x;
			go.transform.localPosition = pos;
			
			x += padding + width;
		}		
		
		if(!proto.gameName.Equals(string.Empty)) {
			vipLabel_i1.text = "Đang chơi: " + RallatorUtil.GetGameTitleFromCode(proto.gameName);
		} else {
			// Only online == 1 counts as online; any other value shows offline.
			if(proto.online == 1) {
			vipLabel_i1.text = "Đang online";
			} else {
				vipLabel_i1.text = "Đang offline";
			}
		}

		GameObject goBtnSpriteVip = transform.Find("Content/SpriteVip").gameObject;
		if(showVip) {
			UISprite spriteVip = goBtnSpriteVip.GetComponent<UISprite>();
			string vipTitle = RallatorUtil.GetVipTittleFromLevel(proto.god);
			string vipImageName = RallatorUtil.GetVipImageNameFromLevel(proto.god);
			vipLabel.text = "Xếp hạng: " + vipTitle;
			spriteVip.spriteName = vipImageName;
		} else {
			goBtnSpriteVip.SetActive(false);
			vipLabel.text = string.Empty;
		}
	
		mUserProto = proto;
		
		string screenName = proto.screenName;
		
		if(screenName == null || screenName == string.Empty) {
			screenName = proto.username;
		}
		
		labelName.text = screenName;
		infoLabel.text = RallatorUtil.FormatCurrency(proto.balance);
		
		if(textureAvt != null) {
	        UITexture tAvt = transform.Find("Content/TextureAvt").GetComponent<UITexture>();
			tAvt.mainTexture = CalculateTexture(200,200, 100, 100, 100, textureAvt);
		}
	}

	public void ButtonCloseClick() {
		Destroy(gameObject);
	}	
	
	/// <summary>
	/// Example: after a request at Time.time 100, a click at 110 (10 s later, under 20) shows the
	/// toast and returns, while a click at 121 goes ahead.
	/// </summary>
	public void ButtonMakeFriendClick() {
		float timeDelaySend = 20;
		
		if(mLastTimeSendMakeFriend != 0f && Time.time - mLastTimeSendMakeFriend < timeDelaySend) {
		    if(BemContext.GetInstance().mCurrentScence != null) {
		        BemContext.GetInstance().mCurrentScence.ShowToastMessage("Bạn phải đợi 20s để thực hiện tiếp thao tác này");
	        }
			
			return;
		}
		
		mLastTimeSendMakeFriend = Time.time;
		
		// mPlayer takes precedence when both sources are set.
		if(mPlayer != null) {
			BemContext.GetInstance().session.MakeFriend(mPlayer.username);
		} else if(mUserProto != null) {
			BemContext.GetInstance().session.MakeFriend(mUserProto.username);
		}

		// The popup closes after a request is sent. A click rejected by the cooldown returned
		// earlier and leaves it open.
		Destroy(gameObject);
	}

	public void ButtonLetPlayClick() {
		if(mUserProto != null) {
			// The game code is stored in the context before the join request is sent.
			BemContext.GetInstance().currentGameCode = mUserProto.gameName;
		    BemContext.GetInstance().session.JoinTable(mUserProto.roomId, mUserProto.tableId);			
		}
	}

	public void ButtonKickClick() {
		// Only a popup filled from a BasePlayer can kick; the popup stays open afterwards.
		if(mPlayer != null) {
			BemContext.GetInstance().session.KickPlayer(mPlayer.username);
		}
	}	

	public void ButtonReportClick() {
		Debug.Log("--------- Report click !!!!");
		
		// The report panel opens only for a BasePlayer, and its target username is set on it. This
		// popup is destroyed in either case.
		if(mPlayer != null) {
			Object objLoad = Resources.Load("PanelReport", typeof(Object));        
            GameObject goPanel = NGUITools.AddChild(GameObject.Find("UI Root"), (GameObject)objLoad);
            PanelReport panelLogin = goPanel.GetComponent<PanelReport>();
			panelLogin.mUsernameReported = mPlayer.username;
		}
		
		Destroy(gameObject);
    }
}
