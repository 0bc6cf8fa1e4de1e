// Stands in for the Unity engine, which can't be had here: objects, components and the scene's
// hierarchy, with only the members that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// As in the engine, a destroyed object tests false and equals null.
		/// </summary>
		public static implicit operator bool(Object o) {
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			return (a || b) ? ReferenceEquals(a, b) : true;
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		/// <summary>
		/// An active copy of the object's own components, at the root of the scene.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			// Unlike Unity, children are not copied here. The copy is also active even when made
			// from an inactive prefab, whereas Unity's clone keeps the original's active state.
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.tag = original.tag;
			foreach(Component c in original.components.Where(c => !(c is Transform))) {
				copy.components.Add(c.CopyTo(copy));
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Unity removes a destroyed object only after the current frame's updates; here the object
		/// and its children are gone at once.
		/// </summary>
		public static void Destroy(GameObject obj, float t = 0) {
			if(t > 0) {
				Engine.Run(null, Engine.Later(t, () => Destroy(obj)), false);
			}
			else if(obj) {
				obj.transform.SetParent(null, false);
				foreach(Transform child in obj.transform.children.ToArray()) {
					Destroy(child.gameObject);
				}
				foreach(Component c in obj.components) {
					c.destroyed = true;
				}
				obj.destroyed = true;
				GameObject.all.Remove(obj);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		/// <summary>
		/// The object's own components and those of everything below it.
		/// </summary>
		public T[] GetComponentsInChildren<T>() {
			// Inactive objects are included here; Unity's GetComponentsInChildren leaves them out
			// unless asked.
			return gameObject.components.OfType<T>().Concat(transform.children.SelectMany(t => t.GetComponentsInChildren<T>())).ToArray();
		}

		public T GetComponentInParent<T>() where T : Component {
			for(Transform t = transform; t != null; t = t.parent) {
				T found = t.GetComponent<T>();
				if(found != null) {
					return found;
				}
			}
			return null;
		}

		internal Component CopyTo(GameObject owner) {
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) {
			Engine.Run(this, routine, false);
		}

		public void Invoke(string method, float time) {
			Engine.Run(this, Engine.Later(time, () => Engine.Call(this, method, null)), true);
		}

		public void CancelInvoke() {
			Engine.routines.RemoveAll(r => r.owner == this && r.invoke);
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			// Here Awake waits for the next Engine.Frame, whereas Unity calls it inside
			// AddComponent on an active object.
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public bool CompareTag(string tag) {
			return this.tag == tag;
		}

		public static GameObject Find(string name) {
			return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}

		public void SendMessage(string method, SendMessageOptions options) {
			SendMessage(method, null, options);
		}

		/// <summary>
		/// Calls the method of that name, public or not, on each of the object's components.
		/// </summary>
		public void SendMessage(string method, object value, SendMessageOptions options) {
			bool received = false;
			foreach(Component c in components.ToArray()) {
				received |= Engine.Call(c, method, value);
			}
			if(!received && options == SendMessageOptions.RequireReceiver) {
				Debug.Log("SendMessage " + method + " has no receiver!");
			}
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;
		internal List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }

		/// <summary>
		/// The world's position: the parent's plus the local one (rotation and scale are not applied).
		/// </summary>
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void SetParent(Transform newParent, bool worldPositionStays) {
			Vector3 world = position;
			if(parent != null) {
				parent.children.Remove(this);
			}
			parent = newParent;
			if(newParent != null) {
				newParent.children.Add(this);
			}
			if(worldPositionStays) {
				position = world;
			}
		}

		public void Translate(Vector3 translation) {
			localPosition += translation;
		}

		public Vector3 TransformPoint(Vector3 point) {
			// Rotation and scale are ignored, unlike Unity's TransformPoint.
			return position + point;
		}
	}
}
