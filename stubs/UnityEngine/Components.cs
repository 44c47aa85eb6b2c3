// A plain stand-in for the game engine, not the engine: the components that the scripts use, with
// blank art, plain bodies and box colliders.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Renderer : Component {
		/// <summary>
		/// The placeholder art's size, before the object's scale.
		/// </summary>
		public Vector2 size = new Vector2(1, 1);
		public Material material = new Material();

		public Bounds bounds {
			get { return new Bounds(transform.position, new Vector3(size.x * Mathf.Abs(transform.localScale.x), size.y * Mathf.Abs(transform.localScale.y), 0)); }
		}
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class Material : Object {
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	/// <summary>
	/// Mass 1, no gravity: the physics step moves it by its velocity.
	/// </summary>
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
		public bool isKinematic;

		public void AddForce (Vector2 force) {
			velocity = new Vector2(velocity.x + force.x * Engine.step, velocity.y + force.y * Engine.step);
		}
	}

	/// <summary>
	/// Takes its object's renderer bounds, or 1 x 1 times the scale without a renderer.
	/// </summary>
	public class Collider2D : Behaviour {
		public bool isTrigger;

		internal Bounds bounds {
			get {
				Vector3 scale = transform.localScale;
				return renderer != null ? renderer.bounds : new Bounds(transform.position, new Vector3(Mathf.Abs(scale.x), Mathf.Abs(scale.y), 0));
			}
		}
	}

	public class BoxCollider2D : Collider2D {
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	public struct LayerMask {
		public int value;
	}

	public static class Physics2D {
		/// <summary>
		/// An active collider on a layer in the mask whose bounds come within radius of the point.
		/// </summary>
		public static Collider2D OverlapCircle (Vector2 point, float radius, LayerMask layerMask) {
			return Active().FirstOrDefault(c => {
				Bounds b = c.bounds;
				float dx = System.Math.Max(Mathf.Abs(point.x - b.center.x) - b.extents.x, 0);
				float dy = System.Math.Max(Mathf.Abs(point.y - b.center.y) - b.extents.y, 0);
				return (layerMask.value & 1 << c.gameObject.layer) != 0 && dx * dx + dy * dy <= radius * radius;
			});
		}

		internal static IEnumerable<Collider2D> Active () {
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled);
		}
	}

	public struct Bounds {
		public Vector3 center;
		public Vector3 size;

		public Bounds (Vector3 center, Vector3 size) {
			this.center = center;
			this.size = size;
		}

		public Vector3 extents { get { return new Vector3(size.x / 2, size.y / 2, size.z / 2); } }
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main {
			get {
				GameObject o = GameObject.FindGameObjectWithTag("MainCamera");
				return o == null ? null : o.GetComponent<Camera>();
			}
		}

		/// <summary>
		/// Maps pixels from the bottom left corner onto the view around the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint (Vector3 position) {
			float height = orthographicSize * 2, width = height * Screen.width / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x / Screen.width - 0.5f) * width, c.y + (position.y / Screen.height - 0.5f) * height, position.z);
		}
	}

	/// <summary>
	/// The stand-in draws nothing, so the animation parameters go nowhere.
	/// </summary>
	public class Animator : Behaviour {
		public void SetBool (string name, bool value) {
		}

		public void SetFloat (string name, float value) {
		}
	}

	/// <summary>
	/// Plays no sound: it only keeps which clip plays.
	/// </summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
		}
	}
}
