/*
 * Tests the shared menu flow around the minigames, driven from Launch through Do steps and checked
 * through texts, scenes, saved prefs and the engine log. It covers the Logo to MainMenu start,
 * hearts spent on Play with timed refills, and runs of randomly drawn games. A run goes through
 * OneMoreChance, where wins pay diamonds and losses cost lives, and ends at GameOver when no life
 * is left. Stage select spends diamonds on unlocks, and further tests cover tips, sound and music,
 * the exit dialog and in-app purchases. Win and Lose call the static GoWin and GoLose and then
 * step two frames so the scene change happens before any assertion. Timer tests write
 * SAVE_LASTHEARTUSETIME relative to Now() to backdate the last heart use.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Game = MainMenuGameManager;

public class MenuTests : GameTest
{
    static AudioSource Music => MainMenuBGMControll.Instance.audioSource;

    /// <summary>
    /// Seconds between the current local time and 1970-01-01 in local time. Now() - 100 therefore
    /// means a heart was last used 100 seconds ago.
    /// </summary>
    static int Now() => (int)(DateTime.Now.ToLocalTime() - new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime()).TotalSeconds;

    /// <summary>A game ends its play as the games do.</summary>
    static void Win() { Game.GoWin(); Engine.Frames(2); }
    /// <summary>
    /// Same two-frame step as Win, so OneMoreChance or GameOver is loaded when control returns.
    /// </summary>
    static void Lose() { Game.GoLose(); Engine.Frames(2); }

    /// <summary>Play, then Go on the tip: the first game of a random run.</summary>
    static OneMoreChancePlayer[] Players() =>
        Find("Players3").transform.Cast<Transform>().Select(t => t.GetComponent<OneMoreChancePlayer>()).ToArray();

    /// <summary>
    /// Clicks Play, waits one second for the tip scene, then presses Go, which loads the first
    /// drawn game.
    /// </summary>
    static void StartRun() => Do("click BtnPlay", "wait 1", "click BtnGo");

    [Fact]
    public void LaunchGoesFromLogoToMainMenuWithTenHeartsAndMusic()
    {
        Launch();
        // Exactly two scene lines are logged, in this order, so nothing else is loaded on the way
        // to the menu.
        Assert.Equal(new[] { "scene: Logo", "scene: MainMenu" }, Engine.Log.FindAll(l => l.StartsWith("scene")));
        // With no saved prefs the menu starts at 10 hearts, 0 diamonds and a best score of 0.
        Assert.Equal("10", TextOf("HeartValue"));
        Assert.Equal("0", TextOf("DiaValue"));
        Assert.Equal("0", TextOf("BestScore"));
        Assert.True(Shown("SoundOn"));
        Assert.True(Music.isPlaying);
        Assert.Equal("bgm_mainmenu", Music.clip.name);
    }

    [Theory]
    [InlineData("HopIn")]
    [InlineData("JumpUp")]
    public void SoundOffHidesIconSavesItAndKeepsEveryScreenAndTheFirstGameSilent(string game)
    {
        Launch();
        Do("click BtnSound");
        Assert.False(Shown("SoundOn"));
        Assert.False(PlayerPrefsX.GetBool("IsSoundOn", true));
        Assert.False(Music.isPlaying);
        int mark = Mark();
        // The silent state has to survive every screen: tip, stage select and a played game. The
        // only sound line expected in that time is audio_knife, logged when Lose runs.
        Do("click BtnTip", "click BtnBack", "click BtnStageSelect", "click BtnBack");
        Draw(game);
        Do("key Space", "wait 0.5");
        Lose();
        Assert.Equal(new[] { "sound: audio_knife" }, Since(mark).Where(l => l.StartsWith("sound")));
        Assert.False(PlayerPrefsX.GetBool("IsSoundOn", true));
        Assert.False(Music.isPlaying);
    }

    [Fact]
    public void SoundOnShowsIconAndPlaysMenuMusic()
    {
        // With the flag saved as off, the menu music is not playing after launch.
        PlayerPrefsX.SetBool("IsSoundOn", false);
        Launch();
        Assert.False(Music.isPlaying);
        Do("click BtnSound");
        Assert.True(Shown("SoundOn"));
        Assert.True(PlayerPrefsX.GetBool("IsSoundOn"));
        Assert.Equal("bgm_mainmenu", Music.clip.name);
        Assert.True(Music.isPlaying);
    }

    [Fact]
    public void PlaySpendsAHeartShowsTheDrawnGamesTipAndGoLoadsIt()
    {
        Launch();
        Do("click BtnPlay");
        // Play spends a heart at once, 10 to 9, and saves it before the tip scene appears one
        // second later.
        Assert.Equal("9", TextOf("HeartValue"));
        Assert.True(Shown("HeartAni"));
        Assert.Equal(9, Pref(Game.SAVE_HEARTVALUE));
        Do("wait 1");
        Assert.Equal("GameTip2", Scene);
        // The one text named Tip_ plus a game name tells which game was drawn, and Substring(4)
        // removes the prefix so it can be compared with the scene Go loads.
        string tip = Engine.Texts().Single(t => t.name.StartsWith("Tip_")).name.Substring(4);
        Do("click BtnGo");
        Assert.Equal(tip, Scene);
        Assert.Equal("bgm_gameplay", Music.clip.name);
        // Go resets the last score to 0 and sets both current and maximum lives to 3.
        Assert.Equal(0, Pref(Game.SAVE_LASTSCORE));
        Assert.Equal(3, Pref(Game.SAVE_LIFECOUNT));
        Assert.Equal(3, Pref(Game.SAVE_MAXLIFE));
        // The loaded game's build index is no longer in listSceneNumbers, so it cannot be drawn
        // again within the run.
        Assert.DoesNotContain(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex, Game.listSceneNumbers);
    }

    [Fact]
    public void ASecondTapDuringTheHeartAnimationSpendsNothing()
    {
        Launch();
        // The second Play and the StageSelect click happen during the heart animation and are
        // ignored, so only one heart is spent and the scene stays MainMenu.
        Do("click BtnPlay", "click BtnPlay", "click BtnStageSelect");
        Assert.Equal(9, Pref(Game.SAVE_HEARTVALUE));
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void WinsRewardOneTwoDiamondsAndTheLastDrawGivesTenHeartsThenThePoolRefills()
    {
        Launch();
        StartRun();
        // The first win of a run pays 1 diamond, shows x1 and the success text, plays audio_clear
        // and shows all three players as winners.
        Win();
        Assert.Equal("OneMoreChance", Scene);
        Assert.Equal(1, Pref(Game.SAVE_DIA));
        Assert.True(Shown("SuccessText"));
        Assert.False(Shown("FailedText"));
        Assert.Equal("x1", TextOf("GetDiaValue"));
        Assert.Equal("audio_clear", Find("OneMoreChance").GetComponent<AudioSource>().clip.name);
        Assert.Equal(3, Players().Count(p => p.winAlive.activeSelf));
        // A touch at once does nothing; the screen only continues after the 1.2 second wait.
        Do("touch 540 960");
        Assert.Equal("OneMoreChance", Scene);
        Do("wait 1.2", "touch 540 960");
        Assert.Contains(Scene, new[] { "HopIn", "JumpUp" });
        // 19 hearts is the 9 left after Play plus 10 for reaching the last game in the pool, which
        // listSceneNumbers being empty confirms.
        Assert.Equal(19, Pref(Game.SAVE_HEARTVALUE));
        Assert.Empty(Game.listSceneNumbers);
        Win();
        // The second win pays 2 diamonds, so the total goes from 1 to 3 and the label reads x2.
        Assert.Equal(3, Pref(Game.SAVE_DIA));
        Assert.Equal("x2", TextOf("GetDiaValue"));
        Do("wait 1.2", "touch 540 960");
        Assert.Equal(10, Game.nClearCount);
        // Continuing after that win leaves nClearCount at 10 and puts one scene back into the
        // pool.
        Assert.Single(Game.listSceneNumbers);
    }

    [Fact]
    public void ALossTakesALifeSubmitsTheBestAndShowsTheNewDeath()
    {
        PlayerPrefs.SetInt(Game.SAVE_BESTSCORE, 7);
        Launch();
        StartRun();
        int mark = Mark();
        Lose();
        // A loss takes one of the 3 lives and sends the saved best score of 7 to the total
        // leaderboard.
        Assert.Equal(2, Pref(Game.SAVE_LIFECOUNT));
        Assert.Equal(7, GooglePlayManager.Instance.Scores["LEADERBOARD_ID_TOTAL"]);
        Assert.True(Shown("FailedText"));
        Assert.False(Shown("GetDiaFrame"));
        var players = Players();
        // With two lives left, the first two players show alive and the third shows the new death.
        // Its audio_death clip is set half a second later.
        Assert.True(players[0].loseAlive.activeSelf && players[1].loseAlive.activeSelf && players[2].deathNew.activeSelf);
        Assert.Contains("sound: audio_knife", Since(mark));
        Do("wait 0.5");
        Assert.Equal("audio_death", players[2].GetComponent<AudioSource>().clip.name);
        Do("wait 1", "touch 540 960");
        Assert.Contains(Scene, new[] { "HopIn", "JumpUp" });
    }

    [Fact]
    public void TheLastLifeLostLeadsToGameOverWithOlderDeaths()
    {
        Launch();
        StartRun();
        // Setting lives to 1 right before Lose makes this the last life, so the first player shows
        // the new death and the other two show older deaths.
        PlayerPrefs.SetInt(Game.SAVE_LIFECOUNT, 1);
        Lose();
        var players = Players();
        Assert.True(players[0].deathNew.activeSelf && players[1].deathOld.activeSelf && players[2].deathOld.activeSelf);
        Do("wait 1.2", "touch 540 960");
        Assert.Equal("GameOver", Scene);
    }

    [Fact]
    public void GameOverShowsScoresAndRetrySpendsAHeartForANewRun()
    {
        // The best score of 12 and the last score of 4 are what the GameOver screen displays.
        PlayerPrefs.SetInt(Game.SAVE_BESTSCORE, 12);
        Launch();
        StartRun();
        PlayerPrefs.SetInt(Game.SAVE_LASTSCORE, 4);
        PlayerPrefs.SetInt(Game.SAVE_LIFECOUNT, 1);
        Lose();
        Do("wait 1.2", "touch 540 960");
        Assert.Equal("4", TextOf("Score"));
        Assert.Equal("Your best score is 12", TextOf("BestScore"));
        // 9 hearts: one was spent by StartRun, and with hearts left the two-button layout with
        // Retry is shown.
        Assert.Equal("9", TextOf("HeartValue"));
        Assert.True(Shown("TwoButton"));
        Assert.False(Shown("OneButton"));
        Do("click BtnRetry");
        // Retry spends another heart, 9 to 8, then starts a new run with 3 lives and a last score
        // of 0.
        Assert.Equal("8", TextOf("HeartValue"));
        Assert.True(Shown("HeartAni"));
        Do("wait 1");
        Assert.Contains(Scene, new[] { "HopIn", "JumpUp" });
        Assert.Equal(3, Pref(Game.SAVE_LIFECOUNT));
        Assert.Equal(0, Pref(Game.SAVE_LASTSCORE));
    }

    [Fact]
    public void GameOverAtZeroHeartsOffersTheBuyButtonAndTimerAndLeadsToMenus()
    {
        // The only heart is spent on Play, so GameOver opens at 0 hearts with the single-button
        // layout.
        PlayerPrefs.SetInt(Game.SAVE_HEARTVALUE, 1);
        Launch();
        StartRun();
        PlayerPrefs.SetInt(Game.SAVE_LIFECOUNT, 1);
        Lose();
        Do("wait 1.2", "touch 540 960");
        Assert.True(Shown("OneButton"));
        Assert.False(Shown("TwoButton"));
        // The 3 minute refill has just started, so the timer reads 3:00, or 2:59 if a second has
        // passed.
        Assert.Matches("^(3:00|2:59)$", TextOf("HeartTime"));
        Assert.Contains("billing: purchase heart100", Told("click BtnHeartCharge"));
        Do("click BtnMainMenu");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void GameListFromGameOverOpensStageSelect()
    {
        Launch();
        StartRun();
        PlayerPrefs.SetInt(Game.SAVE_LIFECOUNT, 1);
        Lose();
        Do("wait 1.2", "touch 540 960", "click BtnGameList");
        Assert.Equal("StageSelect", Scene);
    }

    [Fact]
    public void OutOfHeartsTheReviewOfferComesOnceThenTheBuyOfferWhichStaysUnpaid()
    {
        // With 0 hearts and the last use just now, Play cannot start a game. It shows the review
        // offer first and the buy offer after No.
        PlayerPrefs.SetInt(Game.SAVE_HEARTVALUE, 0);
        PlayerPrefs.SetInt(Game.SAVE_LASTHEARTUSETIME, Now());
        Launch();
        Do("click BtnPlay");
        Assert.StartsWith("If you can write a review", TextOf("DialogText"));
        Do("click BtnNo", "click BtnPlay");
        Assert.Equal("0", TextOf("HeartValue"));
        Assert.Equal("Ticket is insufficient. Do you want to buy tickets?", TextOf("DialogText"));
        // Yes only asks for a purchase. With no payment accepted, hearts stay at 0 and the scene
        // stays MainMenu.
        Assert.Contains("billing: purchase heart100", Told("click BtnYes"));
        Assert.Equal(0, Pref(Game.SAVE_HEARTVALUE));
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void YesToTheReviewOfferGivesTenHeartsAndOpensTheStorePage()
    {
        PlayerPrefs.SetInt(Game.SAVE_HEARTVALUE, 0);
        PlayerPrefs.SetInt(Game.SAVE_LASTHEARTUSETIME, Now());
        Launch();
        int mark = Mark();
        // Accepting the review offer grants 10 hearts and logs the store page being opened.
        Do("click BtnPlay", "click BtnYes");
        Assert.Equal("10", TextOf("HeartValue"));
        Assert.Contains("url: market://details?id=com.belmeria.multigame", Since(mark));
    }

    [Fact]
    public void AtZeroHeartsTheMenuShowsTimeLeftAndRefillsFiveAfterThreeMinutes()
    {
        PlayerPrefs.SetInt(Game.SAVE_HEARTVALUE, 0);
        PlayerPrefs.SetInt(Game.SAVE_LASTHEARTUSETIME, Now() - 100);
        Launch();
        // Backdated 100 seconds, 80 seconds of the 180 second refill remain, which shows as 1:20,
        // or 1:19 if a second passes.
        Assert.Matches("^1:(20|19)$", TextOf("HeartTime"));
        Assert.Equal("0", TextOf("HeartValue"));
        // Backdating to 180 seconds completes the wait, so the next refresh adds 5 hearts and
        // hides the timer.
        PlayerPrefs.SetInt(Game.SAVE_LASTHEARTUSETIME, Now() - 180);
        Do("wait 0.5");
        Assert.Equal("5", TextOf("HeartValue"));
        Assert.False(Shown("HeartTime"));
    }

    [Fact]
    public void TheTipScreenAddsOneHeartAfterFiveMinutes()
    {
        PlayerPrefs.SetInt(Game.SAVE_HEARTVALUE, 0);
        PlayerPrefs.SetInt(Game.SAVE_LASTHEARTUSETIME, Now());
        Launch();
        // The tip screen uses a 300 second refill of one heart: 250 seconds gives nothing, and 300
        // seconds gives 1.
        PlayerPrefs.SetInt(Game.SAVE_LASTHEARTUSETIME, Now() - 250);
        Do("click BtnTip");
        Assert.Equal("0", TextOf("HeartValue"));
        PlayerPrefs.SetInt(Game.SAVE_LASTHEARTUSETIME, Now() - 300);
        Do("wait 0.5");
        Assert.Equal("1", TextOf("HeartValue"));
    }

    [Fact]
    public void EscapeAsksToExitOnceAndYesQuits()
    {
        Launch();
        Do("key Escape");
        Assert.Equal("Exit Game?", TextOf("DialogText"));
        // Escape while the dialog is open does not stack a second dialog, and No closes it.
        Do("key Escape", "click BtnNo");
        Assert.False(Shown("Dialog"));
        Do("key Escape", "click BtnYes");
        // Exactly one quit line is logged, and the engine records the quit request.
        Assert.Single(Engine.Log, "quit: the game quits");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void StageSelectShowsPricesLocksAndDiamondsAndGoesBack()
    {
        PlayerPrefs.SetInt(Game.SAVE_DIA, 20);
        Launch();
        Do("click BtnStageSelect");
        // Opening stage select turns on IsSelectedMode, which later sends games to stage-mode
        // screens.
        Assert.True(Game.IsSelectedMode);
        Assert.Equal("20", TextOf("DiaValue"));
        Assert.All(Engine.Texts().Where(t => t.name == "Price"), t => Assert.Equal("x30", t.text));
        Assert.True(Find("Stage_HopIn").transform.Find("Lock").gameObject.activeSelf);
        // Every stage costs 30, so 20 diamonds cannot unlock HopIn: the warning appears and the
        // balance stays at 20.
        Do("click Stage_HopIn");
        Assert.Equal("Short of diamond", TextOf("MessageText"));
        Assert.Equal(20, Pref(Game.SAVE_DIA));
        Do("click BtnOk");
        Assert.False(Shown("Message"));
        Assert.Contains("billing: purchase diamond100", Told("click BtnDiaCharge"));
        Do("click BtnBack");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void EnoughDiamondsUnlockAStageWhichThenLoadsWithoutAHeart()
    {
        PlayerPrefs.SetInt(Game.SAVE_DIA, 30);
        Launch();
        // Exactly 30 diamonds unlock JumpUp, leaving 0, hiding its lock and unlocking the JumpUp
        // achievement.
        Do("click BtnStageSelect", "click Stage_JumpUp");
        Assert.True(Game.IsOpenedStage("JumpUp"));
        Assert.Equal("0", TextOf("DiaValue"));
        Assert.Equal(0, Pref(Game.SAVE_DIA));
        Assert.False(Find("Stage_JumpUp").transform.Find("Lock").gameObject.activeSelf);
        Assert.Contains("YOUR_ACHIEVEMENT_ID_JUMPUP", GooglePlayManager.Instance.Achievements);
        // An unlocked stage loads on the next click without spending a heart, so hearts stay at
        // 10.
        Do("click Stage_JumpUp");
        Assert.Equal("JumpUp", Scene);
        Assert.Equal(10, Pref(Game.SAVE_HEARTVALUE));
        Assert.Equal("bgm_gameplay", Music.clip.name);
    }

    [Fact]
    public void TheAchievementsButtonShowsWhatIsUnlocked()
    {
        PlayerPrefs.SetInt(Game.SAVE_DIA, 30);
        Launch();
        Do("click BtnStageSelect", "click Stage_HopIn", "click BtnBack");
        Assert.Contains("play: achievements: YOUR_ACHIEVEMENT_ID_HOPIN", Told("click BtnArchive"));
    }

    [Fact]
    public void TipScreenShowsOneTipAtATime()
    {
        Launch();
        Do("click BtnTip");
        Assert.Equal("10", TextOf("HeartValue"));
        Do("click TipButton_JumpUp");
        Assert.Equal(new[] { "Tip_JumpUp" }, Engine.Texts().Where(t => t.name.StartsWith("Tip_")).Select(t => t.name));
        Do("click TipButton_DoneFall");
        Assert.Equal(new[] { "Tip_DoneFall" }, Engine.Texts().Where(t => t.name.StartsWith("Tip_")).Select(t => t.name));
        Do("click BtnCloseTip");
        Assert.DoesNotContain(Engine.Texts(), t => t.name.StartsWith("Tip_"));
        Do("click BtnBack");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void ALossInStageModeSubmitsTheStageBestAndRetryReloadsItFree()
    {
        EnterStage("HopIn");
        PlayerPrefs.SetInt(Game.SAVE_STAGEBESTSCORE + "HopIn", 6);
        // In stage mode a loss goes straight to GameOver with no OneMoreChance screen, and the
        // per-stage best of 6 is submitted.
        Lose();
        Assert.Equal("GameOver", Scene);
        Assert.Equal(6, GooglePlayManager.Instance.Scores["LEADERBOARD_ID_HOPIN"]);
        Assert.Equal("Your best score is 6", TextOf("BestScore"));
        // Stage mode hides the heart frame and uses its own two-button layout. Retry reloads HopIn
        // for free with gameplay music playing.
        Assert.False(Shown("HeartFrame"));
        Assert.True(Shown("TwoButton_SelectMode"));
        Do("click BtnRetry");
        Assert.Equal("HopIn", Scene);
        Assert.Equal(10, Pref(Game.SAVE_HEARTVALUE));
        Assert.Equal("bgm_gameplay", Music.clip.name);
        Assert.True(Music.isPlaying);
        Lose();
        Do("click BtnGameList");
        Assert.Equal("StageSelect", Scene);
    }

    [Fact]
    public void TheBestScoreOnlyRisesAndIsKeptPerStageInStageMode()
    {
        Launch();
        // The setter only keeps a higher value, so 3 after 5 leaves 5.
        Game.BestScore = 5;
        Game.BestScore = 3;
        Assert.Equal(5, Game.BestScore);
        PlayerPrefsX.SetBool("IsOpenedStage_JumpUp", true);
        Do("click BtnStageSelect", "click Stage_JumpUp");
        // Once a stage is entered, BestScore reads and writes the per-stage key, which starts at
        // 0. Writing 2 leaves the total best at 5.
        Assert.Equal(0, Game.BestScore);
        Game.BestScore = 2;
        Assert.Equal(2, Pref(Game.SAVE_STAGEBESTSCORE + "JumpUp"));
        Assert.Equal(5, Pref(Game.SAVE_BESTSCORE));
    }

    [Fact]
    public void UnpaidPurchasesChangeNothingAndPaidOnesAreConsumedForAHundredShownAfterOtherScreens()
    {
        Launch();
        // Without an accepted payment, both purchase buttons leave hearts and diamonds unchanged,
        // even after visiting other screens first.
        Do("click BtnStageSelect", "click BtnBack", "click BtnCharge", "click BtnDiaCharge");
        Assert.Equal("10", TextOf("HeartValue"));
        Assert.Equal("0", TextOf("DiaValue"));
        AndroidInAppPurchaseManager.Instance.AcceptNextPayment(MainMenuPurchase.COINS_ITEM_HEART);
        AndroidInAppPurchaseManager.Instance.AcceptNextPayment(MainMenuPurchase.COINS_ITEM_DIA);
        Do("click BtnCharge", "click BtnDiaCharge");
        // Each accepted purchase adds 100, giving 110 hearts and 100 diamonds. The empty inventory
        // shows both products were consumed.
        Assert.Equal("110", TextOf("HeartValue"));
        Assert.Equal("100", TextOf("DiaValue"));
        Assert.Empty(AndroidInAppPurchaseManager.Instance.Inventory.Purchases);
    }

    [Fact]
    public void AProductStillOwnedIsConsumedWhenTheStoreLoads()
    {
        var store = AndroidInAppPurchaseManager.Instance;
        // The product is bought before launch, so it is still owned when the store loads. The load
        // consumes it, and 100 diamonds appear after a frame.
        store.AcceptNextPayment(MainMenuPurchase.COINS_ITEM_DIA);
        store.Purchase(MainMenuPurchase.COINS_ITEM_DIA);
        Launch();
        Do("wait 0.1");
        Assert.Equal(100, Pref(Game.SAVE_DIA));
        Assert.Equal("100", TextOf("DiaValue"));
    }

    [Fact]
    public void MusicDataAndPurchaseObjectsAreMadeOnceAndKept()
    {
        Launch();
        var kept = new Component[] { MainMenuBGMControll.Instance, MainMenuJsonManager.Instance, MainMenuPurchase.Instance, AutoXmlParser.Instance };
        Do("click BtnTip", "click BtnBack");
        // Leaving and returning to the menu keeps the same four instances. The Unity bool check
        // confirms none of them was destroyed.
        Assert.Equal(kept, new Component[] { MainMenuBGMControll.Instance, MainMenuJsonManager.Instance, MainMenuPurchase.Instance, AutoXmlParser.Instance });
        Assert.All(kept, c => Assert.True(c));
        MainMenuBGMControll.Play_BGM_Result();
        Assert.Equal("bgm_result", Music.clip.name);
        Do("click BtnSound");
        // With sound turned off, asking for gameplay music leaves the player stopped.
        MainMenuBGMControll.Play_BGM_GamePlay();
        Assert.False(Music.isPlaying);
    }

    [Fact]
    public void LocaleTextsAreTheEnglishMessages()
    {
        // No Launch is called, so these lookups are expected to work before any scene is loaded.
        Assert.Equal("Heart is insufficient. Do you want to buy heart?", Game.getLocaleText(Game.LanguageText.NOTENOUGH_HEART));
        Assert.Equal("Ticket is insufficient. Do you want to buy tickets?", Game.getLocaleText(Game.LanguageText.NOTENOUGH_DIA));
        Assert.Equal("If you can write a review, you will receive 10 warning letter.", Game.getLocaleText(Game.LanguageText.NOTENOUGH_HEART_REVIEW));
    }
}
