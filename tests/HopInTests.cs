/*
 * Plays HopIn through GameTest's scripted steps: "contact A B" touches two objects, "click"
 * presses a named button, and key, touch and wait drive input and time. EnterRun starts it inside
 * a run, where the score counts down from the 5 points still needed and the last point sends the
 * player to OneMoreChance. EnterStage starts it from stage select, where the score counts up from
 * 0 and there is no Last label. Pref reads scores back under the MainMenuGameManager keys aliased
 * as Game, and acorns and the chosen character under their own keys.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using HopIn;
using Game = MainMenuGameManager;

public class HopInTests : GameTest
{
    static GameObject Player => Find("Player");
    static Transform Circle1 => Find("Circle1").transform;

    /// <summary>
    /// Touching the lower then the upper part of a circle counts as one crossing. The scoring test
    /// below shows the reverse order scores too.
    /// </summary>
    static void Cross(int circle) => Do($"contact Player Circle{circle}/UnderCircle", $"contact Player Circle{circle}/AboveCircle");

    [Fact]
    public void StartPutsThePlayerDeltaLeftOfTheCameraAndCountsDown()
    {
        PlayerPrefs.SetInt(Game.SAVE_BESTSCORE, 9);
        EnterRun("HopIn");
        // Delta is the gap of 3 by which the player starts left of the camera.
        Assert.Equal(3f, GameManager.instance.Delta, 3);
        Assert.Equal(Find("Main Camera").transform.position.x - 3f, Player.transform.position.x, 3);
        Assert.True(Shown("TapToJump"));
        Assert.Equal("5", TextOf("Score"));
        Assert.Equal("Best: 9", TextOf("BestScoreGame"));
        Assert.Equal("Last: 0", TextOf("LastScoreGame"));
    }

    [Fact]
    public void StageModeShowsTheScoreAndTheStageBestWithoutLast()
    {
        PlayerPrefs.SetInt(Game.SAVE_STAGEBESTSCORE + "HopIn", 4);
        EnterStage("HopIn");
        Assert.Equal("0", TextOf("Score"));
        Assert.Equal("Best: 4", TextOf("BestScoreGame"));
        Assert.False(Shown("LastScoreGame"));
    }

    [Fact]
    public void AHopSetsTheVelocityTiltsPlaysAndHidesTapToJump()
    {
        EnterRun("HopIn");
        int mark = Mark();
        Do("key Space");
        var body = Player.GetComponent<Rigidbody2D>();
        Assert.Equal(1.5f, body.velocity.x, 3);
        Assert.InRange(body.velocity.y, 3.5f, 4f);
        Assert.Contains("sound: soundHop", Since(mark));
        Assert.False(Shown("TapToJump"));
        Do("wait 0.5");
        // Half a second after the hop the player has tilted clockwise by 25 to 40 degrees.
        Assert.InRange(Player.transform.eulerAngles.z, 320f, 335f);
        mark = Mark();
        Do("touch 540 900", "key D");
        // A screen touch and key D each hop once, giving two hop sounds.
        Assert.Equal(2, Since(mark).Count(l => l == "sound: soundHop"));
    }

    [Fact]
    public void CrossingACircleScoresOnceAndHidesAndRecoloursIt()
    {
        EnterRun("HopIn");
        int mark = Mark();
        Do("contact Player Circle1/UnderCircle", "contact Player Circle1/UnderCircle");
        // Touching the lower part twice scores nothing. The upper part then completes the
        // crossing, and the score drops to 4.
        Assert.Equal("5", TextOf("Score"));
        Do("contact Player Circle1/AboveCircle");
        Assert.Equal("4", TextOf("Score"));
        Assert.Contains("sound: soundInCircle", Since(mark));
        Assert.False(Circle1.Find("AboveCircle").gameObject.activeSelf);
        Assert.Equal((Color)GameManager.instance.generalColor, Circle1.GetComponent<SpriteRenderer>().color);
        Do("contact Player Circle2/AboveCircle", "contact Player Circle2/UnderCircle");
        Assert.Equal("3", TextOf("Score"));
    }

    [Fact]
    public void AfterTheCirclesLowerPartInputWaitsForTheNextCrossing()
    {
        EnterRun("HopIn");
        var told = Told("contact Player Circle1/\u0421irclePartDown", "key Space");
        Assert.Contains("sound: soundBounce", told);
        // After the lower part the player bounces and the next key brings no hop. A full crossing
        // of Circle2 lets hops through again.
        Assert.DoesNotContain("sound: soundHop", told);
        Cross(2);
        Assert.Contains("sound: soundHop", Told("key Space"));
    }

    [Fact]
    public void AnAcornIsHiddenScoresAndIsSaved()
    {
        EnterRun("HopIn");
        Do("contact Player Acorn1");
        Assert.False(Shown("Acorn1"));
        Assert.Equal("4", TextOf("Score"));
        // The acorn counts as a point and also raises the saved acorn count from 0 to 1.
        Assert.Equal(1, Pref("acorns"));
    }

    [Fact]
    public void TheLoopTriggerMovesTheItemsAheadAndShowsUsedOnesAgain()
    {
        EnterRun("HopIn");
        Do("contact Player Acorn1");
        Cross(1);
        Do("contact Player LoopColliderItems");
        // The loop trigger shifts the items 12 units ahead and shows the used acorn and circle
        // again, with the circle back in white.
        Assert.Equal(12f, Find("LoopItems").transform.position.x, 3);
        Assert.True(Shown("Acorn1"));
        Assert.True(Circle1.Find("AboveCircle").gameObject.activeSelf);
        Assert.Equal(Color.white, Circle1.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void TheCameraEdgeEndsTheGameAndASecondLaterTheLoseRoute()
    {
        EnterRun("HopIn");
        Do("contact Player Acorn1");
        int mark = Mark();
        Do("contact Player CameraEdge");
        Assert.True(GameManager.instance.IsGameOver);
        Assert.True(Find("HurtsEff").GetComponent<SpriteRenderer>().enabled);
        Assert.True(Find("HurtsEff").GetComponent<Animator>().GetBool("IsHurt"));
        Assert.False(Player.GetComponent<SpriteRenderer>().enabled);
        Assert.Contains("sound: soundGameOver", Since(mark));
        Assert.True(Shown("PanelEnd"));
        Assert.False(Shown("PanelGamePlay"));
        // Of five sampled camera heights, at least one is off 0, which is the shake after game
        // over.
        var heights = Sample(5, () => Find("Main Camera").transform.position.y);
        Assert.Contains(heights, y => y != 0f);
        Do("wait 1");
        Assert.Equal("OneMoreChance", Scene);
        // One acorn was taken, so the run's saved score is 1 of the 5 points.
        Assert.Equal(1, Pref(Game.SAVE_LASTSCORE));
        Assert.Equal(1, Pref(Game.SAVE_BESTSCORE));
    }

    [Fact]
    public void AColliderNamedLineEndsTheGame()
    {
        EnterRun("HopIn");
        Do("contact Player BottomLine");
        Assert.True(GameManager.instance.IsGameOver);
    }

    [Fact]
    public void TheLastPointOfARunWins()
    {
        EnterRun("HopIn");
        Do("contact Player Acorn1", "contact Player Acorn2");
        Cross(1);
        Cross(2);
        Do("contact Player LoopColliderItems", "contact Player Acorn1");
        Assert.Equal("OneMoreChance", Scene);
        Assert.True(Shown("SuccessText"));
        Assert.Equal(5, Pref(Game.SAVE_LASTSCORE));
    }

    [Fact]
    public void AcornsUnlockCharactersAtGameOverWhichCanThenBeChosen()
    {
        PlayerPrefs.SetInt("acorns", 250);
        EnterRun("HopIn");
        Do("contact Player CameraEdge");
        // Going from 250 to 50 acorns at this game over, with a new character shown, puts the
        // unlock at 200 acorns.
        Assert.Equal(50, Pref("acorns"));
        Assert.True(Shown("BtnNewCharacter"));
        Assert.Equal("MovedEye", Find("ImgNewCharacter").GetComponent<Image>().sprite.name);
        Do("click BtnCharacters");
        Assert.Equal("Fox", Find("CharFox").GetComponent<Image>().sprite.name);
        Assert.False(Find("CharFox").transform.Find("ImgLock").gameObject.activeSelf);
        Assert.True(Find("CharHedgehog").transform.Find("ImgLock").gameObject.activeSelf);
        // A locked character's button changes nothing and the panel stays open. An unlocked one is
        // saved and put on the player, and the view returns to PanelEnd.
        Do("click CharHedgehog");
        Assert.True(Shown("PanelCharacters"));
        Do("click CharFox");
        Assert.Equal("Fox", PlayerPrefs.GetString("SelectedCharacter"));
        Assert.Equal("Fox", Player.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Shown("PanelEnd"));
    }

    [Fact]
    public void TheMovedEyeCentresOnACrossingHidesAtGameOverReturnsOnRestartAndLeavesNoHandlerOnceAnotherIsChosen()
    {
        PlayerPrefs.SetString("SelectedCharacter", "MovedEye");
        PlayerPrefs.SetInt("acorns", 250);
        EnterStage("HopIn");
        var eye = Player.transform.Find("Eye");
        Assert.True(eye.gameObject.activeSelf);
        Assert.Equal("MovedEye", Player.GetComponent<SpriteRenderer>().sprite.name);
        Cross(1);
        // A crossing centres the eye, and a hop then moves it to (0.1, 0.1).
        Assert.Equal(Vector3.zero, eye.localPosition);
        Do("key Space");
        Assert.Equal(new Vector3(0.1f, 0.1f, 0), eye.localPosition);
        Do("contact Player CameraEdge");
        Assert.False(eye.gameObject.activeSelf);
        Do("click BtnPlay");
        Assert.True(eye.gameObject.activeSelf);
        // After Fox is chosen and the game restarted, a later restart must leave the eye hidden,
        // so no MovedEye handler from before still acts.
        Do("contact Player CameraEdge", "click BtnCharacters", "click CharFox", "wait 1.1", "click BtnRetry");
        Do("contact Player CameraEdge", "click BtnPlay");
        Assert.False(Player.transform.Find("Eye").gameObject.activeSelf);
    }

    [Fact]
    public void RestartPutsTheScorePlayerAndItemsBack()
    {
        EnterRun("HopIn");
        Do("contact Player Acorn1", "contact Player LoopColliderItems", "key Space", "wait 0.3", "contact Player CameraEdge", "click BtnPlay");
        Assert.True(Shown("PanelGamePlay"));
        Assert.True(Shown("TapToJump"));
        Assert.Equal("5", TextOf("Score"));
        Assert.False(GameManager.instance.IsGameOver);
        // Restart puts LoopItems back at 0 but keeps the camera where it had moved to. The player
        // goes 3 left of the camera and Background1 level with it.
        Assert.Equal(0f, Find("LoopItems").transform.position.x, 3);
        float cameraX = Find("Main Camera").transform.position.x;
        Assert.True(cameraX > 0.1f);
        Assert.Equal(cameraX - 3f, Player.transform.position.x, 3);
        Assert.Equal(cameraX, Find("Background1").transform.position.x, 3);
        Assert.True(Player.GetComponent<SpriteRenderer>().enabled);
        Assert.True(Player.GetComponent<CircleCollider2D>().enabled);
    }

    [Fact]
    public void NoVideoOfferWithoutAnAdAndALoadedAdsRewardAddsTheOfferedAcorns()
    {
        EnterRun("HopIn");
        // A fixed seed makes the random draws repeat from run to run.
        UnityEngine.Random.InitState(3);
        for (int i = 0; i < 6; i++)
        {
            Do("contact Player CameraEdge");
            // Without a loaded ad, six game overs never show the video button.
            Assert.False(Shown("BtnVideoAd"));
            Do("click BtnPlay");
        }
        AdsManager.Instance.LoadAd();
        for (int i = 0; i < 20; i++)
        {
            Do("contact Player CameraEdge");
            if (Shown("BtnVideoAd")) break;
            Do("click BtnPlay");
        }
        int offered = HopIn.MenuManager.Instance.AccornsToAdd;
        Assert.Contains(offered, new[] { 20, 30, 50 });
        Do("click BtnVideoAd");
        // Acorns start at 0 here, so the reward leaves exactly the offered 20, 30 or 50.
        Assert.Equal(offered, Pref("acorns"));
        Assert.True(Shown("AddedAcorns"));
        Assert.False(Shown("BtnVideoAd"));
    }

    [Fact]
    public void FavoriteOpensItsPageAndSoundSwitchesTheHopSoundAndIcon()
    {
        EnterRun("HopIn");
        Assert.Equal("IconSoundOn", Find("BtnSound").GetComponent<Image>().sprite.name);
        Do("click BtnSound");
        Assert.Equal("IconSoundOff", Find("BtnSound").GetComponent<Image>().sprite.name);
        // With sound off a hop plays nothing, and the button's icon follows the setting.
        Assert.DoesNotContain("sound: soundHop", Told("key Space"));
        Do("click BtnSound");
        Assert.Equal("IconSoundOn", Find("BtnSound").GetComponent<Image>().sprite.name);
        Assert.Contains("sound: soundHop", Told("key Space"));
        Do("contact Player CameraEdge");
        // The favourite link goes out through Application.OpenURL, so it is read back as a url
        // line.
        Assert.Contains("url: https://studio.example/favorite", Told("click BtnFavorite"));
    }
}
