// Stand-in for the Unity engine's player loop and host state: time, input, screen, application,
// scenes, logging, PlayerPrefs and Resources. The host (example or test) sets the input, registers
// the scene builders and runs frames through Host.Frame; nothing is rendered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> mDestroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> mBuilders = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> mMethods = new Dictionary<(Type, string), MethodInfo>();
		internal static string pendingLevel;

		/// <summary>Set by Application.Quit: the host stops running frames.</summary>
		public static bool quit;

		public static IEnumerable<GameObject> sceneObjects { get { return objects.Where(o => o.runs).ToArray(); } }

		public static void RegisterScene(string name, Action builder) { mBuilders[name] = builder; }

		/// <summary>An object built for instantiation: it and its children don't run, its clones do.</summary>
		public static GameObject Prefab(string name)
		{
			var go = new GameObject(name);
			go.prefab = true;
			return go;
		}

		/// <summary>Empties the world and the host state, for a fresh start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear();
			mDestroys.Clear();
			pendingLevel = null;
			quit = false;
			Time.time = 0;
			Time.deltaTime = 0;
			Input.keysDown.Clear();
			Input.mouseHeld = false;
			Input.touches = new Touch[0];
			Application.loadedLevelName = "";
		}

		/// <summary>One frame: Start for new behaviours, Update, then a pending level load and due destroys.</summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.frameCount++;
			foreach (MonoBehaviour b in Running().Where(b => !b.started).ToArray())
			{
				if (Runs(b))
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (MonoBehaviour b in Running().Where(b => b.started).ToArray())
			{
				if (Runs(b)) Call(b, "Update");
			}
			if (pendingLevel != null) LoadNow();
			foreach (var d in mDestroys.Where(d => d.Value <= Time.time).ToArray())
			{
				mDestroys.Remove(d);
				DestroyNow(d.Key);
			}
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			return objects.Where(o => o.runs && o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>());
		}

		static bool Runs(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.runs && b.gameObject.activeInHierarchy; }

		static void LoadNow()
		{
			string name = pendingLevel;
			pendingLevel = null;
			if (!mBuilders.TryGetValue(name, out Action builder))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it is not registered");
				return;
			}
			foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.keep).ToArray())
			{
				DestroyNow(go);
			}
			Application.loadedLevelName = name;
			builder();
		}

		internal static void ScheduleDestroy(Object obj, float time) { mDestroys.Add(new KeyValuePair<Object, float>(obj, time)); }

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				go.transform.parent = null;
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component c && !(c is Transform))
			{
				if (c is Behaviour b && b.enabled && c.gameObject.runs) Call(b, "OnDisable");
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
		}

		internal static void Added(Behaviour b)
		{
			if (!b.gameObject.runs) return;
			Call(b, "Awake");
			if (b.enabled) Call(b, "OnEnable");
		}

		/// <summary>Calls a parameterless engine message (Start, Update, ...); an exception is logged, as Unity does.</summary>
		internal static void Call(Component c, string message)
		{
			MethodInfo m = FindMethod(c.GetType(), message);
			if (m == null || m.GetParameters().Length != 0) return;
			try
			{
				m.Invoke(c, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.ToString());
			}
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (mMethods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			}
			return mMethods[(type, name)] = found;
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static int frameCount;
	}

	public enum KeyCode { Escape, Home }

	public enum TouchPhase { Moved, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Input of the current frame, set by the host.</summary>
	public static class Input
	{
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static bool mouseHeld;
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
	}

	public enum RuntimePlatform { Android, WindowsEditor }

	public enum SystemLanguage { Chinese, English, Korean }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string loadedLevelName = "";

		public static void Quit()
		{
			Debug.Log("Application::Quit");
			Host.quit = true;
		}

		/// <summary>The named scene replaces the current one at the end of the frame.</summary>
		public static void LoadLevel(string name) { Host.pendingLevel = name; }
	}

	public static class Debug
	{
		/// <summary>Where log lines go; the console unless the host sets it.</summary>
		public static Action<string> output = Console.WriteLine;

		public static void Log(object message) { output(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { output("Warning: " + message); }
		public static void LogError(object message) { output("Error: " + message); }
	}

	/// <summary>Kept in a JSON file that Save writes and the next run reads back.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> mValues;
		static string mPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "claw-game", "PlayerPrefs.json");

		/// <summary>Setting it drops what was read, so the next read comes from the new file.</summary>
		public static string path { get { return mPath; } set { mPath = value; mValues = null; } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (mValues == null)
				{
					mValues = File.Exists(mPath)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(mPath))
						: new Dictionary<string, string>();
				}
				return mValues;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out string v) && v.StartsWith("i:") ? int.Parse(v.Substring(2)) : defaultValue;
		}

		public static void SetInt(string key, int value) { Values[key] = "i:" + value; }

		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out string v) && v.StartsWith("s:") ? v.Substring(2) : defaultValue;
		}

		public static void SetString(string key, string value) { Values[key] = "s:" + value; }

		public static void Save()
		{
			Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(mPath)));
			File.WriteAllText(mPath, JsonSerializer.Serialize(Values));
		}
	}

	/// <summary>No assets are shipped: every load gives a blank placeholder named by its path.</summary>
	public static class Resources
	{
		/// <summary>The game loads sounds alone without a type, so the placeholder is a silent clip.</summary>
		public static Object Load(string path) { return new AudioClip { name = path }; }
	}
}
