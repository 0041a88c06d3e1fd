/*
 * Reuses a fixed set of table-cell objects for a scrolling list. Init creates numCell hidden cells
 * from the "CellGambTable" prefab, plus separate first and last cells, all sharing one click
 * callback. ShowCell claims the first inactive pooled cell for a row index, and HideCell
 * deactivates the cell showing that row. lstIndexShowing records shown rows, so repeated show or
 * hide calls for the same row do nothing. Init must run before the other methods.
 */
using UnityEngine;
using System.Collections.Generic;

public class TableCellPool
{
	/// <summary>
	/// Pooled cells: an inactive GameObject is free to use and an active one is showing a row.
	/// </summary>
	private List<GameObject> mLstGoCell;
	
	public GameObject mGoCellFirst;
	public GameObject mGoCellLast;
	
	/// <summary>
	/// Row indexes currently shown by pooled cells; the first and last cells are never recorded
	/// here.
	/// </summary>
	private List<int> lstIndexShowing = new List<int> ();

	public TableCellPool ()
	{
		mLstGoCell = new List<GameObject> ();
	}
	
	/// <summary>
	/// Every cell starts inactive at (0,0); for numCell = 5 this creates seven objects under root,
	/// five in the pool plus the first and last cells.
	/// </summary>
	public void Init (GameObject root, int numCell, ButtonBaseCallback callback)
	{
		//init cells
		Object prefab = Resources.Load ("CellGambTable", typeof(Object));
		for (int i = 0; i < numCell; i++) {
			GameObject goCell = null;
			goCell = (GameObject)NGUITools.AddChild (root, (GameObject)prefab);
			CellGambTable cell = goCell.GetComponent<CellGambTable> ();
			cell.SetPostion (new Vector2 (0f, 0f));
			
			ButtonBaseScript buttonBase = goCell.GetComponent<ButtonBaseScript> ();
			buttonBase.callback = callback;
			goCell.SetActive (false);
			mLstGoCell.Add (goCell);
		}
		
		//init mGoCellFirst
		Object prefab2 = Resources.Load ("CellGambTable", typeof(Object));
		mGoCellFirst = (GameObject)NGUITools.AddChild (root, (GameObject)prefab2);
		CellGambTable cell2 = mGoCellFirst.GetComponent<CellGambTable> ();
		cell2.SetPostion (new Vector2 (0f, 0f));
		
		ButtonBaseScript buttonBase2 = mGoCellFirst.GetComponent<ButtonBaseScript> ();
		buttonBase2.callback = callback;
		mGoCellFirst.SetActive (false);
		
		//init mGoCellLast
		Object prefab3 = Resources.Load ("CellGambTable", typeof(Object));
		mGoCellLast = (GameObject)NGUITools.AddChild (root, (GameObject)prefab3);
		CellGambTable cell3 = mGoCellLast.GetComponent<CellGambTable> ();
		cell3.SetPostion (new Vector2 (0f, 0f));
		
		ButtonBaseScript buttonBase3 = mGoCellLast.GetComponent<ButtonBaseScript> ();
		buttonBase3.callback = callback;
		mGoCellLast.SetActive (false);
	}
		
	public void reloadAllCell ()
	{
		for (int i = 0; i < mLstGoCell.Count; i++) {
			GameObject goCell = mLstGoCell [i];
			CellGambTable cell = goCell.GetComponent<CellGambTable> ();
			cell.setData ();
		}
	}
	
	public void HideCell (int index)
	{
		// Rows that are not recorded as shown return at once without scanning the pool.
		if (!lstIndexShowing.Contains (index)) {
			return;
		}
		
		//find game object cell
		for (int i = 0; i < mLstGoCell.Count; i++) {
			GameObject goCell = mLstGoCell [i];
			if (goCell.activeSelf) {
				CellGambTable cell = goCell.GetComponent<CellGambTable> ();
				// mRowIndex is written by ShowCell and links a pooled cell back to the row it
				// displays.
				if (cell.mRowIndex == index) {
					goCell.SetActive (false);	
					lstIndexShowing.Remove (index);
					break;
				}
			}
		}
	}
	
	//update info
	public void UpdateUIInfo (List<TablesScene.TableInfo> lstTableInfo)
	{
		// Unlike ShowCell and HideCell, this pass covers the first and last cells too, and it
		// updates every active cell found.
		List<GameObject> lstGoTemp = new List<GameObject> ();
		lstGoTemp.Add (mGoCellFirst);
		lstGoTemp.Add (mGoCellLast);
		lstGoTemp.AddRange (mLstGoCell);
		for (int i = 0; i < lstGoTemp.Count; i++) {
			GameObject goCell = lstGoTemp [i];
			if (goCell.activeSelf) {
				CellGambTable cell = goCell.GetComponent<CellGambTable> ();
				//find info
				foreach (TablesScene.TableInfo info in lstTableInfo) {
					// A cell whose table id matches no entry in lstTableInfo keeps its current
					// info.
					if (cell.tableInfo.mTableId == info.mTableId) {
						cell.SetTableInfo (info);
						break;
					}
				}
			}
		}
	}
		
	public void ShowCell (int index, TablesScene.TableInfo tableInfo, float xCell, float yCell)
	{
		// Example: calling ShowCell(3, ...) twice uses only one cell, because the second call
		// returns here.
		if (lstIndexShowing.Contains (index)) {
			return;
		}
		
		for (int i = 0; i < mLstGoCell.Count; i++) {
			GameObject goCell = mLstGoCell [i];
			// If every pooled cell is already active, the loop ends without showing the row, and
			// the index is not recorded.
			if (!goCell.activeSelf) {
				// this cell is available, use it for display
				lstIndexShowing.Add (index);
				goCell.SetActive (true);
				CellGambTable cell = goCell.GetComponent<CellGambTable> ();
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
		// Only pooled cells are hidden; the first and last cells keep their current active state.
		this.lstIndexShowing.Clear ();
		//hide all object
		for (int i = 0; i < mLstGoCell.Count; i++) {
			GameObject goCell = mLstGoCell [i];
			if (goCell.activeSelf) {
				goCell.SetActive (false);
			}
		}
	}
		
	public void ClearListShowingIndex ()
	{
		// Forgets the shown rows without deactivating any cell, so a later ShowCell for a row
		// still on screen claims another inactive cell.
		lstIndexShowing.Clear ();
	}
}
