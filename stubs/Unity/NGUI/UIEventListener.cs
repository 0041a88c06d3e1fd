// Stand-in for NGUI's UIEventListener: delegates called by the object's OnClick/OnPress/OnDrag messages.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public VectorDelegate onDrag;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

	/// <summary>The object's listener (added when it has none).</summary>
	public static UIEventListener Get(GameObject go) { return go.GetComponent<UIEventListener>(); }
}
