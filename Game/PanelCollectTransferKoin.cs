/*
 * Lists Koin transfer log messages in a scroll view, one CellLogTransfer per message. When a cell
 * fires ReceiveTransferCallBack, the code sends a collect request for that transfer. An empty list
 * only shows the empty-log notice.
 */
using UnityEngine;
using System.Collections.Generic;
using bem.proto;
using System;

public class PanelCollectTransferKoin : MonoBehaviour {

	public GameObject mGoMsgEmptyLog;
	public GameObject mGoScrollView;
	private const float HEIGHT_CELL = 130f;
	
	public void ButtonCloseClick(){
		Destroy (this.gameObject);
	}

	public void ShowListData(List<Message> lstLog){
		
		if(lstLog.Count == 0){
			mGoMsgEmptyLog.SetActive(true);
			return;
		}

		UIPanel mPanel = mGoScrollView.GetComponent<UIPanel>();
		float panelHeight = mPanel.GetViewSize().y;
		float x = 0f;
		// The first cell sits 65 units, half of HEIGHT_CELL, below the top of the view. A view 600
		// units high gives y = 235, 105, -25 and so on.
		float y = panelHeight / 2 - 65f;
		
		UnityEngine.Object prefabCell = Resources.Load("CellLogTransfer", typeof(UnityEngine.Object));
		
		foreach (Message message in lstLog)
		{
			GameObject mGoCell = null;
			
				mGoCell = NGUITools.AddChild (mGoScrollView, (GameObject)prefabCell);
			
			CellLogTransfer mCellLogTransfer = mGoCell.GetComponent<CellLogTransfer>();
			int typCurence = 1;
			Debug.Log("-------- Status log:" + message.status);
			// A received transfer, as TransferKoinScene.ShowLog shows it: status 0 is not yet collected.
			if(message.status == 0){
				typCurence = CellLogTransfer.LOG_RECEIVE_NOT_YET;
			}else{
				typCurence=3;
			}
			mCellLogTransfer.SetData(message,typCurence);
			
			mCellLogTransfer.SetPosition(new Vector2(x,y));
			y-=HEIGHT_CELL;
			mCellLogTransfer.ReceiveTransferCallBack = ReceiveTranserKoin;
		}
	}

	// Method Receive Tranfer Koin
	public void ReceiveTranserKoin(Message proto)
	{	
		long valueReceive = 0; 
		// If title is not a number, TryParse leaves 0, and the request is still sent with 0.
		long.TryParse(proto.title,out valueReceive) ;
		BemContext.GetInstance().session.RecevieTransferKoin(proto.id,valueReceive);
	}
}
