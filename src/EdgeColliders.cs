/*
 * Builds four invisible box colliders, one past each screen edge, on layer 15, and parents them to
 * this object. Screen size and camera position are read once in Start, so the walls do not follow
 * later camera moves or resolution changes. Each wall is four units deep and pushed inward by the
 * height of the border object, so it overlaps the visible border instead of sitting beyond it.
 */
using UnityEngine;

public class EdgeColliders : MonoBehaviour {
	public GameObject border;
	/// <summary>
	/// Never assigned here, so every wall sits at its default z of zero.
	/// </summary>
	float zPosition ;
	
	float colliderDepth = 4.0f;
	
	float borderHeight;
	
	Vector2 screenSize;
	
	Transform topCollider;
	Transform bottomCollider;
	Transform leftCollider;
	Transform rightCollider;
	
	Vector3 cameraPos;
	// Use this for initialization
	void Start () {
		borderHeight = border.renderer.bounds.extents.y;
		
		topCollider = new GameObject().transform ;
		bottomCollider = new GameObject().transform ;
		rightCollider = new GameObject().transform ;
		leftCollider = new GameObject().transform ;
		
		
		topCollider.name = "TopCollider";
		bottomCollider.name = "BottomCollider";
		rightCollider.name = "RightCollider";
		leftCollider.name = "LeftCollider";
		
		topCollider.gameObject.layer = 15;
		bottomCollider.gameObject.layer = 15;
		rightCollider.gameObject.layer = 15;
		leftCollider.gameObject.layer = 15;
		
		// The added collider keeps its default unit size, so the localScale set below is its world
		// size.
		topCollider.gameObject.AddComponent<BoxCollider2D>();
		bottomCollider.gameObject.AddComponent<BoxCollider2D>();
		rightCollider.gameObject.AddComponent<BoxCollider2D>();
		leftCollider.gameObject.AddComponent<BoxCollider2D>();
		
		topCollider.parent = transform;
		bottomCollider.parent = transform;
		rightCollider.parent = transform;
		leftCollider.parent = transform;
		
		
		
		cameraPos = Camera.main.transform.position;
		// Half the visible width in world units. With an orthographic view ten units wide, this
		// gives 5.
		screenSize.x = Vector2.Distance(Camera.main.ScreenToWorldPoint(new Vector2(0, 0)), Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0)))*.5f;
		screenSize.y = Vector2.Distance(Camera.main.ScreenToWorldPoint(new Vector2(0,0)), Camera.main.ScreenToWorldPoint(new Vector2(0, Screen.height)))*.5f;
		
		rightCollider.localScale = new Vector3(colliderDepth, screenSize.y*2, colliderDepth);
		// Centre = edge + half depth - border height. With cam.x 0, half width 8, depth 4 and
		// border height 0.5, that is 8 + 2 - 0.5 = 9.5, so the inner face is at 7.5.
		rightCollider.position = new Vector3(cameraPos.x + screenSize.x + rightCollider.localScale.x *.5f - borderHeight, cameraPos.y, zPosition);
		
		leftCollider.localScale = new Vector3(colliderDepth, screenSize.y*2, colliderDepth);
		leftCollider.position = new Vector3(cameraPos.x - screenSize.x - leftCollider.localScale.x *.5f + borderHeight, cameraPos.y, zPosition);
		
		topCollider.localScale = new Vector3((screenSize.x*2), colliderDepth, colliderDepth);
		topCollider.position = new Vector3(cameraPos.x, cameraPos.y + screenSize.y + topCollider.localScale.y *.5f - borderHeight, zPosition);
		
		bottomCollider.localScale = new Vector3( (screenSize.x*2), colliderDepth, colliderDepth);
		bottomCollider.position = new Vector3(cameraPos.x, cameraPos.y - screenSize.y - bottomCollider.localScale.y *.5f + borderHeight, zPosition);
	}
}
