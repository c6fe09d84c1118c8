// Plain stand-in for the Unity engine: PlayerPrefs kept in a JSON file whose path the environment
// variable UNITY_PLAYERPREFS sets (default PlayerPrefs.json in the working folder); Save writes it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public sealed class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values = Read();

		static string FilePath { get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "PlayerPrefs.json"; } }

		static Dictionary<string, JsonElement> Read()
		{
			return File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();
		}
		internal static void Load() { values = Read(); }

		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(values)); }
		public static void DeleteAll() { values.Clear(); }
		public static void DeleteKey(string key) { values.Remove(key); }

		static void Set(string key, object value) { values[key] = JsonSerializer.SerializeToElement(value); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static int GetInt(string key, int defaultValue)
		{
			JsonElement v;
			return values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue)
		{
			JsonElement v;
			return values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
		}
		public static string GetString(string key, string defaultValue)
		{
			JsonElement v;
			return values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
		}
	}
}
