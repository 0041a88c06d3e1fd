/*
 * Reuses GameObjects. PoolGameObject parks an object inactive under mGoContainer. GetGameObject
 * hands the oldest parked object to a new parent or, if none is left, instantiates the prefab at
 * mPathPrefab, which SetPrefabPath must set first.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameObjectPool : MonoBehaviour {

	public GameObject mGoContainer;

	private List<GameObject> mLstGo = new List<GameObject>();

	private string mPathPrefab = string.Empty;
	public void PoolGameObject(GameObject go) {
		go.transform.parent = this.mGoContainer.transform;
		go.SetActive (false);
		mLstGo.Add (go);
	}

	/// <summary>
	/// A reused object is still inactive, so the caller must activate it; a new instance comes
	/// straight from the prefab.
	/// </summary>
	public GameObject GetGameObject(GameObject goParent) {
		if (mLstGo.Count > 0) {
			GameObject go = mLstGo[0];
			mLstGo.RemoveAt (0);
			go.transform.parent = goParent.transform;
			return go;
		} else {
			Object obj = Resources.Load (mPathPrefab, typeof(Object));
			GameObject go = NGUITools.AddChild(goParent, (GameObject)obj);
			return go;
		}
	}

	public void SetPrefabPath(string path) {
		this.mPathPrefab = path;
	}

	void Start () {
	
	}
	
	void Update () {
	
	}
}
