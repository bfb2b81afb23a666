// Stand-in for UnityEngine.PlayerPrefs (kept in a file, so a second launch sees the first one's values)
// and Resources.Load (reads Resources/ beside the running assembly).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		/// <summary>The file the values are kept in; the host or a test may point it elsewhere.</summary>
		public static string FilePath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
			?? Path.Combine(AppContext.BaseDirectory, "playerprefs.json");
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				return values;
			}
		}
		static void Set(string key, string value) { lock (FilePath) { Values[key] = value; Save(); } }
		static string Get(string key) { lock (FilePath) { return Values.TryGetValue(key, out string v) ? v : null; } }

		public static void SetInt(string key, int value) { Set(key, "i" + value); }
		public static void SetFloat(string key, float value) { Set(key, "f" + value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "s" + value); }
		public static int GetInt(string key, int defaultValue = 0)
		{
			string v = Get(key);
			return v != null && v[0] == 'i' ? int.Parse(v.Substring(1)) : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue = 0)
		{
			string v = Get(key);
			return v != null && v[0] == 'f' ? float.Parse(v.Substring(1), System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "")
		{
			string v = Get(key);
			return v != null && v[0] == 's' ? v.Substring(1) : defaultValue;
		}
		public static bool HasKey(string key) { return Get(key) != null; }
		public static void DeleteKey(string key) { lock (FilePath) { Values.Remove(key); Save(); } }
		public static void DeleteAll() { lock (FilePath) { values = new Dictionary<string, string>(); Save(); } }
		/// <summary>Forgets what is in memory, so the next read comes from the file, as a new launch would.</summary>
		public static void Reload() { lock (FilePath) values = null; }
		public static void Save() { lock (FilePath) File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>.json/.txt as a TextAsset, .png as a Sprite or Texture2D, .wav as an AudioClip, named after the file;
		/// null when absent.</summary>
		public static Object Load(string path, Type type)
		{
			string file = Path.Combine(Root, path);
			if ((type == typeof(TextAsset) || type == typeof(Object)) && (File.Exists(file + ".json") || File.Exists(file + ".txt")))
				return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(File.Exists(file + ".json") ? file + ".json" : file + ".txt") };
			if ((type == typeof(AudioClip) || type == typeof(Object)) && File.Exists(file + ".wav"))
			{
				byte[] wav = File.ReadAllBytes(file + ".wav");
				int channels = BitConverter.ToInt16(wav, 22), rate = BitConverter.ToInt32(wav, 24), bits = BitConverter.ToInt16(wav, 34);
				return AudioClip.Create(Path.GetFileName(path), (wav.Length - 44) / (channels * bits / 8), channels, rate, false);
			}
			if (File.Exists(file + ".png"))
			{
				Texture2D texture = Texture2D.FromPng(File.ReadAllBytes(file + ".png"));
				texture.name = Path.GetFileName(path);
				if (type == typeof(Texture2D) || type == typeof(Texture)) return texture;
				if (type == typeof(Sprite)) return new Sprite { name = texture.name, texture = texture };
			}
			return null;
		}
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
	}
}
