// Stand-in for the Unity engine: UnityEngine.PlayerPrefs, kept in one plain file (EngineHost.PrefsPath),
// written on every change. One entry a line: type (i, f, s), key and value, tab-separated and escaped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Keeps the prefs in a dictionary that is read from the file at EngineHost.PrefsPath on first
	/// use and read again whenever that path changes. Each Set call and DeleteAll rewrites the
	/// whole file at once, unlike Unity, which writes its prefs to disk only on Save or when the
	/// application quits.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string loadedFrom;

		static Dictionary<string, object> Values
		{
			get
			{
				string path = EngineHost.PrefsPath;
				if (values == null || loadedFrom != path)
				{
					values = Read(path);
					loadedFrom = path;
				}
				return values;
			}
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			Save();
		}

		public static void SetFloat(string key, float value)
		{
			Values[key] = value;
			Save();
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value ?? "";
			Save();
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		public static void Save()
		{
			string path = EngineHost.PrefsPath;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string type;
				string text;
				if (kv.Value is int)
				{
					type = "i";
					text = ((int)kv.Value).ToString(CultureInfo.InvariantCulture);
				}
				else if (kv.Value is float)
				{
					type = "f";
					text = ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture);
				}
				else
				{
					type = "s";
					text = (string)kv.Value;
				}
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(text)).Append('\n');
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			if (!string.IsNullOrEmpty(dir))
			{
				Directory.CreateDirectory(dir);
			}
			File.WriteAllText(path, sb.ToString());
		}

		static Dictionary<string, object> Read(string path)
		{
			Dictionary<string, object> d = new Dictionary<string, object>();
			if (!File.Exists(path))
			{
				return d;
			}
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
				{
					continue;
				}
				string key = Unescape(parts[1]);
				string text = Unescape(parts[2]);
				if (parts[0] == "i")
				{
					d[key] = int.Parse(text, CultureInfo.InvariantCulture);
				}
				else if (parts[0] == "f")
				{
					d[key] = float.Parse(text, CultureInfo.InvariantCulture);
				}
				else
				{
					d[key] = text;
				}
			}
			return d;
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}

		internal static string[] Keys()
		{
			return new List<string>(Values.Keys).ToArray();
		}

		// the value as text (numbers in invariant culture); null when the key is not set
		internal static string ValueText(string key)
		{
			object v;
			if (!Values.TryGetValue(key, out v))
			{
				return null;
			}
			if (v is float)
			{
				return ((float)v).ToString("R", CultureInfo.InvariantCulture);
			}
			if (v is int)
			{
				return ((int)v).ToString(CultureInfo.InvariantCulture);
			}
			return (string)v;
		}

		// forgets what was read, so the next use reads the file again
		internal static void Reset()
		{
			values = null;
			loadedFrom = null;
		}
	}
}
