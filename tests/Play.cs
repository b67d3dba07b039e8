using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as a user of the example does: the example's scenes, clicks by name, game time.
/// </summary>
static class Play
{
    static StringWriter log;

    public static string Log => log.ToString();
    public static string SavePath => Path.Combine(Application.persistentDataPath, "Json_save.json");
    public static GameManager Game => GameManager.instance;

    /// <summary>
    /// A new start of the program on a new data folder (holding save, if given), then on to the map.
    /// </summary>
    public static void Open(string save = null, bool toMap = true)
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        if (save != null)
        {
            File.WriteAllText(SavePath, save);
        }
        Restart(toMap);
    }

    /// <summary>
    /// The program started again on the same data folder.
    /// </summary>
    public static void Restart(bool toMap = true)
    {
        log = new StringWriter();
        Console.SetOut(log);
        Ads.Advertisement.isLoaded = false;
        UnityEngine.Random.InitState(12345);
        Scenes.Register();
        Host.LoadScene(0);
        if (toMap)
        {
            Click("StartButton");
            Wait(2);
        }
    }

    public static GameObject Find(string name) => GameObject.Find(name);
    public static T Get<T>(string name) => Find(name).GetComponent<T>();
    public static bool Active(string name) => Find(name) != null;
    public static bool Click(string name) => Host.Click(Find(name));
    public static void Wait(float seconds) => Host.Run(seconds);

    public static int Count(string name) =>
        Host.rootObjects.SelectMany(r => r.transform.GetComponentsInChildren<Transform>()).Count(t => t.name == name);

    public static Vector3 Pos(string name) => Find(name).transform.position;
    public static Vector3 Rombo(int n) => Pos("Rombo" + n);

    /// <summary>
    /// Map button, then a choice of the shield offer, then the fade into the run.
    /// </summary>
    public static void StartRun(string button = "LevelButton1", string choice = "NoShieldButton")
    {
        Click(button);
        Wait(1);
        Click(choice);
        Wait(2);
    }

    public static void Tap(float wait = 1)
    {
        Click("ClickImage");
        Wait(wait);
    }

    /// <summary>
    /// Level 1 flown to the end with one second between taps: all three stars, no hit.
    /// </summary>
    public static void WinLevel1()
    {
        StartRun();
        for (int i = 0; i < 5; i++)
        {
            Tap();
        }
        Wait(4);
    }

    /// <summary>
    /// A tap 1.4 s after landing on the second platform flies into the ring.
    /// </summary>
    public static void FlyIntoRing()
    {
        Tap();
        Wait(0.4f);
        Tap(0.3f);
    }
}
