// Stand-in for the Unity engine's static services (Time, Random, Debug, PlayerPrefs, Resources, Application,
// Input, Screen, GUI, Mathf, QualitySettings): only the members the game calls. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static void InitState(int seed)
		{
			random = new System.Random(seed);
		}

		/// <summary>max は含まない</summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : random.Next(min, max);
		}

		/// <summary>max を含む</summary>
		public static float Range(float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;

		/// <summary>
		/// An empty list throws in this stub, because values[0] is read first; Unity's Mathf.Min
		/// returns 0 when given no values.
		/// </summary>
		public static int Min(params int[] values)
		{
			int min = values[0];
			foreach (int value in values) min = Math.Min(min, value);
			return min;
		}
	}

	public static class Debug
	{
		internal static event Action<string> errorLogged;

		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
			if (errorLogged != null) errorLogged("" + message);
		}
	}

	/// <summary>Held in memory; Save() writes the file named by PLAYERPREFS_FILE (default playerprefs.txt), read at start.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = Read();

		static string FilePath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
				return string.IsNullOrEmpty(path) ? "playerprefs.txt" : path;
			}
		}

		static Dictionary<string, object> Read()
		{
			Dictionary<string, object> read = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) return read;
			foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Unescape(parts[1]);
				string value = Unescape(parts[2]);
				read[key] = parts[0] == "i" ? (object)int.Parse(value) : value;
			}
			return read;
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
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		public static void SetString(string key, string value) { values[key] = value; }
		public static void SetInt(string key, int value) { values[key] = value; }

		public static string GetString(string key, string defaultValue = "")
		{
			object v;
			return values.TryGetValue(key, out v) && v is string s ? s : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			object v;
			return values.TryGetValue(key, out v) && v is int i ? i : defaultValue;
		}

		internal static List<string> KeysStartingWith(string prefix)
		{
			List<string> keys = new List<string>();
			foreach (string key in values.Keys) if (key.StartsWith(prefix)) keys.Add(key);
			return keys;
		}

		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }

		/// <summary>
		/// Values reach the file only through this call in this stub, while Unity also writes
		/// PlayerPrefs to disk when the application quits.
		/// </summary>
		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in values)
			{
				sb.Append(kv.Value is int ? "i" : "s").Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape("" + kv.Value)).Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
		}
	}

	/// <summary>Assets loaded by name are blank placeholders: a GameObject outside the scene, one per path.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

		public static Object Load(string path)
		{
			// A path with no asset still gives a blank GameObject in this stub, cached per path,
			// whereas Unity returns null.
			GameObject asset;
			if (!loaded.TryGetValue(path, out asset))
			{
				asset = new GameObject(path);
				SceneGraph.roots.Remove(asset);
				loaded[path] = asset;
			}
			return asset;
		}
	}

	public static class Application
	{
		internal static bool quitRequested;
		public static int targetFrameRate;

		public static string loadedLevelName { get { return SceneGraph.loadedLevelName; } }
		/// <summary>
		/// This stub gives a fixed value, while Unity reports the device's current reachability.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		/// <summary>The scene changes at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			SceneGraph.pendingLevel = name;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("Application.OpenURL: " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			quitRequested = true;
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
	}

	public static class Screen
	{
		/// <summary>
		/// This stub gives a fixed 1000 by 800, while Unity gives the current screen or window
		/// size.
		/// </summary>
		public static int width { get { return 1000; } }
		public static int height { get { return 800; } }
	}

	/// <summary>No pointer device: nothing is touched and no mouse button goes down.</summary>
	public static class Input
	{
		public static int touchCount { get { return 0; } }

		public static Touch GetTouch(int index)
		{
			throw new ArgumentOutOfRangeException("index");
		}

		public static void ResetInputAxes()
		{
		}

		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static float GetAxis(string axisName) { return 0f; }
	}

	/// <summary>Buttons are not drawn: the player reads which ones were asked for, and presses one by its text.</summary>
	public static class GUI
	{
		internal static List<string> drawn = new List<string>();
		static List<string> drawing = new List<string>();
		internal static string pressed;

		internal static void BeginFrame()
		{
			drawing = new List<string>();
		}

		internal static void EndFrame()
		{
			drawn = drawing;
		}

		public static bool Button(Rect position, string text)
		{
			drawing.Add(text);
			if (pressed != text) return false;
			pressed = null;
			return true;
		}
	}
}
