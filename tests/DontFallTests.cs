/*
 * Drives the DontFall stage through the shared GameTest helpers: Do runs scripted steps, Told or
 * Mark with Since read back reported lines, and Pref reads saved values. A run is entered either
 * from stage select with EnterStage or, through EnterRandom, by loading the DoneFall scene
 * directly as a random run would. That choice changes which score labels show and where the run
 * ends. Game names the MainMenuGameManager save keys both paths share.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using TalroDor.DontFall;
using Game = MainMenuGameManager;

public class DontFallTests : GameTest
{
    static GameObject Ball => Find("Player");
    static Rigidbody2D Body => Ball.GetComponent<Rigidbody2D>();
    static AudioSource Sound => Find("SoundManager").GetComponent<AudioSource>();

    /// <summary>Outside stage select, as a build that draws it in a random run would load it.</summary>
    void EnterRandom()
    {
        Launch();
        // Lives are set to 3 of 3 before the scene is loaded directly, and two frames pass before
        // any test step.
        PlayerPrefs.SetInt(Game.SAVE_LIFECOUNT, 3);
        PlayerPrefs.SetInt(Game.SAVE_MAXLIFE, 3);
        UnityEngine.SceneManagement.SceneManager.LoadScene("DoneFall");
        Engine.Frames(2);
    }

    [Fact]
    public void TheBallBouncesDownToThePlatformAndBackAndTheRunStarts()
    {
        PlayerPrefs.SetInt(Game.SAVE_STAGEBESTSCORE + "DoneFall", 8);
        EnterStage("DoneFall");
        Assert.True(FindObjectOfGameManager().isStarted);
        Assert.Equal("Best: 8", TextOf("Best"));
        Assert.False(Shown("Last"));
        var heights = Sample(59, () => Ball.transform.position.y);
        // The ball falls from 3 to its lowest point −2 + 1/3 ≈ −1.667, a drop of about 4.667. At
        // the fourteenth sample it is a quarter of the way down, near 1.833, and the last of the
        // 59 samples is back at 3.
        Assert.Equal(3f - (3f + 2f - 1f / 3f) * 0.25f, heights[13], 2);
        Assert.Equal(-2f + 1f / 3f, heights.Min(), 2);
        Assert.Equal(3f, heights.Last(), 2);
    }

    static DontFallGameManager FindObjectOfGameManager() => Object.FindObjectOfType<DontFallGameManager>();

    [Fact]
    public void AHeldTouchPushesThatWayUntilReleased()
    {
        EnterStage("DoneFall");
        Do("hold 200 900", "wait 0.1");
        float speed = Body.velocity.x;
        // Screen x 200 lies left of the middle of the 1080-wide screen, so the held touch drives
        // the ball toward negative x.
        Assert.True(speed < -20f);
        Do("release", "wait 0.1");
        float released = Body.velocity.x;
        Do("wait 0.1");
        // With no touch the horizontal speed is left as it was: 0.1 s later it has not changed.
        Assert.Equal(released, Body.velocity.x, 3);
        Do("hold 900 900", "wait 0.05");
        Assert.True(Body.velocity.x > released);
        Body.velocity = new Vector2(2000f, 0f);
        Engine.Frames(1);
        // A speed of 2000 set by hand is cut to 1000 within one frame.
        Assert.Equal(1000f, Body.velocity.x, 3);
    }

    [Fact]
    public void EachLandingOnAPlatformGivesAPointWithARisingPitch()
    {
        EnterStage("DoneFall");
        Assert.Contains("sound: audioClipPoint", Told("wait 0.5"));
        // The nth point gives a pitch of 1.6 to the power n/12, so the first two landings give
        // 1.6^(1/12) and 1.6^(2/12).
        Assert.Equal(Mathf.Pow(1.6f, 1f / 12f), Sound.pitch, 4);
        Do("wait 1");
        Assert.Equal(Mathf.Pow(1.6f, 2f / 12f), Sound.pitch, 4);
        Assert.True(Ball.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void NoPlatformUnderTheBallEndsTheRunSavesTheScoreAndTakesTheLoseRoute()
    {
        PlayerPrefs.SetInt(Game.SAVE_STAGEBESTSCORE + "DoneFall", 1);
        EnterStage("DoneFall");
        Do("wait 0.5");
        // At x 2 the ball is beside the platform, so its next fall finds nothing under it.
        Ball.transform.position = new Vector3(2f, Ball.transform.position.y, 0);
        int mark = Mark();
        Do("wait 1.05");
        Assert.False(FindObjectOfGameManager().isStarted);
        Assert.Contains("sound: audioClipGameOver", Since(mark));
        // The saved best stays 1 because the run's score of 1 does not exceed it.
        Assert.Equal(1, Pref(Game.SAVE_LASTSCORE));
        Assert.Equal(1, Pref(Game.SAVE_STAGEBESTSCORE + "DoneFall"));
        Do("wait 0.5");
        Assert.Equal(0f, Ball.GetComponent<SpriteRenderer>().color.a, 2);
        Assert.Equal(-10f, Ball.transform.position.y, 1);
        Do("wait 0.4");
        Assert.Equal("GameOver", Scene);
    }

    [Fact]
    public void InARandomRunTheLastPointWinsAndLastIsShown()
    {
        PlayerPrefs.SetInt(Game.SAVE_LASTSCORE, 4);
        EnterRandom();
        Assert.Equal("Last: 4", TextOf("Last"));
        // With Last at 4 and the static nClearCount set to 2, the run ends in OneMoreChance with 4
        // + 2 = 6 saved as both last and best.
        Game.nClearCount = 2;
        Do("wait 1.5");
        Assert.Equal("OneMoreChance", Scene);
        Assert.Equal(6, Pref(Game.SAVE_LASTSCORE));
        Assert.Equal(6, Pref(Game.SAVE_BESTSCORE));
    }

    [Fact]
    public void SoundsAreSilentWhileOffAndTheGameOverCallbackWaitsThreeQuartersOfItsClip()
    {
        EnterStage("DoneFall");
        var sounds = Object.FindObjectOfType<SoundManager>();
        int mark = Mark();
        sounds.PlayDiaSound();
        Assert.Contains("sound: audioClipDia", Since(mark));
        PlayerPrefsX.SetBool("IsSoundOn", false);
        mark = Mark();
        bool called = false;
        sounds.PlayPointSound(3);
        sounds.PlayDiaSound();
        sounds.PlayGameOverSound(() => called = true);
        Assert.Empty(Since(mark));
        // The callback has not run by 0.85 s but has by 0.95 s, the window the test name ties to
        // three quarters of the game-over clip.
        Do("wait 0.85");
        Assert.False(called);
        Do("wait 0.1");
        Assert.True(called);
    }

    [Fact]
    public void TheLeaderboardButtonPrintsItsNotice()
    {
        EnterStage("DoneFall");
        Assert.Contains(Told("click ButtonLeaderboard"), l => l.StartsWith("log: OnClickedOpenLeaderboard : works only on mobile"));
    }

    [Fact]
    public void SetLastScoreSavesLastAndRaisesBestOnlyWhenHigher()
    {
        Launch();
        Util.SetLastScore(5);
        // A lower second score replaces Last but leaves Best at 5.
        Util.SetLastScore(3);
        Assert.Equal(3, Util.GetLastScore());
        Assert.Equal(5, Util.GetBestScore());
    }

    [Fact]
    public void ReloadLevelLoadsTheActiveSceneAgain()
    {
        Launch();
        int mark = Mark();
        Util.ReloadLevel();
        Engine.Frames(1);
        Assert.Equal(new[] { "scene: MainMenu" }, Since(mark).Where(l => l.StartsWith("scene")));
    }

    [Fact]
    public void ShuffleRandomAndColourHelpersStayInTheirBounds()
    {
        var list = Enumerable.Range(0, 20).ToList();
        list.Shuffle();
        Assert.Equal(Enumerable.Range(0, 20), list.OrderBy(i => i));
        Assert.NotEqual(Enumerable.Range(0, 20), list);
        for (int i = 0; i < 200; i++)
        {
            // Both integer helpers exclude the upper bound 5, so their values run from 2 to 4.
            Assert.InRange(Util.GetRandomNumber(2, 5), 2, 4);
            Assert.InRange(Util.RandomRange(2, 5), 2, 4);
            Assert.InRange(Util.RandomRange(0.5f, 0.6f), 0.5f, 0.6f);
            var hsb = HSBColor.FromColor(Util.GetRandomColor());
            Assert.InRange(hsb.s, 0.299f, 0.401f);
            Assert.InRange(hsb.b, 0.449f, 0.601f);
        }
        // The colour (0.8, 0.4, 0.2) has brightness 0.8, its largest channel, and saturation (0.8
        // − 0.2) / 0.8 = 0.75. ChangeHue sets only the hue, here to 0.5.
        var changed = HSBColor.FromColor(new Color(0.8f, 0.4f, 0.2f).ChangeHue(0.5f));
        Assert.Equal(0.5f, changed.h, 3);
        Assert.Equal(0.75f, changed.s, 3);
        Assert.Equal(0.8f, changed.b, 3);
    }
}
