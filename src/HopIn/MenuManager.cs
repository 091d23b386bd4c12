using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HopIn
{
    /// <summary>
    /// Just managing classic scripts like AddScore
    /// </summary>
    public class MenuManager : MonoBehaviour
    {
        /// <summary>
        /// GamePlayPanel, also hud
        /// </summary>
        public GameObject panelGamePlay;
        /// <summary>
        /// Panel that appears in the end of the game
        /// </summary>
        public GameObject panelEnd;
        /// <summary>
        /// Panel for choosing a character
        /// </summary>
        public GameObject panelCharacters;
        //in gameplay
        /// <summary>
        /// TapToJump object
        /// </summary>
        public GameObject tapToJump;
        /// <summary>
        /// NewRecord image object
        /// </summary>
        public GameObject imgBestScore;
        //in gameplay
        /// <summary>
        /// Gameplay current score, in HUD
        /// </summary>
        public GameObject score;

        //in end game
        /// <summary>
        /// Picked acorns in gameplay
        /// </summary>
        public GameObject acornQty;
        /// <summary>
        /// Picked acorns after end game
        /// </summary>
        public GameObject acornQtyEnd;

        /// <summary>
        /// Best and last score in gameplay
        /// </summary>
        public GameObject bestScoreGame;
        //in end game
        /// <summary>
        /// Last score in game under gameover image
        /// </summary>
        public GameObject lastScoreGame;
        /// <summary>
        /// Plus acorns video ad object after end game
        /// </summary>
        public GameObject plusAcornsVideoAd;
        /// <summary>
        /// ShowAdd value from acornsAfterVideoAd array
        /// </summary>
        public GameObject addedAcorns;
        /// <summary>
        /// Button for running video ad
        /// </summary>
        public GameObject btnVideoAdd;
        /// <summary>
        /// Current state of sound
        /// </summary>
        public GameObject iconSound;
        /// <summary>
        /// New character button, for choosing
        /// </summary>
        public GameObject btnNewCharacter;
        /// <summary>
        /// Sprite of the sound icon when sound is on
        /// </summary>
        public Sprite iconSoundOn;
        /// <summary>
        /// Sprite of the sound icon when sound is off
        /// </summary>
        public Sprite iconSoundOff;

        /// <summary>
        /// The priceForOneCharacter
        /// </summary>
        public int priceForOneCharacter = 100;
        /// <summary>
        /// Characters sprites, that have been earned
        /// </summary>
        public List<Sprite> characterSprites = new List<Sprite>();
        /// <summary>
        /// Configured number for add acorns after video ad; one of that is choosen randomly
        /// </summary>
        public List<int> acornsAfterVideoAd = new List<int>();
        /// <summary>
        /// Child of characterSprites from panelCharacters
        /// </summary>
        private List<GameObject> chidPanelChar = new List<GameObject>();

        /// <summary>
        /// Icon image of sound from iconSound object
        /// </summary>
        private Image imgSound;
        /// <summary>
        /// Image of dogs from panelCharacters
        /// </summary>
        private Image imgNewCharacter;

        /// <summary>
        /// HUD txt
        /// </summary>
        private Text txtScore;
        /// <summary>
        /// Txt bestScoreGame in game
        /// </summary>
        private Text txtBestScoreGame;
        /// <summary>
        /// txtLastScoreGame txt in game
        /// </summary>
        private Text txtLastScoreGame;

        /// <summary>
        /// Animation of best score in the start of the game
        /// </summary>
        private readonly string strBestScoreAnim = "IsNewBest";
        private GameManager gameManager;
        private Animator animBestScoreEnd;

        // instance
        public static MenuManager Instance = null;
        public delegate void Action();
        public static event Action OnRestart;

        /// <summary>
        /// Set only when ShowGameOverMenu offers the video button. AfterVideoAd adds it to the
        /// stored acorn balance, so without an offer it keeps its previous value, starting at 0.
        /// </summary>
        public int AccornsToAdd { get; private set; }

        private int bestScore;
        private int lastScore;
        /// <summary>
        /// New record appearence, which is equal to 1
        /// </summary>
        private int bestScoreTimesHit = 0;
        /// <summary>
        /// show interstitial ad if the remainder of the division equals 0
        /// </summary>
        private int gamesCount = 0;
        /// <summary>
        /// Color for New Record
        /// </summary>
        private Color32 colorBestScoreEnd;
        private AdsManager ads;
        private CharactersCtrl characterCtrl;

        /// <summary>
        /// Initialize the Singleton instance.
        /// </summary>
        private void Awake()
        {
            // if there is not instance
            if (Instance == null)
            {
                // Only the first MenuManager becomes Instance. A later one is neither stored nor
                // destroyed, and it still runs its own Awake and Start.
                Instance = this;
            }
            txtScore = score.GetComponent<Text>();
            txtBestScoreGame = bestScoreGame.GetComponent<Text>();
            txtLastScoreGame = lastScoreGame.GetComponent<Text>();

            // In selected mode the last-score line is hidden for the whole session. Start still
            // writes its text, but it is not shown.
            if (MainMenuGameManager.IsSelectedMode)
            {
                txtLastScoreGame.gameObject.SetActive(false);
            }
            imgSound = iconSound.GetComponent<Image>();
            animBestScoreEnd = imgBestScore.GetComponent<Animator>();

            // colorBestScoreEnd is assigned nowhere else, so this keeps its default RGB and forces
            // alpha: the result is opaque black (0, 0, 0, 255).
            colorBestScoreEnd = new Color32(colorBestScoreEnd.r, colorBestScoreEnd.g, colorBestScoreEnd.b, 255);
            ads = PersistentSingleton<AdsManager>.Instance;
            characterCtrl = GetComponent<CharactersCtrl>();
            //Panel child load
            foreach (RectTransform obj in panelCharacters.GetComponent<RectTransform>().transform)
            {
                // Children are collected in sibling order. BtnCharacterChoose pairs child i with
                // characterSprites[i], so the hierarchy order must match the sprite list.
                if (obj.name.Contains("Char"))
                {
                    chidPanelChar.Add(obj.gameObject);
                }
            }
            //Button child load
            foreach (RectTransform obj in btnNewCharacter.GetComponent<RectTransform>().transform)
            {
                // If no child has exactly this name, imgNewCharacter stays null, and every line
                // that reads or sets its sprite throws.
                if (obj.name == "ImgNewCharacter")
                {
                    imgNewCharacter = obj.GetComponent<Image>();
                }
            }

        }

        /// <summary>
        /// Set-up default state and display marker for the best score
        /// </summary>
        private void Start()
        {
            gameManager = GameManager.instance;
            bestScoreTimesHit = 0;
            gamesCount = 0;

            //Hide images objects in this scene
            imgBestScore.SetActive(false);
            tapToJump.SetActive(true);
            addedAcorns.SetActive(false);
            //read save stats
            bestScore = MainMenuGameManager.BestScore;
            txtBestScoreGame.text = "Best: " + bestScore;
            lastScore = PlayerPrefs.GetInt(MainMenuGameManager.SAVE_LASTSCORE);
            txtLastScoreGame.text = "Last: " + lastScore;
            //sound icon
            if (PlayerPrefsX.GetBool(gameManager.strIsSoundOn))
            {
                imgSound.sprite = iconSoundOn;
            }
            else
            {
                imgSound.sprite = iconSoundOff;
            }
            ShowScore();
            PanelsActivity(true, false, false);
        }

        /// <summary>
        /// Enable gameplay panel and replace score text for count loop 
        /// </summary>
        public void BtnPlay()
        {
            //It makes panel available on click and make it disable in the menu manager
            PanelsActivity(true, false, false);
            tapToJump.SetActive(true);

            animBestScoreEnd.SetBool(strBestScoreAnim, false);
            animBestScoreEnd.enabled = true;
            // Score is reset before the HUD text is built, so the countdown starts from the full
            // nClearCount.
            gameManager.Score = 0;

            if (!MainMenuGameManager.IsSelectedMode)
            {
                // Outside selected mode the HUD counts down. For example, nClearCount 20 with
                // Score 0 shows "20".
                txtScore.text = "" + (MainMenuGameManager.nClearCount - gameManager.Score).ToString();
                txtLastScoreGame.text = "Last :";
            }
            else
            {
                txtScore.text = "" + gameManager.Score.ToString();
                txtLastScoreGame.gameObject.SetActive(false);
            }

            imgBestScore.SetActive(false);
            bestScoreGame.SetActive(true);
            txtBestScoreGame.text = "Best: " + MainMenuGameManager.BestScore;

            bestScoreTimesHit = 0;
            ShowScore();
            //trigger restart, start game new score etc
            if (OnRestart != null)
                OnRestart();

            // Cleared only after the OnRestart handlers have run, so those handlers still see the
            // previous IsGameOver value.
            gameManager.IsGameOver = false;
        }

        /// <summary>
        /// Adjust sound PlayerPref and icon sprite
        /// </summary>
        public void BtnSound()
        {
            // Shows the opposite of the stored sound flag, then switches the flag to match.
            if (PlayerPrefsX.GetBool(gameManager.strIsSoundOn)) //if sound is on
            {
                imgSound.sprite = iconSoundOff; //sprite for off
            }
            else
            {
                imgSound.sprite = iconSoundOn;  //else sprite for on
            }
            PlayerPrefsX.SetBool(gameManager.strIsSoundOn, !PlayerPrefsX.GetBool(gameManager.strIsSoundOn));
        }

        /// <summary>
        /// Open page on cover buttons
        /// </summary>
        public void BtnFavorite()
        {
            Application.OpenURL("https://studio.example/favorite");
        }

        //add coins video ad from menu
        //end menu
        /// <summary>
        /// Plus multiple fix quantity to balance after video ad, show is in the end panel
        /// </summary>
        public void BtnVideoAd()
        {
            // While the AdsManager component is disabled, the tap does nothing.
            if (ads.enabled)
                ads.ShowRewardedVideo();
        }

        /// <summary>
        /// Adds the reward to the stored balance, then lets Check4NewCharacter spend it. For
        /// example, balance 90 plus 20 gives 110; with price 100 and an unearned character left,
        /// that character is unlocked, 10 remains, and the "+N" label stays hidden.
        /// </summary>
        public void AfterVideoAd()
        {
            PlayerPrefs.SetInt(gameManager.strAcorn, PlayerPrefs.GetInt(gameManager.strAcorn) + AccornsToAdd);
            btnVideoAdd.SetActive(false);
            Check4NewCharacter();
            if (!btnNewCharacter.activeInHierarchy)
            {
                addedAcorns.SetActive(true);
                print("After AccornsToAdd-> " + AccornsToAdd);
            }
        }


        //show characters
        public void BtnCharacterChoose()
        {
            PanelsActivity(false, false, true);

            // characterSprites is indexed with the same i as the panel children, so it needs at
            // least as many entries as chidPanelChar. The earned key is strIsEarned plus the
            // sprite name.
            for (int i = 0; i < chidPanelChar.Count; i++)
            {
                if (PlayerPrefsX.GetBool(gameManager.strIsEarned + characterSprites[i].name)) //if chars 
                {
                    // Assumes the first child of each slot is the lock image.
                    chidPanelChar[i].transform.GetChild(0).gameObject.SetActive(false); //ImgLock disable
                    Image imgChi = chidPanelChar[i].GetComponent<Image>();
                    imgChi.color = Color.white;
                    imgChi.sprite = characterSprites[i];

                }

            }
        }

        public void BtnInCharacterPanel(GameObject obj)
        {
            addedAcorns.SetActive(false);
            // The sprite name picks the character. Earned slots had their sprite replaced in
            // BtnCharacterChoose; a slot whose sprite name still contains "Btn" is ignored, and
            // the panel stays open.
            string nameChar = obj.GetComponent<Image>().sprite.name;
            if (!nameChar.Contains("Btn"))
            {
                characterCtrl.SetCharacter(nameChar);
                PanelsActivity(false, true, false);
            }
        }

        public void BtnNewCharacterSelect()
        {
            characterCtrl.SetCharacter(imgNewCharacter.sprite.name);

            // BtnPlay runs 0.1 s later on a coroutine of this component. StopAllCoroutines in
            // ShowScore(int, GameObject) would cancel it.
            StartCoroutine(WaitAndBtnPlay(0.1f));

        }
        IEnumerator WaitAndBtnPlay(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            BtnPlay();
        }

        public void BtnClose()
        {
            print("Cross");
            PanelsActivity(false, true, false);
        }

        //Save best score
        public void ShowScore(int addedScore, GameObject obj)
        {
            //add score when player hop in circle
            gameManager.Score += addedScore;
            // The run score and lastScore grow by the same amount on every call, acorns included,
            // since MovePlayer raises 1 for an acorn.
            lastScore += addedScore;

            //change the score text
            if (!MainMenuGameManager.IsSelectedMode)
            {
                txtScore.text = "" + (MainMenuGameManager.nClearCount - gameManager.Score).ToString();
                txtLastScoreGame.text = "Last: " + lastScore;
            }
            else
            {
                txtScore.text = "" + gameManager.Score.ToString();
            }

            // Best follows last as soon as it ties or passes it. It is written to storage only by
            // SaveScore.
            if (lastScore >= bestScore)
            {
                bestScore = lastScore;
                txtBestScoreGame.text = "Best: " + bestScore;
            }

            // Each acorn also adds one to the stored balance right away, independent of SaveScore.
            if (obj.name.Contains("Acorn"))
            {
                PlayerPrefs.SetInt(gameManager.strAcorn, PlayerPrefs.GetInt(gameManager.strAcorn) + 1);
            }

            //check if the game is over
            if (gameManager.Score >= MainMenuGameManager.nClearCount && !MainMenuGameManager.IsSelectedMode)
            {
                //stop any coroutines that may be running to allow the script to load a scene and record acorns
                StopAllCoroutines();
                // Scores are written before the scene changes. For example, with nClearCount 20
                // the 20th point lands here, when the HUD shows 0.
                SaveScore();
                MainMenuGameManager.GoWin();
            }
        }
        public void SaveScore()
        {
            // The stored best only ever rises.
            if (bestScore > MainMenuGameManager.BestScore)
            {
                MainMenuGameManager.BestScore = bestScore;
            }
            PlayerPrefs.SetInt(MainMenuGameManager.SAVE_LASTSCORE, lastScore);
        }


        IEnumerator WaitAndShowNewRecord(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);

            ++bestScoreTimesHit;
            if (gameManager.Score > MainMenuGameManager.BestScore)
            {
                MainMenuGameManager.BestScore = gameManager.Score;
            }
            // show marker in the gameplay
            imgBestScore.SetActive(true);
            // The marker shows on every call, but the sound plays only on the first hit since
            // Start or BtnPlay reset the counter.
            if (bestScoreTimesHit == 1)
            {
                // play sound
                AudioManager.instance.NewRecord();
            }
            bestScoreGame.SetActive(false);
        }


        /// <summary>
        /// Display score text in the start of the game. Edited for flexible selection of game mode
        /// </summary>
        public void ShowScore()
        {
            if (!MainMenuGameManager.IsSelectedMode)
            {
                txtScore.text = "" + (MainMenuGameManager.nClearCount - gameManager.Score).ToString();
            }
            else
            {
                txtScore.text = "" + gameManager.Score.ToString();
            }
        }

        //Show end panel gameplay
        public void ShowGameOverMenu()
        {
            gamesCount++;
            // The count of game-overs since Start is passed on; AdsManager decides from it whether
            // to show an ad.
            ads.ShowInterstitial(gamesCount);

            //panel end is activate, panel game play is deactivate
            PanelsActivity(false, true, false);

            addedAcorns.SetActive(false);

            //Self-balancing add after video
            int indexRandom = Random.Range(1, 4);
            // The integer Random.Range excludes its maximum and returns 1, 2 or 3, so the offer
            // comes on about one game-over in three, and only when an ad is ready.
            if (indexRandom == 2 && ads.IsReadyAd())
            {
                // if ads are ready and the random number equals 2 then show Add button
                btnVideoAdd.SetActive(true);
                //Random acorns(size of the array) according to configurations
                // Random.Range(0, Count) is always a valid index of the list set in the scene.
                AccornsToAdd = acornsAfterVideoAd[Random.Range(0, acornsAfterVideoAd.Count)];
            }
            else
            {
                //otherwise disable buttonAdd
                btnVideoAdd.SetActive(false);
            }
            if (bestScore < PlayerPrefs.GetInt(MainMenuGameManager.SAVE_LASTSCORE))
            {
                bestScore = MainMenuGameManager.BestScore;
            }
            // Runs after the video-button decision, so any unlock hides that button again.
            Check4NewCharacter();
        }
        //enough acorns check
        private void Check4NewCharacter()
        {
            int checkCharacter = 0;
            // Index 0 is never checked or unlocked here.
            for (int i = 1; i < characterSprites.Count; i++)
            {
                //if the amount of acorns is > some value && !one of the newbie chooses 
                if (PlayerPrefs.GetInt(gameManager.strAcorn) >= priceForOneCharacter && !PlayerPrefsX.GetBool(gameManager.strIsEarned + characterSprites[i].name))
                {
                    // The balance is re-read every iteration, so one call can unlock several
                    // characters. For example, 250 acorns at price 100 unlock two and leave 50;
                    // the button image shows the last one.
                    checkCharacter++;
                    //PlayerPrefsX to true for Entire game session 
                    PlayerPrefsX.SetBool(gameManager.strIsEarned + characterSprites[i].name, true);
                    //we send reward button to end panel
                    btnNewCharacter.SetActive(true);
                    //to show file with already randomly selected sprite
                    imgNewCharacter.sprite = characterSprites[i];

                    //-Acorns from the balance for the new character
                    PlayerPrefs.SetInt(gameManager.strAcorn, PlayerPrefs.GetInt(gameManager.strAcorn) - priceForOneCharacter);
                    //if the player gets a reward btnVideoAdd disable   
                    btnVideoAdd.SetActive(false);
                }
            }
            // The button is hidden only when this call unlocked nothing. Otherwise it stays active
            // from the unlock.
            if (checkCharacter == 0)
            {
                btnNewCharacter.SetActive(false);
            }
        }

        /// <summary>
        /// All three panels are set on every call, so exactly the requested ones end up active.
        /// </summary>
        private void PanelsActivity(bool isPanelGamePlayOn, bool isPanelEndOn, bool isPanelCharactersOn)
        {
            panelGamePlay.SetActive(isPanelGamePlayOn);
            panelEnd.SetActive(isPanelEndOn);
            panelCharacters.SetActive(isPanelCharactersOn);
        }

    }


}
