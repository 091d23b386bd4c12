/*
 * Drives the JumpUp minigame through the shared test harness and checks what it does. Each test
 * enters JumpUp either inside a run (EnterRun) or as a single stage (EnterStage). It then sends
 * keys, touches, trigger contacts, clicks and waits through Do, and checks positions, velocities,
 * UI texts, saved prefs and logged sounds. The static helpers look up the game manager singleton,
 * the player, the camera and the active pooled blocks. Several tests set Manager.Height or move
 * the player before firing the ObstaclesCollide trigger, which picks the kind of block that gets
 * spawned.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using JumpUp;
using Game = MainMenuGameManager;

public class JumpUpTests : GameTest
{
    /// <summary>
    /// These properties search the scene each time they are read, so each one sees the objects as
    /// they stand after the latest Do step.
    /// </summary>
    static JumpUp.GameManager Manager => JumpUp.GameManager.Instance;
    static GameObject Player => Find("Player");
    static Transform Camera => Find("Main Camera").transform;
    /// <summary>
    /// Only children of Pool whose own activeSelf is true are counted, so the array length is the
    /// number of blocks in play and inactive pooled blocks are ignored.
    /// </summary>
    static Transform[] ActiveBlocks => Find("Pool").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToArray();

    [Fact]
    public void StartPlacesThePlayerAndOneBlockAndShowsTheCountdown()
    {
        // Sets a last score of 3 and 40 coins before the scene loads. The assertions below expect
        // the coin label to read 40 while Last and Best still show 0.
        PlayerPrefs.SetInt(Game.SAVE_LASTSCORE, 3);
        PlayerPrefs.SetInt("CoinsAmount", 40);
        EnterRun("JumpUp");
        // DeltaInit of 2 matches the player starting 2 units below the camera, as the next
        // assertion checks.
        Assert.Equal(2f, Manager.DeltaInit, 3);
        Assert.Equal(Camera.position.y - 2f, Player.transform.position.y, 1);
        var block = Assert.Single(ActiveBlocks);
        Assert.StartsWith("BlockLight", block.name);
        // The first block sits 6 above the camera, so with the player 2 below the camera it is 8
        // above the player.
        Assert.Equal(Camera.position.y + 6f, block.position.y, 3);
        Assert.Equal(4f, Find("Clouds").transform.position.y - Player.transform.position.y, 1);
        // In a run the score is a countdown from 5, and each coin lowers it by one, as the coin
        // test shows going to 4.
        Assert.Equal("5", TextOf("TextScore"));
        Assert.Equal("Last: 0", TextOf("TextLast"));
        Assert.Equal("Best: 0", TextOf("TextBest"));
        Assert.Equal("40", TextOf("TextCoins"));
    }

    [Fact]
    public void StageModeShowsTheScoreWithoutLast()
    {
        // In stage mode the score starts at 0 and the Last label is hidden.
        EnterStage("JumpUp");
        Assert.Equal("0", TextOf("TextScore"));
        Assert.False(Shown("TextLast"));
    }

    [Fact]
    public void KeysAndTouchesJumpLeftOrRightAndTheCameraFollowsFromTheSecond()
    {
        EnterStage("JumpUp");
        var body = Player.GetComponent<Rigidbody2D>();
        // Later checks call Since(mark), so they only look at lines logged after this point.
        int mark = Mark();
        Do("key A");
        // A left jump sets x velocity to exactly -1.9, and the y velocity is only checked to lie
        // between 3.1 and 3.3.
        Assert.Equal(-1.9f, body.velocity.x, 3);
        Assert.InRange(body.velocity.y, 3.1f, 3.3f);
        Assert.Contains("sound: soundJump", Since(mark));
        Assert.Contains("particles: ParticleSystem play", Since(mark));
        // After the first jump the camera has not moved and Height is still 0. The second jump is
        // what raises Height to 1 and makes the camera start to follow.
        Do("wait 0.2");
        Assert.Equal(0f, Camera.position.y, 3);
        Assert.Equal(0, Manager.Height);
        Do("key RightArrow");
        Assert.Equal(1, Manager.Height);
        Assert.Equal(1.9f, body.velocity.x, 3);
        Do("wait 0.3");
        Assert.True(Camera.position.y > 0.1f);
        // A touch at x 200 jumps left and a touch at x 900 jumps right, matching the left and
        // right keys.
        Do("touch 200 800");
        Assert.Equal(-1.9f, body.velocity.x, 3);
        Do("touch 900 800");
        Assert.Equal(1.9f, body.velocity.x, 3);
        // Five inputs have been sent at this point, but TapCount is expected to be 4, so one of
        // them is not counted.
        Do("touch 200 1700");
        Assert.Equal(4, PlayerManager.Instance.TapCount);
    }

    [Fact]
    public void ACoinScoresHidesAndComesBackHigherUpOrOnRestart()
    {
        EnterRun("JumpUp");
        int mark = Mark();
        // In a run, taking a coin lowers the countdown from 5 to 4, plays soundCoin and hides the
        // coin by turning off its collider and setting its alpha to 0.
        Do("contact Player Coin1");
        Assert.Equal("4", TextOf("TextScore"));
        Assert.Contains("sound: soundCoin", Since(mark));
        var coin = Find("Coin1");
        Assert.False(coin.GetComponent<CircleCollider2D>().enabled);
        Assert.Equal(0f, coin.GetComponent<SpriteRenderer>().color.a);
        // Lifting the player to y 12 makes the hidden coin come back into play one wait later,
        // with its collider enabled again.
        Player.transform.position = new Vector3(0, 12f, 0);
        Do("wait 0.1");
        Assert.True(coin.GetComponent<CircleCollider2D>().enabled);
        // The coin is taken again and the run is restarted through the character menu and Play.
        // Restarting enables its collider again without any height change.
        Do("contact Player Coin1", "click BtnCharacter", "click BtnCloseMenuCharacters", "click BtnPlay");
        Assert.True(coin.GetComponent<CircleCollider2D>().enabled);
    }

    [Fact]
    public void TheLastCoinOfARunWins()
    {
        EnterRun("JumpUp");
        // With nClearCount at 1, a single coin is enough to win: the scene goes to OneMoreChance
        // and both the last and best score become 1.
        Game.nClearCount = 1;
        Do("contact Player Coin1");
        Assert.Equal("OneMoreChance", Scene);
        Assert.Equal(1, Pref(Game.SAVE_LASTSCORE));
        Assert.Equal(1, Pref(Game.SAVE_BESTSCORE));
    }

    [Fact]
    public void TheCloudLineMovesTheLowestCloudAboveTheHighest()
    {
        EnterStage("JumpUp");
        float line = Find("CloudCollide").transform.position.y;
        Do("contact Player CloudCollide");
        // The expected height reads as the lowest cloud at 2, plus 8 up to the highest, plus one
        // more step of 4, which gives 14.
        Assert.Equal(2f + 8f + 4f, Find("Cloud1").transform.position.y, 2);
        // Each time the cloud trigger fires, the trigger line itself moves up by 3.
        Assert.Equal(line + 3f, Find("CloudCollide").transform.position.y, 2);
    }

    [Fact]
    public void TheObstacleLineAddsBlocksByHeightUpToThree()
    {
        EnterStage("JumpUp");
        float line = Find("ObstaclesCollide").transform.position.y;
        Do("contact Player ObstaclesCollide");
        // The obstacle trigger moves up by 4 and adds one block, so there are 2 active blocks
        // after the first contact.
        Assert.Equal(line + 4f, Find("ObstaclesCollide").transform.position.y, 2);
        Assert.Equal(2, ActiveBlocks.Length);
        // Height 7 is enough for the next spawned block to be a BlockMiddle.
        Manager.Height = 7;
        Do("contact Player ObstaclesCollide");
        Assert.Contains(ActiveBlocks, b => b.name.StartsWith("BlockMiddle"));
        Do("contact Player ObstaclesCollide");
        // After the third contact the count is 3, one original block plus two spawned.
        Assert.Equal(3, ActiveBlocks.Length);
    }

    [Fact]
    public void HighUpTheBlocksAreHard()
    {
        EnterStage("JumpUp");
        // Height 71 together with a player height of 5 is the setup expected to produce a
        // BlockHard on the next trigger.
        Manager.Height = 71;
        Player.transform.position = new Vector3(0, 5f, 0);
        Do("contact Player ObstaclesCollide");
        Assert.Contains(ActiveBlocks, b => b.name.StartsWith("BlockHard"));
    }

    [Theory]
    [InlineData("GameDownFieldLimit")]
    [InlineData("EnemyX")]
    public void AnEnemyOrTheBottomEndsTheGameAndASecondLaterTheLoseRoute(string what)
    {
        // Touching either the bottom limit or an EnemyX ends the game in the same way, which is
        // why this is a single theory.
        EnterRun("JumpUp");
        int mark = Mark();
        Do("contact Player " + what);
        Assert.True(Manager.IsGameOver);
        // On death the collider is turned off and the body is unconstrained and sent upward faster
        // than 3.5, so the player falls through everything.
        Assert.False(Player.GetComponent<CircleCollider2D>().enabled);
        var body = Player.GetComponent<Rigidbody2D>();
        Assert.Equal(RigidbodyConstraints2D.None, body.constraints);
        Assert.True(body.velocity.y > 3.5f);
        Assert.Contains("sound: soundGameOver", Since(mark));
        // The lose route runs one second later: the scene becomes OneMoreChance and the life count
        // drops from 3 to 2.
        Do("wait 1");
        Assert.Equal("OneMoreChance", Scene);
        Assert.Equal(2, Pref(Game.SAVE_LIFECOUNT));
    }

    [Fact]
    public void PauseStopsTimeAndJumpsUntilPlayedAgain()
    {
        EnterStage("JumpUp");
        Do("click BtnPause");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("IconPlay", Find("BtnPause").GetComponent<Image>().sprite.name);
        int mark = Mark();
        // While timeScale is 0 the jump key is ignored, so no jump sound is logged.
        Do("key A");
        Assert.DoesNotContain("sound: soundJump", Since(mark));
        // The mark still dates from before the paused key, so the Contains check below is
        // satisfied only by the key sent after resuming.
        Do("click BtnPause", "key A");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("IconPause", Find("BtnPause").GetComponent<Image>().sprite.name);
        Assert.Contains("sound: soundJump", Since(mark));
    }

    [Fact]
    public void TheSoundButtonSwitchesTheFlagVolumesAndIcon()
    {
        EnterStage("JumpUp");
        Do("click BtnCharacter", "click BtnCloseMenuCharacters");
        Assert.Equal("IconSoundOn", Find("BtnSound").GetComponent<Image>().sprite.name);
        // Turning sound off saves a false IsSoundOn flag, zeroes the player and camera
        // AudioSources and swaps the icon. Turning it back on restores the camera volume to 1.
        Do("click BtnSound");
        Assert.False(PlayerPrefsX.GetBool("IsSoundOn"));
        Assert.Equal(0f, Player.GetComponent<AudioSource>().volume);
        Assert.Equal(0f, Camera.GetComponent<AudioSource>().volume);
        Assert.Equal("IconSoundOff", Find("BtnSound").GetComponent<Image>().sprite.name);
        Do("click BtnSound");
        Assert.True(PlayerPrefsX.GetBool("IsSoundOn"));
        Assert.Equal(1f, Camera.GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void CharactersUnlockByCoinsAndTheSelectedOneIsOnThePlayer()
    {
        // With 100 coins the panda shows its colored sprite, while the fox stays white with its
        // button disabled, so the fox costs more than 100.
        PlayerPrefs.SetInt("CoinsAmount", 100);
        EnterStage("JumpUp");
        Do("click BtnCharacter");
        Assert.Equal("Panda_InColor", Find("BtnPanda/Panda").GetComponent<Image>().sprite.name);
        Assert.Equal("Fox_White", Find("BtnFox/Fox").GetComponent<Image>().sprite.name);
        Assert.False(Find("BtnFox").GetComponent<Button>().enabled);
        Do("click BtnPanda");
        Assert.Equal("Panda", PlayerPrefs.GetString("CharacterSelect"));
        Assert.Equal("Panda", TextOf("TextCharacterName"));
        // The selected button is tinted with selectedColor and every other button stays white.
        Assert.Equal(JumpUp.MenuManager.Instance.selectedColor, Find("BtnPanda").GetComponent<Image>().color);
        Assert.Equal(Color.white, Find("BtnMonkey").GetComponent<Image>().color);
        Do("click BtnCloseMenuCharacters", "click BtnPlay");
        // After Play, both the player sprite and the tail particle material follow the saved
        // CharacterSelect.
        Assert.Equal("Panda", Player.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("PandaTail", Find("Player/ParticleSystem").GetComponent<ParticleSystemRenderer>().material.name);
    }

    [Fact]
    public void TheDefaultCharacterIsOnThePlayerAtStart()
    {
        EnterStage("JumpUp");
        // With no saved selection, Monkey is written as the choice and its tail material is used.
        Assert.Equal("Monkey", PlayerPrefs.GetString("CharacterSelect"));
        Assert.Equal("MonkeyTail", Find("Player/ParticleSystem").GetComponent<ParticleSystemRenderer>().material.name);
    }

    [Fact]
    public void MoveXTurnsOnlyAtACloudOnItsHeadingSide()
    {
        EnterStage("JumpUp");
        var enemy = ActiveBlocks[0].Find("EnemyX");
        // An EnemyX that touches Cloud1 turns to the right, and one that touches Cloud2 turns to
        // the left. Each turn is checked by the x position moving that way over half a second.
        Do("contact " + ActiveBlocks[0].name + "/EnemyX Cloud1");
        Assert.Equal(MoveX.Direction.ToRight, enemy.GetComponent<MoveX>().objDirection);
        float x = enemy.position.x;
        Do("wait 0.5");
        Assert.True(enemy.position.x > x);
        Do("contact " + ActiveBlocks[0].name + "/EnemyX Cloud2");
        Assert.Equal(MoveX.Direction.ToLeft, enemy.GetComponent<MoveX>().objDirection);
        x = enemy.position.x;
        Do("wait 0.5");
        Assert.True(enemy.position.x < x);
    }

    [Fact]
    public void MoveYGoesOnBetweenItsStartAndItsEndLimitBelow()
    {
        EnterStage("JumpUp");
        var enemy = ActiveBlocks[0].Find("EnemyY");
        // Both halves of the 600 samples must reach roughly -1 and +1, which shows the enemy keeps
        // bouncing between the two ends instead of stopping after one pass.
        var heights = Sample(600, () => enemy.localPosition.y);
        foreach (var half in new[] { heights.Take(300), heights.Skip(300) })
        {
            Assert.InRange(half.Min(), -1.2f, -0.8f);
            Assert.InRange(half.Max(), 0.8f, 1.2f);
        }
    }

    [Fact]
    public void TheMiddleAndHardObstaclesFollowTheirPathSwingAndCircle()
    {
        EnterStage("JumpUp");
        Manager.Height = 7;
        Do("contact Player ObstaclesCollide");
        var middle = ActiveBlocks.First(b => b.name.StartsWith("BlockMiddle"));
        var path = middle.Find("EnemyPath");
        float far = float.MinValue, back = float.MaxValue;
        for (int i = 0; i < 130; i++)
        {
            Engine.Frames(1);
            far = Mathf.Max(far, path.localPosition.x);
            // back only starts tracking once the path has reached its far end near 2, so it
            // records the low point of the return, expected to be -2.
            if (far > 1.99f) back = Mathf.Min(back, path.localPosition.x);
        }
        Assert.Equal(2f, far, 2);
        Assert.Equal(-2f, back, 2);
        // A pendulum that is still at rest would have z rotation 0.
        Assert.NotEqual(0f, middle.Find("EnemyPendulum").eulerAngles.z);
        Manager.Height = 71;
        Player.transform.position = new Vector3(0, 5f, 0);
        Do("contact Player ObstaclesCollide");
        var around = ActiveBlocks.First(b => b.name.StartsWith("BlockHard")).Find("EnemyAround");
        Do("wait 1");
        // The EnemyAround circles at radius 1, and one second in it is expected to be near the top
        // of the circle, with y between 0.9 and 1.
        Assert.Equal(1f, around.localPosition.magnitude, 2);
        Assert.InRange(around.localPosition.y, 0.9f, 1f);
        // A standalone closed MoveByPath through (0,0), (2,0) and (2,2). Its distance from the
        // origin reaching 0 shows it comes back to the first point instead of stopping at the last
        // one.
        var loop = new GameObject("Loop").AddComponent<MoveByPath>();
        loop.isClosedLoop = true;
        foreach (var (x, y) in new[] { (0f, 0f), (2f, 0f), (2f, 2f) })
            loop.points1List.Add(new GameObject("Point") { transform = { position = new Vector3(x, y, 0) } });
        Do("wait 1.2");
        Assert.Equal(0f, Sample(60, () => loop.transform.position.magnitude).Min(), 2);
    }

    [Fact]
    public void AnObstaclesSoundFadesWithDistanceAndIsSilentWhenOffPausedOrOver()
    {
        EnterStage("JumpUp");
        var enemy = ActiveBlocks[0].Find("EnemyX");
        var source = enemy.GetComponent<AudioSource>();
        // A kinematic body takes no gravity, so the player stays exactly 2.25 below the enemy
        // while the volume is measured.
        Player.GetComponent<Rigidbody2D>().isKinematic = true;
        Player.transform.position = new Vector3(0, enemy.position.y - 2.25f, 0);
        Do("wait 0.05");
        // At a distance of 2.25 the volume is expected to be 0.5. Pause, the IsSoundOn flag and
        // game over each force it to 0.
        Assert.Equal(0.5f, source.volume, 2);
        Do("click BtnPause");
        Assert.Equal(0f, source.volume);
        Do("click BtnPause", "wait 0.05");
        Assert.Equal(0.5f, source.volume, 2);
        PlayerPrefsX.SetBool("IsSoundOn", false);
        Do("wait 0.05");
        Assert.Equal(0f, source.volume);
        PlayerPrefsX.SetBool("IsSoundOn", true);
        Do("contact Player GameDownFieldLimit");
        Assert.Equal(0f, source.volume);
    }

    [Fact]
    public void RestartPutsTheRunBack()
    {
        EnterRun("JumpUp");
        // A jump plus coin, obstacle and cloud triggers change the score, blocks and clouds.
        // Opening and closing the character menu then leaves MenuEnd on screen.
        Do("key A", "wait 0.5", "contact Player Coin1", "contact Player ObstaclesCollide", "contact Player CloudCollide", "click BtnCharacter", "click BtnCloseMenuCharacters");
        Assert.True(Shown("MenuEnd"));
        Do("click BtnPlay");
        Assert.True(Shown("MenuInGamePlay"));
        Assert.False(Shown("MenuEnd"));
        // Play puts the run back: the countdown returns to 5, Height to 0, a single block, the
        // start offsets for player and cloud, and TapCount to 0.
        Assert.Equal("5", TextOf("TextScore"));
        Assert.Equal(0, Manager.Height);
        Assert.Single(ActiveBlocks);
        Assert.Equal(Camera.position.y - 2f, Player.transform.position.y, 1);
        Assert.Equal(4f, Find("Cloud1").transform.position.y - Player.transform.position.y, 1);
        Assert.Equal(0, PlayerManager.Instance.TapCount);
    }

    [Fact]
    public void ReviveEndMenuAndVideoRewardCoins()
    {
        // Stage mode with 5 coins; one coin gives a score of 1 before the enemy ends the game.
        PlayerPrefs.SetInt("CoinsAmount", 5);
        EnterStage("JumpUp");
        var menu = JumpUp.MenuManager.Instance;
        Do("contact Player Coin1", "contact Player EnemyX");
        float cameraY = Camera.position.y;
        // The player is moved 20 above the camera so the next assertion can show that reviving
        // leaves the camera where it was.
        Player.transform.position = new Vector3(0, cameraY + 20f, 0);
        menu.OnReviveCall();
        Assert.Equal(cameraY, Camera.position.y);
        Assert.False(Manager.IsGameOver);
        Assert.True(Player.GetComponent<CircleCollider2D>().enabled);
        int mark = Mark();
        menu.BtnCloseMenuRevive();
        Assert.True(Shown("MenuEnd"));
        // The end menu shows the single coin as both the score and the high score.
        Assert.Equal("1", TextOf("ScoreEnd"));
        Assert.Equal("1", TextOf("HighScoreEnd"));
        Assert.Contains(Since(mark), l => l.EndsWith("Panda"));
        menu.AddedScore = 20;
        // An AddedScore of 20 on top of the 5 saved coins gives 25, shown as +20 and 25.
        menu.AfterVideoAd_MenuEnd(false);
        Assert.Equal(25, Pref("CoinsAmount"));
        Assert.Equal("+20", TextOf("TextRewardCoins"));
        Assert.Equal("25", TextOf("CoinsEnd"));
    }
}
