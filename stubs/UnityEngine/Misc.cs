// Stand-in for the Unity engine (host): Time, Debug, Application, Screen, PlayerPrefs, Resources, settings, yields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f;
		public static float timeScale
		{
			get { return scale; }
			set { if (value < 0f) throw new ArgumentException("Time.timeScale can't be negative"); scale = value; }
		}
		static double scaledTotal, unscaledTotal;   // summed in double so n steps land on n * step
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)scaledTotal; } }
		public static float unscaledTime { get { return (float)unscaledTotal; } }
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static int frameCount { get { return Host.frameCount; } }

		internal static void Advance()
		{
			unscaledTotal += Host.frameStep;
			deltaTime = Host.frameStep * scale;
			scaledTotal += (double)Host.frameStep * scale;
		}
		internal static void Reset() { scale = 1f; deltaTime = 0f; scaledTotal = unscaledTotal = 0; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}




	public static class Application
	{
		public static void Quit() { Host.quit = true; }
		public static void LoadLevel(string name) { Host.pendingLoad = name; }
		public static string loadedLevelName { get { return Host.loadedScene; } }
		// A browser call: written out so a person sees what was asked for.
		public static void ExternalEval(string script) { Host.output.WriteLine("ExternalEval: " + script); }
		/// <summary>
		/// Always empty in this stub. In a Unity web build it holds the address of the page.
		/// </summary>
		public static string absoluteURL { get { return ""; } }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}


	public static class Screen
	{
		/// <summary>
		/// Width and height are fixed here, whatever window or device Unity would report.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class QualitySettings
	{
		static int level = 3;
		public static string[] names { get { return new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = Mathf.Clamp(index, 0, names.Length - 1); }
	}


	public static class SystemInfo
	{
		public static string operatingSystem { get { return "Linux 6.1"; } }
		public static string deviceUniqueIdentifier
		{
			get { return ((uint)Environment.MachineName.GetHashCode()).ToString("x8") + "-stand-in"; }
		}
		public static int graphicsMemorySize { get { return 1024; } }
	}

	public class WWW
	{
		public static string EscapeURL(string s) { return System.Web.HttpUtility.UrlEncode(s, Encoding.UTF8); }
	}


	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal System.Collections.IEnumerator routine;
		internal bool done;
		internal Coroutine waitFor;
		internal int readyFrame;
		internal float readyTime;
	}

	// Keys live in the file Host.prefsPath; every Set writes it through.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> keys;
		static string loadedFrom;

		static Dictionary<string, object> Keys()
		{
			if (keys != null && loadedFrom == Host.prefsPath) return keys;
			keys = new Dictionary<string, object>();
			loadedFrom = Host.prefsPath;
			if (File.Exists(loadedFrom))
				foreach (string line in File.ReadAllLines(loadedFrom))
				{
					string[] f = line.Split('\t');
					if (f.Length != 3) continue;
					string k = Unescape(f[0]), v = Unescape(f[2]);
					keys[k] = f[1] == "i" ? (object)int.Parse(v) : v;
				}
			return keys;
		}
		internal static void Forget() { keys = null; }
		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Keys())
			{
				string type = kv.Value is int ? "i" : "s";
				sb.Append(Escape(kv.Key)).Append('\t').Append(type).Append('\t').Append(Escape(kv.Value.ToString())).Append('\n');
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(loadedFrom));
			Directory.CreateDirectory(dir);
			File.WriteAllText(loadedFrom, sb.ToString());
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
		static void Set(string key, object value) { Keys()[key] = value; Save(); }
		static T Get<T>(string key, T defaultValue) { object v; return Keys().TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return Keys().ContainsKey(key); }
		public static void DeleteAll() { Keys().Clear(); Save(); }
	}

	// A registered prefab (Host.RegisterPrefab) or a TextAsset from Host.resourcesPath/<path>.<ext>.
	public static class Resources
	{
		public static Object Load(string path)
		{
			GameObject prefab = Host.LoadPrefab(path);
			if (prefab != null) return prefab;
			string full = Path.Combine(Host.resourcesPath, path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
			{
				if (file.EndsWith(".meta") || Path.GetFileNameWithoutExtension(file) != Path.GetFileName(full)) continue;
				// Any file whose name matches, whatever its extension, comes back as a TextAsset
				// holding its text. Unity would load images, audio and other imported files as
				// their own asset types.
				return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(full) };
			}
			return null;
		}
	}
}
