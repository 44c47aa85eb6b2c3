using UnityEngine;

/// <summary>
/// Reads the first touch for the player: a swipe holds the one direction it mostly went until the
/// finger lifts; a touch that lifts without such a move is a tap and shoots once.
/// </summary>
public class PlayerMovementTouch : MonoBehaviour {
	/// <summary>
	/// Pixels the finger must move from where it went down before the touch is a swipe.
	/// </summary>
	public float swipeThreshold = 50f;

	private PlayerScript player;
	private Vector2 startPosition;
	private bool swiped;
	private bool shooting;

	void Start () {
		player = GetComponent<PlayerScript>();
	}

	void Update () {
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch(0);
			float dx = touch.position.x - startPosition.x;
			float dy = touch.position.y - startPosition.y;
			if (touch.phase == TouchPhase.Began) {
				startPosition = touch.position;
				swiped = false;
			} else if (touch.phase == TouchPhase.Moved && !swiped && (Mathf.Abs(dx) > swipeThreshold || Mathf.Abs(dy) > swipeThreshold)) {
				swiped = true;
				bool horizontal = Mathf.Abs(dx) > Mathf.Abs(dy);
				Swipe(horizontal && dx > 0, horizontal && dx < 0, !horizontal && dy > 0, !horizontal && dy < 0);
			} else if (touch.phase == TouchPhase.Ended) {
				shooting = shooting || !swiped;
				Swipe(false, false, false, false);
			}
		}
		// Passed on each frame until the player clears it as the shot starts.
		player.setSwipeShoot(shooting);
	}

	void Swipe (bool right, bool left, bool up, bool down) {
		player.setSwipeRight(right);
		player.setSwipeLeft(left);
		player.setSwipeUp(up);
		player.setSwipeDown(down);
	}

	public void setShooting (bool state) {
		shooting = state;
	}
}
