using UnityEngine;

/// <summary>
/// A melon pops when a harpoon or its rope touches it: the harpoon goes, the melon's points go to
/// the manager, and the melon is gone.
/// </summary>
public class MelonScript : MonoBehaviour {
	public int points;

	void OnTriggerEnter2D (Collider2D coll) {
		if (coll.tag == "Harpoon") {
			// Rope segments are children of their harpoon; either harpoon script answers DestroyMe.
			Transform harpoon = coll.transform.parent != null ? coll.transform.parent : coll.transform;
			harpoon.gameObject.SendMessage("DestroyMe");
			GameObject.FindGameObjectWithTag("Manager").GetComponent<GameManagerScript>().substractMelon(points);
			Destroy(gameObject);
		}
	}
}
