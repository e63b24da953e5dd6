using UnityEngine;

/// <summary>
/// Serializable so that weapon entries can be edited as data in the inspector. The Modifier fields
/// sit next to the base values they adjust.
/// </summary>
[System.Serializable]
public class WeaponsStats {
    public enum ammoType { NONE, PISTOL, RIFLE, SHELL, EXPLOSIVE, PIERCING}
    public ammoType ammoUsed = ammoType.PISTOL;

    [Space(10)]
    public int purchasePrice = 1000;
    public string name; //The name of the weapon
    public int weaponPower; //Weapon upgrade tier

    public GemStats[] gemSlots;

    [Space(10)]
    public int damage;
    public int damageModifier;

    [Space(10)]
    public int ammoGain;

    public int burnModifier;
    public int burningSkulls;

    public float damageReductionModifier;
    public float healthRegenModifier;
    public int maxHealthModifier;
    public float staminaRegenModifier;
    public int drainLifeModifier; 
    public int moneyModifier; //Multiplies how much money you make from kills

    [Space(10)]
    public int spread; //how inaccurate your gun gets when shooting

    public float fireRate;
    public float fireRateModifier;

    [Space(10)]
    public float reloadSpeed; //How fast you reload
    public float reloadSpeedModifier;
    /// <summary>
    /// Read as a probability between 0 and 1, not a percentage.
    /// </summary>
    public float instantReloadChance; //The chance you instantly reload. 0-1

    [Space(10)]
    public int clipSize; //How big your clip is
    public int clipSizeModifier;
    /// <summary>
    /// This is runtime state stored alongside the configured stats, so it is serialized together
    /// with them.
    /// </summary>
    public int currentClip;

    [Space(10)]
    public float shakeAmount; //How bad the camera shakes when you shoot

    public Sprite icon; //The little icon for the weapon

    public AudioClip fireSound;
    public AudioClip reloadingSound;
    public AudioClip reloadOverSound;

    public string modelName;
    public Material modelMaterial;

    public bool purchased;
}
