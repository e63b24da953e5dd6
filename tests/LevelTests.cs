/*
 * Xunit tests of level play, each building the inventory, the player and the objective or spawner
 * under test, letting time pass with Run and checking what the level's scripts did. Wins and
 * losses are told apart by Ended together with the inventory's nextLevel: a win shows as a raised
 * value, a loss as an unchanged one. Pickups and triggers are driven by sending OnTriggerEnter
 * with the player's collider, touch input by calling the TouchPad's pointer handlers directly.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class LevelTests : Level
{
    [Fact]
    public void SurvivalRunsLongerWavesUntilNoEnemyLivesThenWins()
    {
        Enter();
        Player();
        EnemySpawner spawner = Spawner(false);
        WaveMode waves = Make("Waves").AddComponent<WaveMode>();
        waves.maxWaves = 2;
        waves.waveText = Text();
        waves.enemySpawner = new[] { spawner.gameObject };
        Activate(waves);
        Run(0.1f);
        // The counter shows the current wave out of maxWaves, and the spawner runs during a wave;
        // about five seconds later the last wave has begun.
        Assert.Equal("WAVE 1/2", waves.waveText.text);
        Assert.True(spawner.enableSpawning);
        Run(5.3f);
        Assert.Equal("WAVE 2/2", waves.waveText.text);
        Health enemy = Enemy(new Vector3(0, 0, 1000), true);
        Run(16);
        Assert.False(spawner.enableSpawning);
        // Spawning has stopped after the last wave, but an enemy that is still alive holds back
        // the win.
        Assert.False(player.victory);
        enemy.health = 0;
        Run(0.3f);
        // Once no enemy lives, the level ends as a win that unlocks level 2.
        Assert.True(Ended());
        Assert.Equal(2, inventory.nextLevel);
    }

    [Fact]
    public void ReachingTheDestinationArmsItsSpawnersAndWinsOnce()
    {
        Enter();
        Player();
        Destination destination = Make("Chapel").AddComponent<Destination>();
        destination.objectiveText = Text();
        destination.levelObjective = "Reach the chapel";
        Activate(destination);
        EnemySpawner spawner = Spawner(true, Prefab("Ghoul"));
        TriggerHandler trigger = Make("Gate").AddComponent<TriggerHandler>();
        trigger.destinationTrigger = destination;
        trigger.enemySpawners = new[] { spawner };
        Activate(trigger);
        Run(0.1f);
        Assert.Equal("REACH THE CHAPEL", destination.objectiveText.text);
        trigger.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        // Entering the gate twice must still arm the spawner and unlock only one level.
        trigger.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.True(spawner.triggerActivated);
        Run(0.2f);
        Assert.True(Ended());
        Assert.Equal(2, inventory.nextLevel);
    }

    DefendMode Defend(HealthSimple orphan, EnemySpawner spawner)
    {
        DefendMode defend = Make("Defend").AddComponent<DefendMode>();
        defend.secondsLeft = 2;
        defend.objective = "Survive";
        defend.defendeeName = "Orphans";
        defend.timerText = Text();
        defend.defendees = new[] { orphan.gameObject };
        defend.spawners = new[] { spawner };
        return Activate(defend);
    }

    [Fact]
    public void SurvivingTheCountdownStopsTheSpawnersAndWins()
    {
        Enter();
        Player();
        EnemySpawner spawner = Spawner(false);
        DefendMode defend = Defend(Make("Orphan").AddComponent<HealthSimple>(), spawner);
        Run(0.1f);
        Assert.Equal("SURVIVE: 2s\nORPHANS LEFT: 1", defend.timerText.text);
        Run(2.2f);
        Assert.False(spawner.enableSpawning);
        Assert.True(Ended());
        Assert.Equal(2, inventory.nextLevel);
    }

    [Fact]
    public void LosingEveryDefendeeEndsTheGame()
    {
        Enter();
        Player();
        HealthSimple orphan = Make("Orphan").AddComponent<HealthSimple>();
        EnemySpawner spawner = Spawner(false);
        Defend(orphan, spawner);
        orphan.health = 0;
        // With the only defendee dead the game ends as a loss: nextLevel stays 1 and the spawner
        // is not stopped.
        Run(1.2f);
        Assert.True(Ended());
        Assert.Equal(1, inventory.nextLevel);
        Assert.True(spawner.enableSpawning);
    }

    [Fact]
    public void EradicatingEveryTargetWinsWithoutUnlockingAnOlderLevel()
    {
        // Playing level 1 while level 3 is already unlocked, so a win must not lower nextLevel to
        // 2.
        Enter(1, 3);
        Player();
        HealthSimple altar = Make("Altar").AddComponent<HealthSimple>();
        DestroyMode destroy = Make("Destroy").AddComponent<DestroyMode>();
        destroy.objective = "Destroy";
        destroy.killName = "Altars";
        destroy.objectiveText = Text();
        destroy.kill = new[] { altar.gameObject };
        Activate(destroy);
        Run(1.1f);
        Assert.Equal("DESTROY\nALTARS LEFT: 1", destroy.objectiveText.text);
        altar.health = 0;
        Run(1.1f);
        Assert.True(Ended());
        Assert.Equal(3, inventory.nextLevel);
    }

    [Fact]
    public void TheTimerSpawnerReleasesOnePooledEnemyEverySpawnRate()
    {
        EnemySpawner spawner = Make("Spawner").AddComponent<EnemySpawner>();
        // One enemy is released at the start and the next after spawnRate seconds: at 1.6 there is
        // still one, at 2.2 there are two.
        spawner.spawnRate = 2;
        spawner.enemies = new[] { Prefab("Ghoul", "Enemy"), Prefab("Ghoul", "Enemy") };
        Activate(spawner);
        Run(0.1f);
        Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
        Run(1.5f);
        Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
        Run(0.6f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);
    }

    [Fact]
    public void TheTriggerSpawnerReleasesItsWholePoolOnceTriggered()
    {
        EnemySpawner spawner = Spawner(true, Prefab("Ghoul", "Enemy"), Prefab("Ghoul", "Enemy"));
        Run(1);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        spawner.triggerActivated = true;
        Run(0.5f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);
    }

    [Fact]
    public void ASpawningCircleSpawnsUntilItsRitualistsDie()
    {
        Health ritualist = Make("Ritualist").AddComponent<Health>();
        spawningCircle circle = Make("Circle").AddComponent<spawningCircle>();
        circle.enemyToSpawn = Prefab("Ghoul", "Enemy");
        circle.ritualists = new[] { ritualist };
        circle.spawnSpeed = 1;
        Activate(circle);
        Run(2.1f);
        // With spawnSpeed 1 and a living ritualist, two enemies are out by 2.1 seconds; once the
        // ritualist's health is 0 no more follow.
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);
        ritualist.health = 0;
        Run(3);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);
    }

    [Fact]
    public void AnEnemyChasesThePlayerAndHitsItInReach()
    {
        Enter();
        Player();
        Health enemy = Enemy(new Vector3(0, 0, 10), true);
        Run(1);
        // Starting 10 away, the enemy has closed to about 4 after a second.
        Assert.InRange(enemy.transform.position.z, 3.5f, 4.5f);
        Run(1.5f);
        // Its first hit of 5 has landed by 2.5 seconds, with Attacking set, and the next follows
        // within another second.
        Assert.Equal(95, playerHealth.health);
        Assert.True(enemy.GetComponent<Animator>().GetBool("Attacking"));
        Run(1);
        Assert.Equal(90, playerHealth.health);
    }

    [Fact]
    public void AnEnemyInReachFirstHitsAfterHalfAnAttackAndHoldsItsPlace()
    {
        Enter();
        Player();
        Health enemy = Enemy(new Vector3(0, 0, 2.4f), true);
        // At 2.4 units the enemy is already in reach: no hit by 0.3 seconds, the first by 0.8.
        Run(0.3f);
        Assert.Equal(100, playerHealth.health);
        Run(0.5f);
        Assert.Equal(95, playerHealth.health);
        // No second hit by 1.5 seconds, one by 1.9, and the enemy never leaves its place at 2.4.
        Run(0.7f);
        Assert.Equal(95, playerHealth.health);
        Run(0.4f);
        Assert.Equal(90, playerHealth.health);
        Assert.Equal(2.4f, enemy.transform.position.z, 3);
    }

    [Fact]
    public void ASpiritFliesAtThePlayerHurtsItOnceAndDies()
    {
        Enter();
        Player();
        GameObject spirit = Make("Spirit", new Vector3(0, 0, 10));
        spirit.AddComponent<BoxCollider>();
        Body(spirit);
        spirit.AddComponent<EnemySpirit>().death = Prefab("Wisp", "Finish");
        spirit.SetActive(true);
        // From 10 away the spirit reaches the player within two seconds, hits for 5 once, destroys
        // itself and leaves one death object tagged Finish.
        Run(2);
        Assert.Equal(95, playerHealth.health);
        Assert.True(spirit == null);
        Assert.Single(GameObject.FindGameObjectsWithTag("Finish"));
    }

    // A topaz gem item lying in the level.
    static Item Topaz()
    {
        // Named in lower case, while the gem the inventory stores for it is named Topaz.
        Item gem = Make("Gem").AddComponent<Item>();
        gem.gameObject.AddComponent<ParticleSystem>();
        gem.collectedItem = Make("Sparkle", parent: gem.transform).AddComponent<ParticleSystem>();
        gem.itemName = "topaz";
        return Activate(gem);
    }

    [Fact]
    public void ItemsAndSurvivorsArePickedUpOnce()
    {
        Enter();
        Player();
        Item gem = Topaz();
        Survivor survivor = Make("Survivor").AddComponent<Survivor>();
        survivor.savedParticles = Prefab("Saved");
        // Each pickup is entered twice; only one survivor reward and one gem may result.
        survivor.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        survivor.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        gem.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        gem.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        // The topaz takes place 4, after the four starting gems, and leaves 5 empty; money is 2500
        // plus 25 for the survivor.
        Assert.Equal("Topaz", inventory.gemsOwned[4].name);
        Assert.Equal("", inventory.gemsOwned[5].name);
        Assert.Equal(2525, inventory.money);
        Run(5.1f);
        Assert.True(gem == null);
    }

    [Fact]
    public void AGemPickedUpWithEveryPlaceFullIsConsumedAndLost()
    {
        Enter();
        Player();
        // Every gem place is filled, so the topaz has nowhere to go.
        for (int i = 0; i < inventory.gemsOwned.Length; i++) inventory.gemsOwned[i] = inventory.gemMasterList[0];
        Item gem = Topaz();
        gem.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.DoesNotContain(inventory.gemsOwned, g => g.name == "Topaz");
        // It is still consumed: the sparkle emits 10 particles and the gem is destroyed later, but
        // no place holds a topaz.
        Assert.Equal(10, gem.collectedItem.particleCount);
        Run(5.1f);
        Assert.True(gem == null);
    }

    [Fact]
    public void TheTouchPadMovesThePlayer()
    {
        Enter();
        Player();
        Run(0.1f);
        // With the 400 by 400 pad and 100 by 100 joystick set up by Player, a drag 60 pixels
        // straight up moves the player straight forward about 5 units in a second.
        player.touchPad.OnPointerDown(new PointerEventData { position = new Vector2(100, 100) });
        player.touchPad.OnDrag(new PointerEventData { position = new Vector2(100, 160) });
        Run(1);
        Assert.InRange(player.transform.position.z, 4.5f, 5.5f);
        Assert.Equal(0, player.transform.position.x, 3);
        // Releasing stops the player: a second later it has not moved further.
        player.touchPad.OnPointerUp(new PointerEventData());
        Run(1);
        Assert.InRange(player.transform.position.z, 4.5f, 5.5f);
        player.touchPad.OnPointerDown(new PointerEventData { position = new Vector2(300, -300) });
        Run(0.1f);
        // A press at (300, -300), outside the pad, puts the joystick at (150, -150): the pad's
        // half size 200 less the joystick's half size 50 on each axis.
        Assert.Equal(new Vector3(150, -150, 0), player.touchPad.joystickBackground.transform.localPosition);
    }

    [Fact]
    public void TheLaserRunsToWhatItHits()
    {
        GameObject wall = Make("Wall", new Vector3(0, 1, 5));
        wall.AddComponent<BoxCollider>();
        Activate(wall.transform);
        LaserPointer laser = Make("Laser", new Vector3(0, 1, 0)).AddComponent<LaserPointer>();
        laser.gameObject.AddComponent<LineRenderer>();
        laser.pointer = Make("Dot");
        Activate(laser);
        Run(0.1f);
        // The wall's box, of default size 1 and centred at z 5, has its near face at 4.5, where
        // the line ends, and the dot is turned 90 degrees about x.
        Assert.Equal(new Vector3(0, 1, 4.5f), laser.GetComponent<LineRenderer>().GetPosition(1));
        Assert.Equal(90, laser.pointer.transform.eulerAngles.x, 0);
        wall.GetComponent<Collider>().enabled = false;
        Run(0.1f);
        // With the collider off nothing is hit, and line and dot both end 1000 ahead.
        Assert.Equal(new Vector3(0, 1, 1000), laser.GetComponent<LineRenderer>().GetPosition(1));
        Assert.Equal(new Vector3(0, 1, 1000), laser.pointer.transform.position);
    }

    [Fact]
    public void TheEquippedWeaponsGemBonusesReachThePlayer()
    {
        Enter();
        WeaponsStats pistol = inventory.secondary;
        // The bonuses are set on the equipped pistol before the player is built; building it
        // already applies them, giving one skull and 125 health.
        pistol.maxHealthModifier = 25;
        pistol.damageReductionModifier = 50;
        pistol.drainLifeModifier = 5;
        pistol.burningSkulls = 1;
        BurningSkulls skulls = Make("Skulls").AddComponent<BurningSkulls>();
        Player(skulls);
        Assert.Equal(1, skulls.skullCount);
        Run(0.1f);
        Assert.Equal(125, playerHealth.health);
        playerHealth.TakeDamage(20, Vector3.zero, player.transform, false, 0, false);
        // 50% damage reduction halves the 20 to 10.
        Assert.Equal(115, playerHealth.health);
        player.EnemyKilled();
        // A life drain of 5 heals the player by 5 for a kill.
        Assert.Equal(120, playerHealth.health);
        Assert.Same(pistol, player.selectedWeapon);
    }

    [Fact]
    public void ThePlayersDeathEndsTheGameWithoutUnlocking()
    {
        Enter();
        Player();
        Run(0.1f);
        playerHealth.TakeDamage(500, Vector3.zero, player.transform, false, 0, false);
        Run(0.1f);
        Assert.True(Ended());
        Assert.Equal(1, inventory.nextLevel);
    }
}
