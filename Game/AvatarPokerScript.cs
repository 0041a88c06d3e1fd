/*
 * Drives one seat avatar at a poker table. setStatus decides which of PanelMain, PanelSit and
 * ButtonInvite are active, and clicks are passed to an AvatarPokerCallback according to that
 * status. SetAvatarInfo fills in the name, koin and VIP badge, clears the old picture and starts a
 * coroutine that downloads the new picture and cuts it to a circle. A countdown ring at
 * PanelMain/SpriteTime is started by RunTimeCicle and drained each frame in Update, changing
 * colour as time runs out. Movement uses TweenPosition and TweenRotation: Move records the target
 * in nextTo, and TranslateDone snaps to it and applies any status queued by MoveToAndSetStatus.
 */
using UnityEngine;
using System.Collections;

public class AvatarPokerScript : MonoBehaviour
{
		// vị trí hiển thị trên client
		public int currentPosition;
		// vị trí hiển thị trên server
		public int srvPosition;
		// 3 trạng thái của avatar hiện tại, hiển thị, bị ẩn, ẩn cả text
		public int currentStatus = STATUS_NORMAL;

		/// <summary>
		/// setStatus handles only these four values; any other value is stored in currentStatus but
		/// leaves every panel as it was.
		/// </summary>
		public static int STATUS_NORMAL = 0;
		public static int STATUS_SITTING = 2;
		public static int STATUS_HIDDEN = 1;
		public static int STATUS_DEPTH_HIDDEN = -1;

		// thanh thời gian
		UISprite mSpriteTime;
		// Xet time trong game
		private float 		RUN_TIME = 15f;						
		// Thoi gian dem nguoc theo time game
		private float		mElapsedTime;	
		// co che la bao nhieu time thi doi mau UI
		private float		FILL_SPEED = 1f / 15f;
		// CO CHE chay thanh measle
		bool				onRunTime;	
	
		// game position
		public int 		gamePos = -1;
		public string 	username = string.Empty;
		public string 	screenname = string.Empty;
		public string 	avatarName = string.Empty;

		// serverPos la vị trí trên server, clientPos là vị trí ngược với server 
		public int		srvPos = -1;
		private AvatarPokerCallback avatarCallback;
		public Texture2D textureAvt;
		public GameObject spriteAvt;

		/// <summary>
		/// MoveToAndSetStatus queues a status in these two fields, and TranslateDone applies it
		/// once and then clears the flag.
		/// </summary>
		private bool statusAfterMove = false;
		private int statusAfter = -1;
		/// <summary>
		/// Target of the last Move call, used by TranslateDone to place the avatar exactly on it.
		/// </summary>
		private Vector2 nextTo;

		// --------------------------------------------
		// -----------Time Count---------------------
		// --------------------------------------------
		void Start ()
		{
				spriteAvt.SetActive (true);
				// The timer child is optional here: if it is missing, mSpriteTime stays null and
				// Update returns at once on every frame.
				Transform sTmp = transform.Find ("PanelMain/SpriteTime");
				if (sTmp != null) {
						GameObject avatarTime = sTmp.gameObject;
						mSpriteTime = avatarTime.GetComponent<UISprite> ();
						avatarTime.SetActive (false);
						
				}
		}





		/// <summary>
		/// Each branch sets the same three children. DEPTH_HIDDEN hides all three, HIDDEN shows
		/// only the invite button, NORMAL shows only PanelMain and SITTING shows only PanelSit. Any
		/// child that is not found is skipped.
		/// </summary>
		public void setStatus (int status)
		{
				currentStatus = status;
				if (status == STATUS_DEPTH_HIDDEN) {
						Transform trans = transform.Find ("PanelMain");
						if (trans != null) {
								GameObject gs = trans.gameObject;
								gs.SetActive (false);
						}

						Transform strans = transform.Find ("PanelSit");
						if (strans != null) {
								GameObject gs = strans.gameObject;
								gs.SetActive (false);
						}

						Transform btns = transform.Find ("ButtonInvite");
						if (btns != null) {
								GameObject invitebutton = btns.gameObject;
								invitebutton.SetActive (false);
						}

				} else if (status == STATUS_HIDDEN) {
						// hien thi mờ mờ
						Color c = new Color (0, 0, 0, 0);
						Transform trans = transform.Find ("PanelMain");
						if (trans != null) {
								GameObject gs = trans.gameObject;
								gs.SetActive (false);
						}

						Transform strans = transform.Find ("PanelSit");
						if (strans != null) {
								GameObject gs = strans.gameObject;
								gs.SetActive (false);
						}

						Transform btns = transform.Find ("ButtonInvite");
						if (btns != null) {
								GameObject invitebutton = btns.gameObject;
								invitebutton.SetActive (true);
						}
				} else if (status == STATUS_NORMAL) {
						Color c = new Color (1, 1, 1, 1);
						Transform trans = transform.Find ("PanelMain");
						if (trans != null) {
								GameObject gs = trans.gameObject;
								gs.SetActive (true);
						}

						Color c1 = new Color (0, 0, 0, 0);
						Transform strans = transform.Find ("PanelSit");
						if (strans != null) {
								GameObject gs = strans.gameObject;
								gs.SetActive (false);
						}

						Transform btns = transform.Find ("ButtonInvite");
						if (btns != null) {
								GameObject invitebutton = btns.gameObject;
								invitebutton.SetActive (false);
						}
				} else if (status == STATUS_SITTING) {
						Color c = new Color (1, 1, 1, 1);
						Color c1 = new Color (0, 0, 0, 0);
						Transform trans = transform.Find ("PanelMain");
						if (trans != null) {
								GameObject gs = trans.gameObject;
								gs.SetActive (false);
						}

						Transform strans = transform.Find ("PanelSit");
						if (strans != null) {
								GameObject gs = strans.gameObject;
								gs.SetActive (true);
						}

						Transform btns = transform.Find ("ButtonInvite");
						if (btns != null) {
								GameObject invitebutton = btns.gameObject;
								invitebutton.SetActive (false);
						}
				}


		}


		void Update ()
		{
				// Nothing moves unless the timer sprite was found in Start and RunTimeCicle has
				// started a run.
				if (mSpriteTime == null || !onRunTime)
						return;

				float dt = Time.deltaTime;
				mElapsedTime += dt;
				// Fill drops by FILL_SPEED per second, so with RUN_TIME 15 it loses 1/15 each
				// second and goes from 1 to 0 in about 15 seconds.
				mSpriteTime.fillAmount = mSpriteTime.fillAmount - FILL_SPEED * dt;

				// With RUN_TIME 15, the ring turns orange after 6 s (0.4 × 15) and red after 10.5
				// s (0.7 × 15). Red is tested first, so it wins once both thresholds are passed.
				// The sprite is reassigned only when it differs.
				if (mElapsedTime > 0.7f * RUN_TIME) {
						if (mSpriteTime.spriteName != "avatar_time_r")
								mSpriteTime.spriteName = "avatar_time_r";
				} else if (mElapsedTime > 0.4f * RUN_TIME) {
						if (mSpriteTime.spriteName != "avatar_time_o")
								mSpriteTime.spriteName = "avatar_time_o";
				}	

				// Once drained, the ring stops and hides itself, and the elapsed time goes back to
				// zero for the next run.
				if (mSpriteTime.fillAmount <= 0) {
						StopTimeCircle ();
						mElapsedTime = 0f;
				}
		}

		/// <summary>
		/// Restarts a full green ring. This needs mSpriteTime to have been cached by Start and
		/// needs the PanelMain/SpriteTime child to exist.
		/// </summary>
		public void RunTimeCicle ()
		{
				onRunTime = true;
				mElapsedTime = 0f;

				GameObject avatarTime = transform.Find ("PanelMain/SpriteTime").gameObject;
				avatarTime.SetActive (true);
				mSpriteTime.fillAmount = 1;
				mSpriteTime.spriteName = "avatar_time_g";

		}

		public void StopTimeCircle ()
		{
				onRunTime = false;
				GameObject avatarTime = transform.Find ("PanelMain/SpriteTime").gameObject;
				avatarTime.SetActive (false);
		}

		/// <summary>
		/// Sets the length of a run. FILL_SPEED keeps the drain at exactly RUN_TIME seconds, so
		/// time 20 gives 0.05 per second, and the colour thresholds scale with it. A time of 0
		/// gives an infinite rate, so the ring empties on its next running frame.
		/// </summary>
		public void SetTotalTimeRun (float time)
		{
				Debug.Log ("--------- runtime " + time);
				RUN_TIME = time;
				FILL_SPEED = 1f / RUN_TIME;
				// Only refills the ring; onRunTime is not changed, so this does not start a run.
				mSpriteTime.fillAmount = 1f;
		}

		public void SetCallBack (AvatarPokerCallback avtCallback)
		{
				this.avatarCallback = avtCallback;
		}

		/// <summary>
		/// Same as the five-argument overload, followed by the VIP badge.
		/// </summary>
		public void SetAvatarInfo (int gamePosition, string screenname, string username, string avatarName, long koin, int god)
		{
				SetAvatarInfo (gamePosition, screenname, username, avatarName, koin);
				SetVip (god);
		}


		public void SetAvatarInfo (int gamePosition, string screenname, string username, string avatarName, long koin)
		{
				this.gamePos = gamePosition;
				SetKoin (koin);
				this.username = username;
				this.screenname = screenname;
				this.avatarName = avatarName;

				SetNameOnAvatar ();

				// The previous player's picture is dropped and the placeholder spriteAvt is shown
				// before the download starts, so the old face is not visible while the new one
				// loads.
				textureAvt = null;
				spriteAvt.SetActive (true);
				Transform transs = transform.Find ("PanelMain/TextureAvatar");
			transs.GetComponent<UITexture>().mainTexture = null;
				// The host icon is always cleared here; CheckShowHostIcon must be called
				// afterwards to show it again.
				HideHostIcon ();
				LoadAvatarImage ();
		}

		/// <summary>
		/// Levels 0 to 8 select a badge sprite and 0 hides the badge. Any other level matches no
		/// case and leaves the badge as it was.
		/// </summary>
		public void SetVip (int god)
		{
				GameObject spVip = transform.Find ("PanelMain/SpriteVip").gameObject;

				if (spVip == null) {
						return;
				}
				Debug.Log ("------set vip =" + god);
				UISprite spriteScript = spVip.GetComponent<UISprite> ();

				switch (god) {
				case 8:
						spVip.SetActive (true);
						spriteScript.spriteName = "vemerald";
						break;
				case 7:
						spVip.SetActive (true);
						spriteScript.spriteName = "vemerald_red";
						break;
				case 6:
						spVip.SetActive (true);
						spriteScript.spriteName = "vjewel_red";
						break;
				case 5:
						spVip.SetActive (true);
						spriteScript.spriteName = "vruby";
						break;
				case 4:
						spVip.SetActive (true);
						spriteScript.spriteName = "vblack_diamond";
						break;
				case 1:
						spVip.SetActive (true);
						spriteScript.spriteName = "vdiamond";
						break;
				case 2:	
						spVip.SetActive (true);
						spriteScript.spriteName = "vgold";
						break;
				case 3:	
						spVip.SetActive (true);
						spriteScript.spriteName = "vsilver";
						break;
				case 0:	
						spVip.SetActive (false);
						break;
				}
		}

		public void CheckShowHostIcon (string hostname)
		{
				GameObject hostIcon = transform.Find ("PanelMain/SpriteHost").gameObject;
				// The icon is shown only when hostname equals this avatar's username exactly;
				// otherwise it is hidden.
				hostIcon.SetActive (hostname == username);
		}
		
		public void HideHostIcon ()
		{
				GameObject hostIcon = transform.Find ("PanelMain/SpriteHost").gameObject;
				hostIcon.SetActive (false);
		}

		public void SetReady (bool ready)
		{
				if (ready) {
						SetStatus ("Sẵn sàng");
				} else {
					
						// Unlike SetNameOnAvatar, the screenname is written here as it is, without
						// RallatorUtil.FormatUsername.
						SetLabelName (screenname);
				} 
			
		}
	
		// khi avatar move, check xem có nên ghi đè lên tên hiện tại hay giữ nguyên status hien tai
		public void SetNameOnAvatar ()
		{
				// check xem có chữ úp bài bên trong hay không
				// nếu có rồi thì set nguyên không thể rename được
				Transform tmp = transform.Find ("PanelMain/Label Name");
				UILabel labelName = tmp.GetComponent<UILabel> ();

				// A label that reads exactly "Úp bài" is kept, so that state survives moves and
				// info updates; any other text is replaced with the formatted screenname.
				if (!labelName.text.Equals ("Úp bài")) {
						SetNameOnAvatar (true);
				} else {
						SetNameOnAvatar (false);
				}
		}
	
		/**
	 * rename= true là đánh lại tên, ngược lại thì giữ nguyên trạng thái
	 */
		public void SetNameOnAvatar (bool rename)
		{
			
				// With false nothing happens, and the label keeps its current text and colour.
				if (rename) {
						SetLabelName (RallatorUtil.FormatUsername (screenname));
				}
		}
	
		public void SetStatus (string status)
		{
				// có option là đổi màu
				Transform trans = transform.Find ("PanelMain/Label Name");
				UILabel labelName = trans.GetComponent<UILabel> ();
				// Status text is yellow and names are white (SetLabelName), which tells the two
				// kinds of text apart on the same label.
				labelName.color = Color.yellow;
				labelName.text = status;

		}		

		public void SetLabelName (string name)
		{
				Transform trans = transform.Find ("PanelMain/Label Name");
				UILabel labelName = trans.GetComponent<UILabel> ();
				labelName.color = Color.white;
				labelName.text = name;

		}		

		public void SetKoin (long koin)
		{
				Transform trans = transform.Find ("PanelMain/Label Koin");
				UILabel labelKoin = trans.GetComponent<UILabel> ();
				//koin				
				labelKoin.text = RallatorUtil.FormatCurrencyAndRoundUp (koin, 1000000);
		}
	
		public void ClickOnAvatar ()
		{
				Debug.Log ("------ click on avatar" + srvPos);
				// A NORMAL seat reports (false, srvPos) and a HIDDEN seat reports (true, -1).
				// Other statuses, and a missing callback, report nothing.
				if (this.avatarCallback != null && currentStatus == STATUS_NORMAL) 
						this.avatarCallback.callbackPokerClick (false, this.srvPos);
				if (this.avatarCallback != null && currentStatus == STATUS_HIDDEN) 
						this.avatarCallback.callbackPokerClick (true, -1);
		

		}

		public void ClickSitDown(){

				Debug.Log ("------ click on sit" + srvPos);
				// Only a SITTING seat reports, with (true, srvPos). This path does not check for
				// null, so SetCallBack must have been called first.
				if (currentStatus == STATUS_SITTING) 
						this.avatarCallback.callbackPokerClick (true, this.srvPos);
				

		}
	
	
		public void LoadAvatarImage ()
		{
		
				// With no avatar name there is no download, and the placeholder set by
				// SetAvatarInfo stays visible.
				if (this.avatarName == null || avatarName == string.Empty)
						return;
				string link = RallatorUtil.GenAvatarImageUrl (this.avatarName, 200, 200);
				Debug.Log ("--------- Load avatar for user: " + this.username);
				Debug.Log ("--------- Url: " + link);

				Transform transs = transform.Find ("PanelMain/TextureAvatar");
				StartCoroutine (DownloadAndShowAvatar (transs, link));
		}

		IEnumerator DownloadAndShowAvatar (Transform transform, string urlAvt)
		{
				// The name is captured before the download. If SetAvatarInfo changes it during the
				// wait, the result is thrown away so the new player never gets the old picture.
				string requestedAvatar = this.avatarName;
				WWW www = new WWW (urlAvt);
				yield return www;
				if (requestedAvatar != this.avatarName)
						yield break;
				byte[] arr = www.bytes;
				// An empty response leaves the placeholder visible.
				if (arr != null && arr.Length > 0) {
						// LoadImage replaces the 200×200 size with the image's own size.
						// CalculateTexture then resamples it to a 200×200 circle of radius 100
						// centred at (100, 100).
						this.textureAvt = new Texture2D (200, 200); 
						this.textureAvt.LoadImage (arr);
					transform.GetComponent<UITexture>().mainTexture = CalculateTexture (200, 200, 100, 100, 100, this.textureAvt);
						spriteAvt.SetActive (false);
				}
		}


		/// <summary>
		/// Builds a copy of the picture cut to a circle. Pixels inside radius r around (cx, cy)
		/// keep their colour and pixels outside become Color.clear. Index i walks the output row by
		/// row: with w = 200, i = 450 gives y = 2, x = 50. That pixel is sampled from the
		/// same place in the source, whatever its size.
		/// </summary>
		private Texture2D CalculateTexture (int h, int w, float r, float cx, float cy, Texture2D sourceTex)
		{
				Texture2D NewTexture = new Texture2D (h, w);

				// The Texture2D constructor takes width first, so (h, w) is passed in swapped
				// order; with h == w, as in every call here, this has no effect.
				for (int i = 0; i < (h * w); i++) {
						int y = Mathf.FloorToInt (i / w);
						int x = Mathf.FloorToInt (i - (y * w));

						// With cx = cy = r = 100, the corner pixel (0, 0) gives 10000 + 10000 =
						// 20000, which is more than 10000, so it becomes clear. Pixel (100, 0)
						// gives exactly 10000 and is kept because the test is >=.
						if (r * r >= (((x - cx) * (x - cx)) + ((y - cy) * (y - cy)))) {
								NewTexture.SetPixel (x, y, sourceTex.GetPixelBilinear((x + 0.5f) / w, (y + 0.5f) / h));
						} else {
								NewTexture.SetPixel (x, y, Color.clear);
						}

				}
				// Without Apply, the SetPixel changes would not reach the texture that UITexture
				// draws.
				NewTexture.Apply ();
				return NewTexture;
		}

		/**
	* @param vector la vi tri muon chuyen toi
	*/
		public void SetPostion (Vector2 vector)
		{

				// This jump sets the position directly without a tween and does not update nextTo.
				gameObject.transform.localPosition = vector;
		}		

		/// <summary>
		/// Must be run with StartCoroutine; after the delay it uses Move's distance-based duration.
		/// </summary>
		public IEnumerator MoveToAfterDelay (Vector2 to, float delay)
		{
				yield return new WaitForSeconds (delay);
				MoveTo (to);		
		}	

		/// <summary>
		/// The status is applied only when TranslateDone runs after the tween; until then
		/// currentStatus is unchanged.
		/// </summary>
		public void MoveToAndSetStatus (Vector2 to, int status)
		{
				this.statusAfter = status;
				this.statusAfterMove = true;
				MoveTo (to);	

		}

		/// <summary>
		/// Duration depends on distance: 100 gives 0.2 s, 200 gives 0.3 s and 300 or more gives 0.4
		/// s. Rotation uses the same duration, so both finish together.
		/// </summary>
		public IEnumerator MoveToAfterDelay (Vector2 to, float degreeRotate, float delay)
		{
				yield return new WaitForSeconds (delay);

				float dis = Vector2.Distance (transform.localPosition, to);
				// 2 avatar liền kề thì delta là 116	
				float time = 0.4f;
				if (dis < 116) {	
						time = 0.2f;
				} else if (dis < 232) {
						time = 0.3f;
				}
				MoveTo (to, time);		
				RotateTo (degreeRotate, time);
		}

		/// <summary>
		/// The tween always starts from zero rotation, whatever the current angle, and turns about
		/// the z axis only.
		/// </summary>
		public void RotateTo (float degreeTo, float duration)
		{
				TweenRotation tween = GetComponent<TweenRotation> ();
				tween.from = new Vector3 (0, 0, 0);
				tween.to = new Vector3 (0, 0, degreeTo);
				tween.duration = duration;

				tween.PlayForward ();
		}

		public void RotateTo (float degreeTo)
		{			
				RotateTo (degreeTo, 0.4f);
		}
	
		/// <summary>
		/// The base sprite takes depth, SpriteGrey takes depth + 1 and SpriteBlack takes depth + 2,
		/// so the black layer draws on top of the other two.
		/// </summary>
		public void SetDepth (int depth)
		{		
				UISprite sprite = gameObject.GetComponent<UISprite> ();
				sprite.depth = depth;			
				UISprite spriteGrey = transform.Find ("PanelMain/SpriteGrey").GetComponent<UISprite>();
				spriteGrey.depth = depth + 1;
				UISprite spriteOnTop = transform.Find ("PanelMain/SpriteBlack").GetComponent<UISprite>();
				spriteOnTop.depth = depth + 2;
		}
		
		public void MoveTo (Vector2 to, float duration)
		{
				Move (transform.localPosition, to, duration);
		}
	
		public void MoveTo (Vector2 to)
		{
				Move (transform.localPosition, to);
		}
	
		public void Move (Vector2 from, Vector2 to)
		{
				float dis = Vector2.Distance (from, to);
				// 2 avatar liền kề thì delta là 116	
				float time = 0.5f;
				// An adjacent seat 116 away takes 0.3 s, anything under 320 takes 0.4 s, and
				// longer moves take 0.5 s.
				if (dis < 120) {	
						time = 0.3f;
				} else if (dis < 320) {
						time = 0.4f;
				}
				Move (from, to, time);
		}
	
		public void Move (Vector2 from, Vector2 to, float duration)
		{
				TweenPosition tweenPo = GetComponent<TweenPosition> ();
				tweenPo.from = from;
				tweenPo.to = to;
				tweenPo.duration = duration;
				// Recorded so that TranslateDone can place the avatar on the target after it
				// rewinds the tween.
				nextTo = to;
		
				tweenPo.PlayForward ();
		
		}
	
		public void TranslateDone ()
		{
				TweenPosition tweenPo = GetComponent<TweenPosition> ();
				// The tween is rewound so the next PlayForward starts fresh. The position is then
				// set to nextTo, with z forced to 0, so the avatar ends on the target.
				tweenPo.ResetToBeginning ();
				transform.localPosition = new Vector3 (nextTo.x, nextTo.y, 0);
				if (statusAfterMove) {
						// hien thi cho avt vao
						this.setStatus (statusAfter);
						statusAfterMove = false;
				}		
		}
}
