using UnityEngine;

/// <summary>
/// Acts once, on the first Player-tagged collider to enter. It switches on every listed spawner's
/// trigger flag and, if a destination is set, tells it the level is finished.
/// </summary>
public class TriggerHandler : MonoBehaviour {
    public Destination destinationTrigger;
    public EnemySpawner[] enemySpawners;

    public bool hasBeenTriggered;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter (Collider collided)
    {
        if (collided.tag=="Player" && !hasBeenTriggered)
        {
            // Set first so that later entries, including re-entries, do nothing.
            hasBeenTriggered = true;

            if (enemySpawners.Length>0)
            {

                for (int i = 0; i < enemySpawners.Length; i++)
                { //Let the spawning begin baby!!!
                    enemySpawners[i].triggerActivated = true;
                }
            }

            if (destinationTrigger!=null)
            {

                destinationTrigger.LevelFinished();
            }
        }

    }
}
