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
	/// Simulated: every frame advances StepSeconds unscaled seconds.
	public static class Time
	{
		internal const double StepSeconds = 0.02;
		internal static double s_time, s_unscaledTime, s_fixedTime, s_fixedAccum;
		internal static bool s_inFixed;
		static float s_timeScale = 1f;

		public static int frameCount { get; private set; }
		/// <summary>
		/// Always StepSeconds times timeScale (0.02 at scale 1), never measured, unlike Unity,
		/// where it is the real length of the last frame.
		/// </summary>
		public static float deltaTime { get { return s_inFixed ? fixedDeltaTime : (float)(StepSeconds * s_timeScale); } }
		public static float unscaledDeltaTime { get { return (float)StepSeconds; } }
		public static float time { get { return (float)(s_inFixed ? s_fixedTime : s_time); } }
		public static float unscaledTime { get { return (float)s_unscaledTime; } }
		/// <summary>
		/// Here this is the simulated unscaled time, advancing 0.02 per frame, unlike Unity, which
		/// gives wall-clock seconds since startup.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)s_unscaledTime; } }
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
		Escape = 27, RightArrow = 275, LeftArrow = 276
	}

	/// Keys and one pointer (touch 0 and mouse button 0), set by the host; down/up edges are taken at the
	/// start of each frame.
	public static class Input
	{
		static readonly HashSet<KeyCode> s_wanted = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();
		static bool s_pointerWanted, s_pointerHeld, s_pointerDown, s_pointerUp;
		static Vector2 s_pointerWantedPos, s_pointerPos;

		internal static void SetKey(KeyCode key, bool held) { if (held) { s_wanted.Add(key); } else { s_wanted.Remove(key); } }

		internal static void SetPointer(bool held, Vector2 pos) { s_pointerWanted = held; s_pointerWantedPos = pos; }

		internal static void BeginFrame()
		{
			s_down.Clear();
			foreach (KeyCode k in s_wanted) { if (!s_held.Contains(k)) { s_down.Add(k); } }
			s_held.Clear();
			s_held.UnionWith(s_wanted);
			s_pointerDown = s_pointerWanted && !s_pointerHeld;
			s_pointerUp = !s_pointerWanted && s_pointerHeld;
			s_pointerHeld = s_pointerWanted;
			s_pointerPos = s_pointerWantedPos;
		}

		internal static void Reset()
		{
			s_wanted.Clear(); s_held.Clear(); s_down.Clear();
			s_pointerWanted = s_pointerHeld = s_pointerDown = s_pointerUp = false;
			s_pointerWantedPos = s_pointerPos = Vector2.zero;
		}

		public static bool GetKey(KeyCode key) { return s_held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }

		/// <summary>
		/// Only button 0 is tracked, so any other button reads false here, unlike Unity, which also
		/// tracks buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && s_pointerHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_pointerDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_pointerUp; }
		public static Vector3 mousePosition { get { return s_pointerPos; } }
	}

	/// Portrait 640x1136.
	public static class Screen
	{
		/// <summary>
		/// Fixed at 640x1136 in this stub, unlike Unity, which reports the current screen or window
		/// size.
		/// </summary>
		public static int width { get { return 640; } }
		public static int height { get { return 1136; } }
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
		/// <summary>
		/// Always LinuxPlayer and always reachable here, whatever the machine, unlike Unity, which
		/// reports the real platform and network.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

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

		/// <summary>
		/// Only prints the URL, unlike Unity, which opens it in the system's browser or handler.
		/// </summary>
		public static void OpenURL(string url) { Console.Out.WriteLine("[device] OpenURL " + url); }

		internal static bool s_quit;

		/// Ends the app: the host stops after the command that quit.
		public static void Quit() { Console.Out.WriteLine("[device] Quit"); s_quit = true; }
	}

	/// Writes to standard output; warnings start with "[warning] ", errors with "[error] ".
	public static class Debug
	{
		public static void Log(object message) { Write("", message); }
		public static void LogFormat(string format, params object[] args) { Write("", Format(format, args)); }
		public static void LogWarning(object message) { Write("[warning] ", message); }
		public static void LogError(object message) { Write("[error] ", message); }
		public static void LogErrorFormat(string format, params object[] args) { Write("[error] ", Format(format, args)); }
		public static void LogException(Exception exception) { Write("[error] ", exception); }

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

		public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }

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
		/// <summary>
		/// Always null in this stub, unlike Unity, which returns the asset at that path in a
		/// Resources folder.
		/// </summary>
		public static Object Load(string path) { return null; }

		public static T Load<T>(string path) where T : Object
		{
			// Only Texture2D or a base type of it loads here; any other type gives null, unlike
			// Unity.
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
