// Stand-in for UnityEngine.Application: scene loads (at the end of the frame), paths, device calls that log.
namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer = 13, Android = 11, IPhonePlayer = 8, WebGLPlayer = 17 }
	public enum UserAuthorization { WebCam = 1, Microphone = 2 }

	public static class Application
	{
		/// <summary>An Android-like device: the client's plain TCP path.</summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string persistentDataPath { get { return UnityPlayer.PersistentDataPath; } }
		public static string streamingAssetsPath { get { return UnityPlayer.StreamingAssetsPath; } }
		public static string loadedLevelName { get { return Engine.sceneName; } }
		public static int loadedLevel { get { return Engine.sceneIndex; } }

		/// <summary>Loads the scene at the end of the current frame.</summary>
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static void LoadLevel(int index) { Engine.RequestLoad(index); }

		public static void OpenURL(string url) { Debug.Log("[device] OpenURL " + url); }
		public static void Quit() { Debug.Log("[device] Application.Quit"); UnityPlayer.QuitRequested = true; }

		/// <summary>This device has no camera or microphone to grant.</summary>
		public static bool HasUserAuthorization(UserAuthorization mode) { return false; }
		public static AsyncOperation RequestUserAuthorization(UserAuthorization mode)
		{
			Debug.Log("[device] RequestUserAuthorization " + mode + ": not granted");
			return new AsyncOperation();
		}
	}
}
