// Stand-in for UnityEngine's yield instructions: Coroutine, WaitForSeconds, WaitForEndOfFrame, CustomYieldInstruction.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	/// <summary>A running routine; the frame loop steps it after Update.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal int lastFrame;
		internal float waitUntil;
		internal Coroutine waitFor;
		internal CustomYieldInstruction waitCustom;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
	}
}
