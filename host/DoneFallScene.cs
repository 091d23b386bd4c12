/*
 * Builds the DoneFall scene by adding components straight onto new objects. It makes a player ball
 * with gravity turned off, two platforms (each with a child collider and sprite), a game manager,
 * touch input and a sound manager with three clips. It ends with a canvas holding best and last
 * score labels and a leaderboard button.
 */
using UnityEngine;
using TalroDor.DontFall;

public static partial class Scenes
{
    static void DoneFall()
    {
        Obj("PlayService").AddComponent<PlayserviceSupport>();
        MainCamera();
        var player = Obj("Player");
        player.AddComponent<Rigidbody2D>().gravityScale = 0;
        player.AddComponent<SpriteRenderer>().sprite = new Sprite("Ball");
        player.AddComponent<CircleCollider2D>();
        player.AddComponent<Player>();
        // Two platforms side by side, with a gap between them.
        for (int i = 0; i < 2; i++)
        {
            // The first platform sits at x 0 and the second at x 4, both at y -2.5. Each child
            // collider is 3 wide, so the edges at 1.5 and 2.5 leave a gap of 1 unit.
            var platform = Obj("Platform" + (i + 1), null, i == 0 ? 0f : 4f, -2.5f);
            platform.AddComponent<Platform>();
            var collider = Obj("PlatformCollider", platform.transform);
            collider.AddComponent<BoxCollider2D>().size = new Vector2(3f, 0.5f);
            collider.AddComponent<SpriteRenderer>().sprite = new Sprite("Platform");
        }
        Obj("GameManager").AddComponent<DontFallGameManager>();
        Obj("InputTouch").AddComponent<InputTouch>();
        var sound = Obj("SoundManager");
        sound.AddComponent<AudioSource>();
        var sounds = sound.AddComponent<SoundManager>();
        sounds.audioClipPoint = Clip("audioClipPoint");
        // This clip is given a length of 1.2; the other two take Clip's default of 1.
        sounds.audioClipGameOver = Clip("audioClipGameOver", 1.2f);
        sounds.audioClipDia = Clip("audioClipDia");
        var canvas = Canvas();
        Label("Best", canvas).gameObject.AddComponent<BestScore>();
        Label("Last", canvas).gameObject.AddComponent<LastScore>();
        Ui("ButtonLeaderboard", canvas).AddComponent<UnityEngine.UI.Button>().gameObject.AddComponent<ButtonLeaderboard>();
    }
}
