/*
 * Plays the point, dia and game-over clips through one AudioSource, fetched on first use. Playback
 * is skipped when the "IsSoundOn" preference is false, which defaults to true. The point sound's
 * pitch rises with the point value. Game-over stops current audio and resets pitch, and its
 * callback runs after three quarters of the clip's length even when sound is off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

namespace TalroDor.DontFall {
	public class SoundManager : MonoBehaviour {
		private AudioSource audioSource;
		public AudioClip audioClipPoint, audioClipGameOver, audioClipDia;
		/// <summary>
		/// Each point multiplies pitch by 1.6^(1/12), so point 12 plays at pitch 1.6.
		/// </summary>
		private float scale = Mathf.Pow(1.6f, 1f / 12f);

		public void PlayPointSound(int point) {
			if (audioSource == null) {
				audioSource = GetComponent<AudioSource> ();
			}
			if (PlayerPrefsX.GetBool ("IsSoundOn", true) == false) {
				return;
			}
			audioSource.pitch = Mathf.Pow(scale, point);
			audioSource.PlayOneShot (audioClipPoint);
		}

		public void PlayDiaSound()
		{
			if (audioSource == null) {
				audioSource = GetComponent<AudioSource> ();
			}
			if (PlayerPrefsX.GetBool ("IsSoundOn", true) == false) {
				return;
			}
			audioSource.PlayOneShot (audioClipDia);
		}

		public void PlayGameOverSound(Action onCompleted)
		{
			StartCoroutine(PlayGameOver(onCompleted));
		}

		IEnumerator PlayGameOver(Action onCompleted)
		{
			if (audioSource == null) {
				audioSource = GetComponent<AudioSource> ();
			}
			audioSource.Stop ();
			audioSource.pitch = 1f;
			if(PlayerPrefsX.GetBool ("IsSoundOn", true))
				audioSource.PlayOneShot (audioClipGameOver);
			yield return new WaitForSeconds (audioClipGameOver.length * 0.75f);
			if(onCompleted != null)
				onCompleted ();
		} 
	}
}
