// Stand-ins for UnityEngine's static services: Time (driven by Engine's frame loop), Input (keys,
// mouse and touches that the host or a test queues for coming frames), Screen, Application (scene
// loading through Engine's scene table, OpenURL logged), PlayerPrefs (a dictionary saved to a JSON
// file under GAME_DATA_DIR), Resources (JSON files under Resources/ next to the build; art comes
// back blank), Debug (printed to stdout) and SceneManager (imported only).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float fixedTime { get; private set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; private set; }
		public static float timeScale { get => scale; set => scale = Math.Max(0, value); }
		static float frameDelta;

		internal static void ResetClock()
		{
			scale = 1; time = deltaTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = fixedTime = 0;
			fixedDeltaTime = 0.02f; frameCount = 0;
		}
		internal static void BeginFrame(float dt)
		{
			frameCount++;
			// Real time here advances by the frame's given step, not by the wall clock as in
			// Unity.
			unscaledDeltaTime = dt; unscaledTime += dt; realtimeSinceStartup += dt;
			deltaTime = frameDelta = dt * scale;
			time += deltaTime;
		}
		internal static void BeginFixed() { fixedTime += fixedDeltaTime; deltaTime = fixedDeltaTime; }
		internal static void EndFixed() { deltaTime = frameDelta; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
		public int tapCount { get; set; }
		public float deltaTime { get; set; }
	}

	public enum KeyCode
	{
		Escape = 27, Space = 32, P = 112,
		Keypad1 = 257, Keypad2, Keypad3, Keypad4,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow
	}

	/// <summary>
	/// Input as the game reads it. The host and the tests queue what the player does (a key press, a
	/// tap, a drag, a pinch) and each frame takes the next queued state.
	/// </summary>
	public static class Input
	{
		internal class Frame
		{
			public readonly HashSet<KeyCode> Down = new HashSet<KeyCode>(), Held = new HashSet<KeyCode>(), Up = new HashSet<KeyCode>();
			public readonly bool[] MouseDown = new bool[3], MouseHeld = new bool[3], MouseUp = new bool[3];
			public Vector3? Mouse;
			public readonly List<Touch> Touches = new List<Touch>();
		}
		static readonly Queue<Frame> queue = new Queue<Frame>();
		static Frame current = new Frame();
		static Vector3 mouse;
		public static bool multiTouchEnabled { get; set; } = true;

		internal static void Clear() { queue.Clear(); current = new Frame(); mouse = Vector3.zero; }
		internal static void BeginFrame()
		{
			current = queue.Count > 0 ? queue.Dequeue() : new Frame();
			if (current.Mouse.HasValue) mouse = current.Mouse.Value;
		}
		static Frame At(int i) { while (queue.Count <= i) queue.Enqueue(new Frame()); return queue.ElementAt(i); }

		/// <summary>Presses a key for one frame and releases it the next.</summary>
		public static void PressKey(KeyCode key)
		{
			At(0).Down.Add(key); At(0).Held.Add(key); At(1).Up.Add(key);
		}
		/// <summary>A tap: finger (and mouse button 0) down at the point on one frame, up the next.</summary>
		public static void Tap(Vector2 at)
		{
			Frame a = At(0), b = At(1);
			a.Mouse = at; a.MouseDown[0] = a.MouseHeld[0] = true;
			a.Touches.Add(new Touch { position = at, phase = TouchPhase.Began, tapCount = 1 });
			b.Mouse = at; b.MouseUp[0] = true;
			b.Touches.Add(new Touch { position = at, phase = TouchPhase.Ended, tapCount = 1 });
		}
		/// <summary>A one-finger drag from a point by a delta, spread over the given frames.</summary>
		public static void Drag(Vector2 from, Vector2 delta, int frames)
		{
			frames = Math.Max(1, frames);
			Vector2 step = delta / frames, p = from;
			At(0).Mouse = p; At(0).MouseDown[0] = At(0).MouseHeld[0] = true;
			At(0).Touches.Add(new Touch { position = p, phase = TouchPhase.Began });
			for (int i = 1; i <= frames; i++)
			{
				p += step;
				Frame f = At(i);
				f.Mouse = p; f.MouseHeld[0] = true;
				f.Touches.Add(new Touch { position = p, deltaPosition = step, phase = TouchPhase.Moved, deltaTime = Engine.FrameTime });
			}
			Frame end = At(frames + 1);
			end.Mouse = p; end.MouseUp[0] = true;
			end.Touches.Add(new Touch { position = p, phase = TouchPhase.Ended });
		}
		/// <summary>Two fingers moving apart (positive spread) or together (negative) around a centre.</summary>
		public static void Pinch(Vector2 centre, float startGap, float spread, int frames)
		{
			frames = Math.Max(1, frames);
			for (int i = 0; i <= frames; i++)
			{
				float gap = startGap + spread * i / frames;
				TouchPhase ph = i == 0 ? TouchPhase.Began : TouchPhase.Moved;
				Vector2 d = new Vector2(spread / frames / 2, 0) * (i == 0 ? 0 : 1);
				At(i).Touches.Add(new Touch { fingerId = 0, position = centre - new Vector2(gap / 2, 0), deltaPosition = -d, phase = ph });
				At(i).Touches.Add(new Touch { fingerId = 1, position = centre + new Vector2(gap / 2, 0), deltaPosition = d, phase = ph });
			}
		}

		public static bool GetKey(KeyCode k) => current.Held.Contains(k);
		public static bool GetKeyDown(KeyCode k) => current.Down.Contains(k);
		public static bool GetKeyUp(KeyCode k) => current.Up.Contains(k);
		public static bool GetMouseButtonDown(int b) => current.MouseDown[b];
		public static bool GetMouseButtonUp(int b) => current.MouseUp[b];
		public static Vector3 mousePosition => mouse;
		public static int touchCount => current.Touches.Count;
		public static Touch GetTouch(int i) => current.Touches[i];
	}

	public static class Screen
	{
		/// <summary>
		/// These keep fixed defaults and can be set, where Unity reports the actual display and
		/// offers no setters.
		/// </summary>
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static float dpi { get; set; } = 320;
	}

	public enum RuntimePlatform { Android = 11 }

	public static class Application
	{
		/// <summary>
		/// Always Android here; Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static string loadedLevelName => Engine.LoadedScene;
		public static string persistentDataPath => Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA_DIR") is string d && d.Length > 0 ? d : "playerdata");
		public static void LoadLevel(string name) => Engine.RequestLoad(name, false);
		public static void LoadLevelAdditive(string name) => Engine.RequestLoad(name, true);
		/// <summary>
		/// The address is only written to output, where Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) => Engine.Write($"[OpenURL] {url}");
	}

	/// <summary>Key-value store kept in memory and written to playerprefs.json under persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static bool dirty;
		static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
				{
					var saved = JsonConvert.DeserializeObject<Dictionary<string, Newtonsoft.Json.Linq.JToken>>(File.ReadAllText(FilePath));
					foreach (var kv in saved)
						values[kv.Key] = kv.Value.Type == Newtonsoft.Json.Linq.JTokenType.Integer ? kv.Value.ToObject<int>()
							: kv.Value.Type == Newtonsoft.Json.Linq.JTokenType.Float ? kv.Value.ToObject<float>() : (object)kv.Value.ToString();
				}
				return values;
			}
		}

		/// <summary>Forgets the cached values so the next read comes from the file (a restart).</summary>
		internal static void Reload() { values = null; dirty = false; }
		internal static void SaveIfDirty() { if (dirty) Save(); }
		public static IReadOnlyDictionary<string, object> All => Values;

		public static void SetInt(string key, int value) { Values[key] = value; dirty = true; }
		public static void SetFloat(string key, float value) { Values[key] = value; dirty = true; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; dirty = true; }
		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : v is float f ? (int)f : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out object v) && v is float f ? f : v is int i ? i : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented));
			dirty = false;
		}
	}

	public static class Resources
	{
		static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");
		public static Object Load(string path) => Load(path, null);
		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
		public static Object Load(string path, Type type)
		{
			string file = Path.Combine(Root, path + ".json");
			if (File.Exists(file))
			{
				string json = File.ReadAllText(file);
				Type t = type;
				if (t == null || t == typeof(Object) || t == typeof(ScriptableObject))
				{
					string typeName = Newtonsoft.Json.Linq.JObject.Parse(json).Value<string>("$type");
					t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName ?? "")).FirstOrDefault(x => x != null);
					if (t == null) return null;
				}
				var asset = (Object)Activator.CreateInstance(t, true);
				JsonConvert.PopulateObject(json, asset, new JsonSerializerSettings { MissingMemberHandling = MissingMemberHandling.Ignore });
				asset.name = Path.GetFileName(path);
				return asset;
			}
			// Art is never read from disk: a blank instance of the asked type comes back, where
			// Unity loads the real asset or gives null.
			if (type != null && (typeof(Texture).IsAssignableFrom(type) || type == typeof(Sprite) || type == typeof(AudioClip) || type == typeof(Material)))
			{
				var art = (Object)Activator.CreateInstance(type, true);
				art.name = Path.GetFileName(path);
				return art;
			}
			return null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Write(message?.ToString() ?? "Null");
		public static void LogWarning(object message) => Engine.Write("Warning: " + message);
		public static void LogError(object message) => Engine.Write("Error: " + message);
		/// <summary>
		/// Draws nothing; Unity draws the line in the editor's Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>The scripts only import the namespace.</summary>
	public static class SceneManager { }
}

namespace UnityEngine.SocialPlatforms
{
	/// <summary>Unity's social API; the scripts only import the namespace.</summary>
	public interface ILocalUser { bool authenticated { get; } }
}
