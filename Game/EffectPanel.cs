/*
 * Spawns chat pop-ups and floating effects around player seats from Resources prefabs, anchored at
 * the point the getAvatarScreenPointFromClientPos delegate returns for a seat index. Chat
 * placement is chosen by the current game code and its seat count. Sprite and koin effects are
 * clamped inside a band 640 units tall whose width follows the UI camera's aspect ratio. They are
 * then passed to the effect's Move or BigBoom, which animates them and removes them.
 */
using UnityEngine;

public class EffectPanel : MonoBehaviour {
	public delegate Vector2 GetAvatarScreenPositionDelegate(int clientPos);

	/// <summary>
	/// Every Add method except AddOnEffectState and AddOnEffectStateWithY calls this with no null
	/// check, so it must be assigned before those methods are used.
	/// </summary>
	public GetAvatarScreenPositionDelegate getAvatarScreenPointFromClientPos;

	/// <summary>
	/// The four listed game codes give 9 seats, "xito" gives 5, and any other code gives 4. Only
	/// AddChatToPos uses the result, to pick a layout.
	/// </summary>
	private int GetNumPlayerInGame() {
		if(BemContext.GetInstance().currentGameCode == "bacaychuong" || 
           BemContext.GetInstance().currentGameCode == "lieng9p" ||
           BemContext.GetInstance().currentGameCode == "baucua" ||
		   BemContext.GetInstance().currentGameCode == "xocdia") {
			return 9;
		}
		if(BemContext.GetInstance().currentGameCode == "xito"){
			return 5;
		}
		return 4;
	}

	/// <summary>
	/// Plays the chat sound, adds a PopChat child, and offsets it sideways by half its width for
	/// edge seats so that the bubble stays beside the avatar.
	/// </summary>
	public void AddChatToPos(int clientPos, string message) {
		SoundMng.GetInstance().PlaySoundChat();
		Object prefab = Resources.Load("PopChat", typeof(Object));
		GameObject go = NGUITools.AddChild(this.gameObject, (GameObject) prefab);
		PopChatScript script = go.GetComponent<PopChatScript>();
		script.SetMessage(message);
		Vector2 screenPoint = getAvatarScreenPointFromClientPos(clientPos);
        Vector2 popsiz = script.GetPopSize();
        int playerInGame = GetNumPlayerInGame();
		// "xocdia" is checked before the seat count and gets its own layout. Seat 0 is pinned at
		// (0, -150) instead of its avatar. Seats 1-2 move left by half the pop-up width, so avatar
		// x 300 with width 200 gives x 200. Seats 7-8 move right, and any other seat gets no
		// position set.
		if(BemContext.GetInstance().currentGameCode.Equals("xocdia")) {
			if(clientPos == 0){
				script.SetPostion(new Vector2(0f, (-150)));
			}else if(clientPos >=1 && clientPos <=2){
				script.SetPostion(new Vector2(screenPoint.x-popsiz.x/2,screenPoint.y));
			}else if(clientPos >= 3 && clientPos <= 6) {
				script.SetPostion(new Vector2(screenPoint.x,screenPoint.y));
			}else if(clientPos >= 7 && clientPos <= 8) {
				script.SetPostion(new Vector2(screenPoint.x+popsiz.x/2,screenPoint.y));
			} 
		}
		else if(playerInGame == 4) {
			if(clientPos == 0){
				script.SetPostion(screenPoint);
				script.ShowArrow(3);
			}else if(clientPos == 3){
				script.SetPostion(new Vector2(screenPoint.x-popsiz.x/2,screenPoint.y));
				script.ShowArrow(2);
			}else if(clientPos == 6 || clientPos == 9) {
				script.SetPostion(new Vector2(screenPoint.x+popsiz.x/2,screenPoint.y));
				script.ShowArrow(1);
			}
		}
		else if(BemContext.GetInstance().currentGameCode.Equals("baucua")) {
			if(clientPos == 0 || clientPos == 3 || clientPos == 4 || 
                clientPos == 5 || clientPos == 6){
				script.SetPostion(screenPoint);
			} else if(clientPos == 1 || clientPos == 2) {
				script.SetPostion(new Vector2(screenPoint.x-popsiz.x/2,screenPoint.y));
			}
			else if(clientPos == 7 || clientPos == 8) {
				script.SetPostion(new Vector2(screenPoint.x+popsiz.x/2,screenPoint.y));
			}
		} else {
			if(clientPos == 0 || clientPos == 1 || clientPos == 4 || 
                clientPos == 5 || clientPos == 8){
				script.SetPostion(screenPoint);
			}
			else if(clientPos == 2 || clientPos == 3) {
				script.SetPostion(new Vector2(screenPoint.x-popsiz.x/2,screenPoint.y));
			}
			else if(clientPos == 6 || clientPos == 7) {
				script.SetPostion(new Vector2(screenPoint.x+popsiz.x/2,screenPoint.y));
			}
		}
	}

    public void AddJackpotBingoEffectToPos(int clientPos, long koinWin, string playerName)
    {
        Vector2 pos = getAvatarScreenPointFromClientPos(clientPos);
        Object prefab = Resources.Load("PanelJackpotWin", typeof(Object));
        GameObject go = NGUITools.AddChild(this.gameObject, (GameObject) prefab);
        PanelJackpotWin script = go.GetComponent<PanelJackpotWin>();
        script.MakeAnimation(koinWin, pos, playerName);
    }

	/// <summary>
	/// Status pop-ups share the chat bubble, its sound and its placement.
	/// </summary>
	public void AddPopStatusToPos(int clientPos, string message) {
		this.AddChatToPos(clientPos, message);
	}

	public float AddEffectToPos(int clientPos, string spriteName) {
		return this.AddEffectToPos (clientPos, spriteName, 0f);
	}

	/// <summary>
	/// The sprite floats from 80 units below the avatar point to 80 above it. Each endpoint is
	/// clamped, with a 10-unit margin, inside a 640-tall band whose width is 640 times the camera
	/// aspect. The method returns the sprite height.
	/// </summary>
	public float AddEffectToPos(int clientPos, string spriteName, float yOffset){
		Object prefab = Resources.Load("SpriteEffect", typeof(Object));
		GameObject go = NGUITools.AddChild(this.gameObject, (GameObject) prefab);
		EffectSpriteScript script = go.GetComponent<EffectSpriteScript>();
		script.SetSpriteName(spriteName);
		Vector2 screenPoint = getAvatarScreenPointFromClientPos(clientPos);
		float fromX = screenPoint.x;
		float toX = fromX;
		float fromY = screenPoint.y - 80;
		float toY = screenPoint.y + 80;
		float margin = 10;
		Vector2 size = script.GetSpriteSize();
		float width = size.x;
		float height = size.y;
		float maxHeight = 640;
		float maxWidth = maxHeight * UICamera.mainCamera.aspect;
		// At a 16:9 aspect, maxWidth is about 1137.8, so the half-width is about 568.9. For a
		// sprite 100 wide at x 550, 550 + 50 + 10 = 610 exceeds 568.9, so x becomes 568.9 - 60 =
		// 508.9. toX follows fromX, so the float stays vertical.
		if(fromX - width/2 - margin < -maxWidth/2){
			fromX = -maxWidth/2 + width/2 + margin;
			toX = fromX;
		}	
		if(fromX + width/2 + margin > maxWidth/2){
			fromX = maxWidth/2 - width/2 - margin;
			toX = fromX;
		}
		if(fromY - height/2 - margin < -maxHeight/2){
			fromY = -maxHeight/2 + height/2 + margin;
		}	
		if(fromY + height/2 + margin > maxHeight/2){
			fromY = maxHeight/2 - height/2 - margin;
		}
		if(toY - height/2 - margin < -maxHeight/2){
			toY = -maxHeight/2 + height/2 + margin;
		}	
		if(toY + height/2 + margin > maxHeight/2){
			toY = maxHeight/2 - height/2 - margin;
		}
		// yOffset is applied after clamping, so the offset itself can move the sprite past the
		// band.
		fromY += yOffset;
		toY += yOffset;
		script.Move(new Vector2(fromX, fromY), new Vector2(toX, toY));
		return height;
	}

	public float AddKoinEffectToPos(int clientPos, long koin) {
		return AddKoinEffectToPos (clientPos, koin, 0f);
	}

	public float AddKoinEffectToPos(int clientPos, long koin, float yOffset){
		// clientPos -1 creates nothing and returns 0 as the height.
		if(clientPos != -1){
			string nameRes = "LabelKoin2";
			Object prefab = Resources.Load(nameRes, typeof(Object));
			GameObject go = NGUITools.AddChild(this.gameObject, (GameObject) prefab);
			LabelKoinScript2 script = go.GetComponent<LabelKoinScript2>();
			script.SetKoin(koin);
			Vector2 screenPoint = getAvatarScreenPointFromClientPos(clientPos);
			float fromX = screenPoint.x;
			float toX = fromX;
			float fromY = screenPoint.y - 80;
			// The koin label rises to 96 units above the avatar point, against 80 for sprite
			// effects; the clamping is the same.
			float toY = screenPoint.y + 96;
			float margin = 10;
			Vector2 size = script.GetLabelSize();
			float width = size.x;
			float height = size.y;
			float maxHeight = 640;
			float maxWidth = maxHeight * UICamera.mainCamera.aspect;
			if(fromX - width/2 - margin < -maxWidth/2){
				fromX = -maxWidth/2 + width/2 + margin;
				toX = fromX;
			}	
			if(fromX + width/2 + margin > maxWidth/2){
				fromX = maxWidth/2 - width/2 - margin;
				toX = fromX;
			}
			if(fromY - height/2 - margin < -maxHeight/2){
				fromY = -maxHeight/2 + height/2 + margin;
			}	
			if(fromY + height/2 + margin > maxHeight/2){
				fromY = maxHeight/2 - height/2 - margin;
			}
			if(toY - height/2 - margin < -maxHeight/2){
				toY = -maxHeight/2 + height/2 + margin;
			}	
			if(toY + height/2 + margin > maxHeight/2){
				toY = maxHeight/2 - height/2 - margin;
			}
			fromY += yOffset;
			toY += yOffset;
			script.Move(new Vector2(fromX, fromY), new Vector2(toX, toY));
			return height;
		}
		return 0f;
	}

	/// <summary>
	/// Same motion as AddKoinEffectToPos, but it builds an older LabelKoinScript label.
	/// </summary>
	private float AddKoinEffectToPos_Deprecated(int clientPos, long koin, float yOffset){
		if(clientPos != -1){
			// The prefab is picked by sign: zero and positive amounts use "LabelKoinYellow", and
			// negative amounts use "LabelKoinGrey".
			string nameRes = koin >= 0 ? "LabelKoinYellow" : "LabelKoinGrey";
			Object prefab = Resources.Load(nameRes, typeof(Object));
			GameObject go = NGUITools.AddChild(this.gameObject, (GameObject) prefab);
			LabelKoinScript script = go.GetComponent<LabelKoinScript>();
			script.SetKoin(koin);
			Vector2 screenPoint = getAvatarScreenPointFromClientPos(clientPos);
			float fromX = screenPoint.x;
			float toX = fromX;
			float fromY = screenPoint.y - 80;
			float toY = screenPoint.y + 80;
			float margin = 10;
			Vector2 size = script.GetLabelSize();
			float width = size.x;
			float height = size.y;
			float maxHeight = 640;
			float maxWidth = maxHeight * UICamera.mainCamera.aspect;
			if(fromX - width/2 - margin < -maxWidth/2){
				fromX = -maxWidth/2 + width/2 + margin;
				toX = fromX;
			}	
			if(fromX + width/2 + margin > maxWidth/2){
				fromX = maxWidth/2 - width/2 - margin;
				toX = fromX;
			}
			if(fromY - height/2 - margin < -maxHeight/2){
				fromY = -maxHeight/2 + height/2 + margin;
			}	
			if(fromY + height/2 + margin > maxHeight/2){
				fromY = maxHeight/2 - height/2 - margin;
			}
			if(toY - height/2 - margin < -maxHeight/2){
				toY = -maxHeight/2 + height/2 + margin;
			}	
			if(toY + height/2 + margin > maxHeight/2){
				toY = maxHeight/2 - height/2 - margin;
			}
			fromY += yOffset;
			toY += yOffset;
			script.Move(new Vector2(fromX, fromY), new Vector2(toX, toY));
			return height;
		}
		return 0f;
	}

	/// <summary>
	/// Places the sprite directly on the avatar point with no float, clamped into the band. BigBoom
	/// then scales it in and destroys it after the default 3 s.
	/// </summary>
	public void AddOnAvatarEffectToPos(int clientPos, string spriteName){
		Object prefab = Resources.Load("SpriteEffect", typeof(Object));
		GameObject go = NGUITools.AddChild(this.gameObject, (GameObject) prefab);
		EffectSpriteScript script = go.GetComponent<EffectSpriteScript>();
		script.SetSpriteName(spriteName);
		Vector2 screenPoint = getAvatarScreenPointFromClientPos(clientPos);
		float fromX = screenPoint.x;
		float fromY = screenPoint.y;
		Vector2 size = script.GetSpriteSize();
		float width = size.x;
		float height = size.y;
		float margin = 10;
		float maxHeight = 640;
		float maxWidth = maxHeight * UICamera.mainCamera.aspect;
		if(fromX - width/2 - margin < -maxWidth/2){
			fromX = -maxWidth/2 + width/2 + margin;
		}	
		if(fromX + width/2 + margin > maxWidth/2){
			fromX = maxWidth/2 - width/2 - margin;
		}
		if(fromY - height/2 - margin < -maxHeight/2){
			fromY = -maxHeight/2 + height/2 + margin;
		}	
		if(fromY + height/2 + margin > maxHeight/2){
			fromY = maxHeight/2 - height/2 - margin;
		}
		script.SetPostion(new Vector2(fromX, fromY));
		script.BigBoom();
	}

	/// <summary>
	/// Uses a fixed point (0, 150) instead of a seat and passes timeToKill on to BigBoom. On a
	/// 640-tall band, a sprite taller than 320 - 150 - 10 = 160 units is pushed down so that it
	/// fits.
	/// </summary>
	public void AddOnEffectState(string spriteName, float timeToKill) {
		Object prefab = Resources.Load("SpriteEffect", typeof(Object));
		GameObject go = NGUITools.AddChild(this.gameObject, (GameObject) prefab);
		EffectSpriteScript script = go.GetComponent<EffectSpriteScript>();
		script.SetSpriteName(spriteName);
		Vector2 screenPoint = new Vector2(0f,150f);
		float fromX = screenPoint.x;
		float fromY = screenPoint.y;
		Vector2 size = script.GetSpriteSize();
		float width = size.x;
		float height = size.y;
		float margin = 10;
		float maxHeight = 640;
		float maxWidth = maxHeight * UICamera.mainCamera.aspect;
		if(fromX - width/2 - margin < -maxWidth/2){
			fromX = -maxWidth/2 + width/2 + margin;
		}	
		if(fromX + width/2 + margin > maxWidth/2){
			fromX = maxWidth/2 - width/2 - margin;
		}
		if(fromY - height/2 - margin < -maxHeight/2){
			fromY = -maxHeight/2 + height/2 + margin;
		}	
		if(fromY + height/2 + margin > maxHeight/2){
			fromY = maxHeight/2 - height/2 - margin;
		}
		script.SetPostion(new Vector2(fromX, fromY));
		script.BigBoom(timeToKill);
	}
	/// <summary>
	/// Same placement at y 150, but keeps the default 3 s kill delay.
	/// </summary>
	public void AddOnEffectState(string spriteName) {
		AddOnEffectStateWithY (spriteName, 150f);
	}
    /// <summary>
    /// Centres the sprite horizontally at the given y and clamps it like the other effects. No seat
    /// lookup happens, so this method does not need the delegate.
    /// </summary>
    public void AddOnEffectStateWithY(string spriteName, float y)
    {
		Object prefab = Resources.Load("SpriteEffect", typeof(Object));
		GameObject go = NGUITools.AddChild(this.gameObject, (GameObject) prefab);
		EffectSpriteScript script = go.GetComponent<EffectSpriteScript>();
		script.SetSpriteName(spriteName);
		Vector2 screenPoint = new Vector2(0f,y);
		float fromX = screenPoint.x;
		float fromY = screenPoint.y;
		Vector2 size = script.GetSpriteSize();
		float width = size.x;
		float height = size.y;
		float margin = 10;
		float maxHeight = 640;
		float maxWidth = maxHeight * UICamera.mainCamera.aspect;
		if(fromX - width/2 - margin < -maxWidth/2){
			fromX = -maxWidth/2 + width/2 + margin;
		}	
		if(fromX + width/2 + margin > maxWidth/2){
			fromX = maxWidth/2 - width/2 - margin;
		}
		if(fromY - height/2 - margin < -maxHeight/2){
			fromY = -maxHeight/2 + height/2 + margin;
		}	
		if(fromY + height/2 + margin > maxHeight/2){
			fromY = maxHeight/2 - height/2 - margin;
		}
		script.SetPostion(new Vector2(fromX, fromY));
		script.BigBoom();
	}
}
