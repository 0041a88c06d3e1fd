// Stand-in for UnityEngine.PlayerPrefs: keys and values kept in a file under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(UnityPlayer.PersistentDataPath, "playerprefs.txt"); } }

		/// <summary>The stored values, read from the file when the data folder changed; one "key\tvalue" a line, escaped.</summary>
		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null && loadedFrom == FilePath) return values;
				values = new Dictionary<string, string>();
				loadedFrom = FilePath;
				if (File.Exists(loadedFrom))
					foreach (string line in File.ReadAllLines(loadedFrom))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
					}
				return values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			System.Text.StringBuilder b = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}

		/// <summary>
		/// Set and DeleteKey each rewrite the whole file at once, unlike Unity, which keeps changes
		/// in memory until PlayerPrefs.Save or a normal quit.
		/// </summary>
		static void Set(string key, string value) { lock (typeof(PlayerPrefs)) { Values[key] = value; Save(); } }
		static string Get(string key) { lock (typeof(PlayerPrefs)) return Values.TryGetValue(key, out string v) ? v : null; }

		public static string GetString(string key, string defaultValue = "") { return Get(key) ?? defaultValue; }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key, int defaultValue = 0) { return int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void DeleteKey(string key) { lock (typeof(PlayerPrefs)) { Values.Remove(key); Save(); } }

		static void Save()
		{
			lock (typeof(PlayerPrefs))
			{
				Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
				List<string> lines = new List<string>();
				foreach (KeyValuePair<string, string> kv in Values) lines.Add(Escape(kv.Key) + "\t" + Escape(kv.Value));
				File.WriteAllLines(FilePath, lines);
			}
		}
	}
}
