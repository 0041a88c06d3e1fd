/*
 * Adds a decision step to the GameTienlen table: at game start TweekStartGameForSam shows the
 * GROUP_SAM buttons and starts every player's avatar timer. The declare button asks for
 * confirmation and sends SamBaoSam only on yes, while the other button sends SamBoSam at once;
 * both show a loading box. The server answers with EVENT_GOI_SAM_DONE, which pops the choice over
 * the deciding player, stops that player's timer and passes the turn on.
 */
using System.Collections.Generic;
using UnityEngine;

using bem.proto;

public class GameSam : GameTienlen {
	private const int GROUP_SAM = 1000;

	private const int ACTION_BAO_SAM = 1000;
	private const int ACTION_BO_SAM = 1001;
	
	public GameSam()
	:base() {
		
	}
	
	public override void CreateActionGroup(){
        base.CreateActionGroup();
        
        ButtonBaseCallback callback = new ButtonBaseCallback(ButtonActionClick);
		List<ActionItem> lst5 = new List<ActionItem>();
		// The declare button takes GROUP_SAM (1000, equal to ACTION_BAO_SAM) as its id, which is
		// why the click switch matches GROUP_SAM.
		lst5.Add(new ActionItem(GROUP_SAM,"Báo sâm"));
		lst5.Add(new ActionItem(ACTION_BO_SAM,"Bỏ sâm"));
		mActionBtnGroup.AddActionGroup(GROUP_SAM,lst5,callback);
		
		
	}
	
	
	/**
	 * ---Name: ButtonActionClick
	 * 
	 * -Description:
	 * CallBack goi khi action click
	 * */
	override protected void ButtonActionClick (GameObject goBtn) {
	    // The base handler runs first for every click; the switch below only adds the two Sam
	    // buttons.
	    base.ButtonActionClick(goBtn);
		ButtonBaseScript btn = goBtn.GetComponent<ButtonBaseScript>();
		
		switch (btn.buttonId) {
			
			case GROUP_SAM:
				ShowConfirmBox(-1,new ConfirmBoxCallback(ConfirmBoxResult),"Bạn có chắc chắn muốn báo sâm?");
				break;
		
			case ACTION_BO_SAM:
				this.ShowDelayLoadingBox();
				BemContext.GetInstance().session.SamBoSam();
				break;	


		}
	}
	
	//-----Show Result
	public void ConfirmBoxResult(int boxId, bool yesClick){
		if(yesClick){
			ShowDelayLoadingBox();
				BemContext.GetInstance().session.SamBaoSam();
		}
	}
	
	//--------SERVER EVENT------------------------
	override public void OnDispatch(KEvent kEvent) {
		base.OnDispatch(kEvent);
		switch (kEvent.eventId) {
			
			//NOTIFY BAO SAM------------
			case (int)BemConstants.EVENT_GOI_SAM_DONE: 
				
				// Payload: string 0 is the deciding player and string 1 the player to move, either
				// of them empty when absent; int 0 is the mode, where 1 pops "Bỏ sâm" and any
				// other value pops "Báo sâm".
				CommonVectorValue vectVal1 = (CommonVectorValue)kEvent.dataObject;
				List<long> lstInt1 = vectVal1.lstIntValue;
				List<string> lstString1 = vectVal1.lstStringValue;
									
				string player6h = lstString1[0];
				//Ne't vao ban bay gio
				string playerOntTurn = lstString1[1];
				int mode = (int)lstInt1[0];
				
				//Neu co thang nao bao sam moi hien thi
				if(player6h != string.Empty){
					int pos = GetPlayer(player6h).clientPos;
					StopAvatarRunTime(pos);
					
					if(mode == 1){
				       mEffect.AddPopStatusToPos(pos,"Bỏ sâm");
					}else{
				       mEffect.AddPopStatusToPos(pos,"Báo sâm");
				    }
				}
				
				// When the local user made the decision, all action groups are hidden.
				if(IsMe(player6h)){
				   mActionBtnGroup.SetActiveGroup(-1);
				}
				
				if(playerOntTurn != string.Empty){
				   SetOnTurn(playerOntTurn);
				}
				
				
				break;
		}
	}
	
	
	
	protected override void TweekStartGameForSam(){
		 
		mActionBtnGroup.SetActiveGroup(GROUP_SAM);
		
		foreach(BasePlayer p in mArrTlPlayer){
		   StartAvatarRunTime(p.clientPos);
		}
		
	}
	
}
