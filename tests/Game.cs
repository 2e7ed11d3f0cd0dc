// The game as the tests play it: the scene that example/ builds, loaded with PlayerPrefs in a fresh folder.
using System;
using System.IO;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests run one at a time (assembly attribute above): Host, Time and PlayerPrefs are static and
/// shared.
/// </summary>
public class Game
{
    public readonly string prefs;
    public TringleScene scene;

    // The prefs folders of the last run are kept under one folder until the next run.
    static readonly string root = Path.Combine(Path.GetTempPath(), "tringle-tests");

    static Game()
    {
        if (Directory.Exists(root)) Directory.Delete(root, true);
    }

    public Game()
    {
        // A GUID folder per game, so no test reads another's prefs.
        prefs = Path.Combine(root, Guid.NewGuid().ToString("N"));
        Launch();
    }

    // Starts the game as the example does and lets the intro run.
    public void Launch()
    {
        scene = TringleScene.Load(prefs);
        // A fixed seed at every launch makes enemy paths and drops repeat from run to run.
        UnityEngine.Random.InitState(7);
        Host.Advance(3);
    }

    // The saved level, with the enemies held back (their delays follow enemyFreqMultiplier) or as the level has
    // them, and other kept progress, played.
    public static Game AtLevel(int level, bool enemiesLate = true, params (string key, int value)[] prefs)
    {
        Game game = new Game();
        // The prefs are written after the first launch and read by the second.
        PlayerPrefs.SetInt("level", level);
        // A multiplier of 100 stretches the enemy delays so they stay out of the way.
        if (enemiesLate) PlayerPrefs.SetInt("enemyFreqMultiplier", 100);
        foreach ((string key, int value) in prefs) PlayerPrefs.SetInt(key, value);
        game.Launch();
        game.Play();
        return game;
    }

    // Level 4: the seeking enemy comes at 2 s and catches the robot standing at the top; the simple ones are held back.
    public static Game SeekingLevel(int maxLives) { return AtLevel(4, true, ("MaxLives", maxLives)); }

    // Caught with the last life: the Game Over menu.
    public static Game AtGameOver()
    {
        Game game = SeekingLevel(1);
        while (!game.Open("GameOverMenu") && Time.time < 30) Host.Frame();
        return game;
    }

    // Level 6 with one cube left to colour and 30 crystals won; it takes two landings at this difficulty.
    public static Game CompleteTheGame()
    {
        Game game = AtLevel(6, false);
        game.ec.crysAdded = 30;
        // cubes is private and an ObscuredInt, so it is set by reflection; a plain int would make
        // SetValue throw.
        typeof(EventController).GetField("cubes", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(game.ec, (ObscuredInt)1);
        game.Move("down");
        game.Move("up");
        Host.Frame();
        return game;
    }

    // What the game and the stand-ins print while it acts.
    public static string Printed(Action act)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        // The console is put back even when act throws.
        try {
            act();
        } finally {
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    public void Play()
    {
        ec.UIPlayButton();
        Host.Frame();
    }

    public EventController ec { get { return scene.eCtrl; } }
    public PlayerScript player { get { return scene.player; } }

    // The robot hops in a direction; it takes 26 frames a hop at the first speed.
    public void Move(string direction, int hops = 1)
    {
        player.ButtonInput(direction);
        // At another speed a hop takes a different number of frames and the robot ends elsewhere.
        for (int i = 0; i < hops * 26; i++) Host.Frame();
    }

    // The path that colours every top of the pyramid once, from the top cube.
    public void ColourAllTops()
    {
        Move("down", 6); Move("up"); Move("right"); Move("up", 5); Move("right"); Move("down", 4); Move("up"); Move("right");
        Move("up", 3); Move("right"); Move("down", 2); Move("up"); Move("right"); Move("up"); Move("right");
    }

    public GameObject Get(string name) { return scene.Get(name); }
    public bool Open(string name) { return scene.Get(name).activeInHierarchy; }
    public string Label(string name) { return scene.Get(name).GetComponent<Text>().text; }
}
