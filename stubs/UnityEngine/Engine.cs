// Stand-in for the Unity engine's global services (Time, Input, PlayerPrefs, Debug, Application,
// SceneManager, Screen, WWW): values kept in memory, time moved only by the runtime's frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal static float levelLoadTime, deltaValue, unscaledTimeValue;
		internal static bool inFixed;
		public static float time { get; internal set; }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : deltaValue; } internal set { deltaValue = value; } }
		/// <summary>
		/// Returns deltaTime as it is, unlike Unity, which smooths it over frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static float unscaledTime { get { return unscaledTimeValue; } internal set { unscaledTimeValue = value; } }
		public static float unscaledDeltaTime { get; internal set; }
		/// <summary>
		/// Equals unscaledTime here, unlike Unity, where it reads the real clock and advances
		/// within a frame.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTimeValue; } }
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		public static int frameCount { get; internal set; }
		internal static void Reset()
		{
			time = levelLoadTime = deltaValue = unscaledTimeValue = unscaledDeltaTime = 0f;
			timeScale = 1f; fixedDeltaTime = 0.02f; frameCount = 0; inFixed = false;
		}
	}

	/// <summary>
	/// Only these keys exist, and their numbers differ from Unity's KeyCode values.
	/// </summary>
	public enum KeyCode { None, A, K, L, Escape, LeftArrow, RightArrow }

	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static readonly List<(string name, bool press)> pending = new List<(string, bool)>();
		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; }
		/// <summary>
		/// An unknown button name gives false here, unlike Unity, which throws.
		/// </summary>
		public static bool GetButton(string name) { return held.Contains(name); }
		public static bool GetButtonDown(string name) { return down.Contains(name); }
		public static bool GetButtonUp(string name) { return up.Contains(name); }
		public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }

		/// <summary>Presses (true) or releases (false) a button or key at the next frame.</summary>
		public static void Feed(string name, bool press) { pending.Add((name, press)); }
		public static void FeedPointer(Vector3 position) { mousePosition = position; }
		public static void FeedTilt(float x) { acceleration = new Vector3(x, acceleration.y, acceleration.z); }

		internal static void BeginFrame()
		{
			foreach (var (name, press) in pending)
			{
				if (press && held.Add(name)) down.Add(name);
				if (!press && held.Remove(name)) up.Add(name);
			}
			pending.Clear();
		}
		internal static void EndFrame() { down.Clear(); up.Clear(); }
		internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); pending.Clear(); mousePosition = Vector3.zero; acceleration = Vector3.zero; }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static bool loaded;
		static string File { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"); } }

		static Dictionary<string, object> Values()
		{
			if (loaded) return values;
			loaded = true;
			if (string.IsNullOrEmpty(File) || !System.IO.File.Exists(File)) return values;
			foreach (string line in System.IO.File.ReadAllLines(File))
			{
				string[] p = line.Split('\t');
				if (p.Length < 3) continue;
				string v = string.Join("\t", p.Skip(2)).Replace("\\n", "\n");
				values[p[0]] = p[1] == "int" ? int.Parse(v, CultureInfo.InvariantCulture) : p[1] == "float" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
			}
			return values;
		}

		static T Get<T>(string key, T def) { return Values().TryGetValue(key, out object v) && v is T t ? t : def; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Values()[key] = value; }
		public static void SetFloat(string key, float value) { Values()[key] = value; }
		public static void SetString(string key, string value) { Values()[key] = value; }
		public static bool HasKey(string key) { return Values().ContainsKey(key); }
		public static void DeleteAll() { Values().Clear(); }
		/// <summary>Every key with its value, for the player's `prefs`.</summary>
		public static IEnumerable<KeyValuePair<string, object>> All() { return Values().OrderBy(p => p.Key, StringComparer.Ordinal).ToList(); }

		/// <summary>
		/// Writes only to the file named by PLAYERPREFS_FILE, and nowhere when that is unset,
		/// unlike Unity's own store.
		/// </summary>
		public static void Save()
		{
			if (string.IsNullOrEmpty(File)) return;
			System.IO.File.WriteAllLines(File, Values().OrderBy(p => p.Key, StringComparer.Ordinal).Select(p =>
				p.Key + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture).Replace("\n", "\\n")));
		}
		internal static void Clear() { values.Clear(); loaded = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Runtime.Log(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Runtime.Error(message == null ? "Null" : message.ToString()); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Runtime.LoadScene(name); }
		/// <summary>
		/// Only logs the address, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) { Runtime.Log("OpenURL: " + url); }
		public static void Quit()
		{
			Runtime.Log("Application.Quit");
			PlayerPrefs.Save();
			Runtime.QuitRequested = true;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed size, unlike Unity, which reports the window's.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	/// <summary>Reads file:// addresses, and http:// on 127.0.0.1 only.</summary>
	public class WWW : IDisposable
	{
		public string url, error;
		public byte[] bytes = new byte[0];
		public bool isDone { get; private set; }
		System.Threading.Tasks.Task task;

		/// <summary>
		/// Blocks for up to five seconds while fetching, unlike Unity's WWW, which loads in the
		/// background.
		/// </summary>
		public WWW(string url)
		{
			this.url = url;
			task = System.Threading.Tasks.Task.Run(() => Fetch());
			task.Wait(5000);
		}

		void Fetch()
		{
			try
			{
				Uri uri = new Uri(url);
				if (uri.IsFile) bytes = System.IO.File.ReadAllBytes(uri.LocalPath);
				else if (uri.Scheme == "http" && uri.Host == "127.0.0.1")
					using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient()) bytes = client.GetByteArrayAsync(uri).Result;
				else error = "Cannot resolve destination host";
			}
			catch (Exception e) { error = e.Message; }
			isDone = true;
		}

		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture
		{
			get { Texture2D t = new Texture2D(2, 2); t.LoadImage(bytes); return t; }
		}
		public void Dispose() { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string name) { Runtime.LoadScene(name); }
	}
}

namespace UnityEngine.UI
{
	// Gift and GiftPanel import this namespace and use none of its types.
	internal static class Namespace { }
}
