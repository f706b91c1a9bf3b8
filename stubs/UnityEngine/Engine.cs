// Stand-in for the Unity engine (not Unity's code): the frame loop, scene loading, coroutines,
// time, input, saved preferences and the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>What the engine does each frame; the host registers how to build each scene by name.</summary>
	public static class Engine {
		internal class Routine { public MonoBehaviour owner; public IEnumerator it; public float wait; public int since; public bool done; }

		internal static List<GameObject> objects = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		static Dictionary<Object, float> doomed = new Dictionary<Object, float>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		static int frame;
		internal static string pending;
		public static bool quit;

		public static IEnumerable<GameObject> Objects { get { return objects; } }
		public static void Register(string scene, Action build) { scenes[scene] = build; }

		public static void Load(string scene) {
			if (!scenes.ContainsKey(scene)) { Debug.Log("Scene '" + scene + "' couldn't be loaded"); return; }
			foreach (GameObject o in objects.ToArray()) Kill(o);
			routines.Clear();
			doomed.Clear();
			touching.Clear();
			Application.loadedLevelName = scene;
			Debug.Log("Loaded level " + scene);
			scenes[scene]();
			Wake();
		}

		/// <summary>Awake, then Start, once each, for the scripts whose objects are active in the hierarchy.</summary>
		static void Wake() {
			foreach (MonoBehaviour s in Scripts()) if (!s.awoken && Live(s)) { s.awoken = true; Call(s, "Awake"); Call(s, "OnEnable"); }
			foreach (MonoBehaviour s in Scripts()) if (!s.started && Live(s) && s.enabled) { s.started = true; Call(s, "Start"); }
		}

		/// <summary>One frame of dt seconds, with the key and touches held in it; true when it ended in a scene load.</summary>
		public static bool Frame(float dt, KeyCode key = KeyCode.None, params Touch[] touches) {
			frame++;
			Input.key = key;
			Input.touches = touches;
			Time.deltaTime = dt * Time.timeScale;
			Wake();
			foreach (MonoBehaviour s in Scripts()) if (s.started && Live(s) && s.enabled) Call(s, "Update");
			foreach (Routine r in routines.ToArray()) {
				if (r.done || r.since == frame) continue;
				if (!Live(r.owner)) r.done = true;
				else if ((r.wait -= Time.deltaTime) <= 0.0001f) Step(r);
			}
			routines.RemoveAll(r => r.done);
			foreach (Object o in doomed.Keys.ToArray()) {
				if ((doomed[o] -= Time.deltaTime) > 0.0001f) continue;
				doomed.Remove(o);
				Kill(o);
			}
			Triggers();
			foreach (NavMeshAgent a in Active<NavMeshAgent>()) if (a.enabled) a.Move(Time.deltaTime);
			Input.key = KeyCode.None;
			Input.touches = new Touch[0];
			if (pending == null) return false;
			string p = pending;
			pending = null;
			Load(p);
			return true;
		}

		internal static IEnumerable<T> Active<T>() {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
		}
		static IEnumerable<MonoBehaviour> Scripts() { return Active<MonoBehaviour>(); }
		static bool Live(MonoBehaviour s) { return s && s.gameObject.activeInHierarchy; }

		/// <summary>Calls a script's method by name, public or private, with the argument where it takes one.</summary>
		internal static void Call(MonoBehaviour s, string name, object arg = null) {
			var key = (s.GetType(), name, arg != null);
			if (!methods.TryGetValue(key, out MethodInfo m)) {
				var all = s.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(x => x.Name == name);
				methods[key] = m = all.FirstOrDefault(x => x.GetParameters().Length == (arg != null ? 1 : 0)) ?? all.FirstOrDefault(x => x.GetParameters().Length == 0);
			}
			if (m == null) return;
			Type p = m.GetParameters().Select(x => x.ParameterType).FirstOrDefault();
			try {
				m.Invoke(s, p == null ? null : new[] { p.IsInstanceOfType(arg) ? arg : Convert.ChangeType(arg, p) });
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException);
			}
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator it) {
			Routine r = new Routine { owner = owner, it = it };
			routines.Add(r);
			Step(r);
		}
		internal static void StopRoutines(Predicate<Routine> which) {
			foreach (Routine r in routines) if (which(r)) r.done = true;
		}
		static void Step(Routine r) {
			r.since = frame;
			if (!r.it.MoveNext()) r.done = true;
			else r.wait = r.it.Current is WaitForSeconds w ? w.seconds : 0;
		}

		/// <summary>
		/// Unity's Destroy with no delay removes the object at the end of the current frame. This
		/// stub removes it at once, so later code in the same frame no longer finds it.
		/// </summary>
		internal static void Destroy(Object o, float t) {
			if (t > 0) doomed[o] = t;
			else Kill(o);
		}
		static void Kill(Object o) {
			if (!o) return;
			o.destroyed = true;
			if (o is GameObject g) {
				objects.Remove(g);
				foreach (Component c in g.components) c.destroyed = true;
				foreach (Transform c in g.transform.children.ToArray()) Kill(c.gameObject);
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			} else if (o is Component c) {
				c.gameObject.components.Remove(c);
			}
		}

		/// <summary>Sends OnTriggerEnter to both objects when two colliders, one a trigger, come to overlap.</summary>
		static void Triggers() {
			Collider[] cs = Active<Collider>().Where(c => c.enabled).ToArray();
			for (int i = 0; i < cs.Length; i++) for (int j = i + 1; j < cs.Length; j++) {
				Collider a = cs[i], b = cs[j];
				if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject) continue;
				// The test here compares centres and radii, as for spheres. Unity's physics tests
				// each collider's real shape and also needs a Rigidbody on one side.
				if (Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius) touching.Remove((a, b));
				else if (touching.Add((a, b))) {
					a.SendMessage("OnTriggerEnter", b);
					b.SendMessage("OnTriggerEnter", a);
				}
			}
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum KeyCode { None, Escape }

	public struct Touch {
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	public static class Input {
		internal static KeyCode key;
		internal static Touch[] touches = new Touch[0];
		public static bool GetKeyDown(KeyCode k) { return k != KeyCode.None && k == key; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public static class Screen {
		/// <summary>
		/// This is a fixed value. In Unity, Screen.width is the current screen's width in pixels.
		/// </summary>
		public static int width = 1280;
	}

	public static class Application {
		public static string loadedLevelName;
		public static void LoadLevel(string name) { Engine.pending = name; }
		public static void OpenURL(string url) { Debug.Log("Open URL: " + url); }
		public static void Quit() { Debug.Log("Application.Quit"); Engine.quit = true; }
	}

	/// <summary>
	/// Saved preferences, kept from one run to the next in the file PlayerPrefs.txt in the working
	/// directory: one line a key, with its type and value, tab-separated. Missing keys give Unity's defaults.
	/// </summary>
	public static class PlayerPrefs {
		const string File = "PlayerPrefs.txt";
		static Dictionary<string, object> saved;
		static Dictionary<string, object> prefs {
			get {
				if (saved != null) return saved;
				saved = new Dictionary<string, object>();
				if (!System.IO.File.Exists(File)) return saved;
				foreach (string[] p in System.IO.File.ReadAllLines(File).Select(l => l.Split('\t', 3)).Where(p => p.Length == 3)) {
					CultureInfo c = CultureInfo.InvariantCulture;
					saved[p[0]] = p[1] == "int" ? int.Parse(p[2], c) : p[1] == "float" ? float.Parse(p[2], c) : (object)p[2];
				}
				return saved;
			}
		}
		/// <summary>
		/// Each change is written to the file at once. Unity keeps changes in memory and writes
		/// them on PlayerPrefs.Save or when the application quits.
		/// </summary>
		static void Save(string key, object value) {
			prefs[key] = value;
			System.IO.File.WriteAllLines(File, prefs.Select(p => p.Key + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}
		public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { Save(key, value); }
		public static void SetFloat(string key, float value) { Save(key, value); }
		public static void SetString(string key, string value) { Save(key, value); }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteAll() {
			prefs.Clear();
			System.IO.File.WriteAllText(File, "");
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		/// <summary>
		/// This does nothing here; in Unity it clears the developer console.
		/// </summary>
		public static void ClearDeveloperConsole() { }
	}

	public class HideInInspector : Attribute { }
	public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
	public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
}
