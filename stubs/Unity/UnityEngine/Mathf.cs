// Stand-in for UnityEngine.Mathf.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Holds only a few of Unity's Mathf methods, such as Abs, Floor, Clamp01 and Lerp.
	/// </summary>
	public struct Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int v) { return Math.Abs(v); }
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Clamp01(float v) { return v < 0f ? 0f : v > 1f ? 1f : v; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	}
}
