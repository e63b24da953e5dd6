using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The player's money, ammo, weapons, gems and progress. It lives across scenes and is saved to a
/// file under Application.persistentDataPath.
/// </summary>
public class PlayerInventory : MonoBehaviour
{
    public int money;

    [Space(10)]
    public int shellCount;
    public int rifleCount;
    public int rocketCount;
    public int piercingCount;
    public int grenadeCount;
    public int grenadeMax;

    [Space(10)]
    // The equipped weapons; an empty name means nothing is equipped.
    public WeaponsStats primary1;
    public WeaponsStats primary2;
    public WeaponsStats secondary;
    // Every weapon in the game; the first one is the default secondary.
    public WeaponsStats[] weaponsMasterList;

    [Space(10)]
    // The gems the player owns; an entry with an empty name is a free place.
    public GemStats[] gemsOwned;
    // Every gem in the game.
    public GemStats[] gemMasterList;
    // The gem pickup dropped by enemies.
    public Item itemPrefab;

    [Space(10)]
    // The newest level the player has unlocked.
    public int nextLevel = 1;
    // The level being played.
    public int playingLevel;

    /// <summary>
    /// Keeps the inventory across scenes and loads the saved data.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(gameObject);

        if (File.Exists(SavePath()))
        {
            JsonUtility.FromJsonOverwrite(File.ReadAllText(SavePath()), this);

            // The equipped weapons are the master list's own entries, so crafting reaches them.
            primary1 = MasterWeapon(primary1);
            primary2 = MasterWeapon(primary2);
            secondary = MasterWeapon(secondary);
        }
    }

    string SavePath()
    {
        return Path.Combine(Application.persistentDataPath, "PlayerInventory.json");
    }

    WeaponsStats MasterWeapon(WeaponsStats weapon)
    {
        for (int i = 0; i < weaponsMasterList.Length; i++)
        {
            if (weapon.name != string.Empty && weaponsMasterList[i].name == weapon.name)
            {
                return weaponsMasterList[i];
            }
        }

        return weapon;
    }

    /// <summary>
    /// Saves the player's inventory.
    /// </summary>
    public void SaveData()
    {
        File.WriteAllText(SavePath(), JsonUtility.ToJson(this));
    }

    /// <summary>
    /// Pays for a kill, plus the equipped weapons' money modifiers.
    /// </summary>
    /// <param name="amount">The money the kill is worth.</param>
    public void KilledEnemy(int amount)
    {
        money += amount + primary1.moneyModifier + primary2.moneyModifier + secondary.moneyModifier;
    }

    /// <summary>
    /// Drops a random available gem at the position, with dropChance percent.
    /// </summary>
    public void SpawnItem(Vector3 position, int dropChance)
    {
        if (Random.Range(0, 100) < dropChance)
        {
            List<GemStats> available = new List<GemStats>();
            for (int i = 0; i < gemMasterList.Length; i++)
            {
                if (gemMasterList[i].isAvailable)
                {
                    available.Add(gemMasterList[i]);
                }
            }

            if (available.Count > 0)
            {
                GemStats gem = available[Random.Range(0, available.Count)];

                Item item = Instantiate(itemPrefab, position, Quaternion.identity);
                item.itemName = gem.name;
                item.itemColor = gem.gemColor;
            }
        }
    }

    /// <summary>
    /// Sockets a gem into a weapon's gem slot and takes it out of the owned gems.
    /// </summary>
    /// <param name="gemName">The gem's name.</param>
    /// <param name="slotNum">The weapon's gem slot.</param>
    /// <param name="weaponName">The weapon's name.</param>
    public void UsedGem(string gemName, int slotNum, string weaponName)
    {
        for (int i = 0; i < weaponsMasterList.Length; i++)
        {
            if (weaponsMasterList[i].name.ToUpper() == weaponName.ToUpper())
            {
                for (int g = 0; g < gemMasterList.Length; g++)
                {
                    if (gemMasterList[g].name.ToUpper() == gemName.ToUpper())
                    {
                        // The slot gets a copy, so the master gem is never changed.
                        GemStats slot = new GemStats();
                        slot.name = gemName;
                        slot.gemColor = gemMasterList[g].gemColor;
                        slot.ability = gemMasterList[g].ability;
                        slot.modifier = gemMasterList[g].modifier;
                        slot.amount = gemMasterList[g].amount;
                        weaponsMasterList[i].gemSlots[slotNum] = slot;

                        // One owned gem of that name is used up.
                        for (int o = 0; o < gemsOwned.Length; o++)
                        {
                            if (gemsOwned[o].name.ToUpper() == gemName.ToUpper())
                            {
                                gemsOwned[o] = new GemStats();
                                gemsOwned[o].name = string.Empty;
                                break;
                            }
                        }

                        FindObjectOfType<MainMenu>().UpdateWeaponStats(i, g);
                        return;
                    }
                }
            }
        }
    }
}
