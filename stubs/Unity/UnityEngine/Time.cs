// Stand-in for UnityEngine.Time: the frame loop's simulated clock.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return Engine.time; } }
		public static float deltaTime { get { return Engine.deltaTime; } }
		public static float unscaledDeltaTime { get { return Engine.unscaledDeltaTime; } }
		public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value; } }
	}
}
