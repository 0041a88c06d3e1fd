using UnityEngine;
using System.Collections;

public class AvatarScript : MonoBehaviour {

	public	int						clientPos = -1;
	[HideInInspector]
	public	string					username=string.Empty;
	[HideInInspector]
	public	string					screenname=string.Empty;
	[HideInInspector]
	public	string					avatarName=string.Empty;
	
	// serverPos la vị trí trên server, clientPos là vị trí ngược với server 
	public int serverPos = -1;

	private	UISprite  				mSpriteTime;
	// Xet time trong game
	private float RUN_TIME = 15f;							
	// Thoi gian dem nguoc theo time game
	float							mElapsedTime;	
	// co che la bao nhieu time thi doi mau UI
	private float 					FILL_SPEED = 1f / 15f;
	// CO CHE chay thanh measle
	bool onRunTime;	
	private AvatarCallback			avatarCallback;
	[HideInInspector]
	public Texture2D textureAvt;
	[HideInInspector]
	public bool invisibleTime;

	void Start(){

			Transform sTmp = transform.Find("SpriteTime");
			if(sTmp != null){
				GameObject avatarTime = sTmp.gameObject;
				mSpriteTime = avatarTime.GetComponent<UISprite>();
				avatarTime.SetActive(false);
			}
	}
	
	public void InvisibleTime(){
		invisibleTime = true;
	}
	
	/// <summary>
	/// The ring reappears only if a countdown is still running.
	/// </summary>
	public void VisibleTime(){
		invisibleTime = false;
		if(onRunTime){
			Transform sTmp = transform.Find("SpriteTime");
			if(sTmp != null){
				GameObject avatarTime = sTmp.gameObject;
				mSpriteTime = avatarTime.GetComponent<UISprite>();
				avatarTime.SetActive(true);
			}
		}
	}

	/// <summary>
	/// The fill drops FILL_SPEED per second, so the ring empties after RUN_TIME seconds. With 15 s
	/// it turns orange after 6 s and red after 10.5 s.
	/// </summary>
	void Update () 
	{	
		if (mSpriteTime == null || !onRunTime)
				return;
		
		float dt = Time.deltaTime;
		mElapsedTime += dt;
		mSpriteTime.fillAmount = mSpriteTime.fillAmount - FILL_SPEED*dt;
		
		// xu ly tat hien thanh thoi gian
		if(invisibleTime){
			Transform sTmp = transform.Find("SpriteTime");
			if(sTmp != null){
				GameObject avatarTime = sTmp.gameObject;
				mSpriteTime = avatarTime.GetComponent<UISprite>();
				avatarTime.SetActive(false);
			}
		}
		// 36/50 o mau xanh, qua 36 thi doi qua mau cam
		if(mElapsedTime>0.7f*RUN_TIME){
			if(mSpriteTime.spriteName != "avatar_time_r")
				mSpriteTime.spriteName = "avatar_time_r";
		}else if(mElapsedTime>0.4f*RUN_TIME){
			if(mSpriteTime.spriteName != "avatar_time_o")
				mSpriteTime.spriteName = "avatar_time_o";
		}	

		if(mSpriteTime.fillAmount <=0){
			StopTimeCircle();
			mElapsedTime = 0;
		}	
	}
	

	/// <summary>
	/// Starting a countdown also cancels any earlier hide request, so the ring is always visible at
	/// first.
	/// </summary>
	public void RunTimeCicle(){
		onRunTime = true; 
		mElapsedTime=0;
		GameObject avatarTime = transform.Find("SpriteTime").gameObject;
		avatarTime.SetActive(true);
		// ko invisible nua, cho dem ngươc, start luon, kê cả lúc loading
		// khi time time, gọi invisibletime thì time ko hiện, invisible hết, set lai = false
		mSpriteTime.fillAmount = 1;
		mSpriteTime.spriteName = "avatar_time_g";
		this.invisibleTime = false;
	
	}
	
	// tu tat con so dem nguoc
	public void StopTimeCircle(){
		onRunTime = false;
		GameObject avatarTime = transform.Find("SpriteTime").gameObject;
		avatarTime.SetActive(false);
	}
	
	/// <summary>
	/// FILL_SPEED stays 1 / RUN_TIME, so 20 s gives 0.05 per second.
	/// </summary>
	public void SetTotalTimeRun(float time){
		RUN_TIME = time;
		FILL_SPEED = 1f/RUN_TIME;
		mSpriteTime.fillAmount = 1f;
	}
	
	
	public void SetCallBack(AvatarCallback avtCallback){
		this.avatarCallback = avtCallback;	
	}
	
	public void SetAvatarInfo(int gamePosition, string screenname, string username, string avatarName, long koin, int god)
	{ 
		SetAvatarInfo(gamePosition, screenname, username, avatarName, koin);
		SetVip(god);
	}

	/// <summary>
	/// Levels above zero show the badge named by RallatorUtil. Zero or below hides it.
	/// </summary>
	public void SetVip(int god){
		GameObject spVip = transform.Find("SpriteVip").gameObject;
		
		if(spVip == null){
			return;
		}
		Debug.Log("------set vip ="+ god);
		UISprite spriteScript = spVip.GetComponent<UISprite>();
		
				
		string imageName = RallatorUtil.GetVipImageNameFromLevel (god);
		if (god > 0) {
			spVip.SetActive (true);
			spriteScript.spriteName = imageName;
		} else {
			spVip.SetActive (false);
		}
	}
	
	/// <summary>
	/// The old picture is cleared before the new download, so a failed download never shows the
	/// previous player.
	/// </summary>
	public void SetAvatarInfo(int gamePosition, string screenname, string username, string avatarName, long koin) { 
		this.clientPos=gamePosition;
		SetKoin(koin);
		this.username=username;
		this.screenname = screenname;
		this.avatarName = avatarName;
		SetNameOnAvatar();
		textureAvt = null;
		Transform transs = transform.Find("TextureAvatar");
			transs.GetComponent<UITexture>().mainTexture =null;
		LoadAvatarImage ();
	}

	public void CheckShowHostIcon (string hostname)
	{
		GameObject hostIcon = transform.Find ("SpriteHost").gameObject;
		hostIcon.SetActive (hostname == username);
	}
	
	public void SetStatus(string status) { 
		Transform tmp = transform.Find("Label Name");
		UILabel labelName = tmp.GetComponent<UILabel>();
		labelName.color = Color.yellow;
		labelName.text = status;
		
	}
	
	public void SetReady(bool ready) {
		if (ready) {
			SetStatus("Sẵn sàng");
		} else {
			SetLabelName(screenname);
		} 
		 
	}
	
	public void SetNameOnAvatar() { 
		SetLabelName(RallatorUtil.FormatUsername(this.screenname));
	}
	
	private void SetLabelName(string name) { 
		Transform trans = transform.Find("Label Name");
		UILabel labelName = trans.GetComponent<UILabel>();
		labelName.color = Color.white;
		labelName.text = name;
		
	}		
	
	public void SetKoin(long koin) {
		Transform trans = transform.Find("Label Koin");
		UILabel labelKoin = trans.GetComponent<UILabel>();
		//koin				
		labelKoin.text=RallatorUtil.FormatCurrencyAndRoundUp(koin,1000000);
	}
	
	/// <summary>
	/// Reports the client position, and only when a callback is set.
	/// </summary>
	public void ClickOnAvatar() {
		Debug.Log("------ click on avatar" + clientPos);
		if(this.avatarCallback!=null)
			this.avatarCallback.callbackClick(this.clientPos);
	}
	
	
	public void LoadAvatarImage(){

				if (this.avatarName == null || avatarName ==  string.Empty)
					return;
				string link = RallatorUtil.GenAvatarImageUrl(this.avatarName, 200, 200);
				Debug.Log ("--------- Load avatar for user: " + this.username);
				Debug.Log ("--------- Url: " + link);
				
				Transform transs = transform.Find("TextureAvatar");
				StartCoroutine(DownloadAndShowAvatar (transs, link));
	}

	/// <summary>
	/// An empty or missing response leaves the texture cleared. A success shows the circular
	/// picture at 0.8 alpha.
	/// </summary>
	IEnumerator DownloadAndShowAvatar(Transform transform, string urlAvt){
		string requestedAvatar = this.avatarName;
		WWW www = new WWW(urlAvt);
			yield return www;
			if (requestedAvatar != this.avatarName)
				yield break;
			byte[] arr = www.bytes;
			if (arr != null && arr.Length > 0) {
				this.textureAvt= new Texture2D(200, 200); 
				this.textureAvt.LoadImage (arr);
				transform.GetComponent<UITexture>().mainTexture = CalculateTexture (200, 200, 100, 100, 100, this.textureAvt);
				RallatorUtil.AddAlphaEffectToObject(transform.gameObject,0.8f);
			}
	}
		
	
	/// <summary>
	/// Cuts the picture to a circle of radius r around (cx, cy), with outside pixels transparent.
	/// With w = 200, i = 450 gives x = 50, y = 2, and the colour is sampled from the same place in
	/// the source, whatever its size.
	/// </summary>
	private Texture2D CalculateTexture(int h, int w, float r ,float cx ,float cy, Texture2D sourceTex)
	{
		Texture2D NewTexture = new Texture2D(h,w);
		
		for(int i = 0; i<(h*w);i++)
		{
			int y = Mathf.FloorToInt(i/w);
			int x = Mathf.FloorToInt(i-(y*w));
			
			// Squared distances are compared. With r = 100 and centre (100, 100), corner (0, 0)
			// has 20000 > 10000 and is cleared.
			if(r*r >= (((x-cx) * (x-cx)) + ((y-cy) * (y-cy))))
			{
				NewTexture.SetPixel(x,y,sourceTex.GetPixelBilinear((x + 0.5f) / w, (y + 0.5f) / h));
			}
			else
			{
				NewTexture.SetPixel(x,y,Color.clear);
			}
			
		}
		NewTexture.Apply();
		return NewTexture;
	}
	
	/** 
 * @param vector la vi tri muon chuyen toi
*/
public void SetPosition(Vector2 vector){
		
		gameObject.transform.localPosition = vector;
	}
	
	public Vector2 GetPosition(){
		return gameObject.transform.localPosition;
	}
	
	/**
 * @pointMoveTo la toa do muon chuyen toi
 * @duration la so giay di chuyen
*/
public void MoveToPosition(Vector2 pointMoveTo,float duration){
		
		iTweenHelper.MoveGameObject(gameObject,pointMoveTo,duration,iTween.EaseType.linear);
		
	}
}
