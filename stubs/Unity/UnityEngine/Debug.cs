// Stand-in for UnityEngine.Debug: each call writes one line to standard output.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static readonly object gate = new object();
		static void Write(string kind, object message)
		{
			lock (gate) Console.Out.WriteLine(kind + (message == null ? "Null" : message.ToString()));
		}
		public static void Log(object message) { Write("", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogException(Exception exception) { Write("Exception: ", exception); }
	}
}
