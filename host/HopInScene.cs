/*
 * Builds the HopIn scene from a small Trigger helper and one long scene method. The method sets
 * execution order, then builds the camera with shake values, the hedgehog player, two
 * circle-and-acorn pairs under a looping parent, and screen bounds and backgrounds. One
 * GameManager object carries every manager component, and the scene ends with three UI panels.
 * Widgets are assigned straight into MenuManager fields, and button clicks are wired to its
 * methods.
 */
using UnityEngine;
using UnityEngine.UI;
using HopIn;

public static partial class Scenes
{
    /// <summary>
    /// Passing false gives a solid box collider instead; the circles' lower parts and the top and
    /// bottom lines use this.
    /// </summary>
    static GameObject Trigger(string name, Transform parent, float x, float y, bool isTrigger = true)
    {
        var g = Obj(name, parent, x, y);
        g.AddComponent<BoxCollider2D>().isTrigger = isTrigger;
        return g;
    }

    static void HopIn()
    {
        // Its game manager starts first, its menu last, as the project's execution order sets.
        Engine.ExecutionOrder[typeof(GameManager)] = -1;
        Engine.ExecutionOrder[typeof(HopIn.MenuManager)] = 1;
        Obj("PlayService").AddComponent<PlayserviceSupport>();
        var camera = MainCamera();
        var moveCamera = camera.gameObject.AddComponent<MoveCamera>();
        moveCamera.shakeDecayValue = 0.05f;
        moveCamera.shakeIntensityValue = 0.3f;
        camera.gameObject.AddComponent<AudioSource>();
        // As a child of the camera at local x -5, this trigger stays 5 units left of the camera
        // wherever it moves.
        Trigger("CameraEdge", camera.transform, -5f, 0f);

        // The player starts at x -3, 2 units left of the first circle. Its Rigidbody2D keeps the
        // default gravity, unlike DoneFall's ball.
        var player = Obj("Player", null, -3f, 0f);
        var move = player.AddComponent<MovePlayer>();
        move.velocityX = 1.5f;
        move.velocityY = 4f;
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<SpriteRenderer>().sprite = new Sprite("Hedgehog");
        player.AddComponent<CircleCollider2D>();
        player.AddComponent<AudioSource>();
        var eye = Obj("Eye", player.transform, 0.1f, 0.1f);
        eye.AddComponent<SpriteRenderer>().sprite = new Sprite("Eye");
        var hurts = Obj("HurtsEff");
        hurts.AddComponent<SpriteRenderer>().sprite = new Sprite("HurtsEff");
        hurts.AddComponent<Animator>();

        var level = Obj("LoopItems").transform;
        for (int i = 0; i < 2; i++)
        {
            // Circles land at x 2 and 6 and acorns at x 4 and 8, so circles and acorns alternate
            // every 2 units. Each circle has triggers 0.5 above and below its centre, and a solid
            // part 1 below.
            var circle = Obj("Circle" + (i + 1), level, 2f + 4f * i, 0f);
            circle.AddComponent<SpriteRenderer>().sprite = new Sprite("Circle");
            circle.AddComponent<Circle>();
            Trigger("AboveCircle", circle.transform, 0f, 0.5f);
            Trigger("UnderCircle", circle.transform, 0f, -0.5f);
            Trigger("\u0421irclePartDown", circle.transform, 0f, -1f, false);
            var acorn = Trigger("Acorn" + (i + 1), level, 4f + 4f * i, 1f);
            acorn.AddComponent<SpriteRenderer>().sprite = new Sprite("Acorn");
        }
        // This trigger at x 9 lies past the last acorn at 8. The loopLength of 12 set below is
        // three times the 4-unit spacing of the pairs.
        Trigger("LoopColliderItems", level, 9f, 0f);
        Trigger("TopLine", null, 0f, 4f, false);
        Trigger("BottomLine", null, 0f, -4f, false);
        // The backgrounds have no renderer; only their transforms reach Parallax, paired in order
        // with the rates 0.5 and 0.8.
        var backgrounds = new[] { Obj("Background1").transform, Obj("Background2").transform };

        var g = Obj("GameManager");
        var gm = g.AddComponent<GameManager>();
        gm.mainCamera = camera.gameObject;
        gm.hurtsEffect = hurts;
        gm.generalColor = new Color32(128, 128, 128, 255);
        var chars = g.AddComponent<HopIn.CharactersCtrl>();
        chars.player = player;
        chars.eye = eye;
        var looper = g.AddComponent<Looper>();
        looper.loopItems = level;
        looper.loopLength = 12f;
        var parallax = g.AddComponent<Parallax>();
        parallax.layers = backgrounds;
        parallax.rates = new[] { 0.5f, 0.8f };
        var audio = g.AddComponent<HopIn.AudioManager>();
        audio.soundHop = Clip("soundHop");
        audio.soundGameOver = Clip("soundGameOver");
        audio.soundAcornPickup = Clip("soundAcornPickup");
        audio.soundInCircle = Clip("soundInCircle");
        audio.soundBounce = Clip("soundBounce");
        audio.soundNewRecord = Clip("soundNewRecord");
        audio.volumeHop = audio.volumeGameOver = audio.volumeAcornPickup = audio.volumeInCircle = audio.volumeBounce = audio.volumeNewRecord = 1f;
        var menu = g.AddComponent<HopIn.MenuManager>();
        g.AddComponent<HopIn.EventManager>();

        var canvas = Canvas();
        menu.panelGamePlay = Ui("PanelGamePlay", canvas);
        var play = menu.panelGamePlay.transform;
        menu.tapToJump = Picture("TapToJump", play).gameObject;
        menu.score = Label("Score", play).gameObject;
        menu.bestScoreGame = Label("BestScoreGame", play).gameObject;
        menu.lastScoreGame = Label("LastScoreGame", play).gameObject;
        menu.imgBestScore = Picture("ImgBestScore", play).gameObject;
        menu.imgBestScore.AddComponent<Animator>();
        menu.acornQty = Label("AcornQty", play).gameObject;
        // iconSound holds the button's own object; the on and off sprites it switches between are
        // set separately below.
        menu.iconSound = Btn("BtnSound", play, menu.BtnSound).gameObject;
        menu.iconSoundOn = new Sprite("IconSoundOn");
        menu.iconSoundOff = new Sprite("IconSoundOff");

        menu.panelEnd = Ui("PanelEnd", canvas);
        var end = menu.panelEnd.transform;
        menu.acornQtyEnd = Label("AcornQtyEnd", end).gameObject;
        menu.plusAcornsVideoAd = Ui("PlusAcornsVideoAd", end);
        menu.addedAcorns = Label("AddedAcorns", end, "+").gameObject;
        menu.btnVideoAdd = Btn("BtnVideoAd", end, menu.BtnVideoAd).gameObject;
        menu.btnNewCharacter = Btn("BtnNewCharacter", end, menu.BtnNewCharacterSelect).gameObject;
        Picture("ImgNewCharacter", menu.btnNewCharacter.transform);
        Btn("BtnPlay", end, menu.BtnPlay);
        Btn("BtnCharacters", end, menu.BtnCharacterChoose);
        Btn("BtnFavorite", end, menu.BtnFavorite);

        menu.panelCharacters = Ui("PanelCharacters", canvas);
        var panel = menu.panelCharacters.transform;
        string[] names = { "Hedgehog", "Fox", "MovedEye" };
        foreach (var name in names)
        {
            // characterSprites gets one sprite per name, in the same order the slot buttons are
            // made.
            menu.characterSprites.Add(new Sprite(name));
            // slot starts null and is assigned on the next line. The click lambda reads the
            // variable only when clicked, so it gets the finished button. Each pass declares a new
            // slot, so each button passes itself.
            GameObject slot = null;
            slot = Btn("Char" + name, panel, () => menu.BtnInCharacterPanel(slot)).gameObject;
            slot.GetComponent<Image>().sprite = new Sprite("BtnLocked");
            Picture("ImgLock", slot.transform);
        }
        Btn("BtnClose", panel, menu.BtnClose);
        // AddRange appends, so anything already in the list stays ahead of these three amounts.
        menu.acornsAfterVideoAd.AddRange(new[] { 20, 30, 50 });
    }
}
