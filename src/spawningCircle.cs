using UnityEngine;
using System.Collections;

/// <summary>
/// Spawns one enemy at this position every spawnSpeed seconds while at least one ritualist still
/// has health above zero.
/// </summary>
public class spawningCircle : MonoBehaviour {

    public GameObject enemyToSpawn;
  
    public Health[] ritualists;
    public float spawnSpeed = 5.0f;
    
   
    void Start()
    {

        StartCoroutine(SpawnEnemy());
   
    
    }


   IEnumerator SpawnEnemy()
    {

        int totalAlive = ritualists.Length;
        while (totalAlive > 0)
        {

            yield return new WaitForSeconds(spawnSpeed);
           
            // Recounted after each wait, so nothing spawns once every ritualist is at or below
            // zero health, and an empty array spawns nothing at all.
            totalAlive = ritualists.Length;
            for (int i = 0; i < ritualists.Length; i++)
            {
                if (ritualists[i].health <=0)
                {

                    totalAlive--;
                }
            }
            if (totalAlive > 0)
            {


                Instantiate(enemyToSpawn, transform.position, Quaternion.identity);
            }

        }







    }



}
