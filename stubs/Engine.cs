// A stand-in for the Unity engine: objects, components and their lifecycle, as Unity runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		private string _name;
		public virtual string name { get { return _name; } set { _name = value; } }

		public static T Instantiate<T>(T original) where T : Object {
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = source.Clone(null, map);
			foreach (Object clone in map.Values) {
				if (!(clone is Component)) continue;
				// Only fields holding an Object directly are pointed at the clones; references
				// kept in arrays or lists still point into the source, whereas Unity remaps those
				// as well.
				foreach (FieldInfo f in Host.Fields(clone.GetType())) {
					Object value = f.GetValue(clone) as Object;
					if (value is not null && map.ContainsKey(value)) f.SetValue(clone, map[value]);
				}
			}
			copy.name = source.name + "(Clone)";
			if (Host.loading == null) Host.Wake(copy.Tree());
			return (T)map[original];
		}
		/// <summary>
		/// Destruction takes effect at once and OnDestroy is never sent, while Unity waits until
		/// the end of the frame and sends OnDestroy; a destroyed component also stays in its
		/// GameObject's list, where GetComponent still finds it.
		/// </summary>
		public static void Destroy(Object obj) {
			GameObject go = obj as GameObject;
			if (go is null) { obj.destroyed = true; return; }
			if (go.activeInHierarchy) go.ChangeActive(false);
			foreach (GameObject child in go.Tree()) {
				child.destroyed = true;
				foreach (Component c in child.components) c.destroyed = true;
				Host.objects.Remove(child);
			}
			go.transform.parent = null;
		}
		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.Root.gameObject.kept = true;
		}
		// Unity's null: a destroyed object equals null.
		public static bool operator ==(Object a, Object b) {
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : other is null && this == null; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		private bool active = true;
		public readonly Transform transform;
		public int layer;

		public GameObject() : this("GameObject") { }
		public GameObject(string name) {
			this.name = name;
			// Every GameObject gets a RectTransform here, where Unity gives a new GameObject a
			// plain Transform.
			transform = new RectTransform();
			transform.gameObject = this;
			components.Add(transform);
			Host.objects.Add(this);
			if (Host.loading != null) Host.loading.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (Host.loading == null && activeInHierarchy) c.Wake();
			return c;
		}
		public T GetComponent<T>() {
			foreach (Component c in components)
				if (c is T found) return found;
			return default(T);
		}

		public void SetActive(bool value) {
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) ChangeActive(value);
		}

		internal void ChangeActive(bool value) {
			foreach (GameObject go in Tree(true)) {
				foreach (Component c in go.components.ToArray()) {
					MonoBehaviour b = c as MonoBehaviour;
					if (b is null) continue;
					if (!value) {
						if (b.awoken && b.enabled) b.Send("OnDisable");
						Host.Stop(b);
					} else if (Host.loading == null) b.Wake();
				}
			}
		}

		internal List<GameObject> Tree(bool activeOnly = false) {
			var list = new List<GameObject> { this };
			for (int i = 0; i < list.Count; i++)
				foreach (Transform child in list[i].transform.children)
					if (!activeOnly || child.gameObject.active) list.Add(child.gameObject);
			return list;
		}

		internal GameObject Clone(Transform parent, Dictionary<Object, Object> map) {
			var copy = new GameObject(name);
			copy.active = active;
			copy.layer = layer;
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components) {
				if (c is Transform) continue;
				Component cc = c.Copy();
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in transform.children) child.gameObject.Clone(copy.transform, map);
			return copy;
		}
	}

	public class Component : Object {
		private GameObject _gameObject;
		public GameObject gameObject { get { return _gameObject; } internal set { _gameObject = value; } }
		public Transform transform { get { return _gameObject.transform; } }
		public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }

		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			var found = new List<T>();
			foreach (GameObject go in _gameObject.Tree())
				if (includeInactive || go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T t) found.Add(t);
			return found.ToArray();
		}

		internal virtual void Wake() { }
		/// <summary>
		/// Copies every field shallowly, so a clone shares arrays and lists with its source; Unity
		/// copies only serialized fields and duplicates their arrays and lists.
		/// </summary>
		internal virtual Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component {
		private bool _enabled = true;
		internal bool awoken;
		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				if (awoken && gameObject.activeInHierarchy) ((MonoBehaviour)this).Send(value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		internal override void Wake() {
			if (!awoken) {
				awoken = true;
				Send("Awake");
			}
			if (enabled && gameObject.activeInHierarchy) Send("OnEnable");
		}
		internal override Component Copy() {
			var copy = (MonoBehaviour)base.Copy();
			copy.awoken = copy.started = false;
			return copy;
		}

		internal void Send(string message) {
			MethodInfo m = Host.Method(GetType(), message);
			if (m != null) m.Invoke(this, null);
		}

		public Coroutine StartCoroutine(IEnumerator routine) {
			var co = new Coroutine { owner = this, routine = routine };
			Host.Step(co);
			return co;
		}

		public void Invoke(string methodName, float time) {
			Host.invokes.Add(new Host.Call { owner = this, method = Host.Method(GetType(), methodName), at = Time.time + time });
		}
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int frame;
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component {
		private Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get { return _parent; }
			set {
				if (_parent is not null) _parent.children.Remove(this);
				_parent = value;
				if (value is not null) value.children.Add(this);
			}
		}
		public Vector3 position {
			// Adds the parent's position only, ignoring its rotation and scale, which Unity
			// applies to the local position.
			get { return _parent is null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent is null ? value : value - _parent.position; }
		}
		internal Transform Root { get { return _parent is null ? this : _parent.Root; } }
		public override string ToString() { return name + " " + position; }
	}

	public class RectTransform : Transform {
		public Vector2 anchoredPosition {
			get { return localPosition; }
			// Reads and writes localPosition directly; in Unity anchoredPosition is measured from
			// the anchors, not from the parent's pivot.
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}
}

/// <summary>
/// The host program's part of the engine (not Unity API): it runs frames, loads scenes by their
/// registered builders and holds the input of the coming frame.
/// </summary>
public static class Host {
	internal class Call { public UnityEngine.MonoBehaviour owner; public MethodInfo method; public float at; }

	internal static readonly List<UnityEngine.GameObject> objects = new List<UnityEngine.GameObject>();
	internal static List<UnityEngine.GameObject> loading;
	internal static readonly List<UnityEngine.Coroutine> coroutines = new List<UnityEngine.Coroutine>();
	internal static readonly List<Call> invokes = new List<Call>();
	private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
	internal static string pendingScene;
	internal static string activeScene = "";
	private static int frame;

	public static readonly HashSet<UnityEngine.KeyCode> KeysDown = new HashSet<UnityEngine.KeyCode>();
	public static bool MouseDown;
	public static bool MouseHeld;
	public static UnityEngine.Vector3 MousePosition;
	public static UnityEngine.Touch[] Touches = new UnityEngine.Touch[0];

	/// <summary>Every live object, active or not.</summary>
	public static IEnumerable<UnityEngine.GameObject> Objects { get { return objects.ToArray(); } }

	public static void Register(string sceneName, Action builder) { builders[sceneName] = builder; }

	/// <summary>Destroys every object and forgets the time, the input and the saved prefs.</summary>
	public static void Reset() {
		foreach (var go in objects.ToArray()) if (go.transform.parent is null) UnityEngine.Object.Destroy(go);
		coroutines.Clear();
		invokes.Clear();
		pendingScene = null;
		activeScene = "";
		UnityEngine.Time.timeScale = 1;
		UnityEngine.Time.time = 0;
		UnityEngine.PlayerPrefs.DeleteAll();
		ClearInput();
	}

	/// <summary>Runs one frame of the given length in seconds.</summary>
	public static void Frame(float seconds = 1f / 60f) {
		frame++;
		if (pendingScene != null) LoadPending();
		UnityEngine.Time.deltaTime = seconds * UnityEngine.Time.timeScale;
		UnityEngine.Time.time += UnityEngine.Time.deltaTime;

		var live = new List<UnityEngine.MonoBehaviour>();
		foreach (var go in objects.ToArray())
			if (go.activeInHierarchy)
				foreach (var c in go.components.ToArray())
					if (c is UnityEngine.MonoBehaviour b && b.enabled && b.awoken) live.Add(b);
		foreach (var b in live)
			if (!b.started && Alive(b)) { b.started = true; b.Send("Start"); }
		foreach (var b in live) if (Alive(b)) b.Send("Update");

		foreach (var call in invokes.ToArray())
			if (call.at <= UnityEngine.Time.time) {
				invokes.Remove(call);
				if (!call.owner.destroyed) call.method.Invoke(call.owner, null);
			}
		foreach (var co in coroutines.ToArray()) {
			if (!coroutines.Contains(co) || co.frame == frame || co.resumeAt > UnityEngine.Time.time) continue;
			coroutines.Remove(co);
			Step(co);
		}
		foreach (var b in live) if (Alive(b)) b.Send("LateUpdate");
		ClearInput();
	}

	private static bool Alive(UnityEngine.MonoBehaviour b) {
		return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
	}

	private static void ClearInput() {
		KeysDown.Clear();
		MouseDown = MouseHeld = false;
		Touches = new UnityEngine.Touch[0];
	}

	private static void LoadPending() {
		string name = pendingScene;
		pendingScene = null;
		foreach (var go in objects.ToArray())
			if (go.transform.parent is null && !go.kept) UnityEngine.Object.Destroy(go);
		loading = new List<UnityEngine.GameObject>();
		builders[name]();
		activeScene = name;
		var built = loading;
		loading = null;
		Wake(built);
	}

	/// <summary>Awake and OnEnable for the components of the given objects that are active.</summary>
	internal static void Wake(IEnumerable<UnityEngine.GameObject> gameObjects) {
		foreach (var go in gameObjects)
			if (go.activeInHierarchy)
				foreach (var c in go.components.ToArray()) c.Wake();
	}

	internal static void Step(UnityEngine.Coroutine co) {
		if (!co.routine.MoveNext()) return;
		co.frame = frame;
		// Any yielded value other than WaitForSeconds resumes on the next frame, so yielding
		// another coroutine does not wait for it as Unity does.
		var wait = co.routine.Current as UnityEngine.WaitForSeconds;
		co.resumeAt = wait == null ? 0 : UnityEngine.Time.time + wait.seconds;
		coroutines.Add(co);
	}

	internal static void Stop(UnityEngine.MonoBehaviour owner) {
		coroutines.RemoveAll(co => co.owner == (object)owner);
	}

	internal static MethodInfo Method(Type type, string name) {
		for (Type t = type; t != null; t = t.BaseType) {
			MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (m != null) return m;
		}
		return null;
	}

	internal static IEnumerable<FieldInfo> Fields(Type type) {
		for (Type t = type; t != null && t != typeof(UnityEngine.Object); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				yield return f;
	}
}
