using System.Collections;
using UnityEngine;

/// <summary>
/// Takes one life per death: the player dies, play stops, and after a short pause the stage
/// restarts, or the map loads once no life is left.
/// </summary>
public class LifeManagerScript : MonoBehaviour {
	/// <summary>
	/// Seconds the death is shown before the stage restarts.
	/// </summary>
	public float deathTime = 2f;

	private bool dying;

	/// <summary>
	/// Called every frame while time is up, so only the first call in a stage counts.
	/// </summary>
	public void TakeALife () {
		if (dying) {
			return;
		}
		dying = true;
		GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerScript>().DIE();
		GameObject.FindGameObjectWithTag("Manager").GetComponent<GameManagerScript>().setContinuePlaying();
		StartCoroutine(Restart());
	}

	private IEnumerator Restart () {
		yield return new WaitForSeconds(deathTime);
		// Kept in PlayerPrefs, as the game keeps its other state, so the count survives the
		// stage's reload.
		int lives = PlayerPrefs.GetInt("Lives", 3) - 1;
		if (lives > 0) {
			PlayerPrefs.SetInt("Lives", lives);
			Application.LoadLevel(Application.loadedLevelName);
		} else {
			// The lives are full again for the next try from the map.
			PlayerPrefs.SetInt("Lives", 3);
			Application.LoadLevel("Map");
		}
	}
}
