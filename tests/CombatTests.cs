/*
 * Xunit tests of combat, each building bodies, enemies, a player or weapons with the Level
 * helpers, letting time pass with Run and then checking health, money, kill counts and effects.
 * Damage comes either from Health.TakeDamage directly or from OnParticleCollision and
 * OnCollisionEnter messages sent to the handling objects. Timed checks often bracket an event
 * between a Run just before it and one just after.
 */
using UnityEngine;
using Xunit;

public class CombatTests : Level
{
    [Fact]
    public void DamageIsReducedByAPercentageIsAtLeastOneAndSparedWhileReviving()
    {
        Health body = Body(Make("Dummy"));
        body.usesController = true;
        Activate(body);
        Run(0.1f);
        body.damageReduction = 25;
        // 25% off 30 leaves 22.5 of damage, and health, starting at 100, lands on 78.
        body.TakeDamage(30, Vector3.zero, body.transform, false, 0, false);
        Assert.Equal(78, body.health);
        body.damageReduction = 100;
        // At 100% reduction the hit still costs one point, and the animator's Health integer
        // follows the value, 77; the two hits so far have emitted 200 splatter particles.
        body.TakeDamage(30, Vector3.zero, body.transform, false, 0, false);
        Assert.Equal(77, body.GetComponent<Animator>().GetInteger("Health"));
        Assert.Equal(200, body.hitSplatter.particleCount);
        // With the animator in the Revive state the third hit takes nothing.
        body.GetComponent<Animator>().currentState = "Revive";
        body.TakeDamage(30, Vector3.zero, body.transform, false, 0, false);
        Assert.Equal(77, body.health);
    }

    [Fact]
    public void BurningTicksRegenerationAndHealingRestore()
    {
        Health body = Body(Make("Dummy"));
        body.healthRegen = 5;
        Activate(body);
        Run(0.1f);
        body.TakeDamage(10, Vector3.zero, body.transform, true, 4, false);
        Assert.True(body.burnSystem.isPlaying);
        Run(3.05f);
        // 83: the hit's 10, then 12 of burning from burn value 4 over about three seconds, and 5
        // back through healthRegen; by then the fire has stopped.
        Assert.Equal(100 - 10 - 12 + 5, body.health);
        Assert.False(body.burnSystem.isPlaying);
        body.Heal(500);
        Assert.Equal(100, body.health);
    }

    [Fact]
    public void AKilledEnemyPaysDropsAGemCountsRaisesASpiritAndIsReused()
    {
        Enter();
        Player();
        inventory.secondary.moneyModifier = 3;
        Health enemy = Enemy(new Vector3(0, 0, 50));
        enemy.dropChance = 100;
        enemy.spawnSpirit = true;
        enemy.spirit = Prefab("Spirit", "Respawn");
        Run(0.1f);
        enemy.TakeDamage(500, Vector3.zero, player.transform, false, 0, false);
        // This second hit lands on a dead enemy, so it must pay and count nothing more.
        enemy.TakeDamage(500, Vector3.zero, player.transform, false, 0, false);
        // 2513 is the starting 2500 plus 13 for one kill with the equipped weapon's moneyModifier
        // of 3.
        Assert.Equal(2513, inventory.money);
        Assert.Equal(1, player.enemiesKilled);
        // dropChance 100 makes a drop certain, and the dropped item's name must be one of the
        // master list's gems.
        Assert.Contains(inventory.gemMasterList, g => g.name == Object.FindObjectOfType<Item>().itemName);
        Assert.False(enemy.GetComponent<Collider>().enabled);
        Run(3.1f);
        Assert.Single(GameObject.FindGameObjectsWithTag("Respawn"));
        // About thirty seconds after death the enemy is put back for reuse: inactive, at full
        // health, with its collider on again.
        Run(27);
        Assert.False(enemy.gameObject.activeSelf);
        Assert.Equal(100, enemy.health);
        Assert.True(enemy.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void ABurnKillPaysTheModifiersAndCounts()
    {
        Enter();
        Player();
        inventory.secondary.moneyModifier = 3;
        Health enemy = Enemy(new Vector3(0, 0, 50));
        enemy.dropChance = 0;
        Run(0.1f);
        // One point of direct damage and a burn of 60; the kill comes from burning, yet pays the
        // same 2513 and counts like a direct one.
        enemy.TakeDamage(1, Vector3.zero, player.transform, true, 60, true);
        Run(2.1f);
        Assert.Equal(0, enemy.health);
        Assert.Equal(2513, inventory.money);
        Assert.Equal(1, player.enemiesKilled);
    }

    ParticleSystem Gun()
    {
        GameObject gun = Make("Gun", parent: player.transform);
        ParticleSystem particles = gun.AddComponent<ParticleSystem>();
        gun.AddComponent<ParticleCollision>().sparks = Make("Sparks", parent: gun.transform).AddComponent<ParticleSystem>();
        return particles;
    }

    [Fact]
    public void AShotHitsForTheSelectedWeaponsDamageOrThrowsSparks()
    {
        Enter();
        Player();
        ParticleSystem gun = Gun();
        Health enemy = Enemy(new Vector3(0, 0, 5));
        GameObject wall = Make("Wall", new Vector3(3, 0, 0));
        Run(0.1f);
        // The collision events the handler reads are set before each message, here one on the
        // enemy's near face at z 4.5.
        gun.SetCollisionEvents(enemy.gameObject, new Vector3(0, 1, 4.5f), new Vector3(0, 1, 4.5f));
        gun.gameObject.SendMessage("OnParticleCollision", enemy.gameObject);
        Assert.Equal(80, enemy.health);
        gun.SetCollisionEvents(wall, new Vector3(2.5f, 1, 0));
        gun.gameObject.SendMessage("OnParticleCollision", wall);
        ParticleSystem sparks = gun.GetComponent<ParticleCollision>().sparks;
        // A hit on an object without Health moves the sparks to the hit point and emits 5 of them;
        // a hit on the player below costs it nothing.
        Assert.Equal(new Vector3(2.5f, 1, 0), sparks.transform.position);
        Assert.Equal(5, sparks.particleCount);
        gun.SetCollisionEvents(player.gameObject, Vector3.zero);
        gun.gameObject.SendMessage("OnParticleCollision", player.gameObject);
        Assert.Equal(100, playerHealth.health);
    }

    [Fact]
    public void TheFlamethrowerSetsItsTargetBurning()
    {
        Enter();
        Player();
        ParticleSystem gun = Gun();
        // Weapon 6 of the master list is selected; its hit sets the target burning, and two ticks
        // of 4 land within about a second.
        player.selectedWeapon = inventory.weaponsMasterList[6];
        Health enemy = Enemy(new Vector3(0, 0, 5));
        Run(0.1f);
        gun.SetCollisionEvents(enemy.gameObject, new Vector3(0, 1, 4.5f));
        gun.gameObject.SendMessage("OnParticleCollision", enemy.gameObject);
        Assert.True(enemy.burnSystem.isPlaying);
        Run(1.05f);
        Assert.Equal(100 - 4 - 4, enemy.health);
    }

    [Fact]
    public void AGrenadeExplodesTwoSecondsAfterItFirstTouchesAndHurtsAllInItsRadius()
    {
        Enter();
        Player();
        GameObject blast = Prefab("Blast");
        blast.AddComponent<Explosion>().radius = 5;
        Health near = Enemy(new Vector3(0, 0, 12));
        Health far = Enemy(new Vector3(0, 0, 30));
        Grenade grenade = Make("Grenade", new Vector3(0, 0, 1)).AddComponent<Grenade>();
        grenade.gameObject.AddComponent<Rigidbody>();
        grenade.explosion = blast;
        Activate(grenade);
        Run(0.4f);
        // The grenade has flown forward by itself to between 8 and 11 before being stopped.
        Assert.InRange(grenade.transform.position.z, 8, 11);
        grenade.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Run(2.5f);
        // Two and a half seconds without a touch have not set it off: the two-second fuse starts
        // at the first collision.
        Assert.True(grenade != null);
        grenade.gameObject.SendMessage("OnCollisionEnter", new Collision());
        Run(1.9f);
        Assert.Equal(100, near.health);
        Run(0.3f);
        Assert.True(grenade == null);
        // The near enemy, 1 to 4 units from the grenade, is inside radius 5 and loses 50; the far
        // one, about 20 away, is untouched.
        Assert.Equal(50, near.health);
        Assert.Equal(100, far.health);
        Run(2.1f);
        Assert.Null(Object.FindObjectOfType<Explosion>());
    }

    [Fact]
    public void BurningSkullsOrbitTakeAVisibleEnemyAndReturn()
    {
        Enter();
        // On a ledge, so the line at height 1 passes under it and hits nothing.
        Enemy(new Vector3(5, 5, 0));
        Health enemy = Enemy(new Vector3(12, 1, 0));
        BurningSkulls skulls = Make("Skulls").AddComponent<BurningSkulls>();
        skulls.skullCount = 1;
        skulls.skulls = new GameObject[2];
        skulls.skullPos = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            skulls.skulls[i] = Make("Skull", new Vector3(1, 1, 0), skulls.transform);
            skulls.skullPos[i] = Make("Spot", new Vector3(1, 1, 0), skulls.transform);
            MinionProjectile skull = skulls.skulls[i].AddComponent<MinionProjectile>();
            skull.explosion = Make("Burst", parent: skulls.transform).AddComponent<ParticleSystem>();
        }
        Player(skulls);
        skulls.thePlayer = player.transform;
        Activate(skulls);
        Run(0.5f);
        Assert.False(skulls.skulls[1].activeSelf);
        Vector3 orbit = skulls.skulls[0].transform.position;
        // One skull is used and the second stays off; the active one circles the origin at radius
        // 1 in the horizontal plane and is on the negative z side after half a second.
        Assert.Equal(1, orbit.x * orbit.x + orbit.z * orbit.z, 3);
        Assert.True(orbit.z < -0.1f);
        Run(0.7f);
        // Of the two enemies only the one with a clear line at height 1 becomes the target.
        Assert.Equal(enemy.transform, skulls.skulls[0].GetComponent<MinionProjectile>().myTarget);
        Run(0.5f);
        Assert.False(skulls.skulls[0].activeSelf);
        // The skull hits for 50 and is switched off; about thirty seconds later it is back,
        // without a target.
        Assert.Equal(50, enemy.health);
        Run(29);
        Assert.True(skulls.skulls[0].activeSelf);
        Assert.Null(skulls.skulls[0].GetComponent<MinionProjectile>().myTarget);
    }
}
