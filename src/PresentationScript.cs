using UnityEngine;

/// <summary>
/// The presentation shown before the first map; the main menu goes straight to the map once it
/// has been closed.
/// </summary>
public class PresentationScript : MonoBehaviour {
	public void Continue () {
		PlayerPrefs.SetInt("Interface", 1);
		Application.LoadLevel("Map");
	}
}
