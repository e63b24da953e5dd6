using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Handles the control of the main menu.
/// </summary>
public class MainMenu : MonoBehaviour
{
    public AudioClip buttonSound;
    public AudioClip deniedSound;
    public AudioClip moneySound;
    public AudioClip weaponSound;
    public AudioClip gemSound;
    public AudioSource soundEffects;

    #region VARIABLES

    [Space(10)]
    // The Animator object for the main menu.
    public Animator mainMenuAnimator;
    // The GameObject that holds the invenory.
    public GameObject inventoryScreen;
    // The GameObject that holds the crafting screen.
    public GameObject craftingScreen;
    // The GameObject that holds the error message for crafting.
    public GameObject craftingSameColorWindow;
    // The GameObject that holds the level selected screen for info on levels.
    public GameObject levelSelectedScreen;

    [Space(10)]
    // The player's inventory object.
    public PlayerInventory inventoryObject;
    // The player's inventory.
    private PlayerInventory inventory;
    // The draggable weapon object.
    public Draggable gunDraggable;
    public Draggable gemDraggable;
    // The weapon.
    Draggable gunObject;

    [Space(10)]
    // The weapon slot for Primary 1 weapon.
    public Transform primary1Slot;
    // The weapon slot for Primary 2 weapon.
    public Transform primary2Slot;
    // The weapon slot for the Secondary weapon.
    public Transform secondarySlot;
    // The weapon slot for inventory items.
    public Transform inventorySlot;
    // The weapon slot for crafting inventory items.
    public Transform craftingGunSlot;
    // The gem slot for crafting inventory items.
    public Transform craftingGemSlot;

    [Space(10)]
    // The Text object for the amount of shells.
    public Text shells;
    // The Text object for the amount of rifle rounds.
    public Text rifleRounds;
    // The Text object for the amount of rocket rounds.
    public Text rockets;
    public Text grenades;
    public Text piercing;

    [Space(10)]
    // The Text object for the amount of shells in store.
    public Text shellStore;
    // The Text object for the amount of rifle rounds in store.
    public Text rifleStore;
    // The Text for amount of rockets in store.
    public Text rocketStore;
    public Text grenadeStore;
    public Text piercingStore;

    [Space(10)]
    // The Image object for the fader object.
    public Image fader;
    public Image itemImage;
    public Text itemNameText;
    public Text itemSlotsText;
    public Text itemDamageText;
    public Text itemFireRateText;
    public Text itemReloadText;
    public Text itemClipText;
    public Text itemAmmoTypeText;
    public Text itemSpreadText;

    [Space(10)]
    public Image itemImageShop;
    public Image moneyIcon;
    public GameObject purchaseButton;
    public GameObject purchased;
    public Text playerMoneyText;
    public Text itemNameTextShop;
    public Text itemSlotsTextShop;
    public Text itemDamageTextShop;
    public Text itemFireRateTextShop;
    public Text itemReloadTextShop;
    public Text itemClipTextShop;
    public Text itemSpreadTextShop;
    public Text itemAmmoTypeTextShop;
    public Text itemPriceText;

    [Space(10)]
    // The name of the gem.
    public Text gemNameText;
    // The power of the gem.
    public Text gemAbilityText;
    // The icon of the gem.
    public Image gemIcon;
    // The available gem slots for crafting.
    public GameObject[] gemSlots;

    [Space(10)]
    // The shop tabs either for Ammo or Weapons.
    public GameObject[] shopTabs;

    [Space(10)]
    // List of levels in the game.
    public LevelInfo[] levels;
    // The Text object for which level was selected.
    public Text levelText;
    public Text levelTypeText;
    public Text levelDesctiptionText;
    public Image levelImage;

    // The price of shell ammo.
    int shellCost = 125;
    // The amount of shell ammo.
    int shellAmount = 48;
    // The price of the rifle round ammo.
    int rifleRoundCost = 125;
    // The amount of rifle round ammo.
    int rifleRoundAmount = 75;
    // The price of rocket ammo.
    int rocketCost = 500;
    // The amount of rocket ammo.
    int rocketAmount = 5;
    // The price of a grenade.
    int grenadeCost = 250;
    // The amount of grenades.
    int grenadeAmount = 3;
    // The price of piercing round ammo.
    int piercingCost = 250;
    // The amount of piercing round ammo.
    int piercingAmount = 10;

    // Checks what level the player selected.
    int selectedLevelInt;
    // Checks which item was selected in the shop.
    int selectedShopItem;
    // Checks to see if the shop is opened or not.
    bool shopOpened;
    // Checks to see if crafting screen is opened or not.
    bool craftingOpened;
    // Checks to see if the inventory is opened or not.
    bool inventoryOpened;
    // Checks to see if the levels screen is opened or not.
    bool levelsOpened;
    // Checks to see if the game is already launching or not.
    bool startingGame;
    // Checks to see if failed crafting message is opened or not.
    bool craftingSameColorError;

    int maxLevel = 4;

    #endregion

    #region FUNCTIONS

    /// <summary>
    /// At the start of the game, fade the screen in.
    /// </summary>
    private void Start()
    {
        craftingSameColorWindow.SetActive(false);
        // Sets the time scale back to 1.
        Time.timeScale = 1;
        // Calls the FadeTheScreen method to fade in.
        Invoke("FadeTheScreen", 0.5f);
        // Finds the player's inventory.
        inventory = FindObjectOfType<PlayerInventory>();

        if (!inventory)
        {
            // Creates the player's inventory.
            inventory = Instantiate(inventoryObject);
        }

        // Saves the player's inventory data.
        inventory.SaveData();

        // Set all the Texts for the ammo + price.
        shellStore.text = shellAmount + " ROUNDS\n$" + shellCost;
        rifleStore.text = rifleRoundAmount + " ROUNDS\n$" + rifleRoundCost;
        rocketStore.text = rocketAmount + " ROUNDS\n$" + rocketCost;
        grenadeStore.text = grenadeAmount + " GRENADES\n$" + grenadeCost;
        piercingStore.text = piercingAmount + " ROUNDS\n$" + piercingCost;
        playerMoneyText.text = "$" + inventory.money;

        // Sets the ammo text amount for the player.
        shells.text = inventory.shellCount.ToString();
        rifleRounds.text = inventory.rifleCount.ToString();
        rockets.text = inventory.rocketCount.ToString();
        piercing.text = inventory.piercingCount.ToString();
        grenades.text = inventory.grenadeCount.ToString();

        #region Set Player Weapons

        // Loads the weapons the player has equipped
        if (inventory.primary1.name != string.Empty)
        {
            gunObject = Instantiate(gunDraggable, primary1Slot);
            gunObject.transform.position = primary1Slot.transform.position;
            gunObject.GetComponent<Image>().sprite = inventory.primary1.icon;

            string theName = inventory.primary1.name;

            gunObject.GetComponent<Button>().onClick.AddListener(delegate { WeaponDetails(theName); });
            primary1Slot.GetComponent<SlotHandler>().currentItem = gunObject;
            gunObject.itemName = inventory.primary1.name;
            gunObject.GetComponent<Draggable>().itemType = Draggable.Slot.PRIMARY;
        }

        if (inventory.primary2.name != string.Empty)
        {
            gunObject = Instantiate(gunDraggable, primary2Slot);
            gunObject.transform.position = primary2Slot.transform.position;
            gunObject.GetComponent<Image>().sprite = inventory.primary2.icon;

            string theName = inventory.primary2.name;

            gunObject.GetComponent<Button>().onClick.AddListener(delegate { WeaponDetails(theName); });
            primary2Slot.GetComponent<SlotHandler>().currentItem = gunObject;
            gunObject.itemName = inventory.primary2.name;
            gunObject.GetComponent<Draggable>().itemType = Draggable.Slot.PRIMARY;
        }

        // The secondary slot is never left empty: with no secondary saved, the first master-list
        // weapon is equipped as the default.
        if (inventory.secondary.name == string.Empty)
        {
            // If the second weapon is not equipped, set it to Pistol.
            inventory.secondary = inventory.weaponsMasterList[0];

            gunObject = Instantiate(gunDraggable, secondarySlot);
            gunObject.transform.position = secondarySlot.transform.position;
            gunObject.GetComponent<Image>().sprite = inventory.secondary.icon;

            string theName = inventory.secondary.name;
            gunObject.GetComponent<Button>().onClick.AddListener(delegate { WeaponDetails(theName); });
            secondarySlot.GetComponent<SlotHandler>().currentItem = gunObject;
            gunObject.itemName = inventory.secondary.name;
            gunObject.GetComponent<Draggable>().itemType = Draggable.Slot.SECONDARY;
        }
        else
        {
            gunObject = Instantiate(gunDraggable, secondarySlot);
            gunObject.transform.position = secondarySlot.transform.position;
            gunObject.GetComponent<Image>().sprite = inventory.secondary.icon;

            string theName = inventory.secondary.name;
            gunObject.GetComponent<Button>().onClick.AddListener(delegate { WeaponDetails(theName); });
            secondarySlot.GetComponent<SlotHandler>().currentItem = gunObject;
            gunObject.itemName = inventory.secondary.name;
            gunObject.GetComponent<Draggable>().itemType = Draggable.Slot.SECONDARY;
        }

        // Loads all the items into the inventory.
        for (int i = 0; i < inventory.weaponsMasterList.Length; i++)
        {
            // If the gun is purchased and it's not the gun the player is currently using.
            if (inventory.weaponsMasterList[i].purchased == true
                && inventory.primary1.name != inventory.weaponsMasterList[i].name
                && inventory.primary2.name != inventory.weaponsMasterList[i].name
                && inventory.secondary.name != inventory.weaponsMasterList[i].name)
            {
                // Create the gun.
                Draggable gun = Instantiate(gunDraggable, inventorySlot);
                gun.transform.position = inventorySlot.transform.position;
                gun.GetComponent<Image>().sprite = inventory.weaponsMasterList[i].icon;

                string theName = inventory.weaponsMasterList[i].name;

                gun.GetComponent<Button>().onClick.AddListener(delegate { WeaponDetails(theName); });
                gun.itemName = theName;

                // Guns using pistol ammo may only be dropped into the secondary slot; all others
                // go into the primary slots.
                if (inventory.weaponsMasterList[i].ammoUsed == WeaponsStats.ammoType.PISTOL)
                {
                    gun.GetComponent<Draggable>().itemType = Draggable.Slot.SECONDARY;
                }
                else
                {
                    gun.GetComponent<Draggable>().itemType = Draggable.Slot.PRIMARY;
                }
            }

            // If the gun is purchased, add it into the crafting inventory.
            if (inventory.weaponsMasterList[i].purchased == true)
            {
                // Create the gun.
                Draggable gun = Instantiate(gunDraggable, craftingGunSlot);
                gun.transform.position = craftingGunSlot.transform.position;
                gun.GetComponent<Image>().sprite = inventory.weaponsMasterList[i].icon;

                string theName = inventory.weaponsMasterList[i].name;

                // Crafting copies also open the weapon details when clicked, though the crafting
                // screen uses them through dragging.
                gun.GetComponent<Button>().onClick.AddListener(delegate { WeaponDetails(theName); });

                gun.itemName = theName;

                if (inventory.weaponsMasterList[i].ammoUsed == WeaponsStats.ammoType.PISTOL)
                {
                    gun.GetComponent<Draggable>().itemType = Draggable.Slot.SECONDARY;
                }
                else
                {
                    gun.GetComponent<Draggable>().itemType = Draggable.Slot.PRIMARY;
                }
            }
        }

        // Loads all the gems into the inventory.
        for (int i = 0; i < inventory.gemsOwned.Length; i++)
        {
            // An empty name marks an unused gem entry, which gets no draggable.
            if (inventory.gemsOwned[i].name != string.Empty)
            {
                Draggable gem = Instantiate(gemDraggable, craftingGemSlot);
                gem.transform.position = craftingGemSlot.transform.position;
                gem.GetComponent<Image>().sprite = inventory.gemsOwned[i].icon;
                gem.itemName = inventory.gemsOwned[i].name;

                string theName = inventory.gemsOwned[i].name;
                gem.GetComponent<Button>().onClick.AddListener(delegate { GemDetails(theName); });
            }
        }
        #endregion

        #region Load Ammo Shop

        // For the ammo shop, loop through all the current shop tabs.
        for (int i = 1; i < shopTabs.Length; i++)
        {
            shopTabs[i].SetActive(false);
        }

        #endregion

        // Loop through all the levels.
        for (int i = 0; i < levels.Length; i++)
        {
            // Levels the player hasn't gotten to yet.
            if (i > inventory.nextLevel - 1)
            {
                levels[i].levelButton.SetActive(false);
            }
            else if (i < inventory.nextLevel - 1)
            {
                // Levels the player has already completed.
                levels[i].levelButton.GetComponent<Image>().color = Color.gray;
            }
        }

        // Turns off the level selected screen.
        levelSelectedScreen.SetActive(false);

        // Set the animator screens to closed.
        mainMenuAnimator.SetBool("Equipment Opened", false);
        mainMenuAnimator.SetBool("Shop Opened", false);
    }

    // Method to fade the screen in.
    void FadeTheScreen()
    {
        // Tell the fader to crossfade to 0 alpha in 1 second.
        fader.CrossFadeAlpha(0, 1, true);
    }

    public void PurchaseWeapon()
    {
        // Checks to see if the player has enough funds.
        if (inventory.weaponsMasterList[selectedShopItem].purchasePrice <= inventory.money
            && !inventory.weaponsMasterList[selectedShopItem].purchased)
        {
            // Plays the purchase sound.
            soundEffects.PlayOneShot(moneySound);

            // Subtracts the price from the players money.
            inventory.money -= inventory.weaponsMasterList[selectedShopItem].purchasePrice;

            inventory.weaponsMasterList[selectedShopItem].purchased = true;

            // Create the gun.
            Draggable gun = Instantiate(gunDraggable, inventorySlot);
            gun.transform.position = inventorySlot.transform.position;
            gun.GetComponent<Image>().sprite = inventory.weaponsMasterList[selectedShopItem].icon;

            string theName = inventory.weaponsMasterList[selectedShopItem].name;

            gun.GetComponent<Button>().onClick.AddListener(delegate { WeaponDetails(theName); });
            gun.itemName = theName;

            // Create the gun.
            Draggable gunCraft = Instantiate(gunDraggable, craftingGunSlot);
            gunCraft.transform.position = craftingGunSlot.transform.position;
            gunCraft.GetComponent<Image>().sprite = inventory.weaponsMasterList[selectedShopItem].icon;

            string name = inventory.weaponsMasterList[selectedShopItem].name;
            gunCraft.GetComponent<Button>().onClick.AddListener(delegate { WeaponDetails(name); });
            gunCraft.itemName = name;

            if (inventory.weaponsMasterList[selectedShopItem].ammoUsed == WeaponsStats.ammoType.PISTOL)
            {
                // Pistols come with no bonus ammo; every other ammo type gets twice one shop pack,
                // so a rifle adds 75 * 2 = 150 rounds.
                gun.GetComponent<Draggable>().itemType = Draggable.Slot.SECONDARY;
                gunCraft.itemType = Draggable.Slot.SECONDARY;
            }
            else
            {
                gun.GetComponent<Draggable>().itemType = Draggable.Slot.PRIMARY;
                gunCraft.itemType = Draggable.Slot.PRIMARY;

                // If the gun is not a pistol, Add the ammo the player will get.
                if (inventory.weaponsMasterList[selectedShopItem].ammoUsed == WeaponsStats.ammoType.RIFLE)
                {
                    // Rifle
                    inventory.rifleCount += rifleRoundAmount * 2;
                }
                else if (inventory.weaponsMasterList[selectedShopItem].ammoUsed == WeaponsStats.ammoType.SHELL)
                {
                    // Shell
                    inventory.shellCount += shellAmount * 2;
                }
                else if (inventory.weaponsMasterList[selectedShopItem].ammoUsed == WeaponsStats.ammoType.EXPLOSIVE)
                {
                    // Rocket
                    inventory.rocketCount += rocketAmount * 2;
                }
                else if (inventory.weaponsMasterList[selectedShopItem].ammoUsed == WeaponsStats.ammoType.PIERCING)
                {
                    inventory.piercingCount += piercingAmount * 2;
                }
            }

            // Set the ammo count since you purchased ammo too.
            shells.text = inventory.shellCount.ToString();
            rifleRounds.text = inventory.rifleCount.ToString();
            rockets.text = inventory.rocketCount.ToString();
            piercing.text = inventory.piercingCount.ToString();

            // Set the player's money up.
            playerMoneyText.text = "$" + inventory.money;

            purchased.SetActive(true);
        }
        else
        {
            // Plays the denied sound.
            soundEffects.PlayOneShot(deniedSound);
        }
    }

    /// <summary>
    /// Adds ammo to inventory.
    /// </summary>
    /// <param name="ammoName">Which ammo to purchase.</param>
    public void PurchaseAmmo(string ammoName)
    {
        // Check which ammo was selected.
        if (ammoName.ToUpper() == "SHELL" && inventory.shellCount < 9999)
        {
            // Check to see if the player has enough funds.
            if (inventory.money >= shellCost)
            {
                // Plays the purchase sound.
                soundEffects.PlayOneShot(moneySound);
                // Plays the button sound.
                soundEffects.PlayOneShot(buttonSound);

                // Subtracts the price from the players money.
                inventory.money -= shellCost;

                // Add the ammo the player has purchased
                inventory.shellCount += shellAmount;

                // Sets the ammo count to not go past the cap.
                inventory.shellCount = Mathf.Clamp(inventory.shellCount, 0, 9999);
            }
            else
            {
                // Plays the denied sound.
                soundEffects.PlayOneShot(deniedSound);
            }
        }
        else if (ammoName.ToUpper() == "RIFLE" && inventory.rifleCount < 9999)
        {
            // Check to see if the player has enough funds.
            if (inventory.money >= rifleRoundCost)
            {
                // Plays the purchase sound.
                soundEffects.PlayOneShot(moneySound);

                // Subtracts the price from the players money.
                inventory.money -= rifleRoundCost;

                // Add the ammo the player has purchased
                inventory.rifleCount += rifleRoundAmount;

                // Sets the ammo count to not go past the cap.
                inventory.rifleCount = Mathf.Clamp(inventory.rifleCount, 0, 9999);
            }
            else
            {
                // Plays the denied sound.
                soundEffects.PlayOneShot(deniedSound);
            }
        }
        else if (ammoName.ToUpper() == "ROCKET" && inventory.rocketCount < 9999)
        {
            // Check to see if the player has enough funds.
            if (inventory.money >= rocketCost)
            {
                // Plays the purchase sound.
                soundEffects.PlayOneShot(moneySound);

                // Subtracts the price from the players money.
                inventory.money -= rocketCost;

                // Add the ammo the player has purchased
                inventory.rocketCount += rocketAmount;

                // Sets the ammo count to not go past the cap.
                inventory.rocketCount = Mathf.Clamp(inventory.rocketCount, 0, 9999);
            }
            else
            {
                // Plays the denied sound.
                soundEffects.PlayOneShot(deniedSound);
            }
        }
        else if (ammoName.ToUpper() == "GRENADE" && inventory.grenadeCount < inventory.grenadeMax)
        {
            // Check to see if the player has enough funds.
            if (inventory.money >= grenadeCost)
            {
                // Plays the purchase sound.
                soundEffects.PlayOneShot(moneySound);

                // Subtracts the price from the players money.
                inventory.money -= grenadeCost;

                // Add the ammo the player has purchased
                inventory.grenadeCount += grenadeAmount;

                // Sets the ammo count to not go past the cap.
                inventory.grenadeCount = Mathf.Clamp(inventory.grenadeCount, 0, inventory.grenadeMax);
            }
            else
            {
                // Plays the denied sound.
                soundEffects.PlayOneShot(deniedSound);
            }
        }
        else if (ammoName.ToUpper() == "PIERCING" && inventory.piercingCount < 9999)
        {
            // Check to see if the player has enough funds.
            if (inventory.money >= piercingCost)
            {
                // Plays the purchase sound.
                soundEffects.PlayOneShot(moneySound);

                // Subtracts the price from the players money.
                inventory.money -= piercingCost;

                // Add the ammo the player has purchased
                inventory.piercingCount += piercingAmount;

                // Sets the ammo count to not go past the cap.
                inventory.piercingCount = Mathf.Clamp(inventory.piercingCount, 0, 9999);
            }
            else
            {
                // Plays the denied sound.
                soundEffects.PlayOneShot(deniedSound);
            }
        }

        // Set the player's money up.
        playerMoneyText.text = "$" + inventory.money;

        // Update the ammo numbers.
        shells.text = inventory.shellCount.ToString();
        rifleRounds.text = inventory.rifleCount.ToString();
        rockets.text = inventory.rocketCount.ToString();
        grenades.text = inventory.grenadeCount.ToString();
        piercing.text = inventory.piercingCount.ToString();
    }

    /// <summary>
    /// Turns on or off the tabs for Ammo and Weapons shop.
    /// </summary>
    /// <param name="index">The index of the shop tab to show.</param>
    public void ToggleShopTab(int index)
    {
        // Plays the button sound.
        soundEffects.PlayOneShot(buttonSound);

        // Loops through all the shop tabs.
        for (int i = 0; i < shopTabs.Length; i++)
        {
            // Checks to see if it's the one that matches.
            if (i == index)
            {
                shopTabs[i].SetActive(true);
            }
            else
            {
                shopTabs[i].SetActive(false);
            }
        }
    }

    public void ToggleShopItem(string theName)
    {
        // Plays the button sound.
        soundEffects.PlayOneShot(buttonSound);

        // Loops through everyweapon
        for (int i = 0; i < inventory.weaponsMasterList.Length; i++)
        {
            // Checks to see which one has the same name.
            if (inventory.weaponsMasterList[i].name.ToUpper() == theName.ToUpper())
            {
                selectedShopItem = i;

                // Sets ammo type.
                itemAmmoTypeTextShop.text = inventory.weaponsMasterList[i].ammoUsed.ToString().ToUpper();

                // Sets size of the clip.
                itemClipTextShop.text = "ROUNDS: " + inventory.weaponsMasterList[i].clipSize;

                // Sets damage.
                itemDamageTextShop.text = "DAMAGE: " + inventory.weaponsMasterList[i].damage;

                // Sets fire rate.
                itemFireRateTextShop.text = "FIRE RATE: " + inventory.weaponsMasterList[i].fireRate + "s";
                itemNameTextShop.text = inventory.weaponsMasterList[i].name.ToUpper();

                // Sets reload speed.
                itemReloadTextShop.text = "RELOAD: " + inventory.weaponsMasterList[i].reloadSpeed + "s";

                // Sets spread text.
                itemSpreadTextShop.text = "SPREAD: " + inventory.weaponsMasterList[i].spread;

                // Sets gem slots.
                itemSlotsTextShop.text = "SLOTS: " + inventory.weaponsMasterList[i].gemSlots.Length;

                // Sets the icon.
                itemImageShop.sprite = inventory.weaponsMasterList[i].icon;

                // Sets the purchase price.
                itemPriceText.text = "$" + inventory.weaponsMasterList[i].purchasePrice;

                // Turn on graphic stuff.
                itemImageShop.enabled = true;
                moneyIcon.gameObject.SetActive(true);
                purchaseButton.gameObject.SetActive(true);

                // The purchased marker shows whether this weapon is already owned, since
                // PurchaseWeapon refuses a second purchase.
                if (inventory.weaponsMasterList[i].purchased)
                {
                    purchased.SetActive(true);
                }
                else
                {
                    purchased.SetActive(false);
                }

                break;
            }
        }
    }

    /// <summary>
    /// Starts the game from the LOAD GAME button.
    /// </summary>
    public void StartGame()
    {
        // Checks to see if you selected a scene.
        if (selectedLevelInt + 1 <= maxLevel)
        {
            // This flag blocks repeat clicks during the one-second fade from loading the level
            // twice; it is never reset, since the scene changes.
            if(!startingGame)
            {
                startingGame = true;

                // Plays the button sound.
                soundEffects.PlayOneShot(buttonSound);

                // Tell the fader to crossfade to black in 1 second.
                fader.CrossFadeAlpha(1, 1, true);
                // The load is delayed by the fade's length so the screen is black when the scene
                // switches.
                Invoke("LoadLevel", 1);
            }
        }
    }

    /// <summary>
    /// Loads the level.
    /// </summary>
    void LoadLevel()
    {

        // Sets the player to play whatever the next scene will be.
        inventory.playingLevel = selectedLevelInt + 1;

        // Loads the scene based on the scene's place in the build folder.
        SceneManager.LoadScene(selectedLevelInt + 1);
    }

    /// <summary>
    /// Turns on or off the shop.
    /// </summary>
    public void ToggleShop()
    {
        // Plays the button sound.
        soundEffects.PlayOneShot(buttonSound);

        shopOpened = !shopOpened;
        mainMenuAnimator.SetBool("Shop Opened", shopOpened);

        // The details panel is cleared on every toggle so the shop never opens showing a stale
        // item.
        itemAmmoTypeTextShop.text = string.Empty;
        itemClipTextShop.text = string.Empty;
        itemDamageTextShop.text = string.Empty;
        itemSlotsTextShop.text = string.Empty;
        itemFireRateTextShop.text = string.Empty;
        itemNameTextShop.text = string.Empty;
        itemReloadTextShop.text = string.Empty;
        itemPriceText.text = string.Empty;
        itemSpreadTextShop.text = string.Empty;
        itemImageShop.enabled = false;
        moneyIcon.gameObject.SetActive(false);
        purchaseButton.gameObject.SetActive(false);
        purchased.SetActive(false);

        // Saves the player's current inventory if they close the shop.
        if (!shopOpened)
        {
            inventory.SaveData();
        }
    }

    /// <summary>
    /// Turns the level screen on or off.
    /// </summary>
    public void ToggleLevelScreen()
    {
        // Plays the button sound.
        soundEffects.PlayOneShot(buttonSound);

        levelsOpened = !levelsOpened;
        mainMenuAnimator.SetBool("Levels Opened", levelsOpened);
    }

    /// <summary>
    /// When a level is selected on the level screen, show info on it.
    /// </summary>
    /// <param name="theLevel">The index of the selected level.</param>
    public void SelectedLevel(int theLevel)
    {
        // Plays the button sound.
        soundEffects.PlayOneShot(buttonSound);

        for(int i = 0; i < levels.Length; i++)
        {
            if (i == theLevel)
            {
                levelText.text = levels[i].name.ToUpper();
                levelTypeText.text = levels[i].levelType.ToString().ToUpper();
                levelDesctiptionText.text = levels[i].description;
                levelImage.sprite = levels[i].levelIcon;
            }
        }

        // The index is stored even if no level matches it; StartGame then checks it against
        // maxLevel.
        selectedLevelInt = theLevel;
        levelSelectedScreen.SetActive(true);
    }

    /// <summary>
    /// Turns off the specific level selected screen and goes back to levels.
    /// </summary>
    public void SelectedLevelBack()
    {
        // Plays the button sound.
        soundEffects.PlayOneShot(buttonSound);

        levelSelectedScreen.SetActive(false);
    }

    /// <summary>
    /// Toggles the inventory.
    /// </summary>
    public void ToggleInventory()
    {
        // Plays the button sound.
        soundEffects.PlayOneShot(buttonSound);

        inventoryOpened = !inventoryOpened;
        mainMenuAnimator.SetBool("Equipment Opened", inventoryOpened);

        // Opening clears the details panel; closing writes whatever the player dropped into the
        // slots back to the inventory and saves.
        if (inventoryOpened)
        {
            // Clears all the texts.
            itemAmmoTypeText.text = string.Empty;
            itemClipText.text = string.Empty;
            itemDamageText.text = string.Empty;
            itemSlotsText.text = string.Empty;
            itemFireRateText.text = string.Empty;
            itemNameText.text = string.Empty;
            itemSpreadText.text = string.Empty;
            itemReloadText.text = string.Empty;
            itemSlotsText.text = string.Empty;
            itemImage.enabled = false;
        }
        else
        {
            // If primary1 has a gun in it.
            if (primary1Slot.transform.childCount > 0)
            {
                // Loop through the length of the master list of weapons.
                for(int i = 0; i < inventory.weaponsMasterList.Length; i++)
                {
                    // Get the weapon name from the draggable.
                    if (inventory.weaponsMasterList[i].name ==
                        primary1Slot.transform.GetChild(0).GetComponent<Draggable>().itemName)
                    {
                        // Set the slot primary 1 gun to whatever was dropped in the slot.
                        inventory.primary1 = inventory.weaponsMasterList[i];
                        // A weapon is matched by exact, case-sensitive name against the draggable
                        // in the slot; if none matches, the previous weapon stays assigned.
                        break;
                    }
                }
            }
            else
            {
                // An empty slot is saved as an entry with an empty name and zeroed modifiers,
                // because Start and the inventory loops treat an empty name as no weapon equipped.
                inventory.primary1.name = string.Empty;
                inventory.primary1.clipSizeModifier = 0;
                inventory.primary1.damageModifier = 0;
                inventory.primary1.damageReductionModifier = 0;
                inventory.primary1.fireRateModifier = 0;
                inventory.primary1.healthRegenModifier = 0;
                inventory.primary1.instantReloadChance = 0;
                inventory.primary1.maxHealthModifier = 0;
                inventory.primary1.reloadSpeedModifier = 0;
                inventory.primary1.staminaRegenModifier = 0;
                inventory.primary1.drainLifeModifier = 0;
                inventory.primary1.moneyModifier = 0;
                inventory.primary1.burningSkulls = 0;
            }

            // If primary2 has a gun in it.
            if (primary2Slot.transform.childCount > 0)
            {
                // Loop through the length of the master list of weapons.
                for (int i = 0; i < inventory.weaponsMasterList.Length; i++)
                {
                    // Get the weapon name from the draggable.
                    if (inventory.weaponsMasterList[i].name ==
                        primary2Slot.transform.GetChild(0).GetComponent<Draggable>().itemName)
                    {
                        // Set the slot primary 2 gun to whatever was dropped in the slot.
                        inventory.primary2 = inventory.weaponsMasterList[i];
                        break;
                    }
                }
            }
            else
            {
                inventory.primary2.name = string.Empty;
                inventory.primary2.clipSizeModifier = 0;
                inventory.primary2.damageModifier = 0;
                inventory.primary2.damageReductionModifier = 0;
                inventory.primary2.fireRateModifier = 0;
                inventory.primary2.healthRegenModifier = 0;
                inventory.primary2.instantReloadChance = 0;
                inventory.primary2.maxHealthModifier = 0;
                inventory.primary2.reloadSpeedModifier = 0;
                inventory.primary2.staminaRegenModifier = 0;
                inventory.primary2.drainLifeModifier = 0;
                inventory.primary2.moneyModifier = 0;
                inventory.primary2.burningSkulls = 0;
            }

            // Loop through the length of the master list of weapons.
            for (int i = 0; i < inventory.weaponsMasterList.Length; i++)
            {
                // The secondary slot is assumed to always hold a gun; Start always places one
                // there. An empty slot here throws when reading child 0.
                if (inventory.weaponsMasterList[i].name ==
                    secondarySlot.transform.GetChild(0).GetComponent<Draggable>().itemName)
                {
                    // Set the slot secondary gun to whatever was dropped in the slot.
                    inventory.secondary = inventory.weaponsMasterList[i];
                    break;
                }
            }

            // Sets the player's inventory to whatever the player changed it to.
            inventory.SaveData();
        }
    }

    /// <summary>
    /// Opens or closes the crafting section.
    /// </summary>
    public void ToggleCraftingScreen()
    {
        // Plays the button sound.
        soundEffects.PlayOneShot(buttonSound);

        craftingOpened = !craftingOpened;
        // The inventory and crafting screens share the same place and are never shown together.
        inventoryScreen.SetActive(!craftingOpened);
        craftingScreen.SetActive(craftingOpened);

        if(craftingOpened)
        {
            gemAbilityText.text = string.Empty;
            gemNameText.text = string.Empty;
            gemIcon.enabled = false;
        }
    }

    /// <summary>
    /// Toggles the amount of gem slots in crafting.
    /// </summary>
    /// <param name="theName">The weapon name.</param>
    public void ToggleGemSlots(string theName)
    {
        // Plays the button sound.
        soundEffects.PlayOneShot(buttonSound);

        // Turns on the amount of gem slots in the gun.
        int gunSelected = 0;
        for(int i = 0; i < inventory.weaponsMasterList.Length; i++)
        {
            if(inventory.weaponsMasterList[i].name.ToUpper() == theName.ToUpper())
            {
                gunSelected = i;

                // Only as many crafting slots as the weapon has gem slots are shown; the rest are
                // hidden.
                for(int j = 0; j < gemSlots.Length; j++)
                {
                    // Clears the previous weapon's gem colours; this weapon's gems set them again below.
                    gemSlots[j].GetComponent<SlotHandler>().slotColor = string.Empty;
                    if (j < inventory.weaponsMasterList[i].gemSlots.Length)
                    {
                        gemSlots[j].SetActive(true);
                    }
                    else
                    {
                        gemSlots[j].SetActive(false);
                    }
                }
            }
        }

        // gunSelected stays 0 when no weapon name matches, so the first weapon's gem slots are
        // rebuilt. This loop indexes gemSlots by the weapon's slot count, so a weapon with more
        // gem slots than gemSlots holds runs past the array.
        for (int i = 0; i < inventory.weaponsMasterList[gunSelected].gemSlots.Length; i++)
        {
            // If there is already a gem in the slot, remove it.
            if (gemSlots[i].transform.childCount > 0)
            {
                // Destroys the gem.
                Destroy(gemSlots[i].transform.GetChild(0).gameObject);

                if (inventory.weaponsMasterList[gunSelected].gemSlots[i].name != string.Empty)
                {
                    // Creates the gem.
                    Draggable gem = Instantiate(gemDraggable, gemSlots[i].transform);
                    // Gems already socketed are shown but cannot be dragged out again.
                    gem.isDraggable = false;
                    // The slot's color is set from the stored gem so the crafting rules can
                    // compare colors against the gem already in it.
                    gemSlots[i].GetComponent<SlotHandler>().slotColor = inventory.weaponsMasterList[gunSelected].gemSlots[i].gemColor.ToString();
                    gem.itemName = inventory.weaponsMasterList[gunSelected].gemSlots[i].name;
                    gemSlots[i].GetComponent<SlotHandler>().currentItem = gem;

                    // Tries to find the gem icon out of the master gem lsit.
                    for(int g = 0; g < inventory.gemMasterList.Length; g++)
                    {
                        if(inventory.gemMasterList[g].name.ToUpper() == gem.itemName.ToUpper())
                        {
                            gem.GetComponent<Image>().sprite = inventory.gemMasterList[g].icon;
                            break;
                        }
                    }

                    gem.itemType = Draggable.Slot.GEM;

                    string gemName = gem.itemName;
                    gem.GetComponent<Button>().onClick.AddListener(delegate { GemDetails(gemName); });
                }
            }
            else
            {
                if (inventory.weaponsMasterList[gunSelected].gemSlots[i].name != string.Empty)
                {
                    // Creates the gem.
                    Draggable gem = Instantiate(gemDraggable, gemSlots[i].transform);
                    gem.isDraggable = false;
                    gemSlots[i].GetComponent<SlotHandler>().slotColor = inventory.weaponsMasterList[gunSelected].gemSlots[i].gemColor.ToString();
                    gem.itemName = inventory.weaponsMasterList[gunSelected].gemSlots[i].name;

                    for (int g = 0; g < inventory.gemMasterList.Length; g++)
                    {
                        if (inventory.gemMasterList[g].name.ToUpper() == gem.itemName.ToUpper())
                        {
                            gem.GetComponent<Image>().sprite = inventory.gemMasterList[g].icon;
                            break;
                        }
                    }

                    gemSlots[i].GetComponent<SlotHandler>().currentItem = gem;
                    gem.itemType = Draggable.Slot.GEM;

                    string gemName = gem.itemName;
                    gem.GetComponent<Button>().onClick.AddListener(delegate { GemDetails(gemName); });
                }
            }
        }
    }

    /// <summary>
    /// Hides the weapon details.
    /// </summary>
    public void HideWeaponDetails()
    {
        // Clears all the texts and turns off the gun image.
        itemAmmoTypeText.text = string.Empty;
        itemClipText.text = string.Empty;
        itemDamageText.text = string.Empty;
        itemFireRateText.text = string.Empty;
        itemNameText.text = string.Empty;
        itemSpreadText.text = string.Empty;
        itemReloadText.text = string.Empty;
        itemSlotsText.text = string.Empty;
        gemNameText.text = string.Empty;
        gemAbilityText.text = string.Empty;
        gemIcon.enabled = false;
        itemImage.enabled = false;
    }

    /// <summary>
    /// Shows the weapon details.
    /// </summary>
    /// <param name="theName">The weapon name.</param>
    public void WeaponDetails(string theName)
    {
        // Plays the weapon sound.
        soundEffects.PlayOneShot(weaponSound);

        for (int i = 0; i < inventory.weaponsMasterList.Length; i++)
        {
            if (inventory.weaponsMasterList[i].name.ToUpper() == theName.ToUpper())
            {
                // Sets ammo type.
                itemAmmoTypeText.text = inventory.weaponsMasterList[i].ammoUsed.ToString().ToUpper();

                // Sets size of the clip.
                itemClipText.text = "ROUNDS: " + (inventory.weaponsMasterList[i].clipSize +
                    inventory.weaponsMasterList[i].clipSizeModifier);

                // A stat with any modifier, positive or negative, is shown green; an unmodified
                // one is red.
                if(inventory.weaponsMasterList[i].clipSizeModifier != 0)
                {
                    itemClipText.color = Color.green;
                }
                else
                {
                    itemClipText.color = Color.red;
                }

                // Sets damage.
                itemDamageText.text = "DAMAGE: " + (inventory.weaponsMasterList[i].damage + 
                    inventory.weaponsMasterList[i].damageModifier);

                if(inventory.weaponsMasterList[i].damageModifier != 0)
                {
                    itemDamageText.color = Color.green;
                }
                else
                {
                    itemDamageText.color = Color.red;
                }

                // Sets fire rate.
                itemFireRateText.text = "FIRE RATE: " + (inventory.weaponsMasterList[i].fireRate +
                    inventory.weaponsMasterList[i].fireRateModifier) + "s";

                if(inventory.weaponsMasterList[i].fireRateModifier != 0)
                {
                    itemFireRateText.color = Color.green;
                }
                else
                {
                    itemFireRateText.color = Color.red;
                }

                itemNameText.text = inventory.weaponsMasterList[i].name.ToUpper();

                // Sets reload speed.
                itemReloadText.text = "RELOAD: " + (inventory.weaponsMasterList[i].reloadSpeed +
                    inventory.weaponsMasterList[i].reloadSpeedModifier) + "s";

                if(inventory.weaponsMasterList[i].reloadSpeedModifier != 0)
                {
                    itemReloadText.color = Color.green;
                }
                else
                {
                    itemReloadText.color = Color.red;
                }

                // Spread has no modifier, so it always shows the base value in its default color.
                itemSpreadText.text = "SPREAD: " + inventory.weaponsMasterList[i].spread;

                // Sets gem slots.
                itemSlotsText.text = "SLOTS: " + inventory.weaponsMasterList[i].gemSlots.Length;

                // Sets the icon.
                itemImage.sprite = inventory.weaponsMasterList[i].icon;

                itemImage.enabled = true;

                break;
            }
        }
    }

    /// <summary>
    /// Updates the gun stats after putting a gem inside a gun.
    /// </summary>
    /// <param name="theWeapon">The weapon index to check.</param>
    /// <param name="theGem">The index of the gem to add to the gun.</param>
    public void UpdateWeaponStats(int theWeapon, int theGem)
    {
        // Find the correct weapon.
        for (int i = 0; i < inventory.weaponsMasterList.Length; i++)
        {
            // These accumulators are reset per weapon, so each master-list entry starts from zero
            // modifiers; only the entry matching theWeapon is written back below.
            int damageMod = 0;
            float fireRateModifier = 0;
            float reloadSpeedModifier = 0;
            int clipSizeModifier = 0;
            float instantReloadModifier = 0;

            int healthRegenModifier = 0;
            int maxHealthModifier = 0;

            float staminaRegenModifier = 0;

            float damageReductionModifier = 0;

            int drainLifeModifier = 0;
            int moneyModifier = 0;
            int ammoGainModifier = 0;

            int burningModifier = 0;
            int burnSkullModifier = 0;

            // Each slot adds to the total for its ability, so two slots with the same ability
            // both count.
            for (int j = 0; j < inventory.weaponsMasterList[i].gemSlots.Length; j++)
            {
                // The ability, modifier and amount come from the weapon's own slot.
                if(inventory.weaponsMasterList[i].gemSlots[j].ability == GemStats.gemAbility.DAMAGE)
                {
                    if (inventory.weaponsMasterList[i].gemSlots[j].modifier == GemStats.abilityModifier.ADD)
                    {
                        // Add gem attachment to gun damage stat.
                        damageMod += (int)inventory.weaponsMasterList[i].gemSlots[j].amount;
                    }
                    else if (inventory.weaponsMasterList[i].gemSlots[j].modifier == GemStats.abilityModifier.MULTIPLY)
                    {
                        // Multiply gem attachment to damage stat.
                        damageMod += inventory.weaponsMasterList[i].damage *
                            (int)(inventory.weaponsMasterList[i].gemSlots[j].amount - 1);
                    }
                }
                else if(inventory.weaponsMasterList[i].gemSlots[j].ability == GemStats.gemAbility.FIRE_RATE)
                {
                    if (inventory.weaponsMasterList[i].gemSlots[j].modifier == GemStats.abilityModifier.MULTIPLY)
                    {
                        // Multiply gem attachment to fire rate stat.
                        fireRateModifier += inventory.weaponsMasterList[i].fireRate *
                            -(inventory.weaponsMasterList[i].gemSlots[j].amount / 100);
                    }
                }
                else if(inventory.weaponsMasterList[i].gemSlots[j].ability == GemStats.gemAbility.RELOAD_SPEED)
                {
                    if (inventory.weaponsMasterList[i].gemSlots[j].modifier == GemStats.abilityModifier.MULTIPLY)
                    {
                        // Multiply gem attachment to reload speed stat.
                        reloadSpeedModifier += inventory.weaponsMasterList[i].reloadSpeed *
                            -(inventory.weaponsMasterList[i].gemSlots[j].amount / 100);
                    }
                }
                else if(inventory.weaponsMasterList[i].gemSlots[j].ability == GemStats.gemAbility.CLIP_SIZE)
                {
                    if (inventory.weaponsMasterList[i].gemSlots[j].modifier == GemStats.abilityModifier.ADD)
                    {
                        // Add gem attachment to clip stat.
                        clipSizeModifier += (int)inventory.weaponsMasterList[i].gemSlots[j].amount;
                    }
                    else if (inventory.weaponsMasterList[i].gemSlots[j].modifier == GemStats.abilityModifier.MULTIPLY)
                    {
                        // Multiply gem attachment fo clip size.
                        clipSizeModifier += inventory.weaponsMasterList[i].clipSize *
                            (int)(inventory.weaponsMasterList[i].gemSlots[j].amount - 1);
                    }
                }
                else if(inventory.weaponsMasterList[i].gemSlots[j].ability == GemStats.gemAbility.HEALTH)
                {
                    if (inventory.weaponsMasterList[i].gemSlots[j].modifier == GemStats.abilityModifier.ADD)
                    {
                        // Add gem attachment to health stat.
                        maxHealthModifier += (int)(inventory.weaponsMasterList[i].gemSlots[j].amount);
                    }
                    else if (inventory.weaponsMasterList[i].gemSlots[j].modifier == GemStats.abilityModifier.MULTIPLY)
                    {
                        // Multiply gem attachment to health.
                        maxHealthModifier += 100
                            * ((int)inventory.weaponsMasterList[i].gemSlots[j].amount - 1);
                    }
                }
                else if(inventory.weaponsMasterList[i].gemSlots[j].ability == GemStats.gemAbility.HEALTH_REGENERATION)
                {
                    if (inventory.weaponsMasterList[i].gemSlots[j].modifier == GemStats.abilityModifier.ADD)
                    {
                        // Add gem attachment to health regen stat.
                        healthRegenModifier += (int)(inventory.weaponsMasterList[i].gemSlots[j].amount);
                    }
                }
                else if(inventory.weaponsMasterList[i].gemSlots[j].ability == GemStats.gemAbility.DAMAGE_REDUCTION)
                {
                    if (inventory.weaponsMasterList[i].gemSlots[j].modifier == GemStats.abilityModifier.MULTIPLY)
                    {
                        // Multiply gem attachment to damage reduction stat.
                        damageReductionModifier += (inventory.weaponsMasterList[i].gemSlots[j].amount);
                    }
                }
                else if(inventory.weaponsMasterList[i].gemSlots[j].ability == GemStats.gemAbility.STAMINA_REGENERATION)
                {
                    if (inventory.weaponsMasterList[i].gemSlots[j].modifier == GemStats.abilityModifier.ADD)
                    {
                        // Add gem attachment to stamina regen stat.
                        staminaRegenModifier += (inventory.weaponsMasterList[i].gemSlots[j].amount);
                    }
                }
                else if(inventory.weaponsMasterList[i].gemSlots[j].ability == GemStats.gemAbility.INSTANT_RELOAD_CHANCE)
                {
                    if (inventory.weaponsMasterList[i].gemSlots[j].modifier == GemStats.abilityModifier.MULTIPLY)
                    {
                        // Multiply gem attachment to instant reload chance.
                        instantReloadModifier += (int)(inventory.weaponsMasterList[i].gemSlots[j].amount);
                    }
                }
                else if(inventory.weaponsMasterList[i].gemSlots[j].ability == GemStats.gemAbility.LIFE_DRAIN)
                {
                    if (inventory.weaponsMasterList[i].gemSlots[j].modifier == GemStats.abilityModifier.ADD)
                    {
                        // Add gem attachment to life drain chance.
                        drainLifeModifier += (int)(inventory.weaponsMasterList[i].gemSlots[j].amount);
                    }
                }
                else if(inventory.weaponsMasterList[i].gemSlots[j].ability == GemStats.gemAbility.AMMO_PER_KILL)
                {
                    if (inventory.weaponsMasterList[i].gemSlots[j].modifier == GemStats.abilityModifier.ADD)
                    {
                        // Add the gem attachment to the ammo gain stat.
                        ammoGainModifier += (int)(inventory.weaponsMasterList[i].gemSlots[j].amount);
                    }
                }
                else if (inventory.weaponsMasterList[i].gemSlots[j].ability == GemStats.gemAbility.DOLLARS_PER_KILL)
                {
                    if (inventory.weaponsMasterList[i].gemSlots[j].modifier == GemStats.abilityModifier.ADD)
                    {
                        // Add the gem attachment to the money gain stat.
                        moneyModifier += (int)(inventory.weaponsMasterList[i].gemSlots[j].amount);
                    }
                }
                else if(inventory.weaponsMasterList[i].gemSlots[j].ability == GemStats.gemAbility.FIRE_ROUNDS)
                {
                    if (inventory.weaponsMasterList[i].gemSlots[j].modifier == GemStats.abilityModifier.ADD)
                    {
                        // Add the burn chance amount.
                        burningModifier += (int)(inventory.weaponsMasterList[i].gemSlots[j].amount);
                    }
                }
                else if(inventory.weaponsMasterList[i].gemSlots[j].ability == GemStats.gemAbility.BURNING_SKULL)
                {
                    if (inventory.weaponsMasterList[i].gemSlots[j].modifier == GemStats.abilityModifier.ADD)
                    {
                        // Add the burning skull amount.
                        burnSkullModifier += (int)(inventory.weaponsMasterList[i].gemSlots[j].amount);
                    }
                }
            }

            // Set the stat modifiers after all the checks.
            if (i == theWeapon)
            {
                inventory.weaponsMasterList[i].damageModifier = damageMod;
                inventory.weaponsMasterList[i].fireRateModifier = fireRateModifier;
                inventory.weaponsMasterList[i].reloadSpeedModifier = reloadSpeedModifier;
                inventory.weaponsMasterList[i].clipSizeModifier = clipSizeModifier;
                inventory.weaponsMasterList[i].instantReloadChance = instantReloadModifier;

                inventory.weaponsMasterList[i].healthRegenModifier = healthRegenModifier;
                inventory.weaponsMasterList[i].maxHealthModifier = maxHealthModifier;

                inventory.weaponsMasterList[i].staminaRegenModifier = staminaRegenModifier;

                inventory.weaponsMasterList[i].damageReductionModifier = damageReductionModifier;
                inventory.weaponsMasterList[i].drainLifeModifier = drainLifeModifier;
                inventory.weaponsMasterList[i].moneyModifier = moneyModifier;
                // The ammo gain total goes to ammoGain and the burn total to burnModifier; neither
                // is cleared when a primary slot is emptied in ToggleInventory.
                inventory.weaponsMasterList[i].ammoGain = ammoGainModifier;
                inventory.weaponsMasterList[i].burnModifier = burningModifier;
                inventory.weaponsMasterList[i].burningSkulls = burnSkullModifier;
                break;
            }
        }
    }

    /// <summary>
    /// Gets the details of the gem and displays it.
    /// </summary>
    /// <param name="theName">The gem's name.</param>
    public void GemDetails(string theName)
    {
        // Plays the button sound.
        soundEffects.PlayOneShot(buttonSound);

        // Loops through all the gems on the master list.
        for (int i = 0; i < inventory.gemMasterList.Length; i++)
        {
            // If the names match.
            if (inventory.gemMasterList[i].name.ToUpper() == theName.ToUpper())
            {
                gemNameText.text = theName.ToUpper();
                gemAbilityText.text = inventory.gemMasterList[i].itemDescription.ToUpper();
                gemIcon.sprite = inventory.gemMasterList[i].icon;
                gemIcon.enabled = true;
                break;
            }
        }
    }

    public void CraftingSameColor()
    {
        soundEffects.PlayOneShot(buttonSound);
        // The same call both opens and closes the same-color error window.
        craftingSameColorError = !craftingSameColorError;
        craftingSameColorWindow.SetActive(craftingSameColorError);
    }

    public void PlayWeaponSound()
    {
        soundEffects.PlayOneShot(weaponSound);
    }

    public void PlayGemSound()
    {
        soundEffects.PlayOneShot(gemSound);
    }

    /// <summary>
    /// Quits the game.
    /// </summary>
    public void QuitGame()
    {
        // Plays the button sound.
        soundEffects.PlayOneShot(buttonSound);

        // This has no effect in the editor; it closes only a built player.
        Application.Quit();
    }

    #endregion
}
