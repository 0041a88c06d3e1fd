// Stand-in for NGUI's UIRoot, UIAnchor and UICamera: the scene's UI root, an anchor, and the UI camera.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int activeHeight = 720;
}

public class UIAnchor : MonoBehaviour { }

public class UICamera : MonoBehaviour
{
	static Camera mCamera;
	/// <summary>The camera that draws the UI (the screen's aspect).</summary>
	public static Camera mainCamera
	{
		get
		{
			if (!mCamera)
			{
				mCamera = new GameObject("UI Camera").AddComponent<Camera>();
				DontDestroyOnLoad(mCamera);
			}
			return mCamera;
		}
	}
}
