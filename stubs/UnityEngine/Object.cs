// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform), written from what the scripts call; not Unity's code. Host.cs runs the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		internal virtual bool alive { get { return !destroyed; } }

		/// <summary>
		/// A destroyed object equals null, as in Unity.
		/// </summary>
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || !a.alive, bNull = (object)b == null || !b.alive;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) {
			return Clone(original, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Clone(original, t => {
				t.position = position;
				t.rotation = rotation;
			});
		}

		/// <summary>
		/// Copies the whole hierarchy of the original's GameObject into the scene; fields that point
		/// into the copied hierarchy point at the copies. Returns the copy of what was passed.
		/// </summary>
		static Object Clone(Object original, Action<Transform> place) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			Transform copy = Copy(source.transform, null, map);
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (!(pair.Key is Component) || pair.Key is Transform) { continue; }
				for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType) {
					foreach (FieldInfo field in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
						object value = field.GetValue(pair.Key);
						Object mapped;
						if (value is Object && map.TryGetValue((Object)value, out mapped)) { value = mapped; }
						field.SetValue(pair.Value, value);
					}
				}
			}
			if (place != null) { place(copy); }
			Host.Wake(copy);
			return map[original];
		}

		static Transform Copy(Transform source, Transform parent, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(source.name);
			go.tag = source.gameObject.tag;
			go.active = source.gameObject.active;
			go.transform.parent = parent;
			go.transform.localPosition = source.localPosition;
			go.transform.localScale = source.localScale;
			go.transform.rotation = source.rotation;
			map[source.gameObject] = go;
			map[source] = go.transform;
			foreach (Component c in source.gameObject.components) {
				if (c is Transform) { continue; }
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = go;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.children) {
				Copy(child, go.transform, map);
			}
			return go.transform;
		}

		/// <summary>
		/// Takes the object out at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) {
			Host.destroyQueue.Add((GameObject)obj);
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal bool active = true;
		internal bool template;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Host.roots.Add(this);
		}

		public bool activeSelf { get { return active; } }

		internal bool activeInHierarchy {
			get { return active && ((object)transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// In the scene: not destroyed, and not part of a prefab template.
		/// </summary>
		internal bool inScene {
			get {
				Transform t = transform;
				while ((object)t.parent != null) { t = t.parent; }
				return !destroyed && !t.gameObject.template;
			}
		}

		public void SetActive(bool value) {
			if(active == value) { return; }
			active = value;
			if(value && activeInHierarchy && inScene) { Host.Wake(transform); }
		}

		public T GetComponent<T>() {
			T[] all = GetComponents<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponents<T>() {
			var list = new List<T>();
			foreach (Component c in components) {
				if (c is T) { list.Add((T)(object)c); }
			}
			return list.ToArray();
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour && activeInHierarchy && inScene) { Host.Wake((MonoBehaviour)(object)c); }
			return c;
		}

		/// <summary>
		/// An active object by name, or by a path such as "StartWay/EndPoint" from a root object.
		/// </summary>
		public static GameObject Find(string path) {
			int slash = path.IndexOf('/');
			foreach (Transform t in Host.Live<Transform>()) {
				if (slash < 0 && t.name == path) { return t.gameObject; }
				if (slash > 0 && (object)t.parent == null && t.name == path.Substring(0, slash)) {
					Transform child = t.FindChild(path.Substring(slash + 1));
					if (child) { return child.gameObject; }
				}
			}
			return null;
		}

		/// <summary>
		/// Calls the method on every script of this object, with the value where it takes one.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour) { Host.Call((MonoBehaviour)c, methodName, value); }
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		internal override bool alive { get { return !destroyed && (object)gameObject != null && !gameObject.destroyed; } }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {

		public void Invoke(string methodName, float time) {
			InvokeRepeating(methodName, time, 0);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Host.timers.Add(new Host.Timer { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke(string methodName) {
			Host.timers.RemoveAll(t => t.owner == this && t.method == methodName);
		}

		/// <summary>
		/// Runs the routine at once up to its first yield; the host resumes it after each frame's
		/// Update, or once a WaitForSeconds has passed in game time.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			StartRoutine(routine, null);
		}

		public void StartCoroutine(string methodName, object value = null) {
			StartRoutine((IEnumerator)Host.Call(this, methodName, value), methodName);
		}

		public void StopCoroutine(string methodName) {
			Host.routines.RemoveAll(r => r.owner == this && r.name == methodName);
		}

		void StartRoutine(IEnumerator routine, string methodName) {
			Host.Routine r = new Host.Routine { owner = this, name = methodName, body = routine, frame = Time.frame };
			Host.routines.Add(r);
			Host.Advance(r);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// World position is the parent's plus the local one; rotation and scale do not carry to children.
	/// </summary>
	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position {
			get { return (object)parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = (object)parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				if((object)parentTransform == null) { Host.roots.Remove(gameObject); }
				else { parentTransform.children.Remove(this); }
				parentTransform = value;
				if((object)value == null) { Host.roots.Add(gameObject); }
				else { value.children.Add(this); }
			}
		}

		public Vector3 right { get { return rotation.right; } }
		public Vector3 up { get { return rotation.up; } }
		public Vector3 forward { get { return rotation.forward; } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) {
			return children[index];
		}

		/// <summary>
		/// A descendant by a path of names such as "BtnMagnet/Background", active or not.
		/// </summary>
		public Transform FindChild(string path) {
			Transform t = this;
			foreach (string part in path.Split('/')) {
				t = t.children.Find(c => c.name == part);
				if ((object)t == null) { return null; }
			}
			return t;
		}

		/// <summary>
		/// Moves along this transform's own axes.
		/// </summary>
		public void Translate(Vector3 translation) {
			position += right * translation.x + up * translation.y + forward * translation.z;
		}

		/// <summary>
		/// Turns forward toward the point, keeping up as close to the world's up as it can.
		/// </summary>
		public void LookAt(Vector3 worldPosition) {
			Vector3 f = (worldPosition - position).normalized;
			Vector3 r = Vector3.Cross(Vector3.up, f).normalized;
			rotation = new Quaternion { forward = f, right = r, up = Vector3.Cross(f, r) };
		}
	}
}
