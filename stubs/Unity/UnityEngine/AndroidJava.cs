// Stand-in for UnityEngine.AndroidJavaObject and AndroidJavaClass: there is no Java here; calls are logged and give nothing, but the phone service and its id.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		const string PhoneService = "android.telephony.TelephonyManager";
		readonly string className;

		AndroidJavaObject(bool phoneService) { className = PhoneService; }
		public AndroidJavaObject(string className, params object[] args)
		{
			// As on a phone, the phone service has no public constructor: it comes from getSystemService("phone").
			if (className == PhoneService) throw new Exception(className + " has no public constructor");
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
			if (methodName == "getSystemService" && "phone".Equals(args[0]) && typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(true);
			if (className == PhoneService && methodName == "getDeviceId" && typeof(T) == typeof(string)) return (T)(object)SystemInfo.deviceUniqueIdentifier;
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
