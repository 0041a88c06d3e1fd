// Stand-in for UnityEngine's yield instructions: Coroutine, WaitForSeconds, CustomYieldInstruction.
using System.Collections;

namespace UnityEngine
{
	/// <summary>A running routine; the frame loop steps it after Update.</summary>
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal int lastFrame;
		internal float waitUntil;
		internal Coroutine waitFor;
		internal CustomYieldInstruction waitCustom;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public abstract class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}
}
