// Stand-in for UnityEngine.MonoBehaviour: a script; its messages (Awake, Start, Update, ...) are called by the frame loop.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.CancelInvoke(this); }

		/// <summary>Runs the routine up to its first yield now, then on from frame to frame.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public static void print(object message) { Debug.Log(message); }
	}
}
