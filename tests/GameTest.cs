using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>Starts the example's scenes on a fresh save folder, with the services in their default state.</summary>
public abstract class GameTest
{
    protected readonly string folder = Directory.CreateTempSubdirectory().FullName;

    protected GameTest()
    {
        Advertisement.ready = true;
        Advertisement.result = ShowResult.Finished;
        PlayGamesPlatform.signInFails = false;
        // As in a new process: a first launch leaves this unset.
        GameSaves.DailyChestTakeTime = default(System.DateTime);
    }

    /// <summary>Starts the game and waits past the splash into the menu.</summary>
    protected void Launch(int seed = 1)
    {
        Host.Start(folder, seed);
        Host.Wait(3.5f);
    }

    /// <summary>Saves GameSaves as it stands and launches again.</summary>
    protected void Relaunch()
    {
        GameSaves.Save();
        Launch();
    }

    float runStart;

    /// <summary>Launches and starts a run; RunAt counts from here.</summary>
    protected Player_Controller Run(int seed = 1)
    {
        Launch(seed);
        runStart = Time.time;
        Host.Click("MainMenu_Controller.StartPlaying");
        return Host.Find<Player_Controller>();
    }

    /// <summary>Runs frames until t seconds of game time after the run started.</summary>
    protected void RunAt(float t)
    {
        Host.Wait(t - (Time.time - runStart));
    }

    protected static int Count(string name)
    {
        return Object.FindObjectsOfType<Transform>(false).Count(t => t.name == name);
    }

    protected static GameObject Obj(string name)
    {
        return Host.Named(name).gameObject;
    }

    protected static string Text(string name)
    {
        return Obj(name).GetComponent<Text>().text;
    }

    protected static bool Shown(string name)
    {
        return Obj(name).activeInHierarchy;
    }
}
