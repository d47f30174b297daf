/*
 * Builds the game's scenes in code and registers them with Engine by name, so that loading a scene
 * runs its builder. The house builders share HouseBase for the managers, camera, player, popups
 * and messages panel, and then add their own tasks. Tests reuse Make, UI, Task and HouseBase to
 * build rooms of their own. Objects are made with Make, which places them relative to a parent.
 * Components are filled with blank sprites and clips named after what they stand for.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The build list, made in code from the real scripts as the editor's scenes would hold them.
/// Sprites and clips are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Program loads build index 0 to show the menu, so MainMenu is added first.
    /// </summary>
    public static void AddAll()
    {
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("Level0", House);
        // The lambda discards Breakfast's returned component so that it fits the same builder
        // shape as the void methods.
        Engine.AddScene("Breakfast", () => Breakfast());
    }

    public static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        // The position is set after parenting, so x and y are local to the parent; with no parent
        // they are world coordinates, and z is always 0.
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    public static T Blank<T>(string name) where T : Object, new() => new T { name = name };

    static List<Sound> Sounds(params string[] names)
    {
        var list = new List<Sound>();
        // Each clip takes its sound's name, and tests look sounds up by these names through
        // SoundNamed.
        foreach (string name in names) list.Add(new Sound { name = name, clip = Blank<AudioClip>(name) });
        return list;
    }

    /// <summary>Sounds 0 and 1 are the two alarms, which Ring stops by index.</summary>
    public static AudioManager Audio()
    {
        var audio = Make("AudioManager").AddComponent<AudioManager>();
        audio.sounds = Sounds("Alarm", "Alarm2", "click", "fridge", "bag", "book", "bookClose", "Water", "toc", "telephone");
        audio.music = Sounds("menu", "morning", "credits");
        audio.steps = Sounds("step");
        audio.toothBrush = Sounds("brush");
        return audio;
    }

    public static void MainMenu()
    {
        Audio();
        var menu = Make("Menu").AddComponent<MainMenu_manager>();
        menu.panel = Make("Panel");
        menu.panel.AddComponent<Image>().sprite = Blank<Sprite>("title");
        menu.startGame = Blank<Sprite>("pressStart");
    }

    public static T UI<T>(string name, Transform parent, bool active = true) where T : Component, new()
    {
        var go = Make(name, parent);
        // The object is switched off before the component is added, so panels passed active false
        // start hidden.
        go.SetActive(active);
        return go.AddComponent<T>();
    }

    public static Task Task(string name, float x, string scene)
    {
        var go = Make(name, null, x);
        // A trigger of the default 1 by 1 size, centred on x at y 0.
        go.AddComponent<Collider2D>().isTrigger = true;
        var task = go.AddComponent<Task>();
        task.taskScene = scene;
        task.description = name;
        task.icon = Blank<Sprite>(name);
        return task;
    }

    /// <summary>
    /// What every house scene holds: the managers, the camera, the player at x 0, the popups,
    /// the messages panel and the tinted house.
    /// </summary>
    public static void HouseBase()
    {
        // GameManager is created before Player, whose Awake reads GameManager.instance.
        Make("GameManager").AddComponent<GameManager>();
        var camera = Make("Main Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        // Camera.main finds the camera only through this tag on an active object.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        var player = Make("Player");
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        // A 1 by 2 box centred on the player at the origin.
        player.AddComponent<Collider2D>().size = new Vector2(1, 2);
        player.AddComponent<Player>();

        var popups = Make("Popups").AddComponent<PopupManager>();
        var item = Make("ItemPopup", popups.transform);
        item.SetActive(false);
        popups.description = UI<Text>("Description", item.transform);
        popups.icon = UI<Image>("Icon", item.transform);
        popups.interactionPanel = UI<Image>("Prompt", popups.transform, false).gameObject;
        popups.dayPanel = UI<Image>("DayPanel", popups.transform, false).gameObject;

        // Program and the tests' Shown read the message through the TextMeshProUGUI child of this
        // panel.
        UI<TextMeshProUGUI>("Text", Make("Messages").AddComponent<MessagesPanel>().transform);

        var house = Make("House");
        house.AddComponent<SpriteRenderer>();
        var daylight = house.AddComponent<DaylightManager>();
        daylight.morningLight = new Color(1, 0.95f, 0.85f);
        daylight.afternoonLight = new Color(1, 0.8f, 0.6f);
        daylight.nightLight = new Color(0.3f, 0.3f, 0.5f);
        daylight.skyPoint = Make("SkyPoint");
        // The sky point sits 10 units above the house, at the camera's depth of -10.
        daylight.skyPoint.transform.position = new Vector3(0, 10, -10);
        daylight.cameraSpeed = 0.1f;

        Make("CutScene").AddComponent<CutScene_manager>();
    }

    /// <summary>
    /// The first day: the alarm clock at x 2, the kitchen (breakfast) at x 5 and the door (the bag) at x -4.
    /// The first slot of the list is the alarm itself, which Ring handles.
    /// </summary>
    public static void House()
    {
        HouseBase();
        var wakeUp = Task("WakeUp", -10, "");
        // Kept inactive at x -10, it only fills slot 0, so the kitchen and the door sit at
        // currentTask 1 and 2.
        wakeUp.gameObject.SetActive(false);
        var kitchen = Task("Kitchen", 5, "Breakfast");
        var door = Task("Door", -4, "Bag");

        var clock = Make("AlarmClock", null, 2);
        clock.AddComponent<Collider2D>().isTrigger = true;
        var ring = clock.AddComponent<Ring>();
        ring.description = "The alarm clock";
        ring.toothTask = kitchen;
        ring.musicalNote = Make("Note");
        ring.musicalNote.AddComponent<MusicBehaviour>();
        ring.musicalNote.SetActive(false);

        Make("Tasks").AddComponent<TaskManager>().taskList = new List<Task> { wakeUp, kitchen, door };
    }

    /// <summary>Five item images; the second has a label that day 1 hides.</summary>
    public static BreakfastTask Breakfast()
    {
        var breakfast = Make("Breakfast").AddComponent<BreakfastTask>();
        breakfast.elementsPanel = Make("Items");
        // This makes Item0 to Item4 under Items, so GetChild(1) below is Item1, the second image.
        for (int i = 0; i < 5; i++) UI<Image>("Item" + i, breakfast.elementsPanel.transform).sprite = Blank<Sprite>("food" + i);
        UI<Text>("Label", breakfast.elementsPanel.transform.GetChild(1));
        breakfast.milkShape = Blank<Sprite>("milkShape");
        breakfast.rotApple = Blank<Sprite>("rotApple");
        breakfast.keys = Blank<Sprite>("keys");
        breakfast.popup = Make("Popup");
        breakfast.popup.SetActive(false);
        return breakfast;
    }
}
