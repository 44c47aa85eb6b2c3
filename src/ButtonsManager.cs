/*
 * Runs a level-select screen. It reads per-world unlock flags from PlayerPrefs, greys out the
 * buttons of locked worlds, and on a press switches the music track and loads that world's first
 * scene. Escape returns to the Main scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonsManager : MonoBehaviour {
	public Button[] buttons;

	private MusicManager music;

	private int canW2;
	private int canW3;
	private int canW4;
	private int canW5;

	// Use this for initialization
	void Start () {
		canW2 = PlayerPrefs.GetInt("W2");
		canW3 = PlayerPrefs.GetInt("W3");
		canW4 = PlayerPrefs.GetInt("W4");
		canW5 = PlayerPrefs.GetInt("W5");

		// PlayerPrefs.GetInt returns 0 for a missing key, so a world never saved as unlocked is
		// greyed. buttons[0] is never greyed, so world 1 always looks open, and buttons needs at
		// least five entries.
		if (canW2 == 0) {
			buttons[1].image.color = Color.gray;
		}

		if (canW3 == 0) {
			buttons[2].image.color = Color.gray;
		}

		if (canW4 == 0) {
			buttons[3].image.color = Color.gray;
		}

		if (canW5 == 0) {
			buttons[4].image.color = Color.gray;
		}

		music = GameObject.FindGameObjectWithTag("MusicManager").GetComponent<MusicManager>();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.LoadLevel("Main");
		}
	}

	public void LoadMap1(){
		music.changeMusic(2);
		Application.LoadLevel("1x01");
	}

	public void LoadMap2(){
		// Only a stored value of exactly 1 unlocks; any other nonzero value leaves the button
		// coloured but the press does nothing.
		if (canW2 == 1) {
			music.changeMusic(3);
			Application.LoadLevel("2x01");
		}
	}

	public void LoadMap3(){
		if (canW3 == 1) {
			music.changeMusic(4);
			Application.LoadLevel("3x01");
		}
	}

	public void LoadMap4(){
		if (canW4 == 1) {
			music.changeMusic(5);
			Application.LoadLevel("4x01");
		}
	}

	public void LoadMap5(){
		if (canW5 == 1) {
			music.changeMusic(6);
			Application.LoadLevel("5x01");
		}
	}
}
