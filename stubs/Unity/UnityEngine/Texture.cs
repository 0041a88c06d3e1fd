// Stand-in for UnityEngine's images: Texture, Texture2D (pixels kept, PNG is not decoded), Sprite and TextureFormat.
using System;

namespace UnityEngine
{
	public enum TextureFormat { ARGB32 = 5, RGB24 = 3, RGBA32 = 4, BGRA32 = 14 }

	public class Texture : Object
	{
		public virtual int width { get; set; } = 2;
		public virtual int height { get; set; } = 2;
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		byte[] image;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[Math.Max(0, width * height)];
		}
		internal Texture2D() : this(2, 2) { }

		public Color GetPixel(int x, int y) { return x >= 0 && y >= 0 && x < width && y < height ? pixels[y * width + x] : Color.clear; }
		/// <summary>The colour at (u, v) in 0..1: the nearest pixel stands in for the engine's blend of four.</summary>
		public Color GetPixelBilinear(float u, float v) { return GetPixel(Math.Min((int)(u * width), width - 1), Math.Min((int)(v * height), height - 1)); }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) block[j * blockWidth + i] = GetPixel(x + i, y + j);
			return block;
		}
		public void SetPixels(Color[] colors) { if (colors.Length == pixels.Length) pixels = (Color[])colors.Clone(); }
		public void Apply() { }

		/// <summary>Keeps the bytes (returned by EncodeToPNG); the image isn't decoded, so the size stays as it was.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length == 0) return false;
			image = data;
			return true;
		}
		public byte[] EncodeToPNG() { return image ?? Array.Empty<byte>(); }
	}

	public class Sprite : Object { }
}
