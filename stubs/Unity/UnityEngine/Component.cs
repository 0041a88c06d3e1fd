// Stand-in for UnityEngine.Component and UnityEngine.Behaviour: a part of a GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go != null ? go.transform : null; } }
		public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }

		/// <summary>
		/// Unity's Component also has overloads taking SendMessageOptions. This one passes no
		/// options on.
		/// </summary>
		public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool mEnabled = true;

		/// <summary>Turning it off or on sends OnDisable/OnEnable while the object is active.</summary>
		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value) return;
				mEnabled = value;
				if (go != null && awoken && !destroyed && go.activeInHierarchy)
					Engine.Message(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
