/*
 * Handles a gem pickup the first time a Player-tagged collider enters its trigger. The gem is
 * copied from the master list into the first free slot, and the pickup then emits particles and
 * removes itself after five seconds.
 */
using UnityEngine;
using UnityEngine.UI;


public class Item : MonoBehaviour
{
    public string itemName;
    public GemStats.gemType itemColor;
    public ParticleSystem collectedItem;

    public bool collected;

    void OnTriggerEnter(Collider collided)
    {
        if(collided.tag == "Player")
        {
            if (!collected)
            {
                collected = true;

                PlayerInventory inventory = FindObjectOfType<PlayerInventory>();

                // Only the first slot with an empty name or "NOTHING" is tried, with a
                // case-insensitive name match. If no master gem matches, or no slot is free,
                // nothing is added, yet the pickup is still consumed.
                for (int i = 0; i < inventory.gemsOwned.Length; i++)
                {
                    if (inventory.gemsOwned[i].name == string.Empty || inventory.gemsOwned[i].name == "NOTHING")
                    {
                        for (int j = 0; j < inventory.gemMasterList.Length; j++)
                        {
                            if (inventory.gemMasterList[j].name.ToUpper() == itemName.ToUpper())
                            {
                                inventory.gemsOwned[i] = inventory.gemMasterList[j];
                                break;
                            }
                        }
                        break;
                    }
                }

                collectedItem.Emit(10);
                GetComponent<ParticleSystem>().Stop();
                Invoke("Done", 5);

                
            }
        }
    }

    void Done()
    {
        Destroy(gameObject);
    }

}
