/*
 * Stand-in for the Unity engine (not Unity): its object model. Objects, GameObjects with their
 * components, behaviours and transforms, under Unity's names. EngineStandIn.Host keeps them alive
 * and runs their messages frame by frame.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EngineStandIn;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objectName;
		// A component bears its GameObject's name.
		public string name {
			get { return this is Component c ? c.go.name : objectName; }
			set { if (this is Component c) c.go.name = value; else objectName = value; }
		}
		public HideFlags hideFlags { get; set; }

		// A destroyed object equals null and is false, as in Unity.
		public static bool operator ==(Object a, Object b) {
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object u ? this == u : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) {
			GameObject src = Owner(original);
			var map = new Dictionary<Object, Object>();
			GameObject copy = Clone(src, null, map);
			copy.name = src.name + "(Clone)";
			// References into the copied hierarchy point at the copies.
			foreach (Object c in map.Values.Where(v => v is MonoBehaviour)) {
				for (System.Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (f.GetValue(c) is Object v && map.TryGetValue(v, out Object to)) f.SetValue(c, to);
					}
				}
			}
			foreach (GameObject g in map.Values.OfType<GameObject>()) Host.Add(g);
			Host.Wake(copy);
			return map[original];
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Object o = Instantiate(original);
			Transform t = Owner(o).transform;
			t.position = position;
			t.rotation = rotation;
			return o;
		}

		static GameObject Owner(Object o) { return o as GameObject ?? ((Component)o).gameObject; }

		static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map) {
			var g = new GameObject(src.name, false) { tag = src.tag, active = src.active };
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.Attach(parent);
			foreach (Component c in src.comps.Where(c => !(c is Transform))) {
				// MemberwiseClone copies every field, private ones included, and the copy shares
				// lists and arrays with the original. Unity's Instantiate copies only serialized
				// fields and gives the copy its own lists and arrays.
				var k = (Component)c.MemberwiseClone();
				k.go = g;
				if (k is MonoBehaviour m) m.awake = m.started = false;
				g.comps.Add(k);
				map[c] = k;
			}
			foreach (Transform child in src.transform.children) Clone(child.gameObject, g.transform, map);
			return g;
		}

		public static void Destroy(Object o) { Host.destroys.Add(o); }
		public static void DestroyImmediate(Object o) { Host.DestroyNow(o); }
		public static void DontDestroyOnLoad(Object o) {
			Transform t = Owner(o).transform;
			while (t.parent != null) t = t.parent;
			t.gameObject.keep = true;
		}
		public static T FindObjectOfType<T>() where T : Object {
			return Host.Active().SelectMany(g => g.comps).OfType<T>().FirstOrDefault();
		}
		/// <summary>
		/// Gives the name alone, whereas Unity's ToString adds the type in brackets after it.
		/// </summary>
		public override string ToString() { return name; }
	}

	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Collider collider { get { return go.collider; } }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		bool on = true;
		public bool enabled {
			get { return on; }
			set {
				if (on == value) return;
				on = value;
				if (this is MonoBehaviour m && m.awake && go.activeInHierarchy) Host.Send(m, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awake, started;
		public void StartCoroutine(IEnumerator routine) { Host.StartCoroutine(this, routine); }
		public void StartCoroutine(string methodName) { StartCoroutine((IEnumerator)Host.Send(this, methodName)); }
		public void Invoke(string methodName, float time) { Host.invokes.Add((this, methodName, Time.time + time)); }
	}

	public class GameObject : Object {
		internal List<Component> comps = new List<Component>();
		internal bool active = true, keep, inWorld;
		/// <summary>
		/// Any string can be stored here, whereas Unity's tag setter throws for a tag that is not
		/// defined in the project.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool register) {
			this.name = name;
			transform = new Transform { go = this };
			comps.Add(transform);
			if (register) Host.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public void SetActive(bool value) {
			if (active == value) return;
			List<MonoBehaviour> was = Host.Live(this).ToList();
			active = value;
			List<MonoBehaviour> now = Host.Live(this).ToList();
			foreach (MonoBehaviour m in was.Except(now).Where(m => m.awake)) Host.Send(m, "OnDisable");
			foreach (MonoBehaviour m in now.Except(was).Where(m => m.awake)) Host.Send(m, "OnEnable");
			Host.Wake(this);
		}

		public T GetComponent<T>() where T : Component { return comps.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() where T : Component { return comps.OfType<T>().ToArray(); }
		public Component GetComponent(string type) { return comps.FirstOrDefault(c => c.GetType().Name == type); }
		public T AddComponent<T>() where T : Component, new() {
			var c = new T { go = this };
			comps.Add(c);
			Host.Wake(this);
			return c;
		}

		/// <summary>
		/// Matches the whole name only, whereas Unity's Find also accepts a slash-separated path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Host.Active().FirstOrDefault(g => g.name == name); }
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Host.Active().FirstOrDefault(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.Active().Where(g => g.tag == tag).ToArray(); }
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		Transform up_;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		internal void Attach(Transform p) {
			if (up_ != null) up_.children.Remove(this);
			up_ = p;
			if (p != null) p.children.Add(this);
		}

		// A child moves with its parent; a new parent keeps the world position.
		public Transform parent {
			get { return up_; }
			set { Vector3 p = position; Quaternion r = rotation; Attach(value); position = p; rotation = r; }
		}
		public Vector3 position {
			get { return up_ == null ? localPosition : up_.position + up_.rotation * localPosition; }
			set { localPosition = up_ == null ? value : Quaternion.Inverse(up_.rotation) * (value - up_.position); }
		}
		public Quaternion rotation {
			get { return up_ == null ? localRotation : up_.rotation * localRotation; }
			set { localRotation = up_ == null ? value : Quaternion.Inverse(up_.rotation) * value; }
		}
		public Vector3 up { get { return rotation * Vector3.up; } }
	}
}
