/*
 * Pools poker table cells built from the "CellGambPokerTable" prefab and filled with GambTable
 * data. Init creates numCell inactive cells plus first and last cells, all sharing one click
 * callback. ShowCell takes the first inactive pooled cell for a row, and HideCell frees the cell
 * whose mRowIndex matches. lstIndexShowing keeps a row from being shown twice, and Reset hides all
 * pooled cells and forgets every row.
 */
using UnityEngine;
using System.Collections.Generic;
using bem.proto;

public class TablePokerCellPool
{
	private List<GameObject> mLstGoCell;
	public GameObject mGoCellFirst;
	public GameObject mGoCellLast;
	
	/// <summary>
	/// While only ShowCell, HideCell and Reset change it, each entry matches one active pooled cell
	/// whose mRowIndex equals it.
	/// </summary>
	private List<int> lstIndexShowing = new List<int> ();

	public TablePokerCellPool ()
	{
		mLstGoCell = new List<GameObject> ();
	}
	
	public void Init (GameObject root, int numCell, ButtonBaseCallback callback)
	{
		//init cells
		for (int i = 0; i < numCell; i++) {
			Object prefab = Resources.Load ("CellGambPokerTable", typeof(Object));
			GameObject goCell = null;
			goCell = (GameObject)NGUITools.AddChild (root, (GameObject)prefab);
			CellGambPokerTable cell = goCell.GetComponent<CellGambPokerTable> ();
			cell.SetPostion (new Vector2 (0f, 0f));
			
			ButtonBaseScript buttonBase = goCell.GetComponent<ButtonBaseScript> ();
			buttonBase.callback = callback;
			goCell.SetActive (false);
			mLstGoCell.Add (goCell);
		}
		
		//init mGoCellFirst
		Object prefab2 = Resources.Load ("CellGambPokerTable", typeof(Object));
		mGoCellFirst = (GameObject)NGUITools.AddChild (root, (GameObject)prefab2);
		CellGambPokerTable cell2 = mGoCellFirst.GetComponent<CellGambPokerTable> ();
		cell2.SetPostion (new Vector2 (0f, 0f));
		
		ButtonBaseScript buttonBase2 = mGoCellFirst.GetComponent<ButtonBaseScript> ();
		buttonBase2.callback = callback;
		mGoCellFirst.SetActive (false);
		
		//init mGoCellLast
		Object prefab3 = Resources.Load ("CellGambPokerTable", typeof(Object));
		mGoCellLast = (GameObject)NGUITools.AddChild (root, (GameObject)prefab3);
		CellGambPokerTable cell3 = mGoCellLast.GetComponent<CellGambPokerTable> ();
		cell3.SetPostion (new Vector2 (0f, 0f));
		
		ButtonBaseScript buttonBase3 = mGoCellLast.GetComponent<ButtonBaseScript> ();
		buttonBase3.callback = callback;
		mGoCellLast.SetActive (false);
	}
		
	public void HideCell (int index)
	{
		// An index that is not recorded as shown is ignored, so hiding the same row twice is
		// harmless.
		if (!lstIndexShowing.Contains (index)) {
			return;
		}
		
		//find game object cell
		for (int i = 0; i < mLstGoCell.Count; i++) {
			GameObject goCell = mLstGoCell [i];
			if (goCell.activeSelf) {
				CellGambPokerTable cell = goCell.GetComponent<CellGambPokerTable> ();
				// Only active cells are checked, because an inactive cell's mRowIndex may still
				// hold an old row.
				if (cell.mRowIndex == index) {
					goCell.SetActive (false);	
					lstIndexShowing.Remove (index);
					break;
				}
			}
		}
	}
		
	public void ShowCell (int index, GambTable tableInfo, float xCell, float yCell)
	{
		if (lstIndexShowing.Contains (index)) {
			return;
		}
		
		for (int i = 0; i < mLstGoCell.Count; i++) {
			GameObject goCell = mLstGoCell [i];
			// If no pooled cell is free, nothing is shown and the index is not recorded, so a
			// later call can succeed once a cell has been hidden.
			if (!goCell.activeSelf) {
				// this cell is available, use it for display
				lstIndexShowing.Add (index);
				goCell.SetActive (true);
				CellGambPokerTable cell = goCell.GetComponent<CellGambPokerTable> ();
				cell.SetTableInfo (tableInfo);
				cell.SetPostion (new Vector2 (xCell, yCell));
				cell.mRowIndex = index;
				break;
			}
		}
	}
	
	//set game object cell dont show
	public void Reset ()
	{
		// Clears the record before hiding, so after Reset every row can be shown again from a
		// fully free pool.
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
