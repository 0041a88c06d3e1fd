// Stand-in for UnityEngine.WebCamTexture and WebCamDevice: this device has no camera.
namespace UnityEngine
{
	public struct WebCamDevice
	{
		public string name { get; internal set; }
	}

	public class WebCamTexture : Texture
	{
		public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS)
		{
			Debug.Log("[device] WebCamTexture " + deviceName + ": no camera");
			width = requestedWidth;
			height = requestedHeight;
		}

		public static WebCamDevice[] devices { get { return new WebCamDevice[0]; } }
		public bool isPlaying { get; private set; }
		public bool didUpdateThisFrame { get { return false; } }
		/// <summary>
		/// Play only logs here and isPlaying stays false; Unity's starts the camera.
		/// </summary>
		public void Play() { Debug.Log("[device] WebCamTexture.Play: no camera"); }
		public void Stop() { isPlaying = false; }
		public Color[] GetPixels() { return new Color[width * height]; }
	}
}
