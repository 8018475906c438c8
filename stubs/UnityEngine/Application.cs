// Stand-in for the Unity engine: Application, Time, Debug, Screen, Resolution, QualitySettings, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
	}

	public static class Application
	{
		static string dataPath;
		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null)
				{
					string env = Environment.GetEnvironmentVariable("SPACEFLEET_DATA_PATH");
					dataPath = !string.IsNullOrEmpty(env) ? env : AppContext.BaseDirectory + "/SaveData";
					Directory.CreateDirectory(dataPath);
				}
				return dataPath;
			}
		}
		internal static void ResetPaths() { dataPath = null; }

		/// <summary>
		/// The platform is fixed at WindowsPlayer and isEditor is always false whatever the host,
		/// where Unity reports where it actually runs.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
		public static bool isEditor { get { return false; } }
		public static int targetFrameRate { get; set; } = -1;

		public static void Quit() { UnityHost.QuitRequested = true; }

		public static string loadedLevelName { get { return UnityHost.loadedScene; } }
		public static void LoadLevel(string name) { UnityHost.QueueLoad(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return UnityHost.QueueLoad(name); }
	}

	public static class Time
	{
		/// <summary>
		/// Each frame is a fixed 1/30 s, so deltaTime is that times timeScale rather than the
		/// measured frame time Unity gives.
		/// </summary>
		internal const float unscaledFrameTime = 1f / 30f;
		static float t, unscaledT;
		static int frames;
		internal static float levelLoadTime;

		public static float timeScale { get; set; } = 1f;
		public static float deltaTime { get { return unscaledFrameTime * timeScale; } }
		public static float unscaledDeltaTime { get { return unscaledFrameTime; } }
		public static float fixedDeltaTime { get; set; } = unscaledFrameTime;
		public static float time { get { return t; } }
		public static float unscaledTime { get { return unscaledT; } }
		public static float realtimeSinceStartup { get { return unscaledT; } }
		public static float timeSinceLevelLoad { get { return t - levelLoadTime; } }
		public static int frameCount { get { return frames; } }

		internal static void Advance() { t += deltaTime; unscaledT += unscaledFrameTime; frames++; }
		internal static void ResetClock() { t = 0; unscaledT = 0; frames = 0; levelLoadTime = 0; timeScale = 1f; fixedDeltaTime = unscaledFrameTime; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public override string ToString() { return width + " x " + height; }
	}


	public static class Screen
	{
		static int w = 1920, h = 1080;
		public static int width { get { return w; } }
		public static int height { get { return h; } }
		public static float dpi { get { return 96f; } }
		public static Resolution currentResolution { get { return new Resolution { width = w, height = h }; } }
		public static void SetResolution(int width, int height, bool fullscreen) { w = width; h = height; }
	}


	public static class QualitySettings
	{
		static readonly string[] levelNames = { "LOW", "MID", "HIGH" };
		static int level = 2;
		public static string[] names { get { return (string[])levelNames.Clone(); } }
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = Mathf.Clamp(index, 0, levelNames.Length - 1); }
	}

	// Kept in PlayerPrefs.txt under persistentDataPath, one "key<TAB>value" a line.
	public static class PlayerPrefs
	{
		static Dictionary<string, float> values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
		internal static void ResetCache() { values = null; }

		static Dictionary<string, float> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, float>();
				if (File.Exists(FilePath))
					foreach (var line in File.ReadAllLines(FilePath, Encoding.UTF8))
					{
						int tab = line.LastIndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = float.Parse(line.Substring(tab + 1), CultureInfo.InvariantCulture);
					}
				return values;
			}
		}

		/// <summary>
		/// Each SetFloat rewrites the whole file at once, where Unity writes on PlayerPrefs.Save or
		/// on quit; only float values are kept.
		/// </summary>
		public static void SetFloat(string key, float value)
		{
			Values[key] = value;
			var sb = new StringBuilder();
			foreach (var kv in Values) sb.Append(kv.Key).Append('\t').Append(kv.Value.ToString("R", CultureInfo.InvariantCulture)).Append('\n');
			File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
		}
		public static float GetFloat(string key, float defaultValue) { float v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
	}
}
