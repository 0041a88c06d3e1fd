/*
 * Keeps a group of tabs so that only the selected one is highlighted. Start gives each
 * ButtonToggle2 a reference back to this manager. ButtonTabClick highlights the tab whose mId
 * matches, clears the rest, then calls tabClickCallback.
 */
using UnityEngine;
using System.Collections.Generic;

public class TabManager : MonoBehaviour
{
	public DelegateTabClick tabClickCallback;
	
	public List<GameObject> mListTab = new List<GameObject>();
	
	void Start ()
	{
		foreach (GameObject go in mListTab) {
			ButtonToggle2 buttonToggle = go.GetComponent<ButtonToggle2> ();
			if (buttonToggle != null) {
				buttonToggle.mTabManager = this;
			}
		}
	}
	
	/// <summary>
	/// Runs the same path as a user click, so tabClickCallback also fires when a tab is selected
	/// from code.
	/// </summary>
	public void SetActiveTab (int tabId)
	{
        ButtonTabClick(tabId);
	}
	
	public void ButtonTabClick (int tabId)
	{
		foreach (GameObject go in mListTab) {
			ButtonToggle2 buttonToggle = go.GetComponent<ButtonToggle2> ();
			if (buttonToggle != null) {
				buttonToggle.SetHighLight (buttonToggle.mId == tabId);
			}
		}
		
		if (tabClickCallback != null) {
			tabClickCallback (tabId);
		}
	}
	
	void Update ()
	{
	}
	
	public delegate void DelegateTabClick (int tabId);
}
