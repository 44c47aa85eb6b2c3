using UnityEngine;
using UnityEngine.UI;

public class HarpoonScript : MonoBehaviour {
	private float speed = 15f; 
	public GameObject rope;
	public GameObject border;
	public Sprite harpoon2;
	public Sprite rope2;
	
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
	bool done;
	// Use this for initialization
	void Start () {
		cam = Camera.main;
		Vector2 minimumPosition = cam.ScreenToWorldPoint (Vector2.zero);
		// Top edge is taken as the mirror of the bottom edge, so the camera is assumed centred on
		// y = 0. E.g. bottom -5, border extents 0.5, gives 4.5.
		maxHeight = (Mathf.Abs (minimumPosition.y) - border.renderer.bounds.extents.y);
		harpoonHeight = this.renderer.bounds.extents.y;
		// Stops the harpoon's centre one half-height below the border. With half-height 0.3 the
		// target y is 4.2.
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
			// Once the harpoon has climbed past ropeCount segment heights, the next segment goes
			// ropeCount heights below it, so the rope stays attached to the start point.
			if (transform.position.y > harpoonY + (rope.renderer.bounds.size.y * ropeCount)){ //El harpon sube lo suficiente como para poner la siguiente cuerda
				actualRope = (GameObject)Instantiate (rope, new Vector2 (transform.position.x, transform.position.y - (rope.renderer.bounds.size.y * ropeCount)), Quaternion.identity);
				actualRope.transform.parent = transform;
				ropeCount++;
			}
		} else if (transform.position.y >= targetPosition.y && !done) {

			// The journey ends on the target itself, as Lerp can round just off it. The flag keeps
			// the last segment and sprite swap to a single run.
			done = true;
			actualRope = (GameObject)Instantiate (rope, new Vector2 (transform.position.x, transform.position.y - (rope.renderer.bounds.size.y * ropeCount)), Quaternion.identity);
			actualRope.transform.parent = transform;
			EndHarpoonShoot ();
		}
	}

	void EndHarpoonShoot(){
		SpriteRenderer[] ropes = gameObject.transform.GetComponentsInChildren <SpriteRenderer> ();
		SpriteRenderer harpoon = GetComponent<SpriteRenderer> ();
		// GetComponentsInChildren also returns the harpoon's own renderer, so this expects
		// childCount + 1 entries, one per rope child.
		for (int i=0; i<=gameObject.transform.childCount;i++) ropes[i].sprite = rope2;
		harpoon.sprite = harpoon2;
	}

	
	public void DestroyMe(){
		Destroy(gameObject);
	}
}
