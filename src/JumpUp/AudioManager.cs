/*
 * Plays the game's sound effects from a persistent singleton whose clips and per-clip volumes are
 * set in the Inspector. Awake takes the player's and main camera's AudioSource components from
 * GameManager. The jump plays on the player source and the other one-shots play on the camera
 * source, each only while the "IsSoundOn" preference is true, with a missing key read as on.
 * SoundChangeVolume flips the flag stored under GameManager's IS_SOUND_ON__PREFS key and mutes or
 * restores both sources. PlayMoveObj is meant to be called repeatedly to fade a moving object's
 * own source.
 */
using UnityEngine;

namespace JumpUp
{
	/// <summary>
	/// Аудио менеджер
	/// </summary>
	public class AudioManager : PersistentSingleton<AudioManager> {
		public AudioClip soundJump;
		public AudioClip soundGameOver;
		public AudioClip soundCoin;
		public AudioClip soundSuccess;
		[Range( 0f, 1f )]
		public float volumeJump;
		[Range( 0f, 1f )]
		public float volumeGameOver;
		[Range( 0f, 1f )]
		public float volumeCoin;
		[Range( 0f, 1f )]
		public float volumeSuccess;
		
		private GameManager gameManager;
		[HideInInspector]
		public AudioSource playerAudio;
		private AudioSource mainCameraAudio;
		public override void Awake()
		{
			// GameManager's Player and MainCamera must already be assigned when this runs, since
			// both are dereferenced right away.
			gameManager = PersistentSingleton<GameManager>.Instance;
			playerAudio = gameManager.Player.GetComponent<AudioSource>();
			mainCameraAudio = gameManager.MainCamera.GetComponent<AudioSource>(); 
		}
		/// <summary>
		/// Переключение звука вкл/выкл
		/// </summary>
		public void SoundChangeVolume () {
			if(PlayerPrefsX.GetBool(gameManager.IS_SOUND_ON__PREFS)) {
				PlayerPrefsX.SetBool(gameManager.IS_SOUND_ON__PREFS, false);
				playerAudio.volume = 0.0f;
				mainCameraAudio.volume = 0.0f; 
			}
			else {
				PlayerPrefsX.SetBool(gameManager.IS_SOUND_ON__PREFS, true);
				playerAudio.volume = 1.0f;
				mainCameraAudio.volume = 1.0f;
			}
		}
		/// <summary>
		/// Плавная размпишивание клипа вне обзора
		/// </summary>
		/// <param name="objAudio">Object audio.</param>
		/// <param name="movingObject">Moving object.</param>
		public void PlayMoveObj(AudioSource objAudio, Transform movingObject) {
			if(!PlayerPrefsX.GetBool("IsSoundOn",true)) {
				objAudio.volume = 0.0f;
				return;
			}
			if(gameManager.PauseStatus == GameManager.Pause.Disable &&
			   gameManager.IsGameOver == false) {
				// Volume falls linearly with the vertical gap to the player: an object 2.25 units
				// away gives ratio 0.5 and volume 0.5, and at 4.5 units it reaches zero.
				float delta = Mathf.Abs(gameManager.Player.position.y - movingObject.position.y);
				if(gameManager.Player.position.y - movingObject.position.y > 4.5f ) {
					objAudio.volume = 0.0f;
				}
				float ratio = delta/4.5f;
				if(objAudio.enabled) 
					objAudio.volume = 1.0f - ratio;
			}
			// Game over and an enabled pause both end with zero volume, overriding the fade set
			// above.
			if(gameManager.IsGameOver == true) {
				objAudio.volume = 0.0f;
			}
			if(gameManager.PauseStatus == GameManager.Pause.Enable){
				objAudio.volume = 0.0f;
			}
		}
		public void PlayGetNewCharacter() {
			if(PlayerPrefsX.GetBool("IsSoundOn",true)) {
				mainCameraAudio.PlayOneShot(soundSuccess, volumeSuccess); 
			}
		}
		public void PlayJump() {
			if(PlayerPrefsX.GetBool("IsSoundOn",true)) {
				playerAudio.PlayOneShot(soundJump, volumeJump); 
			}
		}
		public void PlayGameOver() {
			
			if(PlayerPrefsX.GetBool("IsSoundOn",true)) {
				mainCameraAudio.PlayOneShot(soundGameOver, volumeGameOver); 
			}
		}
		public void PlayGoinCollide() {
			if(PlayerPrefsX.GetBool("IsSoundOn",true)) {
				mainCameraAudio.PlayOneShot(soundCoin, volumeCoin); 
			}
		}
	}
}
