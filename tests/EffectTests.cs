/*
 * Checks the standalone effect behaviours one scene at a time: the Tesla lightning bolt, the gem
 * bob and spin, a short-lived particle, the following camera, the background fitted to the view
 * and the cycling banner. Each test builds its objects inside Play and then advances time with
 * Engine.Frames or Engine.Wait, so every expected position, angle or alpha follows from elapsed
 * time. TeslaLayout sets one bolt's tuning fields and, when asked, a gun and target that replace
 * the bolt's own position and target as its two ends.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectTests : GameTest
{
    Tesla tesla;

    void TeslaLayout(bool withGun)
    {
        Play(() =>
        {
            var g = new GameObject("Tesla");
            tesla = g.AddComponent<Tesla>();
            tesla.lineRenderer = g.AddComponent<LineRenderer>();
            tesla.lineRenderer.material = new Material("Bolt");
            tesla.lineRenderer.enabled = false;
            tesla.explosion = new[] { Engine.Asset(() => new GameObject("Explosion")).transform };
            tesla.target = new Vector3(10, 0, 0);
            // Ten sections give line positions 0 to 9, the first at the Tesla and the last at the
            // target.
            tesla.sectionsPerBranch = 10;
            tesla.lightningFrequency = 20;
            tesla.lightningWidth = 0.2f;
            tesla.lightningCurve = 1f;
            tesla.lightningBoltJitter = 0.1f;
            tesla.speedOffset = 2f;
            tesla.life = 1f;
            tesla.lifeAfterOff = 0.5f;
            tesla.color = Color.white;
            if (withGun)
            {
                tesla.gun = new GameObject("Gun").transform;
                tesla.gun.position = new Vector3(0, 5, 0);
                tesla.tTarget = new GameObject("Target").transform;
                tesla.tTarget.position = new Vector3(-10, 5, 0);
            }
        });
    }

    [Fact]
    public void TheBoltIsRebuiltFromItselfToTheTargetJitteredAndCurved()
    {
        TeslaLayout(false);
        Engine.Frames(2);
        var line = tesla.lineRenderer;
        Assert.True(line.enabled);
        Assert.Equal(Vector3.zero, line.GetPosition(0));
        Assert.Equal(new Vector3(10, 0, 0), line.GetPosition(9));
        Assert.Equal(0.2f, line.startWidth);
        for (int i = 1; i < 9; i++)
        {
            Vector3 p = line.GetPosition(i);
            // Compared at zero decimals, each interior x need only round to i. Its y must lie
            // within the sine bulge of height 1, plus the 0.1 jitter and 0.01 of slack.
            Assert.Equal(i, p.x, 0);
            Assert.InRange(p.y, Mathf.Sin(Mathf.PI * i / 10) - 0.11f, Mathf.Sin(Mathf.PI * i / 10) + 0.11f);
        }
        // The texture scrolls at speedOffset 2 against time, so its offset is −2 times Time.time.
        Assert.Equal(-2f * Time.time, line.material.GetTextureOffset("_MainTex").x, 3);
        Assert.Equal(new Vector3(10, 0, 0), Find("Explosion(Clone)").transform.position);
    }

    [Fact]
    public void WithAGunAndATargetTheBoltRunsBetweenThem()
    {
        TeslaLayout(true);
        Engine.Frames(3);
        Assert.Equal(new Vector3(0, 5, 0), tesla.lineRenderer.GetPosition(0));
        Assert.Equal(new Vector3(-10, 5, 0), tesla.lineRenderer.GetPosition(9));
    }

    [Fact]
    public void TheBoltFadesInLastsItsLifeFadesOutAndIsDestroyed()
    {
        TeslaLayout(false);
        Engine.Wait(0.25f);
        // A quarter second in, alpha is about half; by 0.55 s it is full.
        Assert.Equal(0.5f, tesla.lineRenderer.material.GetColor("_TintColor").a, 1);
        Engine.Wait(0.3f);
        Assert.Equal(1f, tesla.lineRenderer.material.GetColor("_TintColor").a, 2);
        Engine.Wait(1f);
        // At 1.55 s the bolt still exists. By 1.85 s it is partly faded, and by 2.15 s it has been
        // destroyed.
        Assert.True(tesla);
        Engine.Wait(0.3f);
        Assert.InRange(tesla.lineRenderer.material.GetColor("_TintColor").a, 0.2f, 0.8f);
        Engine.Wait(0.3f);
        Assert.False(tesla);
    }

    [Fact]
    public void GemsBobAndTurnAndParticlesAreGoneAfterASecond()
    {
        GameObject hover = null, rotate = null, particle = null;
        Play(() =>
        {
            hover = new GameObject("Gem");
            hover.transform.position = new Vector3(0, 2, 0);
            hover.AddComponent<gemHover>();
            rotate = new GameObject("Spinner");
            rotate.AddComponent<gemRotate>();
            particle = new GameObject("Spark");
            particle.AddComponent<particleScript>();
        });
        Engine.Frames(44);
        // The gem bobs 0.1 around its starting height of 2, at 2 radians per second.
        Assert.Equal(2f + Mathf.Sin(Time.time * 2f) * 0.1f, hover.transform.position.y, 4);
        Assert.Equal(45f, rotate.transform.localEulerAngles.y, 2);
        Assert.True(particle);
        Engine.Wait(0.3f);
        // The particle outlives these frames but not a further 0.3 s, which the test name puts at
        // one second.
        Assert.False(particle);
    }

    [Fact]
    public void TheCameraFollowsTheSphereLessItsVerticalMove()
    {
        GameObject sphere = null, camera = null;
        Play(() =>
        {
            sphere = new GameObject("Sphere");
            camera = new GameObject("Main Camera");
            camera.transform.position = new Vector3(0, 1, -10);
            camera.AddComponent<cameraScript>();
        });
        sphere.transform.position = new Vector3(3, 4, 2);
        Engine.Frames(1);
        // The camera keeps its starting offset (0, 1, −10) from the sphere on x and z only. A
        // sphere at (3, 4, 2) gives (3, 1, −8), with the camera's y staying at 1.
        Assert.Equal(new Vector3(3, 1, -8), camera.transform.position);
    }

    [Fact]
    public void TheBackgroundTakesOneOfItsSpritesAndFillsTheView()
    {
        BackgroundScaling scaling = null;
        Play(() =>
        {
            new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            var g = new GameObject("Background");
            g.AddComponent<SpriteRenderer>();
            g.AddComponent<BoxCollider2D>().size = new Vector2(4, 8);
            scaling = g.AddComponent<BackgroundScaling>();
            scaling.background = g;
            scaling.backgrounds = new System.Collections.Generic.List<Sprite> { new Sprite("Day"), new Sprite("Night") };
        });
        Assert.Contains(scaling.GetComponent<SpriteRenderer>().sprite.name, new[] { "Day", "Night" });
        // A view 10 units high on the 1080 × 1920 screen is 5.625 wide. Over the 4 × 8 collider
        // that gives an x scale of 1.40625 and a y scale of 1.25.
        Assert.Equal(10f * 1080 / 1920 / 4, scaling.transform.localScale.x, 4);
        Assert.Equal(10f / 8, scaling.transform.localScale.y, 4);
    }

    [Fact]
    public void TheBannerShowsOneOfEightImagesAtEightASecondAndOpensTheStore()
    {
        BannerAni banner = null;
        Play(() =>
        {
            banner = new GameObject("Banner").AddComponent<BannerAni>();
            banner.images = Enumerable.Range(0, 8).Select(i => new GameObject("Image" + i).AddComponent<Image>()).ToArray();
        });
        Engine.Frames(22);
        // Only one image is active at a time, and the second check shows the index wrapping from
        // Image7 back to Image0.
        Assert.Equal(new[] { "Image3" }, banner.images.Where(i => i.gameObject.activeSelf).Select(i => i.name));
        Engine.Frames(45);
        Assert.Equal(new[] { "Image0" }, banner.images.Where(i => i.gameObject.activeSelf).Select(i => i.name));
        int mark = Mark();
        banner.ViewBannerLink();
        // ViewBannerLink goes through Application.OpenURL, which the stub reports as a url line.
        Assert.Equal(new[] { "url: market://details?id=com.example.game" }, Since(mark));
    }
}
