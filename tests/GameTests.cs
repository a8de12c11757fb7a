/*
 * Drives the game through the title and home scenes with Example's Click and Walk, then checks
 * what each move changed: the active scene, pickups spawned and collected, counts shown as text,
 * build-menu buttons, shown sprites, pause state and sounds. The scene list, Time.timeScale and
 * AudioManager.instance are static, so the constructor resets all three and reloads the title
 * scene before every test. The private helpers find objects of the current scene by name and read
 * their components. Clones of a prefab are found by the name "Kind(Clone)".
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The scene and Time.timeScale are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job of the game, played through the scenes as the example builds them.</summary>
public class GameTests
{
    public GameTests()
    {
        // Destroy removes every object from the scene list, kept ones included, so nothing from an
        // earlier test remains.
        foreach (var obj in SceneManager.objects.ToArray()) UnityEngine.Object.Destroy(obj);
        AudioManager.instance = null;
        Time.timeScale = 1;
        // Fresh prefabs and scene builders replace those of the earlier test before the title
        // scene loads.
        Example.Register();
        SceneManager.LoadScene(0);
    }

    private static GameObject Find(string name) => SceneManager.objects.FirstOrDefault(o => o.name == name);
    private static GameObject[] Clones(string kind) => SceneManager.objects.Where(o => o.name == kind + "(Clone)").ToArray();
    /// <summary>
    /// Gives false when the object is absent or inactive; otherwise its SpriteRenderer must also be
    /// enabled.
    /// </summary>
    private static bool Shown(string name) => Find(name) is { activeInHierarchy: true } obj && obj.GetComponent<SpriteRenderer>().enabled;
    private static string Text(string name) => Find(name).GetComponent<TextMeshProUGUI>().text;
    private static bool On(string button) => Find(button).GetComponent<Button>().interactable;
    private static PlayerInventory Inventory => Find("Player").GetComponent<PlayerInventory>();
    private static ResourceSpawner Spawner => Find("GameManager").GetComponent<ResourceSpawner>();
    private static AudioSource Source(string sound) => AudioManager.instance.sounds.First(s => s.name == sound).source;
    /// <summary>
    /// Standing exactly on the object puts it at distance 0, inside the half unit that Walk treats
    /// as touching.
    /// </summary>
    private static void WalkOnto(GameObject obj) => Example.Walk(obj.transform.position.x, obj.transform.position.y);

    /// <summary>Spawns anew until a pickup of that kind shows.</summary>
    private static GameObject Spawned(string kind)
    {
        while (Clones(kind).Length == 0) Spawner.SpawnResources();
        return Clones(kind)[0];
    }

    private static void ClickAll(params string[] buttons)
    {
        // Click's answers are dropped, so a button that is off or hidden is passed over without
        // notice.
        foreach (string button in buttons) Example.Click(button);
    }

    [Fact]
    public void StartButtonLoadsTheHomeMap()
    {
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Example.Click("StartButton");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(Find("Player"));
        Assert.Null(Find("StartButton"));
    }

    [Fact]
    public void TheThemeLoopsAndTheAudioManagerLivesOnWhileTheHomeDuplicateGoes()
    {
        var kept = AudioManager.instance;
        // There is one AudioSource for each of the two sounds, all on the AudioManager's own
        // object.
        Assert.Equal(2, kept.gameObject.GetComponents<AudioSource>().Length);
        Assert.True(Source("Theme1").isPlaying && Source("Theme1").loop);
        Example.Click("StartButton");
        Assert.Same(kept, AudioManager.instance);
        // Loading the home scene builds a second AudioManager. Afterwards only one object of that
        // name is left, and it is the first one.
        Assert.Same(kept.gameObject, SceneManager.objects.Single(o => o.name == "AudioManager"));
        Assert.True(Source("Theme1").isPlaying);
    }

    [Fact]
    public void SpawnsTwoStringsTheBlanketOnlyOnceAtTheirRatesAndClearsTheLastSpawn()
    {
        Example.Click("StartButton");
        // Loading the home scene has already spawned once, with a single blanket.
        Assert.Single(Clones("Blanket"));
        var first = SceneManager.objects.Where(o => o.tag == "Resource").ToArray();
        int food = 0, water = 0, wood = 0;
        for (int i = 0; i < 400; i++)
        {
            Spawner.SpawnResources();
            // There are three string points, and each round uses exactly two distinct positions.
            Assert.Equal(2, Clones("String").Select(s => s.transform.position).Distinct().Count());
            Assert.Empty(Clones("Blanket"));
            food += Clones("Food").Length;
            water += Clones("Water").Length;
            wood += Clones("Wood").Length;
        }
        Assert.All(first, pickup => Assert.DoesNotContain(pickup, SceneManager.objects));
        // 5 food, 5 water and 8 wood points: about 59%, 59% and 49% of them.
        Assert.InRange(food / 2000.0, 0.54, 0.64);
        Assert.InRange(water / 2000.0, 0.54, 0.64);
        Assert.InRange(wood / 3200.0, 0.44, 0.54);
    }

    [Fact]
    public void WalkingOntoPickupsCountsThemChimesAndRemovesThem()
    {
        Example.Click("StartButton");
        Assert.False(Source("Chime").isPlaying);
        // The blanket comes from the spawn made on loading, so no respawn is needed first.
        WalkOnto(Clones("Blanket")[0]);
        Assert.True(Find("BlanketImage").GetComponent<Image>().enabled);
        Assert.True(Source("Chime").isPlaying);
        foreach (string kind in new[] { "Water", "Food", "Wood", "String" })
        {
            var pickup = Spawned(kind);
            WalkOnto(pickup);
            // Each pickup adds one to its kind's text, which reads "x N".
            Assert.Equal("x 1", Text(kind + "Text"));
            Assert.DoesNotContain(pickup, SceneManager.objects);
        }
    }

    [Fact]
    public void APickupOfNoKnownNameOnlyChimes()
    {
        Example.Click("StartButton");
        Inventory.AddToInventory("Stone(Clone)");
        Assert.True(Source("Chime").isPlaying);
        Assert.All(new[] { "WaterText", "FoodText", "WoodText", "StringText" }, text => Assert.Equal("x 0", Text(text)));
        Assert.False(Find("BlanketImage").GetComponent<Image>().enabled);
    }

    [Fact]
    public void TheArrowHidesWithinMaxDistanceAndPointsHomeBeyondIt()
    {
        Example.Click("StartButton");
        // Home is at the origin. The arrow hides at 9.9 units away and shows at exactly 10.
        Example.Walk(0, -9.9f);
        Assert.False(Shown("HomeArrow"));
        Example.Walk(0, -10);
        Assert.True(Shown("HomeArrow"));
        Example.Walk(20, 0);
        Assert.True(Shown("HomeArrow"));
        // From (20, 0), home lies straight along negative x, and the arrow is expected to be
        // turned 90 degrees about z, to three decimals.
        Assert.Equal(90, Find("Arrow").transform.rotation.eulerAngles.z, 3);
    }

    [Fact]
    public void OnTheRugTheRoofHidesAndTheMenuPausesOffItTheRoofShowsAndTheMapRespawns()
    {
        Example.Click("StartButton");
        var roof = Find("Roof").GetComponent<UnityEngine.Tilemaps.TilemapRenderer>();
        var strings = Clones("String");
        Example.Walk(0, -2);
        Assert.False(roof.enabled);
        Assert.True(Find("BuildMenu").activeSelf);
        Assert.Equal(0, Time.timeScale);
        // The menu must be closed first, because Walk refuses to move while timeScale is 0.
        Example.Click("CloseButton");
        Example.Walk(0, -5);
        Assert.True(roof.enabled);
        // Leaving the rug respawns the map: there are two strings again, and none of them is one
        // seen before.
        Assert.Equal(2, Clones("String").Length);
        Assert.Empty(strings.Intersect(SceneManager.objects));
    }

    [Fact]
    public void TheBuildMenuSpendsWoodAndStringAndTurnsUsedButtonsOff()
    {
        Example.Click("StartButton");
        // Wood falls from 8 to 2 after the bed, rug, two crates and two racks, then to 0 after the
        // table and chair. String falls from 2 to 0 after the bed and rug.
        Inventory.SetNumWood(8);
        Inventory.SetNumString(2);
        Example.Walk(0, -2);
        Assert.False(On("BlanketButton"));
        Example.Click("BedButton");
        Assert.True(Shown("Bed") && !Shown("SleepingBag") && !On("BedButton") && On("BlanketButton"));
        Example.Click("RugButton");
        Assert.True(Shown("NewRug") && !Shown("OldRug") && !On("RugButton"));
        Assert.Equal("x 0", Text("StringText"));
        Example.Click("CrateButton");
        // After one crate the button stays on; the second crate turns it off. Racks behave the
        // same way.
        Assert.True(Shown("CrateOne") && !Shown("CrateTwo") && On("CrateButton"));
        Example.Click("CrateButton");
        Assert.True(Shown("CrateTwo") && !On("CrateButton"));
        ClickAll("RackButton", "RackButton");
        Assert.True(Shown("RackOne") && Shown("RackTwo") && !On("RackButton"));
        Assert.Equal("x 2", Text("WoodText"));
        Example.Click("TableChairButton");
        Assert.True(Shown("Table") && Shown("Chair") && !On("TableChairButton"));
        Assert.Equal("x 0", Text("WoodText"));
        Example.Click("CloseButton");
        Assert.False(Find("BuildMenu").activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TooLittleWoodOrStringChangesNothingAndTheBlanketNeedsOnePickedUp()
    {
        Example.Click("StartButton");
        Example.Walk(0, -2);
        // With no wood at all, neither a crate nor a rack appears.
        ClickAll("CrateButton", "RackButton");
        Assert.False(Shown("CrateOne") || Shown("RackOne"));
        Inventory.SetNumWood(1);
        Inventory.SetNumString(1);
        // One wood and one string buy none of the bed, the table with chair or the rug, and both
        // counts stay unspent.
        ClickAll("BedButton", "TableChairButton", "RugButton");
        Assert.True(Shown("SleepingBag") && !Shown("Table") && Shown("OldRug") && On("BedButton") && On("TableChairButton") && On("RugButton"));
        Assert.Equal("x 1", Text("WoodText"));
        Assert.Equal("x 1", Text("StringText"));
        Inventory.SetNumWood(2);
        // After the bed the blanket button is on, yet clicking it places nothing while no blanket
        // has been picked up.
        ClickAll("BedButton", "BlanketButton");
        Assert.True(!Shown("Blanket") && On("BlanketButton"));
        Inventory.AddToInventory("Blanket(Clone)");
        Example.Click("BlanketButton");
        Assert.True(Shown("Blanket") && !On("BlanketButton"));
    }

    [Fact]
    public void CratesAndRacksHoldFourEachInOrderAndTheRestStaysCarried()
    {
        Example.Click("StartButton");
        Inventory.SetNumWater(5);
        Inventory.SetNumFood(5);
        Inventory.SetNumWood(4);
        Example.Walk(0, -2);
        // Water and food carried in before any store exists stay carried on this first visit.
        Assert.Equal("x 5", Text("WaterText"));
        Assert.Equal("x 5", Text("FoodText"));
        ClickAll("CrateButton", "CrateButton", "RackButton", "RackButton", "CloseButton");
        // Storing happens on arriving at the rug, so after building, the player steps off and back
        // on.
        Example.Walk(0, -5);
        Example.Walk(0, -2);
        // Five items fill the first store of a pair to four and put the fifth in the second store.
        Assert.Equal(new[] { 4, 1, 4, 1 }, new[] { Stored("CrateOne"), Stored("CrateTwo"), Stored("RackOne"), Stored("RackTwo") });
        Assert.Equal("x 0", Text("WaterText"));
        Example.Click("CloseButton");
        Inventory.SetNumWater(4);
        Inventory.SetNumFood(4);
        Example.Walk(0, -5);
        Example.Walk(0, -2);
        // Four more items raise each second store from 1 to 4, and the one left over stays
        // carried.
        Assert.Equal(new[] { 4, 4, 4, 4 }, new[] { Stored("CrateOne"), Stored("CrateTwo"), Stored("RackOne"), Stored("RackTwo") });
        Assert.Equal("x 1", Text("WaterText"));
        Assert.Equal("x 1", Text("FoodText"));
    }

    /// <summary>The bottles or meat shown in a store, each at a slot of its own.</summary>
    private static int Stored(string store) => Find(store).transform.Cast<Transform>().Select(t => t.position).Distinct().Count();
}
