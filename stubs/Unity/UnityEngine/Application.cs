// Stand-in for UnityEngine.Application: scene loads (at the end of the frame), paths, device calls that log.
namespace UnityEngine
{
	public enum RuntimePlatform { Android = 11, WebGLPlayer = 17 }
	public enum UserAuthorization { WebCam = 1, Microphone = 2 }

	public static class Application
	{
		/// <summary>An Android-like device: the client's plain TCP path.</summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string streamingAssetsPath { get { return UnityPlayer.StreamingAssetsPath; } }
		public static string loadedLevelName { get { return Engine.sceneName; } }

		/// <summary>Loads the scene at the end of the current frame.</summary>
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }

		public static void OpenURL(string url) { Debug.Log("[device] OpenURL " + url); }
		public static void Quit() { Debug.Log("[device] Application.Quit"); UnityPlayer.QuitRequested = true; }

		/// <summary>This device has no camera or microphone to grant.</summary>
		public static bool HasUserAuthorization(UserAuthorization mode) { return false; }
		public static void RequestUserAuthorization(UserAuthorization mode) { Debug.Log("[device] RequestUserAuthorization " + mode + ": not granted"); }
	}
}
