// Stand-in for the Android camera/gallery plug-in (com.weldarel.android.plugin.Koi): this device has neither, so no picture comes back.
using UnityEngine;

namespace com.weldarel.android.plugin
{
	public class Koi
	{
		public delegate void ImageDataReceived(string message, byte[] data);

		static readonly Koi instance = new Koi();

		/// <summary>Gets the picture and its size (JSON) when one is taken or picked.</summary>
		public ImageDataReceived imageDelegate;

		public static Koi getInstance() { return instance; }

		public void openCamera() { Debug.Log("[Koi] openCamera: no camera on this device"); }
		public void openGallery() { Debug.Log("[Koi] openGallery: no gallery on this device"); }
	}
}
