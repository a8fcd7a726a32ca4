// Stand-in for the Unity player: the frame loop, levels, Time, Screen, Application, Input, Debug
// and PlayerPrefs. Player is the stand-in's own static API that the example and the tests drive:
// they register a builder per level name, start a level, feed touches and run frames.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		// Guards what the loop walks; the frame holds it, so the game's timer threads wait for it.
		public static readonly object sync = new object();

		public static TextWriter Output = TextWriter.Synchronized(Console.Out);

		static readonly Dictionary<string, Action> sBuilders = new Dictionary<string, Action>();
		static readonly List<GameObject> sRoots = new List<GameObject>();
		static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> sDestroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Scheduled> sScheduled = new List<Scheduled>();
		static readonly Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();
		static readonly Stopwatch sClock = new Stopwatch();
		static bool sBuilding;
		static string sPendingLevel;
		static float sLastFrame;

		public const float FrameTime = 1f / 30f;

		public static string loadedLevel { get; private set; }

		class Scheduled
		{
			public float due;
			public MonoBehaviour target;
			public string method;
			public Action action;
		}

		public static void AddLevel(string name, Action builder) { sBuilders[name] = builder; }

		// A fresh start of the player: everything goes, the clock restarts, PlayerPrefs are read
		// again from their file, and the level is built.
		public static void Start(string level)
		{
			lock (sync)
			{
				foreach (GameObject go in sRoots.ToArray()) DestroyNow(go);
				sRoots.Clear();
				sBehaviours.Clear();
				sDestroys.Clear();
				sScheduled.Clear();
				sPendingLevel = null;
				sClock.Restart();
				sLastFrame = 0;
				Time.time = 0;
				Time.deltaTime = 0;
				Input.Reset();
				GUI.Reset();
				PlayerPrefs.Reload();
				OctopusWrapper.Reset();
				DoLoad(level);
			}
		}

		// Runs frames for the given seconds of real time, about 30 a second.
		public static void Run(float seconds)
		{
			float end = Now() + seconds;
			do
			{
				Frame();
				float wait = sLastFrame + FrameTime - Now();
				if (wait > 0) System.Threading.Thread.Sleep((int)(wait * 1000));
			} while (Now() < end);
		}

		public static void Frame()
		{
			lock (sync)
			{
				float now = Now();
				Time.deltaTime = now - sLastFrame;
				Time.time = now;
				sLastFrame = now;
				Input.BeginFrame();

				foreach (MonoBehaviour b in sBehaviours.ToArray())
				{
					if (!b.started && IsLive(b))
					{
						b.started = true;
						Call(b, "Start");
					}
				}
				foreach (MonoBehaviour b in sBehaviours.ToArray())
				{
					if (b.started && IsLive(b)) Call(b, "Update");
				}
				foreach (Scheduled s in sScheduled.ToArray())
				{
					if (s.due > Time.time) continue;
					sScheduled.Remove(s);
					if (s.action != null) s.action();
					else if (!s.target.destroyed) Call(s.target, s.method);
				}
				GUI.BeginFrame();
				// OnGUI runs once per frame here, while Unity calls it once per GUI event, for
				// layout, repaint and input, so several times a frame.
				foreach (MonoBehaviour b in sBehaviours.ToArray())
				{
					if (b.started && IsLive(b) && FindMethod(b.GetType(), "OnGUI") != null)
					{
						GUI.BeginOnGUI();
						Call(b, "OnGUI");
					}
				}
				GUI.EndFrame();
				DoDestroys();
				Input.EndFrame();
				if (sPendingLevel != null)
				{
					string level = sPendingLevel;
					sPendingLevel = null;
					DoLoad(level);
				}
			}
		}

		static float Now() { return (float)sClock.Elapsed.TotalSeconds; }

		internal static void LoadLevel(string name) { sPendingLevel = name; }

		static void DoLoad(string name)
		{
			if (!sBuilders.ContainsKey(name)) throw new ArgumentException("no level named " + name);
			Output.WriteLine("level: " + name);
			foreach (GameObject go in sRoots.ToArray())
			{
				if (!go.keepOnLoad) DestroyNow(go);
			}
			loadedLevel = name;
			sBuilding = true;
			try { sBuilders[name](); }
			finally { sBuilding = false; }
			WakeAll();
			DoDestroys();
		}

		static bool IsLive(MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		static void WakeAll()
		{
			if (sBuilding) return;
			foreach (MonoBehaviour b in sBehaviours.ToArray())
			{
				if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
			}
		}

		internal static void Wake() { lock (sync) WakeAll(); }

		internal static void Register(MonoBehaviour b, bool wake)
		{
			lock (sync)
			{
				sBehaviours.Add(b);
				if (wake) WakeAll();
			}
		}

		internal static void RegisterTree(GameObject go)
		{
			lock (sync)
			{
				foreach (GameObject o in Walk(go, false))
				{
					foreach (Component c in o.components)
					{
						if (c is MonoBehaviour) sBehaviours.Add((MonoBehaviour)c);
					}
				}
				WakeAll();
			}
		}

		// Takes a tree out of the scene: it is neither found nor updated until instantiated.
		public static GameObject MakePrefab(GameObject go)
		{
			lock (sync)
			{
				go.isPrefab = true;
				sRoots.Remove(go);
				foreach (GameObject o in Walk(go, false))
				{
					foreach (Component c in o.components) sBehaviours.Remove(c as MonoBehaviour);
				}
			}
			return go;
		}

		internal static void AddRoot(GameObject go)
		{
			lock (sync) { if (!go.isPrefab && !sRoots.Contains(go)) sRoots.Add(go); }
		}

		internal static void RemoveRoot(GameObject go) { lock (sync) sRoots.Remove(go); }

		public static IEnumerable<GameObject> AllSceneObjects(bool activeOnly)
		{
			GameObject[] roots;
			lock (sync) roots = sRoots.ToArray();
			foreach (GameObject root in roots)
			{
				foreach (GameObject go in Walk(root, activeOnly)) yield return go;
			}
		}

		static IEnumerable<GameObject> Walk(GameObject go, bool activeOnly)
		{
			if (go.destroyed || (activeOnly && !go.activeSelf)) yield break;
			yield return go;
			foreach (Transform child in go.transform)
			{
				foreach (GameObject o in Walk(child.gameObject, activeOnly)) yield return o;
			}
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			lock (sync) sDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void DoDestroys()
		{
			foreach (KeyValuePair<Object, float> d in sDestroys.ToArray())
			{
				if (d.Value > Time.time) continue;
				sDestroys.Remove(d);
				DestroyNow(d.Key);
			}
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (go.transform.parent != null) go.transform.parent.DetachChild(go.transform);
				else sRoots.Remove(go);
				foreach (GameObject o in Walk(go, false).ToList())
				{
					o.destroyed = true;
					foreach (Component c in o.components)
					{
						c.destroyed = true;
						sBehaviours.Remove(c as MonoBehaviour);
					}
				}
			}
			else
			{
				Component c = (Component)obj;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				sBehaviours.Remove(c as MonoBehaviour);
			}
		}

		static List<GameObject> ToList(this IEnumerable<GameObject> e) { return new List<GameObject>(e); }

		internal static void ScheduleInvoke(MonoBehaviour target, string method, float time)
		{
			lock (sync) sScheduled.Add(new Scheduled { due = Time.time + time, target = target, method = method });
		}

		// Runs an action from the frame loop after the given seconds.
		internal static void Later(float seconds, Action action)
		{
			lock (sync) sScheduled.Add(new Scheduled { due = Now() + seconds, action = action });
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			lock (sMethods)
			{
				if (sMethods.TryGetValue(key, out found)) return found;
				for (Type t = type; t != null && found == null; t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == name) { found = m; break; }
					}
				}
				sMethods[key] = found;
			}
			return found;
		}

		static void Call(MonoBehaviour b, string method)
		{
			MethodInfo m = FindMethod(b.GetType(), method);
			if (m == null || m.GetParameters().Length != 0) return;
			try { m.Invoke(b, null); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed screen size stands in for the real window; Unity reports the actual resolution
		/// through read-only properties.
		/// </summary>
		public static int width = 2048;
		public static int height = 1536;
		/// <summary>
		/// Only stored; nothing here reads it to change any device sleep behaviour.
		/// </summary>
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public enum RuntimePlatform
	{
		OSXEditor,
		WindowsEditor,
		LinuxPlayer
	}

	public static class Application
	{
		/// <summary>
		/// Always reports LinuxPlayer, whatever machine the code runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		/// <summary>
		/// Only queues the name; the level is built after the current frame. A name with no builder
		/// throws there, where Unity logs an error instead.
		/// </summary>
		public static void LoadLevel(string name) { Player.LoadLevel(name); }
	}

	public static class Debug
	{
		/// <summary>
		/// A null message prints an empty line, whereas Unity logs "Null"; no stack trace or log
		/// file is written.
		/// </summary>
		public static void Log(object message) { Player.Output.WriteLine(message); }
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	// Touches come from the host, per frame: a touch fed for the next frame replaces the one with
	// its finger; one not fed again stays Stationary until it ends. The mouse mirrors the first.
	public static class Input
	{
		static readonly List<Touch> sTouches = new List<Touch>();
		static readonly List<Touch> sFed = new List<Touch>();

		public static int touchCount { get { return sTouches.Count; } }
		public static Touch GetTouch(int index) { return sTouches[index]; }

		/// <summary>
		/// The button number is ignored; every button reads the first touch, unlike Unity, which
		/// tracks buttons 0, 1 and 2 separately.
		/// </summary>
		public static bool GetMouseButtonDown(int button)
		{
			return sTouches.Count > 0 && sTouches[0].phase == TouchPhase.Began;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return sTouches.Count > 0 && sTouches[0].phase == TouchPhase.Ended;
		}

		public static void Feed(int fingerId, TouchPhase phase, float x, float y)
		{
			lock (Player.sync) sFed.Add(new Touch { fingerId = fingerId, phase = phase, position = new Vector2(x, y) });
		}

		internal static IEnumerable<Touch> touches { get { return sTouches; } }

		internal static void Reset() { sTouches.Clear(); sFed.Clear(); }

		internal static void BeginFrame()
		{
			foreach (Touch t in sFed)
			{
				int i = sTouches.FindIndex(o => o.fingerId == t.fingerId);
				if (i >= 0) sTouches[i] = t;
				else sTouches.Add(t);
			}
			sFed.Clear();
		}

		internal static void EndFrame()
		{
			sTouches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < sTouches.Count; i++)
			{
				Touch t = sTouches[i];
				t.phase = TouchPhase.Stationary;
				sTouches[i] = t;
			}
		}
	}

	// Kept in a text file, one "key<TAB>value" a line; the environment variable PLAYERPREFS_PATH
	// names it.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> sValues;

		public static string path
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
				if (!string.IsNullOrEmpty(p)) return p;
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "robot-game", "PlayerPrefs.txt");
			}
		}

		internal static void Reload() { sValues = null; }

		static Dictionary<string, string> Values
		{
			get
			{
				if (sValues == null)
				{
					sValues = new Dictionary<string, string>();
					if (File.Exists(path))
					{
						foreach (string line in File.ReadAllLines(path))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) sValues[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
					}
				}
				return sValues;
			}
		}

		public static string GetString(string key) { return GetString(key, ""); }

		public static string GetString(string key, string defaultValue)
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static int GetInt(string key, int defaultValue)
		{
			int i;
			return int.TryParse(GetString(key, null), out i) ? i : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			float f;
			return float.TryParse(GetString(key, null), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f) ? f : defaultValue;
		}

		/// <summary>
		/// Every set rewrites the whole file at once, while Unity writes to disk only on Save or
		/// when the application quits.
		/// </summary>
		public static void SetString(string key, string value) { Values[key] = value; Save(); }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static void SetFloat(string key, float value) { SetString(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Values) lines.Add(kv.Key + "\t" + kv.Value);
			File.WriteAllLines(path, lines);
		}
	}
}
