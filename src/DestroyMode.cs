/*
 * Tracks a kill objective. Once per second it counts the kill targets whose Health or HealthSimple
 * is above zero and shows that number on screen. When none remain it sets victory on
 * PlayerControls and stops its coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DestroyMode : MonoBehaviour {

	public string objective;
	public string killName;
	public Text objectiveText;

	[Space(10)]
	public GameObject[] kill;

	PlayerControls controls;
	bool gameOver;
	int stillGood;

	// Use this for initialization
	void Start () {
		controls = FindObjectOfType<PlayerControls> ();
		stillGood = kill.Length;
		objectiveText.text = objective.ToUpper () + "\n" + killName.ToUpper() + " LEFT: " + stillGood;
		StartCoroutine (StillStanding ());
	}

	IEnumerator StillStanding() {
		while (!gameOver) {
			yield return new WaitForSeconds (1f);
			stillGood = 0;
			// An entry with neither health component is never counted, so it cannot hold up
			// victory.
			for (int i = 0; i < kill.Length; i++) {
				if (kill [i].GetComponent<Health> ()) {
					if (kill [i].GetComponent<Health> ().health > 0) {
						stillGood += 1;
					}
				} else if (kill [i].GetComponent<HealthSimple> ()) {
					if (kill [i].GetComponent<HealthSimple> ().health > 0) {
						stillGood += 1;
					}
				}
			}
			objectiveText.text = objective.ToUpper () + "\n" + killName.ToUpper () + " LEFT: " + stillGood;
			if (stillGood == 0) {
				gameOver = true;
				FindObjectOfType<PlayerControls> ().victory = true;
				StopAllCoroutines ();
			}
		}
	}
}
