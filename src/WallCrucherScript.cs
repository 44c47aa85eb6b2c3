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
		// 0.1 a second, so the walls close in at one pace at any frame rate and stop while the
		// time scale is zero.
		wallL.transform.position = new Vector2 (wallL.transform.position.x + 0.1f * Time.deltaTime, 0);
		wallR.transform.position = new Vector2 (wallR.transform.position.x -0.1f * Time.deltaTime, 0);
	}
	

}
