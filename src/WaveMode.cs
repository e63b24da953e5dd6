using UnityEngine;
using UnityEngine.UI;

public class WaveMode : MonoBehaviour {

    [Space(10)]
    public int maxWaves = 5;
    public Text waveText;
    public GameObject[] enemySpawner;

    public int currentWave;
    float timer = 0.0f;

    [Space(10)]
    private float maxTime = 0.0f; //Store the current time limit

    private bool doneSpawning;
    private bool wavesOver;

    private EnemyAI[] enemies;

	// Use this for initialization
	void Start () {

        // currentWave still holds its start value here, because NextWave increments it right
        // afterwards.
        waveText.text = "WAVE " + currentWave + "/" + maxWaves;


        for (int i = 0; i < enemySpawner.Length; i++)
        {
            enemySpawner[i].GetComponent<EnemySpawner>().enableSpawning = false;
        }
        NextWave();
	}
	
	// Update is called once per frame
	void Update () {
	
        // Spawners only run while the timer counts down. Once it expires, the wave ends when no
        // EnemyAI with health above zero remains.
        if (timer > 0.0f)
        {
            timer -= Time.deltaTime;
        }
        else //If the timer is up... 
        {
            if (doneSpawning == false) //If the spawning hasn't finished..
            {
                doneSpawning = true;

                for (int i = 0; i < enemySpawner.Length; i++) //Turn off spawning
                {
                    enemySpawner[i].GetComponent<EnemySpawner>().enableSpawning = false;
                }
            }

            // The full scene search runs every frame after the timer expires. Each enemy must
            // carry a Health component or this throws.
            enemies = FindObjectsOfType<EnemyAI>();

            bool waveOver = true;
            //If there are still enemies, the wave isn't over
            if (enemies.Length > 0)
            {
                for (int i = 0; i < enemies.Length; i++)
                { 
                    if (enemies[i].GetComponent<Health>().health > 0)
                    {
                        waveOver = false;
                        break;
                    }
                }
            }

            if (waveOver)
            {
                NextWave();
            }
        }
	}

    void NextWave()
    {
        currentWave += 1;

        // maxTime grows by 5·currentWave each wave, so the limits run 5, 15, 30, 50, 75 seconds.
        maxTime += (5 + (5 * (currentWave - 1)));

        if (currentWave <= maxWaves)
        {
            timer = maxTime;
            doneSpawning = false;   //Reset the wave to be in progress..

            waveText.text = "WAVE " + currentWave + "/" + maxWaves;

            for (int i = 0; i < enemySpawner.Length; i++)
            {
                enemySpawner[i].GetComponent<EnemySpawner>().enableSpawning = true;
            }
        }
        else if(wavesOver==false)
        {
            wavesOver = true;
            PlayerControls player = FindObjectOfType<PlayerControls>();
            player.victory = true;
            //Win the game..
        }
    }
}
