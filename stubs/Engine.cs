// Stand-in for the Unity engine (not the engine): objects, components, messages, coroutines and the
// frame loop, just what the scripts in src/ call. Host is the engine's own side, for example/ and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		public static void Destroy(Object o) { if (o) Host.toDestroy.Add(o); }

		/// <summary>
		/// Casts to GameObject and ignores rotation; Unity's Instantiate also accepts a component,
		/// cloning its GameObject and returning the matching component, and it applies the
		/// rotation.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = ((GameObject)original).Copy();
			copy.transform.position = position;
			Host.Awaken();
			return copy;
		}

		internal Object Clone() { return (Object)MemberwiseClone(); }
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active = true, prefab;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			// Every object gets a RectTransform here, whereas Unity gives a plain Transform to an
			// object made with new GameObject.
			transform = new RectTransform();
			Attach(transform);
			Host.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent ? transform.parent.gameObject.activeInHierarchy : !prefab); } }

		public void SetActive(bool value) { active = value; if (value) Host.Awaken(); }

		/// <summary>
		/// Matches the whole name only; Unity's GameObject.Find also reads a name containing '/' as
		/// a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }

		public T AddComponent<T>() where T : Component, new() { T c = new T(); Attach(c); Host.Awaken(); return c; }
		internal void Attach(Component c) { c.gameObject = this; components.Add(c); }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			return components.OfType<T>().Where(c => includeInactive || activeInHierarchy)
				.Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
		}

		/// <summary>
		/// A component without the method is skipped silently, because Host.Invoke returns null;
		/// with its default options, Unity's SendMessage logs an error when no component receives
		/// the message.
		/// </summary>
		public void SendMessage(string method, object arg) {
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) Host.Invoke(b, method, arg);
		}

		internal GameObject Copy() {
			GameObject g = new GameObject(name) { tag = tag, active = active };
			foreach (Component c in components.Where(c => !(c is Transform))) {
				Component k = (Component)c.Clone();
				if (k is MonoBehaviour m) m.awoken = m.started = false;
				g.Attach(k);
			}
			g.transform.position = transform.position;
			foreach (Transform t in transform.children) t.gameObject.Copy().transform.SetParent(g.transform, false);
			return g;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		/// <summary>
		/// Read-only here, while Unity's Component.tag can also be set.
		/// </summary>
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class Transform : Component {
		public Vector3 position;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent { get { return parentTransform; } }

		/// <summary>
		/// worldPositionStays is ignored, and position is a single field unrelated to the parent,
		/// so a child never moves with its parent; in Unity, position is in world space and follows
		/// the parent.
		/// </summary>
		public void SetParent(Transform p, bool worldPositionStays) {
			if (parentTransform) parentTransform.children.Remove(this);
			parentTransform = p;
			if (p) p.children.Add(this);
		}

		public Transform GetChild(int index) { return children[index]; }
		public int childCount { get { return children.Count; } }
		public void Translate(Vector3 v) { position = position + v; }
	}

	public class RectTransform : Transform {}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine { routine = routine, owner = this };
			Host.coroutines.Add(c);
			Host.Step(c);
			return c;
		}

		public Coroutine StartCoroutine(string method) { return StartCoroutine((IEnumerator)Host.Invoke(this, method)); }

		public void StopAllCoroutines() { foreach (Coroutine c in Host.coroutines.Where(c => c.owner == this)) c.done = true; }
	}

	public class YieldInstruction {}
	public class WaitForEndOfFrame : YieldInstruction {}
	public class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class AsyncOperation : YieldInstruction {
		public bool isDone;
		public float progress;
	}
	public class Coroutine : YieldInstruction {
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done;
		internal object wait;
		internal float until;
		internal int steppedFrame;
	}

	/// <summary>
	/// The engine's side: scenes, the frame loop, input and the phone's Android handlers.
	/// </summary>
	public static class Host {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static bool building;
		internal static string pendingScene;
		internal static AsyncOperation pendingOperation;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		public static Dictionary<string, Func<object[], object>> Android = new Dictionary<string, Func<object[], object>>();
		public static int frame;
		public static bool quit;

		public static IEnumerable<GameObject> Objects { get { return objects.Where(g => !g.destroyed); } }

		public static void Reset() {
			Clear();
			toDestroy.Clear(); scenes.Clear(); Android.Clear();
			frame = 0; quit = false; pendingScene = null;
			Application.platform = RuntimePlatform.LinuxPlayer;
			PlayerPrefs.file = null;
			GUI.color = Color.white;
			ClearInput();
		}

		public static void Register(string scene, Action builder) { scenes[scene] = builder; }

		/// <summary>Clears the scene and builds the named one; Awake follows once all is built.</summary>
		public static void Load(string scene) {
			Clear();
			building = true;
			scenes[scene]();
			building = false;
			Awaken();
		}

		static void Clear() {
			foreach (Object o in objects.SelectMany(g => g.components).Concat<Object>(objects)) o.destroyed = true;
			objects.Clear();
			coroutines.Clear();
		}

		/// <summary>Marks a GameObject and its children as a prefab, kept out of the scene.</summary>
		public static GameObject Prefab(GameObject g) { g.prefab = true; return g; }

		public static void Touch(float x, float y, TouchPhase phase, float dx, float dy) {
			Input.touches = new[] { new Touch { position = new Vector2(x, y), phase = phase, deltaPosition = new Vector2(dx, dy) } };
		}
		public static void Key(KeyCode key) { Input.key = key; }
		public static void Click(float x, float y) { GUI.click = new Vector2(x, y); Input.mousePosition = new Vector2(x, y); }

		public static void Pause(bool paused) { foreach (MonoBehaviour b in Live()) Invoke(b, "OnApplicationPause", paused); }

		public static void Frame() {
			frame++;
			if (pendingOperation != null) { pendingOperation.isDone = true; pendingOperation.progress = 1; }
			foreach (MonoBehaviour b in Live()) if (!b.started && Runs(b)) { b.started = true; Invoke(b, "Start"); }
			foreach (MonoBehaviour b in Live()) if (b.started && Runs(b)) Invoke(b, "Update");
			Resume(false);
			GUI.drawn.Clear();
			foreach (MonoBehaviour b in Live()) if (b.started && Runs(b)) Invoke(b, "OnGUI");
			Resume(true);
			foreach (Object o in toDestroy) DestroyNow(o);
			toDestroy.Clear();
			ClearInput();
			if (pendingScene != null && pendingOperation.isDone) { string s = pendingScene; pendingScene = null; pendingOperation = null; Load(s); }
		}

		internal static void Awaken() {
			if (building) return;
			foreach (MonoBehaviour b in Live()) if (!b.awoken && b.gameObject.activeInHierarchy) { b.awoken = true; Invoke(b, "Awake"); }
		}

		internal static void Step(Coroutine c) {
			c.steppedFrame = frame;
			try {
				if (!c.routine.MoveNext()) { c.done = true; return; }
			} catch (Exception e) {
				Debug.Log(e);
				c.done = true;
				return;
			}
			c.wait = c.routine.Current;
			if (c.wait is WaitForSeconds w) c.until = Time.time + w.seconds;
		}

		/// <summary>Calls a method by name with arguments converted from text where needed.</summary>
		public static object Invoke(object target, string method, params object[] args) {
			string key = target.GetType() + "." + method + "/" + args.Length;
			if (!methods.TryGetValue(key, out MethodInfo m)) {
				for (Type t = target.GetType(); t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
				methods[key] = m;
			}
			if (m == null) return null;
			ParameterInfo[] p = m.GetParameters();
			for (int i = 0; i < args.Length; i++)
				if (args[i] is string s && p[i].ParameterType != typeof(string)) args[i] = Convert.ChangeType(s, p[i].ParameterType, CultureInfo.InvariantCulture);
			try {
				return m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException);
				return null;
			}
		}

		static MonoBehaviour[] Live() { return objects.Where(g => !g.destroyed).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray(); }

		static bool Runs(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

		static void Resume(bool endOfFrame) {
			foreach (Coroutine c in coroutines.ToArray()) {
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) c.done = true;
				if (!c.done && Ready(c, endOfFrame)) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static bool Ready(Coroutine c, bool endOfFrame) {
			if (c.wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || c.steppedFrame == frame) return false;
			if (c.wait is WaitForSeconds) return Time.time >= c.until - 0.0001f;
			if (c.wait is AsyncOperation a) return a.isDone;
			if (c.wait is Coroutine k) return k.done;
			return true;
		}

		static void DestroyNow(Object o) {
			o.destroyed = true;
			if (o is Component c) c.gameObject.components.Remove(c);
			if (!(o is GameObject g)) return;
			foreach (Component k in g.components) k.destroyed = true;
			foreach (Transform t in g.transform.children.ToArray()) DestroyNow(t.gameObject);
			g.transform.SetParent(null, false);
			objects.Remove(g);
		}

		static void ClearInput() {
			Input.touches = new Touch[0];
			Input.key = KeyCode.None;
			GUI.click = null;
		}
	}
}
