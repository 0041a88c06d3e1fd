// Stand-in for UnityEngine.MonoBehaviour: a script; its messages (Awake, Start, Update, ...) are called by the frame loop.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

		/// <summary>Runs the routine up to its first yield now, then on from frame to frame.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			object r = Engine.CallMethod(this, methodName, value, true);
			return r is IEnumerator e ? Engine.StartCoroutine(this, e, methodName) : null;
		}
		public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(this, c => c == routine); }
		public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, c => c.routine == routine); }
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.methodName == methodName); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this, c => true); }

		public static void print(object message) { Debug.Log(message); }
	}
}
