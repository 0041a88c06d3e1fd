// Stand-in for UnityEngine's device services: Screen, Camera, Input, Touch, SystemInfo, Random, BoxCollider, UnityException.
using System;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout { get; set; }
	}

	public class Camera : Behaviour
	{
		public float aspect { get { return (float)Screen.width / Screen.height; } }
	}

	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode { None = 0, Escape = 27 }

	/// <summary>No screen is touched and no mouse is pressed here; keys come from UnityPlayer.PressKey.</summary>
	public static class Input
	{
		internal static readonly System.Collections.Generic.HashSet<KeyCode> pressed = new System.Collections.Generic.HashSet<KeyCode>(), down = new System.Collections.Generic.HashSet<KeyCode>();
		/// <summary>True during the frame after the player pressed the key.</summary>
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new ArgumentOutOfRangeException(nameof(index), "Index out of bounds."); }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
	}

	public static class SystemInfo
	{
		/// <summary>A stable id of this machine and user.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				string seed = Environment.MachineName + "/" + Environment.UserName;
				byte[] hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(seed));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}
	}

	public static class Random
	{
		static readonly System.Random rng = new System.Random();
		/// <summary>A float in [min, max].</summary>
		public static float Range(float min, float max) { lock (rng) return min + (float)rng.NextDouble() * (max - min); }
		/// <summary>An int in [min, max) (min when max &lt;= min).</summary>
		public static int Range(int min, int max) { lock (rng) return max <= min ? min : rng.Next(min, max); }
	}

	public class BoxCollider : Component
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}
}
