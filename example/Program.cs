using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part for the main menu scene and takes typed commands as clicks.
/// </summary>
public static class Program
{
    static bool ended;

    public static void Main()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Console.WriteLine("Loading scene " + scene.buildIndex + ": level scenes are engine assets that are not shipped.");
            ended = true;
        };
        Application.quitting += () =>
        {
            Console.WriteLine("The game quits.");
            ended = true;
        };

        MenuScene scene = MenuScene.Build(Path.Combine(AppContext.BaseDirectory, "data"));
        Run();
        Print(scene);

        string line;
        while (!ended && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == string.Empty) continue;
            Console.WriteLine("> " + line);
            if (!Do(scene, line.Trim()))
            {
                Console.WriteLine("Unknown command: " + line.Trim());
                continue;
            }
            Run();
            if (!ended) Print(scene);
        }
    }

    // About a second and a half of frames.
    static void Run()
    {
        for (int i = 0; i < 15 && !ended; i++) Host.Step(0.1f);
    }

    public static bool Do(MenuScene scene, string line)
    {
        string[] words = line.Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : string.Empty;
        if (words[0] == "click")
        {
            // A disabled button takes no click, as in the engine.
            Draggable item = Shown(rest);
            if (item != null && item.GetComponent<Button>().enabled) item.GetComponent<Button>().onClick.Invoke();
            return item != null;
        }
        if (words[0] == "drag")
        {
            int last = rest.LastIndexOf(' ');
            Draggable item = last > 0 ? Shown(rest.Substring(0, last)) : null;
            GameObject slot = last > 0 ? GameObject.Find(rest.Substring(last + 1)) : null;
            if (item == null || slot == null || slot.GetComponent<IDropHandler>() == null) return false;
            PointerEventData data = new PointerEventData { pointerDrag = item.gameObject, position = slot.transform.position };
            item.OnBeginDrag(data);
            item.OnDrag(data);
            slot.GetComponent<IDropHandler>().OnDrop(data);
            item.OnEndDrag(data);
            return true;
        }
        MethodInfo method = typeof(MainMenu).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
            .FirstOrDefault(m => m.Name == words[0] && m.GetParameters().Length == (rest == string.Empty ? 0 : 1));
        if (method == null) return false;
        object[] arguments = method.GetParameters().Select(p => Convert.ChangeType(rest, p.ParameterType)).ToArray();
        method.Invoke(scene.menu, arguments);
        return true;
    }

    // The weapon or gem item of that name on the screen shown.
    static Draggable Shown(string name) =>
        UnityEngine.Object.FindObjectsOfType<Draggable>().FirstOrDefault(d => d.itemName.ToUpper() == name.ToUpper());

    static void Print(MenuScene scene)
    {
        MainMenu menu = scene.menu;
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.text != string.Empty))
            Console.WriteLine("  " + text.name + ": " + text.text.Replace("\n", " / "));

        string[] opened = { "Shop Opened", "Equipment Opened", "Levels Opened" };
        var windows = opened.Where(menu.mainMenuAnimator.GetBool)
            .Concat(new[] { menu.inventoryScreen, menu.craftingScreen, menu.craftingSameColorWindow, menu.levelSelectedScreen, menu.purchased }
                .Concat(menu.shopTabs).Where(w => w.activeInHierarchy).Select(w => w.name));
        Console.WriteLine("  shown: " + string.Join(", ", windows));
        Console.WriteLine("  levels: " + string.Join(", ", menu.levels.Where(l => l.levelButton.activeSelf)
            .Select(l => l.levelButton.name + (l.levelButton.GetComponent<Image>().color.Equals(Color.gray) ? " (done)" : ""))));
        Console.WriteLine("  fader: " + menu.fader.canvasRenderer.GetAlpha().ToString("0.00"));

        Transform[] places = { menu.primary1Slot, menu.primary2Slot, menu.secondarySlot, menu.inventorySlot, menu.craftingGunSlot, scene.craftingGun.transform, menu.craftingGemSlot };
        foreach (Transform place in places.Concat(menu.gemSlots.Select(g => g.transform)).Where(p => p.gameObject.activeInHierarchy))
        {
            var items = Enumerable.Range(0, place.childCount).Select(i => place.GetChild(i).GetComponent<Draggable>()).Where(d => d).Select(d => d.itemName);
            Console.WriteLine("  " + place.name + ": " + string.Join(", ", items));
        }
    }
}
