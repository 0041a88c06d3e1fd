/*
 * Attaches the game script for BemContext's current game code to the "UI Root" object when the
 * scene starts, and routes the scene's toolbar buttons to that script. Start adds one component
 * per code family, with several codes sharing a class. GetSceneScript maps the same codes back to
 * the component with GetComponent, so a code added to one switch needs a matching entry in the
 * other. For codes GetSceneScript does not list, it returns null and the buttons do nothing; Start
 * instead throws a UnityException for codes it does not list.
 */
using UnityEngine;
using bem.proto;
public class GameScriptFactory: MonoBehaviour {
  /// <summary>
  /// Time.time of the last accepted invite; 0 means none yet.
  /// </summary>
  private float mLastInviteTime;
  
	
	// Use this for initialization
	private void Start () {
	     
	 GameObject uiRoot = GameObject.Find("UI Root");
	 Debug.Log("------ Attach commponent for game scene :"+BemContext.GetInstance().currentGameCode);
	 switch(BemContext.GetInstance().currentGameCode){
	 	case BemConstants.GAME_TIENLEN_MN:
	 	case BemConstants.GAME_TIENLEN_MN_SOLO:
	 	case BemConstants.GAME_TIENLEN_MN_NHAT_AN_TAT:
	 	case BemConstants.GAME_TIENLEN_MN_DC:
	 	case BemConstants.GAME_TIENLEN_MN_DC_SOLO:
	 	   uiRoot.AddComponent<GameTienlen>();
	 	break;
	 	
	 	case BemConstants.GAME_SAM_SOLO:
	 	case BemConstants.GAME_SAM:
	 	   uiRoot.AddComponent<GameSam>();
	 	   break;
	 	
	 	case BemConstants.GAME_PHOM:	
	 	case BemConstants.GAME_PHOM_SOLO:	
	 		uiRoot.AddComponent<GamePhom>();	
	    break;
	    	
	 	case BemConstants.GAME_3CAY:
	 	   uiRoot.AddComponent<GameBacay>();
	 	break;
	 	
	 	case BemConstants.GAME_LIENG_SOLO:
	 	case BemConstants.GAME_LIENG:
	 	   uiRoot.AddComponent<GameLieng>();
	 	   break;
	 	
	 	case BemConstants.GAME_MAU_BINH:
	 	   uiRoot.AddComponent<GameMaubinh>();
	 	
	 	   
	 	   break;
	 	  
	 	case BemConstants.GAME_3CAY_CHUONG:
	 	   uiRoot.AddComponent<GameBacayChuong>();
	 	   break;
	 	   
	 	case BemConstants.GAME_LIENG_9P:
		   uiRoot.AddComponent<GameLieng9>();
		   break;
		   	
		// Xoc dia, bau cua and catte add nothing here; GetSceneScript still returns their
		// components from UI Root.
		case BemConstants.GAME_XOCDIA:
	    break;
	    
		case BemConstants.GAME_BAUCUA:
	    break;
	    
	    // Poker and xito share UI Root. The poker case disables the GameXito found there before
	    // adding GamePoker9, and the xito case adds nothing, only disabling GamePoker9, while
	    // GetSceneScript returns whatever GameXito is on UI Root.
	    case BemConstants.GAME_POKER:
	     uiRoot.GetComponent<GameXito>().enabled = false;
	 	 uiRoot.AddComponent<GamePoker9>();
	 	   break;
	 	
	 	case BemConstants.GAME_XITO:
		  uiRoot.GetComponent<GamePoker9>().enabled = false;
	    break;
	    
	    case BemConstants.GAME_CATTE:
	    break;
	    case BemConstants.GAME_TAIXIU:
	     uiRoot.AddComponent<GameTaiXiu>();
	    break;
	    default:
	     throw new UnityException("--- Not attach game script yet");
	 }
	}
	
	 private GambCommon GetSceneScript(){
	     Debug.Log("--------- gameCode "+BemContext.GetInstance().currentGameCode);
	 	 GameObject uiRoot = GameObject.Find("UI Root");
	 	switch(BemContext.GetInstance().currentGameCode){
	 	case BemConstants.GAME_TIENLEN_MN:
	 	case BemConstants.GAME_TIENLEN_MN_DC:
	 	case BemConstants.GAME_TIENLEN_MN_SOLO:
	 	case BemConstants.GAME_TIENLEN_MN_NHAT_AN_TAT:
	 	case BemConstants.GAME_TIENLEN_MN_DC_SOLO:
	 	   return uiRoot.GetComponent<GameTienlen>();
	 	
	 	case BemConstants.GAME_SAM:
	 	case BemConstants.GAME_SAM_SOLO:
	 	   return uiRoot.GetComponent<GameSam>();
	 	   
	 	case BemConstants.GAME_3CAY:
	 	   return uiRoot.GetComponent<GameBacay>();
	 	
	 	case BemConstants.GAME_LIENG_SOLO:
	 	case BemConstants.GAME_LIENG:
	 	   return uiRoot.GetComponent<GameLieng>();
	 		case BemConstants.GAME_PHOM_SOLO :
	 	case BemConstants.GAME_PHOM :
	 	   return uiRoot.GetComponent<GamePhom>();
	    	
		case BemConstants.GAME_MAU_BINH:
	 	   return uiRoot.GetComponent<GameMaubinh>();
	 	  
	 	case BemConstants.GAME_3CAY_CHUONG:
	 	   return uiRoot.GetComponent<GameBacayChuong>();
	 	   
	 	case BemConstants.GAME_LIENG_9P:
		   return uiRoot.GetComponent<GameLieng9>();
		   	
		case BemConstants.GAME_XOCDIA:
	 		
	 		return uiRoot.GetComponent<GameXocdia>();
	    
		case BemConstants.GAME_POKER:
	 	   return uiRoot.GetComponent<GamePoker9>();
	 	
	 	case BemConstants.GAME_XITO:
	      
	 		return uiRoot.GetComponent<GameXito>();
	    
	    case BemConstants.GAME_BAUCUA:
	 			
	 		return uiRoot.GetComponent<GameBaucua>();
	    
	    case BemConstants.GAME_CATTE:
	 			
	 		return uiRoot.GetComponent<GameCatte>();
	    
	    case BemConstants.GAME_TAIXIU:
	     return uiRoot.GetComponent<GameTaiXiu>();
	    
	    
	   
	    default:
	     return null;
	   }
	 }
	 
	
	/**
	 * ===== Button Click =====
	 * */
	 //Menu
	public void ButtonBackClick(){
		GambCommon com = GetSceneScript();
	    if(com != null){
	    	com.ButtonMenuClick();
	    }
	}
	//Chat
	public void ButtonChatClick(){
		GambCommon com = GetSceneScript();
	    if(com != null){
	    	com.ShowChatInput();
	    }
	}
	//Guide
	public void ButtonGuideClick(){
		// Every game opens the same ShowGuideBaucua guide from this button.
		GambCommon com = GetSceneScript();
	    if(com != null){
	    	com.ShowGuideBaucua();
	    }  
	}
	//Topup
	public void ButtonTopupClick(){
		GambCommon com = GetSceneScript();
	    if(com != null){
	    	com.ShowTopUpPanel();
	    }
	}
	
	//Avatar
	public void ButtonAvatarClick(int clientPos){
	}
	//Invite
	public void ButtonInviteClick(){
		// Invites are throttled to one per 10 seconds; e.g. after an invite at 100 s, a press at
		// 105 s only shows the toast, and a press at 111 s goes through and resets the timer. The
		// toast needs mCurrentScence, but the early return happens either way.
		const float waitSec = 10.0f;
		if(mLastInviteTime != 0 && Time.time - mLastInviteTime < waitSec){
		   //Hien thi thong bao
		   if(BemContext.GetInstance().mCurrentScence != null){
		    BemContext.GetInstance().mCurrentScence.ShowToastMessage("Bạn phải đợi 10s để thực hiện tiếp thao tác này");
		   }
		   return;
		}
		
		mLastInviteTime = Time.time;
		
		GambCommon com = GetSceneScript();
	    if(com != null){
	    	com.LoadInviteList();
	    }
	}
	
}
