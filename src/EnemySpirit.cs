/*
 * An enemy that flies in a straight line toward the nearest Player-tagged object using MoveTowards
 * and bursts on contact. On reaching the target it deals damage once, leaves the death effect and
 * destroys itself. Update does nothing while the Animator is in the Revive state. With several
 * players, CheckTarget picks the nearest again every ten seconds.
 */
using UnityEngine;
using System.Collections;

public class EnemySpirit : MonoBehaviour {

	public int damage = 5;
	public float movementSpeed = 10f;
	public GameObject death;

	float reach;
	GameObject[] player;
	Health healthScript;
	Animator anim;
	UnityEngine.AI.NavMeshAgent agent;
	GameObject target;
	bool moving;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
		healthScript = GetComponent<Health> ();
		anim.SetInteger ("Health", healthScript.health);
		player = GameObject.FindGameObjectsWithTag ("Player");
		if (player.Length == 1) {
			target = player [0];
		} else {
			float dist = 10000;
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
		// While Revive plays, the spirit neither moves nor dies, even at zero health.
		if (!anim.GetCurrentAnimatorStateInfo (0).IsName ("Revive")) {
			if (healthScript.health > 0) {
				reach = Vector3.Distance (transform.position, target.transform.position);
				transform.LookAt (target.transform.position);
				// Contact distance is 1 plus the target's capsule radius plus this box's depth;
				// e.g. radius 0.5 and depth 1 give 2.5.
				if (reach > (1f + target.GetComponent<CapsuleCollider> ().radius + GetComponent<BoxCollider> ().size.z)) {
					moving = true;
					transform.position = Vector3.MoveTowards (transform.position, target.transform.position, movementSpeed * Time.deltaTime);
				} else {
					DealDamage ();
				}
			} else {
				// At zero health the spirit leaves the death effect and removes itself, the same
				// as after a hit.
				Instantiate (death, transform.position, Quaternion.identity);
				Destroy (gameObject);
			}
		}
	}

	IEnumerator CheckTarget() {
		while (healthScript.health > 0) {
			yield return new WaitForSeconds (10f);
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
		Health targetHealth = target.GetComponent<Health> ();
		// A target without Health takes no damage, but the spirit is still destroyed below.
		if (targetHealth != null) {
			targetHealth.TakeDamage (damage, target.transform.position, transform, false, 0, false);
		}
		Death ();
		//this will destroy itself when collides with the player
	}

	void Death() {
		Instantiate (death, transform.position, Quaternion.identity);
		Destroy (gameObject);
	}
}
