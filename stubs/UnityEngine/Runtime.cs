// Stand-in for Unity's runtime services: Time, Debug (to standard error), Application, Screen,
// Resources (host prefabs and the files of src/Resources), PlayerPrefs (kept in a file), assets,
// and the audio output, which only prints what it was asked to play.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	public static class Time
	{
		public static float time { get; internal set; }
		internal static float levelStart;
		/// <summary>
		/// Always 1/60 s, where Unity reports the length of the last frame.
		/// </summary>
		public static float deltaTime { get { return Engine.FrameTime; } }
		public static float timeSinceLevelLoad { get { return time - levelStart; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("warning: " + message); }
	}

	/// <summary>Prints one line for each thing a device or service is asked to do.</summary>
	internal static class Device
	{
		public static void Print(string line) { Console.Out.WriteLine(line); }
	}

	public static class Application
	{
		public static int targetFrameRate = 60;
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void OpenURL(string url) { Device.Print("[url] " + url); }
	}

	public struct Resolution { public int width, height; }

	public static class Screen
	{
		/// <summary>
		/// Fixed at 640 by 960, where Unity reports the display's actual resolution.
		/// </summary>
		public static Resolution currentResolution { get { return new Resolution { width = 640, height = 960 }; } }
	}

	public class TextAsset : Object { public string text; }

	public class Texture2D : Object
	{
		internal byte[] png;
		public byte[] EncodeToPNG() { return png; }
	}

	public class AudioClip : Object { }

	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public void Play() { Device.Print("[audio] play " + clip.name + (loop ? " (loop)" : string.Empty)); }
		public void Stop() { Device.Print("[audio] stop " + (clip == null ? string.Empty : clip.name)); }
	}

	public static class Resources
	{
		static string Dir { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type type)
		{
			string file = Path.Combine(Dir, path);
			if ((type == typeof(Object) || type == typeof(GameObject)) && Engine.LoadPrefab(path) is GameObject prefab) return prefab;
			if (type == typeof(Object) || type == typeof(TextAsset)) {
				foreach (string ext in new[] { ".xml", ".txt" }) {
					if (File.Exists(file + ext)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ext) };
				}
			}
			if ((type == typeof(Object) || type == typeof(AudioClip)) && File.Exists(file + ".wav")) return new AudioClip { name = Path.GetFileName(path) };
			if ((type == typeof(Object) || type == typeof(Texture2D)) && File.Exists(file + ".png")) return new Texture2D { name = Path.GetFileName(path), png = File.ReadAllBytes(file + ".png") };
			return null;
		}
	}

	/// <summary>Values live in memory and are written to FilePath on Save, as Unity writes them on
	/// Save and when the program quits.</summary>
	public static class PlayerPrefs
	{
		public static string FilePath = "playerprefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath)) {
						foreach (string line in File.ReadAllLines(FilePath)) {
							int tab = line.IndexOf('\t');
							if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
					}
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void Save() { File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value)); }
	}
}
