// Stand-in for the Android camera/gallery plug-in (com.weldarel.android.plugin.Koi): no camera; the gallery is the folder "gallery" under the data folder.
using System;
using System.IO;
using System.Linq;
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

		/// <summary>The user picks the first picture (PNG or JPEG, by name) in the gallery; with none there, no answer comes.</summary>
		public void openGallery()
		{
			string dir = Path.Combine(UnityPlayer.PersistentDataPath, "gallery");
			string file = !Directory.Exists(dir) ? null : Directory.GetFiles(dir).Where(f => new[] { ".png", ".jpg", ".jpeg" }.Contains(Path.GetExtension(f).ToLowerInvariant()))
				.OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
			Debug.Log("[Koi] openGallery: " + (file ?? "no picture in " + dir));
			if (file == null) return;
			byte[] data = File.ReadAllBytes(file);
			int[] size = Size(data);
			PluginRunner.Ensure();
			PluginRunner.Post(() => { if (imageDelegate != null) imageDelegate("[{\"width\":" + size[0] + ",\"height\":" + size[1] + "}]", data); });
		}

		/// <summary>Width and height from a PNG's header or a JPEG's frame marker (0, 0 when neither is found).</summary>
		static int[] Size(byte[] b)
		{
			if (b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G') return new[] { b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23] };
			for (int i = 2; i + 8 < b.Length && b[i] == 0xFF; i += 2 + (b[i + 2] << 8 | b[i + 3]))
				if (b[i + 1] >= 0xC0 && b[i + 1] <= 0xC3) return new[] { b[i + 7] << 8 | b[i + 8], b[i + 5] << 8 | b[i + 6] };
			return new[] { 0, 0 };
		}
	}
}
