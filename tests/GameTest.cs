using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new launch: the engine stand-in emptied, the host's build list given. It is driven
/// with the host's typed commands, and fails on any fault the engine reports.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Engine.Reset();
        Scenes.Register();
    }

    /// <summary>Starts the game as the host does: Logo, then the main menu.</summary>
    protected void Launch()
    {
        Engine.Boot();
        Engine.Frames(2);
    }

    /// <summary>A random run whose first drawn game is the given one (HopIn or JumpUp).</summary>
    protected void EnterRun(string game)
    {
        Launch();
        Draw(game);
    }

    /// <summary>Play on the main menu, then Go on the tip of the given game (HopIn or JumpUp).</summary>
    protected static void Draw(string game)
    {
        Do("click BtnPlay", "wait 1");
        PlayerPrefs.SetInt(MainMenuGameManager.SAVE_GAMETIPSTAGEINDEX, game == "HopIn" ? 0 : 1);
        Do("click BtnGo");
        Assert.Equal(game, Scene);
    }

    /// <summary>A stage opened earlier, played from stage select.</summary>
    protected void EnterStage(string game)
    {
        PlayerPrefsX.SetBool("IsOpenedStage_" + game, true);
        Launch();
        Do("click BtnStageSelect", "click Stage_" + game);
        Assert.Equal(game, Scene);
    }

    /// <summary>Lays out a scene of its own, as the host lays out its scenes, and starts it.</summary>
    protected static void Play(Action layout)
    {
        Engine.SetBuildList(("Test", layout));
        Engine.Boot();
        Engine.Frames(1);
    }

    protected static void Do(params string[] commands)
    {
        foreach (var c in commands) Program.Execute(c);
    }

    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static string TextOf(string name) => Find(name).GetComponent<Text>().text;
    protected static bool Shown(string name) => Find(name) != null;
    protected static int Pref(string key) => PlayerPrefs.GetInt(key);

    /// <summary>What was told to the host since the mark, e.g. "sound: bgm_mainmenu".</summary>
    protected static int Mark() => Engine.Log.Count;
    protected static string[] Since(int mark) => Engine.Log.Skip(mark).ToArray();

    /// <summary>Runs the commands and gives what was told to the host meanwhile.</summary>
    protected static string[] Told(params string[] commands)
    {
        int mark = Mark();
        Do(commands);
        return Since(mark);
    }

    /// <summary>A value read after each of that many frames.</summary>
    protected static List<float> Sample(int frames, Func<float> value) =>
        Enumerable.Range(0, frames).Select(_ => { Engine.Frames(1); return value(); }).ToList();

    public void Dispose()
    {
        Assert.DoesNotContain(Engine.Log, l => l.StartsWith("error"));
    }
}
