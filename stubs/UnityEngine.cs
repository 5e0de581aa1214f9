// Stand-in for the Unity engine: only what the game's scripts and the host example call.
// Engine.Step() runs one frame as the engine does: Start, Update, then the coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component {
		public Transform parent;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext()) Engine.coroutines.Add(routine);
		}

		internal void Call (string method) {
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(this, null);
		}

		internal bool isActiveAndEnabled { get { return enabled && gameObject.activeSelf; } }
	}

	public class GameObject : Object {
		static List<GameObject> all = new List<GameObject>();
		List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf { get; private set; }

		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public T AddComponent<T> () where T : Component { return (T) AddComponent(typeof(T)); }

		public Component AddComponent (Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			Component c = (Component) Activator.CreateInstance(type);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null) {
				Engine.behaviours.Add(b);
				// Awake runs here even on an inactive object, but Unity delays Awake until the
				// object is first active.
				b.Call("Awake");
				if (activeSelf) b.Call("OnEnable");
			}
			return c;
		}

		public T GetComponent<T> () { return components.OfType<T>().FirstOrDefault(); }

		Component GetComponent (Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public void SetActive (bool value) {
			if (activeSelf == value) return;
			activeSelf = value;
			// OnEnable and OnDisable go to every behaviour, enabled or not, but Unity calls them
			// only on enabled behaviours.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				b.Call(value ? "OnEnable" : "OnDisable");
		}

		public static GameObject Find (string name) { return all.LastOrDefault(g => g.activeSelf && g.name == name); }

		internal static void Clear () { all.Clear(); }
	}

	public static class Engine {
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<IEnumerator> coroutines = new List<IEnumerator>();

		/// <summary>One frame: Start once on new active behaviours, Update on the active ones, the coroutines' steps.</summary>
		public static void Step () {
			foreach (MonoBehaviour b in behaviours.Where(b => b.isActiveAndEnabled && !b.started).ToList()) {
				b.started = true;
				b.Call("Start");
			}
			foreach (MonoBehaviour b in behaviours.Where(b => b.isActiveAndEnabled).ToList()) b.Call("Update");
			foreach (IEnumerator c in coroutines.ToList())
				if (!c.MoveNext()) coroutines.Remove(c);
			// Time moves a fixed 0.02 s per frame whatever the real time, but Unity's Time.time
			// follows the real frame times.
			Time.time += Time.deltaTime;
		}

		/// <summary>Empties the scene, as loading a new one does.</summary>
		public static void Clear () {
			behaviours.Clear();
			coroutines.Clear();
			GameObject.Clear();
			Time.time = 0;
		}
	}

	public class WaitForEndOfFrame { }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class RequireComponent : Attribute {
		public Type type;
		public RequireComponent (Type type) { this.type = type; }
	}

	public enum RuntimePlatform { Android, IPhonePlayer, LinuxPlayer }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.Android;
	}

	public static class Time {
		public static float time, deltaTime = 0.02f;
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class AudioSource : Behaviour {
		public bool mute, isPlaying;
		public void Play () { isPlaying = true; }
		public void Pause () { isPlaying = false; }
		public void Stop () { isPlaying = false; }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range (int min, int max) { return random.Next(min, max); }
	}

	/// <summary>Saved beside the program by Save, and read back at the next start.</summary>
	public static class PlayerPrefs {
		static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, string> prefs = File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		public static int GetInt (string key, int defaultValue = 0) { return int.Parse(GetString(key, defaultValue.ToString())); }
		public static void SetInt (string key, int value) { prefs[key] = value.ToString(); }
		public static string GetString (string key, string defaultValue = "") {
			string value;
			return prefs.TryGetValue(key, out value) ? value : defaultValue;
		}
		public static void SetString (string key, string value) { prefs[key] = value; }
		/// <summary>
		/// Prefs reach the file only on Save, but Unity also writes them when the application
		/// quits.
		/// </summary>
		public static void Save () { File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value)); }
		public static void DeleteAll () { prefs.Clear(); }
	}
}
