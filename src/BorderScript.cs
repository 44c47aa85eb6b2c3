/*
 * Places eight border objects around the edges and corners of the main camera's view. Indices 0 to
 * 3 go to the left, top, right and bottom edges, and 4 to 7 go to the bottom-left, top-left,
 * top-right and bottom-right corners.
 */
using UnityEngine;

public class BorderScript : MonoBehaviour {
	public GameObject[] borders;
	
	// Use this for initialization
	void Start () {
		
		Vector2 BottomLeftCameraCorner = Camera.main.ScreenToWorldPoint(Vector2.zero);
		
		// Half of the extent, so a quarter of border 0's full height. Each border is pulled inward
		// by this amount; with an extent of 1 and a bottom-left corner of (-8,-5), border 0 lands
		// at (-7.5,0).
		float colliderSize = borders[ 0 ].renderer.bounds.extents.y /2 ;
		
		borders[0].transform.position = new Vector2(BottomLeftCameraCorner.x + colliderSize ,0);
		// Mathf.Abs mirrors the bottom-left corner through the origin, so opposite edges only line
		// up when the view is centred on the world origin.
		borders[1].transform.position = new Vector2(0,Mathf.Abs(BottomLeftCameraCorner.y) - colliderSize );
		borders[2].transform.position = new Vector2(Mathf.Abs(BottomLeftCameraCorner.x) - colliderSize ,0);
		borders[3].transform.position = new Vector2(0,BottomLeftCameraCorner.y + colliderSize);
		
		borders[4].transform.position = new Vector2(BottomLeftCameraCorner.x + colliderSize ,BottomLeftCameraCorner.y + colliderSize);
		borders[5].transform.position = new Vector2(BottomLeftCameraCorner.x + colliderSize ,Mathf.Abs(BottomLeftCameraCorner.y) - colliderSize);
		borders[6].transform.position = new Vector2(Mathf.Abs(BottomLeftCameraCorner.x) - colliderSize ,Mathf.Abs(BottomLeftCameraCorner.y) - colliderSize);
		borders[7].transform.position = new Vector2(Mathf.Abs(BottomLeftCameraCorner.x) - colliderSize ,BottomLeftCameraCorner.y + colliderSize);
	}
	

}
