/*
 * Keeps a rescuable figure in only about a quarter of spawns and turns it to face the player each
 * frame. On the player's first touch it pays its money value, spawns particles and hides itself.
 */
using UnityEngine;

public class Survivor : MonoBehaviour {
    public GameObject thePlayer;
    public bool rescued;
    public bool werewolf;
    public GameObject savedParticles;
    public int moneyValue=25;

	// Use this for initialization
	void Start () {
        int dice = Random.Range(0, 100);

        // The integer range is 0 to 99, so rolls of 26 to 99 destroy it: 74 of 100 rolls.
        if (dice > 25)
        {
            Destroy(gameObject);


        }
        thePlayer = GameObject.Find("Van Helsing");


	}
	
	// Update is called once per frame
	void Update () {


        transform.LookAt(thePlayer.transform.position);
	}

    
    void OnTriggerEnter(Collider collided)
    {
        if (collided.tag=="Player" && rescued==false)
        {

            rescued = true;
            PlayerInventory inventory = FindObjectOfType<PlayerInventory>();
            inventory.KilledEnemy(moneyValue);
            Instantiate(savedParticles, transform.position, Quaternion.identity);
            this.gameObject.SetActive(false);
        }
    }
}
