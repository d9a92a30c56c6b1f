// Stand-in for the Unity engine, which is the host and is not rebuilt: only the members the scripts
// call, plus the engine's own part (objects, scene loads, and frames running Start, Update and Invoke).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI {
}

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public class Object {
		public string name;
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		readonly List<Transform> children = new List<Transform>();
		public Transform GetChild (int index) { return children[index]; }
		public void SetParent (Transform parent) { parent.children.Add(this); }
	}

	public class GameObject : Object {
		public string tag;
		public bool activeSelf = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject (string name, string tag = "Untagged") {
			this.name = name;
			this.tag = tag;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public void SetActive (bool value) { activeSelf = value; }
		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
		public T GetComponent<T> () { return components.OfType<T>().FirstOrDefault(); }
		public static GameObject FindGameObjectWithTag (string tag) {
			return Engine.objects.Find(o => o.tag == tag && o.activeSelf);
		}
	}

	public class MonoBehaviour : Component {
		/// <summary>
		/// Calls the named method after that many seconds of scaled game time.
		/// </summary>
		public void Invoke (string methodName, float time) {
			Engine.invokes.Add((Engine.time + time, this, methodName));
		}
		public static void print (object message) { Console.WriteLine(message); }
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt (string key, int defaultValue = 0) {
			return ints.TryGetValue(key, out int value) ? value : defaultValue;
		}
		public static void SetInt (string key, int value) { ints[key] = value; }
		public static void DeleteAll () { ints.Clear(); }
	}

	public static class AudioListener {
		public static bool pause;
	}

	public static class Time {
		public static float timeScale = 1;
	}

	public static class Application {
		public static int loadedLevel;
		/// <summary>
		/// The scene last asked for, by name or by build index.
		/// </summary>
		public static string loadedLevelName;

		public static void LoadLevel (int index) {
			loadedLevel = index;
			Load(index.ToString());
		}
		public static void LoadLevel (string name) { Load(name); }
		static void Load (string name) {
			// The old scene goes with its objects and waiting Invokes; the caller builds the new one.
			loadedLevelName = name;
			Engine.objects.Clear();
			Engine.invokes.Clear();
		}
	}

	/// <summary>
	/// The engine's own loop: each frame runs Start once, then Update, on the behaviours of active
	/// objects, then the Invokes that are due on scaled time.
	/// </summary>
	public static class Engine {
		public const float deltaTime = 0.02f;
		public static double time;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(double due, MonoBehaviour behaviour, string method)> invokes = new List<(double, MonoBehaviour, string)>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

		public static IEnumerable<GameObject> Active () { return objects.Where(o => o.activeSelf).ToList(); }

		public static void Frame () {
			time += deltaTime * Time.timeScale;
			var behaviours = Active().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (var behaviour in behaviours) {
				if (started.Add(behaviour)) {
					Call(behaviour, "Start");
				}
			}
			foreach (var behaviour in behaviours) {
				Call(behaviour, "Update");
			}
			foreach (var due in invokes.Where(i => i.due <= time).ToList()) {
				if (invokes.Remove(due)) {
					Call(due.behaviour, due.method);
				}
			}
		}

		/// <summary>
		/// Runs frames until that many seconds have passed.
		/// </summary>
		public static void Run (float seconds) {
			for (int i = 0; i < Math.Round(seconds / deltaTime); i++) {
				Frame();
			}
		}

		static void Call (MonoBehaviour behaviour, string method) {
			behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
		}
	}
}
