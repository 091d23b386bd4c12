/*
 * Holds three music clips and one AudioSource, reached through a static Instance that Awake sets,
 * so any scene can switch tracks. Each Play_ method returns silently while the saved IsSoundOn
 * flag is false.
 */
using UnityEngine;

public class MainMenuBGMControll : MonoBehaviour {
    public AudioClip bgm_mainmenu;
    public AudioClip bgm_gameplay;
    public AudioClip bgm_result;

    public AudioSource audioSource;

    /// <summary>
    /// The static methods dereference this, so they throw while no instance has woken.
    /// </summary>
    static public MainMenuBGMControll Instance = null;

    void Awake() {
        Instance = this;
    }

    static public void Play_BGM_MainMenu() {
        if (!PlayerPrefsX.GetBool("IsSoundOn", true))
            return;

        Instance.audioSource.clip = Instance.bgm_mainmenu;
        Instance.audioSource.Play();
    }

    static public void Play_BGM_GamePlay() {
        if (!PlayerPrefsX.GetBool("IsSoundOn", true))
            return;

        Instance.audioSource.clip = Instance.bgm_gameplay;
        Instance.audioSource.Play();
    }

    static public void Play_BGM_Result() {
        if (!PlayerPrefsX.GetBool("IsSoundOn", true))
            return;

        Instance.audioSource.clip = Instance.bgm_result;
        Instance.audioSource.Play();
    }
    static public void StopBGM() {
        Instance.audioSource.Stop();
    }
}
