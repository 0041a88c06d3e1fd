// Stand-in for NGUI's NGUITools helpers used by the client.
using UnityEngine;

public static class NGUITools
{
	/// <summary>A new empty child of parent.</summary>
	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject("GameObject");
		if (parent != null)
		{
			go.transform.SetParent(parent.transform, false);
		}
		return go;
	}

	/// <summary>A copy of prefab put under parent at its origin (scale 1).</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Engine.Instantiate(prefab, parent != null ? parent.transform : null);
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		return go;
	}

	/// <summary>Takes the object out of its parent now and destroys it at the end of the frame.</summary>
	public static void Destroy(Object obj)
	{
		if (!obj) return;
		if (obj is GameObject go) go.transform.parent = null;
		Object.Destroy(obj);
	}

	public static T FindInParents<T>(GameObject go) where T : Component { return go != null ? go.GetComponentInParent<T>() : null; }

	public static void PlaySound(AudioClip clip) { }
}
