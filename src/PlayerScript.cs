/*
 * Controls a touch-driven player. Input setters raise flags that Update reads each frame to shoot,
 * climb or walk, while FixedUpdate samples ground and ladder overlaps at groundCheck. A shot
 * freezes the body for 0.2 s and spawns a projectile chosen by the current weapon. Trigger and
 * collision handlers share the damage, pickup and breakable-block logic, and the trigger handler
 * also records ladder bounds; weapon pickups last 30 s and invincibility absorbs one hit. Update
 * does nothing once dead or while the manager reports play has stopped.
 */
using System.Collections;
using UnityEngine;

public class PlayerScript : MonoBehaviour {
	public LayerMask whatIsGround;
	public LayerMask whatIsLadder;
	public Transform groundCheck;

	public GameObject normalHarpoon;
	public GameObject harpoonPrefab;
	public GameObject bullet;

	private Animator anim;
	private Color normalColor;
	private PlayerMovementTouch playerMoveScr;
	private GameManagerScript manager;
	private LifeManagerScript lifeManager;
	private Rigidbody2D rig;
	private GameObject actualHarpoon;
	private Color32 colorInvenc =  new Color32(234, 219, 17, 255);

	private bool grounded;
	private bool canClimb;
	private bool isClimbing;
	private bool climbingFall;
	private bool shooting;
	private bool goRight;
	private bool goLeft;
	private bool swipeUp;
	private bool swipeDown;
	private bool touchShoot;
	private bool dead;
	private bool invencible;
	private bool contact;

	/// <summary>
	/// Starts true and must match the sign of localScale.x, because FlipCharacter toggles both
	/// together and ChooseWeapon uses that sign to place shots ahead of the player.
	/// </summary>
	private bool isFacingRight = true;
	private float radius = 0.2f;
	private float speed;
	private float gravity;
	private float ladderX;
	private float ladderHeight;
	private float ladderPosY;
	private float groundY;
	private int weapon;
	private int weaponPickups;

	void Start () {
		anim = GetComponent<Animator>();
		playerMoveScr = GetComponent<PlayerMovementTouch>();
		manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<GameManagerScript>();
		lifeManager = GameObject.FindGameObjectWithTag("LifeManager").GetComponent<LifeManagerScript>();

		rig = GetComponent<Rigidbody2D>();
		// Top surface of the ground: centre y plus half the renderer height. Climbing down stops
		// at this level.
		groundY = GameObject.FindGameObjectWithTag("Ground").transform.position.y + GameObject.FindGameObjectWithTag("Ground").renderer.bounds.extents.y;
		// The original gravity scale is kept so it can be restored after a ladder sets it to 0.
		gravity = rig.gravityScale;
		normalColor = renderer.material.color;
	}
	
	void FixedUpdate (){
		grounded = Physics2D.OverlapCircle(groundCheck.position, radius, whatIsGround);
		canClimb = Physics2D.OverlapCircle(groundCheck.position, radius, whatIsLadder);
	}

	void Update () {
		if (manager.getContinuePlaying() && !dead) {
			// A shot starts only from the ground and never while one is in progress; the shooting
			// flag then blocks movement and ladder handling until Shoot clears it.
			if (!shooting && touchShoot && grounded) {
				shooting = true;
				playerMoveScr.setShooting(false);
				ShootMethod();
			}

			// Over a ladder but off the ground, the collider becomes a trigger, so the body stops
			// colliding with solid geometry while climbing.
			if (canClimb && !grounded) {
				gameObject.collider2D.isTrigger = true;
			} else {
				gameObject.collider2D.isTrigger = false;
			}

			if (!shooting) {
				if (canClimb) {
					rig.gravityScale = 0;
					// Ladder input is handled only when horizontal speed is below 0.1, so a
					// walking player ignores swipes.
					if (Mathf.Abs(speed) < 0.1) {
						ClimbLadderAndFall();
					}
				} else {
					rig.gravityScale = gravity;
				}
				moveCharacter();
			}

			anim.SetBool ("Grounded", grounded);
			anim.SetFloat ("Speed", Mathf.Abs (speed));
			anim.SetBool ("Shooting", shooting);
			anim.SetBool ("CanClimb", canClimb);
			anim.SetBool ("Climbing", isClimbing);
			anim.SetBool ("ClimbFall", climbingFall);

			// At speed 0 neither branch runs, so the player keeps facing the last direction.
			if (speed > 0 && !isFacingRight) {
				FlipCharacter();
			} else if (speed < 0 && isFacingRight) {
				FlipCharacter();
			}

		}
	}

	void FlipCharacter(){
		isFacingRight = !isFacingRight;
		Vector2 scale = transform.localScale;
		scale.x *= -1;
		transform.localScale = scale;
	}

	void moveCharacter(){
		// Velocity is set only when grounded and not climbing, so in the air x velocity and speed
		// keep their last values. goRight wins if both flags are set.
		if (!isClimbing && grounded){
			if (goRight || goLeft) {
				if (goRight){
					speed = 7.5f;
					rig.velocity = new Vector2(speed, rig.velocity.y);
				} else if (goLeft){
					speed = -7.5f;
					rig.velocity = new Vector2(speed, rig.velocity.y);
				}
			} else {
				Vector2 tmpVel = rig.velocity;
				tmpVel.x = 0;
				rig.velocity = tmpVel;
				speed = 0;
			}
		}
	}

	void ClimbLadderAndFall() {
		// Each frame moves 0.15 units up, snapped to the ladder's x, until ladderHeight is reached
		// or a breakable block is touched.
		if (swipeUp && transform.position.y < ladderHeight && !contact) {
			gameObject.collider2D.isTrigger = true;
			isClimbing = true;
			Vector2 posicionF = transform.position;
			posicionF.y += 0.15f;
			posicionF.x = ladderX;
			transform.position = posicionF;
		} else if (swipeDown && transform.position.y > groundY && (!grounded || transform.position.y > ladderPosY)){
			gameObject.collider2D.isTrigger = true;
			climbingFall = true;
			isClimbing = false;
			Vector2 posicionF = transform.position;
			posicionF.y -= 0.15f;
			posicionF.x = ladderX;
			transform.position = posicionF;
		} else if (!grounded) {
			gameObject.collider2D.isTrigger = true;
			isClimbing = false;
			climbingFall = true;
		} else if (grounded) {
			isClimbing = false;
			climbingFall = false;
			gameObject.collider2D.isTrigger = false;
		}
	}
	
	void ShootMethod(){
		speed = 0;
		// The body is made kinematic, so physics does not move it during the 0.2 s shot.
		rigidbody2D.isKinematic = true;
		StartCoroutine (Shoot ());
	}

	private IEnumerator Shoot(){
		// Only one harpoon is tracked, and it is destroyed before the next shot.
		if (actualHarpoon != null) {
			Destroy(actualHarpoon.gameObject);
		}
		ChooseWeapon (weapon);
		yield return new WaitForSeconds (.2f);
		shooting = false;
		rigidbody2D.isKinematic = false;
	}
	
	void OnTriggerEnter2D (Collider2D coll) {
		if (!dead) {
			if (coll.gameObject.tag == "Ladder") {
				ladderX = coll.transform.position.x;
				// The limit is the ladder's centre plus twice its full height: for centre y 1 and
				// height 2, climbing stops at 5.
				ladderHeight = coll.transform.position.y + coll.renderer.bounds.size.y * 2;
				ladderPosY = coll.transform.position.y;
			}

			if (coll.gameObject.tag == "Enemy" || coll.gameObject.tag == "Melon") {
				// An invincible player survives the hit. quitInvencible restores the colour at
				// once but clears invincibility only after 0.5 s, so further hits in that window
				// also do no harm.
				if (!dead && !invencible) {
					dead = true;
					lifeManager.TakeALife();
				} else if (!dead && invencible){
					StartCoroutine(quitInvencible());
				}
			}

			if (coll.gameObject.tag == "Bullet") {
				lifeManager.TakeALife();
			}

			if (coll.gameObject.tag == "Electro") {
				weapon = 1;
				Destroy (coll.gameObject);
				// Each pickup starts a 30 s timer; only the newest one resets the weapon to 0.
				StartCoroutine(weaponTime());
			} else if (coll.gameObject.tag == "Indie") {
				weapon = 2;
				Destroy (coll.gameObject);
				StartCoroutine(weaponTime());
			} else if (coll.gameObject.tag == "Rock") {
				weapon = 3;
				Destroy (coll.gameObject);
				StartCoroutine(weaponTime());
			} else if (coll.gameObject.tag == "Invencible") {
				// This pickup also starts a weaponTime timer, which can reset weapon to 0 but
				// never ends invincibility.
				Glow();
				Destroy (coll.gameObject);
				StartCoroutine(weaponTime());
			}
			
			if (coll.gameObject.tag == "Drink") {
				manager.substractMelon(500);
				Destroy (coll.gameObject);
			}
			
			if (coll.gameObject.tag == "BreakableBlock") {
				// While touching a breakable block, climbing up is blocked; both exit handlers
				// clear the flag.
				contact = true;
			}
		}
	}

	void OnCollisionEnter2D (Collision2D other) {
		if (!dead) {
			if (other.gameObject.tag == "Melon" || other.gameObject.tag == "Enemy") {
				if (!dead && !invencible) {
					dead = true;
					lifeManager.TakeALife();
				} else if (!dead && invencible){
					StartCoroutine(quitInvencible());
				}
			}

			if (other.gameObject.tag == "Drink") {
				manager.substractMelon(500);
				Destroy (other.gameObject);
			}

			if (other.gameObject.tag == "Electro") {
				weapon = 1;
				Destroy (other.gameObject);
				StartCoroutine(weaponTime());
			} else if (other.gameObject.tag == "Indie") {
				weapon = 2;
				Destroy (other.gameObject);
				StartCoroutine(weaponTime());
			} else if (other.gameObject.tag == "Rock") {
				weapon = 3;
				Destroy (other.gameObject);
				StartCoroutine(weaponTime());
			} else if (other.gameObject.tag == "Invencible") {
				Glow();
				Destroy (other.gameObject);
				StartCoroutine(weaponTime());
			}

			if (other.gameObject.tag == "BreakableBlock") {
				contact = true;
			}
		}
	}

	void OnTriggerExit2D (Collider2D coll) {
		if (coll.gameObject.tag == "BreakableBlock") {
			contact = false;
		}
	}

	void OnCollisionExit2D (Collision2D coll) {
		if (coll.gameObject.tag == "BreakableBlock") {
			contact = false;
		}
	}

	/// <summary>
	/// Marks the player dead, plays the death animation, turns the collider into a trigger and
	/// pushes the body upward.
	/// </summary>
	public void DIE(){
		dead = true;
		anim.SetBool ("Dead", dead);
		GetComponent<BoxCollider2D>().isTrigger = true;
		rigidbody2D.AddForce(new Vector2(0, 500));
	}

	/// <summary>
	/// The spawn x is offset by a fraction of the half-width times the facing sign: with extents.x
	/// 0.5 facing left, the shot appears 0.25 left of centre. Case 2 spawns two harpoons, and
	/// actualHarpoon holds the second.
	/// </summary>
	void ChooseWeapon(int i){
		switch (i) {
		case 0:
			actualHarpoon = (GameObject)Instantiate(normalHarpoon, new Vector2(transform.position.x + renderer.bounds.extents.x * 0.5f * transform.localScale.x, transform.position.y), Quaternion.identity);
			break;
		case 1:
			actualHarpoon = (GameObject)Instantiate(harpoonPrefab, new Vector2(transform.position.x + renderer.bounds.extents.x * 0.5f * transform.localScale.x, transform.position.y), Quaternion.identity);
			break;
		case 2:
			actualHarpoon = (GameObject)Instantiate(normalHarpoon, new Vector2(transform.position.x + renderer.bounds.extents.x * 0.25f * transform.localScale.x, transform.position.y), Quaternion.identity);
			actualHarpoon = (GameObject)Instantiate(normalHarpoon, new Vector2(transform.position.x + renderer.bounds.extents.x * 0.5f * transform.localScale.x, transform.position.y), Quaternion.identity);
			break;
		case 3:
			actualHarpoon = (GameObject)Instantiate(bullet, new Vector2(transform.position.x + renderer.bounds.extents.x * 0.5f * transform.localScale.x, transform.position.y), Quaternion.identity);
			break;
		default:
			break;
		}
	}

	private IEnumerator weaponTime(){
		// Example: a pickup at 0 s gets number 1 and another at 10 s gets 2. At 30 s the first
		// timer sees 2 and leaves the weapon; at 40 s the second resets it.
		int pickup = ++weaponPickups;
		yield return new WaitForSeconds(30);
		// A newer pickup's timer is left to end its weapon.
		if (pickup == weaponPickups) {
			weapon = 0;
		}
	}

	private void Glow(){
		invencible = true;
		renderer.material.color = colorInvenc;
	}

	private IEnumerator quitInvencible(){
		renderer.material.color = normalColor;
		yield return new WaitForSeconds(.5f);
		invencible = false;
	}

	//---------------------------------------------------------------------------
	// Setter methods
	//---------------------------------------------------------------------------
	public void setSwipeRight(bool state){
		// These flags are read each Update and are never cleared here, so each keeps the value its
		// caller last set.
		goRight = state;
	}
	
	public void setSwipeLeft(bool state){
		goLeft = state;
	}
	
	public void setSwipeUp(bool state){
		swipeUp = state;
	}

	public void setSwipeDown(bool state){
		swipeDown = state;
	}

	public void setSwipeShoot(bool state){
		touchShoot = state;
	}
}
