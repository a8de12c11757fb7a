// The engine's part, not part of the game: builds what the title and home scenes would hold (in
// place of scene files; art and sound are blank placeholders), fills the scripts' [SerializeField]
// fields as scene loading does, and turns typed moves into the clicks, triggers and frames that a
// player would cause. "look" prints what a screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using TMPro;

public static class Example
{
    /// <summary>
    /// Holds every object that Make creates, keyed by name, so the last object made with a name
    /// wins. Pickup prefabs are also kept under keys such as "FoodPickup". Wire reads fields from
    /// this map. Entries are never removed, so a later scene overwrites earlier names.
    /// </summary>
    private static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
    /// <summary>
    /// Holds the objects whose colliders the player overlapped at the last Walk. This lets
    /// OnTriggerEnter2D be sent once on arrival and OnTriggerExit2D once on leaving.
    /// </summary>
    private static readonly HashSet<GameObject> touching = new HashSet<GameObject>();

    /// <summary>
    /// Builds the prefabs and scene builders, loads the title scene, then runs one typed move per
    /// input line until input ends. A move that answers with an empty string prints nothing.
    /// </summary>
    public static void Main()
    {
        Register();
        SceneManager.LoadScene(0);
        for (string line; (line = Console.ReadLine()) != null;)
        {
            string answer = Do(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            if (answer != "") Console.WriteLine(answer);
        }
    }

    /// <summary>
    /// An empty line gives null here and so falls to the help text. walk needs both numbers to
    /// parse in the invariant culture: "walk 0 -2" calls Walk(0, -2), and an unreadable number also
    /// falls to the help text.
    /// </summary>
    private static string Do(string[] word) => word.FirstOrDefault() switch
    {
        "click" when word.Length == 2 => Click(word[1]),
        "walk" when word.Length == 3 && float.TryParse(word[1], CultureInfo.InvariantCulture, out float x)
            && float.TryParse(word[2], CultureInfo.InvariantCulture, out float y) => Walk(x, y),
        "look" => Look(),
        _ => "moves: click NAME | walk X Y | look",
    };

    /// <summary>Makes the prefabs (outside the scene) and registers the two scenes by build index.</summary>
    public static void Register()
    {
        // The GameObject constructor adds every new object to the scene, so each prefab is taken
        // out again at once. That keeps prefabs away from Click, Walk, Look and the clearing that
        // LoadScene does. Each pickup is named by its kind and registered under both "Food" and
        // "FoodPickup".
        foreach (string kind in new[] { "Food", "Water", "Wood", "String", "Blanket" })
            SceneManager.objects.Remove(named[kind + "Pickup"] = Make(kind, 0, 0, null, "Resource", typeof(Collider2D), typeof(SpriteRenderer), typeof(ResourcePickup)));
        SceneManager.objects.Remove(Make("WaterBottle", 0, 0, null, null, typeof(SpriteRenderer)));
        SceneManager.objects.Remove(Make("Meat", 0, 0, null, null, typeof(SpriteRenderer)));
        SceneManager.Register(0, Title);
        SceneManager.Register(1, Home);
    }

    private static void Title()
    {
        Audio();
        var start = Make("GameStart", 0, 0, null, null, typeof(GameStart)).GetComponent<GameStart>();
        Button("StartButton", null, start.StartGame);
    }

    private static void Home()
    {
        // Overlaps recorded in the previous scene refer to objects that are no longer there.
        touching.Clear();
        Audio();
        var player = Make("Player", 0, -5, null, "Player", typeof(Collider2D), typeof(PlayerInventory));
        // Arrow is a child of the player and HomeArrow a child of Arrow, so moving the player in
        // Walk moves both with it.
        var arrow = Make("Arrow", 0, -5, player, null, typeof(HomeArrowFollow));
        Make("HomeArrow", 0, -5, arrow, null, typeof(SpriteRenderer));
        foreach (string text in new[] { "WaterText", "FoodText", "WoodText", "StringText" })
            Make(text, 0, 0, null, null, typeof(TextMeshProUGUI));
        Make("BlanketImage", 0, 0, null, null, typeof(Image));

        Make("Home", 0, 0, null, "Home");
        Make("Roof", 0, 0, null, "Roofing", typeof(TilemapRenderer));
        // The rug sits at (0, -2). Walking there puts the player within half a unit and sends its
        // trigger.
        Make("WelcomeRug", 0, -2, null, null, typeof(Collider2D), typeof(WelcomeRug));
        Make("SleepingBag", -1, 1, null, null, typeof(SpriteRenderer));
        Make("Bed", -1, 1, null, null, typeof(SpriteRenderer));
        Make("Blanket", -1, 1, null, null, typeof(SpriteRenderer));
        Make("OldRug", 0, -2, null, null, typeof(SpriteRenderer));
        Make("NewRug", 0, -2, null, null, typeof(SpriteRenderer));
        Make("Table", 1, 1, null, null, typeof(SpriteRenderer));
        Make("Chair", 1.5f, 1, null, null, typeof(SpriteRenderer));
        // CrateOne and CrateTwo are half a unit apart, so standing at (-1.25, -1) touches both at
        // once.
        Make("CrateOne", -1.5f, -1, null, null, typeof(SpriteRenderer), typeof(Collider2D), typeof(CrateManager));
        Make("CrateTwo", -1, -1, null, null, typeof(SpriteRenderer), typeof(Collider2D), typeof(CrateManager));
        Make("RackOne", 1, -1, null, null, typeof(SpriteRenderer), typeof(Collider2D), typeof(RackManager));
        Make("RackTwo", 1.5f, -1, null, null, typeof(SpriteRenderer), typeof(Collider2D), typeof(RackManager));

        // Coordinates come in x, y pairs. The ten numbers here make five food points, starting
        // with FoodPoints0 at (3, -7); the sixteen wood numbers make eight points.
        Points("FoodPoints", 3, -7, -5, -8, 8, 4, -13, -3, 12, -12);
        Points("WaterPoints", 5, -3, -6, -4, 14, -9, -4, 13, -15, 6);
        Points("WoodPoints", 7, 1, -8, 2, 9, -8, -10, 9, 16, 4, 2, -12, -3, -14, 11, 11);
        Points("StringPoints", 4, 8, -12, -11, 18, -1);
        Points("BlanketPoints", -7, 11, 13, 14);
        Make("Resources", 0, 0);

        var manager = Make("GameManager", 0, 0, null, "GameManager", typeof(HouseFiller), typeof(ResourceSpawner));
        var filler = manager.GetComponent<HouseFiller>();
        // The menu's buttons are its children, so while the menu is inactive Click reports each of
        // them as not shown.
        var menu = Make("BuildMenu", 0, 0);
        Button("CrateButton", menu, filler.EnableCrate);
        Button("RackButton", menu, filler.EnableRack);
        Button("BedButton", menu, filler.EnableBed);
        Button("TableChairButton", menu, filler.EnableTableChair);
        Button("RugButton", menu, filler.EnableNewRug);
        Button("BlanketButton", menu, filler.AddBlanket);
        Button("CloseButton", menu, filler.CloseMenu);

        // Wiring comes last so that every name is present. It runs inside the builder, before
        // LoadScene sends Awake and Start to the new objects.
        foreach (var script in SceneManager.objects.SelectMany(o => o.GetComponents<MonoBehaviour>())) Wire(script);
    }

    private static void Audio()
    {
        // Each clip is named after its sound, and only Theme1 loops.
        Make("AudioManager", 0, 0, null, null, typeof(AudioManager)).GetComponent<AudioManager>().sounds = new[]
        {
            new Sound { name = "Theme1", clip = new AudioClip { name = "Theme1" }, volume = 1, pitch = 1, loop = true },
            new Sound { name = "Chime", clip = new AudioClip { name = "Chime" }, volume = 1, pitch = 1 },
        };
    }

    /// <summary>
    /// Registers the new object by name and returns it. A null tag becomes "Untagged", and the
    /// components are added after the Transform in the order given.
    /// </summary>
    private static GameObject Make(string name, float x, float y, GameObject parent = null, string tag = null, params Type[] parts)
    {
        var obj = new GameObject(name) { tag = tag ?? "Untagged" };
        obj.transform.position = new Vector3(x, y, 0);
        // Position is set before parenting, so x and y are world coordinates. A null parent leaves
        // the object at the root.
        obj.transform.SetParent(parent?.transform);
        foreach (var part in parts) obj.AddComponent(part);
        return named[name] = obj;
    }

    private static void Points(string name, params float[] xy)
    {
        var parent = Make(name, 0, 0);
        // Children are numbered i / 2 from 0, so the numbers must come in pairs.
        for (int i = 0; i < xy.Length; i += 2) Make(name + i / 2, xy[i], xy[i + 1], parent);
    }

    private static void Button(string name, GameObject parent, Action onClick) =>
        Make(name, 0, 0, parent, null, typeof(Button)).GetComponent<Button>().onClick.AddListener(onClick);

    /// <summary>Fills each [SerializeField] field from the object of its name, capitalised ("crateOne" from
    /// "CrateOne", "foodPickup" from the prefab "Food").</summary>
    private static void Wire(MonoBehaviour script)
    {
        // Only non-public instance fields are read.
        foreach (var field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
        {
            string key = field.Name == "resourceParent" ? "Resources" : field.Name;
            // A field without [SerializeField], or with no object under its capitalised name,
            // keeps its value.
            if (field.GetCustomAttribute<SerializeField>() == null || !named.TryGetValue(char.ToUpper(key[0]) + key.Substring(1), out var obj)) continue;
            // A Transform[] field gets the named object's children in creation order, such as the
            // five FoodPoints children. Any other type gets the first component of that type, or
            // null when there is none.
            field.SetValue(script, field.FieldType == typeof(GameObject) ? obj
                : field.FieldType == typeof(Transform[]) ? obj.transform.Cast<Transform>().ToArray()
                : obj.GetComponent(field.FieldType));
        }
    }

    /// <summary>Clicks a button as a mouse would: only when it is shown and interactable.</summary>
    public static string Click(string name)
    {
        // Only objects in the scene list are searched, so prefabs and destroyed objects are never
        // clickable.
        var obj = SceneManager.objects.FirstOrDefault(o => o.name == name);
        var button = obj?.GetComponent<Button>();
        if (button == null) return $"no button {name} here";
        if (!obj.activeInHierarchy) return $"{name} is not shown";
        if (!button.interactable) return $"{name} is off";
        button.onClick.Invoke();
        return "";
    }

    /// <summary>Moves the player, sends the triggers of the colliders within half a unit, then one frame.</summary>
    public static string Walk(float x, float y)
    {
        if (Time.timeScale == 0) return "paused: close the build menu first";
        var player = GameObject.FindGameObjectWithTag("Player");
        player.transform.position = new Vector3(x, y, 0);
        var collider = player.GetComponent<Collider2D>();
        // Trigger handlers may add or destroy objects, so the loop runs over a copy of the list.
        foreach (var obj in SceneManager.objects.ToArray())
        {
            if (obj == player || obj.GetComponent<Collider2D>() is not { enabled: true }) continue;
            // Half a unit or less counts as touching. A player at (3, -6.6) touches the point at
            // (3, -7), which is 0.4 away.
            bool near = Vector3.Distance(obj.transform.position, player.transform.position) <= 0.5f;
            // HashSet Add and Remove return true only when the set changes. So enter fires once
            // per arrival, and exit fires only for an object that was being touched.
            if (near && touching.Add(obj)) obj.SendMessage("OnTriggerEnter2D", collider);
            else if (!near && touching.Remove(obj)) obj.SendMessage("OnTriggerExit2D", collider);
        }
        // After the triggers, every object in the scene gets one Update, as one frame would give.
        foreach (var obj in SceneManager.objects.ToArray()) obj.SendMessage("Update");
        return "";
    }

    /// <summary>What a screen would show: each active object of the scene and what shows of it.</summary>
    public static string Look() =>
        $"scene {SceneManager.GetActiveScene().buildIndex}{(Time.timeScale == 0 ? " paused" : "")}\n" +
        string.Join("\n", SceneManager.objects.Where(o => o.activeInHierarchy).Select(o =>
            $"{o.name} {o.transform.position}" + string.Concat(o.GetComponents<Component>().Select(part => part switch
            {
                Button b => $" button {(b.interactable ? "on" : "off")}",
                TextMeshProUGUI t => $" text \"{t.text}\"",
                Behaviour r when r is SpriteRenderer or TilemapRenderer or Image => $" {r.GetType().Name} {(r.enabled ? "shown" : "hidden")}",
                Transform t when t.rotation.eulerAngles.z != 0 => $" rotation {t.rotation.eulerAngles.z:0}",
                _ => "",
            }))));
}
