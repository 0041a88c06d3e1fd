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
		/// <summary>The colour at (u, v) in 0..1, blended from the four nearest pixels (edges clamped).</summary>
		public Color GetPixelBilinear(float u, float v)
		{
			float x = u * width - 0.5f, y = v * height - 0.5f;
			int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
			float fx = x - x0, fy = y - y0;
			Color bottom = Blend(Clamped(x0, y0), Clamped(x0 + 1, y0), fx), top = Blend(Clamped(x0, y0 + 1), Clamped(x0 + 1, y0 + 1), fx);
			return Blend(bottom, top, fy);
		}
		Color Clamped(int x, int y) { return GetPixel(Math.Clamp(x, 0, width - 1), Math.Clamp(y, 0, height - 1)); }
		static Color Blend(Color a, Color b, float t) { return new Color(Mathf.Lerp(a.r, b.r, t), Mathf.Lerp(a.g, b.g, t), Mathf.Lerp(a.b, b.b, t), Mathf.Lerp(a.a, b.a, t)); }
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
