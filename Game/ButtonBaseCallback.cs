/*
 * Wraps a click delegate that receives the clicked GameObject, for ButtonBaseScript.
 */
using UnityEngine;

public class ButtonBaseCallback {
	public ButtonBaseClickDelegate callbackClick;

	public delegate void ButtonBaseClickDelegate (GameObject go);

	public ButtonBaseCallback (ButtonBaseClickDelegate callback)
	{
		callbackClick = callback;
	}
}
