// Stand-in for the Unity engine (not Unity's code): the object model of GameObjects, components,
// transforms and scripts, with only the members that the game's scripts and the host use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Inactive parents are searched too in this stub. Unity's GetComponentInParent skips inactive
	/// objects by default.
	/// </summary>
	public class Object {
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object tests false and equals null.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return (a || b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static void Destroy(Object o, float t = 0) {
			if (o) Engine.Destroy(o, t);
		}

		/// <summary>An active copy named "NAME(Clone)" with copies of the original's components.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// In this stub only a GameObject can be cloned, because a component original fails the
			// cast, and its child transforms are not copied. Unity clones a component's object and
			// the whole hierarchy below it.
			GameObject g = (GameObject)original, c = new GameObject(g.name + "(Clone)");
			c.tag = g.tag;
			c.layer = g.layer;
			c.transform.position = position;
			c.transform.rotation = rotation;
			foreach (Component k in g.components.Skip(1)) ((Component)k.MemberwiseClone()).Attach(c);
			return c;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		bool active = true;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }

		public T GetComponent<T>() {
			foreach (Component c in components) if (c is T t && c) return t;
			return default(T);
		}
		public T[] GetComponents<T>() { return components.Where(c => c).OfType<T>().ToArray(); }
		public T GetComponentInParent<T>() {
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.Attach(this);
			return c;
		}
		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool awoken, started;

		internal void Attach(GameObject g) {
			gameObject = g;
			name = g.name;
			awoken = started = false;
			g.components.Add(this);
		}
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
		/// <summary>Calls the method of that name on each script of the object, with the argument where it takes one.</summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (MonoBehaviour s in gameObject.components.OfType<MonoBehaviour>().ToArray()) Engine.Call(s, methodName, value);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine) { Engine.StartRoutine(this, routine); }
		public void StopCoroutine(IEnumerator routine) { Engine.StopRoutines(r => r.it == routine); }
		public void StopAllCoroutines() { Engine.StopRoutines(r => r.owner == this); }
	}

	public class Transform : Component {
		Vector3 localPosition, localEuler;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : parentTransform.rotation.Undo(value - parentTransform.position); }
		}
		public Quaternion rotation {
			// In this stub a world rotation adds the parent's Euler angles to the local ones. This
			// matches Unity's quaternion composition only when both rotations turn about one axis,
			// as with pure yaw.
			get { return new Quaternion(parentTransform == null ? localEuler : parentTransform.rotation.eulerAngles + localEuler); }
			set { localEuler = value.eulerAngles - (parentTransform == null ? Vector3.zero : parentTransform.rotation.eulerAngles); }
		}
		public Vector3 localEulerAngles { get { return localEuler; } set { localEuler = value; } }
		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

		/// <summary>Setting it keeps the world position and rotation; the child follows its parent after that.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}
		public Transform GetChild(int index) { return children[index]; }
		public void DetachChildren() { foreach (Transform c in children.ToArray()) c.parent = null; }
		public void Rotate(Vector3 eulers) { localEuler += eulers; }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 point) {
			Vector3 d = point - position;
			rotation = Quaternion.Euler(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg, MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
		}
	}
}
