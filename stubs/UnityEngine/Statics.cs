// A plain stand-in for the game engine, not the engine: time, screen, input, saved settings and the
// application, as the scripts call them and the host drives them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Frames of 0.02 s; a time scale of 0 freezes deltaTime, the physics and WaitForSeconds.
	/// </summary>
	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Screen {
		public static int width = 800;
		public static int height = 480;
	}

	public enum KeyCode {
		Escape
	}

	public enum TouchPhase {
		Began,
		Moved,
		Stationary,
		Ended
	}

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static Touch? finger;

		public static int touchCount { get { return finger == null ? 0 : 1; } }

		public static Touch GetTouch (int index) {
			return finger.Value;
		}

		public static bool GetKeyDown (KeyCode key) {
			return keys.Contains(key);
		}

		/// <summary>
		/// The host presses a key: it is down for the next frame.
		/// </summary>
		public static void Press (KeyCode key) {
			keys.Add(key);
		}

		/// <summary>
		/// The host puts the one finger down, moves it or lifts it, for the next frame.
		/// </summary>
		public static void SetTouch (TouchPhase phase, Vector2 position) {
			finger = new Touch { phase = phase, position = position };
		}

		internal static void EndFrame () {
			keys.Clear();
			if (finger != null) {
				finger = finger.Value.phase == TouchPhase.Ended ? null : new Touch { phase = TouchPhase.Stationary, position = finger.Value.position };
			}
		}
	}

	/// <summary>
	/// Kept in memory and in playerprefs.txt in the working folder, so progress carries over from
	/// run to run.
	/// </summary>
	public static class PlayerPrefs {
		const string file = "playerprefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs {
			get {
				if (prefs == null) {
					prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
				}
				return prefs;
			}
		}

		public static int GetInt (string key, int defaultValue = 0) {
			int value;
			return Prefs.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			Prefs[key] = value;
			Save();
		}

		public static void DeleteAll () {
			Prefs.Clear();
			Save();
		}

		static void Save () {
			File.WriteAllLines(file, Prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }
		/// <summary>
		/// Set by Quit; the host ends the run.
		/// </summary>
		public static bool quit { get; internal set; }

		/// <summary>
		/// Happens at the end of the frame.
		/// </summary>
		public static void LoadLevel (string name) {
			Engine.level = name;
		}

		public static void OpenURL (string url) {
			Console.WriteLine("OpenURL " + url);
		}

		public static void Quit () {
			Console.WriteLine("Quit");
			quit = true;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine(message);
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}
}
