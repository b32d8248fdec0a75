// Stand-in for the Unity engine (UnityEngine), which no registry serves: only the members the scripts call,
// and the frame loop (Engine.Frame) that the host drives. It is not Unity: it draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		/// <summary>
		/// Any index other than 0 or 1 reads z here; Unity throws for an index outside 0 to 2.
		/// </summary>
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
	}
	public struct Color { public float r, g, b, a; public static Color red => new Color { r = 1, a = 1 }; }
	public static class Mathf {
		public const float PI = (float)Math.PI;
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
	}
	public static class Debug {
		public static void Log(object o) => Console.WriteLine(o);
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { } // the editor's drawing
	}

	public class GameObject {
		internal readonly List<Component> parts = new List<Component>();
		bool active = true;
		public string name;
		public Transform transform;
		public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); Engine.scene.Add(this); }
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only the flag changes here; Unity also sends OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value) { active = value; }
		/// <summary>
		/// No Awake or OnEnable is sent here, unlike Unity's AddComponent.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; parts.Add(c); return c; }
		public T GetComponent<T>() where T : Component => parts.OfType<T>().FirstOrDefault();
		public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}
	public class Component {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}
	public class Transform : Component {
		internal Transform parent;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition, localEulerAngles, localScale = new Vector3(1, 1, 1);
		public Vector3 position { // rotation and scale are not applied
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}
		/// <summary>
		/// The old parent keeps the transform in its child list here; Unity moves it out.
		/// </summary>
		public void SetParent(Transform p) { parent = p; p.children.Add(this); }
		public Transform GetChild(int index) => children[index];
	}
	public class TextMesh : Component { public string text; }
	public class Animation : Component {
		public string clip;
		/// <summary>
		/// Records the clip name only; Unity blends between animations over time.
		/// </summary>
		public void CrossFade(string animation) { clip = animation; }
	}
	// A box of this size, centred on its transform.
	public class Collider : Component { public Vector3 size = new Vector3(1, 1, 1); }

	// One orthographic mapping: a world unit a pixel, the screen's centre at the camera, looking along +z.
	public class Camera : Component {
		/// <summary>
		/// Returns the first active camera in creation order, whatever its tag; Unity's Camera.main
		/// needs the MainCamera tag.
		/// </summary>
		public static Camera main => Engine.Live<Camera>().FirstOrDefault();
		public Ray ScreenPointToRay(Vector3 p) => new Ray(transform.position + new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, 0), Vector3.forward);
		public Vector3 WorldToScreenPoint(Vector3 p) => p - transform.position + new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
	}
	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}
	public struct RaycastHit {
		public Collider collider;
		public Transform transform => collider.transform;
	}
	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit);
		// The nearest active collider that the ray passes through.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) {
			// A ray that starts inside a box hits it here at distance 0; Unity's Raycast does not
			// detect such colliders.
			hit = default;
			float best = float.MaxValue;
			foreach (var c in Engine.Live<Collider>()) {
				float near = 0, far = best;
				for (int a = 0; a < 3; a++) {
					float lo = c.transform.position[a] - c.size[a] / 2, hi = lo + c.size[a], o = origin[a], d = direction[a];
					if (d == 0) { if (o < lo || o > hi) near = float.PositiveInfinity; continue; }
					near = Math.Max(near, Math.Min((lo - o) / d, (hi - o) / d));
					far = Math.Min(far, Math.Max((lo - o) / d, (hi - o) / d));
				}
				if (near <= far && near < best) { best = near; hit.collider = c; }
			}
			return hit.collider != null;
		}
	}

	public enum ScreenOrientation { Unknown, LandscapeLeft }
	public static class Screen {
		public static int width = 800, height = 480;
		public static ScreenOrientation orientation;
	}

	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch { public Vector3 position; public TouchPhase phase; }
	// The host sets what is held and touched; a touch is seen in the frames it is in the list.
	public static class Input {
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static readonly List<Touch> touches = new List<Touch>();
		public static bool mouseHeld;
		public static Vector3 mousePosition;
		internal static bool pressed;
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetMouseButtonDown(int button) => button == 0 && pressed;
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
	}

	public enum RuntimePlatform { WindowsEditor, Android }
	public static class Application {
		public static RuntimePlatform platform;
		public static string loadedLevelName;
		// Ends the current scene; the next scenes are not part of this project.
		public static void LoadLevel(string name) { Engine.scene.Clear(); Engine.routines.Clear(); loadedLevelName = name; }
	}

	// Kept in a key=value file in the working folder, so they last from run to run.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> values;
		static Dictionary<string, string> All => values ??= File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0].Trim(), p => p[1].Trim())
			: new Dictionary<string, string>();
		static string Get(string key) => All.TryGetValue(key, out var v) ? v : null;
		static void Set(string key, object value) {
			All[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
			// Writes the file on every set; Unity keeps changes in memory until PlayerPrefs.Save
			// or quitting.
			File.WriteAllLines(file, All.Select(p => p.Key + "=" + p.Value));
		}
		public static int GetInt(string key) => int.TryParse(Get(key), out var v) ? v : 0;
		public static float GetFloat(string key) => float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : 0;
		public static string GetString(string key) => Get(key) ?? "";
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);
		public static void DeleteAll() { All.Clear(); File.Delete(file); }
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class MonoBehaviour : Component {
		internal bool started;
		MethodInfo Method(string name) => GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		internal void Send(string message) => Method(message)?.Invoke(this, null);
		// Runs at once to its first yield, as Unity does.
		void Run(IEnumerator routine, string name) {
			var r = new Engine.Routine { owner = this, name = name, routine = routine };
			Engine.routines.Add(r);
			Engine.Step(r);
		}
		public void StartCoroutine(IEnumerator routine) => Run(routine, null);
		public void StartCoroutine(string name) => Run((IEnumerator)Method(name).Invoke(this, null), name);
		public void StopCoroutine(string name) => Engine.routines.RemoveAll(r => r.owner == this && r.name == name);
		public void Invoke(string name, float time) => StartCoroutine(After(name, time));
		IEnumerator After(string name, float time) { yield return new WaitForSeconds(time); Send(name); }
		public static void print(object message) => Console.WriteLine(message);
	}

	// The engine's own loop, which the host calls once a frame.
	public static class Engine {
		internal class Routine { public MonoBehaviour owner; public string name; public IEnumerator routine; public float due; }
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		static float time;
		static bool wasHeld;
		static GameObject pressedOn;
		internal static List<T> Live<T>() => scene.Where(g => g.activeInHierarchy).SelectMany(g => g.parts.OfType<T>()).ToList();
		internal static void Step(Routine r) {
			if (r.routine.MoveNext()) r.due = time + (r.routine.Current is WaitForSeconds w ? w.seconds : 0);
			else routines.Remove(r);
		}
		public static void Frame(float seconds) {
			Input.pressed = Input.mouseHeld && !wasHeld;
			wasHeld = Input.mouseHeld;
			if (Input.pressed) pressedOn = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out var hit) ? hit.collider.gameObject : null;
			foreach (var b in Live<MonoBehaviour>().Where(b => !b.started)) { b.started = true; b.Send("Start"); }
			foreach (var b in Live<MonoBehaviour>()) b.Send("Update");
			// OnMouseDrag comes after Update here; Unity sends mouse events before Update.
			if (Input.mouseHeld && pressedOn != null && pressedOn.activeInHierarchy)
				foreach (var b in pressedOn.parts.OfType<MonoBehaviour>()) b.Send("OnMouseDrag");
			time += seconds;
			foreach (var r in routines.ToList()) if (routines.Contains(r) && r.due <= time) Step(r);
		}
	}
}
