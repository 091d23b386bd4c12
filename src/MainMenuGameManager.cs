/*
 * Static hub for saved-data keys, scene flow and run state shared across scenes. listSceneNumbers
 * holds the build indices of playable scenes not yet played this round: MenuSceneCount scenes are
 * skipped at the start of the build list and OnlySelectSceneCount at the end. GoNextScene and
 * GoGameScene take one index out of the pool. They refill the pool and raise nClearCount when it
 * is empty, and add ten hearts when a draw empties it. GoWin and GoLose record the result, route
 * to the result scenes and, on a loss, submit leaderboard scores. IsSelectedMode switches best
 * scores and loss handling between a per-stage track and an overall track.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MainMenuGameManager : MonoBehaviour {
    public enum LanguageText {
        NOTENOUGH_HEART = 0,
        NOTENOUGH_DIA,
        NOTENOUGH_HEART_REVIEW,
    }
    public static string SAVE_DIA = "Dia";
    public static string SAVE_LASTSCORE = "LastScore";
    public static string SAVE_BESTSCORE = "BestScore";
    public static string SAVE_STAGEBESTSCORE = "StageBestScore_";
    public static string SAVE_LIFECOUNT = "LifeCount";
    public static string SAVE_MAXLIFE = "MaxLife";
    public static string SAVE_ISWINLOSE = "IsWinLose";
    public static string SAVE_HEARTVALUE = "HeartValue";
    public static string SAVE_LASTHEARTUSETIME = "LastHeartUseTime";
    public static string SAVE_ISSELECTEDMODE = "IsSelectedMode";
    public static string SAVE_ISFIRSTSTAGE = "IsFirstStage";
    public static string SAVE_ISREVEIWCONFIRMED = "IsReviewConfirmed";
    public static string SAVE_GAMETIPSTAGEINDEX = "GameTipStageIndex";
    public static string SAVE_PREVPLAYEDGAME = "PrevPlayedGame";

    /// <summary>
    /// Static, so the remaining pool survives scene loads. Example: 30 scenes in the build give 30
    /// - 6 - 2 = 22 entries, indices 6 through 27.
    /// </summary>
    public static List<int> listSceneNumbers = new List<int>();
    public static int MenuSceneCount = 6;
    public static int OnlySelectSceneCount = 2;

    /// <summary>
    /// The property setters also save these to PlayerPrefs, but the getters return only these
    /// fields, so they start false on every launch.
    /// </summary>
    static bool bIsSelectedMode = false;
    static bool bIsFirstStage = false;

    /// <summary>
    /// Rises by one on each win, and GoWin pays the new value, so successive wins pay 1, 2, 3 dia.
    /// MainMenu and MainMenuGameOver reset it to 0.
    /// </summary>
    public static int nDiaReward = 0;
    /// <summary>
    /// Starts at 5 and rises by 5 each time an empty pool is refilled.
    /// </summary>
    public static int nClearCount = 5;


    static public bool IsSelectedMode {
        get {
            return bIsSelectedMode;
        }
        set {
            bIsSelectedMode = value;
            PlayerPrefsX.SetBool(SAVE_ISSELECTEDMODE, value);
        }
    }
    static public bool IsFirstStage {
        get {
            return bIsFirstStage;
        }
        set {
            bIsFirstStage = value;
            PlayerPrefsX.SetBool(SAVE_ISFIRSTSTAGE, value);
        }
    }
	/// <summary>
	/// In selected mode the key is "StageBestScore_" plus the active scene's name, so the value
	/// depends on which scene is loaded at call time.
	/// </summary>
	static public int BestScore{
		get{
            if (IsSelectedMode)
                return PlayerPrefs.GetInt(SAVE_STAGEBESTSCORE + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name, 0);
			return PlayerPrefs.GetInt(SAVE_BESTSCORE, 0);
		}
		// The setter only ever raises the stored value. For example, setting 40 over a stored 55
		// changes nothing.
		set{
            if (IsSelectedMode) {
                if(value > PlayerPrefs.GetInt(SAVE_STAGEBESTSCORE + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name, 0)) {
                    PlayerPrefs.SetInt(SAVE_STAGEBESTSCORE + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name, value);
                }
            }
            else {
			    if(value > PlayerPrefs.GetInt(SAVE_BESTSCORE, 0)) {
				    PlayerPrefs.SetInt(SAVE_BESTSCORE, value);
                }
            }
        }
	}

    void Awake() {
    }
    // Use this for initialization
    void Start () {
        // The pool is built only when empty, so coming back here keeps whatever is left of the
        // current round.
        if(listSceneNumbers.Count <= 0) {
            int nLength = UnityEngine.SceneManagement.SceneManager.sceneCountInBuildSettings - MenuSceneCount - OnlySelectSceneCount;
            for (int i = 0; i < nLength; i++) {
                listSceneNumbers.Add(i + MenuSceneCount);
            }

            for(int i = 0; i < listSceneNumbers.Count; i++) {
                Debug.Log("MainMenuGameManager 16 i=0" + listSceneNumbers[i]);
            }
        }
    }

    /// <summary>
    /// Both 3D and 2D gravity are restored before a stage loads. Random.Range with ints excludes
    /// its maximum, so the draw is always a valid position. Remove works by value, which takes out
    /// the drawn entry because the indices are unique. Example: pool {6, 9}, draw 9 leaves {6};
    /// drawing 6 empties it and adds ten hearts; the next call refills it and raises nClearCount
    /// from 5 to 10.
    /// </summary>
    static public void GoNextScene() {
        Physics.gravity = new Vector3(0f, -9.81f, 0f);
        Physics2D.gravity = new Vector2(0f, -9.81f);
        int nSceneCount = listSceneNumbers.Count;
        if (nSceneCount <= 0) {
            nClearCount += 5;

            int nLength = UnityEngine.SceneManagement.SceneManager.sceneCountInBuildSettings - MenuSceneCount - OnlySelectSceneCount;
            for (int i = 0; i < nLength; i++) {
                listSceneNumbers.Add(i + MenuSceneCount);
            }
            nSceneCount = listSceneNumbers.Count;
        }
        int nSceneIndex = listSceneNumbers[UnityEngine.Random.Range(0, nSceneCount)];
        listSceneNumbers.Remove(nSceneIndex);
        if (listSceneNumbers.Count <= 0) {
            int nHeartValue = PlayerPrefs.GetInt(MainMenuGameManager.SAVE_HEARTVALUE, 0);
            nHeartValue += 10;
            PlayerPrefs.SetInt(MainMenuGameManager.SAVE_HEARTVALUE, nHeartValue);
        }
        // LoadScene completes on the next frame, so the music switch below still runs. The music
        // object persists across scenes.
        UnityEngine.SceneManagement.SceneManager.LoadScene(nSceneIndex);
        MainMenuBGMControll.Play_BGM_GamePlay();
    }
    /// <summary>
    /// The stored value is a position in listSceneNumbers, the same kind of argument GoGameScene
    /// takes, not a build index. The pool is left unchanged, and an empty pool gives 0.
    /// </summary>
    static public void GoGameTipStage() {
        int nStageCount = listSceneNumbers.Count;
        int nStageIndex = UnityEngine.Random.Range(0, nStageCount);
        Debug.Log("GoGameTipStage 109 nLength=" + nStageCount + " nStageIndex=" + nStageIndex);
        PlayerPrefs.SetInt(SAVE_GAMETIPSTAGEINDEX, nStageIndex);
        UnityEngine.SceneManagement.SceneManager.LoadScene("GameTip2");
        MainMenuBGMControll.Play_BGM_GamePlay();
    }
    /// <summary>
    /// Works like GoNextScene, except the caller chooses the position. nIndex must be below the
    /// pool size after any refill, or the indexer throws.
    /// </summary>
    static public void GoGameScene(int nIndex) {
        Physics.gravity = new Vector3(0f, -9.81f, 0f);
        Physics2D.gravity = new Vector2(0f, -9.81f);
        int nSceneCount = listSceneNumbers.Count;
        if (nSceneCount <= 0) {
            nClearCount += 5;

            int nLength = UnityEngine.SceneManagement.SceneManager.sceneCountInBuildSettings - MenuSceneCount - OnlySelectSceneCount;
            for (int i = 0; i < nLength; i++) {
                listSceneNumbers.Add(i + MenuSceneCount);
            }
            nSceneCount = listSceneNumbers.Count;
        }
        int nSceneIndex = listSceneNumbers[nIndex];
        listSceneNumbers.Remove(nSceneIndex);
        if (listSceneNumbers.Count <= 0) {
            int nHeartValue = PlayerPrefs.GetInt(MainMenuGameManager.SAVE_HEARTVALUE, 0);
            nHeartValue += 10;
            PlayerPrefs.SetInt(MainMenuGameManager.SAVE_HEARTVALUE, nHeartValue);
        }
        UnityEngine.SceneManagement.SceneManager.LoadScene(nSceneIndex);
        MainMenuBGMControll.Play_BGM_GamePlay();
    }
    /// <summary>
    /// Rebuilds the full pool. A build with 8 or fewer scenes gives a length of 0 or less, leaving
    /// the pool empty.
    /// </summary>
    static public void ResetSceneList() {
        listSceneNumbers.Clear();

        int nLength = UnityEngine.SceneManagement.SceneManager.sceneCountInBuildSettings - MenuSceneCount - OnlySelectSceneCount;
        for (int i = 0; i < nLength; i++) {
            listSceneNumbers.Add(i + MenuSceneCount);
        }
    }
    /// <summary>
    /// Example: on the third win of a run, nDiaReward becomes 3 and three dia are added.
    /// SAVE_ISWINLOSE is 1 here and 0 in GoLose.
    /// </summary>
    static public void GoWin() {
        nDiaReward++;
        int nDia = PlayerPrefs.GetInt(SAVE_DIA, 0);
        nDia += nDiaReward;
        PlayerPrefs.SetInt(SAVE_DIA, nDia);

        IsFirstStage = false;

        PlayerPrefs.SetInt(SAVE_ISWINLOSE, 1);
        UnityEngine.SceneManagement.SceneManager.LoadScene("OneMoreChance");
    }
    /// <summary>
    /// In normal mode a life is taken (a missing key becomes -1), the loss is recorded, and the
    /// overall best is submitted. In selected mode the stage's best goes to the leaderboard
    /// matching the scene name, only when a PlayserviceSupport object exists and only for the names
    /// listed. Selected mode then goes to GameOver.
    /// </summary>
    static public void GoLose() {

        IsFirstStage = false;

        if(IsSelectedMode == false) {
            int nLifeCount = PlayerPrefs.GetInt(SAVE_LIFECOUNT, 0) - 1;
            PlayerPrefs.SetInt(SAVE_LIFECOUNT, nLifeCount);
            PlayerPrefs.SetInt(SAVE_ISWINLOSE, 0);
            UnityEngine.SceneManagement.SceneManager.LoadScene("OneMoreChance");
            // Still runs because the scene load is deferred. BestScore reads the overall key here
            // since selected mode is off.
            GooglePlayManager.Instance.SubmitScoreById("LEADERBOARD_ID_TOTAL", BestScore);
        }
        else {
            string strCurScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
            int nCurSceneBestScore = PlayerPrefs.GetInt(SAVE_STAGEBESTSCORE + strCurScene, 0);
            PlayserviceSupport playserviceSupport = (PlayserviceSupport)FindObjectOfType(typeof(PlayserviceSupport));
            if (playserviceSupport != null) {
                switch (strCurScene) {
                    case "wallBall":
                        GooglePlayManager.Instance.SubmitScoreById("LEADERBOARD_ID_WALLBALL", nCurSceneBestScore);
                        break;
                    case "StickHero":
                        GooglePlayManager.Instance.SubmitScoreById("LEADERBOARD_ID_STICKHERO", nCurSceneBestScore);
                        break;
                    case "RunFloor":
                        GooglePlayManager.Instance.SubmitScoreById("LEADERBOARD_ID_RUNFLOOR", nCurSceneBestScore);
                        break;
                    case "PlatformJumper":
                        GooglePlayManager.Instance.SubmitScoreById("LEADERBOARD_ID_PLATFORMJUMPER", nCurSceneBestScore);
                        break;
                    case "JumpUp":
                        GooglePlayManager.Instance.SubmitScoreById("LEADERBOARD_ID_JUMPUP", nCurSceneBestScore);
                        break;
                    case "HopIn":
                        GooglePlayManager.Instance.SubmitScoreById("LEADERBOARD_ID_HOPIN", nCurSceneBestScore);
                        break;
                    case "GeometryJump":
                        GooglePlayManager.Instance.SubmitScoreById("LEADERBOARD_ID_GEOMETRYJUMP", nCurSceneBestScore);
                        break;
                    case "DoneFall":
                        GooglePlayManager.Instance.SubmitScoreById("LEADERBOARD_ID_DONEFALL", nCurSceneBestScore);
                        break;
                    case "ColorPath":
                        GooglePlayManager.Instance.SubmitScoreById("LEADERBOARD_ID_COLORPATH", nCurSceneBestScore);
                        break;
                    case "TrioScene":
                        GooglePlayManager.Instance.SubmitScoreById("LEADERBOARD_ID_TRIOSCENE", nCurSceneBestScore);
                        break;
                    case "Branches":
                        GooglePlayManager.Instance.SubmitScoreById("LEADERBOARD_ID_BRANCHES", nCurSceneBestScore);
                        break;
                    case "CircleLeap":
                        GooglePlayManager.Instance.SubmitScoreById("LEADERBOARD_ID_CIRCLELEAP", nCurSceneBestScore);
                        break;
                    case "SwitchTheGravity":
                        GooglePlayManager.Instance.SubmitScoreById("LEADERBOARD_ID_SWITCHTHEGRAVITY", nCurSceneBestScore);
                        break;
                    case "Zero":
                        GooglePlayManager.Instance.SubmitScoreById("LEADERBOARD_ID_ZERO", nCurSceneBestScore);
                        break;
                    case "BrickTower":
                        GooglePlayManager.Instance.SubmitScoreById("LEADERBOARD_ID_BRICKTOWER", nCurSceneBestScore);
                        break;
                    case "NinjaHero":
                        GooglePlayManager.Instance.SubmitScoreById("LEADERBOARD_ID_NINJAHERO", nCurSceneBestScore);
                        break;
                }
            }

            // MainMenuGameOver reads this name to show the stage's best score and to reload the
            // stage on retry.
            PlayerPrefs.SetString(SAVE_PREVPLAYEDGAME, strCurScene);
            UnityEngine.SceneManagement.SceneManager.LoadScene("GameOver");
            MainMenuBGMControll.Play_BGM_MainMenu();
        }
    }
    /// <summary>
    /// Both menu routes mark the next stage as the first.
    /// </summary>
    static public void GoStageSelectScene() {
        IsFirstStage = true;
        UnityEngine.SceneManagement.SceneManager.LoadScene("StageSelect");
    }
    static public void GoMainMenu() {
        IsFirstStage = true;
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
    }
    /// <summary>
    /// Unlock flags are keyed "IsOpenedStage_" plus the stage name, and a missing key means locked.
    /// </summary>
    static public bool IsOpenedStage(string strStage) {
        return PlayerPrefsX.GetBool("IsOpenedStage_" + strStage, false);
    }
    static public void SetOpenedStage(string strStage, bool bIsOpened) {
        PlayerPrefsX.SetBool("IsOpenedStage_" + strStage, bIsOpened);
    }
    /// <summary>
    /// Each message has a Korean branch and an English default, chosen by
    /// Application.systemLanguage.
    /// </summary>
    static public string getLocaleText(LanguageText text) {
        switch(text) {
            case LanguageText.NOTENOUGH_HEART:
                switch(Application.systemLanguage) {
                    case SystemLanguage.Korean: return "";
                    default:return "Heart is insufficient. Do you want to buy heart?";
                }
            case LanguageText.NOTENOUGH_DIA:
                switch (Application.systemLanguage) {
                    case SystemLanguage.Korean: return "";
                    default: return "Ticket is insufficient. Do you want to buy tickets?";
                }
            case LanguageText.NOTENOUGH_HEART_REVIEW:
                switch (Application.systemLanguage) {
                    case SystemLanguage.Korean: return "";
                    default: return "If you can write a review, you will receive 10 warning letter.";
                }
        }

        return "";
    }
}
