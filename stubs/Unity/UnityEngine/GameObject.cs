// Stand-in for UnityEngine.GameObject: a named object in the scene holding components and a Transform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool asset, dontDestroy;
		/// <summary>Frame in which code made or copied it; -1 for blanks standing for a scene's objects.</summary>
		internal int bornFrame = -1;
		bool mActive = true;
		Transform mTransform;

		public GameObject(string name) : this(name, false) { bornFrame = Engine.frameCount; }
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			this.asset = asset;
			mTransform = new Transform();
			mTransform.go = this;
			mTransform.awoken = true;
			components.Add(mTransform);
			if (!asset) Engine.objects.Add(this);
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return mActive; } }
		public bool activeInHierarchy { get { return mActive && (mTransform.mParent == null || mTransform.mParent.go.activeInHierarchy); } }

		/// <summary>Shows or hides the object and its children, sending OnEnable/OnDisable.</summary>
		public void SetActive(bool value)
		{
			if (mActive == value) return;
			bool was = activeInHierarchy;
			mActive = value;
			Engine.ActivationChanged(this, was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return Engine.AddComponent(this, type); }

		internal Component Search(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		/// <summary>The component of that type; a blank one is added when the object has none (but never a scene script).</summary>
		public Component GetComponent(Type type)
		{
			Component c = Search(type);
			if (c == null && Engine.CanAdd(type) && !Engine.SceneScript(type))
			{
				c = AddComponent(type);
				Engine.StartBlank(c);
			}
			return c;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			Type t = Engine.TypeByName(type);
			return t != null ? GetComponent(t) : null;
		}
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components) if (c is T t && !c.destroyed) list.Add(t);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			if (includeInactive || activeInHierarchy)
				foreach (GameObject g in Engine.Subtree(this, includeInactive)) list.AddRange(g.GetComponents<T>());
			return list.ToArray();
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = mTransform; t != null; t = t.mParent)
				foreach (Component c in t.go.components) if (c is T found && !c.destroyed) return found;
			return default(T);
		}

		/// <summary>The object with that name or path ("A/B/C"); a blank one is made at that path when none exists.</summary>
		public static GameObject Find(string name) { return Engine.FindOrMake(name); }

		/// <summary>Calls the method of that name on every script of this object (by reflection).</summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Engine.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}
