/*
 * Holds shared game state and the PlayerPrefs key names, and exposes itself through the static
 * instance so the other managers can reach it. Awake sets the instance, resets the score, caches
 * its own GameObject and CharactersCtrl, loads the acorn count and applies first-launch defaults.
 * Start fixes the frame rate and records how far the camera sits from the player along x.
 */
using UnityEngine;
using System.Collections.Generic;

namespace HopIn
{
    public class GameManager : MonoBehaviour
    {
        public GameObject mainCamera;
        public GameObject hurtsEffect;
        public Color32 generalColor;

        /// <summary>
        /// PlayerPrefs keys; any code that reads the same setting with a written-out string must
        /// use identical text.
        /// </summary>
        public readonly string strIsToTransparent = "IsToTransparent";
        public readonly string strIsScaleDown = "IsScaleDown";
        public readonly string strBestScore = "BestScore";
        public readonly string strIsSoundOn = "IsSoundOn";
        public readonly string strSessionCount = "SessionCount";
        public readonly string strAcorn = "acorns";
        public readonly string strSelectedCharacter = "SelectedCharacter";
        public readonly string strIsEarned = "IsEarned";

        //singletton
        public static GameManager instance = null;

        public List<string> CharactersEarned { get; set; }
        public GameObject ClassKeeper { get; private set; }
        public CharactersCtrl CharacterCtrlSc { get; private set; }
        public GameObject Player { get; set; }
        public int Score {get; set;}
        public int AcornQty { get; set; }
        public float Delta { get; set; }
        public float LineWidth { get; set; }
        public Color32 HurtRaysColor { get; set; }
        public bool IsGameOver { get; set; }

        void Awake()
        {

            if (instance == null)
            {
                instance = this;
            }

            Score = 0;
            ClassKeeper = this.gameObject;
            CharacterCtrlSc = GetComponent<CharactersCtrl>();
            CharactersEarned = new List<string>();
            // With no saved key this is 0, so a new install starts with no acorns.
            AcornQty = PlayerPrefs.GetInt(strAcorn);

            // A missing key reads as 0, so this branch runs only on the first launch. It turns
            // sound on by default, unless a choice was already saved.
            if (PlayerPrefs.GetInt(strSessionCount) == 0)
            {
                PlayerPrefs.SetInt(strSessionCount, PlayerPrefs.GetInt(strSessionCount) + 1);
                PlayerPrefsX.SetBool(strIsSoundOn, PlayerPrefsX.GetBool(strIsSoundOn, true));
            }
        }

        void Start()
        {
            Application.targetFrameRate = 60;
            IsGameOver = false;           
            // Example: a camera at x = 3 and a player at x = 0.5 give Delta = 2.5. Player must be
            // assigned before this Start runs.
            Delta = mainCamera.transform.position.x - Player.transform.position.x;
        }

    }
}
