// Stand-in for the Unity engine (not rebuilt): only what src/ and the example call, and the frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		/// <summary>
		/// Only a null check here, while Unity's operator also gives false for a destroyed object.
		/// </summary>
		public static implicit operator bool(Object o) { return o != null; }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component {
		internal bool started;
		public void Invoke(string method, float delay) { Engine.invokes.Add((Engine.time + delay, this, method)); }
		public bool IsInvoking(string method) { return Engine.invokes.Any(i => i.target == this && i.method == method); }
		internal void Call(string method, params object[] args) {
			var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(this, args.Take(m.GetParameters().Length).ToArray());
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		List<Component> components = new List<Component>();
		public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); Engine.objects.Add(this); }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { activeSelf = value; }
		public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }
		/// <summary>
		/// In this stub a message that no behaviour handles is silently ignored, while Unity's
		/// SendMessage by default logs an error when there is no receiver.
		/// </summary>
		public void SendMessage(string method, object value) {
			if (activeInHierarchy) foreach (var m in behaviours.ToList()) m.Call(method, value);
		}
		internal IEnumerable<MonoBehaviour> behaviours { get { return components.OfType<MonoBehaviour>(); } }
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 position;
	}

	public class Collider : Component { }
	public class AudioSource : Component { }
	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public class AudioListener {
		public static float volume = 1;
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in this dictionary for the run, unlike Unity, which keeps PlayerPrefs
		/// on disk between runs.
		/// </summary>
		public static SortedDictionary<string, int> saved = new SortedDictionary<string, int>();
		public static int GetInt(string key, int defaultValue) { int v; return saved.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { saved[key] = value; }
	}

	public static class Application {
		public static int loadedLevel;
		public static string loadedLevelName;
		/// <summary>
		/// The index is only recorded, and Engine.Load rebuilds the same level whatever it is,
		/// unlike Unity, which loads the scene at that build index.
		/// </summary>
		public static void LoadLevel(int index) { loadedLevel = index; Engine.loading = true; }
	}

	public static class Time {
		public static float timeScale = 1;
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	// The frame loop: frames of 1/50 s of game time, scaled by Time.timeScale.
	public static class Engine {
		public static Action level;
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<(double due, MonoBehaviour target, string method)> invokes = new List<(double, MonoBehaviour, string)>();
		internal static double time;
		internal static bool loading;

		public static void Load() { objects.Clear(); invokes.Clear(); level(); }

		public static void Run(float seconds) {
			for (int n = (int)Math.Round(seconds * 50); n > 0; n--) {
				var active = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.behaviours).ToList();
				foreach (var m in active.Where(m => !m.started)) { m.started = true; m.Call("Start"); }
				foreach (var m in active) m.Call("Update");
				for (var i = Due(); i.target != null; i = Due()) { invokes.Remove(i); i.target.Call(i.method); }
				time += 0.02 * Time.timeScale;
				if (loading) { loading = false; Load(); }
			}
		}

		static (double due, MonoBehaviour target, string method) Due() {
			return invokes.Where(i => i.due <= time + 1e-6).OrderBy(i => i.due).FirstOrDefault();
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}
	public class Image : Component {
		public float fillAmount = 1;
	}
}

namespace UnityEngine.Purchasing { }
