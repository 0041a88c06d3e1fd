// Stand-in for UnityEngine.Object: the base of everything the engine owns (name, null-on-destroy, Destroy, Instantiate).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal int id = System.Threading.Interlocked.Increment(ref nextId);
		internal bool destroyed;
		string mName = "";

		public virtual string name { get { return mName; } set { mName = value ?? ""; } }

		internal Object CloneObject()
		{
			Object o = (Object)MemberwiseClone();
			o.id = System.Threading.Interlocked.Increment(ref nextId);
			return o;
		}

		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }
		public override int GetHashCode() { return id; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		/// <summary>Destroys the object at the end of the current frame (or after t seconds).</summary>
		public static void Destroy(Object obj, float t = 0f) { Engine.Destroy(obj, t); }
		public static void DontDestroyOnLoad(Object target) { Engine.DontDestroyOnLoad(target); }

		public static Object Instantiate(Object original) { return Engine.Instantiate(original, null); }
		public static Object Instantiate(Object original, Transform parent) { return Engine.Instantiate(original, parent); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Engine.Instantiate(original, null);
			Transform t = o is GameObject g ? g.transform : o is Component c ? c.transform : null;
			if (t != null) t.position = position;
			return o;
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Instantiate(original, parent); }

		public static Object FindObjectOfType(Type type) { Object[] all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }

		/// <summary>Every live scene object of that type (GameObjects or components) on an active object.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (!go || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && c) found.Add(c);
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}
	}
}
