/*
 * Builds the leaderboard text from stored best scores for levels 1x01 to 5x04 and appends their
 * total. Escape quits the game unless the leaderboard or credits panel is open, in which case it
 * closes them. Buttons load the next scene, open a web page, or show a panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour {

	public Text laderboard;
	public GameObject panel;
	public GameObject Credits;
	private bool canClose = true;

	// Use this for initialization
	void Start () {

		laderboard.text += "\n\n\t1x01\t"+PlayerPrefs.GetInt ("1x01").ToString ();
		laderboard.text += "\n\t1x02\t"+PlayerPrefs.GetInt ("1x02").ToString ();
		laderboard.text += "\n\t1x03\t"+PlayerPrefs.GetInt ("1x03").ToString ();
		laderboard.text += "\n\t1x04\t"+PlayerPrefs.GetInt ("1x04").ToString ();

		laderboard.text += "\n\t2x01\t"+PlayerPrefs.GetInt ("2x01").ToString ();
		laderboard.text += "\n\t2x02\t"+PlayerPrefs.GetInt ("2x02").ToString ();
		laderboard.text += "\n\t2x03\t"+PlayerPrefs.GetInt ("2x03").ToString ();
		laderboard.text += "\n\t2x04\t"+PlayerPrefs.GetInt ("2x04").ToString ();

		laderboard.text += "\n\t3x01\t"+PlayerPrefs.GetInt ("3x01").ToString ();
		laderboard.text += "\n\t3x02\t"+PlayerPrefs.GetInt ("3x02").ToString ();
		laderboard.text += "\n\t3x03\t"+PlayerPrefs.GetInt ("3x03").ToString ();
		laderboard.text += "\n\t3x04\t"+PlayerPrefs.GetInt ("3x04").ToString ();

		laderboard.text += "\n\t4x01\t"+PlayerPrefs.GetInt ("4x01").ToString ();
		laderboard.text += "\n\t4x02\t"+PlayerPrefs.GetInt ("4x02").ToString ();
		laderboard.text += "\n\t4x03\t"+PlayerPrefs.GetInt ("4x03").ToString ();
		laderboard.text += "\n\t4x04\t"+PlayerPrefs.GetInt ("4x04").ToString ();

		laderboard.text += "\n\t5x01\t"+PlayerPrefs.GetInt ("5x01").ToString ();
		laderboard.text += "\n\t5x02\t"+PlayerPrefs.GetInt ("5x02").ToString ();
		laderboard.text += "\n\t5x03\t"+PlayerPrefs.GetInt ("5x03").ToString ();
		laderboard.text += "\n\t5x04\t"+PlayerPrefs.GetInt ("5x04").ToString ();



		// Rebuilds the same twenty keys shown above: i 1 to 5 and e 1 to 4 give names such as
		// "3x02". A level with no stored score counts as 0.
		int totalScore = 0;
		for (int i = 1; i < 6; ++i) {
			for(int e = 1; e<5; ++e)
			{
				int cScore = PlayerPrefs.GetInt(i.ToString()+ "x0"+e.ToString());
				totalScore += cScore;
			}
		}
		laderboard.text += "\n\n\tTotal Score\t\n\t\t"+totalScore.ToString();
	}
	void Update()
	{
		// canClose is tested before it is reset below, so the press that closes an open panel does
		// not also quit.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			
			if(canClose)
			{
				CloseGame();
			}
			// Hides both panels whenever a Panel-tagged object exists, whichever of them is open.
			if(GameObject.FindGameObjectWithTag("Panel")!=null)
			{
				panel.SetActive (false);
				Credits.SetActive (false);
				canClose = true;
			}
		}

	}

	public void loadMap()
	{
		int interfaceShown = PlayerPrefs.GetInt ("Interface");
		// A stored value of zero, which is also what an unset key reads as, sends the player to
		// the presentation scene first; any other value goes straight to Map.
		if (interfaceShown == 0) {
			
			Application.LoadLevel("InterfacePresentation");
		} else {
			
			Application.LoadLevel("Map");
	
		}
	}
	public void OpenFacebook()
	{
		// Picks one of two pages by comparing today's date with fixed limits; outside the fixed
		// year it always opens the second page.
		if (System.DateTime.Today.Year == 2015) {
			if (System.DateTime.Today.Month <= 8 && System.DateTime.Today.Day <= 8 || System.DateTime.Today.Month < 8 && System.DateTime.Today.Day <= 31) {
				Application.OpenURL ("https://www.facebook.com/examplefestival?fref=ts");
			} else {
				Application.OpenURL ("https://www.facebook.com/examplestudio?fref=ts");
			}		
		} else {
			Application.OpenURL ("https://www.facebook.com/examplestudio?fref=ts");
		}			
	}

	public void ShowLaderboard()
	{
		panel.SetActive (true);
		// Blocks quitting, so the next Escape closes the panel instead.
		canClose = false;
	}

	public void ShowCredits()
	{
		Credits.SetActive (true);
		canClose = false;
	}
	
	private void CloseGame()
	{
		Application.Quit ();
	}

}
