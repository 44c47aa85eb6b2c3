/*
 * Keeps one music player alive across scene loads and switches its clip to match each scene that
 * loads. Main uses song 0 and Map uses song 1. The x04 levels use song 7, except 5x04, which uses
 * song 8. Other scenes leave the current song playing.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {

	// Singleton design pattern
	private static MusicManager instance = null;
	public static MusicManager Instance { get { return instance; } }
	

	public AudioClip[] songs;
	public AudioSource myAudio;

	void Awake() {
		// A copy arriving with a reloaded scene destroys itself, so the first instance keeps
		// playing without a restart.
		if (instance != null && instance != this) { 
			Destroy(this.gameObject); 
			return; 
		} else { 
			instance = this; 
		} 
		DontDestroyOnLoad(this.gameObject); 
	}

	void Start () {
		myAudio.Play ();
	}
	
	void OnLevelWasLoaded () {

	switch(Application.loadedLevelName){
		
		case "Main":
			myAudio.clip = songs[0];
			if (myAudio!= null) {
				myAudio.Play ();
			}
			break;
		case "Map":
			myAudio.clip = songs[1];
			if (myAudio!= null) {
				myAudio.Play ();
			}
			break;
		case "1x04":
			myAudio.clip = songs[7];
			if (myAudio!= null) {
				myAudio.Play ();
			}
			break;
		case "2x04":
			myAudio.clip = songs[7];
			if (myAudio!= null) {
				myAudio.Play ();
			}
			break;
		case "3x04":
			myAudio.clip = songs[7];
			if (myAudio!= null) {
				myAudio.Play ();
			}
			break;
		case "4x04":
			myAudio.clip = songs[7];
			if (myAudio!= null) {
				myAudio.Play ();
			}
			break;
		case "5x04":
			myAudio.clip = songs[8];
			if (myAudio!= null) {
				myAudio.Play ();
			}
			break;
			}
	}	
	
	/// <summary>
	/// i must be a valid index into songs; the new clip starts from the beginning.
	/// </summary>
	public void changeMusic(int i)
	{
			myAudio.clip = songs [i];
			if (myAudio!= null) {
					myAudio.Play ();
		}
	}
}
