/*
 * Builds a pool of hidden notification cells from the "CellNotify" prefab, plus separate first and
 * last cells, each given the same click callback. Reset hides the pooled cells again and clears
 * lstIndexShowing, which nothing in this class adds to.
 */
using UnityEngine;
using System.Collections.Generic;

public class TableNotifyCellPool
{
	private List<GameObject> mLstGoCell;
	public GameObject mGoCellFirst;
	public GameObject mGoCellLast;
	
	private List<int> lstIndexShowing = new List<int> ();

	public TableNotifyCellPool ()
	{
		mLstGoCell = new List<GameObject> ();
	}
	
	/// <summary>
	/// Loads the prefab on each loop pass. All numCell cells start inactive at (0,0) and go into
	/// mLstGoCell, while the first and last cells are kept outside that list.
	/// </summary>
	public void Init (GameObject root, int numCell, ButtonBaseCallback callback)
	{
		//init cells
		for (int i = 0; i < numCell; i++) {
			Object prefab = Resources.Load ("CellNotify", typeof(Object));
			GameObject goCell = null;
			goCell = (GameObject)NGUITools.AddChild (root, (GameObject)prefab);
			CellNotify cell = goCell.GetComponent<CellNotify> ();
			cell.SetPosition (new Vector2 (0f, 0f));
			
			ButtonBaseScript buttonBase = goCell.GetComponent<ButtonBaseScript> ();
			buttonBase.callback = callback;
			goCell.SetActive (false);
			mLstGoCell.Add (goCell);
		}
		
		//init mGoCellFirst
		Object prefab2 = Resources.Load ("CellNotify", typeof(Object));
		mGoCellFirst = (GameObject)NGUITools.AddChild (root, (GameObject)prefab2);
		CellNotify cell2 = mGoCellFirst.GetComponent<CellNotify> ();
		cell2.SetPosition (new Vector2 (0f, 0f));
		
		ButtonBaseScript buttonBase2 = mGoCellFirst.GetComponent<ButtonBaseScript> ();
		buttonBase2.callback = callback;
		mGoCellFirst.SetActive (false);
		
		//init mGoCellLast
		Object prefab3 = Resources.Load ("CellNotify", typeof(Object));
		mGoCellLast = (GameObject)NGUITools.AddChild (root, (GameObject)prefab3);
		CellNotify cell3 = mGoCellLast.GetComponent<CellNotify> ();
		cell3.SetPosition (new Vector2 (0f, 0f));
		
		ButtonBaseScript buttonBase3 = mGoCellLast.GetComponent<ButtonBaseScript> ();
		buttonBase3.callback = callback;
		mGoCellLast.SetActive (false);
	}
		
	
	//set game object cell dont show
	public void Reset ()
	{
		// Clears the record of shown rows, then deactivates the pooled cells only; the first and
		// last cells are left as they are.
		this.lstIndexShowing.Clear ();
		//hide all object
		for (int i = 0; i < mLstGoCell.Count; i++) {
			GameObject goCell = mLstGoCell [i];
			if (goCell.activeSelf) {
				goCell.SetActive (false);
			}
		}
	}
}
