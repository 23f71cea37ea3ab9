// Stand-in for Unity's environment services: Application (levels through Engine.Scenes), Time (the simulated clock),
// Debug, PlayerPrefs (a JSON file in persistentDataPath), Resources (text assets from Engine.ResourcesFolder, prefabs
// from Engine.Prefabs), SystemInfo, Screen, Input (from Engine's pointer and keys), CrashReport, UnityException.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		static readonly List<LogCallback> logCallbacks = new List<LogCallback>();

		public static string persistentDataPath
		{
			get { return Engine.PersistentDataPath; }
			set { Engine.PersistentDataPath = value; }
		}
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static string temporaryCachePath { get { return Path.GetTempPath(); } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return true; } }
		/// <summary>
		/// Always Android here, whatever the host, while Unity reports the platform the player
		/// actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static string loadedLevelName { get { return Engine.loadedLevelName; } }
		public static int loadedLevel { get { return Engine.Scenes.Keys.ToList().IndexOf(Engine.loadedLevelName); } }
		/// <summary>
		/// Fixed in this stub, while Unity returns the version set for the build.
		/// </summary>
		public static string version { get { return "1.0"; } }
		public static string bundleIdentifier { get { return "com.example.game"; } }
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		/// <summary>
		/// This is a bool that is always true here, while in Unity the property is a
		/// NetworkReachability value that can report no connection.
		/// </summary>
		public static bool internetReachability { get { return true; } }

		public static void LoadLevel(string name) { Engine.LoadLevel(name, false); }
		public static void LoadLevelAdditive(string name) { Engine.LoadLevel(name, true); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadLevel(name, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Engine.LoadLevel(name, true); }
		public static void Quit() { Engine.QuitRequested = true; }
		public static void CancelQuit() { Engine.QuitRequested = false; }
		/// <summary>
		/// The URL is only recorded in Engine.OpenedUrls and nothing opens, unlike Unity.
		/// </summary>
		public static void OpenURL(string url) { Engine.OpenedUrls.Add(url); }
		/// <summary>
		/// Both overloads write nothing here, while Unity saves a PNG image under the given name.
		/// </summary>
		public static void CaptureScreenshot(string filename) { }
		public static void CaptureScreenshot(string filename, int superSize) { }
		public static void RegisterLogCallback(LogCallback handler)
		{
			logCallbacks.Clear();
			if (handler != null) logCallbacks.Add(handler);
		}
		public static void RegisterLogCallbackThreaded(LogCallback handler) { RegisterLogCallback(handler); }

		internal static void ResetLog() { logCallbacks.Clear(); }

		static bool inLog;
		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			if (inLog) return;
			inLog = true;
			try { foreach (LogCallback cb in logCallbacks.ToArray()) cb(condition, stackTrace, type); }
			catch (Exception e) { Console.Error.WriteLine(e); }
			finally { inLog = false; }
		}
	}

	public static class Time
	{
		public static float time { get { return (float)Engine.time; } }
		public static float deltaTime { get { return Engine.deltaTime; } }
		public static float smoothDeltaTime { get { return Engine.smoothDeltaTime; } }
		public static float unscaledDeltaTime { get { return Engine.deltaTime; } }
		public static float unscaledTime { get { return (float)Engine.time; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float fixedTime { get { return (float)Engine.time; } }
		public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }
		public static float timeSinceLevelLoad { get { return (float)(Engine.time - Engine.levelLoadTime); } }
		public static int frameCount { get { return Engine.frameCount; } }
		public static float timeScale { get; set; } = 1f;
		public static float maximumDeltaTime { get; set; } = 0.333f;
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return false; } }
		public static void Log(object message) { Write(message, LogType.Log); }
		public static void Log(object message, Object context) { Write(message, LogType.Log); }
		public static void LogWarning(object message) { Write(message, LogType.Warning); }
		public static void LogWarning(object message, Object context) { Write(message, LogType.Warning); }
		public static void LogError(object message) { Write(message, LogType.Error); }
		public static void LogError(object message, Object context) { Write(message, LogType.Error); }
		public static void LogException(Exception e) { Engine.ReportException(e); }
		public static void LogException(Exception e, Object context) { Engine.ReportException(e); }
		public static void LogFormat(string format, params object[] args) { Write(string.Format(format, args), LogType.Log); }
		public static void LogErrorFormat(string format, params object[] args) { Write(string.Format(format, args), LogType.Error); }
		public static void LogWarningFormat(string format, params object[] args) { Write(string.Format(format, args), LogType.Warning); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void Break() { }

		static void Write(object message, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			if (type == LogType.Error)
			{
				Engine.Errors.Add(text);
				Console.Error.WriteLine("ERROR: " + text);
			}
			else if (Engine.Verbose) Console.Error.WriteLine((type == LogType.Warning ? "WARNING: " : "") + text);
			Application.RaiseLog(text, "", type);
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string file;

		static Dictionary<string, object> Values
		{
			get
			{
				string f = Path.Combine(Application.persistentDataPath, "playerprefs.json");
				if (values != null && f == file) return values;
				file = f;
				values = new Dictionary<string, object>();
				if (File.Exists(f))
				{
					using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(f)))
						foreach (JsonProperty p in doc.RootElement.EnumerateObject())
						{
							JsonElement v = p.Value;
							if (v.ValueKind == JsonValueKind.String) values[p.Name] = v.GetString();
							else if (v.TryGetInt32(out int i) && !v.GetRawText().Contains('.')) values[p.Name] = i;
							else values[p.Name] = (float)v.GetDouble();
						}
				}
				return values;
			}
		}

		static void Write()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			// floats are written with a decimal point so they read back as floats
			var sb = new StringBuilder("{");
			bool first = true;
			foreach (var kv in values)
			{
				if (!first) sb.Append(',');
				first = false;
				sb.Append(JsonSerializer.Serialize(kv.Key)).Append(':');
				if (kv.Value is float fl)
				{
					string s = fl.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
					if (!s.Contains('.') && !s.Contains('E')) s += ".0";
					sb.Append(s);
				}
				else sb.Append(JsonSerializer.Serialize(kv.Value));
			}
			sb.Append('}');
			File.WriteAllText(file, sb.ToString());
		}

		internal static void Forget() { values = null; file = null; }

		/// <summary>
		/// Every setter writes the whole file at once here, whereas Unity keeps changes in memory
		/// until Save or quit.
		/// </summary>
		public static void SetInt(string key, int value) { Values[key] = value; Write(); }
		public static void SetFloat(string key, float value) { Values[key] = value; Write(); }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; Write(); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Write(); }
		public static void DeleteAll() { Values.Clear(); Write(); }
		public static void Save() { if (Values != null) Write(); }
	}

	public static class Resources
	{
		static readonly string[] textExtensions = { ".xml", ".json", ".txt", ".bytes" };

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type)
		{
			if (path == null) return null;
			if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = Engine.LoadPrefab(path);
				if (go != null) return typeof(Component).IsAssignableFrom(type) ? (Object)go.GetComponent(type) : go;
			}
			if (type == typeof(TextAsset) || type == typeof(Object))
			{
				string key = "text:" + path;
				if (Engine.assetCache.TryGetValue(key, out Object cached)) return cached;
				foreach (string ext in textExtensions)
				{
					string f = Path.Combine(Engine.ResourcesFolder, path + ext);
					if (!File.Exists(f)) continue;
					var ta = new TextAsset(File.ReadAllBytes(f)) { name = Path.GetFileName(path) };
					Engine.assetCache[key] = ta;
					return ta;
				}
			}
			if (type == typeof(Object))
			{
				if (Engine.Assets.TryGetValue(path, out Func<Object> make))
				{
					string key = "asset:" + path;
					if (!Engine.assetCache.TryGetValue(key, out Object a)) Engine.assetCache[key] = a = make();
					return a;
				}
				Engine.ReportMissing("Resources.Load: nothing at '" + path + "'");
				return null;
			}
			if (type == typeof(TextAsset) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				Engine.ReportMissing("Resources.Load: no " + type.Name + " at '" + path + "'");
				return null;
			}
			// A type with nothing at the path gets a blank, cached instance here, while Unity's
			// Resources.Load returns null.
			string k = type.FullName + ":" + path;
			if (!Engine.assetCache.TryGetValue(k, out Object blank))
			{
				blank = (Object)Activator.CreateInstance(type, true);
				blank.name = Path.GetFileName(path);
				Engine.assetCache[k] = blank;
			}
			return blank;
		}
		/// <summary>
		/// Always empty here, while Unity returns every asset of the type under the folder.
		/// </summary>
		public static Object[] LoadAll(string path) { return new Object[0]; }
		public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { doneFlag = true }; }
		public static void UnloadAsset(Object o) { }
	}

	public class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset() { data = new byte[0]; }
		public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(byte[] bytes) { data = bytes; }
		public string text
		{
			get
			{
				int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(data, skip, data.Length - skip);
			}
		}
		public byte[] bytes { get { return data; } }
		public override string ToString() { return text; }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get
			{
				// Unity derives this id from the device, while here it is Engine.DeviceId or a
				// random id kept in device-id.txt, so it holds across runs.
				if (!string.IsNullOrEmpty(Engine.DeviceId)) return Engine.DeviceId;
				string f = Path.Combine(Application.persistentDataPath, "device-id.txt");
				if (File.Exists(f)) return File.ReadAllText(f).Trim();
				string id = Guid.NewGuid().ToString("N");
				Directory.CreateDirectory(Application.persistentDataPath);
				File.WriteAllText(f, id);
				return id;
			}
		}
		public static string deviceModel { get { return "Stand-in Device"; } }
		public static string deviceName { get { return "stand-in"; } }
		public static DeviceType deviceType { get { return DeviceType.Handheld; } }
		public static string operatingSystem { get { return "Android OS"; } }
		public static string graphicsDeviceName { get { return "none"; } }
		public static string graphicsDeviceVendor { get { return "none"; } }
		public static string graphicsDeviceVersion { get { return "none"; } }
		public static int graphicsDeviceID { get { return 0; } }
		public static int graphicsMemorySize { get { return 512; } }
		public static int maxTextureSize { get { return 4096; } }
		public static int systemMemorySize { get { return 2048; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
	}

	public static class Screen
	{
		public static int width { get { return Engine.ScreenWidth; } }
		public static int height { get { return Engine.ScreenHeight; } }
		public static float dpi { get { return 160f; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static bool fullScreen { get; set; } = true;
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
		public static void SetResolution(int w, int h, bool full) { Engine.ScreenWidth = w; Engine.ScreenHeight = h; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return Engine.PointerPosition; } }
		/// <summary>
		/// No touches ever exist here, so GetTouch throws for every index.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static bool multiTouchEnabled { get; set; }
		public static bool simulateMouseWithTouches { get; set; }
		public static Vector3 acceleration { get { return Vector3.zero; } }
		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
		/// <summary>
		/// Only button 0 is ever reported as pressed here.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && Engine.PointerHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.pointerDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Engine.pointerUp; }
		public static bool GetKeyDown(KeyCode key) { return Engine.keysThisFrame.Contains(key); }
		/// <summary>
		/// GetKey matches GetKeyDown here and is true only for keys of this frame, while Unity
		/// keeps it true as long as the key is held; GetKeyUp is always false.
		/// </summary>
		public static bool GetKey(KeyCode key) { return Engine.keysThisFrame.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return false; }
		/// <summary>
		/// Only KeyCode member names are known here, with case ignored, so Unity's key names such
		/// as "left shift" give false.
		/// </summary>
		public static bool GetKeyDown(string key) { return Enum.TryParse(key, true, out KeyCode k) && GetKeyDown(k); }
		public static bool GetKey(string key) { return Enum.TryParse(key, true, out KeyCode k) && GetKey(k); }
		public static bool GetButtonDown(string name) { return false; }
		public static bool GetButton(string name) { return false; }
		/// <summary>
		/// Buttons and axes always read as unpressed and zero here.
		/// </summary>
		public static float GetAxis(string name) { return 0f; }
		public static float GetAxisRaw(string name) { return 0f; }
		public static bool anyKeyDown { get { return Engine.keysThisFrame.Count > 0 || Engine.pointerDown; } }
		public static bool anyKey { get { return Engine.keysThisFrame.Count > 0 || Engine.PointerHeld; } }
		public static string inputString { get { return ""; } }
	}

	public class CrashReport
	{
		public string text = "";
		public DateTime time;
		public static CrashReport[] reports { get { return new CrashReport[0]; } }
		public static CrashReport lastReport { get { return null; } }
		public static void RemoveAll() { }
		public void Remove() { }
	}

	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
		public UnityException(string message, Exception inner) : base(message, inner) { }
	}
}
