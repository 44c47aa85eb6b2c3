/*
 * Fills Engine.Scenes with one builder per level name: the menu "Main", the presentation, the map,
 * and twenty stages named "1x01" to "5x04". Engine.Load runs a builder with building set, so
 * objects are created and their public fields wired before any Awake runs. Each builder starts
 * with Common for the camera and music. Prefab pulls template objects out of the scene list so
 * they only come alive through Instantiate.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes that the engine would load: named, tagged placeholder objects with blank art,
/// their scripts and the public fields that the scene sets.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Used both as the objects' layer and, shifted, as the player's masks: 1 &lt;&lt; 8 is 256 for
	/// ground and 1 &lt;&lt; 9 is 512 for ladders.
	/// </summary>
	const int groundLayer = 8;
	const int ladderLayer = 9;

	public static void Register () {
		// Keys must match the names given to Load and LoadLevel, since Load indexes this
		// dictionary directly.
		Engine.Scenes["Main"] = MainMenu;
		Engine.Scenes["InterfacePresentation"] = () => {
			Common();
			Make("Presentation", "Untagged", 0, 0).AddComponent<PresentationScript>();
		};
		Engine.Scenes["Map"] = Map;
		for (int world = 1; world <= 5; world++) {
			for (int stage = 1; stage <= 4; stage++) {
				// The last stage of a world goes back to the map itself.
				string next = stage < 4 ? world + "x0" + (stage + 1) : "Map";
				// next is declared inside the loop body, so each lambda keeps its own value; world
				// 2 stage 3 registers "2x03", which leads to "2x04".
				Engine.Scenes[world + "x0" + stage] = () => Stage(next);
			}
		}
	}

	static GameObject Make (string name, string tag, float x, float y) {
		GameObject o = new GameObject(name);
		o.tag = tag;
		o.transform.position = new Vector2(x, y);
		return o;
	}

	/// <summary>
	/// A placeholder with blank art and a box collider.
	/// </summary>
	static GameObject Body (string name, string tag, float x, float y, bool trigger) {
		GameObject o = Make(name, tag, x, y);
		o.AddComponent<SpriteRenderer>();
		// With no sprite set, the collider takes the renderer's 1 by 1 size times the object's
		// scale; a trigger gets OnTrigger messages instead of OnCollision ones.
		o.AddComponent<BoxCollider2D>().isTrigger = trigger;
		return o;
	}

	static GameObject Prefab (GameObject o) {
		// Removed from Engine.objects before Load awakens the scene, so the template never gets
		// Awake, Start, Update or contacts.
		Engine.Prefab(o);
		return o;
	}

	/// <summary>
	/// Every scene: the camera and the music, of which the first one stays.
	/// </summary>
	static void Common () {
		Make("Main Camera", "MainCamera", 0, 0).AddComponent<Camera>();
		GameObject music = Make("Music", "MusicManager", 0, 0);
		MusicManager manager = music.AddComponent<MusicManager>();
		manager.myAudio = music.AddComponent<AudioSource>();
		manager.songs = new AudioClip[9];
		for (int i = 0; i < manager.songs.Length; i++) {
			manager.songs[i] = new AudioClip { name = "song" + i };
		}
		manager.myAudio.clip = manager.songs[0];
	}

	static void MainMenu () {
		Common();
		MenuManager menu = Make("Menu", "Untagged", 0, 0).AddComponent<MenuManager>();
		// The panels start inactive, so Find and FindGameObjectWithTag skip them until a script
		// shows them.
		menu.panel = Make("Leaderboard", "Panel", 0, 0);
		menu.laderboard = menu.panel.AddComponent<Text>();
		menu.panel.SetActive(false);
		menu.Credits = Make("Credits", "Panel", 0, 0);
		menu.Credits.SetActive(false);
		ShowCookies cookies = Make("Cookies", "Untagged", 0, 0).AddComponent<ShowCookies>();
		cookies.panelCookies = Make("CookiesPanel", "Untagged", 0, 0);
		cookies.panelCookies.SetActive(false);
	}

	static void Map () {
		Common();
		ButtonsManager manager = Make("Buttons", "Untagged", 0, 0).AddComponent<ButtonsManager>();
		manager.buttons = new Button[5];
		for (int i = 0; i < manager.buttons.Length; i++) {
			GameObject world = Make("World" + (i + 1), "Untagged", 0, 0);
			manager.buttons[i] = world.AddComponent<Button>();
			manager.buttons[i].image = world.AddComponent<Image>();
		}
	}

	/// <summary>
	/// Every stage: the player on the ground with a ladder to the right, two melons straight over
	/// the player, one pickup of each kind to the left.
	/// </summary>
	static void Stage (string nextLevel) {
		Common();
		GameObject[] borders = new GameObject[8];
		for (int i = 0; i < borders.Length; i++) {
			borders[i] = Make("Border" + i, "Untagged", 0, 0);
			borders[i].AddComponent<SpriteRenderer>();
		}
		Make("Borders", "Untagged", 0, 0).AddComponent<BorderScript>().borders = borders;
		Make("Edges", "Untagged", 0, 0).AddComponent<EdgeColliders>().border = borders[0];
		WallCrucherScript walls = Make("Walls", "Untagged", 0, 0).AddComponent<WallCrucherScript>();
		walls.wallR = Make("WallR", "Untagged", 0, 0);
		walls.wallL = Make("WallL", "Untagged", 0, 0);
		Make("Enemies", "Untagged", 0, -3.5f).AddComponent<EnemySpawner>().enemy = Prefab(Body("Enemy", "Enemy", 0, 0, false));
		Make("LifeManager", "LifeManager", 0, 0).AddComponent<LifeManagerScript>();

		GameManagerScript manager = Make("Manager", "Manager", 0, 0).AddComponent<GameManagerScript>();
		manager.scoreText = Make("ScoreText", "Untagged", 0, 0).AddComponent<Text>();
		manager.timeText = Make("TimeText", "Untagged", 0, 0).AddComponent<Text>();
		manager.countDownText = Make("CountDownText", "Untagged", 0, 0).AddComponent<Text>();
		manager.melons = new GameObject[2];
		for (int i = 0; i < manager.melons.Length; i++) {
			// For i 0 and 1 the melons sit at y 0.5 and 2.5, directly above the player at x 0.
			manager.melons[i] = Body("Melon", "Melon", 0, 0.5f + 2 * i, true);
			manager.melons[i].AddComponent<Rigidbody2D>().gravityScale = 0;
			manager.melons[i].AddComponent<MelonScript>().points = 100;
		}
		string[] pickups = { "Electro", "Indie", "Rock", "Invencible", "Drink" };
		manager.logos = new GameObject[pickups.Length];
		for (int i = 0; i < pickups.Length; i++) {
			manager.logos[i] = Prefab(Body(pickups[i], pickups[i], 0, 0, true));
			// A live pickup of each kind on the player's row, at x -1.5, -2.7, -3.9, -5.1 and
			// -6.3.
			Body(pickups[i], pickups[i], -1.5f - 1.2f * i, -3.5f, true);
		}
		manager.pauseMenu = Prefab(Make("PauseMenu", "Untagged", 0, 0));
		manager.nextLevel = nextLevel;

		GameObject ground = Body("Ground", "Ground", 0, -4.5f, false);
		ground.layer = groundLayer;
		// At 18 wide and centred at -4.5, the ground's top is at -4. The player's box spans -4 to
		// -3, and Physics needs strict overlap, so the two start edge to edge with no Enter2D.
		ground.transform.localScale = new Vector3(18, 1, 1);
		GameObject ladder = Body("Ladder", "Ladder", 3, -2.5f, true);
		ladder.layer = ladderLayer;
		// Three tall at x 3, the ladder covers x 2.5 to 3.5 and y -4 to -1.
		ladder.transform.localScale = new Vector3(1, 3, 1);

		GameObject player = Body("Player", "Player", 0, -3.5f, false);
		PlayerScript script = player.AddComponent<PlayerScript>();
		player.AddComponent<PlayerMovementTouch>();
		player.AddComponent<Animator>();
		player.AddComponent<Rigidbody2D>();
		script.groundCheck = Make("GroundCheck", "Untagged", 0, -4).transform;
		// Parented after its position is set: the parent setter keeps the world position, so the
		// check stays at the player's feet at -4 and then moves with the player.
		script.groundCheck.parent = player.transform;
		script.whatIsGround.value = 1 << groundLayer;
		script.whatIsLadder.value = 1 << ladderLayer;
		// One rope template is shared by both harpoon types; its Harpoon tag is what MelonScript
		// reacts to.
		GameObject rope = Prefab(Body("Rope", "Harpoon", 0, 0, true));
		script.normalHarpoon = Prefab(Body("NormalHarpoon", "Harpoon", 0, 0, true));
		NormalHarpoon normal = script.normalHarpoon.AddComponent<NormalHarpoon>();
		normal.rope = rope;
		normal.border = borders[1];
		script.harpoonPrefab = Prefab(Body("Harpoon", "Harpoon", 0, 0, true));
		HarpoonScript harpoon = script.harpoonPrefab.AddComponent<HarpoonScript>();
		harpoon.rope = rope;
		harpoon.border = borders[1];
		harpoon.harpoon2 = new Sprite { name = "harpoon2" };
		harpoon.rope2 = new Sprite { name = "rope2" };
		// The first commit holds no script for the bullet.
		script.bullet = Prefab(Make("Bullet", "Untagged", 0, 0));
	}
}
