/*
 * Shows two cards and lets the player pick one. setCard resets the panel and fades both cards in.
 * The first card click reports the chosen id to the GameXito scene and records the other card's id
 * as cardIdHide. It also dims the other card and disables both buttons until setCard runs again.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelChooseCard : MonoBehaviour {

	public delegate void PasswordInputDoneDelegate(string pwd);
	public PasswordInputDoneDelegate mPasswordInputDone;
	public GameXito mScence;
	public GameObject card1;
	public GameObject card2;
	public GameObject card1Check;
	public GameObject card2Check;
    private bool isClose = false;
	private bool isChoose = false;
	public  List<int> arrCards = new List<int>();

	public void ButtonCloseClick(){
        // isClose stops a second click from calling Destroy again before the object is actually
        // removed at the end of the frame.
        if (!isClose) {
            Destroy (gameObject);
            isClose = true;
        }
	}

	/// <summary>
	/// Reads only the first two entries of the argument, so the list needs at least two ids.
	/// </summary>
	public void setCard(List<int> arrCards){
		CardScript card_1 = card1.GetComponent<CardScript>();
		CardScript card_2 = card2.GetComponent<CardScript>();
		card_1.SetCardId(arrCards[0]);
		card_2.SetCardId(arrCards[1]);
		Debug.Log("---------------- card 1 : " + arrCards[0] + "----------------- card2 " + arrCards[1]);
		this.isChoose = false;
		card1.SetActive(true);
		card2.SetActive(true);
		card1.GetComponent<UIButton>().enabled = true;
		card2.GetComponent<UIButton>().enabled = true;
		
		// Check marks fade to half alpha and cards to full alpha over 0.2 s, so neither card looks
		// picked.
		TweenAlpha.Begin(card1Check,0.2f,0.5f);
		TweenAlpha.Begin(card2Check,0.2f,0.5f);
		TweenAlpha.Begin(card1,0.2f,1f);
		TweenAlpha.Begin(card2,0.2f,1f);
	}
	
	public void card1Click(){
		if (!this.isChoose) {
			CardScript card1 = this.card1.GetComponent<CardScript>();
			CardScript card2 = this.card2.GetComponent<CardScript>();
			this.mScence.chooseCard(card1.cardId);
			TweenAlpha.Begin(this.card1Check,0.5f,1f);
			TweenAlpha.Begin(this.card2,1f,0.5f);
			this.isChoose = true;
			mScence.cardIdHide = card2.cardId;
			this.card1.GetComponent<UIButton>().enabled = false;
			this.card2.GetComponent<UIButton>().enabled = false;
		}
	}

	public void card2Click(){
		if (!this.isChoose) {
			CardScript card1 = this.card1.GetComponent<CardScript>();
			CardScript card2 = this.card2.GetComponent<CardScript>();
			this.mScence.chooseCard(card2.cardId);
			this.isChoose = true;
			TweenAlpha.Begin(this.card2Check,0.2f,1f);
			TweenAlpha.Begin(this.card1,0.2f,0.5f);
			mScence.cardIdHide = card1.cardId;
			this.card1.GetComponent<UIButton>().enabled = false;
			this.card2.GetComponent<UIButton>().enabled = false;
		}
	}

}
