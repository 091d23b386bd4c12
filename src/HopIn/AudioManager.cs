/*
 * Plays the game's sound effects as one-shot clips, each at its own volume set in the Inspector,
 * and only when the saved IsSoundOn preference is true (true when never saved). The clips play
 * through the AudioSource on the player object, except the bounce sound, which uses the
 * AudioSource on the main camera. Both sources are looked up in Start through
 * GameManager.instance, so GameManager must have set its instance before then, and
 * ReloadPlayerAudio repeats the player lookup.
 */
using UnityEngine;

namespace HopIn
{
    public class AudioManager : MonoBehaviour
    {

        /// <summary>
        /// Set by the first AudioManager to wake; a later one leaves it pointing at the first.
        /// </summary>
        public static AudioManager instance = null;

        public AudioClip soundHop;
        public AudioClip soundGameOver;
        public AudioClip soundAcornPickup;
        public AudioClip soundInCircle;
        public AudioClip soundBounce;
        public AudioClip soundNewRecord;

        GameManager gameManager;
        AudioSource playerAudio;
        AudioSource mainCameraAudio;

        [Range(0.0f, 1.0f)]
        public float volumeHop;

        [Range(0.0f, 1.0f)]
        public float volumeGameOver;

        [Range(0.0f, 1.0f)]
        public float volumeAcornPickup;

        [Range(0.0f, 1.0f)]
        public float volumeInCircle;

        [Range(0.0f, 1.0f)]
        public float volumeBounce;

        [Range(0.0f, 1.0f)]
        public float volumeNewRecord;

        void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }
        }
    
        void Start()
        {
            gameManager = GameManager.instance;
            playerAudio = gameManager.Player.GetComponent<AudioSource>();
            mainCameraAudio = gameManager.mainCamera.GetComponent<AudioSource>();
        }

        public void NewRecord()
        {
            // The key is written out here and must stay equal to GameManager.strIsSoundOn, or this
            // check would read a different preference from the one saved at first launch.
            if (PlayerPrefsX.GetBool("IsSoundOn", true))
            {
                playerAudio.PlayOneShot(soundNewRecord, volumeNewRecord);
            }
        }

        public void PlayHop()
        {
            if (PlayerPrefsX.GetBool("IsSoundOn", true))
            {
                playerAudio.PlayOneShot(soundHop, volumeHop);
            }
        }

        public void PlayGameOver()
        {
            if (PlayerPrefsX.GetBool("IsSoundOn", true))
            {
                playerAudio.PlayOneShot(soundGameOver, volumeGameOver);
            }
        }

        public void PlayInCircle()
        {
            if (PlayerPrefsX.GetBool("IsSoundOn", true))
            {
                playerAudio.PlayOneShot(soundInCircle, volumeInCircle);
            }
        }

        public void PlayBounce()
        {
            if (PlayerPrefsX.GetBool("IsSoundOn", true))
            {
                mainCameraAudio.PlayOneShot(soundBounce, volumeBounce);
            }
        }

        public void PlayAcornPickup()
        {
            if (PlayerPrefsX.GetBool("IsSoundOn", true))
            {
                playerAudio.PlayOneShot(soundAcornPickup, volumeAcornPickup);
            }
        }

        public void ReloadPlayerAudio()
        {
            // Fetches the AudioSource again from whatever object GameManager.Player points to now,
            // so sounds after a restart come from that object.
            playerAudio = gameManager.Player.GetComponent<AudioSource>();
        }

    }
}
