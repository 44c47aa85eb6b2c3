using UnityEngine;
using UnityEngine.UI;

public class NormalHarpoon : MonoBehaviour {
	private float speed = 15f; 
	public GameObject rope;
	public GameObject border;
	
	private Camera cam;
	private GameObject actualRope;
	Vector2 targetPosition;
	Vector2 harpoonPosition;
	float maxHeight;
	float harpoonHeight;
	float harpoonY;
	int ropeCount = 1;
	float startTime;
	float journeyLength;

	void Start () {
		cam = Camera.main;
		Vector2 minimumPosition = cam.ScreenToWorldPoint (Vector2.zero);
		// Top edge is taken as the mirror of the bottom edge, so the camera is assumed centred on
		// y = 0.
		maxHeight = (Mathf.Abs (minimumPosition.y) - border.renderer.bounds.extents.y);
		harpoonHeight = this.renderer.bounds.extents.y;
		targetPosition = new Vector2 (transform.position.x, (maxHeight - harpoonHeight));
		harpoonPosition = new Vector2 (transform.position.x, transform.position.y);
		harpoonY = harpoonPosition.y;
		startTime = Time.time;
		journeyLength = Vector2.Distance (harpoonPosition, targetPosition);
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.position.y < targetPosition.y) {
			float distCovered = (Time.time - startTime) * speed; //Velocidad a la que sube el harpón
			float fracJourney = distCovered / journeyLength;
			transform.position = fracJourney < 1 ? Vector2.Lerp (harpoonPosition, targetPosition, fracJourney) : targetPosition; //Movimiento
			// A new segment is added after each further segment height climbed, placed at the
			// trailing end of the rope.
			if (transform.position.y > harpoonY + (rope.renderer.bounds.size.y * ropeCount)){ //El harpon sube lo suficiente como para poner la siguiente cuerda
				actualRope = (GameObject)Instantiate (rope, new Vector2 (transform.position.x, transform.position.y - (rope.renderer.bounds.size.y * ropeCount)), Quaternion.identity);
				actualRope.transform.parent = transform;
				ropeCount++;
			}
		} else if (transform.position.y >= targetPosition.y) {
			// The journey ends on the target itself, as Lerp can round just off it. The rope
			// segments are children and are destroyed with the harpoon.
			Destroy(this.gameObject);
		}
	}
	public void DestroyMe(){
		Destroy(gameObject);
	}
}
