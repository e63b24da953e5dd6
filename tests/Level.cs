using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the few objects a level scene would hold: the inventory kept from the menu, the player
/// and what the level's scripts need.
/// </summary>
public abstract class Level : World
{
    protected PlayerInventory inventory;
    protected PlayerControls player;
    protected Health playerHealth;

    // The menu left the inventory with the pistol equipped, playing the newest unlocked level.
    protected void Enter(int level = 1, int nextLevel = 1)
    {
        inventory = Make("PlayerInventory").AddComponent<PlayerInventory>();
        JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(Data, "PlayerInventory.json")), inventory);
        inventory.secondary = inventory.weaponsMasterList[0];
        inventory.playingLevel = level;
        inventory.nextLevel = nextLevel;
        GameObject gem = Host.Prefab(new GameObject("Gem"));
        gem.AddComponent<ParticleSystem>();
        inventory.itemPrefab = gem.AddComponent<Item>();
        Activate(inventory);
    }

    protected PlayerControls Player(BurningSkulls skulls = null)
    {
        GameObject body = Make("Van Helsing");
        body.tag = "Player";
        body.AddComponent<CapsuleCollider>();
        playerHealth = Body(body);
        player = body.AddComponent<PlayerControls>();
        player.burningSkulls = skulls;
        GameObject pad = new GameObject("TouchPad", typeof(RectTransform));
        pad.SetActive(false);
        player.touchPad = pad.AddComponent<TouchPad>();
        player.touchPad.smoothing = 1;
        player.touchPad.joystickBackground = UI("Background", player.touchPad.transform);
        player.touchPad.joystickThumb = UI("Thumb", player.touchPad.transform);
        // A 400 by 400 panel with a 100 by 100 joystick.
        ((RectTransform)pad.transform).rect = new Rect(-200, -200, 400, 400);
        ((RectTransform)player.touchPad.joystickBackground.transform).rect = new Rect(-50, -50, 100, 100);
        Activate(player.touchPad);
        return Activate(player);
    }

    static Image UI(string name, Transform parent)
    {
        GameObject gameObject = new GameObject(name, typeof(RectTransform));
        gameObject.transform.SetParent(parent);
        return gameObject.AddComponent<Image>();
    }

    // Health with what it reads: an animator, a voice, a splatter and a burning effect.
    protected static Health Body(GameObject body)
    {
        body.AddComponent<Animator>();
        body.AddComponent<AudioSource>();
        Health health = body.AddComponent<Health>();
        health.voiceDeath = new AudioClip[0];
        health.hitSplatter = Make("Splatter", parent: body.transform).AddComponent<ParticleSystem>();
        health.burnSystem = Make("Fire", parent: body.transform).AddComponent<ParticleSystem>();
        return health;
    }

    // An enemy on layer 11 as the scene's enemies are, chasing the player when ai is set.
    protected static Health Enemy(Vector3 position, bool ai = false)
    {
        GameObject body = Make("Ghoul", position);
        body.tag = "Enemy";
        body.layer = 11;
        body.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        body.AddComponent<UnityEngine.AI.NavMeshAgent>();
        Health health = Body(body);
        if (ai) body.AddComponent<EnemyAI>().attackSound = new AudioClip[0];
        return Activate(health);
    }

    protected static GameObject Prefab(string name, string tag = "Untagged")
    {
        GameObject prefab = Host.Prefab(new GameObject(name));
        prefab.tag = tag;
        return prefab;
    }

    protected static Text Text() => Make("Text").AddComponent<Text>();

    protected static EnemySpawner Spawner(bool hasTrigger, params GameObject[] enemies)
    {
        EnemySpawner spawner = Make("Spawner").AddComponent<EnemySpawner>();
        spawner.hasTrigger = hasTrigger;
        spawner.enemies = enemies;
        return Activate(spawner);
    }

    // The level has ended once the menu scene is loaded: the player is gone and the inventory saved.
    protected bool Ended() => player == null && File.Exists(Path.Combine(Application.persistentDataPath, "PlayerInventory.json"));
}
