// The program's start: does the engine's part for the game's scripts. It builds the scenes from code
// as the engine would load them, runs the frames and reads the player's commands, a line each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Holds the assets that every scene shares and the set of scripts already started.
/// SceneManager.sceneLoader points at Build, so every LoadScene rebuilds the scene through this
/// object, whether the constructor or a script's button handler calls it.
/// </summary>
public class Game
{
    private const string Usage = "commands: tap X Y | wait SECONDS | click NAME";
    /// <summary>
    /// Each frame is 0.02 seconds, so "wait 2" runs 100 frames and a stone falls 5 * 0.02 = 0.1
    /// units per frame.
    /// </summary>
    private const float Step = 0.02f;
    private const float FallSpeed = 5;
    // The collector's area in world units, around its position at the bottom of the view.
    private const float CollectorY = -4;
    /// <summary>
    /// A stone counts when it lies within 1.5 units of the collector's x and 0.5 of its y, so with
    /// the collector at y = -4 the band runs from -4.5 to -3.5.
    /// </summary>
    private const float CollectorHalfWidth = 1.5f;
    private const float CollectorHalfHeight = 0.5f;
    /// <summary>
    /// Private members are included so that Set reaches private serialized fields and Call reaches
    /// private message methods such as Start and Update.
    /// </summary>
    private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>
    /// HashSet.Add returns true only the first time it sees a script, so Start runs once per script
    /// instance, and the new instances of a rebuilt scene start again.
    /// </summary>
    private readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
    private readonly Sprite[] rocks = { Blank("greenRock"), Blank("magentaRock"), Blank("whiteRock") };
    private readonly Sprite buttonSprite = Blank("button");
    private readonly Sprite lockedSprite = Blank("locked");
    private readonly GameObject defaultStone;
    private readonly StonesSpritesAndValues stoneData = new StonesSpritesAndValues();
    /// <summary>
    /// Index of the last scene Build made, printed in the header of Screen.
    /// </summary>
    private int scene;

    public static void Main(string[] args)
    {
        // The first argument picks the save file; without one the count is kept in stones-save.txt
        // in the working directory.
        Game game = new Game(args.Length > 0 ? args[0] : "stones-save.txt");
        Console.Write(game.Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A number that float.Parse rejects ends only that command: the usage line is printed
            // and reading goes on until input ends.
            try
            {
                Console.Write(game.Command(line));
            }
            catch (FormatException)
            {
                Console.WriteLine(Usage);
            }
        }
    }

    public Game(string savePath)
    {
        // Setting savePath drops any values read before, so the count comes from this file when
        // the scripts first read it.
        PlayerPrefs.savePath = savePath;
        // The assets: stone prefabs and the data asset, entry 0 the default stone, then the skins.
        defaultStone = Prefab(Blank("stone"));
        List<Sprite> sprites = new List<Sprite> { defaultStone.GetComponent<SpriteRenderer>().sprite };
        stoneData.stonesToSpawn = new List<GameObject> { defaultStone };
        foreach (string skin in new[] { "blueStone", "goldStone", "rubyStone" })
        {
            sprites.Add(Blank(skin));
            stoneData.stonesToSpawn.Add(Prefab(sprites[sprites.Count - 1]));
        }
        Set(stoneData, "spriteOfStones", sprites);
        // Values pair with the sprites index for index: 0 for the default stone, 10 for blueStone,
        // 50 for goldStone and 200 for rubyStone, and the tests see the 10 as Buy1's price.
        Set(stoneData, "valueOfSprite", new[] { 0, 10, 50, 200 });
        Set(stoneData, "defaultStone", defaultStone);
        // The loader must be set before LoadScene, which calls it; the frame that follows lets
        // Start fill the texts before the first Screen.
        SceneManager.sceneLoader = Build;
        SceneManager.LoadScene(0);
        Frame();
    }

    private static Sprite Blank(string name)
    {
        return new Sprite { name = name };
    }

    private static GameObject Prefab(Sprite sprite)
    {
        // Frame and Screen find stones by the Stone tag, and Instantiate copies it. The prefab
        // itself never enters SceneManager.objects, so only its copies fall and show.
        GameObject prefab = new GameObject(sprite.name) { tag = "Stone" };
        prefab.AddComponent<SpriteRenderer>().sprite = sprite;
        // Frame hands this collider to the collector's OnTriggerEnter2D, and DestroyOutOfCamera
        // receives OnBecameInvisible.
        prefab.AddComponent<Collider2D>();
        prefab.AddComponent<DestroyOutOfCamera>();
        return prefab;
    }

    // Fills a serialized field the way the engine does from a scene or asset file.
    private static void Set(object target, string field, object value)
    {
        // A name that matches no instance field makes GetField return null, so the call throws.
        target.GetType().GetField(field, Members).SetValue(target, value);
    }

    private static void Send(GameObject target, string message, params object[] args)
    {
        // Every script on the object is offered the message; Call skips the ones without such a
        // method.
        foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
        {
            Call(behaviour, message, args);
        }
    }

    // Calls a script's message method, private as they are, by name.
    private static void Call(MonoBehaviour behaviour, string message, params object[] args)
    {
        behaviour.GetType().GetMethod(message, Members)?.Invoke(behaviour, args);
    }

    private static GameObject Add(string name, float y = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(0, y, 0);
        // Creation order is the order in which Frame runs scripts and Screen prints lines.
        SceneManager.objects.Add(go);
        return go;
    }

    private Button AddButton(string name, Action onClick)
    {
        GameObject go = Add(name);
        Button button = go.AddComponent<Button>();
        // The label starts as the name; the tests show scripts replacing label and sprite, as with
        // "10" and blueStone on Buy1.
        button.onClick = onClick;
        go.AddComponent<Image>().sprite = buttonSprite;
        go.AddComponent<TextMeshProUGUI>().text = name;
        return button;
    }

    // Scene i of the build order, as the engine loads it: objects in creation order.
    private void Build(int index)
    {
        scene = index;
        // Camera.main takes the first object with a camera. This camera sits at the origin, and
        // Frame reads the view's edges from it.
        Add("Main Camera").AddComponent<Camera>();
        // Stones is the first object with text, so its line comes right after the header in every
        // scene.
        GameObject stones = Add("Stones");
        Set(stones.AddComponent<SaveAndLoadData>(), "textBlock", stones.AddComponent<TextMeshProUGUI>());
        if (index == 0)
        {
            DestroyStone collector = Add("Collector", CollectorY).AddComponent<DestroyStone>();
            // TextPro and particle are public and set directly; the spawner's fields go through
            // Set.
            collector.TextPro = Add("Counter").AddComponent<TextMeshProUGUI>();
            collector.particle = Add("Particle").AddComponent<ParticleSystem>();
            SpawnStones spawner = Add("Spawner").AddComponent<SpawnStones>();
            Set(spawner, "stone", defaultStone);
            Set(spawner, "greenRock", rocks[0]);
            Set(spawner, "magentaRock", rocks[1]);
            Set(spawner, "whiteRock", rocks[2]);
            Set(spawner, "stoneData", stoneData);
            ShopScene menu = Add("Menu").AddComponent<ShopScene>();
            AddButton("Shop", menu.ShopSceneLoad);
            AddButton("Wardrobe", menu.WardRobeSceneLoad);
        }
        else if (index == 1)
        {
            ShopFunctionality shop = Add("ShopList").AddComponent<ShopFunctionality>();
            Set(shop, "stoneData", stoneData);
            // The shop's TextPro is the Stones object's text, the same one SaveAndLoadData was
            // given.
            Set(shop, "TextPro", stones.GetComponent<TextMeshProUGUI>());
            Set(shop, "shopButtons", Slots("Buy", shop.BuyButtonPressed));
            AddButton("Back", shop.LoadMainGameScene);
        }
        else
        {
            WardrobeScript wardrobe = Add("Skins").AddComponent<WardrobeScript>();
            Set(wardrobe, "stoneData", stoneData);
            Set(wardrobe, "skinButtons", Slots("Skin", wardrobe.OnSkinButtonSelected));
            Set(wardrobe, "lockedStoneSprite", lockedSprite);
            Set(wardrobe, "defaultStone", defaultStone);
            Set(wardrobe, "defaultStoneSprite", new List<Sprite>(rocks));
            AddButton("Back", wardrobe.ReturnToMainGame);
        }
    }

    // One button for each entry of the data asset, paired index for index.
    private List<Button> Slots(string name, Action<int> press)
    {
        List<Button> buttons = new List<Button>();
        for (int i = 0; i < stoneData.stonesToSpawn.Count; i++)
        {
            // The copy is needed because the for variable i is shared by all passes. With four
            // entries, lambdas that captured it would all press 4 once the loop ends.
            int slot = i;
            // The buttons are named Buy0 to Buy3 or Skin0 to Skin3, the names that click looks
            // for.
            buttons.Add(AddButton(name + i, () => press(slot)));
        }
        return buttons;
    }

    // One frame: stones fall and meet the collector or leave the view, then Start and Update.
    private void Frame()
    {
        Time.deltaTime = Step;
        Camera camera = Camera.main;
        // With orthographicSize 5 and 480 by 800 pixels, a pixel is 10 / 800 = 0.0125 units, so
        // low is (-3, -5) and high is (3, 5).
        Vector3 low = camera.ScreenToWorldPoint(new Vector3(0, 0, 0));
        Vector3 high = camera.ScreenToWorldPoint(new Vector3(camera.pixelWidth, camera.pixelHeight, 0));
        // Only scene 0 has a collector; in the other scenes it is null and no stone is counted.
        GameObject collector = SceneManager.objects.Find(go => go.name == "Collector");
        // FindAll returns a new list, so stones that the messages below destroy don't disturb the
        // loop.
        foreach (GameObject stone in SceneManager.objects.FindAll(go => go.tag == "Stone"))
        {
            Vector3 p = stone.transform.position;
            // The test comes before the move, so a stone is judged where the last frame left it. A
            // stone over the collector isn't also sent OnBecameInvisible that frame, and the top
            // edge is never checked.
            if (collector != null && Math.Abs(p.x - collector.transform.position.x) <= CollectorHalfWidth
                && Math.Abs(p.y - collector.transform.position.y) <= CollectorHalfHeight)
            {
                Send(collector, "OnTriggerEnter2D", stone.GetComponent<Collider2D>());
            }
            else if (p.y < low.y || p.x < low.x || p.x > high.x)
            {
                Send(stone, "OnBecameInvisible");
            }
            p.y -= FallSpeed * Step;
            stone.transform.position = p;
        }
        // Scripts are gathered before any of them runs, so objects made during Start or Update,
        // such as spawned stones, neither run nor fall until the next frame.
        List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        foreach (GameObject go in SceneManager.objects)
        {
            behaviours.AddRange(go.GetComponents<MonoBehaviour>());
        }
        // Every new script gets Start before any script gets Update in the same frame.
        foreach (MonoBehaviour behaviour in behaviours)
        {
            if (started.Add(behaviour))
            {
                Call(behaviour, "Start");
            }
        }
        foreach (MonoBehaviour behaviour in behaviours)
        {
            Call(behaviour, "Update");
        }
    }

    // Runs one command and returns what the screen then shows.
    public string Command(string line)
    {
        // An empty line gives the verb "" and falls through to the usage line, as does a known
        // verb with the wrong number of words.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length > 0 ? words[0] : "";
        if (verb == "tap" && words.Length == 3)
        {
            // Coordinates are screen pixels from the bottom left; "tap 240 700" lands at world (0,
            // 3.75), above the collector.
            Input.touches.Add(new Touch { position = new Vector2(Number(words[1]), Number(words[2])), phase = TouchPhase.Began });
            Frame();
            // Clearing after the frame makes each touch last exactly one frame.
            Input.touches.Clear();
        }
        else if (verb == "wait" && words.Length == 2)
        {
            // "wait 2" runs round(2 / 0.02) = 100 frames; zero or negative seconds run none.
            for (int i = 0; i < Math.Round(Number(words[1]) / Step); i++)
            {
                Frame();
            }
        }
        else if (verb == "click" && words.Length == 2)
        {
            // The first object with that exact name is used. An unknown name, or an object without
            // a Button, returns the message without running a frame.
            Button button = SceneManager.objects.Find(go => go.name == words[1])?.GetComponent<Button>();
            if (button == null)
            {
                return "no button " + words[1] + "\n";
            }
            if (button.interactable)
            {
                // onClick may load another scene, and the frame that follows starts the new
                // scripts, so the returned screen already shows the new scene filled.
                button.onClick();
            }
            // A button that can't be pressed still costs a frame.
            Frame();
        }
        else
        {
            return Usage + "\n";
        }
        return Screen();
    }

    private static float Number(string word)
    {
        // Invariant culture makes "0.5" parse the same on every machine; other text throws a
        // FormatException, which Main catches.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    private static string Position(GameObject go)
    {
        return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", go.transform.position.x, go.transform.position.y);
    }

    /// <summary>
    /// Screen clears each particle it shows, so two calls with no frame between them can give
    /// different text.
    /// </summary>
    public string Screen()
    {
        StringBuilder screen = new StringBuilder("--- scene " + scene + "\n");
        foreach (GameObject go in SceneManager.objects)
        {
            Button button = go.GetComponent<Button>();
            TextMeshProUGUI text = go.GetComponent<TextMeshProUGUI>();
            ParticleSystem particle = go.GetComponent<ParticleSystem>();
            if (button != null)
            {
                screen.Append("button " + go.name + ": \"" + text.text + "\" sprite " + go.GetComponent<Image>().sprite.name
                    + (button.interactable ? "\n" : " (can't be pressed)\n"));
            }
            else if (text != null)
            {
                screen.Append(go.name + ": " + text.text + "\n");
            }
            if (go.tag == "Stone")
            {
                screen.Append("stone at " + Position(go) + " sprite " + go.GetComponent<SpriteRenderer>().sprite.name + "\n");
            }
            if (particle != null && particle.isPlaying)
            {
                // The burst is shown once, then it is over.
                screen.Append("particle played at " + Position(go) + "\n");
                particle.isPlaying = false;
            }
        }
        return screen.ToString();
    }
}
