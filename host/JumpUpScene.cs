/*
 * Builds the JumpUp scene and the assets its managers load by path. JumpUpResources must run
 * first: it registers each character's tail material and three sprites, plus nine obstacle blocks
 * built by Block. The scene then adds the camera with its limits, the player, and one GameManager
 * object holding all managers. Clouds, obstacles, a coin and menus follow, with widgets assigned
 * into MenuManager fields. JumpUpCharacters fixes one order for resources, the game manager's
 * names and the selection buttons.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using JumpUp;

public static partial class Scenes
{
    /// <summary>
    /// Resources, GameManager.charactersNames and the character buttons all share this array. A
    /// name added here therefore gets its assets, its entry and its button together.
    /// </summary>
    static readonly string[] JumpUpCharacters = { "Monkey", "Panda", "Fox" };

    /// <summary>The placeholder assets that JumpUp's managers load from Resources.</summary>
    static void JumpUpResources()
    {
        foreach (var name in JumpUpCharacters)
        {
            // For Fox this registers TailsMaterials/FoxTail, plus
            // CharactersPics/Characters_White/Fox holding a sprite named Fox_White.
            Engine.AddResource("TailsMaterials/" + name + "Tail", new Material(name + "Tail"));
            Engine.AddResource("CharactersPics/CharactersGamePlay/" + name, new Sprite(name));
            Engine.AddResource("CharactersPics/Characters_White/" + name, new Sprite(name + "_White"));
            Engine.AddResource("CharactersPics/Characters_InColor/" + name, new Sprite(name + "_InColor"));
        }
        // Three blocks a level, as no more than three are shown at once; each carries moving obstacles.
        string[] levels = { "Light", "Middle", "Hard" };
        foreach (var level in levels)
            for (int n = 1; n <= 3; n++)
                Engine.AddResource("Prefabs/BlocksPref/" + level + "/Block" + level + n, Engine.Asset(() => Block("Block" + level + n, level)));
    }

    /// <summary>
    /// Every block is 6 by 4 and has an EnemyX that moves right at speed 1 from x -1. The level
    /// string picks the extra obstacles: Light adds a vertical mover and Middle a path mover plus a
    /// pendulum. Any other value, such as Hard, adds an enemy turning about a centre at the block's
    /// middle.
    /// </summary>
    static GameObject Block(string name, string level)
    {
        var block = Obj(name);
        block.AddComponent<BoxCollider2D>().size = new Vector2(6, 4);
        var enemy = Obj("EnemyX", block.transform, -1f, 0f);
        enemy.AddComponent<Rigidbody2D>().gravityScale = 0;
        enemy.AddComponent<BoxCollider2D>();
        enemy.AddComponent<AudioSource>();
        var moveX = enemy.AddComponent<MoveX>();
        moveX.speedX = 1f;
        moveX.objDirection = MoveX.Direction.ToRight;
        if (level == "Light")
        {
            var moveY = Obj("EnemyY", block.transform, 1f, 1f).AddComponent<MoveY>();
            // EndLimit sits 2 units straight below EnemyY, both at x 1.
            moveY.endLimit = Obj("EndLimit", block.transform, 1f, -1f);
        }
        else if (level == "Middle")
        {
            var path = Obj("EnemyPath", block.transform, -2f, 1f).AddComponent<MoveByPath>();
            // The first path point is placed exactly on the enemy's starting position, x -2, y 1.
            path.points1List.Add(Obj("Point1", block.transform, -2f, 1f));
            path.points1List.Add(Obj("Point2", block.transform, 2f, 1f));
            Obj("EnemyPendulum", block.transform, 0f, 1.5f).AddComponent<MovePendulum>();
        }
        else
        {
            var around = Obj("EnemyAround", block.transform, 1f, 0f).AddComponent<MoveAroundItSelf>();
            around.moveAround = Obj("Centre", block.transform, 0f, 0f);
        }
        return block;
    }

    static void JumpUp()
    {
        // Its game manager starts first, as the project's execution order sets.
        Engine.ExecutionOrder[typeof(JumpUp.GameManager)] = -1;
        JumpUpResources();
        Obj("PlayService").AddComponent<PlayserviceSupport>();

        var camera = MainCamera();
        camera.gameObject.AddComponent<AudioSource>();
        var cameraMove = camera.gameObject.AddComponent<CameraMove>();
        cameraMove.backGround = Obj("Background").transform;
        // UpLimit sits 3 above the camera and Target 2 above, and GameDownFieldLimit below sits 6
        // under it. All are camera children, so they keep these offsets as it moves. The
        // background is passed by transform only and is not parented.
        cameraMove.upLimit = Obj("UpLimit", camera.transform, 0f, 3f).transform;
        cameraMove.target = Obj("Target", camera.transform, 0f, 2f).transform;
        Trigger("GameDownFieldLimit", camera.transform, 0f, -6f);

        var player = Obj("Player", null, 0f, -2f);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<CircleCollider2D>();
        player.AddComponent<SpriteRenderer>().sprite = new Sprite("Monkey");
        player.AddComponent<AudioSource>();
        var particles = Obj("ParticleSystem", player.transform);
        particles.AddComponent<ParticleSystem>();
        particles.AddComponent<ParticleSystemRenderer>();
        player.AddComponent<PlayerManager>();

        var g = Obj("GameManager");
        var gm = g.AddComponent<JumpUp.GameManager>();
        gm.charactersNames = JumpUpCharacters;
        // ParticleCoins is made through Engine.Asset rather than placed in the scene, and only its
        // ParticleSystem is kept.
        gm.particleCoins = Engine.Asset(() => new GameObject("ParticleCoins", typeof(ParticleSystem))).GetComponent<ParticleSystem>();
        var menu = g.AddComponent<JumpUp.MenuManager>();
        var audio = g.AddComponent<JumpUp.AudioManager>();
        audio.soundJump = Clip("soundJump");
        audio.soundGameOver = Clip("soundGameOver");
        audio.soundCoin = Clip("soundCoin");
        audio.soundSuccess = Clip("soundSuccess");
        audio.volumeJump = audio.volumeGameOver = audio.volumeCoin = audio.volumeSuccess = 1f;
        var clouds = g.AddComponent<CloudsControl>();
        var obstacles = g.AddComponent<ObstaclesControl>();
        g.AddComponent<JumpUp.EventManager>();
        g.AddComponent<InputManager>();

        clouds.cloudsContainer = Obj("Clouds", null, 0f, 2f).transform;
        for (int i = 0; i < 3; i++)
            Obj("Cloud" + (i + 1), clouds.cloudsContainer, i % 2 == 0 ? -3f : 3f, 4f * i).AddComponent<BoxCollider2D>().size = new Vector2(2, 4);
        // GetChild(0) is Cloud1 only because the clouds are the container's first children.
        clouds.cloudExample = clouds.cloudsContainer.GetChild(0);
        clouds.lineCloudCollide = Trigger("CloudCollide", null, 0f, 3f).transform;
        obstacles.poolObj = Obj("Pool");
        obstacles.lineObstaclesCollide = Trigger("ObstaclesCollide", null, 0f, 2f).transform;
        // One more Light block, named BlockHeight; only its transform is kept.
        obstacles.blockHeightPrefab = Engine.Asset(() => Block("BlockHeight", "Light")).transform;
        var coin = Obj("Coin1", null, 0f, 1f);
        coin.AddComponent<CircleCollider2D>().isTrigger = true;
        coin.AddComponent<SpriteRenderer>().sprite = new Sprite("Coin");
        coin.AddComponent<Coin>();

        var canvas = Canvas();
        menu.menuInGamePlay = Ui("MenuInGamePlay", canvas);
        var play = menu.menuInGamePlay.transform;
        menu.textScore = Label("TextScore", play).gameObject;
        menu.textLast = Label("TextLast", play).gameObject;
        menu.textBest = Label("TextBest", play).gameObject;
        menu.textCoins = Label("TextCoins", play).gameObject;
        menu.textTapToPlay = Label("TextTapToPlay", play, "Tap to play").gameObject;
        menu.tutorial = Label("Tutorial", play, "Tap left or right").gameObject;
        Btn("BtnPause", play, menu.BtnPause);
        Btn("BtnCharacter", play, menu.BtnCharacter);
        menu.iconPlay = new Sprite("IconPlay");
        menu.iconPause = new Sprite("IconPause");
        menu.iconSoundOn = new Sprite("IconSoundOn");
        menu.iconSoundOff = new Sprite("IconSoundOff");

        menu.menuRevive = Ui("MenuRevive", canvas);
        Label("TextCountRevive", menu.menuRevive.transform);
        Btn("BtnRevive", menu.menuRevive.transform, menu.OnReviveCall);
        Btn("BtnCloseMenuRevive", menu.menuRevive.transform, menu.BtnCloseMenuRevive);

        menu.menuEnd = Ui("MenuEnd", canvas);
        var end = menu.menuEnd.transform;
        menu.scoreEnd = Label("ScoreEnd", end).gameObject;
        menu.highScoreEnd = Label("HighScoreEnd", end).gameObject;
        menu.coinsEnd = Label("CoinsEnd", end).gameObject;
        Label("TextRewardCoins", Ui("PanelReward", end).transform);
        Btn("BtnSound", end, menu.BtnSound);
        // The reward label is a child of the video button, so it shows and hides with it.
        Label("TextReward", Btn("BtnVideoReward", end, menu.BtnVideoAd).transform);
        var newCharacter = Ui("PanelNewCharacter", end).transform;
        Label("TextNew", newCharacter);
        // The name BntNewCharacter is kept as written, so a click command has to spell it the same
        // way.
        Picture("ImgNewCharacter", Btn("BntNewCharacter", newCharacter, menu.BtnNewCharacter).transform);
        var toNext = Ui("PanelCoinsToNextChar", end).transform;
        Label("TextCoinsToNext", toNext);
        Picture("NextCharacter", toNext);
        Btn("BtnPlay", end, menu.BtnPlay);

        menu.menuCharacters = Ui("MenuCharacters", canvas);
        Label("TextCharacterName", menu.menuCharacters.transform);
        var panel = Ui("PanelCharacters", menu.menuCharacters.transform).transform;
        foreach (var name in JumpUpCharacters)
        {
            // character is null until the next line finishes. The lambda reads it only on click,
            // so Select runs on that pass's finished Character.
            Character character = null;
            character = Btn("Btn" + name, panel, () => character.Select()).gameObject.AddComponent<Character>();
            Picture(name, character.transform);
            character.characterInColor = new Sprite(name + "_InColor");
            character.characterBlackWhite = new Sprite(name + "_White");
        }
        Btn("BtnCloseMenuCharacters", menu.menuCharacters.transform, menu.BtnCloseMenuCharacters);
        // A new list replaces whatever coinsRewardVideoAd held; HopIn instead appends to its list.
        menu.coinsRewardVideoAd = new System.Collections.Generic.List<int> { 10, 20, 30 };
    }
}
