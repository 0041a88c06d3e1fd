using UnityEngine;
using System.Collections;

/// <summary>
/// Short forms of the iTween calls the panels make: moves in local space and scale pops, both
/// running on unscaled time.
/// </summary>
public class iTweenHelper {

	public static void MoveGameObject(GameObject go, Vector3 to, float duration, iTween.EaseType easeType) {
		Hashtable itweenData = new Hashtable();
		itweenData.Add("position", to);
		itweenData.Add("time", duration);
		itweenData.Add("islocal", true);
		itweenData.Add("ignoretimescale", true);
		itweenData.Add("easetype", easeType);
		iTween.MoveTo(go, itweenData);
	}

	/// <summary>
	/// Sets the scale to from at once, then scales to to. Example: 2 to 1 pops the object in.
	/// </summary>
	public static void MakeScale(GameObject go, float from, float to, float duration, iTween.EaseType easeType) {
		go.transform.localScale = new Vector3(from, from, from);
		Hashtable itweenData = new Hashtable();
		itweenData.Add("scale", new Vector3(to, to, to));
		itweenData.Add("time", duration);
		itweenData.Add("ignoretimescale", true);
		itweenData.Add("easetype", easeType);
		iTween.ScaleTo(go, itweenData);
	}
}
