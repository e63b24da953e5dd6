using UnityEngine;

[System.Serializable]
public class GemStats
{
    /// <summary>
    /// Gem pickups look up master list entries by this name, ignoring case.
    /// </summary>
    public string name;

    public gemAbility ability;
    public abilityType appliedTo;
    /// <summary>
    /// A gem left unset is colourless (NONE) and applies its amount with ADD.
    /// </summary>
    public gemType gemColor = gemType.NONE;

    public abilityModifier modifier = abilityModifier.ADD;

    public bool isAvailable = true;

    public float amount;
    public int rarity;

    public string itemDescription;

    [Space(10)]
    public Sprite icon;

    // Defines ability choices
    public enum gemAbility {DAMAGE, FIRE_RATE, RELOAD_SPEED, HEALTH, HEALTH_REGENERATION, LIFE_DRAIN, INSTANT_RELOAD_CHANCE, DAMAGE_REDUCTION, FIRE_ROUNDS, CLIP_SIZE, 
                            STAMINA_REGENERATION, DOLLARS_PER_KILL, AMMO_PER_KILL, BURNING_SKULL }

    // Defines what the ability works on
    public enum abilityType {WEAPON, YOURSELF}

    // Defines value of ability increase type when equipping
    public enum abilityModifier {PERCENTAGE  ,ADD ,SUBTRACT ,MULTIPLY}

    // defines gem colours/types
    public enum gemType {RED, YELLOW, GREEN, BLUE, PURPLE, NONE};



}
