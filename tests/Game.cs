// The game as the tests play it: the scene that example/ builds, loaded with PlayerPrefs in a fresh folder.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game
{
    public readonly string prefs;
    public TringleScene scene;

    public Game(string prefsFolder = null)
    {
        prefs = prefsFolder ?? Path.Combine(Path.GetTempPath(), "tringle-test-" + Guid.NewGuid().ToString("N"));
        Launch();
    }

    // Starts the game as the example does and lets the intro run.
    public void Launch()
    {
        scene = TringleScene.Load(prefs);
        Host.Advance(3);
    }

    public EventController ec { get { return scene.eCtrl; } }
    public PlayerScript player { get { return scene.player; } }

    public bool Open(string name) { return scene.Get(name).activeInHierarchy; }
    public string Label(string name) { return scene.Get(name).GetComponent<Text>().text; }
}
