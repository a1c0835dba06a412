using System;
using System.IO;
using System.Linq;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The scene is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays a new game from the example, with no saved settings, and reads what it prints.
/// </summary>
public abstract class GameTest : IDisposable {
    static readonly TextWriter console = Console.Out;
    static readonly int memory = SystemInfo.systemMemorySize;
    readonly StringWriter output = new StringWriter();
    protected Game game;

    protected GameTest() {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        Chartboost.NoFill = InterstitialAd.NoFill = UnityAdsManager.NoFill = false;
        Everyplay.StopRecording();
        game = new Game();
    }

    public void Dispose() {
        game.Close();
        SystemInfo.systemMemorySize = memory;
        Debug.isDebugBuild = false;
        Console.SetOut(console);
    }

    protected UIManager UI { get { return game.UI; } }
    protected GameManager Manager { get { return Singleton<GameManager>.Instance; } }
    protected UIManager.SCREEN_STATE Screen { get { return UI.CurrentScreenState; } }

    /// <summary>
    /// Runs the input lines and returns what they printed.
    /// </summary>
    protected string Play(params string[] lines) {
        int start = output.ToString().Length;
        foreach (string line in lines) {
            game.Run(line);
        }
        return output.ToString().Substring(start);
    }

    /// <summary>
    /// Starts the game again, with what it saved; returns what the start printed.
    /// </summary>
    protected string Restart() {
        game.Close();
        int start = output.ToString().Length;
        game = new Game();
        return output.ToString().Substring(start);
    }

    protected static GameObject Find(string name) {
        return Object.FindObjectsOfType<GameObject>(true).First(go => go.name == name);
    }

    protected static GameObject Find(string parent, string name) {
        return Find(parent).GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
    }

    protected static bool Shown(string name) {
        return Find(name).activeInHierarchy;
    }

    protected static string Label(string name) {
        return Find(name).GetComponent<UnityEngine.UI.Text>().text;
    }
}
