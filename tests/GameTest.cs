/*
 * Sets up a shared base for xUnit game tests. Each test's constructor points saves at a new temp
 * folder, clears the ad and player environment settings, resets the host and App, and sends
 * console output into log. Dispose puts the console back and deletes the folder. The helpers load
 * scenes, run example commands, and read objects, texts and sounds by name. Tests run one at a
 * time because the environment, Console, Host and App are shared by all of them.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from App.returnDefault() with a fresh engine, its own save folder and no ads or
/// player set, builds scenes as the example does and drives them with the example's commands.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter stdout = Console.Out;
    protected readonly StringWriter log = new StringWriter();
    /// <summary>
    /// A new Guid folder per test keeps one test's save file from showing up in another.
    /// </summary>
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
        // With ADS_RESULT unset, Advertisement.IsReady is false and every Show reports Failed.
        Environment.SetEnvironmentVariable("ADS_RESULT", null);
        Environment.SetEnvironmentVariable("PLAY_GAMES_PLAYER", null);
        Host.Reset();
        Scenes.Register();
        App.returnDefault();
        App.ADSEnable = true;
        App.openAllMONETIZATION = false;
        App.adsGarageShown = false;
        App.adsCulldownTimer_curr = 0;
        App.totalCoinsEarnedS = 150;
        App.totalIngameTimeS = 0;
        App.racesFinishedS = 0;
        App.barrelKicked = 0;
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(stdout);
        Host.Reset();
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }

    protected string SaveFile => Path.Combine(dataPath, "savedGame.gd");

    protected void Start(string scene) => Host.LoadScene(scene);

    protected void Do(params string[] commands)
    {
        foreach (string command in commands) Commands.Run(command);
    }

    /// <summary>
    /// First throws when no object has the name, so a misspelt name fails the test.
    /// </summary>
    protected GameObject Obj(string name) => Host.All().First(g => g.name == name);
    protected string TextOf(string name) => Obj(name).GetComponent<Text>().text;
    protected bool Active(string name) => Obj(name).activeInHierarchy;
    protected T Script<T>() => Host.Live().Select(g => g.GetComponent<T>()).First(c => c != null);
    /// <summary>
    /// Music is null unless the first source is playing; Sound gives the second source's clip name
    /// even after it stops.
    /// </summary>
    protected string Music => Obj("SoundManager").GetComponents<AudioSource>()[0] is var music && music.isPlaying ? music.clip.name : null;
    protected string Sound => Obj("SoundManager").GetComponents<AudioSource>()[1].clip?.name;

    /// <summary>A track started with the given car as the garage hands it on, run past its intro and countdown.</summary>
    protected void StartRace(string track, int level, string car = "Chinook150x")
    {
        App.selectedLevelName = track;
        App.selectedLevel = level;
        // Prize lookup is one-based: level 1 reads prizeMoneyForLevel[0].
        App.levelMoneyPrize = App.prizeMoneyForLevel[level - 1];
        App.selectedCarName = car;
        Start(track);
        Do("click gameScript.PauseMiddle", "frames 205");
    }

    protected void Lap() => Do("touch CheckPoint0", "touch CheckPoint1", "touch CheckPoint2", "touch CheckPoint3");
    protected void FinishRace() { Lap(); Lap(); Lap(); Do("touch CheckPoint0"); }
}
