/*
 * Keeps a ring of skull projectiles centred on the player and turning slowly, gives each idle
 * skull a target it can see, and refills used skulls on a timer. Start hides the skulls past
 * skullCount and starts two coroutines that loop while skullCount is above zero. One rechecks
 * targets every second and the other reactivates missing skulls every thirty seconds. Both read
 * skulls and skullPos by the same index, so entries in the two arrays are paired.
 */
using UnityEngine;
using System.Collections;

public class BurningSkulls : MonoBehaviour {

	public int skullCount;
	public GameObject[] skulls;
	public GameObject[] skullPos;
	[Space(10)]
	public Transform thePlayer;

	Collider[] inRange;
	RaycastHit hit;

	// Use this for initialization
	void Start () {
		// Destroy is deferred to the end of the frame, so the lines below still run once; the
		// coroutines exit at once anyway because skullCount is zero.
		if (skullCount == 0) Destroy (gameObject);
		for (int i = 0; i < skulls.Length; i++) {
			// Index i holds the (i+1)th skull, so with skullCount 2 only skulls[0] and skulls[1]
			// stay active.
			if (i + 1 > skullCount) skulls [i].SetActive (false);
		}
		StartCoroutine (CheckTargets ());
		StartCoroutine (SkullReady ());
	}

	// Update is called once per frame
	void Update () {
		transform.position = thePlayer.position;
		transform.Rotate (new Vector3 (0, 25 * Time.deltaTime, 0));
	}

	IEnumerator SkullReady() {
		while (skullCount > 0) {
			yield return new WaitForSeconds (30f);
			for (int i = 0; i < skulls.Length; i++) {
				// Only skulls within the allowed count are refilled; each goes back to its anchor
				// and has its target cleared before it is reactivated, so it does not resume an
				// old chase.
				if (!skulls [i].activeInHierarchy && i + 1 <= skullCount) {
					skulls[i].transform.position = skullPos [i].transform.position;
					skulls [i].GetComponent<MinionProjectile> ().myTarget = null;
					skulls [i].SetActive (true);
				}
			}
		}
	}

	IEnumerator CheckTargets() {
		while (skullCount > 0) {
			yield return new WaitForSeconds (1f);
			// Only layer 11 is searched, in a fixed 25-unit sphere around the player.
			int layerMask = 1 << 11;
			inRange = Physics.OverlapSphere (transform.position, 25f, layerMask);
			if (inRange.Length > 0) {
				for (int i = 0; i < inRange.Length; i++) {
					for (int j = 0; j < skulls.Length; j++) {
						if (skulls [j].activeInHierarchy && skulls [j].GetComponent<MinionProjectile> ().myTarget == null) {
							// The line ends at height 1 above the candidate's x and z. The
							// candidate is taken only if the first thing hit is the candidate
							// itself, meaning nothing blocks the view.
							Physics.Linecast (skulls [j].transform.position, new Vector3 (inRange [i].transform.position.x, 1f, inRange [i].transform.position.z), out hit);
							if (hit.collider != null && hit.collider.gameObject == inRange [i].gameObject) {
								skulls [j].GetComponent<MinionProjectile> ().myTarget = inRange [i].transform;
								// This break lets each candidate claim at most one free skull per
								// pass; later candidates can still claim others.
								break;
							}
						}
					}
				}
			}
		}
	}

}
