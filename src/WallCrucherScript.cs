using UnityEngine;

public class WallCrucherScript : MonoBehaviour {

	// Use this for initialization
	public GameObject wallR;
	public GameObject wallL;
	void Start () {
		// Walls start at the screen edges; this assumes the camera is centered at x = 0.
		float wallPosition = Mathf.Abs ( Camera.main.ScreenToWorldPoint (Vector2.zero).x );
		wallR.transform.position = new Vector2 (wallPosition, 0);
		wallL.transform.position = new Vector2 (-wallPosition, 0);
	}

	void Update()
	{
		// The step is per frame, not per second, so the walls close in faster at higher frame
		// rates, even while the time scale is zero.
		wallL.transform.position = new Vector2 (wallL.transform.position.x + 0.002f, 0);
		wallR.transform.position = new Vector2 (wallR.transform.position.x -0.002f, 0);
	}
	

}
