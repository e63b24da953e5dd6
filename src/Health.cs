/*
 * Tracks hit points for a player or enemy and mirrors every change to the optional Animator
 * "Health" integer, text and slider. TakeDamage applies percentage reduction, starts a three-tick
 * burn, shows splatter and handles death once. Regenerate and Burning run as coroutines that apply
 * the same clamping and UI updates. On an enemy's death the PlayerInventory is paid and may drop
 * an item. Non-player objects are restored and deactivated 30 seconds later. Start must run before
 * TakeDamage, because it looks up the PlayerControls.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Health : MonoBehaviour
{
    [Space(10)]
    public int health = 100;
    public int maxHealth = 100;
    [Space(10)]
    public int moneyValue = 10;
    public int dropChance = 2;
    public AudioClip[] voiceDeath;
    private AudioSource audioPlayer;

    [Space(10)]
    public int healthRegen;
    public int damageReduction;
    public bool spawnSpirit;
    public GameObject spirit;

    [Space(10)]
    public Slider healthbar;
    public Text healthText;

    public Animator controller;
    public bool usesController;
    [Space(10)]
    public ParticleSystem burnSystem;
    private int burnAmount;
    private float burnTime;

    public ParticleSystem hitSplatter;

    PlayerControls controls;


    private bool onFire, dead;

	void Start ()
    {
        audioPlayer = GetComponent<AudioSource>();
        controls = FindObjectOfType<PlayerControls>();

        // Start overwrites the inspector value, so every object begins at full health.
        health = maxHealth;

        if (usesController)
            controller = GetComponent<Animator>();

        if (controller)
            controller.SetInteger("Health", health);

        if (healthbar)
        {
            healthbar.maxValue = maxHealth;
            healthbar.value = health;
        }

        if (healthText)
            healthText.text = health + " / " + maxHealth;

        // Regeneration starts only if healthRegen is already positive at Start; raising it later
        // starts nothing.
        if (healthRegen > 0)
            StartCoroutine(Regenerate());

        if (burnSystem != null)
            burnSystem.Stop();

    }

    private IEnumerator Regenerate()
    {
        while(!dead)
        {
            yield return new WaitForSeconds(3);

            // Adds healthRegen every three seconds, capped at maxHealth; regen 5 at 97/100 gives
            // 100.
            health += healthRegen;
            health = Mathf.Clamp(health, 0, maxHealth);

            if (controller)
                controller.SetInteger("Health", health);

            if (healthText)
                healthText.text = health + " / " + maxHealth;

            if (healthbar)
                healthbar.value = health;
        }
    }

    private IEnumerator Burning()
    {
        // Each pass waits one second, lowers burnTime by one and subtracts burnAmount. A fresh
        // burn therefore ticks three times, and a new burning hit refills the count without
        // starting a second loop.
        while (burnTime > 0 )
        {            

            yield return new WaitForSeconds(1);
            burnTime--;

            // Burn ticks ignore damageReduction and the Revive check that TakeDamage applies.
            health -= burnAmount;

            health = Mathf.Clamp(health, 0, maxHealth);

            if (controller)
                controller.SetInteger("Health", health);

            if (healthText)
                healthText.text = health + " / " + maxHealth;

            if (healthbar)
                healthbar.value = health;

            if (health <= 0 && !dead)
            {
                dead = true;

                // This death path pays money plus the moneyModifier of all three weapons directly.
                // Unlike TakeDamage, it plays no voice and spawns no spirit.
                if (this.transform.tag == "Enemy")
                {
                    PlayerInventory inventory = FindObjectOfType<PlayerInventory>();
                    inventory.money += moneyValue + inventory.primary1.moneyModifier + inventory.primary2.moneyModifier + inventory.secondary.moneyModifier;
                    inventory.SpawnItem(transform.position, dropChance);
                    controls.EnemyKilled();
                }

                if (gameObject.tag != "Player")
                    Invoke("Death", 30);

                if (GetComponent<UnityEngine.AI.NavMeshAgent>())
                    GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;

                if (GetComponent<Collider>())
                    GetComponent<Collider>().enabled = false;
            }

        }

        // Clearing onFire lets the next burning hit start a new Burning coroutine.
        onFire = false;
        burnSystem.Stop();

    }

    public void Heal(int amount)
    {
        health += amount;

        health = Mathf.Clamp(health, 0, maxHealth);

        if (controller)
            controller.SetInteger("Health", health);

        if (healthText)
            healthText.text = health + " / " + maxHealth;

        if (healthbar)
            healthbar.value = health;
    }

	public void TakeDamage (int amount, Vector3 hitPos, Transform theSource, bool burning, int theBurnAmount, bool explosive) 
    {
        // Counters only move while shotsCounted is zero, and then both go up by one.
        if (transform.tag == "Enemy" && controls.shotsCounted == 0)
        {
            controls.shotsCounted++;
            controls.shotsHit++;
        }

        // While the layer 0 state is named Revive, health does not drop, but the UI, splatter,
        // burn and death steps below still run. An Animator must be on this object.
        if (!transform.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Revive"))
        {
            // 20 damage with damageReduction 30 gives 20 - 6 = 14. A reduction of 100 or more
            // yields 0 or less, which is clamped up to 1, so a hit always costs at least one
            // point.
            float damage = Mathf.RoundToInt(amount - (amount * (damageReduction / 100f)));
            damage = Mathf.Clamp(damage, 1, Mathf.Infinity);

            health -= Mathf.RoundToInt(damage);

            health = Mathf.Clamp(health, 0, maxHealth);

            if (controller)
                controller.SetInteger("Health", health);
        }


        if (healthText)
            healthText.text = health + " / " + maxHealth;

        if (healthbar)
            healthbar.value = health;

        // Plain hits place the splatter at the hit's x and z, keep its own height and turn it
        // horizontally toward theSource, which must not be null here.
        if(!burning && !explosive)
        {
            hitSplatter.transform.position = new Vector3(hitPos.x, hitSplatter.transform.position.y, hitPos.z);
            hitSplatter.transform.LookAt(new Vector3(theSource.position.x, hitSplatter.transform.position.y, theSource.position.z));
            hitSplatter.Emit(100);
        }
        if(burning)
        {
            // Each burning hit resets the burn to three ticks and replaces burnAmount with the
            // latest value.
            burnTime = 3;
            burnAmount = theBurnAmount;

            if (!onFire)
            {
                onFire = true;
                StartCoroutine(Burning());

            }

            if (!burnSystem.isPlaying)
            {
                burnSystem.Play();
            }

        }

        // The dead flag makes the rewards and cleanup run once, even if more hits land before
        // Death.
        if (health <= 0 && !dead)
        {
            dead = true;
            
            if(voiceDeath.Length > 0)
            {
                // Random.Range with ints excludes the upper bound, so any clip index can be
                // picked.
                int playRandom = UnityEngine.Random.Range(0, voiceDeath.Length);

                for(int i = 0; i < voiceDeath.Length; i++)
                {
                    if(i == playRandom)
                    {
                        audioPlayer.PlayOneShot(voiceDeath[i]);
                        break;
                    }
                }
            }

            if (spawnSpirit)
                Invoke("SpawnSpirit", 3);

            if (this.transform.tag == "Enemy")
            {
                PlayerInventory inventory = FindObjectOfType<PlayerInventory>();
                // An enemy killed by this path is paid through KilledEnemy rather than by adding
                // money directly.
                inventory.KilledEnemy(moneyValue);
                inventory.SpawnItem(transform.position, dropChance);
                controls.EnemyKilled();
            }

            // Death runs 30 seconds later for anything not tagged Player.
            if (gameObject.tag != "Player")
                Invoke("Death", 30);

            if (GetComponent<UnityEngine.AI.NavMeshAgent>())
                GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;

            if (GetComponent<Collider>())
                GetComponent<Collider>().enabled = false;
        }
	}

    void SpawnSpirit()
    {
        GameObject.Instantiate(spirit, transform.position, transform.rotation);
    }

    void Death()
    {
        // State is restored before the object is deactivated, so it is at full health when next
        // enabled.
        health = maxHealth;
        dead = false;

        if (GetComponent<UnityEngine.AI.NavMeshAgent>())
            GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;

        if (GetComponent<Collider>())
            GetComponent<Collider>().enabled = true;

        gameObject.SetActive(false);
    }

}
