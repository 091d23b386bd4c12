/*
 * Exercises the CircleLeap behaviours in a scene built by hand. Layout, run inside Play, wires one
 * circle with its orbiting Dia, an arrow bound to that circle and a crash particle system given
 * that arrow, and stores them in the three fields the tests then read. Every test using those
 * fields must call Layout first; the CLRotate and CLTriggerDetector tests build their own objects
 * instead. Time moves only through Engine.Frames, so each expected angle follows from a frame
 * count.
 */
using UnityEngine;
using Xunit;

public class CircleLeapTests : GameTest
{
    /// <summary>
    /// These fields are set only by Layout and stay null until it has run.
    /// </summary>
    CLCircleController circle;
    CLArrowController arrow;
    ParticleSystem crash;

    void Layout(string circleName = "Circle")
    {
        Play(() =>
        {
            var g = new GameObject(circleName);
            // The sprite is 2 units wide, which is where the radius of 1 checked below comes from.
            g.AddComponent<SpriteRenderer>().sprite = new Sprite("Circle") { bounds = new Bounds(Vector3.zero, new Vector3(2, 2, 0)) };
            g.AddComponent<Animator>();
            circle = g.AddComponent<CLCircleController>();
            circle.DiaParent = new GameObject("DiaParent");
            circle.DiaParent.transform.SetParent(g.transform);
            circle.Dia = new GameObject("Dia");
            circle.Dia.transform.SetParent(circle.DiaParent.transform);
            arrow = new GameObject("Arrow").AddComponent<CLArrowController>();
            arrow.circle = circle;
            var c = new GameObject("Crash");
            crash = c.AddComponent<ParticleSystem>();
            c.AddComponent<CLSpawnOnCrash>().arrow = arrow;
        });
    }

    [Fact]
    public void TheDiaOrbitsAtSixtyDegreesASecondAndWrapsPast360()
    {
        Layout();
        // Each frame turns the parent one degree, as the last step shows. Here it stands at 60,
        // and the Dia, turned the other way, at 360 − 60 = 300.
        Engine.Frames(59);
        Assert.Equal(60f, circle.DiaParent.transform.localEulerAngles.z, 1);
        Assert.Equal(300f, circle.Dia.transform.localEulerAngles.z, 1);
        // 300 more frames carry 60 to 360, which wraps to 0 rather than growing past it.
        Engine.Frames(300);
        Assert.Equal(0f, circle.DiaParent.transform.localEulerAngles.z, 1);
        Engine.Frames(1);
        Assert.Equal(1f, circle.DiaParent.transform.localEulerAngles.z, 1);
    }

    [Fact]
    public void ResetShowsTheCircleAndItsDiaWhiteAtARandomAngle()
    {
        Layout();
        circle.GetComponent<SpriteRenderer>().color = Color.black;
        circle.gameObject.SetActive(false);
        circle.Dia.SetActive(false);
        circle.Reset();
        Assert.True(circle.gameObject.activeSelf && circle.Dia.activeSelf);
        Assert.Equal(Color.white, circle.GetComponent<SpriteRenderer>().color);
        // The parent's angle is random, so a world angle of 0 means the Dia's own angle cancels
        // it.
        Assert.Equal(0f, circle.Dia.transform.rotation.eulerAngles.z % 360f, 1);
    }

    [Fact]
    public void FadeOutTriggersExceptOnTheStartCircle()
    {
        Layout();
        circle.FadeOut();
        Assert.True(circle.GetComponent<Animator>().GetBool("FadeOut"));
        // Engine.Reset clears the first scene, so the second Layout builds a circle named
        // StartCircle, for which FadeOut must leave the Animator flag unset.
        Engine.Reset();
        Layout("StartCircle");
        circle.FadeOut();
        Assert.False(circle.GetComponent<Animator>().GetBool("FadeOut"));
    }

    [Fact]
    public void RecyclingTheArrowsCircleKillsTheArrowAndTheParticlesFly()
    {
        Layout();
        int crashes = 0;
        arrow.arrowCrashed += () => crashes++;
        // A copy is not the circle the arrow points at, so recycling it must leave the arrow
        // alive.
        var other = Object.Instantiate(circle.gameObject).GetComponent<CLCircleController>();
        other.Recycle();
        Assert.False(other.gameObject.activeSelf);
        Assert.Equal(CLArrowController.State.ALIVE, arrow.ArrowState);
        circle.Recycle();
        Assert.False(circle.gameObject.activeSelf);
        Assert.Equal(CLArrowController.State.DEAD, arrow.ArrowState);
        Assert.Equal(1, crashes);
        // CLSpawnOnCrash, given the arrow in Layout, is expected to emit 70 particles for the one
        // crash.
        Assert.Equal(70, crash.emitted);
    }

    [Fact]
    public void TheRadiusIsHalfTheWidthAndSettingItScalesTheCircle()
    {
        Layout();
        Assert.Equal(1f, circle.Radius, 3);
        circle.Radius = 3f;
        // Radius 3 over a half-width of 1 gives scale 3 on x and y; z stays 1.
        Assert.Equal(new Vector3(3, 3, 1), circle.transform.localScale);
        Assert.Equal(3f, circle.Radius, 3);
        circle.Radius = 1.5f;
        Assert.Equal(1.5f, circle.Radius, 3);
    }

    [Theory]
    [InlineData(false, 90f)]
    [InlineData(true, 270f)]
    public void CLRotateTurnsAFullTurnInRotationTime(bool clockwise, float after)
    {
        CLRotate rotate = null;
        Play(() => { rotate = new GameObject("Rotor").AddComponent<CLRotate>(); rotate.rotationTime = 2f; rotate.isClockWise = clockwise; });
        Engine.Frames(29);
        // 90 degrees is a quarter of a 2-second turn, half a second in. Turning clockwise shows
        // the same quarter as 360 − 90 = 270.
        Assert.Equal(after, rotate.transform.eulerAngles.z, 1);
    }

    [Fact]
    public void TheTriggerDetectorReportsEveryEnterAndOnlyMaskedExits()
    {
        CLTriggerDetector detector = null;
        GameObject plain = null, masked = null;
        Play(() =>
        {
            detector = new GameObject("Detector").AddComponent<CLTriggerDetector>();
            detector.gameObject.AddComponent<CircleCollider2D>().isTrigger = true;
            // Only layer 8 is in the mask. Plain stays on layer 0 and Masked is put on 8, so only
            // Masked's exit is reported.
            detector._layerMask = 1 << 8;
            plain = new GameObject("Plain");
            plain.AddComponent<CircleCollider2D>();
            masked = new GameObject("Masked") { layer = 8 };
            masked.AddComponent<CircleCollider2D>();
        });
        var enters = new System.Collections.Generic.List<string>();
        var exits = new System.Collections.Generic.List<string>();
        detector.TriggerEnterEvent += c => enters.Add(c.name);
        detector.TriggerExitEvent += c => exits.Add(c.name);
        Engine.Contact(plain, detector.gameObject);
        Engine.Contact(masked, detector.gameObject);
        Engine.Contact(plain, detector.gameObject, exit: true);
        Engine.Contact(masked, detector.gameObject, exit: true);
        Assert.Equal(new[] { "Plain", "Masked" }, enters);
        Assert.Equal(new[] { "Masked" }, exits);
    }
}
