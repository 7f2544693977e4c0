// Stand-in for the engine (UnityEngine): simulated Time, Input fed by the host, Screen, Application (a desktop
// player), Debug (to standard output), PlayerPrefs (a file) and Resources (PNG files beside the game's assembly).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	/// Simulated: every frame advances Host.Step unscaled seconds.
	public static class Time
	{
		internal const double StepSeconds = 0.02;
		internal static double s_time, s_unscaledTime, s_fixedTime, s_fixedAccum;
		internal static bool s_inFixed;
		static float s_timeScale = 1f;

		public static int frameCount { get; private set; }
		public static float deltaTime { get { return s_inFixed ? fixedDeltaTime : (float)(StepSeconds * s_timeScale); } }
		public static float unscaledDeltaTime { get { return (float)StepSeconds; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float time { get { return (float)(s_inFixed ? s_fixedTime : s_time); } }
		public static float timeSinceLevelLoad { get { return time; } }
		public static float unscaledTime { get { return (float)s_unscaledTime; } }
		public static float realtimeSinceStartup { get { return (float)s_unscaledTime; } }
		public static float fixedTime { get { return (float)s_fixedTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get { return s_timeScale; } set { s_timeScale = Math.Max(0f, value); } }

		internal static void BeginFrame()
		{
			frameCount++;
			s_unscaledTime += StepSeconds;
			s_time += StepSeconds * s_timeScale;
			s_fixedAccum += StepSeconds * s_timeScale;
		}

		/// True while a fixed step is due this frame (none while timeScale is 0).
		internal static bool NextFixedStep()
		{
			if (s_fixedAccum + 1e-7 < fixedDeltaTime || fixedDeltaTime <= 0f) { return false; }
			s_fixedAccum -= fixedDeltaTime;
			s_fixedTime += fixedDeltaTime;
			return true;
		}

		internal static void Reset()
		{
			frameCount = 0;
			s_time = s_unscaledTime = s_fixedTime = s_fixedAccum = 0;
			s_inFixed = false;
			s_timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		LeftShift = 304, LeftControl = 306, Menu = 319,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// Keys and one pointer (touch 0 and mouse button 0), set by the host; down/up edges are taken at the
	/// start of each frame.
	public static class Input
	{
		static readonly HashSet<KeyCode> s_wanted = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_up = new HashSet<KeyCode>();
		static bool s_pointerWanted, s_pointerHeld, s_pointerDown, s_pointerUp;
		static Vector2 s_pointerWantedPos, s_pointerPos, s_pointerDelta;

		internal static void SetKey(KeyCode key, bool held) { if (held) { s_wanted.Add(key); } else { s_wanted.Remove(key); } }

		internal static void SetPointer(bool held, Vector2 pos) { s_pointerWanted = held; s_pointerWantedPos = pos; }

		internal static void BeginFrame()
		{
			s_down.Clear();
			s_up.Clear();
			foreach (KeyCode k in s_wanted) { if (!s_held.Contains(k)) { s_down.Add(k); } }
			foreach (KeyCode k in s_held) { if (!s_wanted.Contains(k)) { s_up.Add(k); } }
			s_held.Clear();
			s_held.UnionWith(s_wanted);
			s_pointerDown = s_pointerWanted && !s_pointerHeld;
			s_pointerUp = !s_pointerWanted && s_pointerHeld;
			s_pointerHeld = s_pointerWanted;
			s_pointerDelta = s_pointerDown ? Vector2.zero : s_pointerWantedPos - s_pointerPos;
			s_pointerPos = s_pointerWantedPos;
		}

		internal static void Reset()
		{
			s_wanted.Clear(); s_held.Clear(); s_down.Clear(); s_up.Clear();
			s_pointerWanted = s_pointerHeld = s_pointerDown = s_pointerUp = false;
			s_pointerWantedPos = s_pointerPos = s_pointerDelta = Vector2.zero;
		}

		public static bool GetKey(KeyCode key) { return s_held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_up.Contains(key); }
		public static bool anyKey { get { return s_held.Count > 0 || s_pointerHeld; } }
		public static bool anyKeyDown { get { return s_down.Count > 0 || s_pointerDown; } }

		public static bool GetMouseButton(int button) { return button == 0 && s_pointerHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_pointerDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_pointerUp; }
		public static Vector3 mousePosition { get { return s_pointerPos; } }

		public static bool touchSupported { get { return true; } }
		public static bool multiTouchEnabled { get; set; }
		public static int touchCount { get { return s_pointerHeld || s_pointerUp ? 1 : 0; } }
		public static Touch[] touches { get { return touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) }; } }

		public static Touch GetTouch(int index)
		{
			if (index != 0 || touchCount == 0) { throw new ArgumentException("Index out of bounds."); }
			TouchPhase phase = s_pointerDown ? TouchPhase.Began : s_pointerUp ? TouchPhase.Ended
				: s_pointerDelta.sqrMagnitude > 0f ? TouchPhase.Moved : TouchPhase.Stationary;
			return new Touch { fingerId = 0, position = s_pointerPos, deltaPosition = s_pointerDelta, deltaTime = Time.unscaledDeltaTime, tapCount = 1, phase = phase };
		}
	}

	/// Portrait 640x1136 unless the host sets another size.
	public static class Screen
	{
		public static int width { get; private set; } = 640;
		public static int height { get; private set; } = 1136;
		public static float dpi { get { return 326f; } }
		public static bool fullScreen { get; set; }

		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; fullScreen = fullscreen; }

		internal static void Reset() { width = 640; height = 1136; fullScreen = false; }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
		LinuxPlayer = 13, LinuxEditor = 16
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	/// A desktop player: not the editor, playing, online.
	public static class Application
	{
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }

		/// $GAME_DATA_DIR (read on every call), else ~/.local/share/game-data; created if missing.
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir))
				{
					dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "game-data");
				}
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		public static void OpenURL(string url) { Console.Out.WriteLine("[device] OpenURL " + url); }

		internal static bool s_quit;

		/// Ends the app: the host stops after the command that quit.
		public static void Quit() { Console.Out.WriteLine("[device] Quit"); s_quit = true; }
	}

	/// Writes to standard output; warnings start with "[warning] ", errors with "[error] ".
	public static class Debug
	{
		public static bool isDebugBuild { get { return false; } }

		public static void Log(object message) { Write("", message); }
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogFormat(string format, params object[] args) { Write("", Format(format, args)); }
		public static void LogWarning(object message) { Write("[warning] ", message); }
		public static void LogWarning(object message, Object context) { Write("[warning] ", message); }
		public static void LogWarningFormat(string format, params object[] args) { Write("[warning] ", Format(format, args)); }
		public static void LogError(object message) { Write("[error] ", message); }
		public static void LogError(object message, Object context) { Write("[error] ", message); }
		public static void LogErrorFormat(string format, params object[] args) { Write("[error] ", Format(format, args)); }
		public static void LogException(Exception exception) { Write("[error] ", exception); }

		public static void Assert(bool condition) { if (!condition) { Write("[error] ", "Assertion failed"); } }
		public static void Assert(bool condition, object message) { if (!condition) { Write("[error] ", message); } }

		static string Format(string format, object[] args)
		{
			return args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args);
		}

		static void Write(string prefix, object message) { Console.Out.WriteLine(prefix + (message == null ? "Null" : message.ToString())); }
	}

	/// Kept in playerprefs.txt in Application.persistentDataPath, loaded on first use (again after Host.Reset),
	/// written by Save().
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (s_values != null) { return s_values; }
				s_values = new Dictionary<string, object>();
				string path = FilePath;
				if (!File.Exists(path)) { return s_values; }
				foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
				{
					string[] p = line.Split('\t');
					if (p.Length != 3) { continue; }
					string key = Unescape(p[1]), value = Unescape(p[2]);
					if (p[0] == "i") { s_values[key] = int.Parse(value, CultureInfo.InvariantCulture); }
					else if (p[0] == "f") { s_values[key] = float.Parse(value, CultureInfo.InvariantCulture); }
					else { s_values[key] = value; }
				}
				return s_values;
			}
		}

		internal static void Reset() { s_values = null; }

		internal static void SaveIfLoaded() { if (s_values != null) { Save(); } }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string value = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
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
	}

	/// No prefabs; textures are Resources/<path>.png beside the game's assembly.
	public static class Resources
	{
		public static Object Load(string path) { return null; }

		public static T Load<T>(string path) where T : Object
		{
			if (!typeof(T).IsAssignableFrom(typeof(Texture2D))) { return null; }
			string file = FindFile(path + ".png");
			if (file == null) { return null; }
			Texture2D tex = new Texture2D(2, 2);
			if (!tex.LoadImage(File.ReadAllBytes(file))) { return null; }
			tex.name = Path.GetFileName(path);
			return (T)(Object)tex;
		}

		static string FindFile(string relative)
		{
			List<string> dirs = new List<string>();
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (a.GetName().Name == "Game" && !string.IsNullOrEmpty(a.Location)) { dirs.Add(Path.GetDirectoryName(a.Location)); }
			}
			dirs.Add(AppContext.BaseDirectory);
			foreach (string dir in dirs)
			{
				string file = Path.Combine(dir, "Resources", relative);
				if (File.Exists(file)) { return file; }
			}
			return null;
		}
	}
}
