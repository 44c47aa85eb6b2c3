/*
 * Drives the game headless by sending text commands (touch, move, lift, key, click, wait) through
 * Program.Run, then checks scene names, saved PlayerPrefs, UI text and object positions. The
 * constructor wipes PlayerPrefs, captures console output and calls Program.Begin. Within a test,
 * each step builds on the scene and prefs left by the one before. Helpers stack: Play reaches
 * stage 1x01 through the menus, Tap and RunLeft each send one gesture, and Clear taps twice.
 * Objects are read by name through Program.Find, or by scanning Engine.objects.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One short test a job, then the rules that the jobs rest on, each through the example's scenes
/// as a player drives them: touches, keys and clicks, then frames.
/// </summary>
public class GameTests {
	/// <summary>
	/// Holds everything the game writes to the console, so tests can search it for OpenURL and
	/// "Loaded level" lines.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// xUnit builds a new instance for every test, so this runs before each one. DeleteAll comes
	/// before Begin so no lives, unlocks or scores from an earlier test reach the new start.
	/// </summary>
	public GameTests () {
		PlayerPrefs.DeleteAll();
		System.Console.SetOut(output);
		Program.Begin();
	}

	/// <summary>
	/// Commands run in the given order, so touch, move, wait and lift together form one gesture.
	/// </summary>
	static void Run (params string[] commands) {
		foreach (string command in commands) {
			Program.Run(command);
		}
	}

	/// <summary>
	/// A null result is read as the object being gone, as the cookie and pause checks do.
	/// </summary>
	static GameObject Find (string name) {
		return Program.Find(name);
	}

	static T Get<T> (string name) where T : Component {
		return Find(name).GetComponent<T>();
	}

	/// <summary>
	/// Matches exact names over all live objects, so clones must be counted under names like
	/// "NormalHarpoon(Clone)".
	/// </summary>
	static int Count (string name) {
		return Engine.objects.Count(o => o.name == name);
	}

	/// <summary>
	/// From the main menu to 1x01, the presentation seen; then, unless told otherwise, past the
	/// countdown.
	/// </summary>
	static void Play (string seconds = "3.1") {
		// Interface = 1 skips the presentation. The default 3.1 s wait goes past GO! (about 2.1 s)
		// to the moment the melons get gravity.
		PlayerPrefs.SetInt("Interface", 1);
		Run("click Menu loadMap", "click Buttons LoadMap1", "wait " + seconds);
	}

	static void Tap () {
		// A touch and lift with no move in between is a tap, which fires the current weapon.
		Run("touch 400 240", "lift", "wait 0.1");
	}

	/// <summary>
	/// Two taps pop the two melons over the player.
	/// </summary>
	static void Clear () {
		// Each 0.6 s wait lets a shot reach a melon before the next tap, so two taps pop both
		// melons and clear the stage.
		Tap();
		Run("wait 0.6");
		Tap();
		Run("wait 0.6");
	}

	/// <summary>
	/// Runs left; the player ends 0.15 further per frame of waiting, plus one.
	/// </summary>
	static void RunLeft (string seconds) {
		// While the finger is held after the leftward drag, the player keeps running, and lifting
		// stops the run.
		Run("touch 400 240", "move 300 240", "wait " + seconds, "lift", "wait 0.1");
	}

	static Vector3 Player () {
		return Find("Player").transform.position;
	}

	[Fact]
	public void MusicKeepsOneInstanceAndPlaysEachLevelsSong () {
		GameObject music = Find("Music");
		Assert.Equal("song0", music.GetComponent<AudioSource>().clip.name);
		PlayerPrefs.SetInt("Interface", 1);
		Run("click Menu loadMap");
		Assert.Equal("song1", music.GetComponent<AudioSource>().clip.name);
		Run("click Buttons LoadMap1");
		Assert.Equal("song2", music.GetComponent<AudioSource>().clip.name);
		Application.LoadLevel("1x04");
		Run("wait 0.02");
		Assert.Equal("song7", music.GetComponent<AudioSource>().clip.name);
		Application.LoadLevel("5x04");
		Run("wait 0.02");
		Assert.Equal("song8", music.GetComponent<AudioSource>().clip.name);
		Assert.True(music.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(1, Count("Music"));
	}

	[Fact]
	public void CookiePanelShowsUntilAccepted () {
		Assert.NotNull(Find("CookiesPanel"));
		Run("click Cookies openWeb");
		Assert.Contains("OpenURL http://www.google.com/intl/en/policies/privacy/partners/", output.ToString());
		Run("click Cookies Accept");
		Assert.Null(Find("CookiesPanel"));
		// A fresh Begin keeps the prefs, and the panel must stay gone, so acceptance has to
		// outlive the scene.
		Program.Begin();
		Assert.Null(Find("CookiesPanel"));
	}

	[Fact]
	public void MainMenuListsBestScoresOpensPanelsAndQuits () {
		PlayerPrefs.SetInt("1x01", 6000);
		PlayerPrefs.SetInt("5x04", 7000);
		// Begin is called again so the menu reads the two scores just set, which the constructor's
		// Begin did not see.
		Program.Begin();
		Run("click Menu ShowLaderboard");
		string board = Get<Text>("Leaderboard").text;
		// Each stage takes a line of tab, name, tab, score, with unplayed stages as 0, and the
		// board ends with the total 6000 + 7000 = 13000.
		Assert.Contains("\n\t1x01\t6000\n\t1x02\t0", board);
		Assert.EndsWith("\n\t5x04\t7000\n\n\tTotal Score\t\n\t\t13000", board);
		Run("key Escape", "click Menu ShowCredits");
		Assert.Null(Find("Leaderboard"));
		Assert.NotNull(Find("Credits"));
		Run("key Escape");
		Assert.Null(Find("Credits"));
		Assert.False(Application.quit);
		// Escape first closes an open panel, and only with none open does it set Application.quit.
		Run("click Menu OpenFacebook", "key Escape");
		Assert.Contains("OpenURL https://www.facebook.com/examplestudio?fref=ts", output.ToString());
		Assert.True(Application.quit);
	}

	[Fact]
	public void PresentationShowsOnceThenTheMenuGoesToTheMap () {
		Run("click Menu loadMap");
		Assert.Equal("InterfacePresentation", Application.loadedLevelName);
		Run("click Presentation Continue");
		Assert.Equal("Map", Application.loadedLevelName);
		// Continue stores Interface = 1, which is why the second loadMap skips the presentation.
		Assert.Equal(1, PlayerPrefs.GetInt("Interface"));
		Run("key Escape", "click Menu loadMap");
		Assert.Equal("Map", Application.loadedLevelName);
	}

	[Fact]
	public void WorldMapGreysLockedWorldsAndOpensAnOpenOne () {
		PlayerPrefs.SetInt("Interface", 1);
		PlayerPrefs.SetInt("W3", 1);
		Run("click Menu loadMap");
		// Only the red channel is compared: 1 for open worlds (world 1 from the start, world 3
		// through W3 = 1) and 0.5 for locked ones.
		Assert.Equal(new[] { 1f, 0.5f, 1f, 0.5f, 0.5f }, Enumerable.Range(1, 5).Select(i => Get<Image>("World" + i).color.r));
		Run("key Escape");
		Assert.Equal("Main", Application.loadedLevelName);
		Run("click Menu loadMap", "click Buttons LoadMap3");
		Assert.Equal("3x01", Application.loadedLevelName);
		Assert.Equal("song4", Get<AudioSource>("Music").clip.name);
	}

	[Fact]
	public void LockedWorldsButtonDoesNothing () {
		PlayerPrefs.SetInt("Interface", 1);
		// W2 is not set, so the click changes neither the scene nor the song.
		Run("click Menu loadMap", "click Buttons LoadMap2");
		Assert.Equal("Map", Application.loadedLevelName);
		Assert.Equal("song1", Get<AudioSource>("Music").clip.name);
	}

	[Fact]
	public void StageCountsDownThenSavesTheBestScoreWhenCleared () {
		// At 0.5 s the countdown reads 2, at 1.5 s it reads 1 and at 2.1 s it reads GO!, yet the
		// melons only get gravity about a second later.
		Play("0.5");
		Assert.Equal("2", Get<Text>("CountDownText").text);
		Run("wait 1");
		Assert.Equal("1", Get<Text>("CountDownText").text);
		Run("wait 0.6");
		Assert.Equal("GO!", Get<Text>("CountDownText").text);
		Assert.Equal(0, Find("Melon").rigidbody2D.gravityScale);
		Run("wait 1");
		Assert.Equal(1, Find("Melon").rigidbody2D.gravityScale);
		Assert.Equal("98", Get<Text>("TimeText").text);
		Assert.Equal("Score: 0", Get<Text>("ScoreText").text);
		Clear();
		Assert.Equal("1x02", Application.loadedLevelName);
		// Worked score: two melons at 100 each = 200, plus 97 left on the timer times 10 = 970,
		// plus 5000, giving 6170.
		Assert.Equal(200 + 97 * 10 + 5000, PlayerPrefs.GetInt("1x01"));
	}

	[Fact]
	public void PickupLogosDropInNowAndThen () {
		// A fixed seed makes drops repeatable, so exactly one logo exists after 9 more seconds.
		Random.seed = 1;
		Play();
		// Enemies are clones too, so they are left out by tag.
		Assert.DoesNotContain(Engine.objects, o => o.name.EndsWith("(Clone)") && o.tag != "Enemy");
		Run("wait 9");
		GameObject logo = Engine.objects.Single(o => o.name.EndsWith("(Clone)") && o.tag != "Enemy");
		Assert.Contains(logo.tag, new[] { "Electro", "Indie", "Rock", "Invencible", "Drink" });
		Assert.Equal(5, logo.transform.position.y);
	}

	[Fact]
	public void LowerScoreLeavesAHigherBestAlone () {
		PlayerPrefs.SetInt("1x01", 99999);
		Play();
		Clear();
		Assert.Equal("1x02", Application.loadedLevelName);
		Assert.Equal(99999, PlayerPrefs.GetInt("1x01"));
	}

	[Fact]
	public void LastStageOfAWorldUnlocksTheNextAndGoesToTheMap () {
		// Loading 1x04 directly skips the menus, and the 3.1 s wait passes the countdown as Play
		// does.
		Application.LoadLevel("1x04");
		Run("wait 3.1");
		Clear();
		Assert.Equal("Map", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("W2"));
		Assert.True(PlayerPrefs.GetInt("1x04") > 5000);
		Assert.Equal(1f, Get<Image>("World2").color.r);
	}

	[Fact]
	public void PauseFreezesTimeUntilEscapeOrClose () {
		Play();
		Run("key Escape");
		string time = Get<Text>("TimeText").text;
		Run("wait 2");
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(Find("PauseMenu(Clone)"));
		// The unchanged time text shows the timer stops while timeScale is 0.
		Assert.Equal(time, Get<Text>("TimeText").text);
		Run("key Escape");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Find("PauseMenu(Clone)"));
		// The pause menu's Close button resumes the game just as a second Escape does.
		Run("key Escape", "click Manager Close");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Find("PauseMenu(Clone)"));
		Run("key Escape", "click Manager ReturnMenu");
		Assert.Equal("Map", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void TimeUpWithMelonsLeftCostsALifeAndRestartsTheStage () {
		Play();
		// Once the timer hits 0 with both melons still up, the player is flung upward.
		Run("wait 99.2");
		Assert.Equal("0", Get<Text>("TimeText").text);
		Assert.True(Find("Player").rigidbody2D.velocity.y > 0);
		Run("wait 2");
		// Exactly two loads of 1x01 are expected: one from Play and one from the restart after
		// time ran out.
		Assert.Equal(2, output.ToString().Split('\n').Count(l => l.Trim() == "Loaded level 1x01"));
		Assert.Equal(2, PlayerPrefs.GetInt("Lives"));
		Assert.Equal(-3.5f, Player().y);
	}

	[Fact]
	public void LastLifeLoadsTheMapWithTheLivesFull () {
		PlayerPrefs.SetInt("Lives", 1);
		Play();
		// An enemy placed on the player hits at once, and with one life left the map loads and
		// Lives refill to 3.
		Object.Instantiate(Get<EnemySpawner>("Enemies").enemy, Player(), Quaternion.identity);
		Run("wait 2.1");
		Assert.Equal("Map", Application.loadedLevelName);
		Assert.Equal(3, PlayerPrefs.GetInt("Lives"));
	}

	[Fact]
	public void SwipesRunTurnAndClimbAndATapShootsOnce () {
		Play();
		// A 100-pixel drag right, held for 0.36 s, must leave the player between x = 2.5 and 3.5
		// and standing still after the lift.
		Run("touch 400 240", "move 500 240", "wait 0.36", "lift", "wait 0.1");
		Assert.InRange(Player().x, 2.5f, 3.5f);
		Assert.Equal(0, Find("Player").rigidbody2D.velocity.x);
		Tap();
		Assert.Equal(1, Count("NormalHarpoon(Clone)"));
		Run("wait 1");
		Assert.Equal(0, Count("NormalHarpoon(Clone)"));
		// Standing a little higher, the rise rounds just short of the top.
		Find("Player").transform.position = new Vector2(Player().x, -3.45f);
		Tap();
		Run("wait 1");
		Assert.Equal(0, Count("NormalHarpoon(Clone)"));
		// A drag lifted at once only turns the player, so localScale.x becomes -1.
		Run("touch 400 240", "move 300 240", "lift", "wait 0.1");
		Assert.Equal(-1, Find("Player").transform.localScale.x);
		Run("touch 400 240", "move 400 340", "wait 0.5", "lift");
		Assert.True(Player().y > -2);
	}

	[Fact]
	public void PickupsGiveWeaponsPointsAndInvincibility () {
		Play();
		// This short run picks up Indie but not Rock, and after it a single tap fires two
		// harpoons.
		RunLeft("0.3");
		Assert.Null(Find("Indie"));
		Assert.NotNull(Find("Rock"));
		Tap();
		Assert.Equal(2, Count("NormalHarpoon(Clone)"));
		// The shot holds the player for 0.2 s.
		Run("wait 0.2");
		// The longer run takes every pickup left: the score reaches 500 and the player's green
		// channel becomes 219/255. A tap then fires a Bullet, and after 30 s it fires one harpoon
		// again.
		RunLeft("0.42");
		Assert.Equal(0, Engine.objects.Count(o => new[] { "Electro", "Indie", "Rock", "Invencible", "Drink" }.Contains(o.tag)));
		Assert.Equal("Score: 500", Get<Text>("ScoreText").text);
		Assert.Equal(219 / 255f, Find("Player").renderer.material.color.g);
		Tap();
		Assert.Equal(1, Count("Bullet(Clone)"));
		Run("wait 30");
		Tap();
		Assert.Equal(1, Count("NormalHarpoon(Clone)"));
	}

	[Fact]
	public void InvincibilityAbsorbsOneHitButNotABullet () {
		Play();
		RunLeft("0.72");
		Assert.Equal(219 / 255f, Find("Player").renderer.material.color.g);
		// A bare trigger tagged Bullet at the player's spot still costs a life, from 3 to 2, even
		// while invincible.
		GameObject bullet = new GameObject("Bullet");
		bullet.tag = "Bullet";
		bullet.AddComponent<BoxCollider2D>().isTrigger = true;
		bullet.transform.position = Player();
		Run("wait 2.1");
		Assert.Equal(2, PlayerPrefs.GetInt("Lives"));
		Run("wait 3");
		RunLeft("0.72");
		Object.Instantiate(Get<EnemySpawner>("Enemies").enemy, Player(), Quaternion.identity);
		Run("wait 0.1");
		// The enemy hit is taken by invincibility, so the tint returns to full green and Lives
		// stay at 2.
		Assert.Equal(1, Find("Player").renderer.material.color.g);
		Run("wait 2.1");
		Assert.Equal(2, PlayerPrefs.GetInt("Lives"));
		Run("wait 0.5");
		// The next enemy, with no invincibility left, costs a life: 2 to 1.
		Object.Instantiate(Get<EnemySpawner>("Enemies").enemy, Player(), Quaternion.identity);
		Run("wait 2.1");
		Assert.Equal(1, PlayerPrefs.GetInt("Lives"));
	}

	[Fact]
	public void HarpoonPopsAMelonAndTheStayingOneSwapsItsSprites () {
		Play();
		Run("touch 400 240", "lift", "wait 0.2");
		GameObject harpoon = Find("NormalHarpoon(Clone)");
		Assert.True(harpoon.transform.childCount > 0);
		Run("wait 0.5");
		// This uses == rather than Assert.Null, so any equality the object's type defines for
		// destroyed objects applies.
		Assert.True(harpoon == null);
		Assert.Equal(1, Count("Melon"));
		Assert.Equal("Score: 100", Get<Text>("ScoreText").text);
		// After this shorter run, the shot misses the other melon and sticks at y = 4. Skip(1)
		// leaves out the head's own renderer, which GetComponentsInChildren lists first.
		RunLeft("0.18");
		Tap();
		Run("wait 1");
		GameObject staying = Find("Harpoon(Clone)");
		Assert.Equal(4, staying.transform.position.y);
		Assert.Equal("harpoon2", staying.GetComponent<SpriteRenderer>().sprite.name);
		Assert.All(staying.GetComponentsInChildren<SpriteRenderer>().Skip(1), r => Assert.Equal("rope2", r.sprite.name));
		Assert.Equal(1, Count("Melon"));
		Find("Player").transform.position = new Vector2(Player().x, -3.45f);
		Tap();
		Run("wait 1");
		Assert.Equal("harpoon2", Find("Harpoon(Clone)").GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void BordersAndEdgesSitAtTheViewsEdges () {
		Play();
		// The test takes 25/3 as the view's half width. Borders sit 0.25 inside each edge, the
		// side colliders 1.5 outside, the top and bottom ones at ±6.5, and TopCollider spans 2 ×
		// 25/3. The 3 compares values rounded to three decimals.
		float x = 25 / 3f;
		Assert.Equal(-x + 0.25f, Find("Border0").transform.position.x, 3);
		Assert.Equal(4.75f, Find("Border1").transform.position.y, 3);
		Assert.Equal(x - 0.25f, Find("Border6").transform.position.x, 3);
		Assert.Equal(-4.75f, Find("Border7").transform.position.y, 3);
		Assert.Equal(6.5f, Find("TopCollider").transform.position.y, 3);
		Assert.Equal(-6.5f, Find("BottomCollider").transform.position.y, 3);
		Assert.Equal(x + 1.5f, Find("RightCollider").transform.position.x, 3);
		Assert.Equal(-x - 1.5f, Find("LeftCollider").transform.position.x, 3);
		Assert.Equal(2 * x, Find("TopCollider").transform.localScale.x, 3);
		Assert.Equal(Find("Edges").transform, Find("LeftCollider").transform.parent);
	}

	[Fact]
	public void EnemiesAppearAtASideEdgeAfterFourSecondsThenNowAndThen () {
		// No enemy exists at 3.9 s, and by 4.1 s one stands at x = ±25/3, on a side edge.
		Play("3.9");
		Assert.Equal(0, Count("Enemy(Clone)"));
		Run("wait 0.2");
		Assert.Equal(25 / 3f, Mathf.Abs(Find("Enemy(Clone)").transform.position.x), 3);
		Run("wait 10");
		Assert.True(Count("Enemy(Clone)") >= 2);
	}

	[Fact]
	public void WallsStartAtTheSideEdgesAndCloseInEachFrame () {
		// A wait of "0" checks the walls as the stage opens, at ±25/3, and after 1 s each has
		// moved 0.1 inward.
		Play("0");
		Assert.Equal(25 / 3f, Find("WallR").transform.position.x, 3);
		Run("wait 1");
		Assert.Equal(25 / 3f - 0.1f, Find("WallR").transform.position.x, 3);
		Assert.Equal(-25 / 3f + 0.1f, Find("WallL").transform.position.x, 3);
		Run("key Escape");
		float paused = Find("WallR").transform.position.x;
		// While paused, another second leaves WallR exactly where it was.
		Run("wait 1");
		Assert.Equal(paused, Find("WallR").transform.position.x);
	}
}
