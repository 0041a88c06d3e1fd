/*
 * Lets the user choose a gender: each choice stores its code (1 or 2) in BemContext, sends it
 * through the session, and closes the panel.
 */
using UnityEngine;

public class PanelSelectGender : MonoBehaviour {

	public void ButtonCloseClick() {
		Destroy(gameObject);
	}
	
	// Male
	public void ButtonMaleClick() {
		BemContext.GetInstance().gender = 1;
		BemContext.GetInstance().session.UpdateGender(1);
		Destroy(gameObject);
	}
	
	// Female
	public void ButtonFemaleClick() {
		BemContext.GetInstance().gender = 2;
		BemContext.GetInstance().session.UpdateGender(2);
		Destroy(gameObject);
	}
	
}
