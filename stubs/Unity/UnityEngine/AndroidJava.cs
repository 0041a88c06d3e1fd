// Stand-in for UnityEngine.AndroidJavaObject and AndroidJavaClass: there is no Java here; calls are logged and give nothing, but the phone's id.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			Debug.Log("[device] AndroidJavaObject " + className);
		}

		static T Nothing<T>(string what)
		{
			Debug.Log("[device] " + what + ": no Java on this device");
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(what) : default(T);
		}

		public void Call(string methodName, params object[] args) { Nothing<object>(className + "." + methodName); }
		public T Call<T>(string methodName, params object[] args)
		{
			// The phone's own id (IMEI) is the one thing this device answers.
			if (className == "android.telephony.TelephonyManager" && methodName == "getDeviceId" && typeof(T) == typeof(string)) return (T)(object)SystemInfo.deviceUniqueIdentifier;
			return Nothing<T>(className + "." + methodName);
		}
		public T GetStatic<T>(string fieldName) { return Nothing<T>(className + "." + fieldName); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
