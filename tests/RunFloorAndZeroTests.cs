/*
 * Builds a two-floor run scene with six trap assets and a player asset, then checks covers,
 * diamonds, trap placement and score as floors are passed through Floor.Pass. A separate test
 * checks that Spin turns only once a ZeroGameManager is present. RunFloorLayout builds the scene
 * inside Play and keeps the floors array that the controller was given, so the tests read the same
 * floors it uses.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunFloorAndZeroTests : GameTest
{
    Floor[] floors;

    void RunFloorLayout()
    {
        Play(() =>
        {
            var traps = Enumerable.Range(1, 6).Select(i => Engine.Asset(() => new GameObject("Trap" + i))).ToArray();
            var player = Engine.Asset(() => new GameObject("RunPlayer"));
            new GameObject("GameManager").AddComponent<RunFloorGameManager>();
            floors = new Floor[2];
            var controller = new GameObject("FloorController").AddComponent<FloorController>();
            controller.traps = traps;
            controller.floors = floors;
            for (int i = 0; i < 2; i++)
            {
                var f = new GameObject("Floor" + (i + 1));
                // Floors are stacked 3 units apart, so Floor1 sits at y 0 and Floor2 at y 3.
                f.transform.position = new Vector3(0, 3f * i, 0);
                floors[i] = f.AddComponent<Floor>();
                floors[i].player = player;
                floors[i].cover = new GameObject("Cover" + (i + 1));
                floors[i].dia = new GameObject("Dia" + (i + 1));
            }
        });
    }

    /// <summary>
    /// Returns the first trap clone found, or null when no trap has been spawned, since
    /// instantiated objects carry the "(Clone)" suffix.
    /// </summary>
    static GameObject Trap() => Enumerable.Range(1, 6).Select(i => GameObject.Find("Trap" + i + "(Clone)")).FirstOrDefault(t => t != null);

    [Fact]
    public void TheFirstFloorGetsATrapAtStartWithThePlayerOnASideAndTheDiaShown()
    {
        RunFloorLayout();
        Assert.False(floors[0].cover.activeSelf);
        Assert.True(floors[0].dia.activeSelf);
        Assert.True(floors[1].cover.activeSelf);
        Assert.False(floors[1].dia.activeSelf);
        Assert.Equal(Vector3.zero, Trap().transform.position);
        var player = Find("RunPlayer(Clone)").transform.position;
        // The player may be placed on either side, so only the absolute x is checked, to 3 decimal
        // places.
        Assert.Equal(4.7f, Mathf.Abs(player.x), 3);
        Assert.Equal(0.3f, player.y, 3);
    }

    [Fact]
    public void PassingAFloorCoversItAndTheNextGetsItsTrapFromTheFirstFiveUntilScoreFive()
    {
        RunFloorLayout();
        for (int pass = 0; pass < 30; pass++)
        {
            // Passes alternate between the two floors: pass 0 uses floor 0, pass 1 floor 1, pass 2
            // floor 0 again.
            var floor = floors[pass % 2];
            // Trap6 is ruled out only while the score is below 5; after that any of the six may
            // appear.
            if (RunFloorGameManager.Score < 5) Assert.NotEqual("Trap6(Clone)", Trap().name);
            floor.Pass();
            // One frame is stepped so the pass takes effect before the asserts read the scene.
            Engine.Frames(1);
            Assert.True(floor.cover.activeSelf);
            Assert.False(floor.dia.activeSelf);
            Assert.False(floors[(pass + 1) % 2].cover.activeSelf);
            // Exactly one trap clone may exist after each pass, so the previous floor's trap must
            // be gone.
            Assert.Single(Enumerable.Range(1, 6).Select(i => GameObject.Find("Trap" + i + "(Clone)")), t => t != null);
        }
        // Each of the 30 passes adds exactly one point.
        Assert.Equal(30, RunFloorGameManager.Score);
    }

    [Fact]
    public void SpinTurnsThePlanetOnlyWhilePlayingAndChangeDirectionReversesIt()
    {
        Spin spin = null;
        Play(() => { spin = new GameObject("Planet").AddComponent<Spin>(); spin.speed = 90f; });
        Engine.Frames(60);
        // Without a game manager, 60 frames leave the rotation at 0.
        Assert.Equal(0f, spin.transform.eulerAngles.z, 3);
        new GameObject("ZeroGameManager").AddComponent<ZeroGameManager>();
        Engine.Frames(60);
        Assert.Equal(90f, spin.transform.eulerAngles.z, 0);
        spin.ChangeDirection();
        Engine.Frames(30);
        // After reversing, 30 frames turn back half of the 90 degrees, leaving 45.
        Assert.Equal(45f, spin.transform.eulerAngles.z, 0);
    }
}
