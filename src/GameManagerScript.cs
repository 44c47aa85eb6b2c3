/*
 * Runs one level. A three-second countdown releases the melons by giving them gravity, then a
 * 99-second timer runs while the score is shown. When no object tagged Melon is left, the level
 * adds a time bonus and stores the best score. On an x04 level it also unlocks the next world and
 * returns to Map; otherwise it loads nextLevel. Escape pauses the game by setting the time scale
 * to zero, which also freezes both timers.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameManagerScript : MonoBehaviour {

	public Text scoreText;
	public Text timeText;
	public Text countDownText;

	private int score;
	/// <summary>
	/// Remaining level seconds; whatever is left at the end becomes a bonus of 10 points per whole
	/// second.
	/// </summary>
	private float startTime = 99f;
	private float timeCountDown = 3f;

	private bool startPlaying = false;
	private bool continuePlaying = true;

	public GameObject[] melons;
	public GameObject[] logos;

	private bool pause = false;
	public GameObject pauseMenu;
	private GameObject pauseM;

	public string nextLevel;
	// Use this for initialization
	void Start () {

		// With values 0 to 4, logos spawn in about three stages out of five.
		int logoChance = Random.Range (0, 5);
		if (logoChance < 3)
		{
			StartCoroutine (SpawnLogo ());
		}

	}

	void Update () {

		PauseMenu ();
		
		if (!startPlaying) {
			timeCountDown-= Time.deltaTime;
			// Truncation shows "2" for the first second and "1" for the second, then the check
			// below shows "GO!" for the last second.
			countDownText.text = ((int)timeCountDown).ToString();
			
			if (timeCountDown<=1) {
				countDownText.text = "GO!";
			}
			
			// Runs once: startPlaying turns true, so the countdown branch is skipped from then on.
			// Empty slots in melons are skipped.
			if (timeCountDown<=0) {
				
				countDownText.enabled = false;
				
				for (int i = 0; i < melons.Length; ++i) {
					if (melons [i] != null) {
						melons [i].rigidbody2D.gravityScale = 1f;
					}	
				}
				
				startPlaying = true;
			}
		}

		if (startPlaying && continuePlaying) {
			// Stops decrementing once below zero, so the timer can end just under zero but goes no
			// further.
			if (startTime>= 0 )startTime-= Time.deltaTime;
			timeText.text = ((int)startTime).ToString ();
			scoreText.text = "Score: " + score.ToString();
		} 
		
		// Checked every frame, so TakeALife is called once per frame for as long as time is up or
		// play is stopped and a melon remains.
		if (startTime <= 0 || !continuePlaying) {
			
			if(GameObject.FindGameObjectWithTag("Melon") != null)
				GameObject.FindGameObjectWithTag("LifeManager").GetComponent<LifeManagerScript>().TakeALife();
		}
		
		if (GameObject.FindGameObjectWithTag ("Melon") == null) {
			
			continuePlaying = false;
			// The cast binds to startTime before the multiply: 42.7 seconds left gives 42 * 10 =
			// 420.
			score += (int)startTime*10;
			if (Application.loadedLevelName == "1x04" || Application.loadedLevelName == "2x04" || Application.loadedLevelName == "3x04" || Application.loadedLevelName == "4x04" || Application.loadedLevelName == "5x04") {
				Debug.Log ("HI");
		switch (Application.loadedLevelName){
		// Sets the unlock flag for the next world. The stored score is the larger of the old best
		// and score + 5000: an old best of 6000 and a score of 800 keeps 6000.
		case "1x04":
			PlayerPrefs.SetInt ("W2",1);
			int bestScore = PlayerPrefs.GetInt ( Application.loadedLevelName ); 
			if ( bestScore >= score + 5000){
				PlayerPrefs.SetInt ( Application.loadedLevelName, bestScore );
			}else{
				PlayerPrefs.SetInt ( Application.loadedLevelName, score + 5000 );
			}
			Application.LoadLevel("Map");	
			break;
			
		case "2x04":
			PlayerPrefs.SetInt ("W3",1);
			bestScore = PlayerPrefs.GetInt ( Application.loadedLevelName ); 
			if ( bestScore >= score + 5000){
				PlayerPrefs.SetInt ( Application.loadedLevelName, bestScore );
			}else{
				PlayerPrefs.SetInt ( Application.loadedLevelName, score + 5000 );
			}
			Application.LoadLevel("Map");	
			break;
		case "3x04":
			PlayerPrefs.SetInt ("W4",1);
			bestScore = PlayerPrefs.GetInt ( Application.loadedLevelName ); 
			if ( bestScore >= score + 5000){
				PlayerPrefs.SetInt ( Application.loadedLevelName, bestScore );
			}else{
				PlayerPrefs.SetInt ( Application.loadedLevelName, score + 5000 );
			}
			Application.LoadLevel("Map");	
			break;
		case "4x04":
			PlayerPrefs.SetInt ("W5",1);
			bestScore = PlayerPrefs.GetInt ( Application.loadedLevelName ); 
			if ( bestScore >= score + 5000){
				PlayerPrefs.SetInt ( Application.loadedLevelName, bestScore );
			}else{
				PlayerPrefs.SetInt ( Application.loadedLevelName, score + 5000 );
			}
			
			Application.LoadLevel("Map");	
			break;
		case "5x04":
			// The last world has no further world, so only the score is stored.
			bestScore = PlayerPrefs.GetInt ( Application.loadedLevelName ); 
			if ( bestScore >= score + 5000){
				PlayerPrefs.SetInt ( Application.loadedLevelName, bestScore );
			}else{
				PlayerPrefs.SetInt ( Application.loadedLevelName, score + 5000 );
			}
			
			Application.LoadLevel("Map");	
			break;
		default:
			Application.LoadLevel("Map");	
			break;
		}
			} else {
				// Ordinary levels store the best score by the same rule and continue to the level
				// named in nextLevel.
				Debug.Log (Application.loadedLevelName);
				int bestScore = PlayerPrefs.GetInt ( Application.loadedLevelName ); 
				if ( bestScore >= score + 5000){
					PlayerPrefs.SetInt ( Application.loadedLevelName, bestScore );
				}else{
					PlayerPrefs.SetInt ( Application.loadedLevelName, score + 5000 );
				}
				Application.LoadLevel( nextLevel );	
			}
		}
	}
	/// <summary>
	/// Loops until the coroutine is stopped with its owner, spawning a random logo every 5 to 25
	/// seconds at a random x between -4 and 4 and a height of 5.
	/// </summary>
	IEnumerator SpawnLogo()
	{
		while ( true ) {
			yield return new WaitForSeconds(Random.Range (5f,25f) );
			Instantiate(logos[Random.Range (0,logos.Length)], new Vector2(Random.Range(-4f,4f),5), Quaternion.identity);
		}
		
	}
	void PauseMenu()
	{
		if (Input.GetKeyDown (KeyCode.Escape) && !pause) {
			Time.timeScale = 0;
			pause = !pause;
			pauseM = (GameObject)Instantiate( pauseMenu );
			
		}else if(Input.GetKeyDown (KeyCode.Escape) && pause){
			Time.timeScale = 1;
			pause = !pause;

			if(pauseM!=null)
			{
				Destroy (	pauseM.gameObject );
			}
		}
	}
	/// <summary>
	/// Adds the given points to the score; callers pass the value to gain.
	/// </summary>
	public void substractMelon(int point)
	{
		score += point;
	}
	public bool getStartPlaying()
	{
		return startPlaying;
	}
	public bool getContinuePlaying()
	{
		return continuePlaying;
	}

	public void setContinuePlaying()
	{
		continuePlaying = false;
	}

	/// <summary>
	/// Flips pause rather than clearing it, so it matches PauseMenu's state only when called while
	/// paused.
	/// </summary>
	public void Close()
	{
		Time.timeScale = 1;
		pause = !pause;
		
		if(pauseM!=null)
		{
			Destroy (	pauseM.gameObject );
		}
	}
	public void ReturnMenu()
	{
		// The time scale is restored first, because a zero scale left by the pause would carry
		// into the loaded scene.
		Time.timeScale = 1;
		Application.LoadLevel ("Map");
	}
}
