/*
 * Controls a level obstacle that walks a looping waypoint path, approaches the registered `Dino`
 * when near it, and, unless pacifist, attacks it every three seconds while in range. It counts
 * itself once toward the level's obstacle total at start. `Kill` takes one of three lives, and the
 * last hit removes it from that total.
 */
using UnityEngine;

public class Character : MonoBehaviour {
	public bool pacifist;
	public Transform[] waypoints;
	public float speed;
	public float rotSpeed;
	Animation anim;
	public bool isPerson;

	int currentWaypoint;
	Vector3 lookDirection;
	Quaternion lookRotation;
	bool attacking;
	int lives = 3;
	bool dead;
	float attackTime;
	float origSpeed;
	BoxCollider col;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animation>();
		LevelController.Instance.AddObstacles(1);
		col = GetComponentInChildren<BoxCollider>();
		origSpeed = speed;
	}

	public void Kill() {
		if (dead)
			return;

		// The first two hits play the hurt animation and freeze the character for 1 s through
		// `ResetKill`. The third hit marks it dead and counts it as destroyed.
		lives--;
		SoundsManager.Instance.PlaySound(SoundsManager.sounds.bocina, 1);
		if (lives > 0) {
			anim.Stop();
			anim.Play("hurt");
			speed = 0;
			Invoke("ResetKill", 1);
		}
		else {
			LevelController.Instance.AddObstacles(-1);
			anim.Stop();
			anim.Play("death");
			dead = true;
		}
	}

	void ResetKill() {
		anim.Stop();
		anim.Play("walk");
		speed = origSpeed;
	}

	// Update is called once per frame
	void FixedUpdate () {
		if (!LevelController.Instance.playing || dead)
			return;

		// The ranges grow with half the collider's scaled width. With `size.x` 4 and scale 1, that
		// half-width is 2: the character walks toward the target from within 12 units and stops at
		// 2.
		if (Vector3.Distance(transform.position, LevelController.Instance.Dino.transform.position) < 10 + col.size.x * col.gameObject.transform.localScale.x / 2) {
			if (Vector3.Distance(transform.position, LevelController.Instance.Dino.transform.position) > col.size.x * col.gameObject.transform.localScale.x / 2) {
				Vector3 newDir = (LevelController.Instance.Dino.transform.position - transform.position).normalized;
				lookRotation = Quaternion.LookRotation(newDir);
				transform.rotation = lookRotation;
				transform.Translate(Vector3.forward * 2 * Time.deltaTime, Space.Self);
			}
		}

		// Attack range is 7 units plus the same half-width. While in range, the character leaves
		// its path for the frame, even when pacifist.
		attacking = Vector3.Distance(transform.position, LevelController.Instance.Dino.transform.position) < 7 + col.size.x * col.gameObject.transform.localScale.x / 2;

		if (attacking && !pacifist) {
			attackTime += Time.deltaTime;
			if (attackTime >= 3) {
				anim.Stop();
				anim.Play("attack");
				speed = origSpeed;
				Invoke("ResetKill", 1);
				
				attackTime = 0;
				SoundsManager.Instance.PlaySound(SoundsManager.sounds.bocina, 1);

				LevelController.Instance.Dino.GetComponent<ProjectileShoter>().FakeDmg();
			}
			return;
		}

		if (waypoints.Length < 1)
			return;

		lookDirection = waypoints[currentWaypoint].position - transform.position;
		transform.LookAt(waypoints[currentWaypoint]);

		if (Vector3.Distance(transform.position, waypoints[currentWaypoint].position) > 1) {
			
			transform.Translate(Vector3.forward * speed * Time.fixedDeltaTime, Space.Self);
		}
		else {
			// Reaching a waypoint within 1 unit moves on to the next one, wrapping to the first
			// after the last.
			currentWaypoint++;
			currentWaypoint %= waypoints.Length;
		}
	}
}
