/*
 * Stand-in for the Unity engine (not Unity): the host's side of it, apart from Unity's names. The
 * host registers scenes and Resources, loads scenes, runs frames in Unity's order, sets the input,
 * and reads each frame's draws and the log. It also keeps the running game's state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace EngineStandIn {
	public class Draw {
		public string kind, text, style, texture;
		public Rect rect;
	}

	public static class Host {
		public static List<(string name, Action build)> Scenes = new List<(string, Action)>();
		public static Dictionary<string, Object> Resources = new Dictionary<string, Object>();
		public static List<Draw> Draws = new List<Draw>();
		public static List<Material> Blits = new List<Material>();
		public static List<string> Log = new List<string>();
		public static bool Quit, ImageEffects = true;
		public static int Level = -1;

		public static List<GameObject> World = new List<GameObject>();
		internal static List<GameObject> building;
		internal static List<Object> destroys = new List<Object>();
		internal static List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		static List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
		static int pendingLoad = -1;
		static AsyncOperation pendingOp;
		internal static List<Draw> drawing;
		internal static Vector2? click;
		internal static bool clickUsed;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static List<Touch> touches = new List<Touch>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static Dictionary<string, int> prefs = new Dictionary<string, int>();

		// Forgets the whole running game: objects, scenes, Resources, input, prefs, time.
		public static void Reset() {
			foreach (GameObject g in World.ToList()) DestroyNow(g);
			foreach (var list in new IList[] { Scenes, Draws, Blits, Log, World, destroys, invokes, routines, touches }) list.Clear();
			Resources.Clear(); keys.Clear(); axes.Clear(); prefs.Clear();
			Quit = false; ImageEffects = true; Level = pendingLoad = -1; click = null;
			Time.time = 0; Time.timeScale = 1; AudioListener.volume = 1; GUI.skin = null;
		}

		// Builds objects as assets (prefabs): they are not in the scene and get no messages.
		public static GameObject Prefab(Action build) {
			building = new List<GameObject>();
			build();
			GameObject root = building[0];
			building = null;
			return root;
		}

		public static Shader Shader(string name, bool supported) { return new Shader { name = name, isSupported = supported }; }

		public static void Click(float x, float y) { click = new Vector2(x, y); }
		public static void Key(KeyCode k) { keys.Add(k); }
		/// <summary>
		/// Each touch has tapCount 1 and lasts until Release clears them all. Unity counts repeated
		/// taps and ends each touch when the finger lifts.
		/// </summary>
		public static void Touch(float x, float y) { touches.Add(new Touch { position = new Vector2(x, y), tapCount = 1 }); }
		public static void Release() { touches.Clear(); }
		public static void Mouse(float dx, float dy) { axes["Mouse X"] = dx; axes["Mouse Y"] = dy; }

		// The contact that the physics would report, to both objects' started components.
		public static void Collide(GameObject a, GameObject b) {
			foreach (MonoBehaviour m in Live(a).Where(m => m.started).ToList()) Send(m, "OnCollisionEnter", new Collision(b));
			foreach (MonoBehaviour m in Live(b).Where(m => m.started).ToList()) Send(m, "OnCollisionEnter", new Collision(a));
		}

		// Calls a method by name on each of the object's components that has one, as a button or script
		// would; of overloads, one that takes no string goes first.
		public static void Send(GameObject g, string method, string arg) {
			foreach (Component c in g.comps.ToList()) {
				MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1))
					.OrderBy(x => x.GetParameters().Any(p => p.ParameterType == typeof(string))).FirstOrDefault();
				if (m == null) continue;
				Type p = m.GetParameters().FirstOrDefault()?.ParameterType;
				object a = p == null || arg == null ? null
					: p == typeof(GameObject) ? GameObject.Find(arg)
					: typeof(Component).IsAssignableFrom(p) ? GameObject.Find(arg).GetComponent(p.Name)
					: Convert.ChangeType(arg, p, System.Globalization.CultureInfo.InvariantCulture);
				Call(c, m, a);
			}
		}

		public static void Start() {
			Load(0);
		}

		/// <summary>
		/// Each frame runs FixedUpdate once and OnGUI once. In Unity, FixedUpdate may run zero or
		/// several times per frame, and OnGUI runs once per GUI event.
		/// </summary>
		public static void Frame() {
			Time.time += Time.deltaTime;
			Blits.Clear();
			// Pending Starts first: a component gets no other frame call before its Start.
			List<MonoBehaviour> fresh;
			while ((fresh = All().Where(m => Runs(m, false)).ToList()).Count > 0) {
				foreach (MonoBehaviour m in fresh.Where(m => Runs(m, false))) {
					m.started = true;
					if (Send(m, "Start") is IEnumerator e) StartCoroutine(m, e);
				}
			}
			Each("FixedUpdate");
			Each("Update");
			foreach (var i in invokes.Where(i => i.at <= Time.time).ToList()) {
				invokes.Remove(i);
				if (i.owner) Send(i.owner, i.method);
			}
			foreach (var r in routines.ToList()) {
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (!(r.routine.Current is AsyncOperation op) || op.isDone) Step(r.owner, r.routine);
			}
			Each("LateUpdate");
			var source = new RenderTexture { name = "source" };
			var destination = new RenderTexture { name = "destination" };
			foreach (MonoBehaviour m in All().Where(m => m.GetComponent<Camera>())) {
				if (Runs(m)) Send(m, "OnRenderImage", source, destination);
			}
			drawing = new List<Draw>();
			clickUsed = false;
			GUI.enabled = true; GUI.color = Color.white; GUI.depth = 0;
			foreach (MonoBehaviour m in All()) {
				GUI.skin = null;
				if (Runs(m)) Send(m, "OnGUI");
			}
			Draws = drawing;
			drawing = null;
			click = null; keys.Clear(); axes.Clear();
			foreach (Object o in destroys.ToList()) DestroyNow(o);
			destroys.Clear();
			if (pendingLoad >= 0) Load(pendingLoad);
		}

		internal static void LoadLater(int level, AsyncOperation op) { pendingLoad = level; pendingOp = op; }

		// All but DontDestroyOnLoad objects go, the scene is built and woken, OnLevelWasLoaded goes to all.
		static void Load(int level) {
			pendingLoad = -1;
			foreach (GameObject g in World.Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(g);
			building = new List<GameObject>();
			Scenes[level].build();
			List<GameObject> made = building;
			building = null;
			Level = level;
			foreach (GameObject g in made) Add(g);
			foreach (GameObject g in made.Where(g => g.transform.parent == null)) Wake(g);
			// An asynchronous load thus finishes at the end of the frame that asked for it, while
			// Unity's may take several frames.
			if (pendingOp != null) pendingOp.isDone = true;
			pendingOp = null;
			foreach (MonoBehaviour m in All().ToList()) Send(m, "OnLevelWasLoaded", level);
		}

		internal static void Add(GameObject g) {
			if (building != null) building.Add(g);
			else if (!g.inWorld) { g.inWorld = true; World.Add(g); }
		}

		// Awake (and OnEnable) for the object's components that are active and not yet awake.
		internal static void Wake(GameObject g) {
			if (!g.inWorld) return;
			foreach (MonoBehaviour m in Live(g).Where(m => !m.awake).ToList()) {
				m.awake = true;
				Send(m, "Awake");
				if (m.enabled) Send(m, "OnEnable");
			}
			foreach (Transform t in g.transform.children.ToList()) Wake(t.gameObject);
		}

		internal static IEnumerable<GameObject> Active() { return World.Where(g => !g.destroyed && g.activeInHierarchy); }
		static IEnumerable<MonoBehaviour> All() { return Active().SelectMany(g => g.comps).OfType<MonoBehaviour>().ToList(); }
		internal static IEnumerable<MonoBehaviour> Live(GameObject g) { return g.activeInHierarchy ? g.comps.OfType<MonoBehaviour>() : Enumerable.Empty<MonoBehaviour>(); }
		static bool Runs(MonoBehaviour m, bool started = true) { return !m.destroyed && m.enabled && m.go.activeInHierarchy && m.started == started; }

		static void Each(string message) {
			foreach (MonoBehaviour m in All()) {
				if (Runs(m)) Send(m, message);
			}
		}

		internal static void DestroyNow(Object o) {
			if (o.destroyed) return;
			if (o is GameObject g) {
				foreach (Transform t in g.transform.children.ToList()) DestroyNow(t.gameObject);
				foreach (Component c in g.comps.ToList()) DestroyNow(c);
				g.transform.Attach(null);
				World.Remove(g);
			}
			else if (o is Component c) {
				if (c is MonoBehaviour m && m.awake) {
					if (m.enabled && m.go.activeInHierarchy) Send(m, "OnDisable");
					Send(m, "OnDestroy");
				}
				c.go.comps.Remove(c);
			}
			o.destroyed = true;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			routines.Add((owner, routine));
			Step(owner, routine);
		}

		static void Step(MonoBehaviour owner, IEnumerator routine) {
			try {
				if (!routine.MoveNext()) routines.Remove((owner, routine));
			}
			catch (Exception e) {
				routines.Remove((owner, routine));
				Debug.Log("Exception in " + owner.GetType().Name + " coroutine: " + e.GetType().Name + ": " + e.Message);
			}
		}

		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// Message methods are found by name, private ones too, in the class or its bases.
		static MethodInfo Method(Type type, string name) {
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType) {
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name).OrderBy(m => m.GetParameters().Length).LastOrDefault();
			}
			return methods[(type, name)] = found;
		}

		// Sends a message, with as many of the arguments as the method takes; an exception is logged.
		internal static object Send(Component c, string message, params object[] args) {
			MethodInfo m = Method(c.GetType(), message);
			return m == null ? null : Call(c, m, args);
		}

		static object Call(Component c, MethodInfo m, params object[] args) {
			try {
				return m.Invoke(c, args.Take(m.GetParameters().Length).ToArray());
			}
			catch (TargetInvocationException e) {
				Debug.Log("Exception in " + c.GetType().Name + "." + m.Name + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
				return null;
			}
		}
	}
}
