/*
 * Animates and rearranges a vertical list of menu items: MakeSlide starts a staggered slide-in on
 * each item that carries a MenuAnimationScript, and HideMenuItem removes one item and moves the
 * items below it up to close the gap.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuController : MonoBehaviour {

	public MenuSlideDirection mSlideDirection; 
	public List<GameObject> mLstMenuItem = new List<GameObject>();

	// Use this for initialization
	void Start () {
	}


	public void MakeSlide(){
		float timePerCommd = 0.1f;
		float timeToSlide = 0.3f;
		int i=0;
		foreach(GameObject go in mLstMenuItem){
			MenuAnimationScript script = go.GetComponent<MenuAnimationScript>();
			if(script!=null){
				// i counts only items that have the script, so items A (script), B (none) and C
				// (script) get delays of 0 s and 0.1 s.
				float delay = i * timePerCommd;
				script.MakeSlideIn(mSlideDirection,delay,timeToSlide);
				i++;
			}
		}
	}

	public void HideMenuItem(int index){
		if (index > mLstMenuItem.Count - 1) {
			return;
		}
		GameObject go = mLstMenuItem[index];
		mLstMenuItem.RemoveAt(index);
		go.SetActive (false);
		// Every item after the removed one moves up 92 units, which is one slot.
		for (int i = index; i < mLstMenuItem.Count; i++) {
			GameObject goItem = mLstMenuItem[i];
			Vector2 currentPos = goItem.transform.localPosition;
			goItem.transform.localPosition = currentPos + new Vector2(0,92);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
