/*
 * Shows the level objective at start. The first LevelFinished call sets victory on PlayerControls,
 * and reachedDestination makes any later call do nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Destination : MonoBehaviour {

	public Text objectiveText;
	public string levelObjective;

	public bool reachedDestination;

	// Use this for initialization
	void Start () {
		objectiveText.text = levelObjective.ToUpper ();
	}

	public void LevelFinished() {
		if (!reachedDestination) {
			reachedDestination = true;
			FindObjectOfType<PlayerControls> ().victory = true;
		}
	}
}
