/*
 * Runs the main menu screen. On start it restores gravity and resets the per-run counters in
 * MainMenuGameManager. It shows the stored best score, sound state, hearts and dia, and creates
 * one persistent instance each of the music, JSON and purchase objects if none exists. Hearts pay
 * for runs: GoGame spends one and starts a run with three lives after a one-second delay. While
 * hearts are at zero, UpdateHeartTime polls every half second and UpdateHeartValue adds five
 * hearts once 180 seconds have passed since the last recorded use. Each dialog callback is
 * subscribed when the shared dialog opens and unsubscribes itself once answered.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MainMenu : MonoBehaviour {
    public Text bestScoreText;
    public GameObject soundOn;
    public Text heartValue;
    public Text diaValue;
    public GameObject heartAni;
    public Text heartTime;

    /// <summary>
    /// Set once GoGame spends a heart, and never cleared by this component. It blocks repeat taps
    /// and the stage-select and tip buttons during the one-second delay before the run loads.
    /// </summary>
    bool bIsGoGame;

    public MainMenuBGMControll bgmControll;
    public MainMenuJsonManager jsonManager;
    public MainMenuPurchase purchase;

    public CommonDialog dialog;
    public CommonMessage message;
    /// <summary>
    /// Assigned in Start, so it points at the most recently started menu.
    /// </summary>
    public static MainMenu Instance;

    // Use this for initialization
    void Start () {
        Instance = this;
        // Physics2D.gravity persists across scene loads, so only the y part is restored here and x
        // keeps its current value.
        Vector2 gravity = Physics2D.gravity;
        gravity.y = -9.81f;
        Physics2D.gravity = gravity;

        bestScoreText.text = "" + MainMenuGameManager.BestScore;

        if (PlayerPrefsX.GetBool("IsSoundOn", true)) {
            soundOn.SetActive(true);
        }
        else {
            soundOn.SetActive(false);
        }

        // A missing key gives 10 hearts on first launch. Polling starts even when the refill
        // happens at once; its first tick then sees a positive count and cancels itself.
        int nHeartValue = PlayerPrefs.GetInt(MainMenuGameManager.SAVE_HEARTVALUE, 10);
        if(nHeartValue <= 0) {
            nHeartValue = UpdateHeartValue(nHeartValue);
            InvokeRepeating("UpdateHeartTime", 0f, 0.5f);
        }
        // Written back so that the default or a refilled count is actually stored.
        PlayerPrefs.SetInt(MainMenuGameManager.SAVE_HEARTVALUE, nHeartValue);
        heartValue.text = nHeartValue.ToString();

        // Stored back so the key exists from the first visit, defaulting to 0.
        int nDia = PlayerPrefs.GetInt(MainMenuGameManager.SAVE_DIA, 0);
        diaValue.text = nDia.ToString();
        PlayerPrefs.SetInt(MainMenuGameManager.SAVE_DIA, nDia);

        // nDiaReward restarts the escalating win payout, and 5 is the base value that pool refills
        // raise in steps of 5.
        MainMenuGameManager.nDiaReward = 0;
        MainMenuGameManager.nClearCount = 5;

        // Refills the pool with every playable scene. The IsSelectedMode setter also writes the
        // flag to PlayerPrefs.
        MainMenuGameManager.ResetSceneList();
        MainMenuGameManager.IsSelectedMode = false;

        // Instantiating runs the clone's Awake, which sets MainMenuBGMControll.Instance, so the
        // Play_BGM_MainMenu call at the end finds it. DontDestroyOnLoad keeps the single clone
        // alive across scenes, and the null checks stop later visits from making more.
        if (MainMenuBGMControll.Instance == null) {
            GameObject bgm = Instantiate(bgmControll.gameObject);
            DontDestroyOnLoad(bgm);
        }
        if(MainMenuJsonManager.Instance == null) {
            GameObject jsonManager = Instantiate(this.jsonManager.gameObject);
            DontDestroyOnLoad(jsonManager);
        }
        if(MainMenuPurchase.Instance == null) {
            GameObject purchase = Instantiate(this.purchase.gameObject);
            DontDestroyOnLoad(purchase);
        }
        // The purchase object is told about this menu's text fields on every visit, as the other
        // screens point it at their own.
        MainMenuPurchase.Instance.heartValue = heartValue;
        MainMenuPurchase.Instance.diaValue = diaValue;
        // Does nothing if sound is switched off.
        MainMenuBGMControll.Play_BGM_MainMenu();
    }

    /// <summary>
    /// Called by InvokeRepeating every 0.5 s while hearts are zero. When the refill lands, it shows
    /// the new count, hides the countdown and stops the repeat; until then the label keeps showing
    /// the old count.
    /// </summary>
    void UpdateHeartTime() {
        int nHeartValue = UpdateHeartValue(PlayerPrefs.GetInt(MainMenuGameManager.SAVE_HEARTVALUE, 10));
        if (nHeartValue > 0) {
            heartValue.text = nHeartValue.ToString();
            heartTime.gameObject.SetActive(false);
            CancelInvoke("UpdateHeartTime");
        }
    }
    /// <summary>
    /// Time is taken as whole seconds since 1970. The remaining wait is 180 minus the seconds since
    /// SAVE_LASTHEARTUSETIME. Example: last use at 1000 and now 1100 leaves 80 s, shown as "1:20".
    /// From 1180 onward the wait is at or below zero, so five hearts are added and the current time
    /// becomes the new last-use time, which restarts the 180 s window. A missing last-use key (0)
    /// makes the elapsed time huge, so the refill is immediate.
    /// </summary>
    int UpdateHeartValue(int nHeartValue) {
        heartTime.gameObject.SetActive(true);
        DateTime currentTime = DateTime.Now.ToLocalTime();
        TimeSpan ts = currentTime - new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
        int nUnixTime = (int)ts.TotalSeconds;
        int nStayTime = 180 - (nUnixTime - PlayerPrefs.GetInt(MainMenuGameManager.SAVE_LASTHEARTUSETIME, 0));
        if (nStayTime <= 0) {
            PlayerPrefs.SetInt(MainMenuGameManager.SAVE_LASTHEARTUSETIME, nUnixTime);
            nStayTime = 0;
            heartTime.text = "";
            nHeartValue += 5;
            PlayerPrefs.SetInt(MainMenuGameManager.SAVE_HEARTVALUE, nHeartValue);
        }
        else {
            // Minutes and zero-padded seconds, for example 125 s becomes "2:05".
            heartTime.text = "" + (nStayTime / 60) + ":" + ((nStayTime % 60).ToString("00"));
        }

        return nHeartValue;
    }
    /// <summary>
    /// Escape is the Android back key. The isActiveAndEnabled check stops the handler being
    /// subscribed twice while the dialog is already open.
    /// </summary>
    void Update() {
        if (Input.GetKeyUp(KeyCode.Escape)) {
            if (!dialog.isActiveAndEnabled) {
                dialog.gameObject.SetActive(true);
                dialog.textMessage.text = "Exit Game?";
                dialog.ActionComplete += OnCompleteExitGame;
            }
        }
    }
    /// <summary>
    /// Unsubscribes after any answer so that the next exit prompt does not stack handlers.
    /// </summary>
    void OnCompleteExitGame(AndroidDialogResult res) {
        if (res == AndroidDialogResult.YES) {
            Application.Quit();
        }
        dialog.ActionComplete -= OnCompleteExitGame;
    }
    /// <summary>
    /// With no hearts, the first refusal offers the review reward and every later one offers a
    /// purchase; no run starts in either case. Otherwise one heart is spent, the heart animation
    /// plays, and the run loads after one second.
    /// </summary>
    public void GoGame() {
        if (bIsGoGame)
            return;

        StopAllCoroutines();
        int nHeartValue = PlayerPrefs.GetInt(MainMenuGameManager.SAVE_HEARTVALUE, 10);
        if(nHeartValue <= 0) {
            // The flag is saved before the player answers, so the review offer appears only once
            // whether it is accepted or declined.
            if(!PlayerPrefsX.GetBool(MainMenuGameManager.SAVE_ISREVEIWCONFIRMED, false)) {
                PlayerPrefsX.SetBool(MainMenuGameManager.SAVE_ISREVEIWCONFIRMED, true);
                if (!dialog.isActiveAndEnabled) {
                    dialog.gameObject.SetActive(true);
                    dialog.textMessage.text = "If you can write a review, you will receive 10 warning letter";
                    dialog.ActionComplete += OnReviewConfirmed;
                }
            }
            else {
                if (!dialog.isActiveAndEnabled) {
                    dialog.gameObject.SetActive(true);
                    dialog.textMessage.text = "Ticket is insufficient. Do you want to buy tickets?";
                    dialog.ActionComplete += OnTicketBuyConfirmed;
                }
            }
            return;
        }
        nHeartValue--;
        bIsGoGame = true;
        // The timestamp is written only when the last heart is spent, so the 180 s refill counts
        // from that moment.
        if(nHeartValue <= 0) {
            DateTime currentTime = DateTime.Now.ToLocalTime();
            TimeSpan ts = currentTime - new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
            PlayerPrefs.SetInt(MainMenuGameManager.SAVE_LASTHEARTUSETIME, (int)ts.TotalSeconds);
        }
        PlayerPrefs.SetInt(MainMenuGameManager.SAVE_HEARTVALUE, nHeartValue);
        heartValue.text = nHeartValue.ToString();
        heartAni.SetActive(true);
        heartAni.transform.localPosition = new Vector3(169f, -1184f, -18.99985f);
        // The delay lets the heart animation play; bIsGoGame keeps the other buttons inert
        // meanwhile.
        Invoke("GoGameInvoke", 1f);
    }
    void OnTicketBuyConfirmed(AndroidDialogResult res) {
        switch (res) {
            case AndroidDialogResult.YES:
                MainMenuPurchase.Instance.HeartCharge();
                break;
            case AndroidDialogResult.NO:
                break;
        }
        dialog.ActionComplete -= OnTicketBuyConfirmed;
    }
    /// <summary>
    /// Yes opens the store page and adds 10 hearts at once; No only unsubscribes.
    /// </summary>
    void OnReviewConfirmed(AndroidDialogResult res) {
        switch(res) {
            case AndroidDialogResult.YES:
                Application.OpenURL("market://details?id=com.belmeria.multigame");
                // No default is given here, so a missing key reads as 0.
                int nHeartValue = PlayerPrefs.GetInt(MainMenuGameManager.SAVE_HEARTVALUE);
                nHeartValue += 10;
                heartValue.text = nHeartValue.ToString();
                PlayerPrefs.SetInt(MainMenuGameManager.SAVE_HEARTVALUE, nHeartValue);
                break;
            case AndroidDialogResult.NO:break;
        }
        dialog.ActionComplete -= OnReviewConfirmed;
    }
    /// <summary>
    /// Starts a fresh run with score 0 and three lives out of a maximum of three. GoGameTipStage
    /// then picks a random position in the scene pool and loads the tip scene.
    /// </summary>
    void GoGameInvoke() {
        PlayerPrefs.SetInt(MainMenuGameManager.SAVE_LASTSCORE, 0);
        PlayerPrefs.SetInt(MainMenuGameManager.SAVE_LIFECOUNT, 3);
        PlayerPrefs.SetInt(MainMenuGameManager.SAVE_MAXLIFE, 3);

        MainMenuGameManager.GoGameTipStage();
    }
    /// <summary>
    /// The indicator object's active state serves as the current setting.
    /// </summary>
    public void SoundOnOff() {
        if(soundOn.activeInHierarchy) {
            soundOn.SetActive(false);
            PlayerPrefsX.SetBool("IsSoundOn", false);
            MainMenuBGMControll.StopBGM();
        }
        else {
            soundOn.SetActive(true);
            // The preference must be true before this call, because Play_BGM_MainMenu checks it
            // and would otherwise return without playing.
            PlayerPrefsX.SetBool("IsSoundOn", true);
            MainMenuBGMControll.Play_BGM_MainMenu();
        }
    }
    /// <summary>
    /// Ignored once a run is starting.
    /// </summary>
    public void GoStageSelect() {
        if (bIsGoGame)
            return;

        MainMenuGameManager.GoStageSelectScene();
    }
    public void OnClickButtonCharge() {
        MainMenuPurchase.Instance.HeartCharge();
    }
    public void OnClickButtonDiaCharge() {
        MainMenuPurchase.Instance.DiaCharge();
    }
    public void OnClickButtonTip() {
        if (bIsGoGame)
            return;

        UnityEngine.SceneManagement.SceneManager.LoadScene("GameTip");
    }
    public void OnClickArchive() {
        GooglePlayManager.Instance.ShowAchievementsUI();
    }
}
