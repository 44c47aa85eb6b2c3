// A plain stand-in for the game engine, not the engine: the host's part, which loads levels, runs
// frames, sends the scripts their messages by name, moves bodies and reports contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		/// <summary>
		/// One builder a level name: it creates the objects that the scene holds.
		/// </summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		/// <summary>
		/// Every object in the scene, children and inactive ones included; prefabs are not.
		/// </summary>
		public static readonly List<GameObject> objects = new List<GameObject>();
		public const float step = 0.02f;
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static bool building;
		internal static string level;
		static readonly List<(MonoBehaviour owner, IEnumerator routine, float wake)> sleeping = new List<(MonoBehaviour, IEnumerator, float)>();
		static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		/// <summary>
		/// Empties the engine, kept objects too, for a fresh start.
		/// </summary>
		public static void Reset () {
			foreach (GameObject o in objects) {
				o.destroyed = true;
			}
			objects.Clear();
			doomed.Clear();
			sleeping.Clear();
			contacts.Clear();
			level = null;
			Time.time = 0;
			Time.timeScale = 1;
			Application.quit = false;
		}

		/// <summary>
		/// Keeps an object out of the scene, to be copied only by Instantiate.
		/// </summary>
		public static void Prefab (GameObject o) {
			objects.Remove(o);
			foreach (Transform child in o.transform.children) {
				Prefab(child.gameObject);
			}
		}

		/// <summary>
		/// Drops the objects not kept, builds the level, tells the scripts it is loaded and starts
		/// them.
		/// </summary>
		public static void Load (string name) {
			foreach (GameObject o in objects.ToArray()) {
				if (o.transform.parent == null && !o.kept) {
					Remove(o);
				}
			}
			building = true;
			Scenes[name]();
			building = false;
			Application.loadedLevelName = name;
			Console.WriteLine("Loaded level " + name);
			Awaken();
			Flush();
			Broadcast("OnLevelWasLoaded");
			// The level's scripts start before any input reaches them.
			Starts();
		}

		public static void Run (float seconds) {
			for (int i = (int)Math.Round(seconds / step); i > 0 && !Application.quit; i--) {
				Frame();
			}
		}

		/// <summary>
		/// One frame: Start where due, the physics step unless time is frozen, Update, the
		/// coroutines that are due, then destroys and a level load.
		/// </summary>
		public static void Frame () {
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			Starts();
			if (Time.timeScale > 0) {
				Broadcast("FixedUpdate");
				Physics();
			}
			Broadcast("Update");
			foreach (var sleeper in sleeping.ToArray()) {
				if (sleeper.wake <= Time.time + 0.0001f) {
					sleeping.Remove(sleeper);
					Resume(sleeper.owner, sleeper.routine);
				}
			}
			Input.EndFrame();
			Flush();
			if (level != null) {
				string name = level;
				level = null;
				Load(name);
			}
		}

		internal static void Resume (MonoBehaviour owner, IEnumerator routine) {
			if (owner != null && routine.MoveNext()) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				sleeping.Add((owner, routine, Time.time + (wait == null ? 0 : wait.seconds)));
			}
		}

		static void Starts () {
			foreach (MonoBehaviour b in Live()) {
				if (!b.started) {
					b.started = true;
					Send(b, "Start");
				}
			}
		}

		internal static void Awaken () {
			foreach (GameObject o in objects.ToArray()) {
				foreach (Component c in o.components.ToArray()) {
					if (!c.awake) {
						c.awake = true;
						Send(c, "Awake");
					}
				}
			}
		}

		/// <summary>
		/// Calls a script's method by name, public or private, if it has one.
		/// </summary>
		internal static void Send (Component c, string method, object argument = null) {
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) {
				m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { argument }, null);
			}
		}

		static IEnumerable<MonoBehaviour> Live () {
			foreach (GameObject o in objects.ToArray()) {
				foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray()) {
					if (b.enabled && o.activeInHierarchy) {
						yield return b;
					}
				}
			}
		}

		static void Broadcast (string method) {
			foreach (MonoBehaviour b in Live()) {
				Send(b, method);
			}
		}

		static void Flush () {
			foreach (GameObject o in doomed.ToArray()) {
				Remove(o);
			}
			doomed.Clear();
			contacts.RemoveWhere(pair => pair.Item1 == null || pair.Item2 == null);
		}

		static void Remove (GameObject o) {
			o.destroyed = true;
			objects.Remove(o);
			o.transform.parent = null;
			foreach (Transform child in o.transform.children.ToArray()) {
				Remove(child.gameObject);
			}
		}

		/// <summary>
		/// Moves the bodies that are not kinematic, then reports the colliders whose bounds begin
		/// or stop to overlap: a trigger message if either is a trigger, else a collision.
		/// </summary>
		static void Physics () {
			foreach (Rigidbody2D body in objects.Where(o => o.activeInHierarchy).Select(o => o.rigidbody2D).Where(b => b != null && !b.isKinematic).ToArray()) {
				Vector3 p = body.transform.position;
				body.transform.position = new Vector3(p.x + body.velocity.x * Time.deltaTime, p.y + body.velocity.y * Time.deltaTime, p.z);
			}
			Collider2D[] colliders = Physics2D.Active().ToArray();
			for (int i = 0; i < colliders.Length; i++) {
				for (int j = i + 1; j < colliders.Length; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					Bounds x = a.bounds, y = b.bounds;
					bool touching = Math.Abs(x.center.x - y.center.x) < x.extents.x + y.extents.x && Math.Abs(x.center.y - y.center.y) < x.extents.y + y.extents.y;
					if (touching ? contacts.Add((a, b)) : contacts.Remove((a, b))) {
						string kind = touching ? "Enter2D" : "Exit2D";
						bool trigger = a.isTrigger || b.isTrigger;
						Tell(a, b, trigger, kind);
						Tell(b, a, trigger, kind);
					}
				}
			}
		}

		static void Tell (Collider2D self, Collider2D other, bool trigger, string kind) {
			foreach (MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour>().ToArray()) {
				if (trigger) {
					Send(b, "OnTrigger" + kind, other);
				} else {
					Send(b, "OnCollision" + kind, new Collision2D { gameObject = other.gameObject });
				}
			}
		}
	}
}
