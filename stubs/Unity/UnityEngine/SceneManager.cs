// Stand-in for UnityEngine.SceneManagement: SceneManager and Scene.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		/// <summary>Loads the scene at the end of the current frame.</summary>
		public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }
		public static void LoadScene(int sceneBuildIndex) { Engine.RequestLoad(sceneBuildIndex); }
		public static Scene GetActiveScene() { return new Scene { name = Engine.sceneName, buildIndex = Engine.sceneIndex }; }
	}
}
