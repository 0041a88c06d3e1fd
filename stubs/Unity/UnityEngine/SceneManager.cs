// Stand-in for UnityEngine.SceneManagement.SceneManager.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Loads the scene at the end of the current frame.</summary>
		public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }
	}
}
