// Stand-in of the Unity engine: PlayerPrefs, kept in a file (playerprefs.txt under persistentDataPath, one
// "type key=value" line each, escaped) that Save() and quitting write.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static partial class PlayerPrefs
	{
		static Dictionary<string, object> s_values;
		static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

		static Dictionary<string, object> Values
		{
			get
			{
				if (s_values != null) return s_values;
				s_values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
					{
						int sp = line.IndexOf(' '), eq = line.IndexOf('=');
						if (sp < 0 || eq < sp) continue;
						string key = Uri.UnescapeDataString(line.Substring(sp + 1, eq - sp - 1));
						string val = Uri.UnescapeDataString(line.Substring(eq + 1));
						switch (line.Substring(0, sp))
						{
							case "i": s_values[key] = int.Parse(val); break;
							case "f": s_values[key] = float.Parse(val, System.Globalization.CultureInfo.InvariantCulture); break;
							default: s_values[key] = val; break;
						}
					}
				return s_values;
			}
		}

		public static void SetInt(string key, int value) => Values[key] = value;
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static void SetFloat(string key, float value) => Values[key] = value;
		public static float GetFloat(string key) => GetFloat(key, 0f);
		public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static void SetString(string key, string value) => Values[key] = value ?? "";
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteKey(string key) => Values.Remove(key);
		public static void DeleteAll() => Values.Clear();

		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (var kv in Values)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string val = kv.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString();
				sb.Append(type).Append(' ').Append(Uri.EscapeDataString(kv.Key)).Append('=').Append(Uri.EscapeDataString(val)).Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
		}

		/// <summary>Forgets the values in memory so that the next read loads the file again (tests, a new run).</summary>
		internal static void Reload() { s_values = null; }
		internal static void SaveIfUsed() { if (s_values != null) Save(); }
	}
}
