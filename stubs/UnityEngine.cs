// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SocialPlatforms): the engine
// objects the scripts call, with a plain frame loop and physics step in Engine; it renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v) {
			return new Vector3 (v.x, v.y, 0);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator / (Vector3 a, float d) {
			return new Vector3 (a.x / d, a.y / d, a.z / d);
		}
	}

	public struct Quaternion {
		public Vector3 eulerAngles;
	}

	public struct Bounds {
		public Vector3 min, max;
	}

	public struct Color {
		public float r, g, b, a;
		public static readonly Color red = new Color { r = 1, a = 1 };
	}

	public enum KeyCode { Escape }

	public class Object {
		public string name;

		public static GameObject Instantiate (GameObject original) {
			return Instantiate (original, original.transform.position, original.transform.rotation);
		}

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			// Only this object's components are copied, each as a shallow field copy, so children
			// are not duplicated, unlike Unity, which copies the whole hierarchy.
			GameObject copy = new GameObject (original.name) { tag = original.tag, layer = original.layer };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = original.transform.localScale;
			Engine.objects.Add (copy);
			foreach (Component c in original.components) {
				Component n = (Component)c.MemberwiseClone ();
				n.gameObject = copy;
				copy.components.Add (n);
			}
			Engine.Send (copy, "Awake");
			return copy;
		}

		/// <summary>
		/// Frame drops the object from Engine.objects once realtimeSinceStartup reaches this time,
		/// sending no OnDestroy, which Unity sends.
		/// </summary>
		public static void Destroy (GameObject obj, float t = 0) {
			Engine.destroys [obj] = Time.realtimeSinceStartup + t;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		private bool active = true;

		public GameObject (string name = "New Game Object") {
			this.name = name;
			transform = new Transform { gameObject = this };
		}

		internal bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only the flag changes; Unity would also send OnEnable or OnDisable.
		/// </summary>
		public void SetActive (bool value) {
			active = value;
		}

		/// <summary>
		/// Transform is not in components, so GetComponent&lt;Transform&gt;() gives null here,
		/// while Unity returns the transform.
		/// </summary>
		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// Awake is sent only if the object is already in Engine.objects, so components on prefabs
		/// built by Register never get it, unlike Unity, which calls Awake on a new component of an
		/// active object.
		/// </summary>
		public T AddComponent<T> () where T : Component, new () {
			T c = new T { gameObject = this };
			components.Add (c);
			if (Engine.objects.Contains (this)) {
				Engine.Send (c, "Awake");
			}
			return c;
		}

		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		/// <summary>
		/// The first step runs in the next Frame after Update rather than at once, and yielded
		/// values are ignored, so each step waits exactly one frame, unlike Unity's waits such as
		/// WaitForSeconds.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) {
			Engine.coroutines.Add (routine);
		}
	}

	public class Transform : Component {
		/// <summary>
		/// Setting parent directly keeps localPosition, so the world position shifts, unlike
		/// Unity's parent setter, which keeps the world position.
		/// </summary>
		internal Transform parent;
		public Vector3 localPosition, localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation;

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation.eulerAngles = value; }
		}

		public Transform FindChild (string name) {
			return Engine.objects.Where (o => o.transform.parent == this && o.name == name).Select (o => o.transform).FirstOrDefault ();
		}
	}

	public class Renderer : Component {
		internal Vector2 size;

		public Bounds bounds {
			get {
				Vector3 half = new Vector3 (size.x / 2, size.y / 2, 0);
				return new Bounds { min = transform.position - half, max = transform.position + half };
			}
		}
	}

	public class Collider2D : Component {
		/// <summary>
		/// Physics never reads isTrigger, so a trigger still pushes and gets OnCollisionEnter2D,
		/// where Unity would send OnTriggerEnter2D instead.
		/// </summary>
		public bool isTrigger;
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float mass = 1, gravityScale = 1;

		public void AddForce (Vector2 force) {
			velocity.x += force.x / mass * Time.deltaTime;
			velocity.y += force.y / mass * Time.deltaTime;
		}
	}

	public class Collision2D {
		public GameObject gameObject;
		public Collider2D collider;
		public Vector2 relativeVelocity;

		public Transform transform {
			get { return gameObject.transform; }
		}
	}

	public class Animator : Component {
		private Dictionary<string, int> values;

		public void SetInteger (string name, int value) {
			(values = values ?? new Dictionary<string, int> ()) [name] = value;
		}

		public int GetInteger (string name) {
			int value;
			return values != null && values.TryGetValue (name, out value) ? value : 0;
		}
	}

	public class Camera : Component {
		public static Camera main {
			get { return Engine.objects.Where (o => o.tag == "MainCamera" && o.activeInHierarchy).Select (o => o.GetComponent<Camera> ()).FirstOrDefault (); }
		}
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public float volume = 1;

		public void Play () {
			Console.WriteLine ("play: " + clip.name);
		}
	}

	public class AudioClip : Object {
	}

	public class AudioListener : Component {
	}

	public class TextAsset : Object {
		public string text;
	}

	public class Sprite : Object {
	}

	public static class Resources {
		internal static Dictionary<string, Object> registered = new Dictionary<string, Object> ();

		public static Object Load (string path) {
			return Load (path, typeof (Object));
		}

		public static T Load<T> (string path) where T : Object {
			return Load (path, typeof (T)) as T;
		}

		public static Object Load (string path, Type type) {
			Object found;
			if (registered.TryGetValue (path, out found)) {
				return found;
			}
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".txt");
			return type.IsAssignableFrom (typeof (TextAsset)) && File.Exists (file) ? new TextAsset { text = File.ReadAllText (file) } : null;
		}
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, int> values = new Dictionary<string, int> ();

		public static bool HasKey (string key) {
			return values.ContainsKey (key);
		}

		public static int GetInt (string key) {
			int value;
			return values.TryGetValue (key, out value) ? value : 0;
		}

		public static void SetInt (string key, int value) {
			values [key] = value;
		}
	}

	public static class Application {
		public static void LoadLevel (string name) {
			Engine.load = name;
		}

		public static void Quit () {
			Engine.quit = true;
		}
	}

	public static class Input {
		internal static KeyCode? key;
		internal static bool tap;

		public static bool anyKeyDown {
			get { return key != null || tap; }
		}

		public static bool GetKey (KeyCode k) {
			return key == k;
		}

		/// <summary>
		/// This is true on every frame the key is set, the same as GetKey, unlike Unity, where it
		/// is true only on the release frame.
		/// </summary>
		public static bool GetKeyUp (KeyCode k) {
			return key == k;
		}

		public static bool GetMouseButtonDown (int button) {
			return tap && button == 0;
		}
	}

	public static class Time {
		/// <summary>
		/// This is a fixed step, where Unity's deltaTime varies from frame to frame;
		/// realtimeSinceStartup moves only when Frame adds this step.
		/// </summary>
		public const float deltaTime = 0.02f;
		public static float realtimeSinceStartup;
	}

	public static class Debug {
		public static void Log (object message) {
			Console.Error.WriteLine (message);
		}
	}

	public static class Mathf {
		public static int RoundToInt (float f) {
			return (int)Math.Round (f);
		}

		public static float Ceil (float f) {
			return (float)Math.Ceiling (f);
		}
	}

	public static class Random {
		private static System.Random random = new System.Random ();

		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public static class Social {
		public static ISocialPlatform Active;

		public static ILocalUser localUser {
			get { return Active.localUser; }
		}

		public static void ReportScore (long score, string board, Action<bool> callback) {
			Active.ReportScore (score, board, callback);
		}

		public static void ReportProgress (string achievement, double progress, Action<bool> callback) {
			Active.ReportProgress (achievement, progress, callback);
		}
	}

	// The engine's loop: the scene's objects, its frame and the physics step of DESIGN.md.
	static class Engine {
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		internal static List<IEnumerator> coroutines = new List<IEnumerator> ();
		internal static Dictionary<GameObject, float> destroys = new Dictionary<GameObject, float> ();
		internal static string load;
		internal static bool quit;
		internal static Action input;
		private static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)> ();

		internal static void Start (string scene) {
			PlayerPrefs.values.Clear ();
			Time.realtimeSinceStartup = 0;
			quit = false;
			Load (scene);
		}

		static void Load (string scene) {
			objects.Clear ();
			coroutines.Clear ();
			destroys.Clear ();
			touching.Clear ();
			load = null;
			Console.WriteLine ("scene: " + scene);
			scenes [scene] ();
		}

		internal static void Send (Component c, string method, params object[] args) {
			MethodInfo m = c.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			// Unity also calls a message method declared without its parameter, such as
			// OnCollisionEnter2D(); here the count must match or nothing is called.
			if (m == null || m.GetParameters ().Length != args.Length) {
				return;
			}
			try {
				m.Invoke (c, args);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine (e.InnerException);
			}
		}

		internal static void Send (GameObject o, string method, params object[] args) {
			foreach (Component c in o.components.ToArray ()) {
				Send (c, method, args);
			}
		}

		static void Each (string method) {
			foreach (GameObject o in objects.ToArray ()) {
				if (o.activeInHierarchy) {
					Send (o, method);
				}
			}
		}

		internal static void Frame () {
			MonoBehaviour b;
			while ((b = objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).OfType<MonoBehaviour> ().FirstOrDefault (x => !x.started)) != null) {
				b.started = true;
				Send (b, "Start");
			}
			Each ("FixedUpdate");
			Physics ();
			if (input != null) {
				input ();
				input = null;
			}
			Each ("Update");
			foreach (IEnumerator routine in coroutines.ToArray ()) {
				if (!routine.MoveNext ()) {
					coroutines.Remove (routine);
				}
			}
			Each ("LateUpdate");
			foreach (GameObject o in destroys.Where (d => d.Value <= Time.realtimeSinceStartup).Select (d => d.Key).ToList ()) {
				objects.Remove (o);
				destroys.Remove (o);
			}
			Time.realtimeSinceStartup += Time.deltaTime;
			Input.key = null;
			Input.tap = false;
			if (load != null) {
				Load (load);
			}
		}

		// Bodies fall and move, are pushed out of solids to a rest gap of 0.015, and a pair that comes
		// within 0.02 on both axes gets OnCollisionEnter2D on both objects.
		static void Physics () {
			List<GameObject> solids = objects.Where (o => o.activeInHierarchy && o.GetComponent<Collider2D> () != null && o.GetComponent<Renderer> () != null).ToList ();
			HashSet<(GameObject, GameObject)> now = new HashSet<(GameObject, GameObject)> ();
			List<(GameObject, GameObject, Vector2)> hits = new List<(GameObject, GameObject, Vector2)> ();
			foreach (GameObject a in solids) {
				Rigidbody2D body = a.GetComponent<Rigidbody2D> ();
				if (body == null) {
					continue;
				}
				body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
				a.transform.position += new Vector3 (body.velocity.x * Time.deltaTime, body.velocity.y * Time.deltaTime, 0);
				Vector2 before = body.velocity;
				foreach (GameObject o in solids) {
					Bounds m = a.GetComponent<Renderer> ().bounds, n = o.GetComponent<Renderer> ().bounds;
					float gx = Math.Max (n.min.x - m.max.x, m.min.x - n.max.x), gy = Math.Max (n.min.y - m.max.y, m.min.y - n.max.y);
					if (o == a || gx >= 0.02f || gy >= 0.02f) {
						continue;
					}
					Rigidbody2D other = o.GetComponent<Rigidbody2D> ();
					Vector2 v = other == null ? before : new Vector2 (before.x - other.velocity.x, before.y - other.velocity.y);
					(GameObject, GameObject) pair = a.GetHashCode () < o.GetHashCode () ? (a, o) : (o, a);
					if (now.Add (pair) && !touching.Contains (pair)) {
						hits.Add ((a, o, v));
					}
					if (gx < 0.015f && gy < 0.015f) {
						Vector3 p = a.transform.position;
						if (gx > gy) {
							p.x += (p.x < o.transform.position.x ? -1 : 1) * (0.015f - gx);
							body.velocity.x = 0;
						} else {
							p.y += (p.y < o.transform.position.y ? -1 : 1) * (0.015f - gy);
							body.velocity.y = 0;
						}
						a.transform.position = p;
					}
				}
			}
			touching = now;
			foreach ((GameObject a, GameObject o, Vector2 v) in hits) {
				Send (a, "OnCollisionEnter2D", new Collision2D { gameObject = o, collider = o.GetComponent<Collider2D> (), relativeVelocity = v });
				Send (o, "OnCollisionEnter2D", new Collision2D { gameObject = a, collider = a.GetComponent<Collider2D> (), relativeVelocity = new Vector2 (-v.x, -v.y) });
			}
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
		public Color color;
	}

	public class Image : Component {
		public Sprite sprite;
	}
}

namespace UnityEngine.SocialPlatforms {

	public interface ILocalUser {
		void Authenticate (Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportScore (long score, string board, Action<bool> callback);
		void ReportProgress (string achievement, double progress, Action<bool> callback);
	}
}
