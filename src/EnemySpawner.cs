/*
 * Waits 4 seconds, then spawns an enemy at the left or right screen edge, at the spawner's height,
 * and repeats every 3 to 10 seconds.
 */
using System.Collections;
using UnityEngine;

public class EnemySpawner : MonoBehaviour {
	public GameObject enemy;

	private float screenWorldX;

	// Use this for initialization
	void Start () {
		// The bottom-left screen corner gives the left edge; its absolute x is mirrored for the
		// right edge.
		screenWorldX = Mathf.Abs(Camera.main.ScreenToWorldPoint(Vector2.zero).x);
		StartCoroutine (spawn());
	}
	
	private IEnumerator spawn(){
		yield return new WaitForSeconds (4);
		while(true) {
			int r = Random.Range (0, 2);
			if (r == 0) {
				Instantiate (enemy, new Vector2 (screenWorldX, transform.position.y), Quaternion.identity);
			} else {
				Instantiate (enemy, new Vector2 (-screenWorldX, transform.position.y), Quaternion.identity);
			}
			yield return new WaitForSeconds (Random.Range (3f, 10f));
		}
	}
}
