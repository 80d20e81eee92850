// Stand-in for the Unity engine's PlayerPrefs: real key-value storage, saved to the file that the
// setting PLAYER_PREFS_FILE names (in memory only when it is unset).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, string> _values = Load();

		public static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYER_PREFS_FILE"); } }

		public static int GetInt(string key, int defaultValue = 0)
		{
			string v;
			int i;
			// A key saved by SetString with digits reads back as a number here; Unity keeps the
			// types apart and gives the default.
			return _values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string v;
			return _values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			_values[key] = value.ToString();
		}

		public static void SetString(string key, string value)
		{
			_values[key] = value;
		}

		public static void DeleteAll()
		{
			_values.Clear();
		}

		public static IDictionary<string, string> All { get { return _values; } }

		public static void Save()
		{
			if (!string.IsNullOrEmpty(FilePath))
				File.WriteAllText(FilePath, JsonSerializer.Serialize(_values));
		}

		private static Dictionary<string, string> Load()
		{
			string path = FilePath;
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
				return new Dictionary<string, string>();
			return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path));
		}
	}
}
