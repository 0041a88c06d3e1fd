// Stand-in for the engine's inside: the object list, the frame loop, messages, coroutines, invokes, destroys and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's player loop. GameObjects register themselves in objects, and Frame advances
	/// time, calls Start on new scripts, then Update, invokes, coroutines and LateUpdate.
	/// EndOfFrame then applies queued destroys and any requested scene load. Unlike Unity, nothing
	/// is loaded from scene assets: DoLoad builds a "UI Root" object from the scripts in the scenes
	/// table, while FillFields, FindOrMake and GetComponent's blanks invent the objects a built
	/// scene would have held.
	/// </summary>
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static float time, deltaTime, unscaledDeltaTime, timeScale = 1f;
		internal static int frameCount;
		internal static bool inFrame;

		internal static readonly List<KeyValuePair<string, Type[]>> scenes = new List<KeyValuePair<string, Type[]>>();
		internal static string sceneName = "";
		static string pendingScene;

		class InvokeEntry { public MonoBehaviour owner; public string method; public float at, repeat; public bool done; }
		static readonly List<Object> destroys = new List<Object>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Assembly engineAssembly = typeof(Engine).Assembly;

		// ---- messages ----
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

		/// <summary>The method a message of that name reaches: declared in the script or its bases (any access), with 0 or 1 parameter.</summary>
		internal static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			var key = (type, name, withArg);
			MethodInfo found;
			lock (methods)
				if (methods.TryGetValue(key, out found)) return found;
			MethodInfo none = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == (withArg ? 1 : 0)) { found = m; break; }
					if (n <= 1 && none == null) none = m;
				}
				if (found != null) break;
			}
			found = found ?? none;
			lock (methods) methods[key] = found;
			return found;
		}

		/// <summary>Calls the method if the script has it; an exception is logged, as Unity does.</summary>
		internal static void Call(Component c, MethodInfo m, object arg)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				args = new object[] { arg != null || !pt.IsValueType ? arg : Activator.CreateInstance(pt) };
			}
			try
			{
				object r = m.Invoke(c, args);
				if (r is IEnumerator e && c is MonoBehaviour mb && m.Name == "Start") StartCoroutine(mb, e);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogException(e); }
		}

		internal static bool Message(Component c, string name)
		{
			MethodInfo m = FindMethod(c.GetType(), name, false);
			if (m == null || m.GetParameters().Length != 0) return false;
			Call(c, m, null);
			return true;
		}

		internal static void CallMethod(MonoBehaviour c, string name)
		{
			MethodInfo m = FindMethod(c.GetType(), name, false);
			if (m == null) Debug.LogError("Trying to call method: " + c.GetType().Name + "." + name + " couldn't be called.");
			else Call(c, m, null);
		}

		internal static bool Send(GameObject go, string name, object value)
		{
			if (!go || !go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				MethodInfo m = FindMethod(c.GetType(), name, value != null);
				if (m == null) continue;
				any = true;
				Call(c, m, value);
			}
			return any;
		}

		// ---- objects and components ----
		internal static IEnumerable<GameObject> Subtree(GameObject root, bool includeInactive)
		{
			yield return root;
			foreach (Transform c in root.transform.children.ToArray())
				if (includeInactive || c.go.activeSelf)
					foreach (GameObject g in Subtree(c.go, includeInactive)) yield return g;
		}

		/// <summary>Sends Awake/OnEnable or OnDisable through the subtree when its active-in-hierarchy state changed.</summary>
		internal static void ActivationChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was == now || go.asset || go.destroyed) return;
			foreach (GameObject g in Subtree(go, false))
			{
				foreach (Component c in g.components.ToArray())
				{
					if (c.destroyed || !(c is Behaviour b)) continue;
					if (now)
					{
						if (!c.awoken) { c.awoken = true; Message(c, "Awake"); }
						if (b.mEnabled && !c.destroyed) Message(c, "OnEnable");
					}
					else if (c.awoken)
					{
						if (b.mEnabled) Message(c, "OnDisable");
						if (c is MonoBehaviour mb) StopCoroutines(mb);
					}
				}
			}
		}

		internal static bool CanAdd(Type t)
		{
			return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(Transform);
		}

		/// <summary>A scene script type (under a project base class of the table's scene scripts): GetComponent makes no blank of one, a scene has just its own.</summary>
		internal static bool SceneScript(Type t)
		{
			return scenes.Exists(s => Array.Exists(s.Value, x => x.BaseType.Assembly != engineAssembly && x.BaseType.IsAssignableFrom(t)));
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (!CanAdd(type)) throw new ArgumentException("Can't add component of type " + type);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			go.components.Add(c);
			FillFields(c);
			if (!go.asset && go.activeInHierarchy && !c.destroyed)
			{
				c.awoken = true;
				if (c is Behaviour b)
				{
					Message(c, "Awake");
					if (b.mEnabled && !c.destroyed) Message(c, "OnEnable");
				}
			}
			return c;
		}

		static bool sceneStarted;

		/// <summary>A blank script that GetComponent added stands for one the scene already had, so once the scene
		/// is running it starts at once, unless code made its object this frame (a new copy starts next frame).</summary>
		internal static void StartBlank(Component c)
		{
			GameObject go = c.go;
			if (!sceneStarted || go.asset || go.bornFrame == frameCount || !(c is MonoBehaviour mb)) return;
			if (mb.started || !c.awoken || !mb.mEnabled || c.destroyed || !go.activeInHierarchy) return;
			mb.started = true;
			Message(mb, "Start");
		}

		internal static GameObject NewChild(GameObject parent, string name)
		{
			GameObject g = new GameObject(name, parent.asset);
			g.transform.mParent = parent.transform;
			parent.transform.children.Add(g.transform);
			return g;
		}

		static readonly List<Component> filling = new List<Component>();

		/// <summary>The script a field of type t would point at in a built scene: one being filled up the chain (no cycles), or one on the root object.</summary>
		static Component Existing(Component c, Type t)
		{
			for (int i = filling.Count - 2; i >= 0; i--) if (t.IsInstanceOfType(filling[i])) return filling[i];
			Component onRoot = c.transform.root.go.Search(t);
			return onRoot != c ? onRoot : null;
		}

		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		static bool IsObjectType(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }
		static bool IsListType(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		/// <summary>What a scene would have set: still-null serialized fields of the script get blank objects,
		/// made as children named after the field (arrays and lists of them empty; hidden fields get no object); a field of a script
		/// type that the hierarchy's root object has (the scene's scripts) gets that one, and stays null when none has (a scene script is never made blank).</summary>
		internal static void FillFields(Component c)
		{
			Type type = c.GetType();
			// Unity never creates objects for unassigned serialized fields. Here each still-null
			// GameObject, Transform or addable component field gets a new child object named after
			// the field, and nesting stops three scripts deep.
			if (type.Assembly == engineAssembly || filling.Count >= 3) return;
			filling.Add(c);
			try
			{
				for (Type t = type; t != null && t.Assembly != engineAssembly; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					{
						if (!IsSerialized(f) || f.GetValue(c) != null) continue;
						Type ft = f.FieldType;
						if (ft.IsArray && IsObjectType(ft.GetElementType())) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
						else if (IsListType(ft) && IsObjectType(ft.GetGenericArguments()[0])) f.SetValue(c, Activator.CreateInstance(ft));
						else if (f.IsDefined(typeof(HideInInspector), true)) continue;
						else if (ft.Assembly != engineAssembly && typeof(Component).IsAssignableFrom(ft) && Existing(c, ft) is Component known)
							f.SetValue(c, known);
						else if (SceneScript(ft)) continue;
						else if (ft == typeof(GameObject) || CanAdd(ft) || ft == typeof(Transform))
						{
							GameObject child = NewChild(c.gameObject, f.Name);
							f.SetValue(c, ft == typeof(GameObject) ? child : ft == typeof(Transform) ? child.transform : (object)child.AddComponent(ft));
						}
					}
			}
			finally { filling.RemoveAt(filling.Count - 1); }
		}

		static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();

		internal static Type TypeByName(string name)
		{
			lock (typesByName)
				if (typesByName.TryGetValue(name, out Type known)) return known;
			Type found = SearchType(name);
			lock (typesByName) typesByName[name] = found;
			return found;
		}

		static Type SearchType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name, false);
				if (t == null)
					try { foreach (Type x in a.GetTypes()) if (x.Name == name && typeof(Component).IsAssignableFrom(x)) { t = x; break; } }
					catch (ReflectionTypeLoadException) { }
				if (t != null) return t;
			}
			return null;
		}

		/// <summary>GameObject.Find: an object with that name (or path, "A/B/C"), active first; else a blank one made there.</summary>
		internal static GameObject FindOrMake(string path)
		{
			// Unity's GameObject.Find returns only active objects and gives null when nothing
			// matches. Here an inactive match is returned if no active one exists. A missing path
			// is made: the first part is found or created, and the rest is resolved with
			// transform.Find on it.
			string[] parts = path.Split('/');
			GameObject inactive = null;
			foreach (GameObject g in objects.ToArray())
			{
				if (g.destroyed || g.name != parts[parts.Length - 1]) continue;
				Transform t = g.transform.mParent;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--, t = t?.mParent)
					ok = t != null && t.go.name == parts[i];
				if (!ok) continue;
				if (g.activeInHierarchy) return g;
				if (inactive == null) inactive = g;
			}
			if (inactive != null) return inactive;
			if (parts.Length == 1) return new GameObject(parts[0], false);
			return FindOrMake(parts[0]).transform.Find(string.Join("/", parts, 1, parts.Length - 1)).gameObject;
		}

		// ---- instantiate ----
		/// <summary>A copy of the object with its children and components; references inside the copied tree point at the copies.</summary>
		internal static GameObject Instantiate(GameObject original, Transform parent)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = CloneTree(original, map, pairs);
			foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
			if (original.name.EndsWith("(Clone)") == false) copy.name = original.name + "(Clone)";
			bool asset = parent != null && parent.go.asset;
			if (parent != null)
			{
				copy.transform.mParent = parent;
				parent.children.Add(copy.transform);
			}
			foreach (GameObject g in Subtree(copy, true)) { g.asset = asset; g.bornFrame = frameCount; if (!asset) objects.Add(g); }
			ActivationChanged(copy, false);
			return copy;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject dst = new GameObject(src.name, true);
			if (!src.activeSelf) dst.SetActive(false);
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = dst;
				if (c is Behaviour b) ((Behaviour)n).mEnabled = b.mEnabled;
				dst.components.Add(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform child in src.transform.children)
			{
				if (child.destroyed) continue;
				GameObject cc = CloneTree(child.go, map, pairs);
				cc.transform.mParent = dst.transform;
				dst.transform.children.Add(cc.transform);
			}
			return dst;
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (v is EventDelegate d) return d.Remap(map);
			if (v is Array a)
			{
				Array n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(Remap(n.GetValue(i), map), i);
				return n;
			}
			if (v != null && IsListType(v.GetType()))
			{
				IList src = (IList)v, n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in src) n.Add(Remap(x, map));
				return n;
			}
			return v;
		}

		/// <summary>Copies the script's serialized fields (the stand-in's own types: all but delegates), pointing references inside the copied tree at the copies.</summary>
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (f.IsStatic || f.IsInitOnly) continue;
					bool own = t.Assembly == engineAssembly;
					if (own ? typeof(Delegate).IsAssignableFrom(f.FieldType) : !IsSerialized(f)) continue;
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
		}

		// ---- destroy ----
		internal static void Destroy(Object obj)
		{
			if (!ReferenceEquals(obj, null) && !obj.destroyed) destroys.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			if (obj is GameObject g)
			{
				if (g.activeInHierarchy && !g.asset)
					foreach (GameObject x in Subtree(g, false))
						foreach (Component c in x.components.ToArray())
							if (c is Behaviour b && c.awoken && b.mEnabled && !c.destroyed) Message(c, "OnDisable");
				List<GameObject> all = new List<GameObject>(Subtree(g, true));
				foreach (GameObject x in all)
					foreach (Component c in x.components.ToArray())
						if (c is MonoBehaviour && c.awoken && !c.destroyed) Message(c, "OnDestroy");
				foreach (GameObject x in all)
				{
					foreach (Component c in x.components) c.destroyed = true;
					x.destroyed = true;
					objects.Remove(x);
				}
				Transform p = g.transform.mParent;
				if (p != null) p.children.Remove(g.transform);
			}
			else if (obj is Component c)
			{
				if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
				if (c is Behaviour b && c.awoken && b.mEnabled && c.go.activeInHierarchy) Message(c, "OnDisable");
				if (c.awoken && c is MonoBehaviour) Message(c, "OnDestroy");
				c.destroyed = true;
				c.go.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		// ---- invokes and coroutines ----
		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, at = time + delay, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner)
		{
			foreach (InvokeEntry e in invokes) if (e.owner == owner) e.done = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines) if (c.owner == owner) c.done = true;
		}

		static void Step(Coroutine co)
		{
			co.lastFrame = frameCount;
			co.waitFor = null;
			co.waitCustom = null;
			co.waitUntil = 0f;
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more || co.done) { co.done = true; return; }
			object y = co.routine.Current;
			if (y is WaitForSeconds w) co.waitUntil = time + w.seconds;
			else if (y is Coroutine c) co.waitFor = c;
			else if (y is CustomYieldInstruction cy) co.waitCustom = cy;
		}

		static bool Alive(Behaviour b) { return !b.destroyed && b.mEnabled && b.go.activeInHierarchy; }

		static void TickInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (e.done || !e.owner) { e.done = true; continue; }
				if (time < e.at) continue;
				if (e.repeat > 0f) e.at += e.repeat; else e.done = true;
				CallMethod(e.owner, e.method);
			}
			invokes.RemoveAll(e => e.done);
		}

		static void TickCoroutines()
		{
			bool again = true;
			for (int pass = 0; again && pass < 4; pass++)
			{
				again = false;
				foreach (Coroutine co in coroutines.ToArray())
				{
					if (co.done) continue;
					if (!co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
					if (co.lastFrame == frameCount && co.waitFor == null) continue;
					if (co.waitFor != null && !co.waitFor.done) continue;
					if (time < co.waitUntil || (co.waitCustom != null && co.waitCustom.keepWaiting)) continue;
					Step(co);
					if (co.done) again = true;
				}
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- frame and scenes ----
		/// <summary>One frame: Start for new scripts, Update, invokes, coroutines, LateUpdate, then the end-of-frame destroys and scene load.</summary>
		internal static void Frame(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
			Input.down.Clear();
			lock (Input.pressed) { Input.down.UnionWith(Input.pressed); Input.pressed.Clear(); }
			inFrame = true;
			try
			{
				List<MonoBehaviour> list = new List<MonoBehaviour>();
				foreach (GameObject g in objects.ToArray())
					if (!g.destroyed && g.activeInHierarchy)
						foreach (Component c in g.components)
							if (c is MonoBehaviour mb && c.awoken && mb.mEnabled && !c.destroyed) list.Add(mb);
				sceneStarted = true;
				foreach (MonoBehaviour b in list)
					if (!b.started && Alive(b)) { b.started = true; Message(b, "Start"); }
				foreach (MonoBehaviour b in list) if (b.started && Alive(b)) Message(b, "Update");
				TickInvokes();
				TickCoroutines();
				foreach (MonoBehaviour b in list) if (b.started && Alive(b)) Message(b, "LateUpdate");
			}
			finally { inFrame = false; }
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			for (int pass = 0; pass < 8 && destroys.Count > 0; pass++)
			{
				Object[] due = destroys.ToArray();
				destroys.Clear();
				foreach (Object o in due) DestroyNow(o);
			}
			if (pendingScene != null)
			{
				string s = pendingScene;
				pendingScene = null;
				DoLoad(s);
			}
		}

		internal static void RequestLoad(string name) { pendingScene = name; }

		/// <summary>Destroys every object not kept by DontDestroyOnLoad and makes the scene's "UI Root" with its scripts.</summary>
		internal static void DoLoad(string name)
		{
			// Unity loads a scene asset, but here a scene is only a name in the scenes table. Its
			// script types are added to a new "UI Root" object, followed by any layout registered
			// in UnityPlayer.PrefabLayouts.
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it is not in the scene table."); return; }
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.transform.mParent == null && !g.dontDestroy) DestroyNow(g);
			destroys.RemoveAll(o => o.destroyed);
			sceneName = name;
			sceneStarted = false;
			GameObject root = new GameObject("UI Root");
			root.AddComponent<UIRoot>();
			foreach (Type t in scenes[index].Value) root.AddComponent(t);
			if (UnityPlayer.PrefabLayouts.TryGetValue(name, out Action<GameObject> layout)) layout(root);
		}

		internal static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) if (g.transform.mParent == null) DestroyNow(g);
			objects.Clear();
			destroys.Clear();
			invokes.Clear();
			coroutines.Clear();
			scenes.Clear();
			Resources.cache.Clear();
			pendingScene = null;
			sceneStarted = false;
			sceneName = "";
			time = deltaTime = unscaledDeltaTime = 0f;
			timeScale = 1f;
			frameCount = 0;
			Input.down.Clear();
			lock (Input.pressed) Input.pressed.Clear();
		}
	}
}
