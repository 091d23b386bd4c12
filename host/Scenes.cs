/*
 * Registers every scene under its build-list name and holds the helpers the scene methods share.
 * Obj makes plain objects at a local position. Ui, Label, Picture and Btn build UI elements on
 * RectTransform objects, each wrapping the one before. Dialog, Message and HeartAni build shared
 * widgets and hide them, and Loading gives a hidden label. Each menu scene makes a camera and
 * canvas, adds a controller, fills its fields with the objects it drives and wires button clicks
 * to its methods.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The build list and each scene's layout, in the plainest form its scripts read: the objects,
/// components, children and names they use, with blank placeholder art and silent clips.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// The tuples give the build list's order, from Logo first to GameTip last.
    /// </summary>
    public static void Register() => Engine.SetBuildList(
        ("Logo", Logo), ("MainMenu", MainMenu), ("StageSelect", StageSelect), ("GameTip2", GameTip2),
        ("OneMoreChance", OneMoreChance), ("GameOver", GameOver), ("HopIn", HopIn), ("JumpUp", JumpUp),
        ("DoneFall", DoneFall), ("GameTip", GameTip));

    // ---- helpers ---------------------------------------------------------------------------------

    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var g = new GameObject(name);
        // With false, local values are kept, so the position set next is relative to the parent; a
        // null parent leaves the object at the root.
        g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    static GameObject Ui(string name, Transform parent, bool active = true)
    {
        // UI elements get a RectTransform at creation instead of the plain Transform that Obj's
        // objects have.
        var g = new GameObject(name, typeof(RectTransform));
        g.transform.SetParent(parent, false);
        // Hiding happens after parenting, and Label and Picture still add their components to the
        // hidden object.
        g.SetActive(active);
        return g;
    }

    static Text Label(string name, Transform parent, string text = "", bool active = true)
    {
        var t = Ui(name, parent, active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Picture(string name, Transform parent, bool active = true)
    {
        var i = Ui(name, parent, active).AddComponent<Image>();
        // The sprite takes the object's name; for example, an Image named Lock shows a sprite
        // named Lock.
        i.sprite = new Sprite(name);
        return i;
    }

    static Button Btn(string name, Transform parent, UnityAction click)
    {
        // Every button is a Picture with a Button added, so it carries an Image; HopIn's character
        // slots later swap that sprite.
        var b = Picture(name, parent).gameObject.AddComponent<Button>();
        b.onClick.AddListener(click);
        return b;
    }

    static Camera MainCamera()
    {
        var g = Obj("Main Camera");
        // z -10 places the camera in front of the z 0 plane where Obj puts everything. The
        // MainCamera tag is what Camera.main looks for.
        g.transform.position = new Vector3(0, 0, -10);
        g.tag = "MainCamera";
        return g.AddComponent<Camera>();
    }

    static AudioClip Clip(string name, float length = 1f) => new AudioClip(name, length);

    /// <summary>
    /// Each call makes a new root object with only a RectTransform and no Canvas component.
    /// </summary>
    static Transform Canvas() => Ui("Canvas", null).transform;

    /// <summary>A dialog with YES and NO, hidden, as the menus' CommonDialog.</summary>
    static CommonDialog Dialog(Transform canvas)
    {
        // The dialog is built active with its children made under it, and it is hidden last.
        // BtnYes and BtnNo call the dialog's own handlers.
        var g = Ui("Dialog", canvas);
        var d = g.AddComponent<CommonDialog>();
        d.textMessage = Label("DialogText", g.transform);
        Btn("BtnYes", g.transform, d.OnClickYes);
        Btn("BtnNo", g.transform, d.OnClickNo);
        g.SetActive(false);
        return d;
    }

    static CommonMessage Message(Transform canvas)
    {
        var g = Ui("Message", canvas);
        var m = g.AddComponent<CommonMessage>();
        m.textMessage = Label("MessageText", g.transform);
        Btn("BtnOk", g.transform, m.OnClickOk);
        g.SetActive(false);
        return m;
    }

    static MainMenuHeartAni HeartAni(Transform canvas)
    {
        var g = Ui("HeartAni", canvas);
        var a = g.AddComponent<MainMenuHeartAni>();
        a.textMinusOne = Label("MinusOne", g.transform, "-1");
        a.imageLetter = Picture("ImageLetter", g.transform);
        g.SetActive(false);
        return a;
    }

    static GameObject Loading(Transform canvas) => Label("Loading", canvas, "Loading...", false).gameObject;

    // ---- menu scenes -------------------------------------------------------------------------------

    static void Logo()
    {
        MainCamera();
        Picture("Logo", Canvas()).gameObject.AddComponent<Logo>();
    }

    static void MainMenu()
    {
        MainCamera();
        var canvas = Canvas();
        Obj("GameManager").AddComponent<MainMenuGameManager>();
        var menu = Obj("MainMenu").AddComponent<MainMenu>();
        menu.bestScoreText = Label("BestScore", canvas);
        var sound = Btn("BtnSound", canvas, menu.SoundOnOff);
        menu.soundOn = Picture("SoundOn", sound.transform).gameObject;
        menu.heartValue = Label("HeartValue", canvas);
        menu.heartTime = Label("HeartTime", canvas, "", false);
        menu.diaValue = Label("DiaValue", canvas);
        menu.heartAni = HeartAni(canvas).gameObject;
        menu.dialog = Dialog(canvas);
        menu.message = Message(canvas);
        Btn("BtnPlay", canvas, menu.GoGame);
        Btn("BtnStageSelect", canvas, menu.GoStageSelect);
        Btn("BtnTip", canvas, menu.OnClickButtonTip);
        Btn("BtnCharge", canvas, menu.OnClickButtonCharge);
        Btn("BtnDiaCharge", canvas, menu.OnClickButtonDiaCharge);
        Btn("BtnArchive", canvas, menu.OnClickArchive);

        // The BGM object comes from Engine.Asset, not the scene, and gets a looping AudioSource
        // and three clips. Only its MainMenuBGMControll is handed to the menu.
        menu.bgmControll = Engine.Asset(() =>
        {
            var g = new GameObject("BGM");
            var bgm = g.AddComponent<MainMenuBGMControll>();
            bgm.audioSource = g.AddComponent<AudioSource>();
            bgm.audioSource.loop = true;
            bgm.bgm_mainmenu = Clip("bgm_mainmenu");
            bgm.bgm_gameplay = Clip("bgm_gameplay");
            bgm.bgm_result = Clip("bgm_result");
            return g;
        }).GetComponent<MainMenuBGMControll>();
        // JsonManager and Purchase come the same way, as objects holding only their component.
        menu.jsonManager = Engine.Asset(() => new GameObject("JsonManager", typeof(MainMenuJsonManager))).GetComponent<MainMenuJsonManager>();
        menu.purchase = Engine.Asset(() => new GameObject("Purchase", typeof(MainMenuPurchase))).GetComponent<MainMenuPurchase>();
    }

    static void StageSelect()
    {
        MainCamera();
        var canvas = Canvas();
        Obj("PlayService").AddComponent<PlayserviceSupport>();
        var select = Obj("StageSelect").AddComponent<MainMenuStageSelect>();
        select.heartTime = Label("HeartTime", canvas, "", false);
        select.diaValue = Label("DiaValue", canvas);
        select.message = Message(canvas);
        // These names match the game scenes' names in the build list.
        string[] stages = { "HopIn", "JumpUp", "DoneFall" };
        select.stageButtons = new MainMenuStageButton[stages.Length];
        for (int i = 0; i < stages.Length; i++)
        {
            // stage copies i for the lambda. The for loop has a single i for every pass, so
            // capturing i itself would give each button the final value, 3.
            int stage = i;
            var b = Btn("Stage_" + stages[i], canvas, () => select.OnClickStageButton(stage)).gameObject.AddComponent<MainMenuStageButton>();
            b.strNameIndex = stages[i];
            b.textPrice = Label("Price", b.transform);
            b.LockObj = Picture("Lock", b.transform).gameObject;
            select.stageButtons[i] = b;
        }
        Btn("BtnBack", canvas, select.OnClickBackButton);
        Btn("BtnDiaCharge", canvas, select.OnClickDiaChargeButton);
    }

    static void GameTip()
    {
        MainCamera();
        var canvas = Canvas();
        var tip = Obj("GameTip").AddComponent<MainMenuGameTip>();
        tip.heartValue = Label("HeartValue", canvas);
        tip.heartTime = Label("HeartTime", canvas, "", false);
        string[] stages = { "HopIn", "JumpUp", "DoneFall" };
        tip.TipImages = new GameObject[stages.Length];
        for (int i = 0; i < stages.Length; i++)
        {
            // Copied for the lambda, as in StageSelect.
            int stage = i;
            Btn("TipButton_" + stages[i], canvas, () => tip.OnClickStageButton(stage));
            // TipImages[i] holds the label for the stage whose button passes i.
            tip.TipImages[i] = Label("Tip_" + stages[i], canvas, "How to play " + stages[i]).gameObject;
        }
        Btn("BtnCloseTip", canvas, tip.OnClickCloseTip);
        Btn("BtnBack", canvas, tip.OnClickBackButton);
    }

    static void GameTip2()
    {
        MainCamera();
        var canvas = Canvas();
        var tip = Obj("GameTip2").AddComponent<MainMenuGameTip2>();
        tip.loadingScreen = Loading(canvas);
        // One tip for each game of the random pool, in build order.
        tip.TipImages = new[] { Label("Tip_HopIn", canvas, "How to play HopIn").gameObject, Label("Tip_JumpUp", canvas, "How to play JumpUp").gameObject };
        Btn("BtnGo", canvas, tip.GoGameStage);
    }

    static void OneMoreChance()
    {
        MainCamera();
        var canvas = Canvas();
        var g = Obj("OneMoreChance");
        g.AddComponent<AudioSource>();
        var omc = g.AddComponent<MainMenuOneMoreChance>();
        omc.audio_clear = Clip("audio_clear");
        omc.parentPlayers = Obj("Players").transform;
        // Group i holds the players of a run with i + 1 lives.
        for (int group = 0; group < 3; group++)
        {
            var players = Obj("Players" + (group + 1), omc.parentPlayers);
            // i runs up to group inclusive, so the groups get 1, 2 and 3 players, 6 in all. Each
            // player has five marker children and two clips.
            for (int i = 0; i <= group; i++)
            {
                var p = Obj("Player" + (i + 1), players.transform);
                p.AddComponent<AudioSource>();
                var player = p.AddComponent<OneMoreChancePlayer>();
                player.winAlive = Obj("WinAlive", p.transform);
                player.loseAlive = Obj("LoseAlive", p.transform);
                player.deathNew = Obj("DeathNew", p.transform);
                player.deathOld = Obj("DeathOld", p.transform);
                player.shadow = Obj("Shadow", p.transform);
                player.audio_knife = Clip("audio_knife");
                player.audio_death = Clip("audio_death");
            }
        }
        omc.successText = Label("SuccessText", canvas, "Success!");
        omc.failedText = Label("FailedText", canvas, "Failed...");
        omc.scoreText = Label("Score", canvas);
        omc.bestScoreText = Label("BestScore", canvas);
        // The value label is a child of the frame, so hiding the frame hides the number too.
        omc.getDiaTextFrame = Ui("GetDiaFrame", canvas);
        omc.getDiaValue = Label("GetDiaValue", omc.getDiaTextFrame.transform);
        omc.diaImage = Picture("DiaImage", canvas).gameObject;
        omc.loadingScreen = Loading(canvas);
    }

    static void GameOver()
    {
        MainCamera();
        var canvas = Canvas();
        var over = Obj("GameOver").AddComponent<MainMenuGameOver>();
        over.scoreText = Label("Score", canvas);
        over.bestScoreText = Label("BestScore", canvas);
        var hearts = Ui("HeartFrame", canvas);
        over.heartValue = Label("HeartValue", hearts.transform);
        over.heartTime = Label("HeartTime", hearts.transform, "", false);
        // BtnMainMenu and BtnRetry each appear in two groups, so the same name exists under two
        // parents.
        over.OneButton = Ui("OneButton", canvas);
        Btn("BtnHeartCharge", over.OneButton.transform, over.OnClickHeartChargeButton);
        Btn("BtnMainMenu", over.OneButton.transform, over.GoMainMenu);
        over.TwoButton = Ui("TwoButton", canvas);
        Btn("BtnRetry", over.TwoButton.transform, over.GoRetry);
        Btn("BtnMainMenu", over.TwoButton.transform, over.GoMainMenu);
        Btn("BtnGameList", over.TwoButton.transform, over.GoGameList);
        over.TwoButton_SelectMode = Ui("TwoButton_SelectMode", canvas);
        Btn("BtnRetry", over.TwoButton_SelectMode.transform, over.GoRetry);
        Btn("BtnGameList", over.TwoButton_SelectMode.transform, over.GoGameList);
        over.heartAni = HeartAni(canvas).gameObject;
        over.loadingScreen = Loading(canvas);
    }
}
