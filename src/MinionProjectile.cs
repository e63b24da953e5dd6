/*
 * Moves a projectile toward its assigned target each frame. Once it is within one unit, it bursts
 * particles at its position, damages every collider on layer 11 within a radius of 5, and then
 * deactivates itself. It does nothing while no target is set.
 */
using UnityEngine;

public class MinionProjectile : MonoBehaviour
{
    public ParticleSystem explosion;
    public Transform myTarget;
    float moveSpeed = 35f;
    void Update()
    {
        if (myTarget != null)
        {
            float distance = Vector3.Distance(transform.position, myTarget.position);
            if (distance > 1)
            {
                transform.position = Vector3.MoveTowards(transform.position, myTarget.position, moveSpeed * Time.deltaTime);
            }
            else
            {
                explosion.transform.position = transform.position;
                explosion.Emit(10);
                // Shifting 1 left by 11 gives 2048, a mask that matches layer 11 only.
                int layerMask = 1 << 11;
                Collider[] surroundingEnemies = Physics.OverlapSphere(explosion.transform.position, 5, layerMask);
                if (surroundingEnemies.Length > 0)
                {
                    for (int i = 0; i < surroundingEnemies.Length; i++)
                    {
                        surroundingEnemies[i].GetComponent<Health>().TakeDamage(50, transform.position, transform, true, 5, false);
                    }

                }
                gameObject.SetActive(false);
            }
        }
    }
}
