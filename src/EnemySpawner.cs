/*
 * Creates one inactive copy of each enemy prefab at start and reuses the copies. Without a
 * trigger, it activates the first inactive copy at the spawner every spawnRate seconds. With a
 * trigger, it waits for triggerActivated and then releases every copy once, 0.1 seconds apart.
 * enableSpawning gates both modes, and SpawningOver clears it.
 */
using UnityEngine;
using System.Collections;

public class EnemySpawner : MonoBehaviour {

	[Space(10)]
	public bool hasTrigger;
	public bool triggerActivated;

	[Space(10)]
	public float spawnRate = 5f;
	public bool enableSpawning = true;

	bool doneSpawning;
	float spawnTimer;

	[Space(10)]
	public GameObject[] enemies;
	GameObject[] enemyList;

	// Use this for initialization
	void Start () {
		enemyList = new GameObject[enemies.Length];
		for (int i = 0; i < enemies.Length; i++) {
			// The pool is fixed at enemies.Length, which caps how many enemies from this spawner
			// can be active at once.
			GameObject newE = Instantiate (enemies [i], transform.position, Quaternion.identity);
			enemyList [i] = newE;
			newE.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (enableSpawning) {
			if (!hasTrigger) {
				if (spawnTimer > 0) {
					spawnTimer -= Time.deltaTime;
				} else {
					// spawnTimer starts at 0, so the first enemy appears on the first frame; if
					// every copy is active, that tick passes with no spawn.
					spawnTimer = spawnRate;
					for (int i = 0; i < enemyList.Length; i++) {
						if (!enemyList [i].activeInHierarchy) {
							enemyList [i].transform.position = transform.position;
							enemyList [i].SetActive (true);
							break;
						}
					}
				}
			} else if (hasTrigger && triggerActivated && !doneSpawning) {
				// doneSpawning makes the triggered burst run only once.
				doneSpawning = true;
				StartCoroutine (SpawnEnemy ());
			}
		}
	}

	IEnumerator SpawnEnemy() {
		int current = 0;
		// Each pass activates the copy at index current; e.g. three copies appear at 0.1, 0.2 and
		// 0.3 seconds.
		while (current < enemyList.Length) {
			yield return new WaitForSeconds (0.1f);
			for (int i = 0; i < enemyList.Length; i++) {
				if (i == current) {
					enemyList [i].transform.position = transform.position;
					enemyList [i].SetActive (true);
					current++;
					break;
				}
			}
		}
	}

	public void SpawningOver() {
		enableSpawning = false;
	}
}
