// Stand-in for the Unity player's own loop, for play/ and the tests: it registers scene builders by name,
// loads a scene, presses keys, and runs frames of 0.02 s in Unity's order with a small 2D physics step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {

	public static class Host {

		internal class Timer {
			public MonoBehaviour owner;
			public string method;
			public float due, repeat;
		}

		internal class Routine {
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public float resume;
			public int frame;
		}

		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Timer> timers = new List<Timer>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<GameObject> destroyQueue = new List<GameObject>();
		static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
		static HashSet<string> pressed = new HashSet<string>();
		static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
		internal static string level;

		public static bool QuitCalled;

		public static void Register(string scene, Action build) {
			scenes[scene] = build;
		}

		/// <summary>
		/// Destroys every object of the scene, then builds the named one.
		/// </summary>
		public static void Load(string scene) {
			foreach (GameObject root in roots.ToArray()) { Kill(root); }
			roots.Clear();
			timers.Clear();
			routines.Clear();
			touching.Clear();
			awoken.Clear();
			started.Clear();
			level = null;
			QuitCalled = false;
			scenes[scene]();
			Console.WriteLine("Scene " + scene);
		}

		/// <summary>
		/// Takes a new root object out of the scene as a template for Instantiate; it never updates.
		/// </summary>
		public static GameObject Prefab(GameObject root) {
			roots.Remove(root);
			root.template = true;
			return root;
		}

		/// <summary>
		/// The key ("up", "escape") goes down in the next frame.
		/// </summary>
		public static void Press(string key) {
			pressed.Add(key.ToLowerInvariant());
		}

		/// <summary>
		/// Sends the message to every script on an active object.
		/// </summary>
		public static void Broadcast(string methodName, object value) {
			foreach (MonoBehaviour b in Live<MonoBehaviour>()) { Call(b, methodName, value); }
		}

		public static void Run(float seconds) {
			for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0 && !QuitCalled; i--) { Step(); }
		}

		static void Step() {
			Time.frame++;
			Input.down = pressed;
			pressed = new HashSet<string>();
			foreach (MonoBehaviour b in Live<MonoBehaviour>()) {
				if (b.enabled && started.Add(b)) { Call(b, "Start"); }
			}
			Each("FixedUpdate");
			Physics();
			Each("Update");
			foreach (Routine r in routines.ToArray()) {
				if (!routines.Contains(r)) { continue; }
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); }
				else if (r.frame != Time.frame && r.resume <= Time.time + 0.001f) { Advance(r); }
			}
			foreach (Timer t in timers.ToArray()) {
				if (!timers.Contains(t) || t.due > Time.time + 0.001f) { continue; }
				if (t.repeat > 0 && t.owner) { t.due += t.repeat; }
				else { timers.Remove(t); }
				if (t.owner) { Call(t.owner, t.method, null); }
			}
			foreach (GameObject go in destroyQueue.ToArray()) {
				if (!go) { continue; }
				if ((object)go.transform.parent == null) { roots.Remove(go); }
				else { go.transform.parent.children.Remove(go.transform); }
				Kill(go);
			}
			destroyQueue.Clear();
			Input.down = new HashSet<string>();
			if (level != null) { Load(level); }
		}

		static void Each(string message) {
			foreach (MonoBehaviour b in Live<MonoBehaviour>()) {
				if (b.enabled && started.Contains(b)) { Call(b, message); }
			}
		}

		static void Kill(GameObject go) {
			go.destroyed = true;
			foreach (Transform child in go.transform.children) { Kill(child.gameObject); }
		}

		/// <summary>
		/// Resumes a coroutine; it waits a frame after null, or game time after a WaitForSeconds.
		/// </summary>
		internal static void Advance(Routine r) {
			if (!r.body.MoveNext()) {
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.resume = wait == null ? 0 : Time.time + wait.seconds;
		}

		/// <summary>
		/// Awake (once) and OnEnable for the scripts of a newly active object.
		/// </summary>
		internal static void Wake(Transform t) {
			var list = new List<MonoBehaviour>();
			Walk(t, list);
			foreach (MonoBehaviour b in list) { Wake(b); }
		}

		internal static void Wake(MonoBehaviour b) {
			if (awoken.Add(b)) { Call(b, "Awake"); }
			Call(b, "OnEnable");
		}

		/// <summary>
		/// The components of type T on active objects of the scene, in the order the objects were made.
		/// </summary>
		internal static List<T> Live<T>() {
			var list = new List<T>();
			foreach (GameObject root in roots.ToArray()) { Walk(root.transform, list); }
			return list;
		}

		static void Walk<T>(Transform t, List<T> list) {
			if (!t.gameObject.active) { return; }
			list.AddRange(t.gameObject.GetComponents<T>());
			foreach (Transform child in t.children.ToArray()) { Walk(child, list); }
		}

		/// <summary>
		/// Calls a script's method by name, private or public, as Unity sends its messages.
		/// </summary>
		internal static object Call(MonoBehaviour b, string name, object value = null) {
			MethodInfo m;
			if (!methods.TryGetValue((b.GetType(), name), out m)) {
				for (Type type = b.GetType(); m == null && type != typeof(MonoBehaviour); type = type.BaseType) {
					m = type.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				}
				methods[(b.GetType(), name)] = m;
			}
			if (m == null) { return null; }
			try {
				return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		static Rigidbody2D BodyOf(Component c) {
			for (Transform t = c.transform; (object)t != null; t = t.parent) {
				Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
				if ((object)body != null) { return body; }
			}
			return null;
		}

		static bool Overlap(BoxCollider2D a, BoxCollider2D b) {
			Vector2 aMin = a.min, aMax = a.max, bMin = b.min, bMax = b.max;
			return aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y;
		}

		/// <summary>
		/// Gravity and velocity move each body; its solid colliders are pushed out of other solid
		/// colliders, onto their top when they were above them before the step, else sideways. A trigger
		/// pair that starts to overlap, with a body on at least one side, gets OnTriggerEnter2D on both
		/// objects; it must part before it enters again.
		/// </summary>
		static void Physics() {
			float dt = Time.fixedDeltaTime;
			List<BoxCollider2D> colliders = Live<BoxCollider2D>();
			foreach (Rigidbody2D body in Live<Rigidbody2D>()) {
				Transform t = body.transform;
				Vector3 before = t.position;
				body.velocity += new Vector2(0, -9.81f) * body.gravityScale * dt;
				t.position = before + (Vector3)(body.velocity * dt);
				foreach (BoxCollider2D c in colliders) {
					if (c.isTrigger || BodyOf(c) != body) { continue; }
					foreach (BoxCollider2D o in colliders) {
						if (o.isTrigger || BodyOf(o) == body || !Overlap(c, o)) { continue; }
						if (c.min.y - (t.position.y - before.y) >= o.max.y - 0.01f) {
							t.position += new Vector3(0, o.max.y - c.min.y, 0);
							body.velocity = new Vector2(body.velocity.x, 0);
						}
						else {
							bool fromLeft = c.min.x + c.max.x < o.min.x + o.max.x;
							t.position += new Vector3(fromLeft ? o.min.x - c.max.x : o.max.x - c.min.x, 0, 0);
							body.velocity = new Vector2(0, body.velocity.y);
						}
					}
				}
			}
			var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					BoxCollider2D a = colliders[i], b = colliders[j];
					if ((!a.isTrigger && !b.isTrigger) || (object)BodyOf(a) == BodyOf(b) || !Overlap(a, b)) { continue; }
					if (!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) { continue; }
					now.Add((a, b));
					if (!touching.Contains((a, b))) {
						a.gameObject.SendMessage("OnTriggerEnter2D", b);
						b.gameObject.SendMessage("OnTriggerEnter2D", a);
					}
				}
			}
			touching = now;
		}
	}
}
