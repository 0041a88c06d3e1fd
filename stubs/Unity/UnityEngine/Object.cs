// Stand-in for UnityEngine.Object: the base of everything the engine owns (name, null-on-destroy, Destroy, FindObjectsOfType).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string mName = "";

		public virtual string name { get { return mName; } set { mName = value ?? ""; } }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		/// <summary>Destroys the object at the end of the current frame.</summary>
		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		/// <summary>Keeps the object's whole hierarchy through scene loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? ((Component)target).gameObject;
			g.transform.root.go.dontDestroy = true;
		}

		public static T FindObjectOfType<T>() where T : Object { T[] all = FindObjectsOfType<T>(); return all.Length > 0 ? all[0] : null; }
		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }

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
