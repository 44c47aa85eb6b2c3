// A plain stand-in for the game engine, not the engine: objects, components and the scene's tree.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Base of what the engine owns; a destroyed object equals null and is false as a bool.
	/// </summary>
	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		internal virtual bool gone { get { return destroyed; } }

		static bool Dead (Object o) {
			return (object)o == null || o.gone;
		}

		public static bool operator == (Object a, Object b) {
			return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : (object)a == b;
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool (Object o) {
			return !Dead(o);
		}

		internal Object Clone () {
			return (Object)MemberwiseClone();
		}

		public static Object Instantiate (Object original) {
			return Instantiate(original, ((GameObject)original).transform.position, Quaternion.identity);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = ((GameObject)original).Copy(original.name + "(Clone)", position);
			Engine.Awaken();
			return copy;
		}

		/// <summary>
		/// Takes effect at the end of the frame, children with it.
		/// </summary>
		public static void Destroy (Object obj) {
			Engine.doomed.Add((GameObject)obj);
		}

		public static void DontDestroyOnLoad (Object target) {
			((GameObject)target).kept = true;
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		internal bool activeSelf = true;
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject () : this("New Game Object") {
		}

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (!Engine.building) {
				Engine.Awaken();
			}
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T> () where T : Component {
			return components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
		}

		/// <summary>
		/// Calls the method of that name on each of its scripts, as a UI button does.
		/// </summary>
		public void SendMessage (string methodName) {
			foreach (Component c in components.ToArray()) {
				Engine.Send(c, methodName);
			}
		}

		/// <summary>
		/// Finds active objects only, those kept across level loads included.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) {
			return Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
		}

		/// <summary>
		/// Copies this object, its children and its components with their field values into the
		/// scene; the children keep their offsets.
		/// </summary>
		internal GameObject Copy (string copyName, Vector3 position) {
			GameObject copy = new GameObject(copyName);
			copy.tag = tag;
			copy.layer = layer;
			copy.activeSelf = activeSelf;
			copy.transform.localScale = transform.localScale;
			copy.transform.position = position;
			foreach (Component c in components) {
				if (c != transform) {
					Component clone = (Component)c.Clone();
					clone.gameObject = copy;
					clone.awake = clone.started = false;
					copy.components.Add(clone);
				}
			}
			foreach (Transform child in transform.children) {
				Vector3 p = child.position;
				child.gameObject.Copy(child.name, new Vector3(position.x + p.x - transform.position.x, position.y + p.y - transform.position.y, p.z)).transform.parent = copy.transform;
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool awake;
		internal bool started;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal override bool gone { get { return destroyed || gameObject.destroyed; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
		public Collider2D collider2D { get { return gameObject.collider2D; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T> () where T : Component {
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	/// <summary>
	/// Keeps the world position; a child moves with its parent, and setting a parent keeps it
	/// where it is.
	/// </summary>
	public sealed class Transform : Component {
		Vector3 worldPosition;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position {
			get { return worldPosition; }
			set {
				foreach (Transform child in children) {
					Vector3 p = child.position;
					child.position = new Vector3(p.x + value.x - worldPosition.x, p.y + value.y - worldPosition.y, p.z + value.z - worldPosition.z);
				}
				worldPosition = value;
			}
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add(this);
				}
			}
		}

		public int childCount { get { return children.Count; } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		/// <summary>
		/// Runs to the first yield at once; the rest waits its turn in the frames and ends with
		/// the object.
		/// </summary>
		public void StartCoroutine (System.Collections.IEnumerator routine) {
			Engine.Resume(this, routine);
		}
	}
}
