/*
 * Drives a melee enemy on a NavMesh. It picks the nearest Player-tagged object, walks to it, then
 * stops and strikes on a timer, copying its state into Animator parameters every frame. With more
 * than one player, CheckTarget picks the nearest again every three seconds. Reach is
 * centre-to-centre distance, compared with attackRange plus the target's capsule radius plus this
 * object's box depth.
 */
using UnityEngine;
using System.Collections;

public class EnemyAI : MonoBehaviour {

	public AudioClip[] attackSound;
	AudioSource audioPlayer;

	[Space(10)]
	public bool running;
	public float movementSpeed = 6f;

	float reach;
	GameObject[] player;
	GameObject target;
	Health healthScript;
	Animator anim;
	UnityEngine.AI.NavMeshAgent agent;

	public float attackRange = 1f;
	public float attackSpeed = 1f;
	float attackTimer;
	public int damage = 5;
	bool attacking;
	bool moving;

	// Use this for initialization
	void Start () {
		audioPlayer = GetComponent<AudioSource> ();
		anim = GetComponent<Animator> ();
		healthScript = GetComponent<Health> ();
		anim.SetInteger ("Health", healthScript.health);
		agent = GetComponent<UnityEngine.AI.NavMeshAgent> ();
		agent.speed = movementSpeed;
		player = GameObject.FindGameObjectsWithTag ("Player");
		if (player.Length == 1) {
			target = player [0];
		} else {
			// Starting at 10000 means a player farther than that is never chosen.
			float dist = 10000f;
			for (int i = 0; i < player.Length; i++) {
				float d = Vector3.Distance (transform.position, player [i].transform.position);
				if (d < dist) {
					target = player [i];
					dist = d;
				}
			}
			StartCoroutine (CheckTarget ());
		}
	}

	void Update () {
		anim.SetInteger ("Health", healthScript.health);
		anim.SetBool ("Moving", moving);
		anim.SetBool ("Attacking", attacking);
		anim.SetBool ("Running", running);
		if (healthScript.health > 0 && target.GetComponent<Health>().health > 0) {
			reach = Vector3.Distance (transform.position, target.transform.position);
			// The enemy turns to face the target only within 10 units.
			if (reach < 10f) {
				transform.LookAt (target.transform.position);
			}
			// E.g. attackRange 1, capsule radius 0.5 and box depth 1 make the enemy keep moving
			// while it is more than 2.5 units away.
			if (reach > (attackRange + target.GetComponent<CapsuleCollider> ().radius + GetComponent<BoxCollider>().size.z)) {
				moving = true;
				attacking = false;
				// While an attack animation is still playing, the agent holds position instead of
				// chasing.
				if (!anim.GetCurrentAnimatorStateInfo (0).IsName ("Attacking") && !anim.GetCurrentAnimatorStateInfo (0).IsName ("Fast Attack")) {
					agent.SetDestination (target.transform.position);
				} else {
					agent.SetDestination (transform.position);
				}
			} else {
				if (!attacking) {
					// On first entering range, the first hit comes after half an interval (0.5 s
					// when attackSpeed is 1), then one hit every attackSpeed seconds.
					attackTimer = attackSpeed / 2;
				}
				agent.SetDestination (transform.position);
				attacking = true;
				moving = false;
				if (attackTimer > 0) {
					attackTimer -= Time.deltaTime;
				} else {
					DealDamage();
					PlaySound();
					attackTimer = attackSpeed;
				}
			}
		} else if (healthScript.health > 0) {
			// When the target is dead but this enemy is alive, it stops and idles; a dead enemy
			// gets no movement orders here.
			agent.SetDestination (transform.position);
			moving = false;
			attacking = false;
		}
	}

	IEnumerator CheckTarget() {
		while (healthScript.health > 0) {
			yield return new WaitForSeconds (3f);
			float currentReach = 10000f;
			for (int i = 0; i < player.Length; i++) {
				float reach = Vector3.Distance (transform.position, player [i].transform.position);
				if (reach < currentReach) {
					target = player [i];
					currentReach = reach;
				}
			}
		}
	}

	void DealDamage () {
		if (reach <= (attackRange + target.GetComponent<CapsuleCollider> ().radius + GetComponent<BoxCollider>().size.z)) {
			Health damageScript = target.GetComponent<Health> ();
			damageScript.TakeDamage (damage, target.transform.position, transform, false, 0, false);
		}
	}

	void PlaySound() {
		if (attackSound.Length > 0) {
			// The loop just plays the clip at the random index.
			int rnd = Random.Range (0, attackSound.Length);
			for (int i = 0; i < attackSound.Length; i++) {
				if (i == rnd) {
					audioPlayer.PlayOneShot (attackSound [i]);
					break;
				}
			}
		}
	}
}
