// Stand-in for the Unity engine (not rebuilt): time, application, input, logging, saved preferences,
// resources, screen, scene manager and events.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Each frame counts as exactly this long, whatever real time passes, unlike Unity, which
		/// measures elapsed time. deltaTime is frameTime * timeScale, and fixedDeltaTime returns
		/// that same scaled value instead of Unity's separate fixed step.
		/// </summary>
		public const float frameTime = 1f / 60f;
		public static float deltaTime { get; private set; }
		public static float fixedDeltaTime { get { return deltaTime; } }
		public static float unscaledDeltaTime { get { return frameTime; } }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		public static float timeScale = 1;
		public static int frameCount { get; private set; }
		internal static float levelLoadTime;

		internal static void Advance()
		{
			frameCount++;
			deltaTime = frameTime * timeScale;
			time += deltaTime;
			realtimeSinceStartup += frameTime;
		}
		internal static void Reset()
		{
			deltaTime = time = realtimeSinceStartup = levelLoadTime = 0;
			timeScale = 1;
			frameCount = 0;
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, OSXDashboardPlayer, WindowsWebPlayer, WindowsEditor,
		IPhonePlayer, Android, LinuxPlayer, LinuxEditor, WebGLPlayer
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		static string assets;

		public static RuntimePlatform platform { get { return Host.Platform; } }
		public static bool isEditor { get { return false; } }
		public static int targetFrameRate = -1;

		// The repository's Assets folder, found from the working directory or the program's folder.
		public static string dataPath
		{
			get
			{
				if (assets != null)
					return assets;
				foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
					for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
						if (Directory.Exists(Path.Combine(dir.FullName, "Assets")) && Directory.Exists(Path.Combine(dir.FullName, "src")))
							return assets = Path.Combine(dir.FullName, "Assets");
				return assets = Path.GetFullPath("Assets");
			}
		}

		public static void RegisterLogCallback(LogCallback handler) { Debug.callback = handler; }
		public static AsyncOperation LoadLevelAsync(string name) { return Host.RequestLoad(name); }
		public static void Quit() { Host.QuitRequested = true; }
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		internal static Application.LogCallback callback;

		static void Write(object message, string prefix, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.WriteLine(prefix + text);
			if (callback != null)
				callback(text, "", type);
		}
		public static void Log(object message) { Write(message, "", LogType.Log); }
		public static void LogWarning(object message) { Write(message, "Warning: ", LogType.Warning); }
		public static void LogError(object message) { Write(message, "Error: ", LogType.Error); }
		public static void LogException(Exception exception) { Write(exception, "Exception: ", LogType.Exception); }
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, RightControl
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
	}

	// Fed by the host one frame at a time.
	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
		static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();
		internal static bool mouseDown;
		internal static Vector3 mousePos;
		internal static List<Touch> touchList = new List<Touch>();

		internal static void EndFrame()
		{
			heldBefore = new HashSet<KeyCode>(held);
			mouseDown = false;
			touchList.Clear();
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !heldBefore.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !held.Contains(key) && heldBefore.Contains(key); }
		public static bool anyKey { get { return held.Count > 0 || mouseDown; } }
		public static bool anyKeyDown { get { return held.Any(k => !heldBefore.Contains(k)) || mouseDown; } }
		/// <summary>
		/// Any button other than 0 always reads as not pressed in this stub.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static Vector3 mousePosition { get { return mousePos; } }
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
	}

	// Kept in a file in the working directory, so the values outlive the process.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.json";
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					if (File.Exists(file))
						foreach (var kv in JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(file)))
							values[kv.Key] = kv.Value is long ? (object)(int)(long)kv.Value : kv.Value is double ? (object)(float)(double)kv.Value : kv.Value;
				}
				return values;
			}
		}

		internal static void Forget() { values = null; }
		/// <summary>
		/// Every set writes the whole file at once, unlike Unity, which keeps changes in memory
		/// until Save or quit.
		/// </summary>
		static void Set(string key, object value) { Values[key] = value; Save(); }
		static T Get<T>(string key, T defaultValue) { object v; return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }

		public static void Save() { File.WriteAllText(file, JsonConvert.SerializeObject(Values, Formatting.Indented)); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
	}

	public static class Resources
	{
		// Assets/Resources/<path>.txt
		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(Application.dataPath, "Resources", path + ".txt");
			// Only a TextAsset read from a .txt file under Resources can load here. Any other type
			// gives null, unlike Unity, which loads every asset type.
			return typeof(T).IsAssignableFrom(typeof(TextAsset)) && File.Exists(file) ? (T)(Object)new TextAsset(File.ReadAllText(file)) : null;
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static bool fullScreen = true;
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { name = Host.SceneName }; }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
	}

	public class UnityEvent : UnityEventBase
	{
		List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveListener(UnityAction call) { calls.Remove(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke() { foreach (UnityAction call in calls.ToList()) call(); }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToList()) call(arg0); }
	}
}
