/*
 * Shows the cookie consent panel at start until Accept stores Cookies as 1 in PlayerPrefs, after
 * which later starts skip it. openWeb opens an external policy page.
 */
using UnityEngine;

public class ShowCookies : MonoBehaviour {
	public GameObject panelCookies;
	// Use this for initialization
	void Start () {

		int cookie = PlayerPrefs.GetInt ("Cookies");
		if (cookie == 0) {
			panelCookies.SetActive (true);
		} else {
			return;
		}

	}

	public void openWeb()
	{
	
		Application.OpenURL ("http://www.google.com/intl/en/policies/privacy/partners/");

	}

	public void Accept()
	{
		PlayerPrefs.SetInt ("Cookies", 1);
		panelCookies.SetActive (false);
	}

}
