/*
 * Drives the engine from text commands read line by line until input ends or Application.quit is
 * set. Begin must run first so that "Main" is registered before it is loaded. Input commands set
 * their input and then run one frame so the scripts' Update sees it. wait runs its own frames, and
 * show prints without advancing time.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: loads "Main", then runs frames on a player's commands from standard input.
/// </summary>
public static class Program {
	const string usage = "usage: wait S | key Escape | click OBJECT METHOD | touch X Y | move X Y | lift | show";
	/// <summary>
	/// Last position given by touch or move, so lift ends the touch where the finger was; it is
	/// zero before any touch.
	/// </summary>
	static Vector2 finger;

	public static void Main () {
		Begin();
		string line;
		while (!Application.quit && (line = Console.ReadLine()) != null) {
			Run(line);
		}
	}

	/// <summary>
	/// A fresh engine with "Main" loaded.
	/// </summary>
	public static void Begin () {
		Scenes.Register();
		Engine.Reset();
		Engine.Load("Main");
	}

	public static void Run (string line) {
		// An empty line leaves no words, so words[0] throws and the catch prints usage.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (words[0]) {
			case "wait":
				// Runs round(S / 0.02) frames, so wait 1 is 50 frames, and skips the extra frame
				// at the end of this method.
				Engine.Run(Number(words[1]));
				return;
			case "key":
				Input.Press(Enum.Parse<KeyCode>(words[1]));
				break;
			case "click":
				// What a UI button wired to that method does.
				(Find(words[1]) ?? throw new ArgumentException()).SendMessage(words[2]);
				break;
			case "touch":
			case "move":
				finger = new Vector2(Number(words[1]), Number(words[2]));
				Input.SetTouch(words[0] == "touch" ? TouchPhase.Began : TouchPhase.Moved, finger);
				break;
			case "lift":
				Input.SetTouch(TouchPhase.Ended, finger);
				break;
			case "show":
				Show();
				return;
			default:
				Console.WriteLine(usage);
				return;
			}
		} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException) {
			Console.WriteLine(usage);
			return;
		}
		// A pressed key and a lifted touch last only this frame, because Input.EndFrame clears
		// them at its end.
		Engine.Frame();
	}

	/// <summary>
	/// The active object of that name.
	/// </summary>
	public static GameObject Find (string name) {
		return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
	}

	static float Number (string word) {
		// Invariant culture, so 1.5 parses with a dot whatever the system locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static void Show () {
		Console.WriteLine("Level " + Application.loadedLevelName);
		foreach (GameObject o in Engine.objects) {
			if (!o.activeInHierarchy) {
				continue;
			}
			string line = o.name + " [" + o.tag + "] " + o.transform.position;
			Text text = o.GetComponent<Text>();
			Image image = o.GetComponent<Image>();
			AudioSource audio = o.GetComponent<AudioSource>();
			Rigidbody2D body = o.rigidbody2D;
			SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
			if (text != null && text.enabled) {
				// Escaped so each object stays on one output line.
				line += " text \"" + text.text.Replace("\n", "\\n").Replace("\t", " ") + "\"";
			}
			if (image != null) {
				line += " color " + image.color;
			}
			if (audio != null) {
				line += " clip " + (audio.clip == null ? "none" : audio.clip.name) + (audio.isPlaying ? " playing" : " stopped");
			}
			if (body != null) {
				line += " velocity " + body.velocity + " gravity " + body.gravityScale;
			}
			if (sprite != null) {
				line += " sprite " + (sprite.sprite == null ? "blank" : sprite.sprite.name) + " material " + sprite.material.color;
			}
			Console.WriteLine(line);
		}
	}
}
