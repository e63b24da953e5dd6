/*
 * Runs a survive-the-timer objective. The player wins if any listed defendee still has health when
 * the countdown reaches zero, and loses as soon as none do. Two coroutines share stillGood and
 * gameOver: StillStanding recounts once per second and ends the game on zero, while Countdown
 * ticks the timer text down. When the countdown finishes without a loss, Countdown stops every
 * spawner and sets victory on PlayerControls.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DefendMode : MonoBehaviour {

	public int secondsLeft;
	public string objective;
	public string defendeeName;
	public Text timerText;
	[Space(10)]
	public GameObject[] defendees;
	[Space(10)]
	public EnemySpawner[] spawners;

	PlayerControls controls;
	bool gameOver;
	int stillGood;

	// Use this for initialization
	void Start () {
		controls = FindObjectOfType<PlayerControls> ();
		stillGood = defendees.Length;
		timerText.text = objective.ToUpper () + ": " + secondsLeft + "s\n" + defendeeName.ToUpper() + " LEFT: " + stillGood;
		StartCoroutine (Countdown ());
		StartCoroutine (StillStanding ());
	}

	IEnumerator StillStanding() {
		while (!gameOver) {
			yield return new WaitForSeconds (1f);
			// The count is rebuilt from zero each tick; a defendee with neither Health nor
			// HealthSimple never counts as standing.
			stillGood = 0;
			for (int i = 0; i < defendees.Length; i++) {
				if (defendees [i].GetComponent<Health> ()) {
					if (defendees [i].GetComponent<Health> ().health > 0) {
						stillGood += 1;
					}
				} else if (defendees [i].GetComponent<HealthSimple> ()) {
					if (defendees [i].GetComponent<HealthSimple> ().health > 0) {
						stillGood += 1;
					}
				}
			}
			if (stillGood == 0) {
				gameOver = true;
				FindObjectOfType<PlayerControls> ().GameHasEnded ();
				// This also halts Countdown, so victory cannot be set after a loss.
				StopAllCoroutines ();
			}
		}
	}

	IEnumerator Countdown() {
		while (secondsLeft > 0 && controls.gameOver == false) {
			yield return new WaitForSeconds (1f);
			secondsLeft--;
			timerText.text = objective.ToUpper () + ": " + secondsLeft + "s\n" + defendeeName.ToUpper() + " LEFT: " + stillGood;
		}
		// Countdown also leaves its loop when PlayerControls reports game over, so both flags are
		// checked again before victory; e.g. secondsLeft 60 wins after about 60 one-second ticks.
		if (!gameOver && controls.gameOver == false) {
			for (int i = 0; i < spawners.Length; i++) {
				spawners [i].enableSpawning = false;
			}
			FindObjectOfType<PlayerControls> ().victory = true;
		}
	}
	
}
