using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the main menu scene as the scene asset holds it, with the game's real classes: objects
/// are made inactive, their fields set, then activated, as a scene load does.
/// </summary>
public class MenuScene
{
    public MainMenu menu;
    public SlotHandler craftingGun;

    public static MenuScene Build(string dataFolder)
    {
        MenuScene scene = new MenuScene();
        GameObject hud = new GameObject("HUD");
        hud.SetActive(false);
        GameObject menuObject = new GameObject("Main Menu");
        menuObject.SetActive(false);

        MainMenu menu = scene.menu = menuObject.AddComponent<MainMenu>();
        menu.soundEffects = menuObject.AddComponent<AudioSource>();
        menu.mainMenuAnimator = menuObject.AddComponent<Animator>();
        JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(dataFolder, "MainMenu.json")), menu);

        // An object for each Text, Image and window of the menu, named after its field.
        foreach (FieldInfo field in typeof(MainMenu).GetFields())
        {
            if (field.FieldType == typeof(Text) || field.FieldType == typeof(Image))
                field.SetValue(menu, Make(field.Name, hud.transform).AddComponent(field.FieldType));
            else if (field.FieldType == typeof(GameObject))
                field.SetValue(menu, Make(field.Name, hud.transform));
        }
        Transform inventoryScreen = menu.inventoryScreen.transform, craftingScreen = menu.craftingScreen.transform;
        menu.inventorySlot = Make("inventorySlot", inventoryScreen).transform;
        menu.primary1Slot = Slot("primary1Slot", inventoryScreen, Draggable.Slot.PRIMARY, menu.inventorySlot).transform;
        menu.primary2Slot = Slot("primary2Slot", inventoryScreen, Draggable.Slot.PRIMARY, menu.inventorySlot).transform;
        menu.secondarySlot = Slot("secondarySlot", inventoryScreen, Draggable.Slot.SECONDARY, menu.inventorySlot).transform;
        menu.craftingGunSlot = Make("craftingGunSlot", craftingScreen).transform;
        menu.craftingGemSlot = Make("craftingGemSlot", craftingScreen).transform;
        scene.craftingGun = Slot("craftingGun", craftingScreen, Draggable.Slot.CRAFTING_GUN, menu.craftingGunSlot);
        menu.craftingScreen.SetActive(false);
        menu.purchased.SetActive(false);
        menu.shopTabs = new[] { Make("ammoTab", hud.transform), Make("weaponsTab", hud.transform) };

        menu.gunDraggable = Item("Weapon", Draggable.Slot.PRIMARY);
        menu.gemDraggable = Item("Gem", Draggable.Slot.GEM);
        GameObject inventory = Host.Prefab(new GameObject("PlayerInventory"));
        menu.inventoryObject = inventory.AddComponent<PlayerInventory>();
        JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(dataFolder, "PlayerInventory.json")), menu.inventoryObject);

        // As many gem slots as the most a weapon has.
        int most = menu.inventoryObject.weaponsMasterList.Max(w => w.gemSlots.Length);
        SlotHandler[] gemSlots = Enumerable.Range(0, most).Select(i => Slot("gemSlot" + i, craftingScreen, Draggable.Slot.GEM, menu.craftingGemSlot)).ToArray();
        for (int i = 0; i < most; i++)
        {
            gemSlots[i].slotNum = i;
            gemSlots[i].slots = gemSlots;
            gemSlots[i].craftingGun = scene.craftingGun;
        }
        menu.gemSlots = gemSlots.Select(s => s.gameObject).ToArray();

        for (int i = 0; i < menu.levels.Length; i++)
        {
            menu.levels[i].levelButton = Make("Level " + (i + 1), hud.transform);
            menu.levels[i].levelButton.AddComponent<Image>();
        }

        hud.SetActive(true);
        menuObject.SetActive(true);
        return scene;
    }

    static GameObject Make(string name, Transform parent)
    {
        GameObject gameObject = new GameObject(name, typeof(RectTransform));
        gameObject.transform.SetParent(parent);
        return gameObject;
    }

    static SlotHandler Slot(string name, Transform parent, Draggable.Slot type, Transform list)
    {
        SlotHandler slot = Make(name, parent).AddComponent<SlotHandler>();
        slot.slotType = type;
        slot.theSlot = slot.transform;
        slot.inventory = list;
        slot.slotColor = string.Empty;
        return slot;
    }

    static Draggable Item(string name, Draggable.Slot type)
    {
        GameObject item = Host.Prefab(new GameObject(name, typeof(RectTransform)));
        item.AddComponent<Image>();
        item.AddComponent<Button>();
        item.AddComponent<CanvasGroup>();
        Draggable draggable = item.AddComponent<Draggable>();
        draggable.itemName = string.Empty;
        draggable.itemType = type;
        return draggable;
    }
}
