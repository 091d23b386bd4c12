/*
 * Shows the finished run's score and best score, with buttons to retry or leave. In normal mode
 * the button layout depends on whether hearts remain. It runs the same 180-second, five-heart
 * refill timer as the main menu and resets the scene pool. In selected mode hearts are hidden, and
 * retry reloads the stage saved in SAVE_PREVPLAYEDGAME by name. A normal-mode retry spends a
 * heart, restores three lives and, after one second, loads a random stage through GoNextScene.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MainMenuGameOver : MonoBehaviour {

    public Text scoreText;
    public Text bestScoreText;
    public Text heartValue;
    public Text heartTime;
    public GameObject OneButton, TwoButton;
    public GameObject TwoButton_SelectMode;
    public GameObject heartAni;

    bool bIsGoGame;

    public GameObject loadingScreen;

    // Use this for initialization
    void Start() {
        // Resets the run counters so the next run starts at the base values.
        MainMenuGameManager.nClearCount = 5;
        MainMenuGameManager.nDiaReward = 0;

        MainMenuBGMControll.StopBGM();

        if (MainMenuGameManager.IsSelectedMode == false) {
            scoreText.text = "" + PlayerPrefs.GetInt(MainMenuGameManager.SAVE_LASTSCORE);
            bestScoreText.text = "Your best score is " + PlayerPrefs.GetInt(MainMenuGameManager.SAVE_BESTSCORE);

            int nHeartValue = PlayerPrefs.GetInt(MainMenuGameManager.SAVE_HEARTVALUE);

            TwoButton_SelectMode.SetActive(false);
            if (nHeartValue <= 0) {
                OneButton.SetActive(true);
                TwoButton.SetActive(false);
            }
            else {
                OneButton.SetActive(false);
                TwoButton.SetActive(true);
            }

            if (nHeartValue <= 0) {
                nHeartValue = UpdateHeartValue(nHeartValue);
                InvokeRepeating("UpdateHeartTime", 0f, 0.5f);
            }
            PlayerPrefs.SetInt(MainMenuGameManager.SAVE_HEARTVALUE, nHeartValue);
            heartValue.text = nHeartValue.ToString();
            // Points the persistent purchase object at this screen's label, so a heart purchase
            // updates the count shown here.
            MainMenuPurchase.Instance.heartValue = heartValue;

            // A new run starts from a full pool.
            MainMenuGameManager.ResetSceneList();
        }
        else {
            scoreText.text = "" + PlayerPrefs.GetInt(MainMenuGameManager.SAVE_LASTSCORE);
            string strPrevPlayedGame = PlayerPrefs.GetString(MainMenuGameManager.SAVE_PREVPLAYEDGAME);
            bestScoreText.text = "Your best score is " + PlayerPrefs.GetInt(MainMenuGameManager.SAVE_STAGEBESTSCORE + strPrevPlayedGame);

            TwoButton_SelectMode.SetActive(true);
            OneButton.SetActive(false);
            TwoButton.SetActive(false);
            // Hides the whole heart panel through the label's parent.
            heartValue.transform.parent.gameObject.SetActive(false);
        }
    }
    public void OnClickHeartChargeButton() {
        if (bIsGoGame)
            return;

        MainMenuPurchase.Instance.HeartCharge();
    }
    void UpdateHeartTime() {
        int nHeartValue = UpdateHeartValue(PlayerPrefs.GetInt(MainMenuGameManager.SAVE_HEARTVALUE, 10));
        if (nHeartValue > 0) {
            heartValue.text = nHeartValue.ToString();
            heartTime.gameObject.SetActive(false);
            CancelInvoke("UpdateHeartTime");
        }
    }
    /// <summary>
    /// Same countdown as the main menu's. Once the refill lands it also switches to the two-button
    /// layout.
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

            OneButton.SetActive(false);
            TwoButton.SetActive(true);
        }
        else {
            heartTime.text = "" + (nStayTime / 60) + ":" + ((nStayTime % 60).ToString("00"));
        }

        return nHeartValue;
    }

    // Update is called once per frame
    void Update() {
    }
    public void GoMainMenu() {
        if (bIsGoGame)
            return;

        MainMenuGameManager.IsFirstStage = true;

        UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
    }
    public void GoGameList() {
        if (bIsGoGame)
            return;

        UnityEngine.SceneManagement.SceneManager.LoadScene("StageSelect");
    }
    /// <summary>
    /// Normal mode takes one heart, clamped at zero, and reaching zero stamps the start of the
    /// refill wait. Selected mode costs nothing, skips the bIsGoGame guard, and reloads the
    /// previous stage immediately with gameplay music.
    /// </summary>
    public void GoRetry() {
        if (MainMenuGameManager.IsSelectedMode == false) {
            if (bIsGoGame)
                return;

            bIsGoGame = true;

            heartAni.SetActive(true);

            int nHeartValue = PlayerPrefs.GetInt(MainMenuGameManager.SAVE_HEARTVALUE, 0);
            nHeartValue--;
            if (nHeartValue < 0)
                nHeartValue = 0;
            if (nHeartValue == 0) {
                DateTime currentTime = DateTime.Now.ToLocalTime();
                TimeSpan ts = currentTime - new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
                PlayerPrefs.SetInt(MainMenuGameManager.SAVE_LASTHEARTUSETIME, (int)ts.TotalSeconds);
            }
            heartValue.text = nHeartValue.ToString();
            PlayerPrefs.SetInt(MainMenuGameManager.SAVE_HEARTVALUE, nHeartValue);

            PlayerPrefs.SetInt(MainMenuGameManager.SAVE_LASTSCORE, 0);
            PlayerPrefs.SetInt(MainMenuGameManager.SAVE_LIFECOUNT, 3);
            PlayerPrefs.SetInt(MainMenuGameManager.SAVE_MAXLIFE, 3);

            // The one-second delay matches the heart animation started above.
            Invoke("GoGameScene", 1f);
        }
        else {
            PlayerPrefs.SetInt(MainMenuGameManager.SAVE_LASTSCORE, 0);
            MainMenuBGMControll.Play_BGM_GamePlay();
            UnityEngine.SceneManagement.SceneManager.LoadScene(PlayerPrefs.GetString(MainMenuGameManager.SAVE_PREVPLAYEDGAME));
        }
    }

    /// <summary>
    /// The loading screen is shown first because GoNextScene loads the stage right away.
    /// </summary>
    void GoGameScene() {
        loadingScreen.SetActive(true);
        MainMenuGameManager.GoNextScene();
    }
}
