/*
 * Two-choice popup: each button runs its own optional callback and then destroys the popup, while
 * closePanel destroys it without running either callback.
 */
using UnityEngine;

public class PanelChooseChangeAva : MonoBehaviour {
	public UIButton btnChangeAva;
	public UIButton btnChooseAva;
	public delegate void PanelChangeAvaDelegate();
	public delegate void PanelChooseAvaDelegate();
	public PanelChangeAvaDelegate callbackChangeAva;
	public PanelChooseAvaDelegate callbackChooseAva;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void changeAvaClick(){

		// A null callback is skipped, and the popup closes anyway.
		if(this.callbackChangeAva != null){
			this.callbackChangeAva();
		}
		Destroy(this.gameObject);
	}

	public void chooseAvaClick(){
		
		if(this.callbackChooseAva != null){
			this.callbackChooseAva();
		}
		Destroy(this.gameObject);
	}

	public void closePanel(){
		Destroy(this.gameObject);
	}
}
