// Stand-in for UnityEngine.Resources: every asset loads as a blank placeholder (prefabs as GameObjects with the script of their name).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		/// <summary>The blank asset for that path and type, the same one on each call: a GameObject (not in the scene) for prefabs.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance;
			// Untyped loads are prefabs, but for the client's sounds.
			if (type == typeof(Object)) type = path.StartsWith("Sounds/") ? typeof(AudioClip) : typeof(GameObject);
			string key = type.FullName + ":" + path;
			if (cache.TryGetValue(key, out Object found) && found) return found;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			Object asset;
			if (type == typeof(GameObject)) asset = Prefab(path, name);
			else if (typeof(Component).IsAssignableFrom(type)) asset = new GameObject(name, true).GetComponent(type);
			else if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract) asset = (Object)Activator.CreateInstance(type, true);
			else return null;
			asset.name = name;
			cache[key] = asset;
			return asset;
		}

		/// <summary>A prefab carries the client's script of its own name (the panel's root script) and the player's layout for it, as the editor made it.</summary>
		static GameObject Prefab(string path, string name)
		{
			GameObject go = new GameObject(name, true);
			Type own = Engine.TypeByName(name);
			if (own != null && typeof(MonoBehaviour).IsAssignableFrom(own) && own.Assembly != typeof(Resources).Assembly) go.AddComponent(own);
			if (UnityPlayer.PrefabLayouts.TryGetValue(path, out Action<GameObject> layout)) layout(go);
			return go;
		}
	}
}
