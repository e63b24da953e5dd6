/*
 * Launched forward by one impulse at spawn, it counts down delay seconds only after its first
 * collision, then spawns the explosion prefab carrying this damage and destroys itself.
 */
using UnityEngine;

public class Grenade : MonoBehaviour
{
    public bool contact;
    public PlayerControls controls;
    public int damage = 50;
    public float delay = 2f;
    public float force = 25f;
    public GameObject explosion;

    void Start()
    {
        GetComponent<Rigidbody>().AddForce(transform.forward * force, ForceMode.Impulse);
    }

    void Update()
    {
        if (contact)
        {
            // A grenade that never touches anything keeps its delay and never explodes.
            if (delay <= 0f)
            {
                GameObject explode = GameObject.Instantiate(explosion, transform.position, Quaternion.identity);
                explode.GetComponent<Explosion>().damage = damage;
                GameObject.Destroy(gameObject);
            }
            else
            {
                delay -= Time.deltaTime;
            }
        }
    }

    void OnCollisionEnter(Collision hit)
    {
        if (!contact)
        {
            contact = true;
        }
    }
}
