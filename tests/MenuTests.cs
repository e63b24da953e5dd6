/*
 * Xunit tests of the main menu, each building the menu scene from the data folder, driving it with
 * text commands through Program.Do and reading the UI texts, slot contents and PlayerInventory
 * fields that result. Every command is followed by 1.5 seconds of time so fades and screen changes
 * finish before the next one. Saving is checked through PlayerInventory.json in
 * Application.persistentDataPath, and loading by calling Host.Reset and opening the menu again.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : World
{
    MenuScene scene;
    MainMenu menu => scene.menu;
    /// <summary>
    /// Looked up on every use, so after Host.Reset it is the inventory of the menu built since.
    /// </summary>
    PlayerInventory inventory => Object.FindObjectOfType<PlayerInventory>();

    void Open()
    {
        scene = MenuScene.Build(Data);
        Run(1.5f);
    }

    void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            // Program.Do must accept each command, and the command is the failure message.
            Assert.True(Program.Do(scene, command), command);
            Run(1.5f);
        }
    }

    /// <summary>
    /// The itemName of each Draggable child, in child order.
    /// </summary>
    static string[] Items(Transform place) =>
        Enumerable.Range(0, place.childCount).Select(i => place.GetChild(i).GetComponent<Draggable>().itemName).ToArray();

    [Fact]
    public void OpeningTheMenuFadesInAndShowsTheInventory()
    {
        Open();
        Run(0.5f);
        // Two seconds after opening, the fader's alpha has reached 0.
        Assert.Equal(0, menu.fader.canvasRenderer.GetAlpha());
        Assert.Equal("$2500", menu.playerMoneyText.text);
        Assert.Equal("48", menu.shells.text);
        // The inventory data starts with 2500 money and 48 shells; a shell pack is 48 rounds for
        // $125.
        Assert.Equal("48 ROUNDS\n$125", menu.shellStore.text);
        Assert.Equal(new[] { "Pistol" }, Items(menu.secondarySlot));
        Assert.Empty(Items(menu.inventorySlot));
        Assert.Equal(new[] { "Pistol" }, Items(menu.craftingGunSlot));
        Assert.Equal(new[] { "Ruby", "Garnet", "Emerald", "Sapphire" }, Items(menu.craftingGemSlot));
        // Only the first level's button is shown while nextLevel is 1, and opening alone has
        // written the save file.
        Assert.Equal(new[] { true, false, false, false }, menu.levels.Select(l => l.levelButton.activeSelf));
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "PlayerInventory.json")));
    }

    [Fact]
    public void ASavedInventoryIsLoadedWithItsProgress()
    {
        Open();
        inventory.nextLevel = 3;
        inventory.money = 42;
        inventory.SaveData();
        // Host.Reset comes between saving and reopening, so these values are expected back from
        // the saved file.
        Host.Reset();
        Open();
        Assert.Equal("$42", menu.playerMoneyText.text);
        // nextLevel 3 shows levels 1 to 3, with level 2 grey and level 3, the newest, white.
        Assert.Equal(new[] { true, true, true, false }, menu.levels.Select(l => l.levelButton.activeSelf));
        Assert.Equal(Color.gray, menu.levels[1].levelButton.GetComponent<Image>().color);
        Assert.Equal(Color.white, menu.levels[2].levelButton.GetComponent<Image>().color);
    }

    [Fact]
    public void BuyingAmmoTakesThePriceAndAddsAPack()
    {
        Open();
        Do("PurchaseAmmo SHELL");
        // One pack: 2500 - 125 = 2375, and 48 + 48 = 96 shells.
        Assert.Equal(2375, inventory.money);
        Assert.Equal("96", menu.shells.text);
    }

    [Fact]
    public void AmmoIsCappedAndDeniedWithoutMoney()
    {
        Open();
        inventory.grenadeCount = 8;
        inventory.shellCount = 9990;
        Do("PurchaseAmmo GRENADE", "PurchaseAmmo shell");
        // Grenades stop at 9 and shells at 9999; the lower-case ammo name is accepted too.
        Assert.Equal(9, inventory.grenadeCount);
        Assert.Equal(9999, inventory.shellCount);
        inventory.money = 100;
        Do("PurchaseAmmo ROCKET");
        Assert.Equal(100, inventory.money);
        // With 100 money the rocket purchase changes nothing.
        Assert.Equal(0, inventory.rocketCount);
    }

    [Fact]
    public void BuyingAWeaponAddsItWithTwoPacksOfAmmo()
    {
        Open();
        Do("ToggleShop", "ToggleShopTab 1", "ToggleShopItem shotgun");
        // The lower-case name still finds the shotgun, which costs 1500 and has 2 gem slots.
        Assert.Equal("$1500", menu.itemPriceText.text);
        Assert.Equal("SLOTS: 2", menu.itemSlotsTextShop.text);
        Do("PurchaseWeapon", "PurchaseWeapon");
        Assert.Equal(1000, inventory.money);
        // The second PurchaseWeapon buys nothing more: 2500 - 1500 = 1000, and two packs, 96
        // shells, are added to the 48.
        Assert.Equal(48 + 96, inventory.shellCount);
        Assert.Equal(new[] { "Shotgun" }, Items(menu.inventorySlot));
        Assert.Equal(new[] { "Pistol", "Shotgun" }, Items(menu.craftingGunSlot));
        Do("ToggleShop");
        // Closing the shop saves the bought shotgun.
        Assert.Contains("\"name\":\"Shotgun\"", File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerInventory.json")));
    }

    [Fact]
    public void APistolComesWithoutAmmoAndAWeaponIsDeniedWithoutMoney()
    {
        Open();
        Do("ToggleShopItem Magnum", "PurchaseWeapon");
        // The magnum costs 1200 and, as a secondary weapon, brings no ammo.
        Assert.Equal(1300, inventory.money);
        Assert.Equal(48, inventory.shellCount);
        Assert.Equal(Draggable.Slot.SECONDARY, menu.inventorySlot.GetChild(0).GetComponent<Draggable>().itemType);
        Do("ToggleShopItem Rocket Launcher", "PurchaseWeapon");
        Assert.Equal(1300, inventory.money);
        // The rocket launcher, master-list weapon 5, costs more than the 1300 left, so it stays
        // unbought.
        Assert.False(inventory.weaponsMasterList[5].purchased);
    }

    [Fact]
    public void StartingALevelFadesOutAndLoadsItsSceneOnceAndNoSceneBeyondTheLast()
    {
        Open();
        int loads = 0;
        UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode> counted = (s, m) => loads++;
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += counted;
        try
        {
            // With level 4 selected StartGame loads nothing, and SelectedLevelBack closes the
            // selection screen.
            Do("ToggleLevelScreen", "SelectedLevel 4", "StartGame", "SelectedLevelBack");
            Assert.Equal(0, loads);
            Assert.False(menu.levelSelectedScreen.activeSelf);
            Do("SelectedLevel 1");
            Assert.Equal("THE ROAD", menu.levelText.text);
            Assert.Equal("DESTINATION", menu.levelTypeText.text);
            Assert.True(menu.levelSelectedScreen.activeSelf);
            Program.Do(scene, "StartGame");
            // StartGame given twice without waiting must still load once.
            Program.Do(scene, "StartGame");
            Run(0.5f);
            // Half a second in, the fader is half dark: the fade out takes about a second before
            // the load.
            Assert.Equal(0.5f, menu.fader.canvasRenderer.GetAlpha(), 2);
            Run(1);
            Assert.Equal(1, loads);
            // Level 1 loads build index 2, and the inventory records playingLevel 2.
            Assert.Equal(2, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
            Assert.Equal(2, inventory.playingLevel);
        }
        finally
        {
            // Unsubscribing even when an assert fails keeps the counter out of later tests.
            UnityEngine.SceneManagement.SceneManager.sceneLoaded -= counted;
        }
    }

    [Fact]
    public void EquippedWeaponsAreSavedAndShownOnTheNextStart()
    {
        Open();
        inventory.money = 10000;
        Do("ToggleShopItem Shotgun", "PurchaseWeapon", "ToggleShopItem Assault Rifle", "PurchaseWeapon", "ToggleShopItem Magnum", "PurchaseWeapon");
        Do("ToggleInventory", "click Shotgun");
        Assert.Equal("SHOTGUN", menu.itemNameText.text);
        // Clicking shows the name in upper case; dragging a weapon onto a slot equips it.
        Do("drag Shotgun primary1Slot");
        Assert.Equal(new[] { "Shotgun" }, Items(menu.primary1Slot));
        Do("drag Assault Rifle primary1Slot", "drag Magnum primary2Slot");
        Assert.Equal(new[] { "Assault Rifle" }, Items(menu.primary1Slot));
        // The rifle dropped on primary1 sends the shotgun back to the inventory, and primary2
        // refuses the magnum.
        Assert.Empty(Items(menu.primary2Slot));
        Assert.Equal(new[] { "Magnum", "Shotgun" }, Items(menu.inventorySlot).OrderBy(n => n));
        Do("ToggleInventory");
        // Closing the inventory stores the equipped weapon, and the next menu shows the same
        // slots.
        Assert.Equal("Assault Rifle", inventory.primary1.name);
        Host.Reset();
        Open();
        Assert.Equal(new[] { "Assault Rifle" }, Items(menu.primary1Slot));
        Assert.Equal(new[] { "Magnum", "Shotgun" }, Items(menu.inventorySlot).OrderBy(n => n));
    }

    [Fact]
    public void ASocketedGemChangesTheWeaponAndLeavesTheOwnedGems()
    {
        Open();
        Do("ToggleCraftingScreen", "drag Pistol craftingGun");
        // The pistol opens one gem slot of the crafting screen.
        Assert.True(menu.gemSlots[0].activeSelf);
        Assert.False(menu.gemSlots[1].activeSelf);
        Do("click Ruby");
        // Clicking a gem describes its ability; dropping it into gemSlot0 sockets it.
        Assert.Equal("+5 DAMAGE", menu.gemAbilityText.text);
        Do("drag Ruby gemSlot0");
        WeaponsStats pistol = inventory.weaponsMasterList[0];
        Assert.Equal("RUBY", pistol.gemSlots[0].name);
        Assert.Equal(5, pistol.damageModifier);
        Assert.DoesNotContain(inventory.gemsOwned, g => g.name == "Ruby");
        // The socketed gem is stored in upper case, leaves the owned gems but not the master list,
        // and adds 5 to damage.
        Assert.Equal("Ruby", inventory.gemMasterList[0].name);
        Do("ToggleCraftingScreen", "ToggleInventory", "click Pistol");
        Assert.Equal("DAMAGE: 15", menu.itemDamageText.text);
        // The weapon screen shows the raised damage, 15, in green.
        Assert.Equal(Color.green, menu.itemDamageText.color);
    }

    [Fact]
    public void AGemOfAColourAlreadyInTheWeaponIsRefused()
    {
        Open();
        inventory.money = 10000;
        Do("ToggleShopItem Shotgun", "PurchaseWeapon", "ToggleCraftingScreen", "drag Shotgun craftingGun", "drag Ruby gemSlot0", "drag Garnet gemSlot1");
        // The garnet is refused in the shotgun already holding a ruby: the same-colour window
        // opens, the garnet stays owned and slot 1 stays empty.
        Assert.True(menu.craftingSameColorWindow.activeSelf);
        Assert.Equal("", inventory.weaponsMasterList[2].gemSlots[1].name);
        Assert.Contains(inventory.gemsOwned, g => g.name == "Garnet");
        Do("CraftingSameColor");
        Assert.False(menu.craftingSameColorWindow.activeSelf);
    }

    [Fact]
    public void EachSlotKeepsItsOwnGemAndTheirModifiersAddUp()
    {
        Open();
        inventory.money = 10000;
        Do("ToggleShopItem Shotgun", "PurchaseWeapon", "ToggleCraftingScreen", "drag Shotgun craftingGun", "drag Ruby gemSlot0", "drag Emerald gemSlot1");
        WeaponsStats shotgun = inventory.weaponsMasterList[2];
        Assert.Equal(new[] { "RUBY", "EMERALD" }, shotgun.gemSlots.Select(g => g.name));
        Assert.Equal(5, shotgun.damageModifier);
        Assert.Equal(25, shotgun.maxHealthModifier);
        // The ruby's and emerald's modifiers add up on the shotgun, while the pistol's slot stays
        // empty.
        Assert.Equal("", inventory.weaponsMasterList[0].gemSlots[0].name);
    }

    [Fact]
    public void AnotherWeaponTakesAGemOfAColourTheLastOneHeld()
    {
        Open();
        inventory.money = 10000;
        Do("ToggleShopItem Shotgun", "PurchaseWeapon", "ToggleShopItem Magnum", "PurchaseWeapon", "ToggleShop", "ToggleShop");
        Do("ToggleCraftingScreen", "drag Shotgun craftingGun", "drag Ruby gemSlot0", "drag Magnum craftingGun", "drag Garnet gemSlot1");
        // The colour check covers only the weapon in the crafting slot: the magnum takes a garnet
        // though the shotgun holds a ruby, and gets +4 clip size.
        Assert.False(menu.craftingSameColorWindow.activeSelf);
        Assert.Equal("GARNET", inventory.weaponsMasterList[1].gemSlots[1].name);
        Assert.Equal(4, inventory.weaponsMasterList[1].clipSizeModifier);
    }

    /// <summary>
    /// A gem named after its ability, for the stat test below.
    /// </summary>
    static GemStats Gem(GemStats.gemAbility ability, GemStats.abilityModifier modifier, float amount) =>
        new GemStats { name = ability.ToString(), ability = ability, modifier = modifier, amount = amount };

    [Fact]
    public void EachAbilityAndModifierOfTheGemsWorksOutItsStat()
    {
        Open();
        WeaponsStats pistol = inventory.weaponsMasterList[0];
        pistol.gemSlots = new[]
        {
            Gem(GemStats.gemAbility.DAMAGE, GemStats.abilityModifier.ADD, 5),
            Gem(GemStats.gemAbility.DAMAGE, GemStats.abilityModifier.MULTIPLY, 2),
            Gem(GemStats.gemAbility.DAMAGE, GemStats.abilityModifier.PERCENTAGE, 50),
            Gem(GemStats.gemAbility.FIRE_RATE, GemStats.abilityModifier.MULTIPLY, 25),
            Gem(GemStats.gemAbility.RELOAD_SPEED, GemStats.abilityModifier.MULTIPLY, 50),
            Gem(GemStats.gemAbility.CLIP_SIZE, GemStats.abilityModifier.ADD, 4),
            Gem(GemStats.gemAbility.CLIP_SIZE, GemStats.abilityModifier.MULTIPLY, 2),
            Gem(GemStats.gemAbility.HEALTH, GemStats.abilityModifier.ADD, 25),
            Gem(GemStats.gemAbility.HEALTH, GemStats.abilityModifier.MULTIPLY, 2),
            Gem(GemStats.gemAbility.HEALTH_REGENERATION, GemStats.abilityModifier.ADD, 2),
            Gem(GemStats.gemAbility.DAMAGE_REDUCTION, GemStats.abilityModifier.MULTIPLY, 10),
            Gem(GemStats.gemAbility.STAMINA_REGENERATION, GemStats.abilityModifier.ADD, 3),
            Gem(GemStats.gemAbility.INSTANT_RELOAD_CHANCE, GemStats.abilityModifier.MULTIPLY, 15),
            Gem(GemStats.gemAbility.LIFE_DRAIN, GemStats.abilityModifier.ADD, 6),
            Gem(GemStats.gemAbility.AMMO_PER_KILL, GemStats.abilityModifier.ADD, 7),
            Gem(GemStats.gemAbility.DOLLARS_PER_KILL, GemStats.abilityModifier.ADD, 8),
            Gem(GemStats.gemAbility.FIRE_ROUNDS, GemStats.abilityModifier.ADD, 9),
            Gem(GemStats.gemAbility.BURNING_SKULL, GemStats.abilityModifier.ADD, 1),
        };
        // Gems of one ability add up: for HEALTH, ADD 25 and MULTIPLY 2 give 25 + 100; for
        // CLIP_SIZE, ADD 4 and MULTIPLY 2 give 4 + 12. The other weapons' stats stay unchanged.
        menu.UpdateWeaponStats(0, 0);
        Assert.Equal(5 + 10, pistol.damageModifier);
        Assert.Equal(-0.1f, pistol.fireRateModifier, 4);
        Assert.Equal(-0.6f, pistol.reloadSpeedModifier, 4);
        Assert.Equal(4 + 12, pistol.clipSizeModifier);
        Assert.Equal(25 + 100, pistol.maxHealthModifier);
        Assert.Equal(2, pistol.healthRegenModifier);
        Assert.Equal(10, pistol.damageReductionModifier);
        Assert.Equal(3, pistol.staminaRegenModifier);
        Assert.Equal(15, pistol.instantReloadChance);
        Assert.Equal(6, pistol.drainLifeModifier);
        Assert.Equal(7, pistol.ammoGain);
        Assert.Equal(8, pistol.moneyModifier);
        Assert.Equal(9, pistol.burnModifier);
        Assert.Equal(1, pistol.burningSkulls);
        Assert.Equal(0, inventory.weaponsMasterList[1].damageModifier);
    }

    [Fact]
    public void QuittingQuitsTheGame()
    {
        Open();
        bool quit = false;
        System.Action quitting = () => quit = true;
        Application.quitting += quitting;
        Do("QuitGame");
        Application.quitting -= quitting;
        // QuitGame raises Application.quitting, seen through a handler removed right after.
        Assert.True(quit);
    }
}
