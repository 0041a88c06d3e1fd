/*
 * Shows chat bubbles, floating sprites and coin-amount labels at player avatars on an NGUI panel.
 * Each call loads a prefab from Resources, adds it as a child of this object, and asks
 * getAvatarPokerScreenPos for the avatar position from the viewer's server seat and the target
 * server seat. It then clamps the effect inside a view 640 units high whose width follows the UI
 * camera's aspect. getAvatarPokerScreenPos must be assigned before any call that takes seat
 * numbers. Floating effects travel from 80 units above the avatar to 80 units below it, and burst
 * effects stay in place.
 */
using UnityEngine;

public class EffectPokerPanel : MonoBehaviour {

	
	public delegate Vector2 GetAvatarPokerScreenPositionDelegate (int srv6hPos, int srvPos);
	
	/// <summary>
	/// Supplied by the owning screen; every seat-based method here calls it without a null check.
	/// </summary>
	public GetAvatarPokerScreenPositionDelegate getAvatarPokerScreenPos;

    /// <summary>
    /// Returns 9 for the two listed game codes and 4 for any other code.
    /// </summary>
    private int GetNumPlayerInGame()
    {
        if (BemContext.GetInstance().currentGameCode == "bacaychuong" ||
            BemContext.GetInstance().currentGameCode == "lieng9p")
            return 9;

        return 4;
    }

	public void AddChatToPos (int srv6hPos, int srvPos, string message)
	{
		// play sound chat
		SoundMng.GetInstance ().PlaySoundChat ();
		
		Object res = Resources.Load ("PopChat", typeof(Object));
		GameObject go = NGUITools.AddChild (gameObject, (GameObject)res);
		PopChatScript chatScript = go.GetComponent<PopChatScript> ();
		chatScript.SetMessage (message);
		
		// Converts the server seat into a seat counted from the viewer. That number picks the
		// side-specific nudge below.
		int tblPos = GetTblPs (srv6hPos, srvPos);
		Vector2 pos = (Vector2)getAvatarPokerScreenPos (srv6hPos, srvPos);
		Vector2 popSize = chatScript.GetPopSize ();

        Debug.Log("--client pos = " + tblPos);

        int maxPlayer = (int)StaticData.maxPlayer;

        // On a 5-seat table, seat 1 is shifted right and seat 4 left by half the bubble width.
        // Seats 0, 2 and 3 sit exactly on the avatar.
        if (maxPlayer == 5)
        {
            switch (tblPos)
            {
                case 0:
                case 2:
                case 3:
                    chatScript.SetPostion(pos);
                    break;
                    
                case 1:
                    {
                        chatScript.SetPostion(new Vector2(pos.x + popSize.x / 2, pos.y));
                        break;
                    }

                case 4:
                    {
                        chatScript.SetPostion(new Vector2(pos.x - popSize.x / 2, pos.y));
                        break;
                    }
            }
        }
        else
        {
            // On any other table size, seat 2 is shifted right and seat 7 left. A tblPos that no
            // case lists, such as a negative one, gets no SetPostion call and keeps the prefab's
            // position.
            switch (tblPos)
            {
                case 0:
                case 1:
                case 3:
                case 4:
                case 5:
                case 6:
                case 8:
                    chatScript.SetPostion(pos);
                    break;

                case 7:
                    {
                        chatScript.SetPostion(new Vector2(pos.x - popSize.x / 2, pos.y));
                        break;
                    }

                case 2:
                    {
                        chatScript.SetPostion(new Vector2(pos.x + popSize.x / 2, pos.y));
                        break;
                    }
            }
        }
		
	}

	/// <summary>
	/// The clientPos argument is forwarded as the server seat, so a status message appears as an
	/// ordinary chat bubble with its sound.
	/// </summary>
	public void AddPopStatusToPos (int srv6hPos, int clientPos, string message)
	{
		AddChatToPos (srv6hPos, clientPos, message);
	}

	/// <summary>
	/// Same as the four-argument overload with no vertical offset.
	/// </summary>
	public float AddEffectToPos (int srv6hPos, int clientPos, string spriteName)
	{
		return AddEffectToPos (srv6hPos, clientPos, spriteName, 0);
	}

	public float AddEffectToPos (int srv6hPos, int svPos, string spriteName, float yOffset)
	{
		// Create effect
		Object res = Resources.Load ("SpriteEffect", typeof(Object));
		GameObject go = NGUITools.AddChild (gameObject, (GameObject)res);
		EffectSpriteScript effectScript = go.GetComponent<EffectSpriteScript> ();
		effectScript.SetSpriteName (spriteName);

		// compute from to position
		Vector2 playerPos = getAvatarPokerScreenPos (srv6hPos, svPos);

		float txtX = playerPos.x;
		float toX = txtX;
		// The effect moves downward, starting 80 units above the avatar and ending 80 units below
		// it.
		float toY = playerPos.y - 80;
		float fromY = playerPos.y + 80;
		float minBound = 10;
        
		Vector2 spriteSize = effectScript.GetSpriteSize ();
		float w = spriteSize.x;
		float h = spriteSize.y;
		// Used as the view's height for the vertical clamps. The width is derived from it through
		// the camera aspect.
		float gameWidth = 640;
		float camWidth = gameWidth * UICamera.mainCamera.aspect;
        
		// left freeze view
		if (txtX - w / 2 - minBound < -camWidth / 2) {
			txtX = -camWidth / 2 + w / 2 + minBound;
			toX = txtX;
		}
		// right freeze view
        if (txtX + w / 2 + minBound > camWidth / 2)
        {
            txtX = camWidth / 2 - w / 2 - minBound;
            toX = txtX;
        }
        
		// bottom freeze view
		if (toY - h / 2 - minBound < -gameWidth / 2) {
			toY = -gameWidth / 2 + h / 2 + minBound;
		}
		// top freeze view
        if (toY + h / 2 + minBound > gameWidth / 2)
        {
            toY = gameWidth / 2 - h / 2 - minBound;
		}
		
		// bottom freeze view
		if (fromY - h / 2 - minBound < -gameWidth / 2) {
			fromY = -gameWidth / 2 + h / 2 + minBound;
		}
		// top freeze view
		if (fromY + h / 2 + minBound > gameWidth / 2) {
			fromY = gameWidth / 2 - h / 2 - minBound;
		}
		
		// The offset is added after clamping, so a nonzero yOffset can push the path past the
		// margins.
		fromY += yOffset;
		toY += yOffset;
		
        effectScript.Move(new Vector2(txtX, fromY), new Vector2(toX, toY));
        // Returns the sprite's scaled height as given by GetSpriteSize.
        return h;
	}

    public float AddKoinEffectToPos(int srv6hPos, int svPos, long koin)
    {
        return AddKoinEffectToPos(srv6hPos, svPos, koin, 0);
    }

    /// <summary>
    /// Zero or positive amounts load the yellow label prefab and negative amounts the grey one. The
    /// clamping and path match AddEffectToPos, but use the label's size.
    /// </summary>
    public float AddKoinEffectToPos(int srv6hPos, int svPos, long koin, float yOffset)
    {
        // Create effect
        string spriteName = koin >= 0 ? "LabelKoinYellow" : "LabelKoinGrey";

        Object res = Resources.Load(spriteName, typeof(Object));
        GameObject go = NGUITools.AddChild(gameObject, (GameObject)res);
        LabelKoinScript effectScript = go.GetComponent<LabelKoinScript>();
        effectScript.SetKoin(koin);
        
        // compute from to position
        Vector2 playerPos = getAvatarPokerScreenPos(srv6hPos, svPos);
        
        float txtX = playerPos.x;
        float toX = txtX;
        float toY = playerPos.y - 80;
        float fromY = playerPos.y + 80;
        float minBound = 10;
        
        Vector2 spriteSize = effectScript.GetLabelSize();
        float w = spriteSize.x;
        float h = spriteSize.y;
        float gameWidth = 640;
        float camWidth = gameWidth * UICamera.mainCamera.aspect;
        
        // left freeze view
        if (txtX - w / 2 - minBound < -camWidth / 2)
        {
            txtX = -camWidth / 2 + w / 2 + minBound;
            toX = txtX;
        }
        // right freeze view
        if (txtX + w / 2 + minBound > camWidth / 2)
        {
            txtX = camWidth / 2 - w / 2 - minBound;
            toX = txtX;
        }

        // bottom freeze view
        if (toY - h / 2 - minBound < -gameWidth / 2)
        {
            toY = -gameWidth / 2 + h / 2 + minBound;
        }
        // top freeze view
        if (toY + h / 2 + minBound > gameWidth / 2)
        {
            toY = gameWidth / 2 - h / 2 - minBound;
        }

        // bottom freeze view
        if (fromY - h / 2 - minBound < -gameWidth / 2)
        {
            fromY = -gameWidth / 2 + h / 2 + minBound;
        }
        // top freeze view
        if (fromY + h / 2 + minBound > gameWidth / 2)
        {
            fromY = gameWidth / 2 - h / 2 - minBound;
        }

        fromY += yOffset;
        toY += yOffset;

        effectScript.Move(new Vector2(txtX, fromY), new Vector2(toX, toY));
        return h;
    }

	/// <summary>
	/// A burst shown on the avatar itself: the position is clamped to the view with no start/end
	/// pair, then BigBoom plays instead of a move.
	/// </summary>
	public void AddOnAvatarEffectToPos (int srv6hPos, int srvPos, string spriteName)
	{
		// Create effect
		Object res = Resources.Load ("SpriteEffect", typeof(Object));
		GameObject go = NGUITools.AddChild (gameObject, (GameObject)res);
		EffectSpriteScript effectScript = go.GetComponent<EffectSpriteScript> ();
		effectScript.SetSpriteName (spriteName);

		// compute from to position
		Vector2 playerPos = getAvatarPokerScreenPos (srv6hPos, srvPos);
		
		float txtX = playerPos.x;
		float toY = playerPos.y;
		float minBound = 10;
        
		Vector2 spriteSize = effectScript.GetSpriteSize ();
		float w = spriteSize.x;
		float h = spriteSize.y;
		float gameWidth = 640;
		float camWidth = gameWidth * UICamera.mainCamera.aspect;
        
		// left freeze view
		if (txtX - w / 2 - minBound < -camWidth / 2) {
			txtX = -camWidth / 2 + w / 2 + minBound;
		}
		// right freeze view
        if (txtX + w / 2 + minBound > camWidth / 2)
        {
            txtX = camWidth / 2 - w / 2 - minBound;
        }
        
		// bottom freeze view
		if (toY - h / 2 - minBound < -gameWidth / 2) {
			toY = -gameWidth / 2 + h / 2 + minBound;
		}
		// top freeze view
        if (toY + h / 2 + minBound > gameWidth / 2)
        {
            toY = gameWidth / 2 - h / 2 - minBound;
		}
        
        effectScript.SetPostion(new Vector2(txtX, toY));
        effectScript.BigBoom();
	}

	/// <summary>
	/// Example on a 9-seat table: viewer at server seat 3 and target at seat 1 give 1-3 = -2, then
	/// +9 = 7. When maxPlayer is neither 9 nor 5, a negative difference is returned unchanged.
	/// </summary>
	private int GetTblPs (int srv6hPos, int srvPos)
	{
		int clientPos = 0;
		
		clientPos = srvPos - srv6hPos;

		if (clientPos < 0)
		{
			if (StaticData.maxPlayer == 9)
			{
				clientPos += 9;
			}

			if (StaticData.maxPlayer == 5)
			{
				clientPos += 5;
			}
		}
		
		return clientPos;
	}

    /// <summary>
    /// Shows the state sprite horizontally centred at y 150.
    /// </summary>
    public void AddOnEffectState(string spriteName)
	{
        AddOnEffectStateWithY(spriteName, 150.0f);
	}

    /// <summary>
    /// Not tied to a seat: x starts at 0, and both axes are clamped like the avatar effects before
    /// the burst plays.
    /// </summary>
    public void AddOnEffectStateWithY(string spriteName, float y)
    {
        // Create effect
        Object res = Resources.Load("SpriteEffect", typeof(Object));
        GameObject go = NGUITools.AddChild(gameObject, (GameObject)res);
        EffectSpriteScript effectScript = go.GetComponent<EffectSpriteScript>();
        effectScript.SetSpriteName(spriteName);

        // compute from to position
        
        Vector2 playerPos = new Vector2(0, y);
        
        float txtX = playerPos.x;
        float toY = playerPos.y;
        float minBound = 10;
        
        Vector2 spriteSize = effectScript.GetSpriteSize();
        float w = spriteSize.x;
        float h = spriteSize.y;
        float gameWidth = 640;
        float camWidth = gameWidth * UICamera.mainCamera.aspect;
        
        // left freeze view
        if (txtX - w / 2 - minBound < -camWidth / 2)
        {
            txtX = -camWidth / 2 + w / 2 + minBound;
        }
        // right freeze view
        if (txtX + w / 2 + minBound > camWidth / 2)
        {
            txtX = camWidth / 2 - w / 2 - minBound;
        }
        
        // bottom freeze view
        if (toY - h / 2 - minBound < -gameWidth / 2)
        {
            toY = -gameWidth / 2 + h / 2 + minBound;
        }
        // top freeze view
        if (toY + h / 2 + minBound > gameWidth / 2)
        {
            toY = gameWidth / 2 - h / 2 - minBound;
        }
        
        effectScript.SetPostion(new Vector2(txtX, toY));
        effectScript.BigBoom();
    }

	/// <summary>
	/// The "youwin" sprite bursts at the panel's origin with no clamping.
	/// </summary>
	public void AddWinnerEffectToPos ()
	{
        // Create effect
        Object res = Resources.Load("SpriteEffect", typeof(Object));
        GameObject go = NGUITools.AddChild(gameObject, (GameObject)res);
        EffectSpriteScript effectScript = go.GetComponent<EffectSpriteScript>();
        effectScript.SetSpriteName("youwin");
        
        float gameWidth = 640;
        float camWidth = gameWidth * UICamera.mainCamera.aspect;

        effectScript.SetPostion(new Vector2(0, 0));
        effectScript.BigBoom();
	}
}
